// Stand-in for the COM interop assembly Interop.ADODB (ActiveX Data Objects), which can't be had
// off Windows: only the connection and its connection string, which the data link dialog edits.
namespace ADODB
{
    public interface Connection
    {
        string ConnectionString { get; set; }
    }

    public class ConnectionClass : Connection
    {
        public string ConnectionString { get; set; }
    }
}
