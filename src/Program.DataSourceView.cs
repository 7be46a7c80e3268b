/*
 * Maintains the first data source view of the Analysis Services database `db`: it resolves tables
 * and columns into `DataItem` bindings, replaces or rebuilds table schemas, and loads merchandise
 * levels through OLE DB. Several members share static state instead of taking parameters. The
 * lookup methods read the `view` field, which `UpdateDataSourceView` assigns.
 * `UpdateDataSourceView` reads the `connection` field, which the two merchandise loaders create.
 * The loaders also fill `MerchandiseLevels`. Each schema change is sent to the server with
 * `Update()` on the view.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Microsoft.AnalysisServices;
using Microsoft.AnalysisServices.AdomdClient;
using System.Data.OleDb;
using System.Data;
namespace jaldatec
{
    static partial class Program
    {
        /// <summary>
        /// Returns true when the table can be found and the column exists under its given name or
        /// under the name with every "Pfs" replaced by "ACA". For example, "PfsAmount" is also
        /// tried as "ACAAmount". The lookup uses the `view` field, not `dsv`. The table is matched
        /// by its table name first and by its FriendlyName extended property second. A table that
        /// is missing under both names gives false rather than an error.
        /// </summary>
        static bool ExistsDataItem(DataSourceView dsv, string FriendlyName, string columnName)
        {
            DataTable table = view.Schema.Tables[FriendlyName];

            if(table == null)
            {
                table = FindByFriendlyName(FriendlyName);
            }
            if (table == null)
            {
                return false;
            }

            if(table.Columns.Contains(columnName))
            {
                return true;
            }

            columnName = columnName.Replace("Pfs", "ACA");

            if (table.Columns.Contains(columnName))
            {
                return true;
            }

            return false;
        }

        static DataItem CreateDataItem(DataSourceView dsv, string FriendlyName, string columnName)
        {
            // The requested names are stored before any lookup, so they still describe this call
            // if a later step throws.
            lastfriendlyname = FriendlyName;
            lastcolumnname = columnName;
            DataTable table = view.Schema.Tables[FriendlyName];
            if(table == null)
            {
                table = FindByFriendlyName(FriendlyName);
            }
            // There is no null check before the result is used, so both the table and the column
            // (original or "ACA" form) must exist; ExistsDataItem performs the same resolution
            // without throwing.
            DataColumn column = table.Columns[columnName];

            if(column == null)
            {
                columnName = columnName.Replace("Pfs", "ACA");
                column = table.Columns[columnName];
            }

            // The binding uses the resolved `TableName`, which can differ from the friendly name
            // passed in, and the column name that actually matched.
            return new DataItem(table.TableName, columnName, OleDbTypeConverter.GetRestrictedOleDbType(column.DataType));
        }

        /// <summary>
        /// Resolves the table and column the same way as CreateDataItem. The one difference is that
        /// the binding is always typed as a string, whatever the column's own data type is.
        /// </summary>
        static DataItem CreateDataItemString(DataSourceView dsv, string FriendlyName, string columnName)
        {
            lastfriendlyname = FriendlyName;
            lastcolumnname = columnName;
            DataTable table = view.Schema.Tables[FriendlyName];
            if (table == null)
            {
                table = FindByFriendlyName(FriendlyName);
            }
            // The column is still required to resolve, even though its type is not used, so that
            // `columnName` carries the "ACA" form when the original name is absent.
            DataColumn column = table.Columns[columnName];

            if (column == null)
            {
                columnName = columnName.Replace("Pfs", "ACA");
                column = table.Columns[columnName];
            }

            return new DataItem(table.TableName, columnName, OleDbTypeConverter.GetRestrictedOleDbType(Type.GetType("System.String")));
        }

        /// <summary>
        /// Replaces the table that matches `tablename` with one built from `query`, and returns
        /// whether anything changed. A table matches when its FriendlyName or its TableName equals
        /// `tablename`, ignoring case. If that table already holds exactly this query text, nothing
        /// happens and the result is false. With no matching table, a new one is simply added.
        /// </summary>
        static bool UpdateDataTable(string tablename, string query)
        {
            DataSourceView dsv = db.DataSourceViews[0];

            foreach (DataTable dt in dsv.Schema.Tables)
            {
                if (dt.ExtendedProperties.Contains("FriendlyName") || dt.TableName.Equals(tablename, StringComparison.CurrentCultureIgnoreCase))
                {
                    if (string.Equals((string)dt.ExtendedProperties["FriendlyName"], tablename, StringComparison.CurrentCultureIgnoreCase) || dt.TableName.Equals(tablename, StringComparison.CurrentCultureIgnoreCase))
                    {
                        // The comparison is ordinal and case-sensitive, so a query that differs
                        // only in case or whitespace still causes the table to be rebuilt.
                        if((string)dt.ExtendedProperties["QueryDefinition"] == query)
                        {
                            return false;
                        }

                        // The relations are removed before the table, because
                        // `DataSet.Tables.Remove` refuses a table that still takes part in
                        // relations.
                        dt.ChildRelations.Clear();
                        dt.ParentRelations.Clear();
                        dsv.Schema.Tables.Remove(dt);
                        // The loop must stop here: removing from the collection being enumerated
                        // would make the next `foreach` step throw.
                        break;
                    }
                }
            }

            OleDbConnection connection = new OleDbConnection();
            connection.ConnectionString = db.DataSourceViews[0].DataSource.ConnectionString;
            connection.Open();

            // The new table takes `tablename` as its real name, even when the table it replaced
            // had been matched only by its FriendlyName.
            DataTable table = dsv.Schema.Tables.Add(tablename);
            table.ExtendedProperties["QueryDefinition"] = query;
            table.ExtendedProperties["QueryBuilder"] = "GenericQueryBuilder";
            table.ExtendedProperties["FriendlyName"] = tablename;

            OleDbDataAdapter adapter = new OleDbDataAdapter(query, connection);
            // Mapping the adapter's default "Table" result onto `tablename` makes `FillSchema` add
            // the query's columns to the table created above rather than to a new table.
            adapter.TableMappings.Add("Table", tablename);
            adapter.FillSchema(dsv.Schema, SchemaType.Mapped);
            table.AcceptChanges();

            // This sends the changed schema to the server; until then the change exists only
            // locally.
            dsv.Update();

            return true;
        }

        /// <summary>
        /// For five tables with the "dbo_" prefix, keeps only the primary-key columns and then
        /// re-reads every other column from the source table. Added, removed or retyped source
        /// columns are picked up this way. The work uses the shared `connection` field, so one of
        /// the merchandise loaders must have set it first.
        /// </summary>
        static void UpdateDataSourceView()
        {
            wait.Message("Updating DataSourceView");

            view = db.DataSourceViews[0];

            string tablename = "dim Company Attributes";

            if (view.Schema.Tables.Contains("dbo_" + tablename))
            {
                DataTable dt = view.Schema.Tables["dbo_" + tablename];
                // Each pass removes at most one non-key column and then restarts the `foreach`,
                // because removing a column invalidates the enumerator. The loop ends after a full
                // pass that removes nothing. Three non-key columns, for example, take three
                // removing passes and one final pass.
                while (true)
                {
                    bool changed = false;
                    foreach (DataColumn dc in dt.Columns)
                    {
                        bool notpk = true;
                        for (int i = 0; i < dt.PrimaryKey.Length; i++)
                            if (dt.PrimaryKey[i].ColumnName == dc.ColumnName)
                            {
                                notpk = false;
                                break;
                            }

                        if (notpk)
                        {
                            changed = true;
                            dt.Columns.Remove(dc);
                            break;
                        }
                    }
                    if (!changed)
                        break;
                }


                // The source is queried without the "dbo_" prefix, for example "select * from [dim
                // Company Attributes]". The mapping below directs its columns into the existing
                // "dbo_dim Company Attributes" table.
                string query = "select * from [" + tablename + "]";
                OleDbDataAdapter adapter = new OleDbDataAdapter(query, connection);
                adapter.TableMappings.Add("Table", "dbo_" + tablename);
                // The kept key columns are already present, so `FillSchema` adds only the columns
                // that are missing.
                adapter.FillSchema(view.Schema, SchemaType.Mapped);
                dt.AcceptChanges();

            }

            tablename = "dim Item Attributes";

            {
                // This block has no `Contains` guard, unlike the others, so "dbo_dim Item
                // Attributes" is required to exist.
                DataTable dt = view.Schema.Tables["dbo_" + tablename];
                while (true)
                {
                    bool changed = false;
                    foreach (DataColumn dc in dt.Columns)
                    {
                        bool notpk = true;
                        for (int i = 0; i < dt.PrimaryKey.Length; i++)
                            if (dt.PrimaryKey[i].ColumnName == dc.ColumnName)
                            {
                                notpk = false;
                                break;
                            }

                        if (notpk)
                        {
                            changed = true;
                            dt.Columns.Remove(dc);
                            break;
                        }
                    }
                    if (!changed)
                        break;
                }

               
                string query = "select * from [" + tablename + "]";
                OleDbDataAdapter adapter = new OleDbDataAdapter(query, connection);
                adapter.TableMappings.Add("Table", "dbo_" + tablename);
                adapter.FillSchema(view.Schema, SchemaType.Mapped);
                dt.AcceptChanges();
            }
            tablename = "dim Artikel";

            if (view.Schema.Tables.Contains("dbo_" + tablename))
            {
                DataTable dt = view.Schema.Tables["dbo_" + tablename];
                while (true)
                {
                    bool changed = false;
                    foreach (DataColumn dc in dt.Columns)
                    {
                        bool notpk = true;
                        for (int i = 0; i < dt.PrimaryKey.Length; i++)
                            if (dt.PrimaryKey[i].ColumnName == dc.ColumnName)
                            {
                                notpk = false;
                                break;
                            }

                        if (notpk)
                        {
                            changed = true;
                            dt.Columns.Remove(dc);
                            break;
                        }
                    }
                    if (!changed)
                        break;
                }


                string query = "select * from [" + tablename + "]";
                OleDbDataAdapter adapter = new OleDbDataAdapter(query, connection);
                adapter.TableMappings.Add("Table", "dbo_" + tablename);
                adapter.FillSchema(view.Schema, SchemaType.Mapped);
                dt.AcceptChanges();

            }
            tablename = "dim Artikel Kleur";

            if (view.Schema.Tables.Contains("dbo_" + tablename))
            {
                DataTable dt = view.Schema.Tables["dbo_" + tablename];
                while (true)
                {
                    bool changed = false;
                    foreach (DataColumn dc in dt.Columns)
                    {
                        bool notpk = true;
                        for (int i = 0; i < dt.PrimaryKey.Length; i++)
                            if (dt.PrimaryKey[i].ColumnName == dc.ColumnName)
                            {
                                notpk = false;
                                break;
                            }

                        if (notpk)
                        {
                            changed = true;
                            dt.Columns.Remove(dc);
                            break;
                        }
                    }
                    if (!changed)
                        break;
                }

                
                string query = "select * from [" + tablename + "]";
                OleDbDataAdapter adapter = new OleDbDataAdapter(query, connection);
                adapter.TableMappings.Add("Table", "dbo_" + tablename);
                adapter.FillSchema(view.Schema, SchemaType.Mapped);
                dt.AcceptChanges();

            }


            tablename = "dim Sales Attributes";

            if (view.Schema.Tables.Contains("dbo_" + tablename))
            {
                DataTable dt = view.Schema.Tables["dbo_" + tablename];
                while (true)
                {
                    bool changed = false;
                    foreach (DataColumn dc in dt.Columns)
                    {
                        bool notpk = true;
                        for (int i = 0; i < dt.PrimaryKey.Length; i++)
                            if (dt.PrimaryKey[i].ColumnName == dc.ColumnName)
                            {
                                notpk = false;
                                break;
                            }

                        if (notpk)
                        {
                            changed = true;
                            dt.Columns.Remove(dc);
                            break;
                        }
                    }
                    if (!changed)
                        break;
                }

                string query = "select * from [" + tablename + "]";
                OleDbDataAdapter adapter = new OleDbDataAdapter(query, connection);
                adapter.TableMappings.Add("Table", "dbo_" + tablename);
                adapter.FillSchema(view.Schema, SchemaType.Mapped);
                dt.AcceptChanges();

            }
          

            // One update at the end sends the changes to all five tables to the server together.
            view.Update();
        }

        /// <summary>
        /// Opens the shared `connection` with the data source's own connection string and replaces
        /// `MerchandiseLevels` with one entry per distinct No_/Description/Size row where No_ is
        /// above zero. The connection is left in the field for later schema work.
        /// </summary>
        static bool LoadMerchandiseLevels()
        {
            connection = new OleDbConnection();
            connection.ConnectionString = db.DataSourceViews[0].DataSource.ConnectionString;
            connection.Open();
            OleDbCommand command = new OleDbCommand("select [No_], [Description], [Size] from [All$RetMerchandise Level] where [No_] > 0 group by [No_], [Description], [Size]", connection);
            OleDbDataReader reader = command.ExecuteReader();
            MerchandiseLevels = new Collection<MerchandiseLevel>();
            int count = 0;
            while (reader.Read())
            {
                count++;
                MerchandiseLevels.Add(new MerchandiseLevel(reader["No_"], reader["Description"], reader["Size"]));
            }

            // An empty source table is treated as fatal: the method throws with a message asking
            // the user to fill the table first. Otherwise it always returns true.
            if(count == 0)
            {
                throw new Exception("[All$RetMerchandise Level] is leeg !\nZorg ervoor dat deze gevuld is met de benodigde \"Merchandise Level\" gegevens vooraleer je verder kan.");
            }

            return true;
        }

        /// <summary>
        /// Does the same as LoadMerchandiseLevels, but first shows the OLE DB Data Link dialog
        /// prefilled with the data source's connection string. The connection is then opened with
        /// whatever the user edited. The data source's stored connection string is not changed.
        /// </summary>
        static bool LoadMerchandiseLevelsEdit()
        {
            // The field is replaced before the dialog opens, so a cancel leaves `connection`
            // holding a new connection with no connection string.
            connection = new OleDbConnection();

            MSDASC.DataLinks link = new MSDASC.DataLinksClass();
            ADODB.Connection adoConnection = new ADODB.ConnectionClass();
            adoConnection.ConnectionString = db.DataSourceViews[0].DataSource.ConnectionString;

            object connectionObject = adoConnection;

            // The result is false when the user cancels the dialog; in that case nothing is
            // queried and `MerchandiseLevels` keeps its previous value.
            if (!link.PromptEdit(ref connectionObject))
                return false;

            // The edited connection comes back through the `ref` argument as an object, so it is
            // cast back to read its connection string.
            adoConnection = (ADODB.Connection)connectionObject;

            connection.ConnectionString = adoConnection.ConnectionString;
            connection.Open();
            OleDbCommand command = new OleDbCommand("select [No_], [Description], [Size] from [All$RetMerchandise Level] where [No_] > 0 group by [No_], [Description], [Size]", connection);
            OleDbDataReader reader = command.ExecuteReader();
            MerchandiseLevels = new Collection<MerchandiseLevel>();
            int count = 0;
            while (reader.Read())
            {
                count++;
                MerchandiseLevels.Add(new MerchandiseLevel(reader["No_"], reader["Description"], reader["Size"]));
            }

            if (count == 0)
            {
                throw new Exception("[All$RetMerchandise Level] is leeg !\nZorg ervoor dat deze gevuld is met de benodigde \"Merchandise Level\" gegevens vooraleer je verder kan.");
            }

            return true;
        }

        /// <summary>
        /// Scans `view` for the first table whose FriendlyName extended property equals `friendly`
        /// exactly (case-sensitive), and returns null when none does. A table without the property
        /// reads as null and so never matches a non-null name.
        /// </summary>
        static DataTable FindByFriendlyName(string friendly)
        {
            foreach (DataTable dt in view.Schema.Tables)
            {
                if ((string)dt.ExtendedProperties["FriendlyName"] == friendly)
                {
                    return dt;
                }
            }

            return null;
        }
    }
}
