// Stand-in for AMO (Microsoft.AnalysisServices), which is not served for this platform:
// the object model of an Analysis Services database, with only the members ri-tool calls.
// Objects live in memory; Server.cs writes and reads them as the server's files.
using System;
using System.Data;
using System.Data.OleDb;

namespace Microsoft.AnalysisServices
{
    public enum UpdateOptions { Default, ExpandFull }
    public enum AnalysisState { Unprocessed, Processed }
    /// <summary>
    /// Only Regular here; the DimensionType of AMO also has Time, Geography, Accounts and other
    /// kinds.
    /// </summary>
    public enum DimensionType { Regular }
    public enum UnknownMemberBehavior { None, Visible, Hidden }
    public enum DimensionStorageMode { Molap, Rolap }
    public enum StorageMode { Molap, Rolap }
    public enum KeyErrorLimitAction { StopProcessing, StopLogging }
    public enum ErrorOption { ReportAndContinue, IgnoreError, ReportAndStop }
    public enum AttributeUsage { Regular, Key, Parent }
    public enum OrderBy { Name, Key, AttributeKey, AttributeName }
    public enum NullProcessing { Automatic, Preserve, UnknownMember, ZeroOrBlank }
    public enum MeasureGroupAttributeType { Regular, Granularity, Key }
    public enum RelationshipType { Flexible, Rigid }

    public abstract class ModelComponent
    {
        public string ID { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public ModelComponentCollection<Translation> Translations { get; private set; }
        internal ModelComponent Parent { get; set; }

        protected ModelComponent() { Translations = new ModelComponentCollection<Translation>(this); }

        // A deep copy, made by writing the object and reading it back.
        public ModelComponent Clone() { return Serializer.Copy(this); }

        internal Database Database
        {
            get
            {
                ModelComponent c = this;
                while (c != null && !(c is Database)) c = c.Parent;
                return (Database)c;
            }
        }
    }

    public class Translation : ModelComponent
    {
        public int Language { get; set; }
        public string Caption { get; set; }
    }

    public abstract class MajorObject : ModelComponent
    {
        public void Update() { Update(UpdateOptions.Default); }
        /// <summary>
        /// The options are ignored in this stub, and the whole database is saved through its Server
        /// whichever object Update is called on; AMO sends that object's definition to the server,
        /// with ExpandFull also taking its child objects.
        /// </summary>
        public void Update(UpdateOptions options)
        {
            Database db = Database;
            if (db == null || db.Server == null) throw new InvalidOperationException(string.Format("'{0}' is not on a server.", Name));
            db.Server.Save(db);
        }
    }

    public class Database : MajorObject
    {
        public Database()
        {
            Dimensions = new ModelComponentCollection<Dimension>(this);
            DataSources = new ModelComponentCollection<DataSource>(this);
            DataSourceViews = new ModelComponentCollection<DataSourceView>(this);
            Cubes = new ModelComponentCollection<Cube>(this);
        }
        public ModelComponentCollection<DataSource> DataSources { get; private set; }
        public ModelComponentCollection<DataSourceView> DataSourceViews { get; private set; }
        public ModelComponentCollection<Dimension> Dimensions { get; private set; }
        public ModelComponentCollection<Cube> Cubes { get; private set; }
        internal Server Server { get { return Parent as Server; } }
    }

    /// <summary>
    /// A concrete class here; in AMO DataSource is abstract and a relational source is made as
    /// RelationalDataSource.
    /// </summary>
    public class DataSource : MajorObject
    {
        public string ConnectionString { get; set; }
    }

    public class DataSourceView : MajorObject
    {
        public DataSourceView() { Schema = new DataSet(); }
        public string DataSourceID { get; set; }
        public DataSet Schema { get; set; }
        public DataSource DataSource { get { return Database.DataSources.Find(DataSourceID); } }
    }

    public class Dimension : MajorObject
    {
        public Dimension()
        {
            Attributes = new ModelComponentCollection<DimensionAttribute>(this);
            Hierarchies = new ModelComponentCollection<Hierarchy>(this);
            ErrorConfiguration = new ErrorConfiguration();
        }
        public Binding Source { get; set; }
        public DimensionType Type { get; set; }
        public UnknownMemberBehavior UnknownMember { get; set; }
        public string UnknownMemberName { get; set; }
        public DimensionStorageMode StorageMode { get; set; }
        public ErrorConfiguration ErrorConfiguration { get; set; }
        public ModelComponentCollection<DimensionAttribute> Attributes { get; private set; }
        public ModelComponentCollection<Hierarchy> Hierarchies { get; private set; }
    }

