/*
 * Rebuilds the "Merchandise Maat" dimension and attaches it to the "Logistics" cube. The method
 * first detaches the dimension from the cube. It then empties the existing database dimension, or
 * creates and configures a new one. Next it adds fixed attributes for size, article and brand,
 * plus a plain and a brand-prefixed attribute for each entry in MerchandiseLevels, and joins them
 * with attribute relationships. It builds two user hierarchies from those attributes. Finally it
 * adds the dimension back to the cube after "Brand Model" and binds it at "Maat" granularity to
 * the measure groups. The order matters: hierarchy levels and relationships refer to attribute
 * IDs, so the attributes must exist first.
 */
namespace jaldatec
{
    using Microsoft.AnalysisServices;
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    internal static partial class Program
    {
        /// <summary>
        /// Rebuilds the attributes and hierarchies from scratch on every call, so running it twice
        /// gives the same structure. Measure groups fetched with Find and no ContainsName check
        /// ("ILE", "VE", "ILE Sales Price", "ILEPP", and others) must exist: Find returns null and
        /// the following .Dimensions access throws otherwise.
        /// </summary>
        private static void UpdateMerchandiseMaat50()
        {
            // The cube dimension is removed first because the same ID "Merchandise Maat" is added
            // again near the end; adding it while the old one is still present would collide.
            Cube cube = db.Cubes.Find("Logistics");
            if (cube != null)
            {
                CubeDimension existingCubeDimension = cube.Dimensions.Find("Merchandise Maat");
                if (existingCubeDimension != null)
                {
                    cube.Dimensions.Remove(existingCubeDimension);
                }
            }
            wait.Message("Updating [Merchandise Maat]");
            // Find looks up by ID, so this relies on the ID staying "Merchandise Maat" while only
            // Name is remapped.
            Dimension merchandiseDimension = db.Dimensions.Find("Merchandise Maat");
            if (merchandiseDimension != null)
            {
                // An existing dimension keeps its dimension-level settings (name, unknown member,
                // source, storage, error handling); only its hierarchies and attributes are
                // rebuilt. Hierarchies go too because their levels point at attribute IDs that are
                // about to be recreated.
                merchandiseDimension.Hierarchies.Clear();
                merchandiseDimension.Attributes.Clear();
            }
            else
            {
                merchandiseDimension = db.Dimensions.Add("Merchandise Maat");
                // Only Name goes through GetMapping; the ID keeps the string given to Add, which
                // the later Find and cube Add calls depend on.
                merchandiseDimension.Name = GetMapping(merchandiseDimension.Name);
                merchandiseDimension.Type = DimensionType.Regular;
                merchandiseDimension.UnknownMember = UnknownMemberBehavior.Visible;
                merchandiseDimension.UnknownMemberName = GetMapping("(Overige)");
                merchandiseDimension.Source = new DataSourceViewBinding("Logistics");
                merchandiseDimension.StorageMode = DimensionStorageMode.Molap;
                merchandiseDimension.ErrorConfiguration = new ErrorConfiguration();
                // With KeyNotFound ignored, fact rows whose key has no matching member do not stop
                // processing; they fall into the visible unknown member named above.
                merchandiseDimension.ErrorConfiguration.KeyErrorLimitAction = KeyErrorLimitAction.StopLogging;
                merchandiseDimension.ErrorConfiguration.KeyNotFound = ErrorOption.IgnoreError;
            }
            // Hidden sort helper for Maat: keyed on the sort column, it is the attribute named by
            // Maat's OrderByAttributeID and is related from Maat.
            DimensionAttribute attribute = merchandiseDimension.Attributes.Add("Maat Sort");
            attribute.Name = GetMapping(attribute.Name);
            attribute.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Horizontal Component Sort"));
            attribute.AttributeHierarchyVisible = false;
            // Same source column as Maat Sort, but a separate attribute so Brand Maat has its own
            // related attribute to order by; an ordering attribute has to be related to the
            // attribute it orders.
            attribute = merchandiseDimension.Attributes.Add("Brand Maat Sort");
            attribute.Name = GetMapping(attribute.Name);
            attribute.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Horizontal Component Sort"));
            attribute.AttributeHierarchyVisible = false;
            // Key attribute of the dimension, and the granularity every measure group binds to.
            // Its two-part key (item, horizontal component) makes each size member specific to one
            // item. For example, item 1000 in size M and item 2000 in size M are two members, both
            // shown as "M".
            attribute = merchandiseDimension.Attributes.Add("Maat");
            attribute.Usage = AttributeUsage.Key;
            attribute.Name = GetMapping(attribute.Name);
            // AttributeKey ordering sorts Maat members by the key of Maat Sort, that is by
            // Horizontal Component Sort, not by the displayed name.
            attribute.OrderBy = OrderBy.AttributeKey;
            attribute.OrderByAttributeID = "Maat Sort";
            attribute.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Item No_"));
            attribute.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Horizontal Component"));
            attribute.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Horizontal Component");
            attribute.AttributeHierarchyVisible = false;
            // Every attribute must be reachable from the key attribute through relationships. Maat
            // links directly to Brand Maat and Maat Sort, and the rest is reached through chains
            // that start at Brand Maat.
            AttributeRelationship relationship = new AttributeRelationship("Brand Maat");
            attribute.AttributeRelationships.Add(relationship);
            relationship = new AttributeRelationship("Maat Sort");
            attribute.AttributeRelationships.Add(relationship);
            // Brand-side twin of Maat. Its key puts Brand Description Sort in front of item and
            // component, and it sorts through Brand Maat Sort.
            attribute = merchandiseDimension.Attributes.Add("Brand Maat");
            attribute.Name = GetMapping(attribute.Name);
            attribute.OrderBy = OrderBy.AttributeKey;
            attribute.OrderByAttributeID = "Brand Maat Sort";
            attribute.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Brand Description Sort"));
            attribute.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Item No_"));
            attribute.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Horizontal Component"));
            attribute.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Horizontal Component");
            attribute.AttributeHierarchyVisible = false;
            // Brand Maat points to Brand Artikel (its parent in the brand hierarchy) and to its
            // sort attribute.
            relationship = new AttributeRelationship("Brand Artikel");
            attribute.AttributeRelationships.Add(relationship);
            relationship = new AttributeRelationship("Brand Maat Sort");
            attribute.AttributeRelationships.Add(relationship);
            // Article level keyed by item number and shown by description. Its link to the deepest
            // merchandise level is added after the loop, once that level's ID is known.
            DimensionAttribute articleAttribute = merchandiseDimension.Attributes.Add("Artikel");
            articleAttribute.Name = GetMapping(articleAttribute.Name);
            articleAttribute.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Item No_"));
            articleAttribute.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Item Description");
            articleAttribute.AttributeHierarchyVisible = false;
            // Brand-side article, keyed brand sort then item. It links to Artikel here and to the
            // deepest brand level after the loop, so the non-brand chain stays reachable from the
            // brand side.
            DimensionAttribute brandArticleAttribute = merchandiseDimension.Attributes.Add("Brand Artikel");
            brandArticleAttribute.Name = GetMapping(brandArticleAttribute.Name);
            brandArticleAttribute.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Brand Description Sort"));
            brandArticleAttribute.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Item No_"));
            brandArticleAttribute.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Item Description");
            brandArticleAttribute.AttributeHierarchyVisible = false;
            relationship = new AttributeRelationship("Artikel");
            brandArticleAttribute.AttributeRelationships.Add(relationship);
            // Top of the brand hierarchy. OrderBy.Key sorts brands by Brand Description Sort,
            // while Brand Description is what users see.
            DimensionAttribute brandAttribute = merchandiseDimension.Attributes.Add("Brand");
            brandAttribute.Name = GetMapping(brandAttribute.Name);
            brandAttribute.OrderBy = OrderBy.Key;
            brandAttribute.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Brand Description Sort"));
            brandAttribute.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Brand Description");
            brandAttribute.AttributeHierarchyVisible = false;
            // Holds the ID of the level built in the previous iteration. The i > 0 guards keep it
            // unused on the first pass. If MerchandiseLevels is empty, the loop never runs and it
            // is still empty when the article relationships are added after the loop.
            string relationshipFrom = "";
            // Entry 0 is the top level. Each iteration builds a plain attribute and a brand twin
            // for that level.
            for (int i = 0; i < MerchandiseLevels.Count; i++)
            {
                MerchandiseLevel level = MerchandiseLevels[i];
                // ID and Name are both the raw description, not mapped, so the hierarchies and
                // relationships can use the description directly as the ID.
                attribute = merchandiseDimension.Attributes.Add(level.description);
                attribute.Name = level.description;
                // The key is the columns of all levels from the top down to this one, so a value
                // that repeats under different parents gives separate members. With levels A, B,
                // C, level B's key is (A, B) and level C's key is (A, B, C).
                for (int j = 0; j <= i; j++)
                {
                    MerchandiseLevel keyLevel = MerchandiseLevels[j];
                    attribute.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", keyLevel.description));
                }
                // Only the deepest level takes its name from a separate description column, built
                // from the level name with spaces turned into underscores plus "_des" ("Product
                // Group" gives "Product_Group_des"), and sorts by key. Higher levels show their
                // own key column and keep the default ordering.
                if ((i + 1) == MerchandiseLevels.Count)
                {
                    attribute.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", level.description.Replace(" ", "_") + "_des");
                    attribute.OrderBy = OrderBy.Key;
                }
                else
                {
                    attribute.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", level.description);
                }
                // Links this level to the one above it, giving the chain deepest to top; the top
                // level has no parent here.
                if (i > 0)
                {
                    relationship = new AttributeRelationship(relationshipFrom);
                    attribute.AttributeRelationships.Add(relationship);
                }
                // The display name uses the mapped word "Brand", but the ID uses the literal
                // "Brand " prefix, so the ID-based lookups below keep working whatever GetMapping
                // returns.
                string label = GetMapping("Brand") + " " + level.description;
                attribute = merchandiseDimension.Attributes.Add(label, "Brand " + level.description);
                // Brand sort column first, then the same level columns as the plain attribute, so
                // each brand's branch of the tree has its own members.
                attribute.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Brand Description Sort"));
                for (int k = 0; k <= i; k++)
                {
                    MerchandiseLevel brandKeyLevel = MerchandiseLevels[k];
                    attribute.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", brandKeyLevel.description));
                }
                if ((i + 1) == MerchandiseLevels.Count)
                {
                    attribute.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", level.description.Replace(" ", "_") + "_des");
                    attribute.OrderBy = OrderBy.Key;
                }
                else
                {
                    attribute.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", level.description);
                }
                // The two conditions are exclusive, so each brand twin gets exactly one parent:
                // the previous brand level, or the Brand attribute for the top level.
                if (i > 0)
                {
                    relationship = new AttributeRelationship("Brand " + relationshipFrom);
                    attribute.AttributeRelationships.Add(relationship);
                }
                if (i == 0)
                {
                    relationship = new AttributeRelationship("Brand");
                    attribute.AttributeRelationships.Add(relationship);
                }
                // Stored after both attributes are built, so the next iteration links to this
                // level.
                relationshipFrom = MerchandiseLevels[i].description;
            }
            // Closes the chains. Artikel points to the deepest level, and Brand Artikel to the
            // deepest brand level. The structure then runs Maat, Brand Maat, Brand Artikel, and
            // from there to Artikel and the plain levels and to the brand levels and Brand.
            relationship = new AttributeRelationship(relationshipFrom);
            articleAttribute.AttributeRelationships.Add(relationship);
            relationship = new AttributeRelationship("Brand " + relationshipFrom);
            brandArticleAttribute.AttributeRelationships.Add(relationship);
            // Levels go top to bottom in MerchandiseLevels order, then article, then size. The
            // fixed attributes are hidden as attribute hierarchies, so users reach them only
            // through these hierarchies; the per-level attributes keep the default visibility.
            Hierarchy hierarchy = merchandiseDimension.Hierarchies.Add(GetMapping("Merchandise Structure Maat"), "Merchandise Structure Maat");
            foreach (MerchandiseLevel merchandiseLevel in MerchandiseLevels)
            {
                Level hierarchyLevel = hierarchy.Levels.Add(merchandiseLevel.description);
                hierarchyLevel.SourceAttributeID = merchandiseLevel.description;
            }
            Level articleLevel = hierarchy.Levels.Add(GetMapping("Artikel"), "Artikel");
            articleLevel.SourceAttributeID = "Artikel";
            Level sizeLevel = hierarchy.Levels.Add(GetMapping("Maat"), "Maat");
            sizeLevel.SourceAttributeID = "Maat";
            // Mirrors the first hierarchy with Brand on top and the brand twins as sources. Level
            // captions stay the plain level descriptions, and the level IDs "Artikel" and "Maat"
            // can repeat because they belong to a different hierarchy.
            hierarchy = merchandiseDimension.Hierarchies.Add(GetMapping("Brand Merchandise Structure Maat"), "Brand Merchandise Structure Maat");
            Level brandLevel = hierarchy.Levels.Add(GetMapping("Brand"), "Brand");
            brandLevel.SourceAttributeID = "Brand";
            foreach (MerchandiseLevel brandMerchandiseLevel in MerchandiseLevels)
            {
                Level brandHierarchyLevel = hierarchy.Levels.Add(brandMerchandiseLevel.description);
                brandHierarchyLevel.SourceAttributeID = "Brand " + brandMerchandiseLevel.description;
            }
            Level brandArticleLevel = hierarchy.Levels.Add(GetMapping("Artikel"), "Artikel");
            brandArticleLevel.SourceAttributeID = "Brand Artikel";
            Level brandSizeLevel = hierarchy.Levels.Add(GetMapping("Maat"), "Maat");
            brandSizeLevel.SourceAttributeID = "Brand Maat";

            // Places the new dimension right after "Brand Model". If that dimension is missing,
            // IndexOf gives -1 and the move puts it at position 0.
            int brandModelIndex = cube.Dimensions.IndexOf("Brand Model");
            // The cube dimension refers to the database dimension by the ID "Merchandise Maat"
            // built above.
            CubeDimension cubeDimension = cube.Dimensions.Add("Merchandise Maat");
            cube.Dimensions.Move(cubeDimension, brandModelIndex + 1);
            // Each binding uses Maat as the granularity attribute. The fact key columns must match
            // Maat's key in count and order: item number first, then horizontal component.
            RegularMeasureGroupDimension measureGroupDimension = new RegularMeasureGroupDimension(cubeDimension.ID);
            cube.MeasureGroups.Find("ILE").Dimensions.Add(measureGroupDimension);
            MeasureGroupAttribute measureGroupAttribute = measureGroupDimension.Attributes.Add(cubeDimension.Dimension.Attributes["Maat"].ID);
            measureGroupAttribute.Type = MeasureGroupAttributeType.Granularity;
            // Most fact tables hold the component as "PfsHorizontal Component"; it binds to Maat's
            // second key column, "Horizontal Component".
            measureGroupAttribute.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE", "Item No_"));
            measureGroupAttribute.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE", "PfsHorizontal Component"));
            measureGroupDimension = new RegularMeasureGroupDimension(cubeDimension.ID);
            cube.MeasureGroups.Find("VE").Dimensions.Add(measureGroupDimension);
            measureGroupAttribute = measureGroupDimension.Attributes.Add(cubeDimension.Dimension.Attributes["Maat"].ID);
            measureGroupAttribute.Type = MeasureGroupAttributeType.Granularity;
            measureGroupAttribute.KeyColumns.Add(CreateDataItem(view, "dbo_fact VE", "Item No_"));
            measureGroupAttribute.KeyColumns.Add(CreateDataItem(view, "dbo_fact VE", "PfsHorizontal Component"));
            // The "Right" groups and "ILE Units Tallied" are optional and bound only when the cube
            // has them; this one reads the same VE fact table as "VE".
            if (cube.MeasureGroups.ContainsName("VE Right"))
            {
                measureGroupDimension = new RegularMeasureGroupDimension(cubeDimension.ID);
                cube.MeasureGroups.Find("VE Right").Dimensions.Add(measureGroupDimension);
                measureGroupAttribute = measureGroupDimension.Attributes.Add(cubeDimension.Dimension.Attributes["Maat"].ID);
                measureGroupAttribute.Type = MeasureGroupAttributeType.Granularity;
                measureGroupAttribute.KeyColumns.Add(CreateDataItem(view, "dbo_fact VE", "Item No_"));
                measureGroupAttribute.KeyColumns.Add(CreateDataItem(view, "dbo_fact VE", "PfsHorizontal Component"));
            }
            measureGroupDimension = new RegularMeasureGroupDimension(cubeDimension.ID);
            cube.MeasureGroups.Find("ILE Sales Price").Dimensions.Add(measureGroupDimension);
            measureGroupAttribute = measureGroupDimension.Attributes.Add(cubeDimension.Dimension.Attributes["Maat"].ID);
            measureGroupAttribute.Type = MeasureGroupAttributeType.Granularity;
            measureGroupAttribute.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE Sales Price", "Item No_"));
            measureGroupAttribute.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE Sales Price", "PfsHorizontal Component"));
            // Bound to the "dbo_fact ILE" columns, the same as the "ILE" group.
            if (cube.MeasureGroups.ContainsName("ILE Right"))
            {
                measureGroupDimension = new RegularMeasureGroupDimension(cubeDimension.ID);
                cube.MeasureGroups.Find("ILE Right").Dimensions.Add(measureGroupDimension);
                measureGroupAttribute = measureGroupDimension.Attributes.Add(cubeDimension.Dimension.Attributes["Maat"].ID);
                measureGroupAttribute.Type = MeasureGroupAttributeType.Granularity;
                measureGroupAttribute.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE", "Item No_"));
                measureGroupAttribute.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE", "PfsHorizontal Component"));
            }
            if (cube.MeasureGroups.ContainsName("ILE Sales Price Right"))
            {
                measureGroupDimension = new RegularMeasureGroupDimension(cubeDimension.ID);
                cube.MeasureGroups.Find("ILE Sales Price Right").Dimensions.Add(measureGroupDimension);
                measureGroupAttribute = measureGroupDimension.Attributes.Add(cubeDimension.Dimension.Attributes["Maat"].ID);
                measureGroupAttribute.Type = MeasureGroupAttributeType.Granularity;
                measureGroupAttribute.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE Sales Price", "Item No_"));
                measureGroupAttribute.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE Sales Price", "PfsHorizontal Component"));
            }
            measureGroupDimension = new RegularMeasureGroupDimension(cubeDimension.ID);
            cube.MeasureGroups.Find("ILEPP").Dimensions.Add(measureGroupDimension);
            measureGroupAttribute = measureGroupDimension.Attributes.Add(cubeDimension.Dimension.Attributes["Maat"].ID);
            measureGroupAttribute.Type = MeasureGroupAttributeType.Granularity;
            measureGroupAttribute.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILEPP", "Item No_"));
            measureGroupAttribute.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILEPP", "PfsHorizontal Component"));
            if (cube.MeasureGroups.ContainsName("ILE Units Tallied"))
            {
                measureGroupDimension = new RegularMeasureGroupDimension(cubeDimension.ID);
                cube.MeasureGroups.Find("ILE Units Tallied").Dimensions.Add(measureGroupDimension);
                measureGroupAttribute = measureGroupDimension.Attributes.Add(cubeDimension.Dimension.Attributes["Maat"].ID);
                measureGroupAttribute.Type = MeasureGroupAttributeType.Granularity;
                measureGroupAttribute.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE Units Tallied", "Item No_"));
                measureGroupAttribute.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE Units Tallied", "PfsHorizontal Component"));
            }
            measureGroupDimension = new RegularMeasureGroupDimension(cubeDimension.ID);
            cube.MeasureGroups.Find("ILE Units Tallied Sales Price").Dimensions.Add(measureGroupDimension);
            measureGroupAttribute = measureGroupDimension.Attributes.Add(cubeDimension.Dimension.Attributes["Maat"].ID);
            measureGroupAttribute.Type = MeasureGroupAttributeType.Granularity;
            measureGroupAttribute.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE Units Tallied Sales Price", "Item No_"));
            measureGroupAttribute.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE Units Tallied Sales Price", "PfsHorizontal Component"));
            measureGroupDimension = new RegularMeasureGroupDimension(cubeDimension.ID);
            cube.MeasureGroups.Find("ILE Current Supplies").Dimensions.Add(measureGroupDimension);
            measureGroupAttribute = measureGroupDimension.Attributes.Add(cubeDimension.Dimension.Attributes["Maat"].ID);
            measureGroupAttribute.Type = MeasureGroupAttributeType.Granularity;
            measureGroupAttribute.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE Current Supplies", "Item No_"));
            measureGroupAttribute.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE Current Supplies", "PfsHorizontal Component"));
            measureGroupDimension = new RegularMeasureGroupDimension(cubeDimension.ID);
            // The group name differs from its table: "Nav Purchase Line" binds to "dbo_fact
            // Purchase".
            cube.MeasureGroups.Find("Nav Purchase Line").Dimensions.Add(measureGroupDimension);
            measureGroupAttribute = measureGroupDimension.Attributes.Add(cubeDimension.Dimension.Attributes["Maat"].ID);
            measureGroupAttribute.Type = MeasureGroupAttributeType.Granularity;
            measureGroupAttribute.KeyColumns.Add(CreateDataItem(view, "dbo_fact Purchase", "Item No_"));
            measureGroupAttribute.KeyColumns.Add(CreateDataItem(view, "dbo_fact Purchase", "PfsHorizontal Component"));
            measureGroupDimension = new RegularMeasureGroupDimension(cubeDimension.ID);
            cube.MeasureGroups.Find("Vw Purchase Ile 2").Dimensions.Add(measureGroupDimension);
            measureGroupAttribute = measureGroupDimension.Attributes.Add(cubeDimension.Dimension.Attributes["Maat"].ID);
            measureGroupAttribute.Type = MeasureGroupAttributeType.Granularity;
            measureGroupAttribute.KeyColumns.Add(CreateDataItem(view, "dbo_fact Purchase ile", "Item No_"));
            measureGroupAttribute.KeyColumns.Add(CreateDataItem(view, "dbo_fact Purchase ile", "PfsHorizontal Component"));
            measureGroupDimension = new RegularMeasureGroupDimension(cubeDimension.ID);
            // This fact table uses other column names for the same two-part key: "No_" for the
            // item and "Horizontal Component Code" for the component.
            cube.MeasureGroups.Find("Vw Trans Line Hour").Dimensions.Add(measureGroupDimension);
            measureGroupAttribute = measureGroupDimension.Attributes.Add(cubeDimension.Dimension.Attributes["Maat"].ID);
            measureGroupAttribute.Type = MeasureGroupAttributeType.Granularity;
            measureGroupAttribute.KeyColumns.Add(CreateDataItem(view, "dbo_fact trans line hour", "No_"));
            measureGroupAttribute.KeyColumns.Add(CreateDataItem(view, "dbo_fact trans line hour", "Horizontal Component Code"));
            measureGroupDimension = new RegularMeasureGroupDimension(cubeDimension.ID);
            // Last binding; it uses the same pattern and key order as the groups above.
            cube.MeasureGroups.Find("Fact QTR").Dimensions.Add(measureGroupDimension);
            measureGroupAttribute = measureGroupDimension.Attributes.Add(cubeDimension.Dimension.Attributes["Maat"].ID);
            measureGroupAttribute.Type = MeasureGroupAttributeType.Granularity;
            measureGroupAttribute.KeyColumns.Add(CreateDataItem(view, "dbo_fact QTR", "Item No_"));
            measureGroupAttribute.KeyColumns.Add(CreateDataItem(view, "dbo_fact QTR", "PfsHorizontal Component"));
        }
    }
}
