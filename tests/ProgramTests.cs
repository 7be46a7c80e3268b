using System.Reflection;
using Xunit;

namespace jaldatec.Tests
{
    public class ProgramTests
    {
        // Calls one of Program's own private methods; ref arguments come back in args.
        internal static object Call(string method, params object[] args)
        {
            return typeof(Program).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, args);
        }

        [Fact]
        public void DummyCalculationsKeepTheMembersButNotTheirExpressionsOrComments()
        {
            object[] args = { "/* header */\nCALCULATE;\n-- a note\nCREATE MEMBER CURRENTCUBE.[Measures].[Marge] AS [Measures].[Omzet] - ([Measures].[Kost], [Tijd].[2024]), FORMAT_STRING = \"#,0\", VISIBLE = 1;\n" };
            Call("MakeCalculationsDummy", args);
            string script = (string)args[0];
            Assert.Equal("\nCALCULATE;\nCREATE MEMBER CURRENTCUBE.[Measures].[Marge] AS null, FORMAT_STRING = \"#,0\", VISIBLE = 1;\n", script);
        }
    }
}