    public class ErrorConfiguration : ModelComponent
    {
        public KeyErrorLimitAction KeyErrorLimitAction { get; set; }
        public ErrorOption KeyNotFound { get; set; }
    }

    public class DimensionAttribute : ModelComponent
    {
        public DimensionAttribute()
        {
            KeyColumns = new DataItemCollection(this);
            AttributeRelationships = new ModelComponentCollection<AttributeRelationship>(this);
            AttributeHierarchyVisible = true;
        }
        public AttributeUsage Usage { get; set; }
        public DataItemCollection KeyColumns { get; private set; }
        public DataItem NameColumn { get; set; }
        public DataItem ValueColumn { get; set; }
        public ModelComponentCollection<AttributeRelationship> AttributeRelationships { get; private set; }
        public OrderBy OrderBy { get; set; }
        public string OrderByAttributeID { get; set; }
        public bool AttributeHierarchyVisible { get; set; }
    }

    public class AttributeRelationship : ModelComponent
    {
        public AttributeRelationship() { }
        public AttributeRelationship(string attributeId) { AttributeID = attributeId; }
        public string AttributeID { get; set; }
        public RelationshipType RelationshipType { get; set; }
    }

    public class Hierarchy : ModelComponent
    {
        public Hierarchy() { Levels = new ModelComponentCollection<Level>(this); }
        public ModelComponentCollection<Level> Levels { get; private set; }
    }

    public class Level : ModelComponent
    {
        public string SourceAttributeID { get; set; }
    }

    public class DataItem : ModelComponent
    {
        public DataItem() { }
        public DataItem(string tableId, string columnId, OleDbType dataType)
        {
            Source = new ColumnBinding(tableId, columnId);
            DataType = dataType;
        }
        public OleDbType DataType { get; set; }
        public NullProcessing NullProcessing { get; set; }
        public Binding Source { get; set; }
    }

    public abstract class Binding : ModelComponent { }

    public class ColumnBinding : Binding
    {
        public ColumnBinding() { }
        public ColumnBinding(string tableId, string columnId) { TableID = tableId; ColumnID = columnId; }
        public string TableID { get; set; }
        public string ColumnID { get; set; }
    }

    public class InheritedBinding : Binding { }

    public class TableBinding : Binding
    {
        public TableBinding() { }
        public TableBinding(string dataSourceId, string dbSchemaName, string dbTableName)
        {
            DataSourceID = dataSourceId;
            DbSchemaName = dbSchemaName;
            DbTableName = dbTableName;
        }
        public string DataSourceID { get; set; }
        public string DbSchemaName { get; set; }
        public string DbTableName { get; set; }
    }

    public class DataSourceViewBinding : Binding
    {
        public DataSourceViewBinding() { }
        public DataSourceViewBinding(string dataSourceViewId) { DataSourceViewID = dataSourceViewId; }
        public string DataSourceViewID { get; set; }
    }

    public class Cube : MajorObject
    {
        public Cube()
        {
            Dimensions = new CubeDimensionCollection(this);
            MeasureGroups = new ModelComponentCollection<MeasureGroup>(this);
            Perspectives = new ModelComponentCollection<Perspective>(this);
            MdxScripts = new ModelComponentCollection<MdxScript>(this);
        }
        public AnalysisState State { get; internal set; }
        public CubeDimensionCollection Dimensions { get; private set; }
        public ModelComponentCollection<MeasureGroup> MeasureGroups { get; private set; }
        public ModelComponentCollection<MdxScript> MdxScripts { get; private set; }
        public ModelComponentCollection<Perspective> Perspectives { get; private set; }

        /// <summary>
        /// Only marks the cube Processed and saves it, reading no data; AMO's Process has the
        /// server read the source data and build the cube.
        /// </summary>
        public void Process()
        {
            State = AnalysisState.Processed;
            Update();
        }
    }

    public class CubeDimension : ModelComponent
    {
        public CubeDimension() { Hierarchies = new ModelComponentCollection<CubeHierarchy>(this); }
        public string DimensionID { get; set; }
        public bool Visible { get; set; } = true;
        public ModelComponentCollection<CubeHierarchy> Hierarchies { get; private set; }
        public Dimension Dimension { get { return Database.Dimensions.Find(DimensionID); } }
    }

    public class CubeHierarchy : ModelComponent
    {
        public string HierarchyID { get; set; }
        public bool Visible { get; set; } = true;
    }

