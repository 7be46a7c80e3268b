/*
 * Rebuilds the "Merchandise Maat" dimension of an Analysis Services database through AMO and
 * attaches it to the "Logistics" cube. UpdateMerchandiseMaat first detaches the dimension from the
 * cube. It then either empties the existing database dimension or creates it with its unknown
 * member, source binding and error settings. Next it adds fixed item, size and brand attributes
 * plus one plain and one brand attribute per entry of MerchandiseLevels, all read from "dbo_dim
 * Item Attributes". Relationships chain these attributes, and two hierarchies walk them from top
 * to bottom. Finally it re-adds the dimension to the cube right after "Brand Model" and binds its
 * key attribute to each listed measure group through two fact columns.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Windows.Forms;
using Microsoft.AnalysisServices;

namespace jaldatec
{
    static partial class Program
    {
        // merchandise
        private static void UpdateMerchandiseMaat()
        {
            // cube
            Cube c = db.Cubes.Find("Logistics");
            // remove dimension
            if (c != null)
            {
                // Dropping the cube dimension first lets the same name be added again at the end
                // of the method without a duplicate.
                CubeDimension existingCubeDimension = c.Dimensions.Find("Merchandise Maat");
                if (existingCubeDimension != null)
                    c.Dimensions.Remove(existingCubeDimension);
            }
            // create dimension
            Dimension dimension = db.Dimensions.Find("Merchandise Maat");
            if (dimension != null)
            {
                // An existing dimension keeps the name, source and error settings it already has;
                // only its hierarchies and attributes are emptied, so the code below can re-add
                // them with the same IDs. Hierarchy levels point at attributes by ID, so both are
                // rebuilt together.
                dimension.Hierarchies.Clear();
                dimension.Attributes.Clear();
            }
            else
            {
                // Later references such as "Maat Sort" and "Artikel" are by ID, while the display
                // Name is replaced by the mapped text.
                dimension = db.Dimensions.Add("Merchandise Maat");
                dimension.Name = GetMapping("Merchandise Maat");
                dimension.Type = DimensionType.Regular;
                dimension.UnknownMember = UnknownMemberBehavior.Visible;
                dimension.UnknownMemberName = GetMapping("(Overige)");
                dimension.Source = new DataSourceViewBinding("Logistics");
                dimension.StorageMode = DimensionStorageMode.Molap;
                dimension.ErrorConfiguration = new ErrorConfiguration();
                // With KeyNotFound ignored, a fact row whose item and size pair has no member does
                // not stop processing. Once the key error limit is reached, logging stops while
                // processing goes on.
                dimension.ErrorConfiguration.KeyErrorLimitAction = KeyErrorLimitAction.StopLogging;
                dimension.ErrorConfiguration.KeyNotFound = ErrorOption.IgnoreError;
            }
            // attributes
            DimensionAttribute keyAttribute = dimension.Attributes.Add("Key Merchandise Maat");
            keyAttribute.Usage = AttributeUsage.Key;
            keyAttribute.Name = GetMapping("Key Merchandise Maat");
            keyAttribute.OrderBy = OrderBy.Name;
            keyAttribute.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Item No_"));
            keyAttribute.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Horizontal Component"));
            keyAttribute.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Horizontal Component");
            keyAttribute.AttributeHierarchyVisible = false;

            // attributes
            // maat sort
            DimensionAttribute sizeSortAttribute = dimension.Attributes.Add("Maat Sort");
            sizeSortAttribute.Name = GetMapping("Maat Sort");
            sizeSortAttribute.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Horizontal Component Sort"));
            sizeSortAttribute.AttributeHierarchyVisible = false;
            
            // maat
            DimensionAttribute brandSizeSortAttribute = dimension.Attributes.Add("Brand Maat Sort");
            brandSizeSortAttribute.Name = GetMapping("Brand Maat Sort");
            brandSizeSortAttribute.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Horizontal Component Sort"));
            brandSizeSortAttribute.AttributeHierarchyVisible = false;

            // Maat has the same key and name as the key attribute but is visible as a hierarchy
            // level. OrderBy.AttributeKey sorts members by the key of "Maat Sort", which works
            // only because that attribute is related to Maat just below.
            DimensionAttribute sizeAttribute = dimension.Attributes.Add("Maat");
            sizeAttribute.Name = GetMapping("Maat");
            sizeAttribute.OrderBy = OrderBy.AttributeKey;
            sizeAttribute.OrderByAttributeID = "Maat Sort";
            sizeAttribute.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Item No_"));
            sizeAttribute.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Horizontal Component"));
            sizeAttribute.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Horizontal Component");
            sizeAttribute.AttributeHierarchyVisible = false;

            // Relationships name attributes by ID, so "Artikel" can be referenced here even though
            // it is added further down.
            AttributeRelationship ar4 = new AttributeRelationship("Artikel");
            sizeAttribute.AttributeRelationships.Add(ar4);
            ar4 = new AttributeRelationship("Maat Sort");
            sizeAttribute.AttributeRelationships.Add(ar4);

            DimensionAttribute brandSizeAttribute = dimension.Attributes.Add("Brand Maat");
            brandSizeAttribute.Name = GetMapping("Brand Maat");
            brandSizeAttribute.OrderBy = OrderBy.AttributeKey;
            brandSizeAttribute.OrderByAttributeID = "Brand Maat Sort";
            // Putting Brand Description Sort in front of the item and size columns makes each
            // brand path its own set of members, so the same item and size can sit under its brand
            // in the brand hierarchy.
            brandSizeAttribute.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Brand Description Sort"));
            brandSizeAttribute.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Item No_"));
            brandSizeAttribute.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Horizontal Component"));
            brandSizeAttribute.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Horizontal Component");
            brandSizeAttribute.AttributeHierarchyVisible = false;

            // Brand Maat points up to Brand Artikel and to its own sort attribute, mirroring what
            // Maat does with Artikel and Maat Sort.
            AttributeRelationship ar22 = new AttributeRelationship("Brand Artikel");
            brandSizeAttribute.AttributeRelationships.Add(ar22);
            ar22 = new AttributeRelationship("Brand Maat Sort");
            brandSizeAttribute.AttributeRelationships.Add(ar22);
            // article

            DimensionAttribute articleAttribute = dimension.Attributes.Add("Artikel");
            articleAttribute.Name = GetMapping("Artikel");
            articleAttribute.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Item No_"));
            articleAttribute.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Item Description");
            articleAttribute.AttributeHierarchyVisible = false;

            // Brand Artikel is the brand version of Artikel, with the brand sort value first in
            // its key.
            DimensionAttribute brandArticleAttribute = dimension.Attributes.Add("Brand Artikel");
            brandArticleAttribute.Name = GetMapping("Brand Artikel");
            brandArticleAttribute.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Brand Description Sort"));
            brandArticleAttribute.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Item No_"));
            brandArticleAttribute.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Item Description");
            brandArticleAttribute.AttributeHierarchyVisible = false;

            // brand
            DimensionAttribute brandAttribute = dimension.Attributes.Add("Brand");
            brandAttribute.Name = GetMapping("Brand");
            // Ordering by key sorts brands on Brand Description Sort while showing Brand
            // Description.
            brandAttribute.OrderBy = OrderBy.Key;
            brandAttribute.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Brand Description Sort"));
            brandAttribute.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Brand Description");
            brandAttribute.AttributeHierarchyVisible = false;

            // Holds the description of the level handled in the previous pass. After the loop it
            // names the lowest level, which Artikel and Brand Artikel then point to.
            string relationshipFrom = "";
            // Each entry of MerchandiseLevels yields a plain attribute, with ID and name both set
            // to its description, and a brand twin. For levels A, B, C: B is keyed on (A, B) and
            // relates to A, while C is keyed on (A, B, C) and relates to B.
            for (int i = 0; i < MerchandiseLevels.Count; i++)
            {
                MerchandiseLevel level = MerchandiseLevels[i];
                DimensionAttribute attribute = dimension.Attributes.Add(level.description);
                attribute.Name = level.description;

                // Each key is built from every level up to this one, so a code that repeats under
                // different parents still gives distinct members.
                for (int j = 0; j <= i; j++)
                {
                    MerchandiseLevel level2 = MerchandiseLevels[j];
                    attribute.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", level2.description));
                }
                // Only the lowest level takes its name from a separate description column, with
                // spaces turned into underscores (for example "Sub Group" reads "Sub_Group_des"),
                // and is sorted by key. Higher levels show their code column as the name.
                if (i + 1 == MerchandiseLevels.Count)
                {
                    attribute.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", level.description.Replace(" ", "_") + "_des");
                    attribute.OrderBy = OrderBy.Key;
                }
                else
                    attribute.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", level.description);

                if (i > 0)
                {
                    AttributeRelationship ar = new AttributeRelationship(relationshipFrom);
                    attribute.AttributeRelationships.Add(ar);
                }

                // The twin's display name is the mapped "Brand" text plus the description, while
                // its ID is always "Brand " plus the description. The relationships and hierarchy
                // levels below refer to it by that ID.
                string label = GetMapping("Brand") + " " + level.description;
                attribute = dimension.Attributes.Add(label, "Brand " + level.description);
                // The twin key is the brand sort value followed by the same cumulative level
                // columns, so a level value under two brands gives two members.
                attribute.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Brand Description Sort"));
                for (int j = 0; j <= i; j++)
                {
                    MerchandiseLevel level2 = MerchandiseLevels[j];
                    attribute.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", level2.description));
                }
                if (i + 1 == MerchandiseLevels.Count)
                {
                    attribute.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", level.description.Replace(" ", "_") + "_des");
                    attribute.OrderBy = OrderBy.Key;
                }
                else
                    attribute.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", level.description);

                // Brand twins below the top level point to the twin of the previous level.
                if (i > 0)
                {
                    AttributeRelationship ar = new AttributeRelationship("Brand " + relationshipFrom);
                    attribute.AttributeRelationships.Add(ar);
                }
                // The top twin points to Brand instead, which puts Brand above every merchandise
                // level in the brand chain.
                if (i == 0)
                {
                    AttributeRelationship ar = new AttributeRelationship("Brand");
                    attribute.AttributeRelationships.Add(ar);
                }
                // Set only after both attributes of this pass have used the previous value.
                relationshipFrom = MerchandiseLevels[i].description;
            }
            // Closes the chains: Artikel sits under the lowest plain level and Brand Artikel under
            // the lowest brand twin.
            AttributeRelationship ar2 = new AttributeRelationship(relationshipFrom);
            articleAttribute.AttributeRelationships.Add(ar2);
            ar2 = new AttributeRelationship("Brand "+relationshipFrom);
            brandArticleAttribute.AttributeRelationships.Add(ar2);

            // Linking the key attribute to both Brand Maat and Maat makes every attribute
            // reachable from the key. One path runs Key, Maat, Artikel, the levels; the other runs
            // Key, Brand Maat, Brand Artikel, the brand twins, Brand.
            ar2 = new AttributeRelationship("Brand Maat");
            keyAttribute.AttributeRelationships.Add(ar2);
            
            ar2 = new AttributeRelationship("Maat");
            keyAttribute.AttributeRelationships.Add(ar2);

            // hierarchy
            Hierarchy hierarchy = dimension.Hierarchies.Add(GetMapping("Merchandise Structure Maat"), "Merchandise Structure Maat");
            foreach (MerchandiseLevel level in MerchandiseLevels)
            {
                Level hierarchyLevel = hierarchy.Levels.Add(level.description);
                hierarchyLevel.SourceAttributeID = level.description;
            }
            Level articleLevel = hierarchy.Levels.Add(GetMapping("Artikel"), "Artikel");
            articleLevel.SourceAttributeID = "Artikel";
            Level sizeLevel = hierarchy.Levels.Add(GetMapping("Maat"), "Maat");
            sizeLevel.SourceAttributeID = "Maat";


            // brand merchandise hierarchy
            hierarchy = dimension.Hierarchies.Add(GetMapping("Brand Merchandise Structure Maat"), "Brand Merchandise Structure Maat");
            Level brandLevel = hierarchy.Levels.Add(GetMapping("Brand"), "Brand");
            brandLevel.SourceAttributeID = "Brand";
            foreach (MerchandiseLevel level in MerchandiseLevels)
            {
                Level hierarchyLevel = hierarchy.Levels.Add(level.description);
                hierarchyLevel.SourceAttributeID = "Brand " + level.description;
            }
            
            Level brandArticleLevel = hierarchy.Levels.Add(GetMapping("Artikel"), "Artikel");
            brandArticleLevel.SourceAttributeID = "Brand Artikel";
            Level brandSizeLevel = hierarchy.Levels.Add(GetMapping("Maat"), "Maat");
            brandSizeLevel.SourceAttributeID = "Brand Maat";
            // cube
            {
                // This is the position of "Brand Model" among the cube dimensions; the new one is
                // moved right after it, for example to index 5 when "Brand Model" is at 4.
                int i2 = c.Dimensions.IndexOf("Brand Model");
                {
                    // The cube dimension refers to the database dimension "Merchandise Maat" built
                    // above, and its ID is what each measure-group binding uses.
                    CubeDimension d4c = c.Dimensions.Add("Merchandise Maat");
                    c.Dimensions.Move(d4c, i2 + 1);
                    {
                        // Each binding uses the key attribute as granularity. Its two fact columns
                        // must match the key's columns in count and order: the item number first,
                        // then the size.
                        RegularMeasureGroupDimension d5s = new RegularMeasureGroupDimension(d4c.ID);
                        c.MeasureGroups.Find("ILE").Dimensions.Add(d5s);
                        MeasureGroupAttribute d6a = d5s.Attributes.Add(d4c.Dimension.Attributes["Key Merchandise Maat"].ID);
                        d6a.Type = MeasureGroupAttributeType.Granularity;
                        // Fact columns come from view, while the dimension columns above come from
                        // db.DataSourceViews[0].
                        d6a.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE", "Item No_"));
                        d6a.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE", "PfsHorizontal Component"));
                        
                        d5s = new RegularMeasureGroupDimension(d4c.ID);
                        c.MeasureGroups.Find("VE").Dimensions.Add(d5s);
                        d6a = d5s.Attributes.Add(d4c.Dimension.Attributes["Key Merchandise Maat"].ID);
                        d6a.Type = MeasureGroupAttributeType.Granularity;
                        d6a.KeyColumns.Add(CreateDataItem(view, "dbo_fact VE", "Item No_"));
                        d6a.KeyColumns.Add(CreateDataItem(view, "dbo_fact VE", "PfsHorizontal Component"));
                        // "VE Right" is bound only when the cube has it, whereas "VE" is looked up
                        // without a check.
                        if (c.MeasureGroups.ContainsName("VE Right"))
                        {
                            d5s = new RegularMeasureGroupDimension(d4c.ID);
                            c.MeasureGroups.Find("VE Right").Dimensions.Add(d5s);
                            d6a = d5s.Attributes.Add(d4c.Dimension.Attributes["Key Merchandise Maat"].ID);
                            d6a.Type = MeasureGroupAttributeType.Granularity;
                            d6a.KeyColumns.Add(CreateDataItem(view, "dbo_fact VE", "Item No_"));
                            d6a.KeyColumns.Add(CreateDataItem(view, "dbo_fact VE", "PfsHorizontal Component"));
                        }
                        
                        d5s = new RegularMeasureGroupDimension(d4c.ID);
                        c.MeasureGroups.Find("ILE Sales Price").Dimensions.Add(d5s);
                        d6a = d5s.Attributes.Add(d4c.Dimension.Attributes["Key Merchandise Maat"].ID);
                        d6a.Type = MeasureGroupAttributeType.Granularity;
                        d6a.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE Sales Price", "Item No_"));
                        d6a.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE Sales Price", "PfsHorizontal Component"));
                        // "ILE Right" is bound through the "dbo_fact ILE" table, and only when
                        // that measure group exists.
                        if(c.MeasureGroups.ContainsName("ILE Right"))
                        {
                        d5s = new RegularMeasureGroupDimension(d4c.ID);
                        c.MeasureGroups.Find("ILE Right").Dimensions.Add(d5s);
                        d6a = d5s.Attributes.Add(d4c.Dimension.Attributes["Key Merchandise Maat"].ID);
                        d6a.Type = MeasureGroupAttributeType.Granularity;
                        d6a.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE", "Item No_"));
                        d6a.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE", "PfsHorizontal Component"));
                        }
                        // This optional group reads the same fact table as "ILE Sales Price".
                        if(c.MeasureGroups.ContainsName("ILE Sales Price Right"))
                        {
                            d5s = new RegularMeasureGroupDimension(d4c.ID);
                            c.MeasureGroups.Find("ILE Sales Price Right").Dimensions.Add(d5s);
                            d6a = d5s.Attributes.Add(d4c.Dimension.Attributes["Key Merchandise Maat"].ID);
                            d6a.Type = MeasureGroupAttributeType.Granularity;
                            d6a.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE Sales Price", "Item No_"));
                            d6a.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE Sales Price", "PfsHorizontal Component"));
                        }
                        d5s = new RegularMeasureGroupDimension(d4c.ID);
                        c.MeasureGroups.Find("ILEPP").Dimensions.Add(d5s);
                        d6a = d5s.Attributes.Add(d4c.Dimension.Attributes["Key Merchandise Maat"].ID);
                        d6a.Type = MeasureGroupAttributeType.Granularity;
                        d6a.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILEPP", "Item No_"));
                        d6a.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILEPP", "PfsHorizontal Component"));

                        // "ILE Units Tallied" is optional, while the sales-price variant that
                        // follows is looked up without a check.
                        if (c.MeasureGroups.ContainsName("ILE Units Tallied"))
                        {
                        d5s = new RegularMeasureGroupDimension(d4c.ID);
                        c.MeasureGroups.Find("ILE Units Tallied").Dimensions.Add(d5s);
                        d6a = d5s.Attributes.Add(d4c.Dimension.Attributes["Key Merchandise Maat"].ID);
                        d6a.Type = MeasureGroupAttributeType.Granularity;
                        d6a.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE Units Tallied", "Item No_"));
                        d6a.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE Units Tallied", "PfsHorizontal Component"));
                        }
                        d5s = new RegularMeasureGroupDimension(d4c.ID);
                        c.MeasureGroups.Find("ILE Units Tallied Sales Price").Dimensions.Add(d5s);
                        d6a = d5s.Attributes.Add(d4c.Dimension.Attributes["Key Merchandise Maat"].ID);
                        d6a.Type = MeasureGroupAttributeType.Granularity;
                        d6a.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE Units Tallied Sales Price", "Item No_"));
                        d6a.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE Units Tallied Sales Price", "PfsHorizontal Component"));
                        d5s = new RegularMeasureGroupDimension(d4c.ID);
                        c.MeasureGroups.Find("ILE Current Supplies").Dimensions.Add(d5s);
                        d6a = d5s.Attributes.Add(d4c.Dimension.Attributes["Key Merchandise Maat"].ID);
                        d6a.Type = MeasureGroupAttributeType.Granularity;
                        d6a.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE Current Supplies", "Item No_"));
                        d6a.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE Current Supplies", "PfsHorizontal Component"));
                        d5s = new RegularMeasureGroupDimension(d4c.ID);
                        c.MeasureGroups.Find("Nav Purchase Line").Dimensions.Add(d5s);
                        d6a = d5s.Attributes.Add(d4c.Dimension.Attributes["Key Merchandise Maat"].ID);
                        d6a.Type = MeasureGroupAttributeType.Granularity;
                        d6a.KeyColumns.Add(CreateDataItem(view, "dbo_fact Purchase", "Item No_"));
                        d6a.KeyColumns.Add(CreateDataItem(view, "dbo_fact Purchase", "PfsHorizontal Component"));

                        // This measure group reads "dbo_fact Purchase ile", not the "dbo_fact
                        // Purchase" table used just above.
                        d5s = new RegularMeasureGroupDimension(d4c.ID);
                        c.MeasureGroups.Find("Vw Purchase Ile 2").Dimensions.Add(d5s);
                        d6a = d5s.Attributes.Add(d4c.Dimension.Attributes["Key Merchandise Maat"].ID);
                        d6a.Type = MeasureGroupAttributeType.Granularity;
                        d6a.KeyColumns.Add(CreateDataItem(view, "dbo_fact Purchase ile", "Item No_"));
                        d6a.KeyColumns.Add(CreateDataItem(view, "dbo_fact Purchase ile", "PfsHorizontal Component"));
                        d5s = new RegularMeasureGroupDimension(d4c.ID);
                        c.MeasureGroups.Find("Vw Trans Line Hour").Dimensions.Add(d5s);
                        d6a = d5s.Attributes.Add(d4c.Dimension.Attributes["Key Merchandise Maat"].ID);
                        d6a.Type = MeasureGroupAttributeType.Granularity;
                        // Here the item and size come from columns named differently, "No_" and
                        // "Horizontal Component Code", but still in key order.
                        d6a.KeyColumns.Add(CreateDataItem(view, "dbo_fact trans line hour", "No_"));
                        d6a.KeyColumns.Add(CreateDataItem(view, "dbo_fact trans line hour", "Horizontal Component Code"));
                        d5s = new RegularMeasureGroupDimension(d4c.ID);
                        c.MeasureGroups.Find("Fact QTR").Dimensions.Add(d5s);
                        d6a = d5s.Attributes.Add(d4c.Dimension.Attributes["Key Merchandise Maat"].ID);
                        d6a.Type = MeasureGroupAttributeType.Granularity;
                        d6a.KeyColumns.Add(CreateDataItem(view, "dbo_fact QTR", "Item No_"));
                        d6a.KeyColumns.Add(CreateDataItem(view, "dbo_fact QTR", "PfsHorizontal Component"));
                    }
                }
            }
        }


    }
}
