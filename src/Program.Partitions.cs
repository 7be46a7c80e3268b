/*
 * Adds partitions to the measure groups of the "Logistics" cube in the static db model, driven by
 * the relational table anaMeasuregroups, which pairs measure group names with source table names.
 * UpdatePartitions opens the static connection, reads each row, turns the name into a measure
 * group ID through MapToID, and creates a table-bound partition for any table not yet present. The
 * static db field must be set before UpdatePartitions runs. MerchandiseLevel is a small record of
 * number, description and size.
 */
using System;
using System.Threading;
using Microsoft.AnalysisServices;
using Microsoft.AnalysisServices.AdomdClient;
using System.Xml;
using System.Data.SqlClient;
using System.Data.OleDb;

namespace jaldatec
{
    internal static partial class Program
    {
        public delegate void DelegateCreateWait();
        private static Properties.Settings settings = new jaldatec.Properties.Settings();
        public static Server server = new Server();
        private static string xmlfile = "jaldatec.xml";
        private static XmlDocument xmldoc = null;
        public static string server_name = "";
        public static string db_name = "";
        private static int result = 0;
        public static bool arguments = false;
        public static Thread thread = null;
        private static WaitHandle[] waitHandles = new WaitHandle[] { new AutoResetEvent(false) };
        public static Wait wait = null;
        private static bool update = false;
        private static int lcid = -1;
        private static string lastfriendlyname = "";
        private static string lastcolumnname = "";



        /// <summary>
        /// With reset true, every partition of every measure group is removed first, so each listed
        /// table gets a fresh partition; with false, only the missing ones are added. The edits
        /// stay in the in-memory object model, since nothing here sends them to the server.
        /// </summary>
        private static void UpdatePartitions(bool reset)
        {
            // Find matches on the object ID, not the display name, which is why MapToID returns
            // IDs.
            Cube cube = db.Cubes.Find("Logistics");
            
            // Establish connection with the relational database
            connection = new OleDbConnection();
            // The relational database queried here is the data source behind the first data source
            // view, the same place the cube reads from.
            connection.ConnectionString = db.DataSourceViews[0].DataSource.ConnectionString;
            connection.Open();

            // Clear all the partitions
            if(reset)
                foreach(MeasureGroup mg in cube.MeasureGroups)
                    mg.Partitions.Clear();

            OleDbCommand sel;

            // Read the measuregroups and their tables from the database
            sel = new OleDbCommand("select [Measuregroup], [Table] from [anaMeasuregroups]", connection);
            OleDbDataReader reader;
            reader = sel.ExecuteReader();

            string measuregroupname;
            string tablename;
            MeasureGroup mgroup;
            string partitionname;
            Partition partition;

            while(reader.Read())
            {
                // A NULL in either column makes the string cast throw.
                measuregroupname = (string)reader["Measuregroup"];
                tablename = (string)reader["Table"];

                // Check wether the cube has already this partition. If not, create it.
                mgroup = cube.MeasureGroups.Find(MapToID(measuregroupname));
                if(mgroup != null)
                {
                    // The characters $, + and ! become spaces, so "Sales$Q1+EU" names the
                    // partition "Sales Q1 EU"; two tables that differ only in these characters
                    // share one name, and the second is skipped.
                    partitionname = tablename.Replace('$', ' ');
                    partitionname = partitionname.Replace('+', ' ');
                    partitionname = partitionname.Replace('!', ' ');

                    if (!mgroup.Partitions.Contains(partitionname))
                    {
                        partition = mgroup.Partitions.Add(partitionname);
                        // The binding keeps the unaltered table name, in schema dbo of the model's
                        // first data source.
                        partition.Source = new TableBinding(db.DataSources[0].ID, "dbo", tablename);
                        partition.StorageMode = mgroup.StorageMode;
                    }
                }
            }
        }

        // Map the naming in the relational database to internal SQL Server Analysis Services IDs.
        // Much confusion exists between partition name, friendlyname and ID.
        private static string MapToID(string measureGroup)
        {
            // Matching ignores case, so "purchase" yields "Nav Purchase Line"; a name with no case
            // is returned unchanged, letting a row name an ID directly.
            switch(measureGroup.ToUpper())
            {
                case "PURCHASE":
                    return "Nav Purchase Line";
                case "PURCHASE ILE":
                    return "Vw Purchase Ile 2";
                case "TRANS LINE":
                    return "Vw Trans Line Hour";
                case "TRANS HEAD":
                    return "Vw Trans Head Hour";
                case "TRANS HEAD TALLIED":
                    return "Fact Trans Head Hour Tallied";
                case "LOCATION GROUPING":
                    return "Nav Location Group Member";
                case "BUDGET ENTRY":
                    return "Nav Ret Merchandise Budget Entry";
                case "MERCHANDISE ANCESTOR":
                    return "Vw Merchandise Ancestor";
                case "LTS":
                    return "Fact LTS";
                case "CUSTOMER COUNTER":
                    return "Fact Customer Counter";
                case "LOCATION":
                    return "Dim Location";
                default:
                    return measureGroup;
            }
        }
    }

    public class MerchandiseLevel
    {
        public int no;
        public string description;
        public decimal size;

        public MerchandiseLevel()
        {
            no = 0;
            description = "";
            size = 0;
        }
        /// <summary>
        /// The arguments are unboxed, so no must hold an int and size a decimal, or the cast
        /// throws; a null or non-string des makes TrimEnd throw.
        /// </summary>
        public MerchandiseLevel(Object no, Object des, Object size)
        {
            this.no = (int)no;
            this.description = des as string;
            this.description = this.description.TrimEnd();
            this.size = (decimal)size;
        }
    }
}
