// Stand-in for AMO (Microsoft.AnalysisServices) and its Analysis Services server, neither of which
// can be had here: the "server" is a folder and each database one XML file in it, in the form
// that Scripter writes. One reflection-based writer and reader serves Update, Connect, Clone,
// ScriptAlter and XmlaClient.Send.
using System;
using System.Collections;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;

namespace Microsoft.AnalysisServices
{
    public class Server : ModelComponent
    {
        private string connectionString;

        public Server() { Databases = new ModelComponentCollection<Database>(this); }
        public ModelComponentCollection<Database> Databases { get; private set; }
        public bool Connected { get; private set; }
        internal string Folder { get; private set; }

        // The connection string's Data Source names the folder that holds the database files.
        public void Connect(string connectionString)
        {
            this.connectionString = connectionString;
            Folder = DataSourceOf(connectionString);
            if (!Directory.Exists(Folder)) throw new ConnectionException(string.Format("A connection cannot be made to '{0}'.", Folder));
            Databases.Clear();
            foreach (string file in Directory.GetFiles(Folder, "*.xml").OrderBy(f => f))
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(file);
                Databases.Attach(Serializer.Read(doc.DocumentElement, typeof(Database)));
            }
            Connected = true;
        }

        /// <summary>
        /// Only the Connected flag is cleared here, and the loaded Databases stay as they are,
        /// whereas AMO's Disconnect closes the session with the server.
        /// </summary>
        public void Disconnect() { Connected = false; }
        public void Reconnect() { Connect(connectionString); }

        internal void Save(Database db)
        {
            XmlDocument doc = Serializer.Write(db);
            doc.Save(Path.Combine(Folder, db.ID + ".xml"));
        }

        internal static string DataSourceOf(string connectionString)
        {
            DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
            try { builder.ConnectionString = connectionString; }
            catch (ArgumentException) { return connectionString; }
            object source;
            return builder.TryGetValue("Data Source", out source) ? (string)source : connectionString;
        }
    }

    public class ConnectionException : Exception
    {
        public ConnectionException(string message) : base(message) { }
    }

    public class Scripter
    {
        // Writes an Alter command: the object's path, then its whole definition.
        public void ScriptAlter(MajorObject[] objects, XmlWriter writer, bool expandFull)
        {
            foreach (MajorObject obj in objects)
            {
                writer.WriteStartElement("Alter", Serializer.Engine);
                writer.WriteAttributeString("AllowCreate", "true");
                writer.WriteAttributeString("ObjectExpansion", expandFull ? "ExpandFull" : "ObjectProperties");
                writer.WriteStartElement("Object", Serializer.Engine);
                writer.WriteElementString("DatabaseID", Serializer.Engine, obj.Database.ID);
                // Only the database ID and the object's own ID are written. A partition or measure
                // group therefore gets no CubeID or MeasureGroupID, unlike AMO, whose object
                // reference lists the IDs of all its ancestors.
                if (!(obj is Database)) writer.WriteElementString(obj.GetType().Name + "ID", Serializer.Engine, obj.ID);
                writer.WriteEndElement();
                writer.WriteStartElement("ObjectDefinition", Serializer.Engine);
                Serializer.Write(obj).DocumentElement.WriteTo(writer);
                writer.WriteEndElement();
                writer.WriteEndElement();
            }
        }
    }

    internal static class Serializer
    {
        public const string Engine = "http://schemas.microsoft.com/analysisservices/2003/engine";
        public const string Xsi = "http://www.w3.org/2001/XMLSchema-instance";
        public const string Xsd = "http://www.w3.org/2001/XMLSchema";

        public static ModelComponent Copy(ModelComponent obj)
        {
            return (ModelComponent)Read(Write(obj).DocumentElement, obj.GetType());
        }

        public static XmlDocument Write(ModelComponent obj)
        {
            XmlDocument doc = new XmlDocument();
            XmlElement root = doc.CreateElement(obj.GetType().Name, Engine);
            root.SetAttribute("xmlns:xsd", Xsd);
            root.SetAttribute("xmlns:xsi", Xsi);
            doc.AppendChild(root);
            WriteMembers(obj, root);
            return doc;
        }

        // The serialized members: settable ones and collections, base class first, in declared order.
        private static PropertyInfo[] Members(Type type)
        {
            return type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.GetIndexParameters().Length == 0 && (p.GetSetMethod(true) != null))
                .OrderBy(p => Depth(p.DeclaringType)).ThenBy(p => p.MetadataToken).ToArray();
        }

        private static int Depth(Type type)
        {
            int depth = 0;
            for (; type != null; type = type.BaseType) depth++;
            return depth;
        }

        private static void WriteMembers(object obj, XmlElement element)
        {
            object fresh = Activator.CreateInstance(obj.GetType(), true);
            foreach (PropertyInfo p in Members(obj.GetType()))
            {
                object value = p.GetValue(obj, null);
                if (value == null) continue;
                XmlElement child = element.OwnerDocument.CreateElement(p.Name, Engine);
                if (value is IItemCollection)
                {
                    IItemCollection items = (IItemCollection)value;
                    string itemName = p.Name.EndsWith("ies") ? p.Name.Substring(0, p.Name.Length - 3) + "y" : p.Name.TrimEnd('s');
                    foreach (object item in items)
                        child.AppendChild(WriteItem(item, element.OwnerDocument.CreateElement(itemName, Engine), items.ItemType));
                    if (!child.HasChildNodes) continue;
                }
                else if (value is DataSet)
                {
                    StringWriter xsd = new StringWriter();
                    ((DataSet)value).WriteXmlSchema(xsd);
                    XmlDocument schema = new XmlDocument();
                    schema.LoadXml(xsd.ToString());
                    child.AppendChild(element.OwnerDocument.ImportNode(schema.DocumentElement, true));
                }
                else if (value is ModelComponent)
                {
                    WriteItem(value, child, p.PropertyType);
                }
                else
                {
                    if (value.Equals(p.GetValue(fresh, null))) continue;
                    child.InnerText = value is bool ? XmlConvert.ToString((bool)value) : value.ToString();
                }
                element.AppendChild(child);
            }
        }

        private static XmlElement WriteItem(object item, XmlElement element, Type declared)
        {
            if (declared.IsAbstract) element.SetAttribute("type", Xsi, item.GetType().Name);
            WriteMembers(item, element);
            return element;
        }

        public static object Read(XmlElement element, Type type)
        {
            string xsiType = element.GetAttribute("type", Xsi);
            if (xsiType.Length > 0) type = typeof(Serializer).Assembly.GetType(typeof(Serializer).Namespace + "." + xsiType, true);
            object obj = Activator.CreateInstance(type, true);
            foreach (XmlElement child in element.ChildNodes.OfType<XmlElement>())
            {
                PropertyInfo p = type.GetProperty(child.LocalName, BindingFlags.Public | BindingFlags.Instance);
                if (p == null) continue;
                object value = p.GetValue(obj, null);
                if (value is IItemCollection)
                {
                    IItemCollection items = (IItemCollection)value;
                    foreach (XmlElement item in child.ChildNodes.OfType<XmlElement>())
                        items.Attach(Read(item, items.ItemType));
                }
                else if (p.PropertyType == typeof(DataSet))
                {
                    DataSet schema = new DataSet();
                    XmlElement xsd = child.ChildNodes.OfType<XmlElement>().FirstOrDefault();
                    if (xsd != null) schema.ReadXmlSchema(new XmlNodeReader(xsd));
                    p.SetValue(obj, schema, null);
                }
                else if (typeof(ModelComponent).IsAssignableFrom(p.PropertyType))
                {
                    p.SetValue(obj, Read(child, p.PropertyType), null);
                }
                else if (p.PropertyType.IsEnum)
                {
                    p.SetValue(obj, Enum.Parse(p.PropertyType, child.InnerText), null);
                }
                else if (p.PropertyType == typeof(bool))
                {
                    p.SetValue(obj, XmlConvert.ToBoolean(child.InnerText), null);
                }
                else
                {
                    p.SetValue(obj, Convert.ChangeType(child.InnerText, p.PropertyType), null);
                }
            }
            return obj;
        }
    }
}

