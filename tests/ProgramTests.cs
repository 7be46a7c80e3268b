/*
 * Tests private static members of Program through reflection, plus one full run that reuses
 * Sample. WithXml points Program's xmlfile field at a settings file and runs InitXml. Afterwards
 * it restores the field and clears xmldoc and update, so the next test starts with no settings
 * loaded.
 */
using System;
using System.IO;
using System.Reflection;
using System.Xml;
using Xunit;

namespace jaldatec.Tests
{
    public class ProgramTests
    {
        // Calls one of Program's own private methods; ref arguments come back in args.
        internal static object Call(string method, params object[] args)
        {
            // These binding flags find only non-public static methods, and Invoke passes null as
            // the target because the methods are static.
            return typeof(Program).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, args);
        }

        [Fact]
        public void DummyCalculationsKeepTheMembersButNotTheirExpressionsOrComments()
        {
            // In this input the block comment is removed but its following newline stays, and the
            // "-- a note" line goes entirely. The member's expression becomes null, while
            // FORMAT_STRING and VISIBLE are kept as written.
            object[] args = { "/* header */\nCALCULATE;\n-- a note\nCREATE MEMBER CURRENTCUBE.[Measures].[Marge] AS [Measures].[Omzet] - ([Measures].[Kost], [Tijd].[2024]), FORMAT_STRING = \"#,0\", VISIBLE = 1;\n" };
            Call("MakeCalculationsDummy", args);
            string script = (string)args[0];
            Assert.Equal("\nCALCULATE;\nCREATE MEMBER CURRENTCUBE.[Measures].[Marge] AS null, FORMAT_STRING = \"#,0\", VISIBLE = 1;\n", script);
        }
        // Loads file as jaldatec.xml the way InitXml does it at the start, runs the test, then unloads it.
        internal static void WithXml(string file, Action run)
        {
            FieldInfo xmlfile = typeof(Program).GetField("xmlfile", BindingFlags.NonPublic | BindingFlags.Static);
            // The current value is saved so the finally block can put it back even when the test
            // fails.
            object original = xmlfile.GetValue(null);
            try
            {
                xmlfile.SetValue(null, file);
                Program.arguments = false;
                Assert.True((bool)Call("InitXml"));
                run();
            }
            finally
            {
                xmlfile.SetValue(null, original);
                // Clearing xmldoc and resetting update keeps this settings file from carrying over
                // into later tests.
                typeof(Program).GetField("xmldoc", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
                typeof(Program).GetField("update", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
            }
        }
        [Fact]
        public void MappingsGiveTheChosenLanguageAndAddMissingCaptions()
        {
            // A GUID in the name gives each run its own temporary settings file.
            string file = Path.Combine(Path.GetTempPath(), "jaldatec-" + Guid.NewGuid().ToString("N") + ".xml");
            // The chosen language is 1043, and only the caption Artikel has a mapping for it.
            File.WriteAllText(file, "<settings><translations><translation>1043</translation></translations><mappings>" +
                "<mapping><caption>Artikel</caption><translation id=\"1043\">Artikel NL</translation></mapping></mappings></settings>");
            WithXml(file, () =>
            {
                // A known caption returns its translation, while an unknown one comes back
                // unchanged. CloseXml then saves a new mapping whose text is the caption followed
                // by the language ID, as read back below.
                Assert.Equal("Artikel NL", Call("GetMapping", "Artikel"));
                Assert.Equal("Kleur", Call("GetMapping", "Kleur"));
                Call("CloseXml");
            });
            XmlDocument doc = new XmlDocument();
            doc.Load(file);
            Assert.Equal("Kleur 1043", doc.SelectSingleNode("/settings/mappings/mapping[caption = 'Kleur']/translation[@id = 1043]").InnerText);
        }
        [Fact]
        public void FullUpdateWithALanguageChosenRunsAgainOnceTheCaptionsAreTranslated()
        {
            Sample sample = new Sample();
            string file = Path.Combine(sample.Folder, "jaldatec.xml");
            // Language 1033 is chosen with an empty mappings list. The first run therefore finds
            // no translated captions, and the second must still succeed.
            File.WriteAllText(file, "<settings><translations><translation>1033</translation></translations><mappings /></settings>");
            WithXml(file, () =>
            {
                Assert.Equal(0, sample.Run(dlg => dlg.checkBoxMerchandiseLevels.Checked = true));
                Assert.Equal(0, sample.Run(dlg => dlg.checkBoxMerchandiseLevels.Checked = true));
            });
        }
    }
}
