/*
 * Rebuilds the "Merchandise Variant" dimension of an Analysis Services database through AMO and
 * wires it into the "Logistics" cube. UpdateMerchandiseVariant first detaches the dimension from
 * the cube, then either empties the existing database dimension or creates and configures a new
 * one. It adds attributes bound to columns of "dbo_dim Item Attributes", the relationships between
 * them, and three hierarchies. Part of the attribute set is generated from the shared
 * MerchandiseLevels list, so the number of levels shapes keys, relationships and hierarchy depth.
 * Finally it places the cube dimension after "Brand Model", binds its three-part key in a series
 * of measure groups, and exposes one hierarchy in the "Logistics" perspective.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using Microsoft.AnalysisServices.AdomdClient;
using Microsoft.AnalysisServices;

using System.Data.SqlClient;

namespace jaldatec
{
    static partial class Program
    {
        #region Merchandise Variant

        /// <summary>
        /// Builds everything in memory on the shared db and view objects and calls no Update
        /// itself, so the changes stay local until other code sends them. Attributes are added with
        /// a literal ID and then given a display Name from GetMapping. Every later reference uses
        /// that literal ID: relationships, OrderByAttributeID, SourceAttributeID and measure group
        /// bindings. Changing one of these ID strings therefore means changing every reference to
        /// it in this method.
        /// </summary>
        private static void UpdateMerchandiseVariant()
        {
            // clear dimensions/measuregroups to start fresh - merchandise variant 
            Cube cube = db.Cubes.Find("Logistics");
            CubeDimension existingCubeDimension;
            if (cube != null)
            {
                existingCubeDimension = cube.Dimensions.Find("Merchandise Variant");
                if (existingCubeDimension != null)
                {
                    cube.Dimensions.Remove(existingCubeDimension);
                }
            }

            var dim = db.Dimensions.Find("Merchandise Variant");
            if (dim != null)
            {
                // An existing dimension keeps its own type, unknown member settings, source
                // binding and error configuration; only its attributes and hierarchies are
                // rebuilt. Edits to the else branch below therefore reach only newly created
                // dimensions.
                dim.Hierarchies.Clear();
                dim.Attributes.Clear();
            }
            else
            {
                // The single-argument Add gives the new dimension the same name and ID, which is
                // the ID the cube dimension refers to later.
                dim = db.Dimensions.Add("Merchandise Variant");
                dim.Type = DimensionType.Regular;
                dim.UnknownMember = UnknownMemberBehavior.Hidden;
                dim.UnknownMemberName = GetMapping("(Overige)");
                // The binding names a data source view by the ID "Logistics", while every
                // attribute column below is taken from db.DataSourceViews[0].
                dim.Source = new DataSourceViewBinding("Logistics"); 
                dim.StorageMode = DimensionStorageMode.Molap;
                dim.ErrorConfiguration = new ErrorConfiguration();
                // With KeyNotFound set to IgnoreError, fact rows whose key has no matching member
                // do not stop processing; StopLogging only stops logging once the key error limit
                // is reached.
                dim.ErrorConfiguration.KeyErrorLimitAction = KeyErrorLimitAction.StopLogging;
                dim.ErrorConfiguration.KeyNotFound = ErrorOption.IgnoreError;
            }

            // add keyattribute - merchandise variant 
            var keyAttr = dim.Attributes.Add("Key Merchandise Variant");
            keyAttr.Usage = AttributeUsage.Key;
            // Only Name changes here; the ID stays "Key Merchandise Variant", which the measure
            // group bindings look up by that literal.
            keyAttr.Name = GetMapping("Key Merchandise Variant");
            keyAttr.OrderBy = OrderBy.Name;
            keyAttr.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Item No_"));
            keyAttr.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Vertical Component"));
            keyAttr.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Horizontal Component"));
            // The display name is just the horizontal component, so many members share a name; the
            // three-column key is what keeps them apart.
            keyAttr.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Horizontal Component");
            keyAttr.AttributeHierarchyVisible = false;
            // The relationship targets are attributes added further down and are referenced by ID.
            // With these, values reached through them (Brand Maat, Leverancier, Maat, ML Kleur)
            // are tied to the key attribute.
            var ar1 = new AttributeRelationship("Brand Maat");
            keyAttr.AttributeRelationships.Add(ar1);
            ar1 = new AttributeRelationship("Leverancier");
            keyAttr.AttributeRelationships.Add(ar1);
            ar1 = new AttributeRelationship("Maat");
            keyAttr.AttributeRelationships.Add(ar1);
            ar1 = new AttributeRelationship("ML Kleur");
            keyAttr.AttributeRelationships.Add(ar1);
            // add attribute - maat sort
            var nonKeyAttr = dim.Attributes.Add("Maat Sort");
            nonKeyAttr.Name = GetMapping("Maat Sort");
            nonKeyAttr.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Horizontal Component Sort"));
            nonKeyAttr.AttributeHierarchyVisible = false;
            // add attribute - brand maat sort
            nonKeyAttr = dim.Attributes.Add("Brand Maat Sort");
            nonKeyAttr.Name = GetMapping("Brand Maat Sort");
            nonKeyAttr.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Horizontal Component Sort"));
            nonKeyAttr.AttributeHierarchyVisible = false;
            // add attribute - kleur sort
            nonKeyAttr = dim.Attributes.Add("Kleur Sort");
            nonKeyAttr.Name = GetMapping("Kleur Sort");
            nonKeyAttr.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Vertical Component Sort"));
            nonKeyAttr.AttributeHierarchyVisible = false;
            // add attribute - brand kleur sort
            nonKeyAttr = dim.Attributes.Add("Brand Kleur Sort");
            nonKeyAttr.Name = GetMapping("Brand Kleur Sort");
            nonKeyAttr.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Vertical Component Sort"));
            nonKeyAttr.AttributeHierarchyVisible = false;
            // add attribute - ml kleur sort
            nonKeyAttr = dim.Attributes.Add("ML Kleur Sort");
            nonKeyAttr.Name = GetMapping("ML Kleur Sort");
            nonKeyAttr.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Vertical Component Sort"));
            nonKeyAttr.AttributeHierarchyVisible = false;
            // add attribute - kleur
            nonKeyAttr = dim.Attributes.Add("Kleur");
            nonKeyAttr.Name = GetMapping("Kleur");
            // OrderBy AttributeKey with OrderByAttributeID sorts the members by the key of "Kleur
            // Sort", not by their own name or key.
            nonKeyAttr.OrderBy = OrderBy.AttributeKey;
            nonKeyAttr.OrderByAttributeID = "Kleur Sort";
            nonKeyAttr.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Item No_"));
            nonKeyAttr.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Vertical Component"));
            nonKeyAttr.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Kleur_omschr");
            ar1 = new AttributeRelationship("Kleur Sort");
            nonKeyAttr.AttributeRelationships.Add(ar1);
            // Relating Kleur to Artikel puts each color under its item. This link is part of the
            // chain that the first hierarchy follows from Maat up to the top merchandise level.
            ar1 = new AttributeRelationship("Artikel");
            nonKeyAttr.AttributeRelationships.Add(ar1);
            nonKeyAttr.AttributeHierarchyVisible = false;
            // add attribute - maat
            nonKeyAttr = dim.Attributes.Add("Maat");
            nonKeyAttr.Name = GetMapping("Maat");
            nonKeyAttr.OrderBy = OrderBy.AttributeKey;
            nonKeyAttr.OrderByAttributeID = "Maat Sort";
            nonKeyAttr.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Item No_"));
            nonKeyAttr.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Vertical Component"));
            nonKeyAttr.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Horizontal Component"));
            nonKeyAttr.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Horizontal Component");
            ar1 = new AttributeRelationship("Kleur");
            nonKeyAttr.AttributeRelationships.Add(ar1);
            ar1 = new AttributeRelationship("Maat Sort");
            nonKeyAttr.AttributeRelationships.Add(ar1);
            nonKeyAttr.AttributeHierarchyVisible = false;
            // add attribute - Brand Kleur
            nonKeyAttr = dim.Attributes.Add("Brand Kleur");
            nonKeyAttr.Name = GetMapping("Brand Kleur");
            nonKeyAttr.OrderBy = OrderBy.AttributeKey;
            nonKeyAttr.OrderByAttributeID = "Brand Kleur Sort";
            nonKeyAttr.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Brand Description Sort"));
            nonKeyAttr.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Item No_"));
            nonKeyAttr.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Vertical Component"));
            nonKeyAttr.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Kleur_omschr");
            ar1 = new AttributeRelationship("Brand Kleur Sort");
            nonKeyAttr.AttributeRelationships.Add(ar1);
            // Brand Kleur sits under Brand Artikel, just as Kleur sits under Artikel.
            ar1 = new AttributeRelationship("Brand Artikel");
            nonKeyAttr.AttributeRelationships.Add(ar1);
            nonKeyAttr.AttributeHierarchyVisible = false;
            // add attribute - Brand Maat
            nonKeyAttr = dim.Attributes.Add("Brand Maat");
            nonKeyAttr.Name = GetMapping("Brand Maat");
            nonKeyAttr.OrderBy = OrderBy.AttributeKey;
            nonKeyAttr.OrderByAttributeID = "Brand Maat Sort";
            nonKeyAttr.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Brand Description Sort"));
            nonKeyAttr.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Item No_"));
            nonKeyAttr.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Vertical Component"));
            nonKeyAttr.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Horizontal Component"));
            nonKeyAttr.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Horizontal Component");
            ar1 = new AttributeRelationship("Brand KLeur");
            nonKeyAttr.AttributeRelationships.Add(ar1);
            ar1 = new AttributeRelationship("Brand Maat Sort");
            nonKeyAttr.AttributeRelationships.Add(ar1);
            nonKeyAttr.AttributeHierarchyVisible = false;
            // add attribute - Artikel
            var artikelAttr = dim.Attributes.Add("Artikel");
            artikelAttr.Name = GetMapping("Artikel");
            artikelAttr.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Item No_"));
            artikelAttr.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Item Description");
            artikelAttr.AttributeHierarchyVisible = false;
            // add attribute - Brand Artikel
            var artikelBrandAttr = dim.Attributes.Add("Brand Artikel");
            artikelBrandAttr.Name = GetMapping("Brand Artikel");
            artikelBrandAttr.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Brand Description Sort"));
            artikelBrandAttr.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Item No_"));
            artikelBrandAttr.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Item Description");
            artikelBrandAttr.AttributeHierarchyVisible = false;

            // add attribute - ML Kleur
            nonKeyAttr = dim.Attributes.Add("ML Kleur");
            nonKeyAttr.Name = GetMapping("ML Kleur");
            nonKeyAttr.OrderBy = OrderBy.AttributeKey;
            nonKeyAttr.OrderByAttributeID = "ML Kleur Sort";
            nonKeyAttr.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Vendor Description Sort"));
            nonKeyAttr.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Brand Description Sort"));
            nonKeyAttr.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Item No_"));
            nonKeyAttr.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Vertical Component"));
            nonKeyAttr.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Kleur_omschr");
            ar1 = new AttributeRelationship("ML Kleur Sort");
            nonKeyAttr.AttributeRelationships.Add(ar1);
            ar1 = new AttributeRelationship("ML Artikel");
            nonKeyAttr.AttributeRelationships.Add(ar1);
            nonKeyAttr.AttributeHierarchyVisible = false;

            // add attribute - Brand
            var brandAttr = dim.Attributes.Add("Brand");
            brandAttr.Name = GetMapping("Brand");
            brandAttr.OrderBy = OrderBy.Key;
            brandAttr.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Brand Description Sort"));
            brandAttr.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Brand Description");
            brandAttr.AttributeHierarchyVisible = false;

            // add attribute - Leverancier
            nonKeyAttr = dim.Attributes.Add("Leverancier");
            nonKeyAttr.Name = GetMapping("Leverancier");
            nonKeyAttr.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Vendor Description Sort"));
            nonKeyAttr.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Vendor Description");
            nonKeyAttr.AttributeHierarchyVisible = false;

            // add attribute - Merchandise Levels
            string previousLevel = "";
            // Each level yields two attributes, a plain one and a "Brand " one. With three levels
            // L1, L2, L3: L1 is keyed [L1], L2 [L1, L2] and L3 [L1, L2, L3]. The brand twins get
            // the same keys with Brand Description Sort in front.
            for (int i = 0; i < MerchandiseLevels.Count; i++)
            {
                MerchandiseLevel ml = MerchandiseLevels[i];
                // Unlike the fixed attributes, the ID and name are both the raw description and
                // are not passed through GetMapping.
                nonKeyAttr = dim.Attributes.Add(ml.description);
                nonKeyAttr.Name = ml.description;
                // Including all ancestor columns in the key keeps a child code that repeats under
                // different parents as separate members.
                for (int j = 0; j <= i; j++)
                {
                    MerchandiseLevel ml2 = MerchandiseLevels[j];
                    nonKeyAttr.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", ml2.description));
                }
                // Only the deepest level reads its name from a separate column, named from the
                // description with spaces turned into underscores plus "_des": "Sub Group" becomes
                // "Sub_Group_des". It is also ordered by key. Higher levels display their own
                // description column as the name.
                if ((i + 1) == MerchandiseLevels.Count)
                { // last level ML
                    nonKeyAttr.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", (ml.description.Replace(" ", "_") + "_des"));
                    nonKeyAttr.OrderBy = OrderBy.Key;
                }
                else
                {
                    nonKeyAttr.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", ml.description);
                }
                // attribute relations
                if (i > 0)
                {
                    ar1 = new AttributeRelationship(previousLevel);
                    nonKeyAttr.AttributeRelationships.Add(ar1);
                }

                // The ID is "Brand " plus the raw description, which the brand hierarchy uses as
                // SourceAttributeID. The display name uses the mapped word for Brand instead.
                nonKeyAttr = dim.Attributes.Add("Brand " + ml.description);
                nonKeyAttr.Name = GetMapping("Brand") + " " + ml.description;
                // Brand Description Sort comes first so every brand level is partitioned by brand
                // before the level codes.
                nonKeyAttr.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Brand Description Sort"));
                for (int j = 0; j <= i; j++)
                {
                    MerchandiseLevel ml2 = MerchandiseLevels[j];
                    nonKeyAttr.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", ml2.description));
                }
                if ((i + 1) == MerchandiseLevels.Count)
                { // last level ML
                    nonKeyAttr.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", (ml.description.Replace(" ", "_") + "_des"));
                    nonKeyAttr.OrderBy = OrderBy.Key;
                }
                else
                {
                    nonKeyAttr.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", ml.description);
                    
                }
                // attribute relations
                if (i > 0)
                {
                    ar1 = new AttributeRelationship("Brand " + previousLevel);
                    nonKeyAttr.AttributeRelationships.Add(ar1);
                }
                // Exactly one upward relationship per brand level: the first level hangs under
                // Brand, and each later one hangs under the previous "Brand " level.
                if (i == 0)
                {
                    ar1 = new AttributeRelationship("Brand");
                    nonKeyAttr.AttributeRelationships.Add(ar1);
                }
                // Updated only after both attributes of this level are built, so both use the
                // previous level's description in their relationships.
                previousLevel = MerchandiseLevels[i].description;
            }

            // add attribute - ML Leverancier
            nonKeyAttr = dim.Attributes.Add("ML Leverancier");
            nonKeyAttr.Name = GetMapping("ML Leverancier");
            for (int j = 0; j < MerchandiseLevels.Count; j++)
            {
                MerchandiseLevel ml2 = MerchandiseLevels[j];
                nonKeyAttr.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", ml2.description));
            }

            nonKeyAttr.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Vendor Description Sort"));
            nonKeyAttr.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Vendor Description");
            ar1 = new AttributeRelationship(previousLevel);
            nonKeyAttr.AttributeRelationships.Add(ar1);
            nonKeyAttr.AttributeHierarchyVisible = false;

            // add attribute - ML Merk
            nonKeyAttr = dim.Attributes.Add("ML Merk");
            nonKeyAttr.Name = GetMapping("ML Merk");
            for (int j = 0; j < MerchandiseLevels.Count; j++)
            {
                MerchandiseLevel ml2 = MerchandiseLevels[j];
                nonKeyAttr.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", ml2.description));
            }

            nonKeyAttr.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Vendor Description Sort"));
            nonKeyAttr.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Brand Description Sort"));
            nonKeyAttr.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Brand Description");
            ar1 = new AttributeRelationship("ML Leverancier");
            nonKeyAttr.AttributeRelationships.Add(ar1);
            nonKeyAttr.AttributeHierarchyVisible = false;

            // add attribute - ML Artikel
            nonKeyAttr = dim.Attributes.Add("ML Artikel");
            nonKeyAttr.Name = GetMapping("ML Artikel");
            nonKeyAttr.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Vendor Description Sort"));
            nonKeyAttr.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Brand Description Sort"));
            nonKeyAttr.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Item No_"));
            nonKeyAttr.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Item Description");
            ar1 = new AttributeRelationship("ML Merk");
            nonKeyAttr.AttributeRelationships.Add(ar1);
            nonKeyAttr.AttributeHierarchyVisible = false;


            // add attribute - relations to artikel
            ar1 = new AttributeRelationship(previousLevel);
            artikelAttr.AttributeRelationships.Add(ar1);
            artikelAttr.AttributeHierarchyVisible = false;

            // add attribute - relations to brand artikel
            ar1 = new AttributeRelationship("Brand " + previousLevel);
            artikelBrandAttr.AttributeRelationships.Add(ar1);
            artikelBrandAttr.AttributeHierarchyVisible = false;

            // add hierarchy
            var hier = dim.Hierarchies.Add(GetMapping("Merchandise Structure Variant"), "Merchandise Structure Variant");
            foreach (MerchandiseLevel ml in MerchandiseLevels)
            {
                // This Add overload is given only the description, and SourceAttributeID points to
                // the plain level attribute with that same ID.
                var level = hier.Levels.Add(ml.description);
                level.SourceAttributeID = ml.description;
            }
            var level2 = hier.Levels.Add(GetMapping("Artikel"), "Artikel");
            level2.SourceAttributeID = "Artikel";
            level2 = hier.Levels.Add(GetMapping("Kleur"), "Kleur");
            level2.SourceAttributeID = "Kleur";
            level2 = hier.Levels.Add(GetMapping("Maat"), "Maat");
            level2.SourceAttributeID = "Maat";

            // add hierarchy - brand 
            hier = dim.Hierarchies.Add(GetMapping("Brand Merchandise Structure Maat"), "Brand Merchandise Structure Maat");
            hier.Levels.Add(GetMapping("Brand"), "Brand").SourceAttributeID = "Brand";
            foreach (MerchandiseLevel ml in MerchandiseLevels)
            {
                var level = hier.Levels.Add(ml.description);
                level.SourceAttributeID = "Brand " + ml.description;
            }
            level2 = hier.Levels.Add(GetMapping("Artikel"), "Artikel");
            level2.SourceAttributeID = "Brand Artikel";
            level2 = hier.Levels.Add(GetMapping("Kleur"), "Kleur");
            level2.SourceAttributeID = "Brand Kleur";
            level2 = hier.Levels.Add(GetMapping("Maat"), "Maat");
            level2.SourceAttributeID = "Brand Maat";

            // add hierarchy - merchandise leverancier
            hier = dim.Hierarchies.Add(GetMapping("Merchandise Leverancier"), "Merchandise Leverancier");
            foreach (MerchandiseLevel ml in MerchandiseLevels)
            {
                var level = hier.Levels.Add(ml.description);
                level.SourceAttributeID = ml.description;
            }
            level2 = hier.Levels.Add(GetMapping("Leverancier"), "Leverancier");
            level2.SourceAttributeID = "ML Leverancier";
            level2 = hier.Levels.Add(GetMapping("Merk"), "Merk");
            level2.SourceAttributeID = "ML Merk";
            level2 = hier.Levels.Add(GetMapping("Artikel"), "Artikel");
            level2.SourceAttributeID = "ML Artikel";
            level2 = hier.Levels.Add(GetMapping("Kleur"), "Kleur");
            level2.SourceAttributeID = "ML Kleur";

            // MERCHANDISE VARIANT dim cube, at sequnce of brandmodel/leverancier verticale component
            var brandModelIndex = cube.Dimensions.IndexOf("Brand Model");
            // Refers to the database dimension by its ID "Merchandise Variant".
            var cubeDimension = cube.Dimensions.Add("Merchandise Variant");
            cube.Dimensions.Move(cubeDimension, brandModelIndex + 1);
            // measure group dimension
            var mgd = new RegularMeasureGroupDimension(cubeDimension.ID);
            // ILE, VE, ILE Sales Price, ILEPP, ILE Units Tallied Sales Price, ILE Current
            // Supplies, Nav Purchase Line, Vw Purchase Ile 2, Vw Trans Line Hour and Fact QTR are
            // found without a check, so the cube must already contain them. The "Right" groups and
            // ILE Units Tallied are bound only when present.
            cube.MeasureGroups.Find("ILE").Dimensions.Add(mgd); // ile
            var mgdAttr1 = mgd.Attributes.Add(cubeDimension.Dimension.Attributes["Key Merchandise Variant"].ID);
            mgdAttr1.Type = MeasureGroupAttributeType.Key;
            mgdAttr1.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE", "Item No_"));
            mgdAttr1.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE", "PfsVertical Component"));
            mgdAttr1.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE", "PfsHorizontal Component"));

            mgd = new RegularMeasureGroupDimension(cubeDimension.ID);
            cube.MeasureGroups.Find("VE").Dimensions.Add(mgd); // ve
            mgdAttr1 = mgd.Attributes.Add(cubeDimension.Dimension.Attributes["Key Merchandise Variant"].ID);
            mgdAttr1.Type = MeasureGroupAttributeType.Key;
            mgdAttr1.KeyColumns.Add(CreateDataItem(view, "dbo_fact VE", "Item No_"));
            mgdAttr1.KeyColumns.Add(CreateDataItem(view, "dbo_fact VE", "PfsVertical Component"));
            mgdAttr1.KeyColumns.Add(CreateDataItem(view, "dbo_fact VE", "PfsHorizontal Component"));

            // The "VE Right" group reads its keys from the same dbo_fact VE table as VE.
            if (cube.MeasureGroups.ContainsName("VE Right"))
            {
                mgd = new RegularMeasureGroupDimension(cubeDimension.ID);
                cube.MeasureGroups.Find("VE Right").Dimensions.Add(mgd); // ve
                mgdAttr1 = mgd.Attributes.Add(cubeDimension.Dimension.Attributes["Key Merchandise Variant"].ID);
                mgdAttr1.Type = MeasureGroupAttributeType.Key;
                mgdAttr1.KeyColumns.Add(CreateDataItem(view, "dbo_fact VE", "Item No_"));
                mgdAttr1.KeyColumns.Add(CreateDataItem(view, "dbo_fact VE", "PfsVertical Component"));
                mgdAttr1.KeyColumns.Add(CreateDataItem(view, "dbo_fact VE", "PfsHorizontal Component"));
            }

            mgd = new RegularMeasureGroupDimension(cubeDimension.ID);
            cube.MeasureGroups.Find("ILE Sales Price").Dimensions.Add(mgd); // ileSales
            mgdAttr1 = mgd.Attributes.Add(cubeDimension.Dimension.Attributes["Key Merchandise Variant"].ID);
            mgdAttr1.Type = MeasureGroupAttributeType.Key;
            mgdAttr1.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE Sales Price", "Item No_"));
            mgdAttr1.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE Sales Price", "PfsVertical Component"));
            mgdAttr1.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE Sales Price", "PfsHorizontal Component"));

            // ILE Right is bound to the dbo_fact ILE columns, the same as ILE.
            if (cube.MeasureGroups.ContainsName("ILE Right"))
            {
                mgd = new RegularMeasureGroupDimension(cubeDimension.ID);
                cube.MeasureGroups.Find("ILE Right").Dimensions.Add(mgd); // ile
                mgdAttr1 = mgd.Attributes.Add(cubeDimension.Dimension.Attributes["Key Merchandise Variant"].ID);
                mgdAttr1.Type = MeasureGroupAttributeType.Key;
                mgdAttr1.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE", "Item No_"));
                mgdAttr1.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE", "PfsVertical Component"));
                mgdAttr1.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE", "PfsHorizontal Component"));
            }
            // This group uses the dbo_fact ILE Sales Price columns of the plain sales price group.
            if (cube.MeasureGroups.ContainsName("ILE Sales Price Right"))
            {
                mgd = new RegularMeasureGroupDimension(cubeDimension.ID);
                cube.MeasureGroups.Find("ILE Sales Price Right").Dimensions.Add(mgd); // ileSales
                mgdAttr1 = mgd.Attributes.Add(cubeDimension.Dimension.Attributes["Key Merchandise Variant"].ID);
                mgdAttr1.Type = MeasureGroupAttributeType.Key;
                mgdAttr1.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE Sales Price", "Item No_"));
                mgdAttr1.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE Sales Price", "PfsVertical Component"));
                mgdAttr1.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE Sales Price", "PfsHorizontal Component"));
            }
            mgd = new RegularMeasureGroupDimension(cubeDimension.ID);
            cube.MeasureGroups.Find("ILEPP").Dimensions.Add(mgd); // ilepp
            mgdAttr1 = mgd.Attributes.Add(cubeDimension.Dimension.Attributes["Key Merchandise Variant"].ID);
            mgdAttr1.Type = MeasureGroupAttributeType.Key;
            mgdAttr1.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILEPP", "Item No_"));
            mgdAttr1.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILEPP", "PfsVertical Component"));
            mgdAttr1.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILEPP", "PfsHorizontal Component"));

            if (cube.MeasureGroups.ContainsName("ILE Units Tallied"))
            {
                mgd = new RegularMeasureGroupDimension(cubeDimension.ID);
                cube.MeasureGroups.Find("ILE Units Tallied").Dimensions.Add(mgd); // ile tallied - ook als er geen units measuregroup is
                mgdAttr1 = mgd.Attributes.Add(cubeDimension.Dimension.Attributes["Key Merchandise Variant"].ID);
                mgdAttr1.Type = MeasureGroupAttributeType.Key;
                mgdAttr1.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE Units Tallied", "Item No_"));
                mgdAttr1.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE Units Tallied", "PfsVertical Component"));
                mgdAttr1.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE Units Tallied", "PfsHorizontal Component"));
            }
            mgd = new RegularMeasureGroupDimension(cubeDimension.ID);
            cube.MeasureGroups.Find("ILE Units Tallied Sales Price").Dimensions.Add(mgd); // ile tallied sales price
            mgdAttr1 = mgd.Attributes.Add(cubeDimension.Dimension.Attributes["Key Merchandise Variant"].ID);
            mgdAttr1.Type = MeasureGroupAttributeType.Key;
            mgdAttr1.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE Units Tallied Sales Price", "Item No_"));
            mgdAttr1.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE Units Tallied Sales Price", "PfsVertical Component"));
            mgdAttr1.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE Units Tallied Sales Price", "PfsHorizontal Component"));

            mgd = new RegularMeasureGroupDimension(cubeDimension.ID);
            cube.MeasureGroups.Find("ILE Current Supplies").Dimensions.Add(mgd); // ile current supplies
            mgdAttr1 = mgd.Attributes.Add(cubeDimension.Dimension.Attributes["Key Merchandise Variant"].ID);
            mgdAttr1.Type = MeasureGroupAttributeType.Key;
            mgdAttr1.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE Current Supplies", "Item No_"));
            mgdAttr1.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE Current Supplies", "PfsVertical Component"));
            mgdAttr1.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE Current Supplies", "PfsHorizontal Component"));

            mgd = new RegularMeasureGroupDimension(cubeDimension.ID);
            // Measure group names and table names differ here: this group is fed from "dbo_fact
            // Purchase".
            cube.MeasureGroups.Find("Nav Purchase Line").Dimensions.Add(mgd); // nav purchase line
            mgdAttr1 = mgd.Attributes.Add(cubeDimension.Dimension.Attributes["Key Merchandise Variant"].ID);
            mgdAttr1.Type = MeasureGroupAttributeType.Key;
            mgdAttr1.KeyColumns.Add(CreateDataItem(view, "dbo_fact Purchase", "Item No_"));
            mgdAttr1.KeyColumns.Add(CreateDataItem(view, "dbo_fact Purchase", "PfsVertical Component"));
            mgdAttr1.KeyColumns.Add(CreateDataItem(view, "dbo_fact Purchase", "PfsHorizontal Component"));

            mgd = new RegularMeasureGroupDimension(cubeDimension.ID);
            cube.MeasureGroups.Find("Vw Purchase Ile 2").Dimensions.Add(mgd); // purchase line vw
            mgdAttr1 = mgd.Attributes.Add(cubeDimension.Dimension.Attributes["Key Merchandise Variant"].ID);
            mgdAttr1.Type = MeasureGroupAttributeType.Key;
            mgdAttr1.KeyColumns.Add(CreateDataItem(view, "dbo_fact Purchase ile", "Item No_"));
            mgdAttr1.KeyColumns.Add(CreateDataItem(view, "dbo_fact Purchase ile", "PfsVertical Component"));
            mgdAttr1.KeyColumns.Add(CreateDataItem(view, "dbo_fact Purchase ile", "PfsHorizontal Component"));

            mgd = new RegularMeasureGroupDimension(cubeDimension.ID);
            // This fact table names its columns differently (No_, Vertical Component Code,
            // Horizontal Component Code), but they still map to item, vertical and horizontal in
            // key order.
            cube.MeasureGroups.Find("Vw Trans Line Hour").Dimensions.Add(mgd);
            mgdAttr1 = mgd.Attributes.Add(cubeDimension.Dimension.Attributes["Key Merchandise Variant"].ID);
            mgdAttr1.Type = MeasureGroupAttributeType.Key;
            mgdAttr1.KeyColumns.Add(CreateDataItem(view, "dbo_fact trans line hour", "No_"));
            mgdAttr1.KeyColumns.Add(CreateDataItem(view, "dbo_fact trans line hour", "Vertical Component Code"));
            mgdAttr1.KeyColumns.Add(CreateDataItem(view, "dbo_fact trans line hour", "Horizontal Component Code"));

            mgd = new RegularMeasureGroupDimension(cubeDimension.ID);
            cube.MeasureGroups.Find("Fact QTR").Dimensions.Add(mgd);
            mgdAttr1 = mgd.Attributes.Add(cubeDimension.Dimension.Attributes["Key Merchandise Variant"].ID);
            mgdAttr1.Type = MeasureGroupAttributeType.Key;
            mgdAttr1.KeyColumns.Add(CreateDataItem(view, "dbo_fact QTR", "Item No_"));
            mgdAttr1.KeyColumns.Add(CreateDataItem(view, "dbo_fact QTR", "PfsVertical Component"));
            mgdAttr1.KeyColumns.Add(CreateDataItem(view, "dbo_fact QTR", "PfsHorizontal Component"));

            // perspectives
            var pers = cube.Perspectives.FindByName("Logistics");
            if (pers != null)
            {
                var dimPers = pers.Dimensions.Add("Merchandise Variant");
                if (dimPers != null)
                {
                    dimPers.Hierarchies.Add("Merchandise Leverancier");
                }
            }
        }


        #endregion
    }
}
