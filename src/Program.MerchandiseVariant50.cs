/*
 * Rebuilds the "Merchandise Variant" dimension of the "Logistics" cube through the Analysis
 * Services object model and wires it back into that cube. The cube dimension is detached first.
 * The database dimension is then found or created and emptied, and refilled with fixed attributes
 * keyed on columns of "dbo_dim Item Attributes". Next come one plain and one brand-prefixed
 * attribute per entry of MerchandiseLevels, and three hierarchies built over those attributes.
 * Last, the cube dimension is re-added after "Brand Model", its "Maat" attribute is bound as
 * granularity in a list of measure groups, and it is exposed in the "Logistics" perspective.
 */
using ADODB;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data.SqlClient;
using Microsoft.AnalysisServices;
using System.Security.Cryptography;
using System.Data.SqlTypes;
using System.ComponentModel;


namespace jaldatec
{
    internal static partial class Program
    {
        /// <summary>
        /// Does nothing unless the "Logistics" cube exists and already holds a "Merchandise
        /// Variant" cube dimension, so it only reshapes a dimension that is already in use. All
        /// later steps refer to attributes by the ID string passed to Attributes.Add, never by
        /// display name.
        /// </summary>
        private static void UpdateMerchandiseVariant50()
        {
            Cube c = db.Cubes.Find("Logistics");
            // Both early returns happen before anything is changed, so a missing cube or cube
            // dimension leaves the model untouched.
            if (c == null) return;
            CubeDimension existingCubeDimension = c.Dimensions.Find("Merchandise Variant");
            if (existingCubeDimension == null) return;

            // The cube dimension is detached here and a new one with the same ID is added at the
            // end, so its position, measure-group bindings and perspective entry are all rebuilt
            // below.
            c.Dimensions.Remove(existingCubeDimension);

            // Startup
            wait.Message("Updating [Merchandise Variant]");
            // Create dimension
            Dimension d = db.Dimensions.Find("Merchandise Variant");
            // A newly created dimension gets its type, unknown-member, storage and error settings
            // here. A dimension that already exists keeps whatever settings it had, and only its
            // attributes and hierarchies are rebuilt.
            if (d == null)
            {
                d = db.Dimensions.Add("Merchandise Variant");
                d.Type = DimensionType.Regular;
                d.UnknownMember = UnknownMemberBehavior.Visible;
                // The unknown member is visible, and its caption comes from GetMapping, like the
                // other display names in this method.
                d.UnknownMemberName = GetMapping("(Overige)");
                d.Source = new DataSourceViewBinding("Logistics");
                d.StorageMode = DimensionStorageMode.Molap;
                // KeyNotFound is set to IgnoreError, so a key that cannot be resolved during
                // processing is not reported as an error. Reaching the key error limit stops
                // logging further errors.
                d.ErrorConfiguration = new Microsoft.AnalysisServices.ErrorConfiguration();
                d.ErrorConfiguration.KeyErrorLimitAction = KeyErrorLimitAction.StopLogging;
                d.ErrorConfiguration.KeyNotFound = ErrorOption.IgnoreError;
            }
            else
            {
                // Hierarchies are cleared along with attributes because hierarchy levels point at
                // attributes by ID. Every attribute and hierarchy below is then added again from
                // scratch.
                d.Hierarchies.Clear();
                d.Attributes.Clear();
            }


            ////////* ATTRIBUTES *///////
            DimensionAttribute a = null;

            // The string passed to Add is the attribute ID, and Name is then replaced by the
            // mapped caption. Because of this, OrderByAttributeID and AttributeRelationship can
            // keep using the fixed IDs whatever the captions are. The sort attributes are hidden
            // and exist only to order other attributes.
            a = d.Attributes.Add("Maat Sort");
            a.Name = GetMapping("Maat Sort");
            a.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Horizontal Component Sort"));
            a.AttributeHierarchyVisible = false;

            // "Maat Sort" and "Brand Maat Sort" read the same column. They stay separate because
            // each one is the sort target of a different attribute, and each gets its own
            // relationship.
            a = d.Attributes.Add("Brand Maat Sort");
            a.Name = GetMapping("Brand Maat Sort");
            a.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Horizontal Component Sort"));
            a.AttributeHierarchyVisible = false;

            a = d.Attributes.Add("Kleur Sort");
            a.Name = GetMapping("Kleur Sort");
            a.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Vertical Component Sort"));
            a.AttributeHierarchyVisible = false;

            a = d.Attributes.Add("Brand Kleur Sort");
            a.Name = GetMapping("Brand Kleur Sort");
            a.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Vertical Component Sort"));
            a.AttributeHierarchyVisible = false;

            // The three colour sort attributes all key on "Vertical Component Sort". Each pairs
            // with one colour attribute: "Kleur", "Brand Kleur" or "ML Kleur".
            a = d.Attributes.Add("ML Kleur Sort");
            a.Name = GetMapping("ML Kleur Sort");
            a.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Vertical Component Sort"));
            a.AttributeHierarchyVisible = false;

            // Members are ordered by the key of "Kleur Sort", not by their own key or name. That
            // ordering depends on the relationship to "Kleur Sort" added just below.
            a = d.Attributes.Add("Kleur");
            a.Name = GetMapping("Kleur");
            a.OrderBy = OrderBy.AttributeKey;
            a.OrderByAttributeID = "Kleur Sort";
            // The key is the pair (Item No_, Vertical Component), so the same colour code under
            // two items gives two members. The caption comes from "Kleur_omschr".
            a.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Item No_"));
            a.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Vertical Component"));
            a.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Kleur_omschr");
            // Each relationship says that a member of this attribute has one related member of the
            // named attribute. Here each "Kleur" belongs to one "Artikel", which forms the
            // Kleur-to-Artikel step used by the first hierarchy.
            AttributeRelationship r = new AttributeRelationship("Kleur Sort");
            a.AttributeRelationships.Add(r);
            r = new AttributeRelationship("Artikel");
            a.AttributeRelationships.Add(r);
            a.AttributeHierarchyVisible = false;

            // "Maat" is the dimension's key attribute, with a three-part key (Item No_, Vertical
            // Component, Horizontal Component). Every measure group at the end binds to it with
            // three fact columns in the same order.
            a = d.Attributes.Add("Maat");
            a.Usage = AttributeUsage.Key;
            a.Name = GetMapping("Maat");
            a.OrderBy = OrderBy.AttributeKey;
            a.OrderByAttributeID = "Maat Sort";
            a.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Item No_"));
            a.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Vertical Component"));
            a.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Horizontal Component"));
            a.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Horizontal Component");
            // Relating "Maat" to "ML Kleur" also connects it to "Kleur", because "ML Kleur"
            // relates to "Kleur" further down.
            r = new AttributeRelationship("Brand Maat");
            a.AttributeRelationships.Add(r);
            r = new AttributeRelationship("Maat Sort");
            a.AttributeRelationships.Add(r);
            r = new AttributeRelationship("ML Kleur");
            a.AttributeRelationships.Add(r);
            a.AttributeHierarchyVisible = false; // maat is zelf reeds hierarchy

            // Putting "Brand Description Sort" first in the key makes a separate member for each
            // brand, item and colour combination. This gives the brand hierarchy its own chain of
            // members.
            a = d.Attributes.Add("Brand Kleur");
            a.Name = GetMapping("Brand Kleur");
            a.OrderBy = OrderBy.AttributeKey;
            a.OrderByAttributeID = "Brand Kleur Sort";
            a.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Brand Description Sort"));
            a.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Item No_"));
            a.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Vertical Component"));
            a.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Kleur_omschr");
            r = new AttributeRelationship("Brand Kleur Sort");
            a.AttributeRelationships.Add(r);
            r = new AttributeRelationship("Brand Artikel");
            a.AttributeRelationships.Add(r);
            a.AttributeHierarchyVisible = false;

            // This is the brand-prefixed copy of "Maat". Its key is the "Maat" key with "Brand
            // Description Sort" in front.
            a = d.Attributes.Add("Brand Maat");
            a.Name = GetMapping("Brand Maat");
            a.OrderBy = OrderBy.AttributeKey;
            a.OrderByAttributeID = "Brand Maat Sort";
            a.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Brand Description Sort"));
            a.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Item No_"));
            a.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Vertical Component"));
            a.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Horizontal Component"));
            a.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Horizontal Component");
            // This relationship ties each brand size to its brand colour, which leads on through
            // "Brand Artikel" to the brand level chain.
            r = new AttributeRelationship("Brand KLeur");
            a.AttributeRelationships.Add(r);
            r = new AttributeRelationship("Brand Maat Sort");
            a.AttributeRelationships.Add(r);
            a.AttributeHierarchyVisible = false;

            // The reference is kept in a variable because its relationship to the deepest
            // merchandise level can only be added after the level loop has run.
            DimensionAttribute articleAttribute = d.Attributes.Add("Artikel");
            articleAttribute.Name = GetMapping("Artikel");
            articleAttribute.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Item No_"));
            articleAttribute.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Item Description");
            articleAttribute.AttributeHierarchyVisible = false;

            // The reference is kept for the same reason: after the loop it is related to the
            // brand-prefixed deepest level.
            DimensionAttribute brandArticleAttribute = d.Attributes.Add("Brand Artikel");
            brandArticleAttribute.Name = GetMapping("Brand Artikel");
            brandArticleAttribute.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Brand Description Sort"));
            brandArticleAttribute.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Item No_"));
            brandArticleAttribute.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Item Description");
            brandArticleAttribute.AttributeHierarchyVisible = false;

            // The key runs from vendor through brand and item to colour, so each member sits under
            // exactly one "ML Artikel". This gives the chain ML Kleur, ML Artikel, ML Merk, ML
            // Leverancier used by the third hierarchy.
            a = d.Attributes.Add("ML Kleur");
            a.Name = GetMapping("ML Kleur");
            a.OrderBy = OrderBy.AttributeKey;
            a.OrderByAttributeID = "ML Kleur Sort";
            a.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Vendor Description Sort"));
            a.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Brand Description Sort"));
            a.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Item No_"));
            a.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Vertical Component"));
            a.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Kleur_omschr");
            r = new AttributeRelationship("ML Kleur Sort");
            a.AttributeRelationships.Add(r);
            r = new AttributeRelationship("ML Artikel");
            a.AttributeRelationships.Add(r);
            r = new AttributeRelationship("Kleur");
            a.AttributeRelationships.Add(r);
            a.AttributeHierarchyVisible = false;

            // OrderBy.Key sorts brands by "Brand Description Sort" rather than by the "Brand
            // Description" caption.
            DimensionAttribute brandAttribute = d.Attributes.Add("Brand");
            brandAttribute.Name = GetMapping("Brand");
            brandAttribute.OrderBy = OrderBy.Key;
            brandAttribute.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Brand Description Sort"));
            brandAttribute.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Brand Description");
            brandAttribute.AttributeHierarchyVisible = false;

            // "Leverancier" keys only on the vendor sort column. "ML Artikel" relates to it, while
            // the hierarchy uses the longer-keyed "ML Leverancier".
            a = d.Attributes.Add("Leverancier");
            a.Name = GetMapping("Leverancier");
            a.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Vendor Description Sort"));
            a.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Vendor Description");
            a.AttributeHierarchyVisible = false;


            ////////* SETUP ALL ATTRIBUTES */////////
            String SubLevel = "";
            // Each level gets an attribute whose key holds all levels up to and including it. With
            // three levels A, B, C this gives keys [A], [A,B] and [A,B,C], so a lower-level code
            // that repeats under two parents still yields distinct members.
            for (int i = 0; i < MerchandiseLevels.Count; i++)
            {
                // add attribute
                MerchandiseLevel ml = MerchandiseLevels[i];
                a = d.Attributes.Add(ml.description);
                a.Name = ml.description;

                // add key columns
                for (Int32 n = 0; n <= i; n++)
                {
                    MerchandiseLevel keyLevel = MerchandiseLevels[n];
                    // Each key column is looked up by the level description, so every level needs
                    // a column with exactly that name in "dbo_dim Item Attributes".
                    a.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", keyLevel.description));
                }
                // Only the deepest level reads its caption from a separate column. Spaces are
                // replaced with underscores and "_des" is appended, so "Sub Groep" reads
                // "Sub_Groep_des". That level is also sorted by key. Higher levels show the key
                // column itself as their caption.
                if (i + 1 == MerchandiseLevels.Count)
                {
                    a.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", ml.description.Replace(" ", "_") + "_des");
                    a.OrderBy = OrderBy.Key;
                }
                else
                {
                    a.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", ml.description);
                }


                // From the second level on, each level is related to the level above it through
                // SubLevel, which still holds the previous description here. This forms the chain
                // C to B to A used by the hierarchies.
                if (i > 0)
                {
                    // add attribute relationship
                    r = new AttributeRelationship(SubLevel);
                    a.AttributeRelationships.Add(r);
                }

                // Brand Variant attribute
                a = d.Attributes.Add("Brand " + ml.description);
                // The ID is "Brand " plus the description, which the brand hierarchy and "Brand
                // Artikel" later refer to. The caption uses the mapped word for "Brand" instead.
                a.Name = GetMapping("Brand") + " " + ml.description;

                // add key columns
                a.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Brand Description Sort"));
                // The key is "Brand Description Sort" followed by the same level columns as the
                // plain attribute. With levels A and B, "Brand B" is keyed [Brand Description
                // Sort, A, B].
                for (Int32 n = 0; n <= i; n++)
                {
                    MerchandiseLevel keyLevel = MerchandiseLevels[n];
                    a.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", keyLevel.description));
                }
                if (i + 1 == MerchandiseLevels.Count)
                {
                    a.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", ml.description.Replace(" ", "_") + "_des");
                    a.OrderBy = OrderBy.Key;
                }
                else
                {
                    a.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", ml.description);
                }


                if (i > 0)
                {
                    // add attribute relationship
                    r = new AttributeRelationship("Brand " + SubLevel);
                    a.AttributeRelationships.Add(r);
                }

                // Brand - Variant relationships
                if (i == 0)
                {
                    // Only the top brand-prefixed level relates to "Brand". Lower brand levels
                    // reach "Brand" through that chain, which puts "Brand" above all merchandise
                    // levels in the brand hierarchy.
                    r = new AttributeRelationship("Brand");
                    a.AttributeRelationships.Add(r);
                }

                // Updated last so that the next pass can relate to this level. After the loop it
                // holds the deepest level's description, which the attributes below attach to.
                SubLevel = MerchandiseLevels[i].description;
            }

            // Merchandise Leverancier
            a = d.Attributes.Add("ML Leverancier");
            // The key is every merchandise level followed by the vendor sort column, so each
            // vendor member is specific to one deepest-level path.
            a.Name = GetMapping("ML Leverancier");
            // add key columns
            for (Int32 n = 0; n < MerchandiseLevels.Count; n++)
            {
                MerchandiseLevel keyLevel = MerchandiseLevels[n];
                a.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", keyLevel.description));
            }
            a.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Vendor Description Sort"));
            a.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Vendor Description");
            // add attribute relationship
            r = new AttributeRelationship(SubLevel);
            // This relates the vendor level to the deepest merchandise level and connects the
            // supplier chain to the level chain.
            a.AttributeRelationships.Add(r);
            a.AttributeHierarchyVisible = false;

            // Merchandise Merk
            a = d.Attributes.Add("ML Merk");
            // The key extends the "ML Leverancier" key with the brand sort column, so a brand is
            // split per vendor and merchandise path. The caption is the plain brand description.
            a.Name = GetMapping("ML Merk");
            // add key columns
            for (Int32 n = 0; n < MerchandiseLevels.Count; n++)
            {
                MerchandiseLevel keyLevel = MerchandiseLevels[n];
                a.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", keyLevel.description));
            }
            a.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Vendor Description Sort"));
            a.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Brand Description Sort"));

            a.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Brand Description");
            // add attribute relationship
            r = new AttributeRelationship("ML Leverancier");
            a.AttributeRelationships.Add(r);
            a.AttributeHierarchyVisible = false;

            // Merchandise Artikel
            a = d.Attributes.Add("ML Artikel");
            // This key does not include the merchandise level columns. Its place under a
            // merchandise path comes through its relationship to "ML Merk".
            a.Name = GetMapping("ML Artikel");
            a.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Vendor Description Sort"));
            a.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Brand Description Sort"));
            a.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Item No_"));
            a.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Item Description");
            r = new AttributeRelationship("ML Merk");
            a.AttributeRelationships.Add(r);
            r = new AttributeRelationship("Leverancier");
            a.AttributeRelationships.Add(r);
            a.AttributeHierarchyVisible = false;

            // These relationships need the deepest level ID, so they can only be added after the
            // loop. "Artikel" hangs under the deepest plain level and "Brand Artikel" under the
            // deepest brand-prefixed level.
            r = new AttributeRelationship(SubLevel);
            articleAttribute.AttributeRelationships.Add(r);
            articleAttribute.AttributeHierarchyVisible = false;

            r = new AttributeRelationship("Brand " + SubLevel);
            brandArticleAttribute.AttributeRelationships.Add(r);
            brandArticleAttribute.AttributeHierarchyVisible = false;




            ////////* HIERARCHIES *////////
            Hierarchy h = d.Hierarchies.Add(GetMapping("Merchandise Structure Variant"), "Merchandise Structure Variant");
            // The first hierarchy runs through every merchandise level, then Artikel, Kleur and
            // Maat. Each step matches a relationship set up above: Maat to ML Kleur to Kleur,
            // Kleur to Artikel, and Artikel to the deepest level.
            foreach (var ml in MerchandiseLevels)
            {
                Level l = h.Levels.Add(ml.description);
                l.SourceAttributeID = ml.description;
            }
            // Levels.Add with two arguments takes a mapped caption and a fixed ID.
            // SourceAttributeID names the attribute ID the level is built from.
            h.Levels.Add(GetMapping("Artikel"), "Artikel").SourceAttributeID = "Artikel";
            h.Levels.Add(GetMapping("Kleur"), "Kleur").SourceAttributeID = "Kleur";
            h.Levels.Add(GetMapping("Maat"), "Maat").SourceAttributeID = "Maat";

            // Level IDs reuse the plain descriptions here, but their source attributes are the
            // brand-prefixed ones. The hierarchy therefore reads Brand, brand levels, Brand
            // Artikel, Brand Kleur and Brand Maat.
            h = d.Hierarchies.Add(GetMapping("Brand Merchandise Structure Maat"), "Brand Merchandise Structure Maat");
            h.Levels.Add(GetMapping("Brand"), "Brand").SourceAttributeID = "Brand";
            foreach (var ml in MerchandiseLevels)
            {
                Level l = h.Levels.Add(ml.description);
                l.SourceAttributeID = "Brand " + ml.description;
            }
            h.Levels.Add(GetMapping("Artikel"), "Artikel").SourceAttributeID = "Brand Artikel";
            h.Levels.Add(GetMapping("Kleur"), "Kleur").SourceAttributeID = "Brand Kleur";
            h.Levels.Add(GetMapping("Maat"), "Maat").SourceAttributeID = "Brand Maat";


            // The supplier hierarchy puts vendor, brand, item and colour under the merchandise
            // levels. Each level is sourced from the "ML" attributes, whose keys carry the full
            // path above them.
            h = d.Hierarchies.Add(GetMapping("Merchandise Leverancier"), "Merchandise Leverancier");
            foreach (var ml in MerchandiseLevels)
            {
                Level l = h.Levels.Add(ml.description);
                l.SourceAttributeID = ml.description;
            }
            h.Levels.Add(GetMapping("Leverancier"), "Leverancier").SourceAttributeID = "ML Leverancier";
            h.Levels.Add(GetMapping("Merk"), "Merk").SourceAttributeID = "ML Merk";
            h.Levels.Add(GetMapping("Artikel"), "Artikel").SourceAttributeID = "ML Artikel";
            h.Levels.Add(GetMapping("Kleur"), "Kleur").SourceAttributeID = "ML Kleur";


            // Add dimension to cube
            int brandModelIndex = c.Dimensions.IndexOf("Brand Model");
            // The new cube dimension is placed directly after "Brand Model". If IndexOf gives -1,
            // because no dimension has that ID, the target position is 0 and the dimension goes
            // first.
            CubeDimension cubeDimension = c.Dimensions.Add("Merchandise Variant");
            c.Dimensions.Move(cubeDimension, brandModelIndex + 1);
            RegularMeasureGroupDimension rm1;
            MeasureGroupAttribute ma1;

            // Add relationship to measure groups
            rm1 = new RegularMeasureGroupDimension(cubeDimension.ID);
            // Each binding makes "Maat" the granularity attribute of the measure group. The fact
            // table's three key columns are added in the same order as the "Maat" key: item,
            // vertical component, horizontal component.
            c.MeasureGroups.Find("ILE").Dimensions.Add(rm1);
            ma1 = rm1.Attributes.Add(cubeDimension.Dimension.Attributes["Maat"].ID);
            ma1.Type = MeasureGroupAttributeType.Granularity;
            ma1.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE", "Item No_"));
            ma1.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE", "PfsVertical Component"));
            ma1.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE", "PfsHorizontal Component"));

            rm1 = new RegularMeasureGroupDimension(cubeDimension.ID);
            c.MeasureGroups.Find("VE").Dimensions.Add(rm1);
            ma1 = rm1.Attributes.Add(cubeDimension.Dimension.Attributes["Maat"].ID);
            ma1.Type = MeasureGroupAttributeType.Granularity;
            ma1.KeyColumns.Add(CreateDataItem(view, "dbo_fact VE", "Item No_"));
            ma1.KeyColumns.Add(CreateDataItem(view, "dbo_fact VE", "PfsVertical Component"));
            ma1.KeyColumns.Add(CreateDataItem(view, "dbo_fact VE", "PfsHorizontal Component"));

            // The "Right" groups and "ILE Units Tallied" are bound only when the cube contains
            // them. The other groups are looked up with Find and used directly.
            if (c.MeasureGroups.ContainsName("VE Right"))
            {
                rm1 = new RegularMeasureGroupDimension(cubeDimension.ID);
                c.MeasureGroups.Find("VE Right").Dimensions.Add(rm1);
                ma1 = rm1.Attributes.Add(cubeDimension.Dimension.Attributes["Maat"].ID);
                ma1.Type = MeasureGroupAttributeType.Granularity;
                ma1.KeyColumns.Add(CreateDataItem(view, "dbo_fact VE", "Item No_"));
                ma1.KeyColumns.Add(CreateDataItem(view, "dbo_fact VE", "PfsVertical Component"));
                ma1.KeyColumns.Add(CreateDataItem(view, "dbo_fact VE", "PfsHorizontal Component"));
            }

            rm1 = new RegularMeasureGroupDimension(cubeDimension.ID);
            c.MeasureGroups.Find("ILE Sales Price").Dimensions.Add(rm1);
            ma1 = rm1.Attributes.Add(cubeDimension.Dimension.Attributes["Maat"].ID);
            ma1.Type = MeasureGroupAttributeType.Granularity;
            ma1.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE Sales Price", "Item No_"));
            ma1.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE Sales Price", "PfsVertical Component"));
            ma1.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE Sales Price", "PfsHorizontal Component"));

            if (c.MeasureGroups.ContainsName("ILE Right"))
            {
                rm1 = new RegularMeasureGroupDimension(cubeDimension.ID);
                c.MeasureGroups.Find("ILE Right").Dimensions.Add(rm1);
                ma1 = rm1.Attributes.Add(cubeDimension.Dimension.Attributes["Maat"].ID);
                ma1.Type = MeasureGroupAttributeType.Granularity;
                // "ILE Right" reads its keys from the same "dbo_fact ILE" table as "ILE". Likewise
                // "VE Right" and "ILE Sales Price Right" reuse their base tables.
                ma1.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE", "Item No_"));
                ma1.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE", "PfsVertical Component"));
                ma1.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE", "PfsHorizontal Component"));
            }

            if (c.MeasureGroups.ContainsName("ILE Sales Price Right"))
            {
                rm1 = new RegularMeasureGroupDimension(cubeDimension.ID);
                c.MeasureGroups.Find("ILE Sales Price Right").Dimensions.Add(rm1);
                ma1 = rm1.Attributes.Add(cubeDimension.Dimension.Attributes["Maat"].ID);
                ma1.Type = MeasureGroupAttributeType.Granularity;
                ma1.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE Sales Price", "Item No_"));
                ma1.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE Sales Price", "PfsVertical Component"));
                ma1.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE Sales Price", "PfsHorizontal Component"));
            }

            rm1 = new RegularMeasureGroupDimension(cubeDimension.ID);
            c.MeasureGroups.Find("ILEPP").Dimensions.Add(rm1);
            ma1 = rm1.Attributes.Add(cubeDimension.Dimension.Attributes["Maat"].ID);
            ma1.Type = MeasureGroupAttributeType.Granularity;
            ma1.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILEPP", "Item No_"));
            ma1.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILEPP", "PfsVertical Component"));
            ma1.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILEPP", "PfsHorizontal Component"));

            if (c.MeasureGroups.ContainsName("ILE Units Tallied"))
            {
                rm1 = new RegularMeasureGroupDimension(cubeDimension.ID);
                c.MeasureGroups.Find("ILE Units Tallied").Dimensions.Add(rm1);
                ma1 = rm1.Attributes.Add(cubeDimension.Dimension.Attributes["Maat"].ID);
                ma1.Type = MeasureGroupAttributeType.Granularity;
                ma1.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE Units Tallied", "Item No_"));
                ma1.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE Units Tallied", "PfsVertical Component"));
                ma1.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE Units Tallied", "PfsHorizontal Component"));
            }

            rm1 = new RegularMeasureGroupDimension(cubeDimension.ID);
            c.MeasureGroups.Find("ILE Units Tallied Sales Price").Dimensions.Add(rm1);
            ma1 = rm1.Attributes.Add(cubeDimension.Dimension.Attributes["Maat"].ID);
            ma1.Type = MeasureGroupAttributeType.Granularity;
            ma1.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE Units Tallied Sales Price", "Item No_"));
            ma1.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE Units Tallied Sales Price", "PfsVertical Component"));
            ma1.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE Units Tallied Sales Price", "PfsHorizontal Component"));

            rm1 = new RegularMeasureGroupDimension(cubeDimension.ID);
            c.MeasureGroups.Find("ILE Current Supplies").Dimensions.Add(rm1);
            ma1 = rm1.Attributes.Add(cubeDimension.Dimension.Attributes["Maat"].ID);
            ma1.Type = MeasureGroupAttributeType.Granularity;
            ma1.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE Current Supplies", "Item No_"));
            ma1.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE Current Supplies", "PfsVertical Component"));
            ma1.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE Current Supplies", "PfsHorizontal Component"));

            rm1 = new RegularMeasureGroupDimension(cubeDimension.ID);
            c.MeasureGroups.Find("Nav Purchase Line").Dimensions.Add(rm1);
            ma1 = rm1.Attributes.Add(cubeDimension.Dimension.Attributes["Maat"].ID);
            ma1.Type = MeasureGroupAttributeType.Granularity;
            ma1.KeyColumns.Add(CreateDataItem(view, "dbo_fact Purchase", "Item No_"));
            ma1.KeyColumns.Add(CreateDataItem(view, "dbo_fact Purchase", "PfsVertical Component"));
            ma1.KeyColumns.Add(CreateDataItem(view, "dbo_fact Purchase", "PfsHorizontal Component"));

            rm1 = new RegularMeasureGroupDimension(cubeDimension.ID);
            c.MeasureGroups.Find("Vw Purchase Ile 2").Dimensions.Add(rm1);
            ma1 = rm1.Attributes.Add(cubeDimension.Dimension.Attributes["Maat"].ID);
            ma1.Type = MeasureGroupAttributeType.Granularity;
            ma1.KeyColumns.Add(CreateDataItem(view, "dbo_fact Purchase ile", "Item No_"));
            ma1.KeyColumns.Add(CreateDataItem(view, "dbo_fact Purchase ile", "PfsVertical Component"));
            ma1.KeyColumns.Add(CreateDataItem(view, "dbo_fact Purchase ile", "PfsHorizontal Component"));

            rm1 = new RegularMeasureGroupDimension(cubeDimension.ID);
            c.MeasureGroups.Find("Vw Trans Line Hour").Dimensions.Add(rm1);
            ma1 = rm1.Attributes.Add(cubeDimension.Dimension.Attributes["Maat"].ID);
            ma1.Type = MeasureGroupAttributeType.Granularity;
            // This fact table names its columns differently ("No_", "Vertical Component Code",
            // "Horizontal Component Code"). They still fill the three "Maat" key positions in the
            // same order.
            ma1.KeyColumns.Add(CreateDataItem(view, "dbo_fact trans line hour", "No_"));
            ma1.KeyColumns.Add(CreateDataItem(view, "dbo_fact trans line hour", "Vertical Component Code"));
            ma1.KeyColumns.Add(CreateDataItem(view, "dbo_fact trans line hour", "Horizontal Component Code"));

            rm1 = new RegularMeasureGroupDimension(cubeDimension.ID);
            c.MeasureGroups.Find("Fact QTR").Dimensions.Add(rm1);
            ma1 = rm1.Attributes.Add(cubeDimension.Dimension.Attributes["Maat"].ID);
            ma1.Type = MeasureGroupAttributeType.Granularity;
            ma1.KeyColumns.Add(CreateDataItem(view, "dbo_fact QTR", "Item No_"));
            ma1.KeyColumns.Add(CreateDataItem(view, "dbo_fact QTR", "PfsVertical Component"));
            ma1.KeyColumns.Add(CreateDataItem(view, "dbo_fact QTR", "PfsHorizontal Component"));

            // In the "Logistics" perspective, if present, the re-added dimension is listed again.
            // Only the "Merchandise Leverancier" hierarchy is made visible there.
            Microsoft.AnalysisServices.Perspective p = c.Perspectives.FindByName("Logistics");
            if (p != null)
            {
                Microsoft.AnalysisServices.PerspectiveDimension cd;
                cd = p.Dimensions.Add("Merchandise Variant");
                if(cd!=null)
                    cd.Hierarchies.Add("Merchandise Leverancier");
            }
        }
    }
}
