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
                CubeDimension d = c.Dimensions.Find("Merchandise Maat");
                if (d != null)
                    c.Dimensions.Remove(d);
            }
            // create dimension
            Dimension h = db.Dimensions.Find("Merchandise Maat");
            if (h != null)
            {
                h.Hierarchies.Clear();
                h.Attributes.Clear();
            }
            else
            {
                h = db.Dimensions.Add("Merchandise Maat");
                h.Name = GetMapping("Merchandise Maat");
                h.Type = DimensionType.Regular;
                h.UnknownMember = UnknownMemberBehavior.Visible;
                h.UnknownMemberName = GetMapping("(Overige)");
                h.Source = new DataSourceViewBinding("Logistics");
                h.StorageMode = DimensionStorageMode.Molap;
                h.ErrorConfiguration = new ErrorConfiguration();
                h.ErrorConfiguration.KeyErrorLimitAction = KeyErrorLimitAction.StopLogging;
                h.ErrorConfiguration.KeyNotFound = ErrorOption.IgnoreError;
            }
            // attributes
            DimensionAttribute d2 = h.Attributes.Add("Key Merchandise Maat");
            d2.Usage = AttributeUsage.Key;
            d2.Name = GetMapping("Key Merchandise Maat");
            d2.OrderBy = OrderBy.Name;
            d2.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Item No_"));
            d2.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Horizontal Component"));
            d2.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Horizontal Component");
            d2.AttributeHierarchyVisible = false;

            // attributes
            // maat sort
            DimensionAttribute d3 = h.Attributes.Add("Maat Sort");
            d3.Name = GetMapping("Maat Sort");
            d3.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Horizontal Component Sort"));
            d3.AttributeHierarchyVisible = false;
            
            // maat
            DimensionAttribute d21 = h.Attributes.Add("Brand Maat Sort");
            d21.Name = GetMapping("Brand Maat Sort");
            d21.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Horizontal Component Sort"));
            d21.AttributeHierarchyVisible = false;

            DimensionAttribute d4 = h.Attributes.Add("Maat");
            d4.Name = GetMapping("Maat");
            d4.OrderBy = OrderBy.AttributeKey;
            d4.OrderByAttributeID = "Maat Sort";
            d4.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Item No_"));
            d4.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Horizontal Component"));
            d4.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Horizontal Component");
            d4.AttributeHierarchyVisible = false;

            AttributeRelationship ar4 = new AttributeRelationship("Artikel");
            d4.AttributeRelationships.Add(ar4);
            ar4 = new AttributeRelationship("Maat Sort");
            d4.AttributeRelationships.Add(ar4);

            DimensionAttribute d22 = h.Attributes.Add("Brand Maat");
            d22.Name = GetMapping("Brand Maat");
            d22.OrderBy = OrderBy.AttributeKey;
            d22.OrderByAttributeID = "Brand Maat Sort";
            d22.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Brand Description Sort"));
            d22.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Item No_"));
            d22.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Horizontal Component"));
            d22.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Horizontal Component");
            d22.AttributeHierarchyVisible = false;

            AttributeRelationship ar22 = new AttributeRelationship("Brand Artikel");
            d22.AttributeRelationships.Add(ar22);
            ar22 = new AttributeRelationship("Brand Maat Sort");
            d22.AttributeRelationships.Add(ar22);
            // article

            DimensionAttribute d5 = h.Attributes.Add("Artikel");
            d5.Name = GetMapping("Artikel");
            d5.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Item No_"));
            d5.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Item Description");
            d5.AttributeHierarchyVisible = false;

            DimensionAttribute d23 = h.Attributes.Add("Brand Artikel");
            d23.Name = GetMapping("Brand Artikel");
            d23.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Brand Description Sort"));
            d23.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Item No_"));
            d23.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Item Description");
            d23.AttributeHierarchyVisible = false;

            // brand
            DimensionAttribute d6 = h.Attributes.Add("Brand");
            d6.Name = GetMapping("Brand");
            d6.OrderBy = OrderBy.Key;
            d6.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Brand Description Sort"));
            d6.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Brand Description");
            d6.AttributeHierarchyVisible = false;

            string s = "";
            for (int i = 0; i < MerchandiseLevels.Count; i++)
            {
                MerchandiseLevel level = MerchandiseLevels[i];
                DimensionAttribute da = h.Attributes.Add(level.description);
                da.Name = level.description;

                for (int j = 0; j <= i; j++)
                {
                    MerchandiseLevel level2 = MerchandiseLevels[j];
                    da.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", level2.description));
                }
                if (i + 1 == MerchandiseLevels.Count)
                {
                    da.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", level.description.ToString().Replace(" ", "_") + "_des");
                    da.OrderBy = OrderBy.Key;
                }
                else
                    da.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", level.description);

                if (i > 0)
                {
                    AttributeRelationship ar = new AttributeRelationship(s);
                    da.AttributeRelationships.Add(ar);
                }

                string id = GetMapping("Brand") + " " + level.description;
                da = h.Attributes.Add(id, "Brand " + level.description);
                da.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Brand Description Sort"));
                for (int j = 0; j <= i; j++)
                {
                    MerchandiseLevel level2 = MerchandiseLevels[j];
                    da.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", level2.description));
                }
                if (i + 1 == MerchandiseLevels.Count)
                {
                    da.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", level.description.ToString().Replace(" ", "_") + "_des");
                    da.OrderBy = OrderBy.Key;
                }
                else
                    da.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", level.description);

                if (i > 0)
                {
                    AttributeRelationship ar = new AttributeRelationship("Brand " + s);
                    da.AttributeRelationships.Add(ar);
                }
                if (i == 0)
                {
                    AttributeRelationship ar = new AttributeRelationship("Brand");
                    da.AttributeRelationships.Add(ar);
                }
                s = MerchandiseLevels[i].description;
            }
            AttributeRelationship ar2 = new AttributeRelationship(s);
            d5.AttributeRelationships.Add(ar2);
            ar2 = new AttributeRelationship("Brand "+s);
            d23.AttributeRelationships.Add(ar2);

            ar2 = new AttributeRelationship("Brand Maat");
            d2.AttributeRelationships.Add(ar2);
            
            ar2 = new AttributeRelationship("Maat");
            d2.AttributeRelationships.Add(ar2);

            // hierarchy
            Hierarchy d3h = h.Hierarchies.Add(GetMapping("Merchandise Structure Maat"), "Merchandise Structure Maat");
            foreach (MerchandiseLevel level in MerchandiseLevels)
            {
                Level d3l = d3h.Levels.Add(level.description);
                d3l.SourceAttributeID = level.description;
            }
            Level d3la = d3h.Levels.Add(GetMapping("Artikel"), "Artikel");
            d3la.SourceAttributeID = "Artikel";
            Level d3lm = d3h.Levels.Add(GetMapping("Maat"), "Maat");
            d3lm.SourceAttributeID = "Maat";


            // brand merchandise hierarchy
            d3h = h.Hierarchies.Add(GetMapping("Brand Merchandise Structure Maat"), "Brand Merchandise Structure Maat");
            Level d3placeholderBrand = d3h.Levels.Add(GetMapping("Brand"), "Brand");
            d3placeholderBrand.SourceAttributeID = "Brand";
            foreach (MerchandiseLevel level in MerchandiseLevels)
            {
                Level d3l = d3h.Levels.Add(level.description);
                d3l.SourceAttributeID = "Brand " + level.description;
            }
            
            Level d3placeholder = d3h.Levels.Add(GetMapping("Artikel"), "Artikel");
            d3placeholder.SourceAttributeID = "Brand Artikel";
            Level d3placeholdert = d3h.Levels.Add(GetMapping("Maat"), "Maat");
            d3placeholdert.SourceAttributeID = "Brand Maat";
            // cube
            {
                int i2 = c.Dimensions.IndexOf("Brand Model");
                {
                    CubeDimension d4c = c.Dimensions.Add("Merchandise Maat");
                    c.Dimensions.Move(d4c, i2 + 1);
                    {
                        RegularMeasureGroupDimension d5s = new RegularMeasureGroupDimension(d4c.ID);
                        c.MeasureGroups.Find("ILE").Dimensions.Add(d5s);
                        MeasureGroupAttribute d6a = d5s.Attributes.Add(d4c.Dimension.Attributes["Key Merchandise Maat"].ID);
                        d6a.Type = MeasureGroupAttributeType.Granularity;
                        d6a.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE", "Item No_"));
                        d6a.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE", "PfsHorizontal Component"));
                        
                        d5s = new RegularMeasureGroupDimension(d4c.ID);
                        c.MeasureGroups.Find("VE").Dimensions.Add(d5s);
                        d6a = d5s.Attributes.Add(d4c.Dimension.Attributes["Key Merchandise Maat"].ID);
                        d6a.Type = MeasureGroupAttributeType.Granularity;
                        d6a.KeyColumns.Add(CreateDataItem(view, "dbo_fact VE", "Item No_"));
                        d6a.KeyColumns.Add(CreateDataItem(view, "dbo_fact VE", "PfsHorizontal Component"));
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
                        if(c.MeasureGroups.ContainsName("ILE Right"))
                        {
                        d5s = new RegularMeasureGroupDimension(d4c.ID);
                        c.MeasureGroups.Find("ILE Right").Dimensions.Add(d5s);
                        d6a = d5s.Attributes.Add(d4c.Dimension.Attributes["Key Merchandise Maat"].ID);
                        d6a.Type = MeasureGroupAttributeType.Granularity;
                        d6a.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE", "Item No_"));
                        d6a.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE", "PfsHorizontal Component"));
                        }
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
