// Stand-in for System.Data.OleDb (Mono's throws NotImplementedException) and the SQL Server
// behind it, which can't be had here: compiled into the program, where these types win over
// System.Data's, and handing on to SQLite through Mono.Data.Sqlite. The connection string's
// Data Source is the SQLite file; the program's SQL, with its [bracketed] names, runs as it is.
using System.Data;
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public class OleDbConnection
    {
        internal SqliteConnection Sqlite;

        public string ConnectionString { get; set; }

        public void Open()
        {
            DbConnectionStringBuilder builder = new DbConnectionStringBuilder { ConnectionString = ConnectionString };
            Sqlite = new SqliteConnection("Data Source=" + builder["Data Source"] + ";FailIfMissing=True");
            Sqlite.Open();
        }
    }

    public class OleDbCommand
    {
        private readonly SqliteCommand command;

        public OleDbCommand(string text, OleDbConnection connection) { command = new SqliteCommand(text, connection.Sqlite); }

        public OleDbDataReader ExecuteReader() { return new OleDbDataReader(command.ExecuteReader()); }
    }

    public class OleDbDataReader
    {
        private readonly SqliteDataReader reader;

        internal OleDbDataReader(SqliteDataReader reader) { this.reader = reader; }

        public bool Read() { return reader.Read(); }

        public object this[string name] { get { return reader[name]; } }
    }

    public class OleDbDataAdapter
    {
        private readonly SqliteDataAdapter adapter;

        public OleDbDataAdapter(string query, OleDbConnection connection) { adapter = new SqliteDataAdapter(query, connection.Sqlite); }

        public DataTableMappingCollection TableMappings { get { return adapter.TableMappings; } }

        public DataTable[] FillSchema(DataSet dataSet, SchemaType schemaType) { return adapter.FillSchema(dataSet, schemaType); }
    }
}