namespace Microsoft.AnalysisServices.Xmla
{
    // Sends scripts to the server stand-in: an Alter puts its object definition in place of the
    // object that it names in that database's file.
    public class XmlaClient
    {
        private string folder;

        public void Connect(string server)
        {
            folder = Server.DataSourceOf(server);
        }

        /// <summary>
        /// This body is empty in the stub, unlike AMO's client, which ends its session with the
        /// server.
        /// </summary>
        public void Disconnect() { }

        /// <summary>
        /// Only an Alter whose object is a whole database, one cube or one dimension is handled,
        /// and the properties argument is ignored. AMO's client instead runs any XMLA command on
        /// the server and passes these properties along with it.
        /// </summary>
        public string Send(string command, IDictionary properties)
        {
            XmlDocument script = new XmlDocument();
            script.LoadXml(command);
            XmlNamespaceManager ns = new XmlNamespaceManager(script.NameTable);
            ns.AddNamespace("s", Serializer.Engine);
            XmlElement target = (XmlElement)script.SelectSingleNode("/s:Alter/s:Object", ns);
            XmlElement definition = (XmlElement)script.SelectSingleNode("/s:Alter/s:ObjectDefinition/*", ns);

            string file = Path.Combine(folder, target.SelectSingleNode("s:DatabaseID", ns).InnerText + ".xml");
            XmlDocument database = new XmlDocument();
            database.Load(file);
            XmlNode old = database.DocumentElement;
            XmlNode cube = target.SelectSingleNode("s:CubeID", ns);
            XmlNode dimension = target.SelectSingleNode("s:DimensionID", ns);
            // With neither CubeID nor DimensionID in the object, old stays the document root, so
            // the whole database file is replaced by the definition.
            if (cube != null) old = database.SelectSingleNode(string.Format("/s:Database/s:Cubes/s:Cube[s:ID = '{0}']", cube.InnerText), ns);
            if (dimension != null) old = database.SelectSingleNode(string.Format("/s:Database/s:Dimensions/s:Dimension[s:ID = '{0}']", dimension.InnerText), ns);
            old.ParentNode.ReplaceChild(database.ImportNode(definition, true), old);
            database.Save(file);
            // A fixed empty result is returned here, whereas AMO's client returns the server's
            // actual response.
            return "<return />";
        }
    }
}