    public class MeasureGroup : ModelComponent
    {
        public MeasureGroup()
        {
            Measures = new ModelComponentCollection<Measure>(this);
            Dimensions = new ModelComponentCollection<MeasureGroupDimension>(this);
            Partitions = new ModelComponentCollection<Partition>(this);
        }
        public StorageMode StorageMode { get; set; }
        public ModelComponentCollection<Measure> Measures { get; private set; }
        public ModelComponentCollection<MeasureGroupDimension> Dimensions { get; private set; }
        public ModelComponentCollection<Partition> Partitions { get; private set; }
    }

    public class Measure : ModelComponent
    {
        public bool Visible { get; set; } = true;
        public DataItem Source { get; set; }
    }

    public abstract class MeasureGroupDimension : ModelComponent
    {
        public string CubeDimensionID { get; set; }
    }

    public class RegularMeasureGroupDimension : MeasureGroupDimension
    {
        public RegularMeasureGroupDimension() { Attributes = new MeasureGroupAttributeCollection(this); }
        public RegularMeasureGroupDimension(string cubeDimensionId) : this() { CubeDimensionID = cubeDimensionId; }
        public MeasureGroupAttributeCollection Attributes { get; private set; }
    }

    public class DegenerateMeasureGroupDimension : MeasureGroupDimension
    {
        public DegenerateMeasureGroupDimension() { Attributes = new MeasureGroupAttributeCollection(this); }
        public DegenerateMeasureGroupDimension(string cubeDimensionId) : this() { CubeDimensionID = cubeDimensionId; }
        public MeasureGroupAttributeCollection Attributes { get; private set; }
    }

    public class ManyToManyMeasureGroupDimension : MeasureGroupDimension
    {
        public ManyToManyMeasureGroupDimension() { }
        public ManyToManyMeasureGroupDimension(string cubeDimensionId, string measureGroupId)
        {
            CubeDimensionID = cubeDimensionId;
            MeasureGroupID = measureGroupId;
        }
        public string MeasureGroupID { get; set; }
    }

    public class MeasureGroupAttribute : ModelComponent
    {
        public MeasureGroupAttribute() { KeyColumns = new DataItemCollection(this); }
        public string AttributeID { get; set; }
        public MeasureGroupAttributeType Type { get; set; }
        public DataItemCollection KeyColumns { get; private set; }
    }

    public class Partition : MajorObject
    {
        public Binding Source { get; set; }
        public StorageMode StorageMode { get; set; }
    }

    public class Perspective : ModelComponent
    {
        public Perspective() { Dimensions = new PerspectiveDimensionCollection(this); }
        public PerspectiveDimensionCollection Dimensions { get; private set; }
    }

    public class PerspectiveDimension : ModelComponent
    {
        public PerspectiveDimension()
        {
            Hierarchies = new PerspectiveHierarchyCollection(this);
            Attributes = new PerspectiveAttributeCollection(this);
        }
        public string CubeDimensionID { get; set; }
        public PerspectiveAttributeCollection Attributes { get; private set; }
        public PerspectiveHierarchyCollection Hierarchies { get; private set; }
    }

    public class PerspectiveHierarchy : ModelComponent
    {
        public string HierarchyID { get; set; }
    }

    public class PerspectiveAttribute : ModelComponent
    {
        public string AttributeID { get; set; }
    }

    public class MdxScript : ModelComponent
    {
        public MdxScript() { Commands = new ModelComponentCollection<Command>(this); }
        public ModelComponentCollection<Command> Commands { get; private set; }
    }

    public class Command : ModelComponent
    {
        public string Text { get; set; }
    }

    public static class OleDbTypeConverter
    {
        // The OLE DB type that Analysis Services binds a column of this CLR type as.
        public static OleDbType GetRestrictedOleDbType(Type type)
        {
            switch (Type.GetTypeCode(type))
            {
                case TypeCode.Boolean: return OleDbType.Boolean;
                case TypeCode.Byte: return OleDbType.UnsignedTinyInt;
                case TypeCode.Int16: return OleDbType.SmallInt;
                case TypeCode.Int32: return OleDbType.Integer;
                case TypeCode.Int64: return OleDbType.BigInt;
                case TypeCode.Single: return OleDbType.Single;
                case TypeCode.Double: return OleDbType.Double;
                case TypeCode.Decimal: return OleDbType.Currency;
                case TypeCode.DateTime: return OleDbType.Date;
                default: return OleDbType.WChar;
            }
        }
    }
}
