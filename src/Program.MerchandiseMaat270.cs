/*
 * Rebuilds the "Merchandise Maat" dimension, keyed on the pair of Item No_ and Horizontal
 * Component, and attaches it to the "Logistics" cube. UpdateMerchandiseMaat270 first drops the
 * cube's reference to the dimension. It then empties the existing dimension or creates a new one,
 * and adds attributes bound to "dbo_dim Item Attributes" in db.DataSourceViews[0]; many of these
 * appear only when ExistsDataItem accepts their column. A loop over MerchandiseLevels adds a plain
 * and a brand-prefixed attribute per level, chained by relationships, and three hierarchies use
 * them. Finally the dimension is placed after "Brand Model" and linked at Maat granularity to
 * measure groups, with fact columns taken from view.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using Microsoft.AnalysisServices;
using Microsoft.AnalysisServices.Xmla;
using System.Data.Odbc;
using System.Data.SqlClient;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Xml.Schema;
using System.Net.Security;

namespace jaldatec
{
    static partial class Program
    {
        /// <summary>
        /// The order of work matters: the cube reference is dropped before the rebuild and added
        /// back only at the end, so the cube never holds two "Merchandise Maat" entries.
        /// Throughout, attributes are referred to by ID, never by display name. Each attribute is
        /// added with a fixed string, and its Name is then replaced by GetMapping of that string.
        /// Relationships, OrderByAttributeID, hierarchy SourceAttributeID and the granularity
        /// lookups all reuse the fixed string. This method itself calls no Update or Process; it
        /// only edits the object model.
        /// </summary>
        private static void UpdateMerchandiseMaat270()
        {
            // Bestaande [Merchandise Maat] verwijderen uit cube
            Cube c = db.Cubes.Find("Logistics");
            if (c != null)
            {
                // Removing the reference now means that the c.Dimensions.Add near the end creates
                // the only cube dimension with this ID.
                CubeDimension d = c.Dimensions.Find("Merchandise Maat");
                if (d != null) c.Dimensions.Remove(d);
            }

            // [Merchandise Maat] aanmaken dimensie
            wait.Message("Updating [Merchandise Maat]");

            Dimension dim = db.Dimensions.Find("Merchandise Maat");
            if (dim != null)
            {
                // An existing dimension keeps its ID, name, source binding, storage mode and error
                // settings; only its hierarchies and attributes are emptied. Clearing them means
                // every attribute ID used below is free again when Add is called with it, so the
                // references built later resolve to the new attributes.
                dim.Hierarchies.Clear();
                dim.Attributes.Clear();
            }
            else
            {
                // A new dimension takes its ID from the string "Merchandise Maat". The Name set
                // next is the mapped display text, but the cube dimension added near the end is
                // found through that ID, not through the mapped name.
                dim = db.Dimensions.Add("Merchandise Maat");
                dim.Name = GetMapping("Merchandise Maat");
                dim.Type = DimensionType.Regular;
                // The unknown member is hidden and gets the mapped "(Overige)" text as its label.
                dim.UnknownMember = UnknownMemberBehavior.Hidden;
                dim.UnknownMemberName = GetMapping("(Overige)");
                // Binds by ID to the data source view called "Logistics" and keeps the dimension
                // in MOLAP storage.
                dim.Source = new DataSourceViewBinding("Logistics");
                dim.StorageMode = DimensionStorageMode.Molap;

                // The error configuration is set only when the dimension is created. Fact rows
                // whose key is not found are ignored instead of failing processing, and logging of
                // key errors stops once the limit is reached.
                dim.ErrorConfiguration = new ErrorConfiguration();
                dim.ErrorConfiguration.KeyErrorLimitAction = KeyErrorLimitAction.StopLogging;
                dim.ErrorConfiguration.KeyNotFound = ErrorOption.IgnoreError;
            }

            // Maat Sort is a hidden helper keyed on Horizontal Component Sort. The Maat attribute
            // below sorts its members by this attribute's names and relates to it, so it must
            // exist under exactly this ID.
            DimensionAttribute attrib = dim.Attributes.Add("Maat Sort");
            attrib.Name = GetMapping("Maat Sort");
            attrib.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Horizontal Component Sort"));
            attrib.AttributeHierarchyVisible = false;
      			// CMaatbalk is added only when the Horizontal Component Group column passes the
      			// check. The relationship from Maat to CMaatbalk further down uses the same test,
      			// so the two appear together or not at all.
      			if ( ExistsDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Horizontal Component Group") )
            {
                attrib = dim.Attributes.Add("CMaatbalk");
                attrib.Name = GetMapping("CMaatbalk");
                attrib.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Horizontal Component Group"));
                attrib.AttributeHierarchyVisible = false;
            }

            // Maat is the key attribute. Its key is the pair (Item No_, Horizontal Component), so
            // the same component value under two items gives two members: item A with component 40
            // and item B with component 40 stay separate. It shows Horizontal Component as its
            // name and is ordered by the names of the related Maat Sort members. Every measure
            // group link at the end binds two fact columns to this key, in the same order.
            attrib = dim.Attributes.Add("Maat");
            attrib.Usage = AttributeUsage.Key;
            attrib.Name = GetMapping("Maat");
            attrib.OrderBy = OrderBy.AttributeName;
            attrib.OrderByAttributeID = "Maat Sort";
            attrib.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Item No_"));
            attrib.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Horizontal Component"));
            attrib.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Horizontal Component");
            attrib.AttributeHierarchyVisible = false;
            // OrderByAttributeID only takes effect through a related attribute, so this
            // relationship from Maat to Maat Sort is what makes the ordering set above work.
            AttributeRelationship r = new AttributeRelationship("Maat Sort");
            attrib.AttributeRelationships.Add(r);

            // maat keeps a handle on the key attribute, because attrib is reused for every
            // attribute that follows.
            DimensionAttribute maat = attrib;
      			if ( ExistsDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Horizontal Component Group") )
            {
              r = new AttributeRelationship("CMaatbalk");
              maat.AttributeRelationships.Add(r);
            }

            // Artikel is keyed on Item No_ alone and shows Item Description. Most item-level
            // properties hang from it through the relationships added below, and it is the level
            // directly above Maat in every hierarchy.
            DimensionAttribute artikel = dim.Attributes.Add("Artikel");
            artikel.Name = GetMapping("Artikel");
            artikel.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Item No_"));
            artikel.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Item Description");
            artikel.AttributeHierarchyVisible = false;
      			// A relationship stores only an attribute ID, so it can name an attribute that is
      			// added further down in this method; the order within the method does not matter,
      			// but each ID must end up in dim.Attributes.
      			if ( ExistsDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Artikelnr Leverancier") )
            {
                r = new AttributeRelationship("CArtikelnr Leverancier");
                artikel.AttributeRelationships.Add(r);
            }
            // CCollection and CDoelgroep are linked without a column check, which matches their
            // attributes further down, also added unconditionally.
            r = new AttributeRelationship("CCollection");
            artikel.AttributeRelationships.Add(r);
            r = new AttributeRelationship("CDoelgroep");
            artikel.AttributeRelationships.Add(r);
            // Each guarded relationship here uses the same column test as the attribute of the
            // same ID further down (Item No_, Item Des, Item Des2, Brand Code), so a failed check
            // drops both together.
            if ( ExistsDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Item No_") )
            {
                r = new AttributeRelationship("CItem No");
                artikel.AttributeRelationships.Add(r);
            }
            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Item Des"))
            {
                r = new AttributeRelationship("CItem Des");
                artikel.AttributeRelationships.Add(r);
            }
            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Item Des2"))
            {
                r = new AttributeRelationship("CItem Des2");
                artikel.AttributeRelationships.Add(r);
            }
            if ( ExistsDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Brand Code") )
            {
                r = new AttributeRelationship("CBrand Code");
                artikel.AttributeRelationships.Add(r);
            }
			// For the status, type and brochure properties, the attribute and its relationship
			// from Artikel are created in one guarded block, so they cannot get out of step. The
			// status and type columns carry an ACA prefix; the attribute IDs do not.
			if ( ExistsDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "ACAItem Status") )
            {
                attrib = dim.Attributes.Add("CItem Status");
                attrib.Name = GetMapping("CItem Status");
                attrib.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "ACAItem Status"));
                r = new AttributeRelationship("CItem Status");
                artikel.AttributeRelationships.Add(r);
            }
			if ( ExistsDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "ACAItem Type") )
            {
                attrib = dim.Attributes.Add("CItem Type");
                attrib.Name = GetMapping("CItem Type");
                attrib.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "ACAItem Type"));
                r = new AttributeRelationship("CItem Type");
                artikel.AttributeRelationships.Add(r);
            }
			if ( ExistsDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Brochure") )
            {
                attrib = dim.Attributes.Add("CBrochure");
                attrib.Name = GetMapping("CBrochure");
                attrib.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Brochure"));
                r = new AttributeRelationship("CBrochure");
                artikel.AttributeRelationships.Add(r);
            }
            // The relationship object is built first and is added only when the check passes;
            // otherwise it is simply dropped. The checks match those around the attributes with
            // the same IDs: Component 3, Vendor Description Sort for CLeverancier, Season, and
            // Picture Url for CPicture.
            r = new AttributeRelationship("CComponent 3");
            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Component 3")) artikel.AttributeRelationships.Add(r);
            r = new AttributeRelationship("CLeverancier");
            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Vendor Description Sort")) artikel.AttributeRelationships.Add(r);
            r = new AttributeRelationship("CMerk");
            artikel.AttributeRelationships.Add(r);
            r = new AttributeRelationship("CSeason");
            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Season")) artikel.AttributeRelationships.Add(r);
            r = new AttributeRelationship("CPicture");
            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Picture Url")) artikel.AttributeRelationships.Add(r);
            // Components 4 to 10 and CModel are linked unconditionally, like their attributes
            // further down.
            r = new AttributeRelationship("CComponent 4");
            artikel.AttributeRelationships.Add(r);
            r = new AttributeRelationship("CComponent 5");
            artikel.AttributeRelationships.Add(r);
            r = new AttributeRelationship("CComponent 6");
            artikel.AttributeRelationships.Add(r);
            r = new AttributeRelationship("CComponent 7");
            artikel.AttributeRelationships.Add(r);
            r = new AttributeRelationship("CComponent 8");
            artikel.AttributeRelationships.Add(r);
            r = new AttributeRelationship("CComponent 9");
            artikel.AttributeRelationships.Add(r);
            r = new AttributeRelationship("CComponent 10");
            artikel.AttributeRelationships.Add(r);
            r = new AttributeRelationship("CModel");
            artikel.AttributeRelationships.Add(r);
            // Deelseizoen, Materiaal, Submaat and Maat_bereik each control both the relationship
            // here and the attribute of the matching C-prefixed ID further down.
            if ( ExistsDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Deelseizoen") )
            {
                r = new AttributeRelationship("CDeelseizoen");
                artikel.AttributeRelationships.Add(r);
            }
            if ( ExistsDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Materiaal") )
            {
                r = new AttributeRelationship("CMateriaal");
                artikel.AttributeRelationships.Add(r);
            }
            if ( ExistsDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Submaat") )
            {
                r = new AttributeRelationship("CSubmaat");
                artikel.AttributeRelationships.Add(r);
            }
            if ( ExistsDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Maat_bereik") )
            {
                r = new AttributeRelationship("CMaatbereik");
                artikel.AttributeRelationships.Add(r);
            }

			// The item properties hung from Artikel follow. Each is keyed on a single column and,
			// unless a NameColumn is set, shows that key value and stays visible.
			if ( ExistsDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Artikelnr Leverancier") )
            {
                attrib = dim.Attributes.Add("CArtikelnr Leverancier");
                attrib.Name = GetMapping("CArtikelnr Leverancier");
                attrib.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Artikelnr Leverancier"));
            }
            // CCollection is keyed on the Collection code but shows Collection Description, so two
            // collections with the same description remain separate members.
            attrib = dim.Attributes.Add("CCollection");
            attrib.Name = GetMapping("CCollection");
            attrib.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Collection"));
            attrib.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Collection Description");
            attrib = dim.Attributes.Add("CDoelgroep");
            attrib.Name = GetMapping("CDoelgroep");
            attrib.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Doelgroep"));
            // Components 4 to 10 share one pattern: ID "CComponent n", a mapped name, and key
            // column "Component n".
            attrib = dim.Attributes.Add("CComponent 4");
            attrib.Name = GetMapping("CComponent 4");
            attrib.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Component 4"));
            attrib = dim.Attributes.Add("CComponent 5");
            attrib.Name = GetMapping("CComponent 5");
            attrib.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Component 5"));
            attrib = dim.Attributes.Add("CComponent 6");
            attrib.Name = GetMapping("CComponent 6");
            attrib.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Component 6"));
            attrib = dim.Attributes.Add("CComponent 7");
            attrib.Name = GetMapping("CComponent 7");
            attrib.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Component 7"));
            attrib = dim.Attributes.Add("CComponent 8");
            attrib.Name = GetMapping("CComponent 8");
            attrib.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Component 8"));
            attrib = dim.Attributes.Add("CComponent 9");
            attrib.Name = GetMapping("CComponent 9");
            attrib.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Component 9"));
            attrib = dim.Attributes.Add("CComponent 10");
            attrib.Name = GetMapping("CComponent 10");
            attrib.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Component 10"));
            attrib = dim.Attributes.Add("CModel");
            attrib.Name = GetMapping("CModel");
            attrib.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Model"));
            // CItem No is keyed on the same Item No_ column as Artikel, but it shows the raw
            // number where Artikel shows the description.
            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Item No_"))
            {
                attrib = dim.Attributes.Add("CItem No");
                attrib.Name = GetMapping("CItem No");
                attrib.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Item No_"));
            }
            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Item Des"))
            {
                attrib = dim.Attributes.Add("CItem Des");
                attrib.Name = GetMapping("CItem Des");
                attrib.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Item Des"));
            }
            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Item Des2"))
            {
                attrib = dim.Attributes.Add("CItem Des2");
                attrib.Name = GetMapping("CItem Des2");
                attrib.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Item Des2"));
            }
            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Brand Code"))
            {
                attrib = dim.Attributes.Add("CBrand Code");
                attrib.Name = GetMapping("CBrand Code");
                attrib.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Brand Code"));
            }
			if ( ExistsDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Component 3") )
            {
                attrib = dim.Attributes.Add("CComponent 3");
                attrib.Name = GetMapping("CComponent 3");
                attrib.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Component 3"));
            }
            if ( ExistsDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Deelseizoen") )
            {
                attrib = dim.Attributes.Add("CDeelseizoen");
                attrib.Name = GetMapping("CDeelseizoen");
                attrib.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Deelseizoen"));
            }
			if ( ExistsDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Materiaal") )
            {
                attrib = dim.Attributes.Add("CMateriaal");
                attrib.Name = GetMapping("CMateriaal");
                attrib.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Materiaal"));
            }
      			// Two attributes share the Submaat Sort column. The hidden "Submaat Sort" exists
      			// to order CSubmaat; the visible "CSubmaat Sort" is the one related from Artikel.
      			// Both blocks use the same test, so they appear together.
      			if ( ExistsDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Submaat Sort") )
            {
                attrib = dim.Attributes.Add("Submaat Sort");
                attrib.Name = GetMapping("Submaat Sort");
                attrib.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Submaat Sort"));
                attrib.AttributeHierarchyVisible = false;
            }
      			if ( ExistsDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Submaat Sort") )
            {
                attrib = dim.Attributes.Add("CSubmaat Sort");
                attrib.Name = GetMapping("CSubmaat Sort");
                attrib.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Submaat Sort"));

                r = new AttributeRelationship("CSubmaat Sort");
                artikel.AttributeRelationships.Add(r);
            }
      			// When Submaat Sort is also present, CSubmaat members are ordered by the names of
      			// the related Submaat Sort members, and the relationship added here is what that
      			// ordering needs. Without that column, CSubmaat keeps its default order.
      			if ( ExistsDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Submaat") )
            {
                attrib = dim.Attributes.Add("CSubmaat");
                attrib.Name = GetMapping("CSubmaat");
                attrib.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Submaat"));
                if ( ExistsDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Submaat Sort") )
                {
                    attrib.OrderBy = OrderBy.AttributeName;
                    attrib.OrderByAttributeID = "Submaat Sort";

                    r = new AttributeRelationship("Submaat Sort");
                    attrib.AttributeRelationships.Add(r);
                }
            }
            if ( ExistsDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Maat_bereik") )
            {
                attrib = dim.Attributes.Add("CMaatbereik");
                attrib.Name = GetMapping("CMaatbereik");
                attrib.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Maat_bereik"));
            }
            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Picture Url"))
            {
                attrib = dim.Attributes.Add("CPicture");
                attrib.Name = GetMapping("CPicture");
                attrib.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Picture Url"));
            }
			// CLeverancier, CMerk, CSeason and CTheme are each keyed on a sort or code column and
			// show a separate description column. The key keeps members distinct, and the
			// description is what users see.
			if ( ExistsDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Vendor Description Sort") )
            {
                attrib = dim.Attributes.Add("CLeverancier");
                attrib.Name = GetMapping("CLeverancier");
                attrib.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Vendor Description Sort"));
                attrib.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Vendor Description");
            }
            if ( ExistsDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Brand Description Sort") )
            {
                attrib = dim.Attributes.Add("CMerk");
                attrib.Name = GetMapping("CMerk");
                attrib.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Brand Description Sort"));
                attrib.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Brand Description");
            }
            if ( ExistsDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Season") )
            {
                attrib = dim.Attributes.Add("CSeason");
                attrib.Name = GetMapping("CSeason");
                attrib.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Season"));
                attrib.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Season Description");
            }
            // CTheme is the only one of these four that also adds its relationship from Artikel in
            // the same block; the other three rely on relationships added earlier.
            if ( ExistsDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Theme") )
            {
                attrib = dim.Attributes.Add("CTheme");
                attrib.Name = GetMapping("CTheme");
                attrib.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Theme"));
                attrib.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Theme Description");
                r = new AttributeRelationship("CTheme");
                artikel.AttributeRelationships.Add(r);
            }
            // Brand is the hidden top of the brand hierarchy: keyed on Brand Description Sort,
            // named by Brand Description and ordered by that name. The first brand level in the
            // loop below relates to it.
            attrib = dim.Attributes.Add("Brand");
            attrib.Name = GetMapping("Brand");
            attrib.OrderBy = OrderBy.Name;
            attrib.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Brand Description Sort"));
            attrib.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Brand Description");
            attrib.AttributeHierarchyVisible = false;
            // LowerLevelAttrib carries the previous level's description from one iteration to the
            // next. Each level after the first relates to it, so level i points to level i-1.
            string LowerLevelAttrib = "";
            DimensionAttribute NameAttrib = null;
            DimensionAttribute BrandAttrib = null;
            // The loop walks the levels from index 0 upward and adds, per level, a flat "C"
            // attribute, a hierarchy-level attribute, an optional Name attribute, a brand copy of
            // the level and an optional brand Name attribute. Example with levels "Dept" and "Sub
            // Dept": iteration 1 creates "CSub Dept", "Sub Dept" keyed on both levels' columns,
            // and "Brand Sub Dept" keyed on Brand Description Sort plus those two columns.
            for (int i = 0; i < MerchandiseLevels.Count; i++)
            {
                MerchandiseLevel ml = MerchandiseLevels[i];
                // The flat attribute keeps its ID as its name, with no GetMapping. When a
                // "description Code" column exists it is keyed on the code and shows the
                // description; otherwise the description itself is the key.
                attrib = dim.Attributes.Add("C" + ml.description);
                string LevelNum = ml.description + " Code";
                if ( ExistsDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", LevelNum) )
                {
                    attrib.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", LevelNum));
                    attrib.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", ml.description);
                }
                else
                {
                    attrib.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", ml.description));
                }
                // Each level's flat attribute hangs directly from Artikel, so it can be used
                // without going through the hierarchy.
                r = new AttributeRelationship("C" + ml.description);
                artikel.AttributeRelationships.Add(r);

                // The hierarchy-level attribute uses the bare description as both its ID and its
                // name.
                attrib = dim.Attributes.Add(ml.description);
                attrib.Name = ml.description;
                // The key is composite: for level i it takes one column for each level 0..i,
                // preferring the Code column. With levels Dept and Sub Dept, where only "Dept
                // Code" exists, Sub Dept is keyed on (Dept Code, Sub Dept). A Sub Dept value that
                // appears under two departments then gives two members, each with a single parent
                // for the relationship below.
                for (int j = 0; j <= i; j++)
                {
                    MerchandiseLevel mlsub = MerchandiseLevels[j];
                    LevelNum = mlsub.description + " Code";
                    if ( ExistsDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", LevelNum) )
                    {
                        attrib.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", LevelNum));
                    }
                    else
                    {
                        attrib.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", mlsub.description));
                    }
                }
                // Only the last level takes its name from a "_des" column, formed by replacing
                // spaces with underscores ("Sub Dept" becomes "Sub_Dept_des"). It is ordered by
                // that name and keeps the description as its value column. Higher levels show the
                // description column.
                if (i + 1 == MerchandiseLevels.Count)
                {
                    attrib.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", ml.description.Replace(" ", "_") + "_des");
                    attrib.OrderBy = OrderBy.Name;
                    attrib.ValueColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", ml.description);
                }
                else
                {
                    attrib.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", ml.description);
                }
                // From the second level on, each level relates to the previous one, which builds
                // the chain the hierarchy walks through. The first level has no parent attribute
                // in this chain.
                if (i > 0)
                {
                    r = new AttributeRelationship(LowerLevelAttrib);
                    attrib.AttributeRelationships.Add(r);
                }

                // An optional "description Name" column becomes its own attribute, keyed on itself
                // and related from the level attribute. Its ID and name are the column name.
                LevelNum = ml.description + " Name";
                if ( ExistsDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", LevelNum) )
                {
                    NameAttrib = dim.Attributes.Add(LevelNum);
                    NameAttrib.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", LevelNum));
                    r = new AttributeRelationship(LevelNum);
                    attrib.AttributeRelationships.Add(r);
                }

                // The brand copy gets the ID "Brand " plus the description, and a display name
                // built from GetMapping("Brand"). Relationships and hierarchy levels therefore
                // refer to the unmapped "Brand ..." form.
                string AttribName = GetMapping("Brand") + " " + ml.description;
                attrib = dim.Attributes.Add(AttribName, "Brand " + ml.description);
                // Brand Description Sort leads the key, followed by the same per-level columns as
                // the plain level. For Sub Dept the key becomes (Brand Description Sort, Dept
                // Code, Sub Dept), so each brand gets its own Sub Dept members.
                attrib.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Brand Description Sort"));
                for (int j = 0; j <= i; j++)
                {
                    MerchandiseLevel mlsub = MerchandiseLevels[j];
                    LevelNum = mlsub.description + " Code";
                    if ( ExistsDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", LevelNum) )
                    {
                        attrib.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", LevelNum));
                    }
                    else
                    {
                        attrib.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", mlsub.description));
                    }
                }
                // The brand copy follows the same name, ordering and value rules as the plain
                // level above.
                if (i + 1 == MerchandiseLevels.Count)
                {
                    attrib.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", ml.description.Replace(" ", "_") + "_des");
                    attrib.OrderBy = OrderBy.Name;
                    attrib.ValueColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", ml.description);
                }
                else
                {
                    attrib.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", ml.description);
                }
                // The brand chain mirrors the plain chain, except that the first brand level
                // relates to Brand. Brand therefore sits on top: Brand Dept points to Brand, and
                // Brand Sub Dept points to Brand Dept.
                if (i > 0)
                {
                    r = new AttributeRelationship("Brand " + LowerLevelAttrib);
                    attrib.AttributeRelationships.Add(r);
                }
                if (i == 0)
                {
                    r = new AttributeRelationship("Brand");
                    attrib.AttributeRelationships.Add(r);
                }
                LevelNum = ml.description + " Name";
                if ( ExistsDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", LevelNum) )
                {
                    // This Add has a single argument, so the ID comes from the mapped string
                    // GetMapping("Brand") + " " + LevelNum. The relationship uses the same mapped
                    // string, so the two agree.
                    BrandAttrib = dim.Attributes.Add(GetMapping("Brand") + " " + LevelNum);
                    BrandAttrib.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", LevelNum));
                    r = new AttributeRelationship(GetMapping("Brand") + " " + LevelNum);
                    attrib.AttributeRelationships.Add(r);
                }

                // This is set last so that the next iteration relates to this level; after the
                // loop it holds the deepest level's description.
                LowerLevelAttrib = MerchandiseLevels[i].description;
            }
            // Artikel relates to the deepest plain level and the deepest brand level, joining the
            // item to both chains. This lets both hierarchies continue from the merchandise levels
            // down to Artikel and Maat.
            r = new AttributeRelationship(LowerLevelAttrib);
            artikel.AttributeRelationships.Add(r);
            r = new AttributeRelationship("Brand " + LowerLevelAttrib);
            artikel.AttributeRelationships.Add(r);

            // The first hierarchy runs through every merchandise level in list order, then
            // Artikel, then Maat. SourceAttributeID is always the attribute ID, while the first
            // argument to Levels.Add is the level's display name.
            Hierarchy h = dim.Hierarchies.Add(GetMapping("Merchandise Structure Maat"), "Merchandise Structure Maat");
            foreach (MerchandiseLevel ml in MerchandiseLevels)
                h.Levels.Add(ml.description).SourceAttributeID = ml.description;
            h.Levels.Add(GetMapping("Artikel"), "Artikel").SourceAttributeID = "Artikel";
            h.Levels.Add(GetMapping("Maat"), "Maat").SourceAttributeID = "Maat";
            
            // The brand hierarchy starts at Brand, then uses the "Brand ..." copies of each level,
            // whose keys include the brand, then Artikel and Maat. Its merchandise levels are
            // named by the bare description even though their source is the brand copy.
            h = dim.Hierarchies.Add(GetMapping("Brand Merchandise Structure Maat"), "Brand Merchandise Structure Maat");
            h.Levels.Add(GetMapping("Brand"), "Brand").SourceAttributeID = "Brand";
            foreach (MerchandiseLevel ml in MerchandiseLevels)
                h.Levels.Add(ml.description).SourceAttributeID = "Brand " + ml.description;
            h.Levels.Add(GetMapping("Artikel"), "Artikel").SourceAttributeID = "Artikel";
            h.Levels.Add(GetMapping("Maat"), "Maat").SourceAttributeID = "Maat";

            // A two-level hierarchy from the supplier item number down to Maat is added only when
            // the same column test that created CArtikelnr Leverancier passes.
            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Artikelnr Leverancier"))
            {
                h = dim.Hierarchies.Add(GetMapping("Artikel Maat Leverancier"), "Artikel Maat Leverancier");
                h.Levels.Add(GetMapping("Artikelnr Leverancier"), "CArtikelnr Leverancier").SourceAttributeID = "CArtikelnr Leverancier";
                h.Levels.Add(GetMapping("Maat"), "Maat").SourceAttributeID = "Maat";
            }

            // Voeg de dimensie toe aan de cube
            int brandModelIndex = c.Dimensions.IndexOf("Brand Model");
            // The cube dimension is added by the database dimension ID "Merchandise Maat" and
            // moved to just after "Brand Model": with Brand Model at index 4 it lands at 5. If
            // Brand Model is not present, IndexOf gives -1 and the dimension moves to position 0.
            CubeDimension cd = c.Dimensions.Add("Merchandise Maat");
            c.Dimensions.Move(cd, brandModelIndex+1);

            // Linken aan de fact tables waar van toepassing: alleen regular mg's meenemen (geen many-to-many, ook geen parent-child)
            // ILE
            RegularMeasureGroupDimension rmgd = new RegularMeasureGroupDimension(cd.ID);
            // Each link below follows one pattern: a regular measure group dimension for cd,
            // granularity at Maat, and two fact key columns in the order of Maat's own key, item
            // first and horizontal component second. Swapping the two would pair item numbers with
            // component values. Find looks up by ID, and ILE, like the other groups linked without
            // a ContainsName test, must exist in the cube.
            c.MeasureGroups.Find("ILE").Dimensions.Add(rmgd);
            // The Attributes indexer takes the attribute ID, so this is the fixed string "Maat",
            // not its mapped display name.
            MeasureGroupAttribute mga = rmgd.Attributes.Add(cd.Dimension.Attributes["Maat"].ID);
            mga.Type = MeasureGroupAttributeType.Granularity;
            mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE", "Item No_"));
            mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE", "PfsHorizontal Component"));
            // ILE ILCP
            if (c.MeasureGroups.ContainsName("ILE ILCP"))
            {
              // Optional groups are first tested with ContainsName, which matches on name; this
              // one is then fetched by name as well.
              rmgd = new RegularMeasureGroupDimension(cd.ID);
              c.MeasureGroups.FindByName("ILE ILCP").Dimensions.Add(rmgd);
              mga = rmgd.Attributes.Add(cd.Dimension.Attributes["Maat"].ID);
              mga.Type = MeasureGroupAttributeType.Granularity;
              // The ILCP variant is bound to the same ILE fact table columns as ILE.
              mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE", "Item No_"));
              mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE", "PfsHorizontal Component"));
            }
            // VE
            rmgd = new RegularMeasureGroupDimension(cd.ID);
            // VE is linked without a presence check, like ILE.
            c.MeasureGroups.Find("VE").Dimensions.Add(rmgd);
            mga = rmgd.Attributes.Add(cd.Dimension.Attributes["Maat"].ID);
            mga.Type = MeasureGroupAttributeType.Granularity;
            mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact VE", "Item No_"));
            mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact VE", "PfsHorizontal Component"));
            // VE ILCP
            if (c.MeasureGroups.ContainsName("VE ILCP"))
            {
              rmgd = new RegularMeasureGroupDimension(cd.ID);
              c.MeasureGroups.FindByName("VE ILCP").Dimensions.Add(rmgd);
              mga = rmgd.Attributes.Add(cd.Dimension.Attributes["Maat"].ID);
              mga.Type = MeasureGroupAttributeType.Granularity;
              mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact VE", "Item No_"));
              mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact VE", "PfsHorizontal Component"));
            }
            // VE Right
            if (c.MeasureGroups.ContainsName("VE Right"))
            {
              rmgd = new RegularMeasureGroupDimension(cd.ID);
              // VE Right is tested by name but fetched through Find, which uses the ID, so this
              // branch needs the group's ID to equal its name.
              c.MeasureGroups.Find("VE Right").Dimensions.Add(rmgd);
              mga = rmgd.Attributes.Add(cd.Dimension.Attributes["Maat"].ID);
              mga.Type = MeasureGroupAttributeType.Granularity;
              mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact VE", "Item No_"));
              mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact VE", "PfsHorizontal Component"));
            }
            // ILE Sales Price
            rmgd = new RegularMeasureGroupDimension(cd.ID);
            // ILE Sales Price is linked without a presence check and uses its own fact table.
            c.MeasureGroups.Find("ILE Sales Price").Dimensions.Add(rmgd);
            mga = rmgd.Attributes.Add(cd.Dimension.Attributes["Maat"].ID);
            mga.Type = MeasureGroupAttributeType.Granularity;
            mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE Sales Price", "Item No_"));
            mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE Sales Price", "PfsHorizontal Component"));
            // ILE Sales Price ILCP
            if (c.MeasureGroups.ContainsName("ILE Sales Price ILCP"))
            {
              rmgd = new RegularMeasureGroupDimension(cd.ID);
              c.MeasureGroups.FindByName("ILE Sales Price ILCP").Dimensions.Add(rmgd);
              mga = rmgd.Attributes.Add(cd.Dimension.Attributes["Maat"].ID);
              mga.Type = MeasureGroupAttributeType.Granularity;
              mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE Sales Price", "Item No_"));
              mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE Sales Price", "PfsHorizontal Component"));
            }
            // ILE Right
            if (c.MeasureGroups.ContainsName("ILE Right"))
            {
              rmgd = new RegularMeasureGroupDimension(cd.ID);
              // ILE Right is bound to the dbo_fact ILE columns, like ILE, and is fetched by ID
              // after a name test.
              c.MeasureGroups.Find("ILE Right").Dimensions.Add(rmgd);
              mga = rmgd.Attributes.Add(cd.Dimension.Attributes["Maat"].ID);
              mga.Type = MeasureGroupAttributeType.Granularity;
              mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE", "Item No_"));
              mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE", "PfsHorizontal Component"));
            }
            // ILE Sales Price Right
            if (c.MeasureGroups.ContainsName("ILE Sales Price Right"))
            {
              rmgd = new RegularMeasureGroupDimension(cd.ID);
              // ILE Sales Price Right reads the same fact table as ILE Sales Price.
              c.MeasureGroups.Find("ILE Sales Price Right").Dimensions.Add(rmgd);
              mga = rmgd.Attributes.Add(cd.Dimension.Attributes["Maat"].ID);
              mga.Type = MeasureGroupAttributeType.Granularity;
              mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE Sales Price", "Item No_"));
              mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE Sales Price", "PfsHorizontal Component"));
            }
            // ILEPP
            rmgd = new RegularMeasureGroupDimension(cd.ID);
            // ILEPP is linked without a presence check.
            c.MeasureGroups.Find("ILEPP").Dimensions.Add(rmgd);
            mga = rmgd.Attributes.Add(cd.Dimension.Attributes["Maat"].ID);
            mga.Type = MeasureGroupAttributeType.Granularity;
            mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILEPP", "Item No_"));
            mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILEPP", "PfsHorizontal Component"));
            // ILE Units Tallied
            if (c.MeasureGroups.ContainsName("ILE Units Tallied"))
            {
              rmgd = new RegularMeasureGroupDimension(cd.ID);
              // ILE Units Tallied is tested by name and fetched by ID, so it needs the same match
              // of ID and name.
              c.MeasureGroups.Find("ILE Units Tallied").Dimensions.Add(rmgd);
              mga = rmgd.Attributes.Add(cd.Dimension.Attributes["Maat"].ID);
              mga.Type = MeasureGroupAttributeType.Granularity;
              mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE Units Tallied", "Item No_"));
              mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE Units Tallied", "PfsHorizontal Component"));
            }
            // VE Cost Tallied
            if (c.MeasureGroups.ContainsName("VE Cost Tallied"))
            {
              rmgd = new RegularMeasureGroupDimension(cd.ID);
              // VE Cost Tallied is fetched by name, matching its ContainsName test.
              c.MeasureGroups.FindByName("VE Cost Tallied").Dimensions.Add(rmgd);
              mga = rmgd.Attributes.Add(cd.Dimension.Attributes["Maat"].ID);
              mga.Type = MeasureGroupAttributeType.Granularity;
              mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact VE Cost Tallied", "Item No_"));
              mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact VE Cost Tallied", "PfsHorizontal Component"));
            }
            // ILE Units Tallied Sales Price
            rmgd = new RegularMeasureGroupDimension(cd.ID);
            // ILE Units Tallied Sales Price and ILE Current Supplies are linked without presence
            // checks.
            c.MeasureGroups.Find("ILE Units Tallied Sales Price").Dimensions.Add(rmgd);
            mga = rmgd.Attributes.Add(cd.Dimension.Attributes["Maat"].ID);
            mga.Type = MeasureGroupAttributeType.Granularity;
            mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE Units Tallied Sales Price", "Item No_"));
            mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE Units Tallied Sales Price", "PfsHorizontal Component"));
            // ILE Current Supplies
            rmgd = new RegularMeasureGroupDimension(cd.ID);
            c.MeasureGroups.Find("ILE Current Supplies").Dimensions.Add(rmgd);
            mga = rmgd.Attributes.Add(cd.Dimension.Attributes["Maat"].ID);
            mga.Type = MeasureGroupAttributeType.Granularity;
            mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE Current Supplies", "Item No_"));
            mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE Current Supplies", "PfsHorizontal Component"));
            // Nav Purchase Line
            rmgd = new RegularMeasureGroupDimension(cd.ID);
            // The measure group "Nav Purchase Line" is bound to the "dbo_fact Purchase" table;
            // group name and table name differ.
            c.MeasureGroups.Find("Nav Purchase Line").Dimensions.Add(rmgd);
            mga = rmgd.Attributes.Add(cd.Dimension.Attributes["Maat"].ID);
            mga.Type = MeasureGroupAttributeType.Granularity;
            mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact Purchase", "Item No_"));
            mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact Purchase", "PfsHorizontal Component"));
            // Vw Purchase Ile 2
            rmgd = new RegularMeasureGroupDimension(cd.ID);
            // "Vw Purchase Ile 2" reads from "dbo_fact Purchase ile".
            c.MeasureGroups.Find("Vw Purchase Ile 2").Dimensions.Add(rmgd);
            mga = rmgd.Attributes.Add(cd.Dimension.Attributes["Maat"].ID);
            mga.Type = MeasureGroupAttributeType.Granularity;
            mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact Purchase ile", "Item No_"));
            mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact Purchase ile", "PfsHorizontal Component"));
            // Vw Trans Line Hour
            rmgd = new RegularMeasureGroupDimension(cd.ID);
            c.MeasureGroups.Find("Vw Trans Line Hour").Dimensions.Add(rmgd);
            mga = rmgd.Attributes.Add(cd.Dimension.Attributes["Maat"].ID);
            mga.Type = MeasureGroupAttributeType.Granularity;
            // This fact table names its columns differently, No_ for the item and Horizontal
            // Component Code for the component, but keeps the item-then-component order.
            mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact trans line hour", "No_"));
            mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact trans line hour", "Horizontal Component Code"));
            // Fact QTR
            rmgd = new RegularMeasureGroupDimension(cd.ID);
            // Fact QTR is the last of the groups linked without a presence check.
            c.MeasureGroups.Find("Fact QTR").Dimensions.Add(rmgd);
            mga = rmgd.Attributes.Add(cd.Dimension.Attributes["Maat"].ID);
            mga.Type = MeasureGroupAttributeType.Granularity;
            mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact QTR", "Item No_"));
            mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact QTR", "PfsHorizontal Component"));
            // Purchase Full
            if (c.MeasureGroups.ContainsName("Purchase Full"))
            {
              rmgd = new RegularMeasureGroupDimension(cd.ID);
              // Purchase Full is fetched by name and bound to its own Full fact table.
              c.MeasureGroups.FindByName("Purchase Full").Dimensions.Add(rmgd);
              mga = rmgd.Attributes.Add(cd.Dimension.Attributes["Maat"].ID);
              mga.Type = MeasureGroupAttributeType.Granularity;
              mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact Purchase Full", "Item No_"));
              mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact Purchase Full", "PfsHorizontal Component"));
            }
            // ILE Current Supplies Full
            if (c.MeasureGroups.ContainsName("ILE Current Supplies Full"))
            {
              rmgd = new RegularMeasureGroupDimension(cd.ID);
              // This group and the two Full groups after it are tested by name but fetched by ID
              // through Find.
              c.MeasureGroups.Find("ILE Current Supplies Full").Dimensions.Add(rmgd);
              mga = rmgd.Attributes.Add(cd.Dimension.Attributes["Maat"].ID);
              mga.Type = MeasureGroupAttributeType.Granularity;
              mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE Current Supplies Full", "Item No_"));
              mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE Current Supplies Full", "PfsHorizontal Component"));
            }
            // ILE Units Tallied Sales Price Full
            if (c.MeasureGroups.ContainsName("ILE Units Tallied Sales Price Full"))
            {
              rmgd = new RegularMeasureGroupDimension(cd.ID);
              c.MeasureGroups.Find("ILE Units Tallied Sales Price Full").Dimensions.Add(rmgd);
              mga = rmgd.Attributes.Add(cd.Dimension.Attributes["Maat"].ID);
              mga.Type = MeasureGroupAttributeType.Granularity;
              mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE Units Tallied Sales Price Full", "Item No_"));
              mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE Units Tallied Sales Price Full", "PfsHorizontal Component"));
            }
            // ILE Units Tallied Full
            if (c.MeasureGroups.ContainsName("ILE Units Tallied Full"))
            {
              rmgd = new RegularMeasureGroupDimension(cd.ID);
              c.MeasureGroups.Find("ILE Units Tallied Full").Dimensions.Add(rmgd);
              mga = rmgd.Attributes.Add(cd.Dimension.Attributes["Maat"].ID);
              mga.Type = MeasureGroupAttributeType.Granularity;
              mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE Units Tallied Full", "Item No_"));
              mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE Units Tallied Full", "PfsHorizontal Component"));
            }
            // Unit Price
            if (c.MeasureGroups.ContainsName("Unit Price"))
            {
              rmgd = new RegularMeasureGroupDimension(cd.ID);
              c.MeasureGroups.FindByName("Unit Price").Dimensions.Add(rmgd);
              mga = rmgd.Attributes.Add(cd.Dimension.Attributes["Maat"].ID);
              mga.Type = MeasureGroupAttributeType.Granularity;
              mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact Unit Price", "Item No_"));
              // Unit Price takes the component from Horizontal Component Code instead of
              // PfsHorizontal Component.
              mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact Unit Price", "Horizontal Component Code"));
            }
            // LTS Check
            if (c.MeasureGroups.ContainsName("LTS Check"))
            {
              rmgd = new RegularMeasureGroupDimension(cd.ID);
              c.MeasureGroups.FindByName("LTS Check").Dimensions.Add(rmgd);
              mga = rmgd.Attributes.Add(cd.Dimension.Attributes["Maat"].ID);
              mga.Type = MeasureGroupAttributeType.Granularity;
              mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact LTS Check", "Item No_"));
              // LTS Check, Webshop, Purchase Order, Campaign and Sales Line take the component
              // from an ACAHorizontal Component column.
              mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact LTS Check", "ACAHorizontal Component"));
            }
            // Webshop
            if (c.MeasureGroups.ContainsName("Webshop"))
            {
              rmgd = new RegularMeasureGroupDimension(cd.ID);
              c.MeasureGroups.FindByName("Webshop").Dimensions.Add(rmgd);
              mga = rmgd.Attributes.Add(cd.Dimension.Attributes["Maat"].ID);
              mga.Type = MeasureGroupAttributeType.Granularity;
              mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact Webshop", "Item No_"));
              mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact Webshop", "ACAHorizontal Component"));
            }
            // TE
            if (c.MeasureGroups.ContainsName("TE"))
            {
              rmgd = new RegularMeasureGroupDimension(cd.ID);
              c.MeasureGroups.FindByName("TE").Dimensions.Add(rmgd);
              mga = rmgd.Attributes.Add(cd.Dimension.Attributes["Maat"].ID);
              mga.Type = MeasureGroupAttributeType.Granularity;
              mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact TE", "Item No_"));
              // TE, TEF and TER each read Item No_ and PfsHorizontal Component from their own fact
              // table.
              mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact TE", "PfsHorizontal Component"));
            }
            // TEF
            if (c.MeasureGroups.ContainsName("TEF"))
            {
              rmgd = new RegularMeasureGroupDimension(cd.ID);
              c.MeasureGroups.FindByName("TEF").Dimensions.Add(rmgd);
              mga = rmgd.Attributes.Add(cd.Dimension.Attributes["Maat"].ID);
              mga.Type = MeasureGroupAttributeType.Granularity;
              mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact TEF", "Item No_"));
              mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact TEF", "PfsHorizontal Component"));
            }
            // TER
            if (c.MeasureGroups.ContainsName("TER"))
            {
              rmgd = new RegularMeasureGroupDimension(cd.ID);
              c.MeasureGroups.FindByName("TER").Dimensions.Add(rmgd);
              mga = rmgd.Attributes.Add(cd.Dimension.Attributes["Maat"].ID);
              mga.Type = MeasureGroupAttributeType.Granularity;
              mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact TER", "Item No_"));
              mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact TER", "PfsHorizontal Component"));
            }
            // Purchase Order
            if (c.MeasureGroups.ContainsName("Purchase Order"))
            {
              rmgd = new RegularMeasureGroupDimension(cd.ID);
              c.MeasureGroups.FindByName("Purchase Order").Dimensions.Add(rmgd);
              mga = rmgd.Attributes.Add(cd.Dimension.Attributes["Maat"].ID);
              mga.Type = MeasureGroupAttributeType.Granularity;
              mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact Purchase Order", "Item No_"));
              mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact Purchase Order", "ACAHorizontal Component"));
            }
            // Campaign
            if (c.MeasureGroups.ContainsName("Campaign"))
            {
              rmgd = new RegularMeasureGroupDimension(cd.ID);
              c.MeasureGroups.FindByName("Campaign").Dimensions.Add(rmgd);
              mga = rmgd.Attributes.Add(cd.Dimension.Attributes["Maat"].ID);
              mga.Type = MeasureGroupAttributeType.Granularity;
              mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact Campaign", "Item No_"));
              mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact Campaign", "ACAHorizontal Component"));
            }
            // Sales Line
            if (c.MeasureGroups.ContainsName("Sales Line"))
            {
              rmgd = new RegularMeasureGroupDimension(cd.ID);
              c.MeasureGroups.FindByName("Sales Line").Dimensions.Add(rmgd);
              mga = rmgd.Attributes.Add(cd.Dimension.Attributes["Maat"].ID);
              mga.Type = MeasureGroupAttributeType.Granularity;
              // Sales Line pairs No_ as the item key with ACAHorizontal Component.
              mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact Sales Line", "No_"));
              mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact Sales Line", "ACAHorizontal Component"));
            }
        }
    }
}
