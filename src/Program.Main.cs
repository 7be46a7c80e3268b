/*
 * Drives a batch rewrite of an Analysis Services database. Main gets the server and database from
 * the command line or from a ConnectDlg, connects the shared server, and shows a Wait dialog while
 * Generate runs the steps that the dialog's checkboxes select. Generate updates merchandise data
 * and partitions, pushes the database, reconnects and refetches db by ID, and then optionally
 * clones cubes or the whole database, clears partitions, or rescripts objects. The ScriptAnd
 * methods share one pattern: script an Alter to a temp XMLA file, edit it through XPath with the s
 * prefix bound to the engine namespace, save it to a second temp file and send it with an
 * XmlaClient. Main calls InitXml before any of this to choose lcid from the translations file, and
 * Generate calls CloseXml at the end to write that file back.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Xml;
using System.Xml.XPath;
using System.Threading;
using System.Diagnostics;
using System.Text;
using System.Xml.Schema;
using Microsoft.AnalysisServices;
using Microsoft.AnalysisServices.AdomdClient;
using Microsoft.AnalysisServices.Xmla;

namespace jaldatec
{
    static partial class Program
    {
        /// <summary>
        /// The database that every step below edits. Generate replaces it with
        /// server.Databases[db.ID] after each reconnect, so helpers must read this field when they
        /// need it and not keep an earlier reference.
        /// </summary>
        private static Database db = null;
        private static Collection<MerchandiseLevel> MerchandiseLevels = null;
        private static OleDbConnection connection = null;
        private static DataSourceView view = null;
        /// <summary>
        /// Full path of the translations file. InitXml sets it and CloseXml reuses it, so the file
        /// is saved where it was read.
        /// </summary>
        private static string xmlpath = null;
        /// <summary>
        /// Created in Main before the arguments are handled. Its server and db values name the
        /// connection target, and its checkboxes choose which Generate steps run.
        /// </summary>
        public static ConnectDlg dlg = null;

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static int Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            dlg = new ConnectDlg();
            // The first argument is the server and the second the database. Only when both are
            // present is arguments set, which later skips the language dialog in InitXml and the
            // editing loader in Generate.
            if (args.Length > 0)
            {
                server_name = args[0];
                dlg.server = server_name;
            }
            if (args.Length > 1)
            {
                db_name = args[1];
                dlg.db = db_name;
            }
            if (args.Length > 1) arguments = true;
            // InitXml returns false only when the user cancels the language choice, and Main then
            // exits with -1 without connecting.
            if (InitXml() == false) return -1;
            // The loop repeats while db_name is empty. With a database name given on the command
            // line, the body connects directly and runs once.
            do
            {
                if (db_name.Length == 0)
                {
                    if (dlg.ShowDialog() != DialogResult.OK)
                    {
                        return -1;
                    }
                }
                else
                {
                    // The protection level is Pkt Privacy for a direct server and Connect when the
                    // server name contains HTTP in any letter case. For example, a name starting
                    // with "Http" gives Connect.
                    string protectionKey = "Pkt Privacy";
                    if (server_name.ToUpper().Contains("HTTP"))
                    {
                        protectionKey = "Connect";
                    }
                    string URLConnstring = "Provider=MSOLAP;Cache Authentication=False;Persist Security Info=True;User ID='';Initial Catalog=" + db_name + ";Data Source=" + server_name + ";Impersonation Level=Impersonate;Location=;Mode=ReadWrite;Protection Level=" + protectionKey+ ";Auto Synch Period=20000;Default Isolation Mode=0;Default MDX Visual Mode=0;MDX Compatibility=0;MDX Unique Name Style=0;Non Empty Threshold=0;SQLQueryMode=Calculated;Safety Options=2;Secured Cell Value=0;SQL Compatibility=0;Compression Level=0;Real Time Olap=False;Packet Size=4096";
                    // Disconnecting first means Connect always opens a fresh session on the named
                    // catalog, even if the server object was already connected.
                    if (server.Connected) server.Disconnect();
                    server.Connect(URLConnstring);
                    // Copied into dlg because Generate builds its connection strings and database
                    // lookup from dlg.db and dlg.server, not from the command-line fields.
                    dlg.db = db_name;
                    dlg.server = server_name;
                }
                // Wait is modal, so Main reads result only after the Wait dialog has closed.
                wait = new Wait();
                wait.ShowDialog();
            }
            while (db_name.Length <= 0);
            // result is the code stored by GenerateThread: 0 on success, 3 after an exception, and
            // -1 when a merchandise loader fails.
            return result;
        }
        public static void OnCreateWait()
        {
        }
        /// <summary>
        /// Runs the checked steps in a fixed order against dlg.db: levels and partitions, the Dummy
        /// and Empty cube copies, clearing partitions, fact-measure visibility, dimension-attribute
        /// visibility, and last a full database clone. Because the clone is taken last, it includes
        /// every earlier change.
        /// </summary>
        private static int Generate()
        {
            try
            {
                db = server.Databases.GetByName(dlg.db);
                if (dlg.checkBoxMerchandiseLevels.Checked)
                {
                    // With the partitions-only box ticked, loading the levels and the attribute
                    // updates are skipped, but partitions are still updated and the database is
                    // still pushed.
                    if (dlg.checkBoxPartitions.Checked == false)
                    {
                        // The editing loader is used only for interactive runs, and only when both
                        // interop assemblies exist in the current directory. A false result from
                        // either loader returns -1 at once, skipping every later step.
                        if (arguments == false && File.Exists("Interop.MSDASC.dll") && File.Exists("Interop.ADODB.dll"))
                        {
                            if (LoadMerchandiseLevelsEdit() == false) return -1;
                        }
                        else
                        {
                            if (LoadMerchandiseLevels() == false) return -1;
                        }
                        UpdateDataSourceView();
                        UpdateSalesAttributes270();
                        UpdateMerchandiseMaat270();
                        UpdateMerchandiseVariant270();
                        UpdateCompanyAttributes270();
                        UpdateBrandModel270();
                        UpdateArtikelKleur270();
                        UpdateItem270();
                    }
                    wait.Message("Updating Partitions");
                    UpdatePartitions(dlg.checkBoxResetPartitions.Checked);
                    wait.Message("Updating SSAS");
                    // ExpandFull sends the database together with all its child objects in one
                    // update.
                    db.Update(UpdateOptions.ExpandFull);
                    wait.Message("BUGFIX: Reconnecting");
                    // After the full update the session is reconnected and then replaced by a new
                    // connection. db is then looked up again by ID, so later steps work on objects
                    // read back from the server rather than on the objects held before the update.
                    server.Reconnect();
                    string protectionKey = "Pkt Privacy";
                    if (server_name.ToUpper().Contains("HTTP"))
                    {
                        protectionKey = "Connect";
                    }
                    string URLConnstring = "Provider=MSOLAP;Cache Authentication=False;Persist Security Info=True;User ID='';Initial Catalog=" + dlg.db + ";Data Source=" + dlg.server + ";Impersonation Level=Impersonate;Location=;Mode=ReadWrite;Protection Level=" + protectionKey+ ";Auto Synch Period=20000;Default Isolation Mode=0;Default MDX Visual Mode=0;MDX Compatibility=0;MDX Unique Name Style=0;Non Empty Threshold=0;SQLQueryMode=Calculated;Safety Options=2;Secured Cell Value=0;SQL Compatibility=0;Compression Level=0;Real Time Olap=False;Packet Size=4096";
                    server.Disconnect();
                    server.Connect(URLConnstring);
                    db = server.Databases[db.ID];
                    // Here ScriptAndUpdate runs with visible false, so after a levels update the
                    // listed dimensions and their attributes end up hidden.
                    if (dlg.checkBoxPartitions.Checked == false) ScriptAndUpdate(wait, false);
                }
                if (dlg.checkBoxCloneDummyCube.Checked)
                {
                    wait.Message("Creating Dummy Cube");
                    CreateDummyCube();
                }
                if (dlg.checkBoxCloneEmptyCube.Checked)
                {
                    wait.Message("Creating Empty Cube");
                    CreateEmptyCube();
                }
                if (dlg.checkBoxClearPartitions.Checked)
                {
                    wait.Message("Clear Partitions");
                    ClearPartitions();
                }
                // Each scripting step starts from its own new connection and a refetched db. The
                // XMLA sent by ScriptAndUpdate goes over a separate XmlaClient connection, so the
                // local model does not reflect it until it is read again.
                if (dlg.checkBoxSetFactMeasures.Checked)
                {
                    server.Reconnect();
                    string protectionKey = "Pkt Privacy";
                    if (server_name.ToUpper().Contains("HTTP"))
                    {
                        protectionKey = "Connect";
                    }
                    string URLConnstring = "Provider=MSOLAP;Cache Authentication=False;Persist Security Info=True;User ID='';Initial Catalog=" + dlg.db + ";Data Source=" + dlg.server + ";Impersonation Level=Impersonate;Location=;Mode=ReadWrite;Protection Level=" + protectionKey + ";Auto Synch Period=20000;Default Isolation Mode=0;Default MDX Visual Mode=0;MDX Compatibility=0;MDX Unique Name Style=0;Non Empty Threshold=0;SQLQueryMode=Calculated;Safety Options=2;Secured Cell Value=0;SQL Compatibility=0;Compression Level=0;Real Time Olap=False;Packet Size=4096";
                    server.Disconnect();
                    server.Connect(URLConnstring);
                    db = server.Databases[db.ID];
                    ScriptAndUpdateFactMeasures(wait);
                }
                if (dlg.checkBoxDimAttributes.Checked)
                {
                    server.Reconnect();
                    string protectionKey = "Pkt Privacy";
                    if (server_name.ToUpper().Contains("HTTP"))
                    {
                        protectionKey = "Connect";
                    }
                    string URLConnstring = "Provider=MSOLAP;Cache Authentication=False;Persist Security Info=True;User ID='';Initial Catalog=" + dlg.db + ";Data Source=" + dlg.server + ";Impersonation Level=Impersonate;Location=;Mode=ReadWrite;Protection Level=" + protectionKey + ";Auto Synch Period=20000;Default Isolation Mode=0;Default MDX Visual Mode=0;MDX Compatibility=0;MDX Unique Name Style=0;Non Empty Threshold=0;SQLQueryMode=Calculated;Safety Options=2;Secured Cell Value=0;SQL Compatibility=0;Compression Level=0;Real Time Olap=False;Packet Size=4096";
                    server.Disconnect();
                    server.Connect(URLConnstring);
                    db = server.Databases[db.ID];
                    // Unlike the levels path, this visibility comes from the user's checkbox.
                    ScriptAndUpdate(wait, dlg.checkBoxDimAttrVisible.Checked);
                }
                if (dlg.checkBoxCloneProject.Checked)
                {
                    wait.Message("Creating Clone database");
                    // The clone copies db as it stands after all the steps above.
                    CreateCloneProject();
                }
                wait.Message("");
                CloseXml();
                // The success box appears only for interactive runs. With command-line arguments,
                // a successful run ends without any message.
                if (db_name.Length == 0)
                {
                   MessageBox.Show("ri-tool is met succes uitgevoerd.", "Melding", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                wait.Done();
            }
            catch (Exception ex)
            {
                // The message adds the last friendly name and column name recorded before the
                // failure, to help locate the object being processed. The return code 3 becomes
                // Main's exit code.
                string message = string.Format("message: {0}\r\nlast FriendlyName: {1}\r\nlast ColumnName: {2}", ex.Message, lastfriendlyname, lastcolumnname);
                MessageBox.Show(message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                wait.Done();
                return 3;
            }
            return 0;
        }
        /// <summary>
        /// Thread body: result is written before the first wait handle is signalled, so a thread
        /// waiting on that AutoResetEvent reads the finished code.
        /// </summary>
        public static void GenerateThread()
        {
            result = Generate();
            ((AutoResetEvent)waitHandles[0]).Set();
        }
        /// <summary>
        /// Sets Visible on the Dimension whose Name equals name in the scripted XML. An existing
        /// Visible element is replaced; otherwise a new one is inserted right after DimensionID. A
        /// dimension with neither element, or a name with no match, leaves the document unchanged.
        /// </summary>
        private static void UpdateDim(string name, bool visible, ref XPathNavigator nav, ref XmlNamespaceManager manager)
        {
            string dimension_path = string.Format("//s:Dimensions/s:Dimension[s:Name = \"{0}\"]", name);
            XPathNavigator dimension = nav.SelectSingleNode(dimension_path, manager);
            if (dimension != null)
             {
                XPathNavigator visible_nav = dimension.SelectSingleNode("./s:Visible", manager);
                if(visible_nav != null)
                {
                    visible_nav.OuterXml = string.Format("<Visible>{0}</Visible>", visible ? "true" : "false");
                }
                else
                {
                    visible_nav = dimension.SelectSingleNode("s:DimensionID", manager);
                    if(visible_nav != null)
                        visible_nav.InsertAfter(string.Format("<Visible>{0}</Visible>", visible ? "true" : "false"));
                }
           }
        }
        /// <summary>
        /// Sets AttributeHierarchyVisible on each Attribute of the named Dimension, replacing an
        /// existing element or appending one as the attribute's last child. Because the path starts
        /// with //, every Dimensions/Dimension with that Name anywhere in the script is affected.
        /// </summary>
        private static void UpdateDimAttributes(string name, bool visible, ref XPathNavigator nav, ref XmlNamespaceManager manager)
        {
            string dimension_path = string.Format("//s:Dimensions/s:Dimension[s:Name = \"{0}\"]/s:Attributes/s:Attribute", name);
            XPathNodeIterator attributeIterator = nav.Select(dimension_path, manager);
            if(attributeIterator != null)
            {
                while (attributeIterator.MoveNext())
                {
                    XPathNavigator visible_nav = attributeIterator.Current.SelectSingleNode("./s:AttributeHierarchyVisible", manager);
                    if (visible_nav != null)
                    {
                        visible_nav.OuterXml = string.Format("<AttributeHierarchyVisible>{0}</AttributeHierarchyVisible>", visible ? "true" : "false");
                    }
                    else
                    {
                        attributeIterator.Current.AppendChild(string.Format("<AttributeHierarchyVisible>{0}</AttributeHierarchyVisible>", visible ? "true" : "false"));
                    }
                }
            }
        }
        /// <summary>
        /// Scripts an Alter of the whole database to a temp file, rebinds measure-group attributes,
        /// strips all translation elements and sets visibility. It then sends the edited script
        /// over a new XmlaClient connection to dlg.server. The Wait messages say Logistics, but the
        /// script covers the whole database.
        /// </summary>
        private static void ScriptAndUpdate(Wait wait, bool visible)
        {
            wait.Message(string.Format("{0}: Scripting", "Logistics"));

            Scripter scripter = new Scripter();
            XmlWriterSettings settings = new XmlWriterSettings { OmitXmlDeclaration = true, Indent = true };
            // GetTempFileName creates an empty .tmp file, and appending .xmla gives a new name
            // beside it, so each call writes a fresh file.
            string filename = string.Format("{0}.xmla", Path.GetTempFileName());
            XmlWriter writer = XmlWriter.Create(filename, settings);
            scripter.ScriptAlter(new MajorObject[] { db }, writer, true);
            writer.Flush();
            writer.Close();

            XmlDocument doc = new XmlDocument();
            doc.Load(filename);
            XPathNavigator nav = doc.CreateNavigator();
            XmlNamespaceManager manager = new XmlNamespaceManager(nav.NameTable);
            // The s prefix must be bound to the engine namespace because the scripted elements
            // live in it. In XPath, an unprefixed name would match only elements with no
            // namespace, which would find nothing here.
            manager.AddNamespace("s", "http://schemas.microsoft.com/analysisservices/2003/engine");
            manager.AddNamespace("xsd", "http://www.w3.org/2001/XMLSchema");
            manager.AddNamespace("xsi", "http://www.w3.org/2001/XMLSchema-instance");
            manager.AddNamespace("ddl2", "http://schemas.microsoft.com/analysisservices/2003/engine/2");
            manager.AddNamespace("ddl2_2", "http://schemas.microsoft.com/analysisservices/2003/engine/2/2");
            manager.AddNamespace("ddl100_100", "http://schemas.microsoft.com/analysisservices/2008/engine/100/100");
            // Only regular and degenerate measure-group dimensions are visited; dimensions of
            // other types keep their bindings.
            XPathNodeIterator dimensions = nav.Select("//s:MeasureGroup/s:Dimensions/s:Dimension[@xsi:type = \"RegularMeasureGroupDimension\" or @xsi:type = \"DegenerateMeasureGroupDimension\"]", manager);
            if (dimensions != null)
            {
                while (dimensions.MoveNext())
                {
                    XPathNodeIterator attributes = dimensions.Current.Select("./s:Attributes/s:Attribute", manager);
                    if (attributes != null)
                    {
                        while (attributes.MoveNext())
                        {
                            // Attributes whose Type is not Granularity are skipped. A Granularity
                            // attribute falls through without change, so only attributes with no
                            // Type element are rebound.
                            XPathNavigator type = attributes.Current.SelectSingleNode("./s:Type", manager);
                            if (type != null)
                            {
                                if (type.Value != "Granularity")
                                {
                                    continue;
                                }
                            }
                            else
                            {
                                // Assigning OuterXml replaces the node, so the query is run again
                                // after each replacement until no Source with another binding type
                                // remains. For example, an attribute with two such Sources takes
                                // two passes and breaks on the third.
                                while (true)
                                {
                                    XPathNodeIterator sources = attributes.Current.Select(".//s:Source[@xsi:type != \"InheritedBinding\"]", manager);
                                    if (sources != null)
                                    {
                                        if (sources.MoveNext() == false)
                                        {
                                            break;
                                        }
                                        sources.Current.OuterXml = "<Source xsi:type=\"InheritedBinding\" />";
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Each DeleteSelf removes the current node, so the query is reissued after every
            // deletion. The loop ends when no Translations element is left, and the next two loops
            // do the same for the member translations.
            XPathNodeIterator translations = nav.Select("//s:Translations", manager);
            while(translations.MoveNext())
            {
                translations.Current.DeleteSelf();
                translations = nav.Select("//s:Translations", manager);
            }
            translations = nav.Select("//s:UnknownMemberTranslations", manager);
            while (translations.MoveNext())
            {
                translations.Current.DeleteSelf();
                translations = nav.Select("//s:UnknownMemberTranslations", manager);
            }
            translations = nav.Select("//s:AllMemberTranslations", manager);
            while (translations.MoveNext())
            {
                translations.Current.DeleteSelf();
                translations = nav.Select("//s:AllMemberTranslations", manager);
            }
            // The caller's visible flag applies to every attribute of these four dimensions and to
            // the Visible element of each dimension listed after them.
            UpdateDimAttributes("Merchandise Maat", visible, ref nav, ref manager);
            UpdateDimAttributes("Merchandise Variant", visible, ref nav, ref manager);
            UpdateDimAttributes("Company Attributes", visible, ref nav, ref manager);
            UpdateDimAttributes("Brand Model", visible, ref nav, ref manager);
            UpdateDim("Adviesprijzen", visible, ref nav, ref manager);
            UpdateDim("Verkoopprijzen", visible, ref nav, ref manager);
            UpdateDim("Posting Period Native", visible, ref nav, ref manager);
            UpdateDim("Posting Period Rolap", visible, ref nav, ref manager);
            UpdateDim("Posting Period Rolap2", visible, ref nav, ref manager);
            UpdateDim("SPC", visible, ref nav, ref manager);
            UpdateDim("SPCR", visible, ref nav, ref manager);
            UpdateDim("Merchandise Ancestor", visible, ref nav, ref manager);
            UpdateDim("Verkoopprijzen", visible, ref nav, ref manager);
            UpdateDim("Timesheets Type", visible, ref nav, ref manager);
            UpdateDim("Brochure Item", visible, ref nav, ref manager);
            UpdateDim("TL Transaction Type", visible, ref nav, ref manager);
            UpdateDim("TL Type", visible, ref nav, ref manager);
            UpdateDim("Sales Period Left", visible, ref nav, ref manager);
            UpdateDim("Sales Period Right", visible, ref nav, ref manager);
            UpdateDim("Sales Period Nonworking", visible, ref nav, ref manager);
            UpdateDim("Rolap", visible, ref nav, ref manager);


            // The edited document is saved and then read back as text, and that text is sent as
            // one XMLA request.
            string filename2 = string.Format("{0}.xmla", Path.GetTempFileName());
            doc.Save(filename2);
            XmlaClient client = new XmlaClient();
            // XmlaClient opens its own connection to dlg.server, separate from the server session
            // that Generate uses.
            client.Connect(dlg.server);
            wait.Message(string.Format("{0}: Updating", "Logistics"));
            string script = File.ReadAllText(filename2);
            client.Send(script, null);
            client.Disconnect();
        }

        /// <summary>
        /// Scripts only the Logistics cube and sets Visible on every measure to the fact-measures
        /// checkbox, then sends the edited script with XmlaClient in the same way as
        /// ScriptAndUpdate.
        /// </summary>
        private static void ScriptAndUpdateFactMeasures(Wait wait)
        {
            wait.Message(string.Format("Fact Measures: Scripting"));

            Scripter scripter = new Scripter();
            XmlWriterSettings settings = new XmlWriterSettings { OmitXmlDeclaration = true, Indent = true };
            string filename = string.Format("{0}.xmla", Path.GetTempFileName());
            XmlWriter writer = XmlWriter.Create(filename, settings);
            // The cube is taken from the Cubes collection by the key Logistics, so measures in
            // other cubes are untouched.
            scripter.ScriptAlter(new MajorObject[] { db.Cubes["Logistics"] }, writer, true);
            writer.Flush();
            writer.Close();

            XmlDocument doc = new XmlDocument();
            doc.Load(filename);
            XPathNavigator nav = doc.CreateNavigator();
            XmlNamespaceManager manager = new XmlNamespaceManager(nav.NameTable);
            manager.AddNamespace("s", "http://schemas.microsoft.com/analysisservices/2003/engine");
            manager.AddNamespace("xsd", "http://www.w3.org/2001/XMLSchema");
            manager.AddNamespace("xsi", "http://www.w3.org/2001/XMLSchema-instance");
            manager.AddNamespace("ddl2", "http://schemas.microsoft.com/analysisservices/2003/engine/2");
            manager.AddNamespace("ddl2_2", "http://schemas.microsoft.com/analysisservices/2003/engine/2/2");
            manager.AddNamespace("ddl100_100", "http://schemas.microsoft.com/analysisservices/2008/engine/100/100");
            XPathNavigator visible_nav = null;
            bool visible = dlg.checkBoxFactMeasuresVisible.Checked;
            // Each Measure in each measure group gets Visible set; where the element is missing,
            // it is appended as the measure's last child.
            XPathNodeIterator measures = nav.Select("//s:MeasureGroup/s:Measures/s:Measure", manager);
            if (measures != null)
            {
                while(measures.MoveNext())
                {
                    visible_nav = measures.Current.SelectSingleNode("./s:Visible", manager);
                    if(visible_nav != null)
                    {
                        visible_nav.OuterXml = string.Format("<Visible>{0}</Visible>", visible ? "true" : "false");
                    }
                    else
                    {
                        measures.Current.AppendChild(string.Format("<Visible>{0}</Visible>", visible ? "true" : "false"));
                    }
                }
            }
            string filename2 = string.Format("{0}.xmla", Path.GetTempFileName());
            doc.Save(filename2);
            XmlaClient client = new XmlaClient();
            client.Connect(dlg.server);
            wait.Message(string.Format("Fact Measures: Updating Script"));
            string script = File.ReadAllText(filename2);
            client.Send(script, null);
            client.Disconnect();
            wait.Message(string.Format("Fact Measures: Done."));
        }
        /// <summary>
        /// Scripts one dimension, found by name, and sets AttributeHierarchyVisible on all its
        /// attributes to visible before sending the script with XmlaClient.
        /// </summary>
        private static void ScriptAndUpdateAttributesVisible(Wait wait, string dimName, bool visible)
        {
            wait.Message(string.Format("{0}: Script/Updating", dimName));

            Scripter scripter = new Scripter();
            XmlWriterSettings settings = new XmlWriterSettings { OmitXmlDeclaration = true, Indent = true };
            string filename = string.Format("{0}.xmla", Path.GetTempFileName());
            XmlWriter writer = XmlWriter.Create(filename, settings);

            scripter.ScriptAlter(new MajorObject[] { db.Dimensions.GetByName(dimName) }, writer, true);
            writer.Flush();
            writer.Close();

            XmlDocument doc = new XmlDocument();
            doc.Load(filename);
            XPathNavigator nav = doc.CreateNavigator();
            XmlNamespaceManager manager = new XmlNamespaceManager(nav.NameTable);
            manager.AddNamespace("s", "http://schemas.microsoft.com/analysisservices/2003/engine");
            manager.AddNamespace("xsd", "http://www.w3.org/2001/XMLSchema");
            manager.AddNamespace("xsi", "http://www.w3.org/2001/XMLSchema-instance");
            manager.AddNamespace("ddl2", "http://schemas.microsoft.com/analysisservices/2003/engine/2");
            manager.AddNamespace("ddl2_2", "http://schemas.microsoft.com/analysisservices/2003/engine/2/2");
            manager.AddNamespace("ddl100_100", "http://schemas.microsoft.com/analysisservices/2008/engine/100/100");
            XPathNavigator visible_nav = null;
            // The search covers every Attribute in the scripted dimension, including attributes
            // that already carry the element.
            XPathNodeIterator attributes = nav.Select("//s:Attributes/s:Attribute", manager);
            if (attributes != null)
            {
                while (attributes.MoveNext())
                {
                    visible_nav = attributes.Current.SelectSingleNode("./s:AttributeHierarchyVisible", manager);
                    if(visible_nav != null)
                    {
                        visible_nav.OuterXml = string.Format("<AttributeHierarchyVisible>{0}</AttributeHierarchyVisible>", visible ? "true" : "false");
                    }
                    else
                    {
                        attributes.Current.AppendChild(string.Format("<AttributeHierarchyVisible>{0}</AttributeHierarchyVisible>", visible ? "true" : "false"));
                    }
                }
            }
            string filename2 = string.Format("{0}.xmla", Path.GetTempFileName());
            doc.Save(filename2);
            XmlaClient client = new XmlaClient();
            client.Connect(dlg.server);
            string script = File.ReadAllText(filename2);
            client.Send(script, null);
            client.Disconnect();
        }

        /// <summary>
        /// Builds a cube named Dummy from Logistics with no partitions and no perspectives, and
        /// with each calculated member's expression replaced by null via MakeCalculationsDummy.
        /// </summary>
        private static void CreateDummyCube()
        {
            // An earlier Dummy is removed from the collection so that the Add below does not
            // collide on the name or ID.
            if (db.Cubes.Contains("Dummy")) db.Cubes.Remove("Dummy");
            Cube cube = db.Cubes["Logistics"];
            // Clone copies the Logistics definition; both Name and ID are then changed so that the
            // copy is a separate cube.
            Cube dummy = (Cube)cube.Clone();
            dummy.Name = "Dummy";
            dummy.ID = "Dummy";
            dummy.Perspectives.Clear();
            foreach (MeasureGroup mg in dummy.MeasureGroups)
            {
                mg.Partitions.Clear();
            }
            // Only the first command of each MDX script is rewritten, and scripts with no commands
            // are skipped.
            foreach(MdxScript mdxScript in dummy.MdxScripts)
            {
                if (mdxScript.Commands.Count <= 0) continue;
                string script = mdxScript.Commands[0].Text;
                MakeCalculationsDummy(ref script);
                mdxScript.Commands[0].Text = script;
            }
            db.Cubes.Add(dummy);
            dummy.Update(UpdateOptions.ExpandFull);
            // The copy is processed only when the source cube is in the Processed state.
            if (cube.State == AnalysisState.Processed)
            {
                dummy.Process();
            }
        }
        /// <summary>
        /// Creates a copy of db named dlg.db followed by 2, so "Sales" gives "Sales2". An existing
        /// database with that name is removed from the collection first, and the clone is then
        /// added and sent with ExpandFull.
        /// </summary>
        private static void CreateCloneProject()
        {
            string clone_db_name = dlg.db + "2";

            if (server.Databases.Contains(clone_db_name)) server.Databases.Remove(clone_db_name);
            Database clone = (Database)db.Clone();
            clone.Name = clone_db_name;
            clone.ID = clone_db_name;

            server.Databases.Add(clone);
            clone.Update(UpdateOptions.ExpandFull);
        }
        /// <summary>
        /// Same as CreateDummyCube but named Empty: the perspectives and MDX calculations are kept,
        /// and only the partitions are removed.
        /// </summary>
        private static void CreateEmptyCube()
        {
            if (db.Cubes.Contains("Empty")) db.Cubes.Remove("Empty");
            Cube cube = db.Cubes["Logistics"];
            Cube dummy = (Cube)cube.Clone();
            dummy.Name = "Empty";
            dummy.ID = "Empty";
            foreach (MeasureGroup mg in dummy.MeasureGroups)
            {
                mg.Partitions.Clear();
            }
            db.Cubes.Add(dummy);
            dummy.Update(UpdateOptions.ExpandFull);
            if (cube.State == AnalysisState.Processed)
            {
                dummy.Process();
            }
        }

        /// <summary>
        /// Removes every partition of the Logistics cube and sends the change; the measure groups
        /// themselves stay.
        /// </summary>
        private static void ClearPartitions()
        {
            Cube cube = db.Cubes["Logistics"];
            foreach (MeasureGroup mg in cube.MeasureGroups)
            {
                mg.Partitions.Clear();
            }
            cube.Update(UpdateOptions.ExpandFull);
        }

        /// <summary>
        /// Copies script without comments and replaces each CREATE MEMBER expression with null. For
        /// example, "CREATE MEMBER X AS [A]*2, VISIBLE=1;" becomes "CREATE MEMBER X AS null,
        /// VISIBLE=1;": the skip starts after AS and ends at the top-level comma, which is written
        /// back after null.
        /// </summary>
        private static void MakeCalculationsDummy(ref string script)
        {
            // prevchars holds at most the last 31 characters, which is enough to detect the
            // two-character comment markers.
            string prevchars = string.Empty;
            string cleanscript = string.Empty;
            string memberscript = string.Empty;
            bool memberwritten = false;
            bool memberskip = false;
            bool incomment = false;
            bool incomment2 = false;
            int bracketlevel = 0;
            for (int i = 0; i < script.Length; i++)
            {
                char c = script[i];
                if (i >= 30) prevchars = script.Substring(i - 30, 30);
                prevchars += c;
                if (!memberskip && !incomment && !incomment2)
                {
                    cleanscript += c;
                }
                if (prevchars.EndsWith("/*", StringComparison.CurrentCultureIgnoreCase))
                {
                    incomment = true;
                    if (!memberskip)
                    {
                        cleanscript = cleanscript.Remove(cleanscript.Length - 2, 2);
                    }
                }
                if (prevchars.EndsWith("*/", StringComparison.CurrentCultureIgnoreCase))
                {
                    incomment = false;
                }
                if (!incomment)
                {
                    // -- and // start a line comment that lasts until the next newline; that
                    // newline is dropped as well.
                    if (prevchars.EndsWith("--", StringComparison.CurrentCultureIgnoreCase) ||
                         prevchars.EndsWith("//", StringComparison.CurrentCultureIgnoreCase))
                    {
                        incomment2 = true;
                        if (!memberskip)
                        {
                            cleanscript = cleanscript.Remove(cleanscript.Length - 2, 2);
                        }
                    }
                }
                if (incomment2)
                {
                    if (c == '\n') incomment2 = false;
                }
                // Brackets are counted only outside comments, and bracketlevel 0 means the current
                // character is at the top level of the statement.
                if (!incomment && !incomment2)
                {
                    switch (c)
                    {
                        case '(':
                        case '{':
                        case '[':
                            bracketlevel++;
                            break;

                        case ')':
                        case '}':
                        case ']':
                            bracketlevel--;
                            break;
                    }

                    // This test ignores letter case, but the AS test below does not, so only an
                    // upper-case AS starts the skip.
                    if (cleanscript.EndsWith("CREATE MEMBER", StringComparison.CurrentCultureIgnoreCase))
                    {
                        memberwritten = true;
                    }

                    if (memberwritten)
                    {
                        if (memberskip == true)
                        {
                            // A top-level comma ends the expression. The comma is written again
                            // after null so that the member's later properties are kept.
                            if (bracketlevel == 0 && c == ',')
                            {
                                memberskip = false;
                                cleanscript += " null,";
                            }
                            else
                            {
                                memberscript += c;
                            }
                        }

                        // A top-level semicolon ends the CREATE MEMBER statement, and later text
                        // is copied unchanged until the next CREATE MEMBER.
                        if (bracketlevel == 0 && c == ';')
                        {
                            memberwritten = false;
                        }

                        if (!memberskip && bracketlevel == 0)
                        {
                            // AS at the top level marks the start of the expression. Everything up
                            // to the top-level comma is collected in memberscript and left out of
                            // the result.
                            if (cleanscript.EndsWith("AS"))
                            {
                                memberskip = true;
                                memberscript = string.Empty;
                            }
                        }
                    }
                }
            }
            script = cleanscript;
        }
        /// <summary>
        /// Loads the translations file only for interactive runs and only when it exists beside the
        /// executable, and sets lcid from it. It returns false only if the language dialog is
        /// cancelled.
        /// </summary>
        private static bool InitXml()
        {
            xmlpath = Path.Combine(Application.StartupPath, xmlfile);
            if (arguments == false && File.Exists(xmlpath))
            {
                xmldoc = new XmlDocument();
                // A null XmlResolver stops the load from fetching any external DTD or entity.
                xmldoc.XmlResolver = null;
                xmldoc.Load(xmlpath);
                XPathNavigator nav = xmldoc.CreateNavigator();
                XPathNodeIterator languages = nav.Select("//translations/translation");
                TranslationDlg translationDlg = new TranslationDlg();
                int language = -1;
                int count = 0;
                while (languages.MoveNext())
                {
                    count++;
                    // Each translation element's text must be an integer, since int.Parse throws
                    // on anything else.
                    language = int.Parse(languages.Current.Value);
                    translationDlg.AddItem(language);
                }
                // With more than one translation the user picks one; with exactly one it is used
                // directly; with none, lcid becomes -1.
                if (count > 1)
                {
                    if (translationDlg.ShowDialog() != DialogResult.OK)
                    {
                        return false;
                    }
                    lcid = translationDlg.selectedTranslation;
                }
                else
                {
                    lcid = language;
                }
            }
            return true;
        }
        /// <summary>
        /// Writes the translations document back to the path it was loaded from, but only when
        /// update is set and a document was loaded.
        /// </summary>
        private static void CloseXml()
        {
            if (update && xmldoc != null)
            {
                xmldoc.Save(xmlpath);
            }
        }
    }
}
