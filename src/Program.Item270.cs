/*
 * Rebuilds the Item dimension of the Logistics cube in an Analysis Services model reached through
 * db, then plugs it back into the cube. UpdateItem270 detaches the cube's Item dimension, clears
 * or creates the database dimension, and adds Item No as the key attribute. It then adds one
 * attribute for each optional column that dbo_dim Artikel actually has, builds one attribute per
 * entry of MerchandiseLevels, and defines two hierarchies. Last, it re-adds Item to the cube after
 * Brand Model, binds it to every measure group that is present, and lists it in the Logistics
 * perspective. Attributes, relationships, levels and bindings find each other by ID strings, so
 * those strings must stay in step.
 */
using System;
using System.Windows.Forms;
using System.Security;
using ADODB;
using Microsoft.AnalysisServices;



namespace jaldatec
{
    static partial class Program
    {
        /// <summary>
        /// Returns early, with nothing changed, when the cube with ID Logistics or its dimension
        /// named Item is absent. Past those checks, the method only edits the in-memory AMO objects
        /// under db. It calls no Update or Process, so the server sees these changes only once the
        /// model is sent and processed elsewhere.
        /// </summary>
        static void UpdateItem270()
        {
            // Set [Item No_] to primary key
            Cube cube;
            // These locals are reused across all the optional blocks below. Each new
            // AttributeRelationship stores only the ID text of its target attribute.
            CubeDimension existingCubeDimension;
            Dimension dimension;
            DimensionAttribute attribute;
            AttributeRelationship relationship;

            // Cubes.Find matches on ID, while the next lookup matches the cube dimension by name.
            // Either one missing ends the method before any object is modified, so it only ever
            // acts on a model that already has Item in the Logistics cube.
            cube = db.Cubes.Find("Logistics");
            if (cube == null) return;
            existingCubeDimension = cube.Dimensions.FindByName("Item");
            if (existingCubeDimension == null) return;

            // The status text goes to wait before the structural edits begin.
            wait.Message("Updating [Item]");
            // The cube dimension is detached first so it can be re-added further down at a chosen
            // position. Its measure group bindings are then rebuilt against the fresh attribute
            // set.
            cube.Dimensions.Remove(existingCubeDimension);
            dimension = db.Dimensions.FindByName("Item");
            // An existing database dimension keeps its type, unknown member, source, storage and
            // error settings. Only its hierarchies and attributes are cleared and rebuilt, so any
            // other attribute that was on Item does not survive this method.
            if (dimension != null)
            {
                dimension.Hierarchies.Clear();
                dimension.Attributes.Clear();
            }
            else
            {
                // The settings in this branch apply only to a newly created dimension; an existing
                // one is never reset to them.
                dimension = db.Dimensions.Add("Item");
                dimension.Type = DimensionType.Regular;
                // The unknown member is visible and carries the caption (Overige).
                dimension.UnknownMember = UnknownMemberBehavior.Visible;
                dimension.UnknownMemberName = "(Overige)";
                // Attributes take their columns through the data source view with ID Logistics,
                // and every attribute below reads from its table dbo_dim Artikel.
                dimension.Source = new DataSourceViewBinding("Logistics");
                // MOLAP storage keeps the dimension's members in the server's own store once it is
                // processed.
                dimension.StorageMode = DimensionStorageMode.Molap;
                // KeyErrorLimitAction StopProcessing combined with KeyNotFound ReportAndStop makes
                // a key-not-found error during processing halt the run instead of being counted
                // and skipped.
                dimension.ErrorConfiguration.KeyErrorLimitAction = KeyErrorLimitAction.StopProcessing;
                dimension.ErrorConfiguration.KeyNotFound = ErrorOption.ReportAndStop;
            }

            // Item No is the single key attribute, with the one key column Item No_ that also
            // serves as its name. Later code reaches it through the ID given here:
            // Attributes["Item No"], the last hierarchy level, and every measure group
            // granularity. The code therefore relies on that ID equalling the text passed to Add.
            DimensionAttribute attributeno = dimension.Attributes.Add("Item No");
            attributeno.Usage = AttributeUsage.Key;
            // Renaming changes only the caption. The ID stays as given to Add, so the
            // relationships and lookups below keep working whatever text GetMapping returns.
            attributeno.Name = GetMapping("Item No");
            attributeno.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Artikel", "Item No_"));
            // The name column repeats the key column, so each item is shown by its own number.
            attributeno.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Artikel", "Item No_");

            // Each optional block follows one pattern. Only when dbo_dim Artikel has the column
            // does the code add an attribute keyed on it, rename it through GetMapping, and hang
            // it off Item No with a relationship naming that attribute's ID. When the column is
            // absent, the attribute and its relationship are both left out, and nothing else
            // reports it.
            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Artikel", "Brochure"))
            {
                attribute = dimension.Attributes.Add("Brochure");
                attribute.Name = GetMapping("Brochure");
                attribute.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Artikel", "Brochure"));
                // The relationship is added to Item No's collection, which makes Brochure a
                // property of each item. Its argument is the ID given to Add just above, not the
                // mapped name.
                relationship = new AttributeRelationship("Brochure");
                attributeno.AttributeRelationships.Add(relationship);
            }

            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Artikel", "Artikelnr Leverancier"))
            {
                // The column name and the attribute ID are the same text here, so the same string
                // serves the check, the key column, the mapping and the relationship.
                attribute = dimension.Attributes.Add("Artikelnr Leverancier");
                attribute.Name = GetMapping("Artikelnr Leverancier");
                attribute.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Artikel", "Artikelnr Leverancier"));
                relationship = new AttributeRelationship("Artikelnr Leverancier");
                attributeno.AttributeRelationships.Add(relationship);
            }

            // The check covers only the sort column. Brand is then keyed by Brand Description Sort
            // but shows Brand Description, so members are told apart by the sort value while users
            // see the description text.
            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Artikel", "Brand Description Sort"))
            {
                attribute = dimension.Attributes.Add("Brand");
                attribute.Name = GetMapping("Brand");
                attribute.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Artikel", "Brand Description Sort"));
                attribute.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Artikel", "Brand Description");
                relationship = new AttributeRelationship("Brand");
                attributeno.AttributeRelationships.Add(relationship);
            }

            // Collection points to Collection Group, and Item No points to Collection. This gives
            // the chain Item No → Collection → Collection Group, the same order the Collections
            // hierarchy uses further down.
            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Artikel", "Collection"))
            {
                attribute = dimension.Attributes.Add("Collection");
                attribute.Name = GetMapping("Collection");
                attribute.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Artikel", "Collection"));
                attribute.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Artikel", "Collection Description");
                // A relationship stores only ID text, so this one can name Collection Group before
                // the next block adds that attribute.
                relationship = new AttributeRelationship("Collection Group");
                attribute.AttributeRelationships.Add(relationship);
                relationship = new AttributeRelationship("Collection");
                attributeno.AttributeRelationships.Add(relationship);
            }

            // Collection Group is keyed on its own column, gets no separate name column, and
            // receives no relationship from Item No. Items reach it only through Collection.
            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Artikel", "Collection Group"))
            {
                attribute = dimension.Attributes.Add("Collection Group");
                attribute.Name = GetMapping("Collection Group");
                attribute.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Artikel", "Collection Group"));
            }

            // From here the same pattern runs with entity holding the text. That text is at once
            // the column name, the attribute ID, the GetMapping key and the relationship target.
            string entity = "Item Category Code";
            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Artikel", entity))
            {
                attribute = dimension.Attributes.Add(entity);
                attribute.Name = GetMapping(entity);
                attribute.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Artikel", entity));
                relationship = new AttributeRelationship(entity);
                attributeno.AttributeRelationships.Add(relationship);
            }

            entity = "Product Group Code";
            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Artikel", entity))
            {
                attribute = dimension.Attributes.Add(entity);
                attribute.Name = GetMapping(entity);
                attribute.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Artikel", entity));
                relationship = new AttributeRelationship(entity);
                attributeno.AttributeRelationships.Add(relationship);
            }

            entity = "RetSubsize Group";
            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Artikel", entity))
            {
                attribute = dimension.Attributes.Add(entity);
                attribute.Name = GetMapping(entity);
                attribute.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Artikel", entity));
                relationship = new AttributeRelationship(entity);
                attributeno.AttributeRelationships.Add(relationship);
            }

            entity = "No_ Series";
            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Artikel", entity))
            {
                attribute = dimension.Attributes.Add(entity);
                attribute.Name = GetMapping(entity);
                attribute.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Artikel", entity));
                relationship = new AttributeRelationship(entity);
                attributeno.AttributeRelationships.Add(relationship);
            }

            // Unit Cost becomes an attribute like the text columns. Each distinct cost value is a
            // member keyed on that value, not a measure that is summed.
            entity = "Unit Cost";
            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Artikel", entity))
            {
                attribute = dimension.Attributes.Add(entity);
                attribute.Name = GetMapping(entity);
                attribute.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Artikel", entity));
                relationship = new AttributeRelationship(entity);
                attributeno.AttributeRelationships.Add(relationship);
            }

            // Component 10 is checked before Component 3 to 9. The order of the blocks only sets
            // the order in which attributes enter the collection.
            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Artikel", "Component 10"))
            {
                attribute = dimension.Attributes.Add("Component 10");
                attribute.Name = GetMapping("Component 10");
                attribute.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Artikel", "Component 10"));
                relationship = new AttributeRelationship("Component 10");
                attributeno.AttributeRelationships.Add(relationship);
            }

            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Artikel", "Component 3"))
            {
                attribute = dimension.Attributes.Add("Component 3");
                attribute.Name = GetMapping("Component 3");
                attribute.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Artikel", "Component 3"));
                relationship = new AttributeRelationship("Component 3");
                attributeno.AttributeRelationships.Add(relationship);
            }

            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Artikel", "Component 4"))
            {
                attribute = dimension.Attributes.Add("Component 4");
                attribute.Name = GetMapping("Component 4");
                attribute.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Artikel", "Component 4"));
                relationship = new AttributeRelationship("Component 4");
                attributeno.AttributeRelationships.Add(relationship);
            }

            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Artikel", "Component 5"))
            {
                attribute = dimension.Attributes.Add("Component 5");
                attribute.Name = GetMapping("Component 5");
                attribute.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Artikel", "Component 5"));
                relationship = new AttributeRelationship("Component 5");
                attributeno.AttributeRelationships.Add(relationship);
            }

            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Artikel", "Component 6"))
            {
                attribute = dimension.Attributes.Add("Component 6");
                attribute.Name = GetMapping("Component 6");
                attribute.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Artikel", "Component 6"));
                relationship = new AttributeRelationship("Component 6");
                attributeno.AttributeRelationships.Add(relationship);
            }

            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Artikel", "Component 7"))
            {
                attribute = dimension.Attributes.Add("Component 7");
                attribute.Name = GetMapping("Component 7");
                attribute.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Artikel", "Component 7"));
                relationship = new AttributeRelationship("Component 7");
                attributeno.AttributeRelationships.Add(relationship);
            }

            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Artikel", "Component 8"))
            {
                attribute = dimension.Attributes.Add("Component 8");
                attribute.Name = GetMapping("Component 8");
                attribute.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Artikel", "Component 8"));
                relationship = new AttributeRelationship("Component 8");
                attributeno.AttributeRelationships.Add(relationship);
            }

            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Artikel", "Component 9"))
            {
                attribute = dimension.Attributes.Add("Component 9");
                attribute.Name = GetMapping("Component 9");
                attribute.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Artikel", "Component 9"));
                relationship = new AttributeRelationship("Component 9");
                attributeno.AttributeRelationships.Add(relationship);
            }

            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Artikel", "Deelseizoen"))
            {
                attribute = dimension.Attributes.Add("Deelseizoen");
                attribute.Name = GetMapping("Deelseizoen");
                attribute.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Artikel", "Deelseizoen"));
                relationship = new AttributeRelationship("Deelseizoen");
                attributeno.AttributeRelationships.Add(relationship);
            }

            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Artikel", "Doelgroep"))
            {
                attribute = dimension.Attributes.Add("Doelgroep");
                attribute.Name = GetMapping("Doelgroep");
                attribute.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Artikel", "Doelgroep"));
                relationship = new AttributeRelationship("Doelgroep");
                attributeno.AttributeRelationships.Add(relationship);
            }

            // Item Description is a separate attribute keyed on the description text. It is not
            // the name column of Item No, which stays the item number.
            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Artikel", "Item Description"))
            {
                attribute = dimension.Attributes.Add("Item Description");
                attribute.Name = GetMapping("Item Description");
                attribute.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Artikel", "Item Description"));
                relationship = new AttributeRelationship("Item Description");
                attributeno.AttributeRelationships.Add(relationship);
            }

            // Here the attribute ID differs from the column: column Item Des2 becomes attribute
            // Item Description 2. The relationship and the mapping must use the attribute ID,
            // while only the existence check and the key column use the column name.
            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Artikel", "Item Des2"))
            {
                attribute = dimension.Attributes.Add("Item Description 2");
                attribute.Name = GetMapping("Item Description 2");
                attribute.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Artikel", "Item Des2"));
                relationship = new AttributeRelationship("Item Description 2");
                attributeno.AttributeRelationships.Add(relationship);
            }

            // Same split as above: the column ACAItem Status feeds the attribute whose ID is Item
            // Status.
            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Artikel", "ACAItem Status"))
            {
                attribute = dimension.Attributes.Add("Item Status");
                attribute.Name = GetMapping("Item Status");
                attribute.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Artikel", "ACAItem Status"));
                relationship = new AttributeRelationship("Item Status");
                attributeno.AttributeRelationships.Add(relationship);
            }

            // The column ACAItem Type feeds the attribute with ID Item Type.
            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Artikel", "ACAItem Type"))
            {
                attribute = dimension.Attributes.Add("Item Type");
                attribute.Name = GetMapping("Item Type");
                attribute.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Artikel", "ACAItem Type"));
                relationship = new AttributeRelationship("Item Type");
                attributeno.AttributeRelationships.Add(relationship);
            }

            // Like Brand, Leverancier is keyed on a sort column and shown through the matching
            // description column. Its ID, Leverancier, matches neither column name.
            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Artikel", "Vendor Description Sort"))
            {
                attribute = dimension.Attributes.Add("Leverancier");
                attribute.Name = GetMapping("Leverancier");
                attribute.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Artikel", "Vendor Description Sort"));
                attribute.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Artikel", "Vendor Description");
                relationship = new AttributeRelationship("Leverancier");
                attributeno.AttributeRelationships.Add(relationship);
            }

            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Artikel", "Materiaal"))
            {
                attribute = dimension.Attributes.Add("Materiaal");
                attribute.Name = GetMapping("Materiaal");
                attribute.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Artikel", "Materiaal"));
                relationship = new AttributeRelationship("Materiaal");
                attributeno.AttributeRelationships.Add(relationship);
            }

            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Artikel", "Model"))
            {
                attribute = dimension.Attributes.Add("Model");
                attribute.Name = GetMapping("Model");
                attribute.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Artikel", "Model"));
                relationship = new AttributeRelationship("Model");
                attributeno.AttributeRelationships.Add(relationship);
            }

            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Artikel", "Picture Url"))
            {
                attribute = dimension.Attributes.Add("Picture Url");
                attribute.Name = GetMapping("Picture Url");
                attribute.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Artikel", "Picture Url"));
                relationship = new AttributeRelationship("Picture Url");
                attributeno.AttributeRelationships.Add(relationship);
            }

            // Season uses its code as key and Season Description as the shown name.
            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Artikel", "Season"))
            {
                attribute = dimension.Attributes.Add("Season");
                attribute.Name = GetMapping("Season");
                attribute.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Artikel", "Season"));
                attribute.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Artikel", "Season Description");
                relationship = new AttributeRelationship("Season");
                attributeno.AttributeRelationships.Add(relationship);
            }

            // Column Serie_des becomes the attribute with ID Serie Des, so the relationship uses
            // the spaced form.
            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Artikel", "Serie_des"))
            {
                attribute = dimension.Attributes.Add("Serie Des");
                attribute.Name = GetMapping("Serie Des");
                attribute.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Artikel", "Serie_des"));
                relationship = new AttributeRelationship("Serie Des");
                attributeno.AttributeRelationships.Add(relationship);
            }

            // Submaat Sort is added twice on the same column. This copy is related to Item No
            // directly, while the CSubmaat Sort copy below is related to Submaat so that Submaat
            // can sort by it.
            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Artikel", "Submaat Sort"))
            {
                attribute = dimension.Attributes.Add("Submaat Sort");
                attribute.Name = GetMapping("Submaat Sort");
                attribute.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Artikel", "Submaat Sort"));
                // AttributeHierarchyVisible false keeps the sort values out of the browsable
                // attribute list, though the attribute still exists and can be related to.
                attribute.AttributeHierarchyVisible = false;
                relationship = new AttributeRelationship("Submaat Sort");
                attributeno.AttributeRelationships.Add(relationship);
            }

            // CSubmaat Sort gets no relationship from Item No. It is tied in only through Submaat
            // further down, and only when Submaat is added.
            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Artikel", "Submaat Sort"))
            {
                attribute = dimension.Attributes.Add("CSubmaat Sort");
                attribute.Name = GetMapping("CSubmaat Sort");
                attribute.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Artikel", "Submaat Sort"));
                attribute.AttributeHierarchyVisible = false;
            }

            // Submaat is keyed on its own column. Its name column is set only when the table has a
            // Submaatgroep column, and in that case comes from Submaat Omschrijving.
            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Artikel", "Submaat"))
            {
                attribute = dimension.Attributes.Add("Submaat");
                attribute.Name = GetMapping("Submaat");
                attribute.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Artikel", "Submaat"));
                if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Artikel", "Submaatgroep"))
                    attribute.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Artikel", "Submaat Omschrijving");
                // Ordering by another attribute's key needs that attribute to be related to the
                // one being ordered. That is why the relationship to CSubmaat Sort goes in
                // together with the OrderBy settings. Submaat members then sort by the CSubmaat
                // Sort key instead of by their name.
                if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Artikel", "Submaat Sort"))
                {
                    attribute.OrderBy = OrderBy.AttributeKey;
                    attribute.OrderByAttributeID = "CSubmaat Sort";
                    relationship = new AttributeRelationship("CSubmaat Sort");
                    attribute.AttributeRelationships.Add(relationship);
                }

                // Whatever the sort set-up, Submaat itself is always related to Item No once its
                // column exists.
                relationship = new AttributeRelationship("Submaat");
                attributeno.AttributeRelationships.Add(relationship);
            }

            // Column Maat_bereik becomes the attribute with ID Maatbereik.
            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Artikel", "Maat_bereik"))
            {
                attribute = dimension.Attributes.Add("Maatbereik");
                attribute.Name = GetMapping("Maatbereik");
                attribute.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Artikel", "Maat_bereik"));
                relationship = new AttributeRelationship("Maatbereik");
                attributeno.AttributeRelationships.Add(relationship);
            }

            // Theme, like Season, is keyed on its code and named from its description column.
            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Artikel", "Theme"))
            {
                attribute = dimension.Attributes.Add("Theme");
                attribute.Name = GetMapping("Theme");
                attribute.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Artikel", "Theme"));
                attribute.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Artikel", "Theme Description");
                relationship = new AttributeRelationship("Theme");
                attributeno.AttributeRelationships.Add(relationship);
            }

            // parent carries the ID of the previous merchandise level into the next pass. It
            // starts empty and is read only when i > 0, after the first pass has set it.
            DimensionAttribute parentattribute = null;
            string parent = "";

            //make a hierarchy level
            for (int i = 0; i < MerchandiseLevels.Count; i++)
            {
                DataItem dataitem;
                // Each entry of MerchandiseLevels becomes one attribute whose ID is its
                // description. Level i gets a composite key built from levels 0 to i, so a child
                // member is unique only together with all its ancestors. With levels A and B, A's
                // key is A Code (or A), and B's key is two columns: A Code then B Code.
                MerchandiseLevel level = MerchandiseLevels[i];
                // A level description must not clash with an attribute ID already added above.
                attribute = dimension.Attributes.Add(level.description);

                // searchname is reused three times: for the level's own code column, then once for
                // each ancestor in the inner loop, and finally for the Name column.
                string searchname = level.description + " Code";
                if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Artikel", searchname))
                {
                    attribute.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Artikel", level.description);
                }

                // For each ancestor x up to and including i, the key column is the description
                // plus Code when that column exists. Otherwise the plain description column is
                // used, so a level without a separate code column is keyed on its text.
                for (int x = 0; x <= i; x++)
                {
                    MerchandiseLevel level2 = MerchandiseLevels[x];
                    searchname = level2.description + " Code";
                    int keyindex;
                    if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Artikel", searchname))
                    {
                        // KeyColumns.Add returns the new column's index, which the first level
                        // needs in order to reach and adjust that column.
                        keyindex = attribute.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Artikel", searchname));
                    }
                    else
                    {
                        keyindex = attribute.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Artikel", level2.description));
                    }
                    // Only the first level marks its single key column with NullProcessing
                    // Preserve, so a null top-level code stays its own null member instead of
                    // getting the default conversion. Deeper levels keep the default handling on
                    // all their key columns, including the inherited first-level column.
                    if (i == 0)
                    {
                        dataitem = attribute.KeyColumns[keyindex];
                        dataitem.NullProcessing = NullProcessing.Preserve;
                    }
                }

                // The deepest level takes its caption from a column built from the description,
                // with spaces replaced by underscores and _des appended: a level Sub Group reads
                // Sub_Group_des. It also orders by key and keeps the plain description column as
                // its value. Every other level simply shows the plain description column. With a
                // single level, that level is also the deepest and gets the _des column and the
                // Preserve key.
                if (i + 1 == MerchandiseLevels.Count) //the last level must have the name of the code if there are more merchandise levels
                {
                    attribute.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Artikel", level.description.Replace(" ", "_") + "_des");
                    attribute.OrderBy = OrderBy.Key;
                    attribute.ValueColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Artikel", level.description);
                }
                else
                {
                    attribute.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Artikel", level.description);
                }

                // Each level after the first is related to the previous one by ID. This forms the
                // chain that the Merchandise Structure hierarchy follows; the first level has no
                // parent relationship.
                if (i > 0)
                {
                    relationship = new AttributeRelationship(parent);
                    attribute.AttributeRelationships.Add(relationship);
                }

                // When a column named description plus Name exists, it becomes an extra attribute
                // with that full text as ID and key column, related from the current level.
                // parentattribute only holds this attribute for the moment and plays no part in
                // the next pass.
                searchname = level.description + " Name";
                if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Artikel", searchname))
                {
                    parentattribute = dimension.Attributes.Add(searchname);
                    parentattribute.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Artikel", searchname));
                    relationship = new AttributeRelationship(searchname);
                    attribute.AttributeRelationships.Add(relationship);
                }

                // Kept for the next pass, whose level is then related back to this one.
                parent = MerchandiseLevels[i].description;
            }

            //Make Hierarchies
            Hierarchy hierarchy = dimension.Hierarchies.Add(GetMapping("Collections"), "Collections");
            // The Collections hierarchy, with ID Collections, has the levels Collection Group then
            // Collection. Its levels point at attributes by ID, so it depends on both optional
            // attributes having been added above.
            Level hierarchylevel = hierarchy.Levels.Add(GetMapping("Collection Group"), "Collection Group");
            hierarchylevel.SourceAttributeID = "Collection Group";
            hierarchylevel = hierarchy.Levels.Add(GetMapping("Collection"), "Collection");
            hierarchylevel.SourceAttributeID = "Collection";

            // Merchandise Structure lists the merchandise levels in list order and ends with Item
            // No; if MerchandiseLevels is empty, it holds only the Item No level. Each level's
            // SourceAttributeID is the same description used as the attribute ID. These level
            // names come straight from the description, without GetMapping.
            hierarchy = dimension.Hierarchies.Add(GetMapping("Merchandise Structure"), "Merchandise Structure");
            foreach (MerchandiseLevel level in MerchandiseLevels)
            {
                hierarchylevel = hierarchy.Levels.Add(level.description);
                hierarchylevel.SourceAttributeID = level.description;
            }
            // Item No closes the hierarchy, so drilling down from the deepest merchandise level
            // reaches single items through the relationships built above.
            hierarchylevel = hierarchy.Levels.Add(GetMapping("Item No"), "Item No");
            hierarchylevel.SourceAttributeID = "Item No";

            // Add Item at correct place
            int brandModelIndex = cube.Dimensions.IndexOf("Brand Model");
            // IndexOf returns -1 when the cube has no Brand Model dimension, and Item then moves
            // to position 0. With Brand Model at index 3, Item lands at index 4. The new cube
            // dimension refers to the database dimension by the ID Item.
            CubeDimension cubeDimension = cube.Dimensions.Add("Item");
            cube.Dimensions.Move(cubeDimension, brandModelIndex + 1);

            // Define members of the measuregroups
            if (cube.MeasureGroups.ContainsName("ILE"))
            {
                // Each block for a regular measure group repeats one shape. It creates a measure
                // group dimension for the new cube dimension, adds Item No as its granularity
                // attribute by ID, and binds that attribute to the item column of the group's fact
                // table, so facts join to items one to one. A block runs only when the cube has a
                // measure group by that name.
                RegularMeasureGroupDimension regularMeasureGroupDimension = new RegularMeasureGroupDimension(cubeDimension.ID);
                // The fact side supplies one key column because Item No has one key column. The
                // two counts must agree for the binding to resolve during processing.
                MeasureGroupAttribute measureGroupAttribute = regularMeasureGroupDimension.Attributes.Add(cubeDimension.Dimension.Attributes["Item No"].ID);
                measureGroupAttribute.Type = MeasureGroupAttributeType.Granularity;
                measureGroupAttribute.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE", "Item No_"));
                // The finished measure group dimension is attached last in this block. Several
                // blocks below attach it first and fill it in afterwards.
                cube.MeasureGroups.Find("ILE").Dimensions.Add(regularMeasureGroupDimension);
            }

            if (cube.MeasureGroups.ContainsName("ILE ILCP"))
            {
                RegularMeasureGroupDimension regularMeasureGroupDimension = new RegularMeasureGroupDimension(cubeDimension.ID);
                MeasureGroupAttribute measureGroupAttribute = regularMeasureGroupDimension.Attributes.Add(cubeDimension.Dimension.Attributes["Item No"].ID);
                measureGroupAttribute.Type = MeasureGroupAttributeType.Granularity;
                measureGroupAttribute.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE", "Item No_"));
                cube.MeasureGroups.Find("ILE ILCP").Dimensions.Add(regularMeasureGroupDimension);
            }

            if (cube.MeasureGroups.ContainsName("ILE Sales Price"))
            {
                RegularMeasureGroupDimension regularMeasureGroupDimension = new RegularMeasureGroupDimension(cubeDimension.ID);
                // Here the measure group dimension is attached before its granularity attribute is
                // set. The attribute is then configured through the same object reference, so the
                // resulting structure matches the other blocks.
                cube.MeasureGroups.Find("ILE Sales Price").Dimensions.Add(regularMeasureGroupDimension);
                MeasureGroupAttribute measureGroupAttribute = regularMeasureGroupDimension.Attributes.Add(cubeDimension.Dimension.Attributes["Item No"].ID);
                measureGroupAttribute.Type = MeasureGroupAttributeType.Granularity;
                measureGroupAttribute.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE Sales Price", "Item No_"));
            }

            if (cube.MeasureGroups.ContainsName("ILE Sales Price ILCP"))
            {
                RegularMeasureGroupDimension regularMeasureGroupDimension = new RegularMeasureGroupDimension(cubeDimension.ID);
                cube.MeasureGroups.Find("ILE Sales Price ILCP").Dimensions.Add(regularMeasureGroupDimension);
                MeasureGroupAttribute measureGroupAttribute = regularMeasureGroupDimension.Attributes.Add(cubeDimension.Dimension.Attributes["Item No"].ID);
                measureGroupAttribute.Type = MeasureGroupAttributeType.Granularity;
                measureGroupAttribute.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE Sales Price", "Item No_"));
            }

            if (cube.MeasureGroups.ContainsName("ILE Right"))
            {
                RegularMeasureGroupDimension regularMeasureGroupDimension = new RegularMeasureGroupDimension(cubeDimension.ID);
                cube.MeasureGroups.Find("ILE Right").Dimensions.Add(regularMeasureGroupDimension);
                MeasureGroupAttribute measureGroupAttribute = regularMeasureGroupDimension.Attributes.Add(cubeDimension.Dimension.Attributes["Item No"].ID);
                measureGroupAttribute.Type = MeasureGroupAttributeType.Granularity;
                // From here on, most blocks pass db.DataSourceViews[0] instead of view as the data
                // source view for the fact column.
                measureGroupAttribute.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_fact ILE", "Item No_"));
            }

            if (cube.MeasureGroups.ContainsName("ILE Sales Price Right"))
            {
                RegularMeasureGroupDimension regularMeasureGroupDimension = new RegularMeasureGroupDimension(cubeDimension.ID);
                cube.MeasureGroups.Find("ILE Sales Price Right").Dimensions.Add(regularMeasureGroupDimension);
                MeasureGroupAttribute measureGroupAttribute = regularMeasureGroupDimension.Attributes.Add(cubeDimension.Dimension.Attributes["Item No"].ID);
                measureGroupAttribute.Type = MeasureGroupAttributeType.Granularity;
                measureGroupAttribute.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE Sales Price", "Item No_"));
            }

            if (cube.MeasureGroups.ContainsName("ILEPP"))
            {
                RegularMeasureGroupDimension regularMeasureGroupDimension = new RegularMeasureGroupDimension(cubeDimension.ID);
                cube.MeasureGroups.Find("ILEPP").Dimensions.Add(regularMeasureGroupDimension);
                MeasureGroupAttribute measureGroupAttribute = regularMeasureGroupDimension.Attributes.Add(cubeDimension.Dimension.Attributes["Item No"].ID);
                measureGroupAttribute.Type = MeasureGroupAttributeType.Granularity;
                measureGroupAttribute.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_fact ILEPP", "Item No_"));
            }

            if (cube.MeasureGroups.ContainsName("VE"))
            {
                RegularMeasureGroupDimension regularMeasureGroupDimension = new RegularMeasureGroupDimension(cubeDimension.ID);
                cube.MeasureGroups.Find("VE").Dimensions.Add(regularMeasureGroupDimension);
                MeasureGroupAttribute measureGroupAttribute = regularMeasureGroupDimension.Attributes.Add(cubeDimension.Dimension.Attributes["Item No"].ID);
                measureGroupAttribute.Type = MeasureGroupAttributeType.Granularity;
                measureGroupAttribute.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_fact VE", "Item No_"));
            }
            if (cube.MeasureGroups.ContainsName("VE ILCP"))
            {
                RegularMeasureGroupDimension regularMeasureGroupDimension = new RegularMeasureGroupDimension(cubeDimension.ID);
                // Some blocks look the group up with Find, which matches IDs, and others with
                // FindByName. Both use the same text that ContainsName has just checked as a name.
                cube.MeasureGroups.FindByName("VE ILCP").Dimensions.Add(regularMeasureGroupDimension);
                MeasureGroupAttribute measureGroupAttribute = regularMeasureGroupDimension.Attributes.Add(cubeDimension.Dimension.Attributes["Item No"].ID);
                measureGroupAttribute.Type = MeasureGroupAttributeType.Granularity;
                measureGroupAttribute.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_fact VE", "Item No_"));
            }

            if (cube.MeasureGroups.ContainsName("VE Right"))
            {
                RegularMeasureGroupDimension regularMeasureGroupDimension = new RegularMeasureGroupDimension(cubeDimension.ID);
                cube.MeasureGroups.Find("VE Right").Dimensions.Add(regularMeasureGroupDimension);
                MeasureGroupAttribute measureGroupAttribute = regularMeasureGroupDimension.Attributes.Add(cubeDimension.Dimension.Attributes["Item No"].ID);
                measureGroupAttribute.Type = MeasureGroupAttributeType.Granularity;
                measureGroupAttribute.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_fact VE", "Item No_"));
            }

            if (cube.MeasureGroups.ContainsName("ILE Units Tallied"))
            {
                RegularMeasureGroupDimension regularMeasureGroupDimension = new RegularMeasureGroupDimension(cubeDimension.ID);
                cube.MeasureGroups.Find("ILE Units Tallied").Dimensions.Add(regularMeasureGroupDimension);
                MeasureGroupAttribute measureGroupAttribute = regularMeasureGroupDimension.Attributes.Add(cubeDimension.Dimension.Attributes["Item No"].ID);
                measureGroupAttribute.Type = MeasureGroupAttributeType.Granularity;
                // The Tallied, Full and Current Supplies groups each bind to a fact table of the
                // same name, always on Item No_.
                measureGroupAttribute.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_fact ILE Units Tallied", "Item No_"));
            }

            if (cube.MeasureGroups.ContainsName("VE Cost Tallied"))
            {
                RegularMeasureGroupDimension regularMeasureGroupDimension = new RegularMeasureGroupDimension(cubeDimension.ID);
                cube.MeasureGroups.FindByName("VE Cost Tallied").Dimensions.Add(regularMeasureGroupDimension);
                MeasureGroupAttribute measureGroupAttribute = regularMeasureGroupDimension.Attributes.Add(cubeDimension.Dimension.Attributes["Item No"].ID);
                measureGroupAttribute.Type = MeasureGroupAttributeType.Granularity;
                measureGroupAttribute.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_fact VE Cost Tallied", "Item No_"));
            }

            if (cube.MeasureGroups.ContainsName("ILE Units Tallied Sales Price"))
            {
                RegularMeasureGroupDimension regularMeasureGroupDimension = new RegularMeasureGroupDimension(cubeDimension.ID);
                cube.MeasureGroups.Find("ILE Units Tallied Sales Price").Dimensions.Add(regularMeasureGroupDimension);
                MeasureGroupAttribute measureGroupAttribute = regularMeasureGroupDimension.Attributes.Add(cubeDimension.Dimension.Attributes["Item No"].ID);
                measureGroupAttribute.Type = MeasureGroupAttributeType.Granularity;
                measureGroupAttribute.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_fact ILE Units Tallied Sales Price", "Item No_"));
            }

            if (cube.MeasureGroups.ContainsName("ILE Units Tallied Sales Price Full"))
            {
                RegularMeasureGroupDimension regularMeasureGroupDimension = new RegularMeasureGroupDimension(cubeDimension.ID);
                cube.MeasureGroups.Find("ILE Units Tallied Sales Price Full").Dimensions.Add(regularMeasureGroupDimension);
                MeasureGroupAttribute measureGroupAttribute = regularMeasureGroupDimension.Attributes.Add(cubeDimension.Dimension.Attributes["Item No"].ID);
                measureGroupAttribute.Type = MeasureGroupAttributeType.Granularity;
                measureGroupAttribute.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_fact ILE Units Tallied Sales Price Full", "Item No_"));
            }

            if (cube.MeasureGroups.ContainsName("ILE Units Tallied Full"))
            {
                RegularMeasureGroupDimension regularMeasureGroupDimension = new RegularMeasureGroupDimension(cubeDimension.ID);
                cube.MeasureGroups.Find("ILE Units Tallied Full").Dimensions.Add(regularMeasureGroupDimension);
                MeasureGroupAttribute measureGroupAttribute = regularMeasureGroupDimension.Attributes.Add(cubeDimension.Dimension.Attributes["Item No"].ID);
                measureGroupAttribute.Type = MeasureGroupAttributeType.Granularity;
                measureGroupAttribute.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_fact ILE Units Tallied Full", "Item No_"));
            }

            if (cube.MeasureGroups.ContainsName("ILE Current Supplies"))
            {
                RegularMeasureGroupDimension regularMeasureGroupDimension = new RegularMeasureGroupDimension(cubeDimension.ID);
                cube.MeasureGroups.Find("ILE Current Supplies").Dimensions.Add(regularMeasureGroupDimension);
                MeasureGroupAttribute measureGroupAttribute = regularMeasureGroupDimension.Attributes.Add(cubeDimension.Dimension.Attributes["Item No"].ID);
                measureGroupAttribute.Type = MeasureGroupAttributeType.Granularity;
                measureGroupAttribute.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_fact ILE Current Supplies", "Item No_"));
            }

            if (cube.MeasureGroups.ContainsName("ILE Current Supplies Full"))
            {
                RegularMeasureGroupDimension regularMeasureGroupDimension = new RegularMeasureGroupDimension(cubeDimension.ID);
                cube.MeasureGroups.Find("ILE Current Supplies Full").Dimensions.Add(regularMeasureGroupDimension);
                MeasureGroupAttribute measureGroupAttribute = regularMeasureGroupDimension.Attributes.Add(cubeDimension.Dimension.Attributes["Item No"].ID);
                measureGroupAttribute.Type = MeasureGroupAttributeType.Granularity;
                measureGroupAttribute.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_fact ILE Current Supplies Full", "Item No_"));
            }

            if (cube.MeasureGroups.ContainsName("Purchase"))
            {
                RegularMeasureGroupDimension regularMeasureGroupDimension = new RegularMeasureGroupDimension(cubeDimension.ID);
                cube.MeasureGroups.FindByName("Purchase").Dimensions.Add(regularMeasureGroupDimension);
                MeasureGroupAttribute measureGroupAttribute = regularMeasureGroupDimension.Attributes.Add(cubeDimension.Dimension.Attributes["Item No"].ID);
                measureGroupAttribute.Type = MeasureGroupAttributeType.Granularity;
                measureGroupAttribute.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_fact Purchase", "Item No_"));
            }

            if (cube.MeasureGroups.ContainsName("Purchase ILE"))
            {
                RegularMeasureGroupDimension regularMeasureGroupDimension = new RegularMeasureGroupDimension(cubeDimension.ID);
                cube.MeasureGroups.FindByName("Purchase ILE").Dimensions.Add(regularMeasureGroupDimension);
                MeasureGroupAttribute measureGroupAttribute = regularMeasureGroupDimension.Attributes.Add(cubeDimension.Dimension.Attributes["Item No"].ID);
                measureGroupAttribute.Type = MeasureGroupAttributeType.Granularity;
                // The table name is passed in this exact form to CreateDataItem.
                measureGroupAttribute.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_fact Purchase ile", "Item No_"));
            }

            if (cube.MeasureGroups.ContainsName("Purchase Full"))
            {
                RegularMeasureGroupDimension regularMeasureGroupDimension = new RegularMeasureGroupDimension(cubeDimension.ID);
                cube.MeasureGroups.FindByName("Purchase Full").Dimensions.Add(regularMeasureGroupDimension);
                MeasureGroupAttribute measureGroupAttribute = regularMeasureGroupDimension.Attributes.Add(cubeDimension.Dimension.Attributes["Item No"].ID);
                measureGroupAttribute.Type = MeasureGroupAttributeType.Granularity;
                measureGroupAttribute.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_fact Purchase Full", "Item No_"));
            }

            if (cube.MeasureGroups.ContainsName("Trans Line"))
            {
                RegularMeasureGroupDimension regularMeasureGroupDimension = new RegularMeasureGroupDimension(cubeDimension.ID);
                cube.MeasureGroups.FindByName("Trans Line").Dimensions.Add(regularMeasureGroupDimension);
                MeasureGroupAttribute measureGroupAttribute = regularMeasureGroupDimension.Attributes.Add(cubeDimension.Dimension.Attributes["Item No"].ID);
                measureGroupAttribute.Type = MeasureGroupAttributeType.Granularity;
                // Trans Line binds Item No to the No_ column of dbo_fact trans line hour rather
                // than to an Item No_ column.
                measureGroupAttribute.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_fact trans line hour", "No_"));
            }

            if (cube.MeasureGroups.ContainsName("Merchandise Ancestor"))
            {
                RegularMeasureGroupDimension regularMeasureGroupDimension = new RegularMeasureGroupDimension(cubeDimension.ID);
                cube.MeasureGroups.FindByName("Merchandise Ancestor").Dimensions.Add(regularMeasureGroupDimension);
                MeasureGroupAttribute measureGroupAttribute = regularMeasureGroupDimension.Attributes.Add(cubeDimension.Dimension.Attributes["Item No"].ID);
                measureGroupAttribute.Type = MeasureGroupAttributeType.Granularity;
                // Merchandise Ancestor is a regular binding on Item No_, like the others.
                measureGroupAttribute.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_fact Merchandise Ancestor", "Item No_"));
            }

            if (cube.MeasureGroups.ContainsName("Brochure Item"))
            {
                RegularMeasureGroupDimension regularMeasureGroupDimension = new RegularMeasureGroupDimension(cubeDimension.ID);
                cube.MeasureGroups.FindByName("Brochure Item").Dimensions.Add(regularMeasureGroupDimension);
                MeasureGroupAttribute measureGroupAttribute = regularMeasureGroupDimension.Attributes.Add(cubeDimension.Dimension.Attributes["Item No"].ID);
                measureGroupAttribute.Type = MeasureGroupAttributeType.Granularity;
                measureGroupAttribute.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_fact Brochure Item", "Item No_"));
            }

            if (cube.MeasureGroups.ContainsName("Budget Entry"))
            {
                // Budget Entry gets Item as a many-to-many dimension, so no granularity attribute
                // or key column is set here. Items reach budget facts through the intermediate
                // measure group with ID Vw Merchandise Ancestor, looked up with the indexer.
                ManyToManyMeasureGroupDimension manyToManyMeasureGroupDimension = new ManyToManyMeasureGroupDimension(cubeDimension.ID, cube.MeasureGroups["Vw Merchandise Ancestor"].ID);
                cube.MeasureGroups.FindByName("Budget Entry").Dimensions.Add(manyToManyMeasureGroupDimension);
            }

            if (cube.MeasureGroups.ContainsName("LTS"))
            {
                RegularMeasureGroupDimension regularMeasureGroupDimension = new RegularMeasureGroupDimension(cubeDimension.ID);
                cube.MeasureGroups.FindByName("LTS").Dimensions.Add(regularMeasureGroupDimension);
                MeasureGroupAttribute measureGroupAttribute = regularMeasureGroupDimension.Attributes.Add(cubeDimension.Dimension.Attributes["Item No"].ID);
                measureGroupAttribute.Type = MeasureGroupAttributeType.Granularity;
                // The blocks from LTS onward bind through view again, each to the Item No_ column
                // of its own fact table.
                measureGroupAttribute.KeyColumns.Add(CreateDataItem(view, "dbo_fact LTS", "Item No_"));
            }
            if (cube.MeasureGroups.ContainsName("LTS Check"))
            {
                RegularMeasureGroupDimension regularMeasureGroupDimension = new RegularMeasureGroupDimension(cubeDimension.ID);
                cube.MeasureGroups.FindByName("LTS Check").Dimensions.Add(regularMeasureGroupDimension);
                MeasureGroupAttribute measureGroupAttribute = regularMeasureGroupDimension.Attributes.Add(cubeDimension.Dimension.Attributes["Item No"].ID);
                measureGroupAttribute.Type = MeasureGroupAttributeType.Granularity;
                measureGroupAttribute.KeyColumns.Add(CreateDataItem(view, "dbo_fact LTS Check", "Item No_"));
            }
            if (cube.MeasureGroups.ContainsName("QTR"))
            {
                RegularMeasureGroupDimension regularMeasureGroupDimension = new RegularMeasureGroupDimension(cubeDimension.ID);
                cube.MeasureGroups.FindByName("QTR").Dimensions.Add(regularMeasureGroupDimension);
                MeasureGroupAttribute measureGroupAttribute = regularMeasureGroupDimension.Attributes.Add(cubeDimension.Dimension.Attributes["Item No"].ID);
                measureGroupAttribute.Type = MeasureGroupAttributeType.Granularity;
                measureGroupAttribute.KeyColumns.Add(CreateDataItem(view, "dbo_fact QTR", "Item No_"));
            }
            if (cube.MeasureGroups.ContainsName("Unit Price"))
            {
                RegularMeasureGroupDimension regularMeasureGroupDimension = new RegularMeasureGroupDimension(cubeDimension.ID);
                cube.MeasureGroups.FindByName("Unit Price").Dimensions.Add(regularMeasureGroupDimension);
                MeasureGroupAttribute measureGroupAttribute = regularMeasureGroupDimension.Attributes.Add(cubeDimension.Dimension.Attributes["Item No"].ID);
                measureGroupAttribute.Type = MeasureGroupAttributeType.Granularity;
                measureGroupAttribute.KeyColumns.Add(CreateDataItem(view, "dbo_fact Unit Price", "Item No_"));
            }
            if (cube.MeasureGroups.ContainsName("Webshop"))
            {
                RegularMeasureGroupDimension regularMeasureGroupDimension = new RegularMeasureGroupDimension(cubeDimension.ID);
                cube.MeasureGroups.FindByName("Webshop").Dimensions.Add(regularMeasureGroupDimension);
                MeasureGroupAttribute measureGroupAttribute = regularMeasureGroupDimension.Attributes.Add(cubeDimension.Dimension.Attributes["Item No"].ID);
                measureGroupAttribute.Type = MeasureGroupAttributeType.Granularity;
                measureGroupAttribute.KeyColumns.Add(CreateDataItem(view, "dbo_fact Webshop", "Item No_"));
            }
            if (cube.MeasureGroups.ContainsName("TE"))
            {
                RegularMeasureGroupDimension regularMeasureGroupDimension = new RegularMeasureGroupDimension(cubeDimension.ID);
                cube.MeasureGroups.FindByName("TE").Dimensions.Add(regularMeasureGroupDimension);
                MeasureGroupAttribute measureGroupAttribute = regularMeasureGroupDimension.Attributes.Add(cubeDimension.Dimension.Attributes["Item No"].ID);
                measureGroupAttribute.Type = MeasureGroupAttributeType.Granularity;
                measureGroupAttribute.KeyColumns.Add(CreateDataItem(view, "dbo_fact TE", "Item No_"));
            }
            if (cube.MeasureGroups.ContainsName("TEF"))
            {
                RegularMeasureGroupDimension regularMeasureGroupDimension = new RegularMeasureGroupDimension(cubeDimension.ID);
                cube.MeasureGroups.FindByName("TEF").Dimensions.Add(regularMeasureGroupDimension);
                MeasureGroupAttribute measureGroupAttribute = regularMeasureGroupDimension.Attributes.Add(cubeDimension.Dimension.Attributes["Item No"].ID);
                measureGroupAttribute.Type = MeasureGroupAttributeType.Granularity;
                measureGroupAttribute.KeyColumns.Add(CreateDataItem(view, "dbo_fact TEF", "Item No_"));
            }
            if (cube.MeasureGroups.ContainsName("TER"))
            {
                RegularMeasureGroupDimension regularMeasureGroupDimension = new RegularMeasureGroupDimension(cubeDimension.ID);
                cube.MeasureGroups.FindByName("TER").Dimensions.Add(regularMeasureGroupDimension);
                MeasureGroupAttribute measureGroupAttribute = regularMeasureGroupDimension.Attributes.Add(cubeDimension.Dimension.Attributes["Item No"].ID);
                measureGroupAttribute.Type = MeasureGroupAttributeType.Granularity;
                measureGroupAttribute.KeyColumns.Add(CreateDataItem(view, "dbo_fact TER", "Item No_"));
            }
            if (cube.MeasureGroups.ContainsName("Purchase Order"))
            {
                RegularMeasureGroupDimension regularMeasureGroupDimension = new RegularMeasureGroupDimension(cubeDimension.ID);
                cube.MeasureGroups.FindByName("Purchase Order").Dimensions.Add(regularMeasureGroupDimension);
                MeasureGroupAttribute measureGroupAttribute = regularMeasureGroupDimension.Attributes.Add(cubeDimension.Dimension.Attributes["Item No"].ID);
                measureGroupAttribute.Type = MeasureGroupAttributeType.Granularity;
                measureGroupAttribute.KeyColumns.Add(CreateDataItem(view, "dbo_fact Purchase Order", "Item No_"));
            }
            if (cube.MeasureGroups.ContainsName("Campaign"))
            {
                RegularMeasureGroupDimension regularMeasureGroupDimension = new RegularMeasureGroupDimension(cubeDimension.ID);
                cube.MeasureGroups.FindByName("Campaign").Dimensions.Add(regularMeasureGroupDimension);
                MeasureGroupAttribute measureGroupAttribute = regularMeasureGroupDimension.Attributes.Add(cubeDimension.Dimension.Attributes["Item No"].ID);
                measureGroupAttribute.Type = MeasureGroupAttributeType.Granularity;
                measureGroupAttribute.KeyColumns.Add(CreateDataItem(view, "dbo_fact Campaign", "Item No_"));
            }
            if (cube.MeasureGroups.ContainsName("Sales Line"))
            {
                RegularMeasureGroupDimension regularMeasureGroupDimension = new RegularMeasureGroupDimension(cubeDimension.ID);
                cube.MeasureGroups.FindByName("Sales Line").Dimensions.Add(regularMeasureGroupDimension);
                MeasureGroupAttribute measureGroupAttribute = regularMeasureGroupDimension.Attributes.Add(cubeDimension.Dimension.Attributes["Item No"].ID);
                measureGroupAttribute.Type = MeasureGroupAttributeType.Granularity;
                // Sales Line, like Trans Line, takes its item key from a No_ column.
                measureGroupAttribute.KeyColumns.Add(CreateDataItem(view, "dbo_fact Sales Line", "No_"));
            }


            // When the Logistics perspective exists, Item is added to it by dimension ID. Only the
            // Merchandise Structure hierarchy, named by its ID, is exposed there, so the
            // Collections hierarchy does not appear in that perspective.
            Perspective perspective = cube.Perspectives.FindByName("Logistics");
            if (perspective != null)
            {
                PerspectiveDimension pdim = perspective.Dimensions.Add("Item");
                // The hierarchy is added only when Add has returned a perspective dimension.
                if (pdim != null)
                {
                    pdim.Hierarchies.Add("Merchandise Structure");
                }
            }

        }
    }

}
