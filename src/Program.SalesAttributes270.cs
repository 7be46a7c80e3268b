/*
 * Rebuilds the "Sales Attributes" dimension of the "Logistics" cube from the columns of the
 * "dbo_dim Sales Attributes" table in the first data source view of db. UpdateSalesAttributes270
 * detaches the cube dimension and empties or creates the database dimension. It adds one attribute
 * for each column that ExistsDataItem finds and links the attributes by relationships into chains
 * that back ten hierarchies. It then reattaches the dimension to the cube and links it to
 * whichever measure groups are present by name. MerchandiseLevels decides how many product-level
 * attributes and levels are generated, and the method issues no Update of its own.
 */
using Microsoft.AnalysisServices;
using System;
using System.Windows.Forms;
using ADODB;
using System.Collections.Generic;
using Microsoft.AnalysisServices.Xmla;
using Microsoft.AnalysisServices.AdomdClient;

namespace jaldatec
{
    static partial class Program
    {
        /// <summary>
        /// Runs once from top to bottom, with no parameters and no return value. Its inputs are db,
        /// MerchandiseLevels, view and the column checks made through ExistsDataItem. The code
        /// relies on each attribute ID being the string passed to Attributes.Add. Every later
        /// reference uses those strings: relationships, hierarchy level sources and the Find on the
        /// key. GetMapping only replaces display names. Before renaming any literal, change it
        /// together in its Add call, in each AttributeRelationship that names it and in each
        /// SourceAttributeID.
        /// </summary>
        private static void UpdateSalesAttributes270()
        {
            Cube c;
            CubeDimension existingCubeDimension;

            // The whole rebuild is conditional. If db has no cube with ID "Logistics", or that
            // cube has no dimension named "Sales Attributes", the method returns before touching
            // anything. In that case the database dimension is neither cleared nor created.
            // Cubes.Find matches by ID, while the FindByName calls below match by name.
            c = db.Cubes.Find("Logistics");
            if (c == null)
            {
                return;
            }
            existingCubeDimension = c.Dimensions.FindByName("Sales Attributes");
            if (existingCubeDimension == null)
            {
                return;
            }
            // The progress message is shown only after both guards have passed, so a skipped
            // rebuild reports nothing.
            wait.Message("Updating [Sales Attributes]");

            // The cube dimension is detached before the database dimension is emptied. It is
            // re-added only near the end, after the attributes and hierarchies it refers to exist
            // again. Until then the cube holds no reference to the attributes and hierarchies
            // being replaced.
            c.Dimensions.Remove(existingCubeDimension);

            Microsoft.AnalysisServices.Dimension d;
            // In the reuse path, an existing dimension keeps its own type, source binding, storage
            // mode, unknown-member and error settings; only hierarchies and attributes are wiped.
            // Hierarchies are cleared first because their levels point at attributes by ID. The
            // defaults in the else branch apply only to a newly created dimension, so editing them
            // changes nothing where the dimension already exists.
            d = db.Dimensions.FindByName("Sales Attributes");
            if (d != null)
            {
                d.Hierarchies.Clear();
                d.Attributes.Clear();
            }
            else
            {
                // A new dimension gets a visible unknown member named "(Overige)". Key columns
                // marked with NullProcessing.UnknownMember further down send their null rows to
                // that member. The dimension reads from the data source view with ID "Logistics",
                // while every column below is resolved against db.DataSourceViews[0].
                d = db.Dimensions.Add("Sales Attributes");
                d.Type = Microsoft.AnalysisServices.DimensionType.Regular;
                d.UnknownMember = Microsoft.AnalysisServices.UnknownMemberBehavior.Visible;
                d.UnknownMemberName = "(Overige)";
                d.Source = new DataSourceViewBinding("Logistics");
                d.StorageMode = DimensionStorageMode.Molap;
                // When a fact key has no matching member, the error is ignored rather than failing
                // processing, and logging of key errors stops once the error limit is reached.
                d.ErrorConfiguration.KeyErrorLimitAction = KeyErrorLimitAction.StopLogging;
                d.ErrorConfiguration.KeyNotFound = Microsoft.AnalysisServices.ErrorOption.IgnoreError;
            }

            // artikelPara is a scratch reference shared by most single-use attributes below. Each
            // block reassigns it to the attribute it just added and uses it only inside that
            // block.
            DimensionAttribute artikelPara=null;

            // ar is reused the same way. An AttributeRelationship only records the ID of the
            // attribute it points to, so its target may be added later in the method. For example,
            // "NVRD Omzet" relates to "Omzettype", which is added well below it.
            AttributeRelationship ar;
            // The key attribute has seven key columns. Their count and order form the composite
            // key that the TE, TEF and TER granularity bindings at the end must match position by
            // position. It is the root of the relationship chains. Its own attribute hierarchy is
            // hidden. Its ID stays "Key Sales Attributes" after GetMapping renames it, and the
            // measure group code looks it up by that ID.
            DimensionAttribute key = d.Attributes.Add("Key Sales Attributes");
            key.Usage = AttributeUsage.Key;
            key.Name = GetMapping("Key Sales Attributes");
            key.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Sales Origin Type"));
            key.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Sales Origin Code"));
            key.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Posting Date"));
            key.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Sales Type"));
            key.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Item No_"));
            key.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "No_"));
            key.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Kleur"));
            // Key members show the Kleur column as their caption but are told apart by all seven
            // key columns, so two rows with equal Kleur remain separate members.
            key.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Kleur");
            key.AttributeHierarchyVisible = false;


            // artikel, together with nativeArtikel, filiaalArtikel, filiaalArtikel2, artikel2,
            // nativeArtikel2 and eArtikel declared further down, is kept in a variable for a
            // reason. After the merchandise loop, each one gets a relationship to the deepest
            // merchandise level of its family. All seven are created under the same "Item No_"
            // column check.
            DimensionAttribute artikel=null;
            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Item No_"))
            {
                // Artikel is keyed by the custom origin type and code, posting date, sales type
                // and item number. The same item number therefore yields one member per distinct
                // combination of those values: an item sold on two posting dates gives two
                // members. It shows Item No_ as its caption. The key relates to it directly, and
                // it is the lowest level of "Sales Details".
                artikel = d.Attributes.Add("Artikel");
                artikel.Name = GetMapping("Artikel");
                artikel.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Custom Sales Origin Type"));
                artikel.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Custom Sales Origin Code"));
                artikel.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Posting Date"));
                artikel.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Sales Type"));
                artikel.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Item No_"));
                artikel.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Item No_");
                artikel.AttributeHierarchyVisible = false;
                ar = new AttributeRelationship("Artikel");
                key.AttributeRelationships.Add(ar);
            }

            // name serves as both attribute ID and column name for the next two blocks. Order
            // Handling Type and Delivery Period are one-column attributes related straight to the
            // key. Unlike most attributes here, their attribute hierarchy visibility is left at
            // its default.
            string name = "Order Handling Type";
            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", name))
            {
                artikelPara = d.Attributes.Add(name);
                artikelPara.Name = GetMapping(name);
                artikelPara.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", name));
                ar = new AttributeRelationship(name);
                key.AttributeRelationships.Add(ar);
            }

            name = "Delivery Period";
            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", name))
            {
                artikelPara = d.Attributes.Add(name);
                artikelPara.Name = GetMapping(name);
                artikelPara.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", name));
                ar = new AttributeRelationship(name);
                key.AttributeRelationships.Add(ar);
            }

            // Artikelnr Leverancier and Submaat are one-column hidden attributes that serve as
            // relationship targets for Native Artikel. Copies with "2" and "e" IDs are added
            // later, so each item family has targets of its own.
            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Artikelnr Leverancier"))
            {
                artikelPara = d.Attributes.Add("Artikelnr Leverancier");
                artikelPara.Name = GetMapping("Artikelnr Leverancier");
                artikelPara.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Artikelnr Leverancier"));
                artikelPara.AttributeHierarchyVisible = false;
            }

            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Submaat"))
            {
                artikelPara = d.Attributes.Add("Submaat");
                artikelPara.Name = GetMapping("Submaat");
                artikelPara.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Submaat"));
                artikelPara.AttributeHierarchyVisible = false;
            }

            // Native Artikel differs from Artikel in its key. It uses "Native Sales Origin Type"
            // and "Sales Origin Code" instead of the custom type and code pair, and it is the item
            // level of "Native Sales Details".
            DimensionAttribute nativeArtikel=null;
            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Item No_"))
            {
                nativeArtikel = d.Attributes.Add("Native Artikel");
                nativeArtikel.Name = GetMapping("Native Artikel");
                nativeArtikel.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Native Sales Origin Type"));
                nativeArtikel.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Sales Origin Code"));
                nativeArtikel.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Posting Date"));
                nativeArtikel.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Sales Type"));
                nativeArtikel.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Item No_"));
                nativeArtikel.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Item No_");
                nativeArtikel.AttributeHierarchyVisible = false;
                // The relationship to Artikelnr Leverancier is added under the same column check
                // that created that attribute, so it never names an ID that was not added.
                ar = new AttributeRelationship("Artikelnr Leverancier");
                if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Artikelnr Leverancier")) nativeArtikel.AttributeRelationships.Add(ar);
                ar = new AttributeRelationship("Submaat");
                nativeArtikel.AttributeRelationships.Add(ar);
            }

            // Kleur Leverancier is a hidden one-column target for the relationship from Native
            // Kleur below.
            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Kleur Leverancier"))
            {
                artikelPara = d.Attributes.Add("Kleur Leverancier");
                artikelPara.Name = GetMapping("Kleur Leverancier");
                artikelPara.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Kleur Leverancier"));
                artikelPara.AttributeHierarchyVisible = false;
            }

            // Native Kleur uses the five Native Artikel key columns plus Kleur. Because its key
            // contains its parent's whole key, each colour member falls under exactly one Native
            // Artikel member. The key relates to it, and it relates up to Native Artikel, which
            // makes it the lowest level of "Native Sales Details".
            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Kleur"))
            {
                artikelPara = d.Attributes.Add("Native Kleur");
                artikelPara.Name = GetMapping("Native Kleur");
                artikelPara.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Native Sales Origin Type"));
                artikelPara.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Sales Origin Code"));
                artikelPara.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Posting Date"));
                artikelPara.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Sales Type"));
                artikelPara.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Item No_"));
                artikelPara.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Kleur"));
                artikelPara.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Kleur");
                artikelPara.AttributeHierarchyVisible = false;
                ar = new AttributeRelationship("Native Kleur");
                key.AttributeRelationships.Add(ar);
                ar = new AttributeRelationship("Native Artikel");
                artikelPara.AttributeRelationships.Add(ar);
                ar = new AttributeRelationship("Kleur Leverancier");
                // As with Native Artikel, the supplier colour link is only made when the column
                // that produced Kleur Leverancier exists.
                if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Kleur Leverancier")) artikelPara.AttributeRelationships.Add(ar);
            }

            // Filiaal Artikel puts Location Code first in its key. The same item therefore yields
            // one member for each combination of location, origin type and code, posting date and
            // sales type. It is the lowest level of "Filiaal Sales Details".
            DimensionAttribute filiaalArtikel=null;
            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Item No_"))
            {
                filiaalArtikel = d.Attributes.Add("Filiaal Artikel");
                filiaalArtikel.Name = GetMapping("Filiaal Artikel");
                filiaalArtikel.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Location Code"));
                filiaalArtikel.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Sales Origin Type"));
                filiaalArtikel.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Sales Origin Code"));
                filiaalArtikel.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Posting Date"));
                filiaalArtikel.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Sales Type"));
                filiaalArtikel.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Item No_"));
                filiaalArtikel.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Item No_");
                filiaalArtikel.AttributeHierarchyVisible = false;
                ar = new AttributeRelationship("Filiaal Artikel");
                key.AttributeRelationships.Add(ar);
            }

            // Filiaal Artikel2 has the same key without Posting Date, so one member covers an item
            // at a location across all posting dates. Every attribute with a "2" suffix follows
            // this rule and backs the hierarchies whose IDs end in "2".
            DimensionAttribute filiaalArtikel2=null;
            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Item No_"))
            {
                filiaalArtikel2 = d.Attributes.Add("Filiaal Artikel2");
                filiaalArtikel2.Name = GetMapping("Filiaal Artikel2");
                filiaalArtikel2.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Location Code"));
                filiaalArtikel2.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Sales Origin Type"));
                filiaalArtikel2.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Sales Origin Code"));
                filiaalArtikel2.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Sales Type"));
                filiaalArtikel2.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Item No_"));
                filiaalArtikel2.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Item No_");
                filiaalArtikel2.AttributeHierarchyVisible = false;
                ar = new AttributeRelationship("Filiaal Artikel2");
                key.AttributeRelationships.Add(ar);
            }

            // Artikel2 replaces Posting Date with "NVRD No_" compared with Artikel, and it is the
            // lowest level of "Sales Details 2".
            DimensionAttribute artikel2=null;
            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Item No_"))
            {
                artikel2 = d.Attributes.Add("Artikel2");
                artikel2.Name = GetMapping("Artikel2");
                artikel2.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Custom Sales Origin Type"));
                artikel2.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Custom Sales Origin Code"));
                artikel2.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Sales Type"));
                artikel2.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "NVRD No_"));
                artikel2.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Item No_"));
                artikel2.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Item No_");
                artikel2.AttributeHierarchyVisible = false;
                ar = new AttributeRelationship("Artikel2");
                key.AttributeRelationships.Add(ar);
            }

            // "Artikelnr Leverancier2" and "eArtikelnr Leverancier", in the next two blocks, read
            // the same column as "Artikelnr Leverancier". They need separate IDs because Native
            // Artikel2 and eArtikel each relate to a copy of their own.
            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Artikelnr Leverancier"))
            {
                artikelPara = d.Attributes.Add("Artikelnr Leverancier2");
                artikelPara.Name = GetMapping("Artikelnr Leverancier2");
                artikelPara.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Artikelnr Leverancier"));
                artikelPara.AttributeHierarchyVisible = false;
            }

            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Artikelnr Leverancier"))
            {
                artikelPara = d.Attributes.Add("eArtikelnr Leverancier");
                artikelPara.Name = GetMapping("eArtikelnr Leverancier");
                artikelPara.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Artikelnr Leverancier"));
                artikelPara.AttributeHierarchyVisible = false;
            }

            // Submaat2 and eSubmaat copy Submaat for the "2" and "e" families, which relate to
            // them below.
            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Submaat"))
            {
                artikelPara = d.Attributes.Add("Submaat2");
                artikelPara.Name = GetMapping("Submaat2");
                artikelPara.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Submaat"));
                artikelPara.AttributeHierarchyVisible = false;
            }

            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Submaat"))
            {
                artikelPara = d.Attributes.Add("eSubmaat");
                artikelPara.Name = GetMapping("eSubmaat");
                artikelPara.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Submaat"));
                artikelPara.AttributeHierarchyVisible = false;
            }

            // Native Artikel2 is the Native Artikel key without Posting Date and with NVRD No_
            // added. It relates to the "2" copies of the supplier attributes. The first of those
            // relationships is again guarded by the column check that created its target.
            DimensionAttribute nativeArtikel2=null;
            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Item No_"))
            {
                nativeArtikel2 = d.Attributes.Add("Native Artikel2");
                nativeArtikel2.Name = GetMapping("Native Artikel2");
                nativeArtikel2.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Native Sales Origin Type"));
                nativeArtikel2.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Sales Origin Code"));
                nativeArtikel2.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Sales Type"));
                nativeArtikel2.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "NVRD No_"));
                nativeArtikel2.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Item No_"));
                nativeArtikel2.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Item No_");
                nativeArtikel2.AttributeHierarchyVisible = false;
                ar = new AttributeRelationship("Artikelnr Leverancier2");
                if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Artikelnr Leverancier")) nativeArtikel2.AttributeRelationships.Add(ar);
                ar = new AttributeRelationship("Submaat2");
                nativeArtikel2.AttributeRelationships.Add(ar);
            }

            // eArtikel has the same key columns as Native Artikel2 but its own ID. This keeps the
            // "e" chain, which runs from eKleur through eArtikel and the e-levels to eEerste
            // Niveau and eOmzettype, apart from the native chain.
            DimensionAttribute eArtikel=null;
            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Item No_"))
            {
                eArtikel = d.Attributes.Add("eArtikel");
                eArtikel.Name = GetMapping("eArtikel");
                eArtikel.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Native Sales Origin Type"));
                eArtikel.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Sales Origin Code"));
                eArtikel.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Sales Type"));
                eArtikel.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "NVRD No_"));
                eArtikel.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Item No_"));
                eArtikel.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Item No_");
                eArtikel.AttributeHierarchyVisible = false;
                ar = new AttributeRelationship("eArtikelnr Leverancier");
                if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Artikelnr Leverancier")) eArtikel.AttributeRelationships.Add(ar);
                ar = new AttributeRelationship("eSubmaat");
                eArtikel.AttributeRelationships.Add(ar);
            }

            // Kleur Leverancier2 and eKleur Leverancier copy Kleur Leverancier as relationship
            // targets for Native Kleur2 and eKleur.
            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Kleur Leverancier"))
            {
                artikelPara = d.Attributes.Add("Kleur Leverancier2");
                artikelPara.Name = GetMapping("Kleur Leverancier2");
                artikelPara.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Kleur Leverancier"));
                artikelPara.AttributeHierarchyVisible = false;
            }

            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Kleur Leverancier"))
            {
                artikelPara = d.Attributes.Add("eKleur Leverancier");
                artikelPara.Name = GetMapping("eKleur Leverancier");
                artikelPara.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Kleur Leverancier"));
                artikelPara.AttributeHierarchyVisible = false;
            }

            // Native Kleur2 uses the five Native Artikel2 key columns plus Kleur and relates up to
            // Native Artikel2. The key relates to it, which makes it the lowest level of "Native
            // Sales Details 2".
            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Kleur"))
            {
                artikelPara = d.Attributes.Add("Native Kleur2");
                artikelPara.Name = GetMapping("Native Kleur2");
                artikelPara.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Native Sales Origin Type"));
                artikelPara.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Sales Origin Code"));
                artikelPara.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Sales Type"));
                artikelPara.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "NVRD No_"));
                artikelPara.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Item No_"));
                artikelPara.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Kleur"));
                artikelPara.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Kleur");
                artikelPara.AttributeHierarchyVisible = false;
                ar = new AttributeRelationship("Native Kleur2");
                key.AttributeRelationships.Add(ar);
                ar = new AttributeRelationship("Native Artikel2");
                artikelPara.AttributeRelationships.Add(ar);
                ar = new AttributeRelationship("Kleur Leverancier2");
                if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Kleur Leverancier")) artikelPara.AttributeRelationships.Add(ar);
            }

            // eKleur has the same key columns as Native Kleur2 under its own ID and relates up to
            // eArtikel. The key relates to it, but none of the hierarchies built here uses it as a
            // level.
            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Kleur"))
            {
                artikelPara = d.Attributes.Add("eKleur");
                artikelPara.Name = GetMapping("eKleur");
                artikelPara.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Native Sales Origin Type"));
                artikelPara.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Sales Origin Code"));
                artikelPara.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Sales Type"));
                artikelPara.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "NVRD No_"));
                artikelPara.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Item No_"));
                artikelPara.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Kleur"));
                artikelPara.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Kleur");
                artikelPara.AttributeHierarchyVisible = false;
                ar = new AttributeRelationship("eKleur");
                key.AttributeRelationships.Add(ar);
                ar = new AttributeRelationship("eArtikel");
                artikelPara.AttributeRelationships.Add(ar);
                ar = new AttributeRelationship("eKleur Leverancier");
                if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Kleur Leverancier")) artikelPara.AttributeRelationships.Add(ar);
            }

            // No is keyed by the custom origin type and code, posting date, sales type and No_,
            // and shows No_ as its caption. It relates only from the key.
            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "No_"))
            {
                artikelPara = d.Attributes.Add("No");
                artikelPara.Name = GetMapping("No");
                artikelPara.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Custom Sales Origin Type"));
                artikelPara.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Custom Sales Origin Code"));
                artikelPara.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Posting Date"));
                artikelPara.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Sales Type"));
                artikelPara.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "No_"));
                artikelPara.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "No_");
                artikelPara.AttributeHierarchyVisible = false;
                ar = new AttributeRelationship("No");
                key.AttributeRelationships.Add(ar);
            }

            // NVRD Omzet uses the Omzettype key columns plus NVRD No_, so each member falls under
            // one Omzettype member, and shows NVRD Description as its caption. It relates up to
            // Omzettype. In "Sales Details" it is the level directly above the merchandise levels,
            // and the first merchandise level relates to it.
            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "NVRD No_"))
            {
                artikelPara = d.Attributes.Add("NVRD Omzet");
                artikelPara.Name = GetMapping("NVRD Omzet");
                artikelPara.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Custom Sales Origin Type"));
                artikelPara.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Custom Sales Origin Code"));
                artikelPara.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Posting Date"));
                artikelPara.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Sales Type"));
                artikelPara.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "NVRD No_"));
                artikelPara.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "NVRD Description");
                artikelPara.AttributeHierarchyVisible = false;
                ar = new AttributeRelationship("Omzettype");
                artikelPara.AttributeRelationships.Add(ar);
            }

            // Native NVRD Omzet mirrors NVRD Omzet with the native origin columns and relates up
            // to Native Omzettype.
            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "NVRD No_"))
            {
                artikelPara = d.Attributes.Add("Native NVRD Omzet");
                artikelPara.Name = GetMapping("Native NVRD Omzet");
                artikelPara.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Native Sales Origin Type"));
                artikelPara.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Sales Origin Code"));
                artikelPara.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Posting Date"));
                artikelPara.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Sales Type"));
                artikelPara.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "NVRD No_"));
                artikelPara.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "NVRD Description");
                artikelPara.AttributeHierarchyVisible = false;
                ar = new AttributeRelationship("Native Omzettype");
                artikelPara.AttributeRelationships.Add(ar);

            }

            // Native Brand sits between Native NVRD Omzet and the first native merchandise level.
            // Its key is the Native NVRD Omzet key plus Brand Description Sort, and it shows Brand
            // Description as its caption. The first native level relates to it on the loop's first
            // pass.
            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Brand Description Sort"))
            {
                artikelPara = d.Attributes.Add("Native Brand");
                artikelPara.Name = GetMapping("Native Brand");
                artikelPara.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Native Sales Origin Type"));
                artikelPara.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Sales Origin Code"));
                artikelPara.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Posting Date"));
                artikelPara.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Sales Type"));
                artikelPara.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "NVRD No_"));
                artikelPara.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Brand Description Sort"));
                artikelPara.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Brand Description");
                artikelPara.AttributeHierarchyVisible = false;
                ar = new AttributeRelationship("Native NVRD Omzet");
                artikelPara.AttributeRelationships.Add(ar);
            }

            // Filiaal NVRD Omzet is keyed by posting date, location, origin type and code, sales
            // type and NVRD No_. It relates up to Filiaal Omzettype, whose key holds the same
            // columns minus NVRD No_.
            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "NVRD No_"))
            {
                artikelPara = d.Attributes.Add("Filiaal NVRD Omzet");
                artikelPara.Name = GetMapping("Filiaal NVRD Omzet");
                artikelPara.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Posting Date"));
                artikelPara.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Location Code"));
                artikelPara.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Sales Origin Type"));
                artikelPara.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Sales Origin Code"));
                artikelPara.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Sales Type"));
                artikelPara.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "NVRD No_"));
                artikelPara.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "NVRD Description");
                artikelPara.AttributeHierarchyVisible = false;
                ar = new AttributeRelationship("Filiaal Omzettype");
                artikelPara.AttributeRelationships.Add(ar);
            }

            // Filiaal NVRD Omzet2 is the same key without Posting Date and relates up to Filiaal
            // Omzettype2. Level 0 of the "Filiaal ...2" family relates to it.
            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "NVRD No_"))
            {
                artikelPara = d.Attributes.Add("Filiaal NVRD Omzet2");
                artikelPara.Name = GetMapping("Filiaal NVRD Omzet2");
                artikelPara.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Location Code"));
                artikelPara.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Sales Origin Type"));
                artikelPara.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Sales Origin Code"));
                artikelPara.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Sales Type"));
                artikelPara.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "NVRD No_"));
                artikelPara.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "NVRD Description");
                artikelPara.AttributeHierarchyVisible = false;
                ar = new AttributeRelationship("Filiaal Omzettype2");
                artikelPara.AttributeRelationships.Add(ar);
            }

            // NVRD Omzet2 is the NVRD Omzet key without Posting Date and relates up to Omzettype2.
            // Level 0 of the plain "2" family relates to it by ID in the loop below.
            DimensionAttribute nvrdOmzet2=null;
            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "NVRD No_"))
            {
                nvrdOmzet2 = d.Attributes.Add("NVRD Omzet2");
                nvrdOmzet2.Name = GetMapping("NVRD Omzet2");
                nvrdOmzet2.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Custom Sales Origin Type"));
                nvrdOmzet2.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Custom Sales Origin Code"));
                nvrdOmzet2.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Sales Type"));
                nvrdOmzet2.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "NVRD No_"));
                nvrdOmzet2.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "NVRD Description");
                nvrdOmzet2.AttributeHierarchyVisible = false;
                ar = new AttributeRelationship("Omzettype2");
                nvrdOmzet2.AttributeRelationships.Add(ar);
            }

            // Native NVRD Omzet2 relates up to Native Omzettype2, and Native Brand2 in the next
            // block relates up to it.
            DimensionAttribute nativeNvrdOmzet2=null;
            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "NVRD No_"))
            {
                nativeNvrdOmzet2 = d.Attributes.Add("Native NVRD Omzet2");
                nativeNvrdOmzet2.Name = GetMapping("Native NVRD Omzet2");
                nativeNvrdOmzet2.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Native Sales Origin Type"));
                nativeNvrdOmzet2.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Sales Origin Code"));
                nativeNvrdOmzet2.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Sales Type"));
                nativeNvrdOmzet2.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "NVRD No_"));
                nativeNvrdOmzet2.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "NVRD Description");
                nativeNvrdOmzet2.AttributeHierarchyVisible = false;
                ar = new AttributeRelationship("Native Omzettype2");
                nativeNvrdOmzet2.AttributeRelationships.Add(ar);
            }

            // Native Brand2 is Native Brand without Posting Date. Level 0 of the "Native ...2"
            // family relates to it.
            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Brand Description Sort"))
            {
                artikelPara = d.Attributes.Add("Native Brand2");
                artikelPara.Name = GetMapping("Native Brand2");
                artikelPara.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Native Sales Origin Type"));
                artikelPara.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Sales Origin Code"));
                artikelPara.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Sales Type"));
                artikelPara.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "NVRD No_"));
                artikelPara.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Brand Description Sort"));
                artikelPara.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Brand Description");
                artikelPara.AttributeHierarchyVisible = false;
                ar = new AttributeRelationship("Native NVRD Omzet2");
                artikelPara.AttributeRelationships.Add(ar);
            }

            // Sales Type is the only attribute here whose hierarchy visibility is set to true
            // explicitly. It is keyed by Sales Type alone and shows Sales Type Name as its
            // caption.
            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Sales Type Name"))
            {
                artikelPara = d.Attributes.Add("Sales Type");
                artikelPara.Name = GetMapping("Sales Type");
                artikelPara.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Sales Type"));
                artikelPara.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Sales Type Name");
                artikelPara.AttributeHierarchyVisible = true;
            }

            // Most attributes from here through eOmzettype key on Sales Type plus the columns of
            // the channel attribute they relate to, and all show Sales Type Name. For example,
            // Omzettype keys on custom origin type and code, posting date and sales type. That set
            // contains all three Verkoopkanaal key columns, so each Omzettype member falls under
            // one Verkoopkanaal member.
            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Sales Type Name"))
            {
                artikelPara = d.Attributes.Add("Omzettype");
                artikelPara.Name = GetMapping("Omzettype");
                artikelPara.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Custom Sales Origin Type"));
                artikelPara.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Custom Sales Origin Code"));
                artikelPara.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Posting Date"));
                artikelPara.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Sales Type"));
                artikelPara.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Sales Type Name");
                artikelPara.AttributeHierarchyVisible = false;
                ar = new AttributeRelationship("Verkoopkanaal");
                artikelPara.AttributeRelationships.Add(ar);
            }

            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Sales Type Name"))
            {
                artikelPara = d.Attributes.Add("Native Omzettype");
                artikelPara.Name = GetMapping("Native Omzettype");
                artikelPara.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Native Sales Origin Type"));
                artikelPara.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Sales Origin Code"));
                artikelPara.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Posting Date"));
                artikelPara.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Sales Type"));
                artikelPara.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Sales Type Name");
                artikelPara.AttributeHierarchyVisible = false;
                ar = new AttributeRelationship("Native Verkoopkanaal");
                artikelPara.AttributeRelationships.Add(ar);
            }

            // Filiaal Omzettype adds Sales Type to the four Filiaal Verkoopkanaal key columns
            // (posting date, location, origin type and code), keeping them in the same order.
            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Sales Type Name"))
            {
                artikelPara = d.Attributes.Add("Filiaal Omzettype");
                artikelPara.Name = GetMapping("Filiaal Omzettype");
                artikelPara.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Posting Date"));
                artikelPara.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Location Code"));
                artikelPara.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Sales Origin Type"));
                artikelPara.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Sales Origin Code"));
                artikelPara.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Sales Type"));
                artikelPara.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Sales Type Name");
                artikelPara.AttributeHierarchyVisible = false;
                ar = new AttributeRelationship("Filiaal Verkoopkanaal");
                artikelPara.AttributeRelationships.Add(ar);
            }

            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Sales Type Name"))
            {
                artikelPara = d.Attributes.Add("Filiaal Omzettype2");
                artikelPara.Name = GetMapping("Filiaal Omzettype2");
                artikelPara.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Location Code"));
                artikelPara.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Sales Origin Type"));
                artikelPara.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Sales Origin Code"));
                artikelPara.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Sales Type"));
                artikelPara.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Sales Type Name");
                artikelPara.AttributeHierarchyVisible = false;
                ar = new AttributeRelationship("Filiaal Verkoopkanaal2");
                artikelPara.AttributeRelationships.Add(ar);
            }

            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Sales Type Name"))
            {
                artikelPara = d.Attributes.Add("Omzettype2");
                artikelPara.Name = GetMapping("Omzettype2");
                artikelPara.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Custom Sales Origin Type"));
                artikelPara.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Custom Sales Origin Code"));
                artikelPara.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Sales Type"));
                artikelPara.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Sales Type Name");
                artikelPara.AttributeHierarchyVisible = false;
                ar = new AttributeRelationship("Verkoopkanaal2");
                artikelPara.AttributeRelationships.Add(ar);
            }

            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Sales Type Name"))
            {
                artikelPara = d.Attributes.Add("Native Omzettype2");
                artikelPara.Name = GetMapping("Native Omzettype2");
                artikelPara.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Native Sales Origin Type"));
                artikelPara.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Sales Origin Code"));
                artikelPara.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Sales Type"));
                artikelPara.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Sales Type Name");
                artikelPara.AttributeHierarchyVisible = false;
                ar = new AttributeRelationship("Native Verkoopkanaal2");
                artikelPara.AttributeRelationships.Add(ar);
            }

            // eOmzettype keys on Sales Type alone, so it has one member per sales type regardless
            // of origin, location or date. It is the top level of "Omzettypen", and eEerste Niveau
            // relates up to it.
            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Sales Type Name"))
            {
                artikelPara = d.Attributes.Add("eOmzettype");
                artikelPara.Name = GetMapping("eOmzettype");
                artikelPara.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Sales Type"));
                artikelPara.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Sales Type Name");
                artikelPara.AttributeHierarchyVisible = false;
            }

            // Periode and Filiaal Periode key on Posting Date and show the Date column as caption.
            // OrderBy.Key sorts members by the posting date value rather than by caption text.
            // There are two copies so the plain and Filiaal chains end at different IDs: both
            // Periode Verkoopkanaaltype variants relate to Periode, and Filiaal relates to Filiaal
            // Periode.
            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Date"))
            {
                artikelPara = d.Attributes.Add("Periode");
                artikelPara.Name = GetMapping("Periode");
                artikelPara.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Posting Date"));
                artikelPara.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Date");
                artikelPara.AttributeHierarchyVisible = false;
                artikelPara.OrderBy = OrderBy.Key;
            }

            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Date"))
            {
                artikelPara = d.Attributes.Add("Filiaal Periode");
                artikelPara.Name = GetMapping("Filiaal Periode");
                artikelPara.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Posting Date"));
                artikelPara.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Date");
                artikelPara.AttributeHierarchyVisible = false;
                artikelPara.OrderBy = OrderBy.Key;
            }

            // Verkoopkanaal is keyed by custom origin type, posting date and custom origin code,
            // and uses Custom Sales Origin Description as its caption. It relates up to Periode
            // Verkoopkanaaltype, whose two key columns it contains. Only Custom Sales Origin Code
            // is checked before this block runs.
            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Custom Sales Origin Code"))
            {
                artikelPara = d.Attributes.Add("Verkoopkanaal");
                artikelPara.Name = GetMapping("Verkoopkanaal");
                artikelPara.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Custom Sales Origin Type"));
                artikelPara.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Posting Date"));
                artikelPara.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Custom Sales Origin Code"));
                artikelPara.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Custom Sales Origin Description");
                artikelPara.AttributeHierarchyVisible = false;
                ar = new AttributeRelationship("Periode Verkoopkanaaltype");
                artikelPara.AttributeRelationships.Add(ar);
            }

            // Native Verkoopkanaal has the same shape on the native origin type and Sales Origin
            // Code, and relates up to Native Periode Verkoopkanaaltype.
            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Sales Origin Code"))
            {
                artikelPara = d.Attributes.Add("Native Verkoopkanaal");
                artikelPara.Name = GetMapping("Native Verkoopkanaal");
                artikelPara.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Native Sales Origin Type"));
                artikelPara.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Posting Date"));
                artikelPara.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Sales Origin Code"));
                artikelPara.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Sales Origin Description");
                artikelPara.AttributeHierarchyVisible = false;
                ar = new AttributeRelationship("Native Periode Verkoopkanaaltype");
                artikelPara.AttributeRelationships.Add(ar);
            }

            // Filiaal Verkoopkanaal is keyed by posting date, location, origin type and origin
            // code. It relates up to Filiaal Verkoopkanaaltype, whose key is the first three of
            // those columns.
            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Sales Origin Code"))
            {
                artikelPara = d.Attributes.Add("Filiaal Verkoopkanaal");
                artikelPara.Name = GetMapping("Filiaal Verkoopkanaal");
                artikelPara.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Posting Date"));
                artikelPara.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Location Code"));
                artikelPara.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Sales Origin Type"));
                artikelPara.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Sales Origin Code"));
                artikelPara.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Sales Origin Description");
                artikelPara.AttributeHierarchyVisible = false;
                ar = new AttributeRelationship("Filiaal Verkoopkanaaltype");
                artikelPara.AttributeRelationships.Add(ar);
            }

            // Filiaal Verkoopkanaal2 drops Posting Date and relates up to Filiaal
            // Verkoopkanaaltype2. It is also the second level of "Vestigingen".
            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Sales Origin Code"))
            {
                artikelPara = d.Attributes.Add("Filiaal Verkoopkanaal2");
                artikelPara.Name = GetMapping("Filiaal Verkoopkanaal2");
                artikelPara.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Location Code"));
                artikelPara.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Sales Origin Type"));
                artikelPara.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Sales Origin Code"));
                artikelPara.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Sales Origin Description");
                artikelPara.AttributeHierarchyVisible = false;
                ar = new AttributeRelationship("Filiaal Verkoopkanaaltype2");
                artikelPara.AttributeRelationships.Add(ar);
            }

            // Verkoopkanaal2 relates up to Verkoopkanaaltype, which keys on the custom origin type
            // alone. "Sales Details 2" therefore starts at Verkoopkanaaltype itself rather than at
            // a "2" copy.
            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Custom Sales Origin Code"))
            {
                artikelPara = d.Attributes.Add("Verkoopkanaal2");
                artikelPara.Name = GetMapping("Verkoopkanaal2");
                artikelPara.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Custom Sales Origin Type"));
                artikelPara.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Custom Sales Origin Code"));
                artikelPara.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Custom Sales Origin Description");
                artikelPara.AttributeHierarchyVisible = false;
                ar = new AttributeRelationship("Verkoopkanaaltype");
                artikelPara.AttributeRelationships.Add(ar);
            }

            // Native Verkoopkanaal2 is the only level of "Omnichannel" and the channel level of
            // "Native Sales Details 2". It relates up to Native Verkoopkanaaltype.
            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Sales Origin Code"))
            {
                artikelPara = d.Attributes.Add("Native Verkoopkanaal2");
                artikelPara.Name = GetMapping("Native Verkoopkanaal2");
                artikelPara.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Native Sales Origin Type"));
                artikelPara.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Sales Origin Code"));
                artikelPara.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Sales Origin Description");
                artikelPara.AttributeHierarchyVisible = false;
                ar = new AttributeRelationship("Native Verkoopkanaaltype");
                artikelPara.AttributeRelationships.Add(ar);
            }

            // eVerkoopkanaal takes its first key column from "Native Sales Origin Type2", not
            // "Native Sales Origin Type", and marks it NullProcessing.UnknownMember. Rows with a
            // null there go to the dimension's unknown member instead of being handled by the
            // default null processing. It has no relationships and is the only level of
            // "E-commerce".
            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Sales Origin Code"))
            {
                artikelPara = d.Attributes.Add("eVerkoopkanaal");
                artikelPara.Name = GetMapping("eVerkoopkanaal");
                var dataItem= CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Native Sales Origin Type2");
                dataItem.NullProcessing = NullProcessing.UnknownMember;
                artikelPara.KeyColumns.Add(dataItem);
                artikelPara.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Sales Origin Code"));
                artikelPara.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Sales Origin Description");
                artikelPara.AttributeHierarchyVisible = false;
            }

            // Verkoopkanaaltype and Native Verkoopkanaaltype (next block) key on the origin type
            // alone and show its type name. They are the top levels of "Sales Details 2" and
            // "Native Sales Details 2".
            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Custom Sales Origin Type"))
            {
                artikelPara = d.Attributes.Add("Verkoopkanaaltype");
                artikelPara.Name = GetMapping("Verkoopkanaaltype");
                artikelPara.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Custom Sales Origin Type"));
                artikelPara.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Custom Sales Origin Type Name");
                artikelPara.AttributeHierarchyVisible = false;
            }

            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Sales Origin Type"))
            {
                artikelPara = d.Attributes.Add("Native Verkoopkanaaltype");
                artikelPara.Name = GetMapping("Native Verkoopkanaaltype");
                artikelPara.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Native Sales Origin Type"));
                artikelPara.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Native Sales Origin Type Name");
                artikelPara.AttributeHierarchyVisible = false;
            }

            // Periode Verkoopkanaaltype keys on Posting Date plus the custom origin type and
            // relates up to Periode, whose only key column it contains. Its caption column is
            // built with CreateDataItemString instead of CreateDataItem, and the next three
            // attributes do the same.
            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Custom Sales Origin Type"))
            {
                artikelPara = d.Attributes.Add("Periode Verkoopkanaaltype");
                artikelPara.Name = GetMapping("Periode Verkoopkanaaltype");
                artikelPara.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Posting Date"));
                artikelPara.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Custom Sales Origin Type"));
                artikelPara.NameColumn = CreateDataItemString(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Custom Sales Origin Type Name");
                artikelPara.AttributeHierarchyVisible = false;
                ar = new AttributeRelationship("Periode");
                artikelPara.AttributeRelationships.Add(ar);
            }

            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Sales Origin Type"))
            {
                artikelPara = d.Attributes.Add("Native Periode Verkoopkanaaltype");
                artikelPara.Name = GetMapping("Native Periode Verkoopkanaaltype");
                artikelPara.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Posting Date"));
                artikelPara.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Native Sales Origin Type"));
                artikelPara.NameColumn = CreateDataItemString(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Native Sales Origin Type Name");
                artikelPara.AttributeHierarchyVisible = false;
                ar = new AttributeRelationship("Periode");
                artikelPara.AttributeRelationships.Add(ar);
            }

            // Filiaal Verkoopkanaaltype is keyed by posting date, location and origin type. That
            // key contains both Filiaal key columns, so it relates up to Filiaal.
            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Sales Origin Type"))
            {
                artikelPara = d.Attributes.Add("Filiaal Verkoopkanaaltype");
                artikelPara.Name = GetMapping("Filiaal Verkoopkanaaltype");
                artikelPara.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Posting Date"));
                artikelPara.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Location Code"));
                artikelPara.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Sales Origin Type"));
                artikelPara.NameColumn = CreateDataItemString(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Sales Origin Type Name");
                artikelPara.AttributeHierarchyVisible = false;
                ar = new AttributeRelationship("Filiaal");
                artikelPara.AttributeRelationships.Add(ar);
            }

            // Filiaal Verkoopkanaaltype2 relates up to Filiaal2, the location attribute that has
            // no posting date in its key.
            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Sales Origin Type"))
            {
                artikelPara = d.Attributes.Add("Filiaal Verkoopkanaaltype2");
                artikelPara.Name = GetMapping("Filiaal Verkoopkanaaltype2");
                artikelPara.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Location Code"));
                artikelPara.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Sales Origin Type"));
                artikelPara.NameColumn = CreateDataItemString(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Sales Origin Type Name");
                artikelPara.AttributeHierarchyVisible = false;
                ar = new AttributeRelationship("Filiaal2");
                artikelPara.AttributeRelationships.Add(ar);
            }


            // Filiaal is keyed by Posting Date and Location Code, and the latter is marked
            // NullProcessing.UnknownMember so rows without a location land on the unknown member.
            // It shows the Location column, sorts by key and relates up to Filiaal Periode. That
            // makes it the second level of "Filiaal Sales Details".
            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Location Code"))
            {
                artikelPara = d.Attributes.Add("Filiaal");
                artikelPara.Name = GetMapping("Filiaal");
                artikelPara.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Posting Date"));
                var dataItem = CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Location Code");
                dataItem.NullProcessing = NullProcessing.UnknownMember;
                artikelPara.KeyColumns.Add(dataItem);
                artikelPara.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Location");
                artikelPara.AttributeHierarchyVisible = false;
                artikelPara.OrderBy = OrderBy.Key;
                ar = new AttributeRelationship("Filiaal Periode");
                artikelPara.AttributeRelationships.Add(ar);
            }

            // Filiaal2 is the top level of "Filiaal Sales Details 2" and "Vestigingen". With
            // Location Code as its only key column, it has one member per location across all
            // dates, plus the unknown member for null codes.
            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Location Code"))
            {
                artikelPara = d.Attributes.Add("Filiaal2");
                artikelPara.Name = GetMapping("Filiaal2");
                var dataItem = CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Location Code");
                dataItem.NullProcessing = NullProcessing.UnknownMember;
                artikelPara.KeyColumns.Add(dataItem);
                artikelPara.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Location");
                artikelPara.AttributeHierarchyVisible = false;
                artikelPara.OrderBy = OrderBy.Key;
            }



            {
                // On each pass these variables hold the seven attributes for the current
                // merchandise level. dim is the plain one, dim2 Native, dim5 Filiaal, dim6 Filiaal
                // "2", dim4 plain "2", dim3 Native "2" and dim7 the "e" copy. On the first pass
                // only, dim8, dim9 and dim10 hold the three Eerste Niveau attributes.
                DimensionAttribute dim = null;
                DimensionAttribute dim2 = null;
                DimensionAttribute dim3 = null;
                DimensionAttribute dim4 = null;
                DimensionAttribute dim5 = null;
                DimensionAttribute dim6 = null;
                DimensionAttribute dim7 = null;
                DimensionAttribute dim8 = null;
                DimensionAttribute dim9 = null;
                DimensionAttribute dim10 = null;

                // previousLevel holds the description of the level handled on the previous pass,
                // so each later level can relate to its parent. After the loop it holds the
                // deepest level, which the item attributes relate to.
                string previousLevel = "";
                // MerchandiseLevels is walked from index 0, the top level, downward. With two
                // levels A and B, pass 0 adds A, Native A, Filiaal A, Filiaal A2, A2, Native A2,
                // eA and the three Eerste Niveau attributes. Pass 1 adds the same seven for B,
                // each related to its A counterpart. Afterwards Artikel relates to B, Native
                // Artikel to Native B, and so on.
                for (int i = 0; i < MerchandiseLevels.Count; i++)
                {
                    MerchandiseLevel m = MerchandiseLevels[i];

                    // The plain level attribute starts from the NVRD Omzet key columns, and the
                    // inner loop appends one column per level down to this one. Its name is the
                    // raw description, not passed through GetMapping. The caption comes from the
                    // column with that description, and ValueColumn from the column named
                    // description plus " Name".
                    dim = d.Attributes.Add(m.description);
                    dim.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Custom Sales Origin Type"));
                    dim.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Custom Sales Origin Code"));
                    dim.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Posting Date"));
                    dim.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Sales Type"));
                    dim.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "NVRD No_"));
                    dim.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", m.description);
                    dim.ValueColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", m.description + " Name");
                    dim.AttributeHierarchyVisible = false;


                    // The native copy adds Brand Description Sort to the base columns, so its key
                    // contains the whole Native Brand key. This lets the first native level relate
                    // up to Native Brand.
                    dim2 = d.Attributes.Add("Native " + m.description);
                    dim2.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales attributes", "Native Sales Origin Type"));
                    dim2.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales attributes", "Sales Origin Code"));
                    dim2.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales attributes", "Posting Date"));
                    dim2.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales attributes", "Sales Type"));
                    dim2.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales attributes", "NVRD No_"));
                    dim2.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales attributes", "Brand Description Sort"));
                    dim2.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales attributes", m.description);
                    dim2.ValueColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales attributes", m.description + " Name");
                    dim2.AttributeHierarchyVisible = false;

                    // The Filiaal copy starts from the Filiaal NVRD Omzet key columns in the same
                    // order. The Filiaal "2" copy that follows starts from the Filiaal NVRD Omzet2
                    // columns.
                    dim5 = d.Attributes.Add("Filiaal " + m.description);
                    dim5.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Posting Date"));
                    dim5.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Location Code"));
                    dim5.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Sales Origin Type"));
                    dim5.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Sales Origin Code"));
                    dim5.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Sales Type"));
                    dim5.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "NVRD No_"));
                    dim5.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", m.description);
                    dim5.ValueColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", m.description + " Name");
                    dim5.AttributeHierarchyVisible = false;

                    dim6 = d.Attributes.Add("Filiaal " + m.description + "2");
                    dim6.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Location Code"));
                    dim6.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Sales Origin Type"));
                    dim6.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Sales Origin Code"));
                    dim6.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Sales Type"));
                    dim6.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "NVRD No_"));
                    dim6.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", m.description);
                    dim6.ValueColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", m.description + " Name");
                    dim6.AttributeHierarchyVisible = false;


                    // The plain "2" copy starts from the NVRD Omzet2 key columns: custom origin
                    // type and code, sales type and NVRD No_.
                    dim4 = d.Attributes.Add(m.description + "2");
                    dim4.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Custom Sales Origin Type"));
                    dim4.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Custom Sales Origin Code"));
                    dim4.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Sales Type"));
                    dim4.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "NVRD No_"));
                    dim4.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", m.description);
                    dim4.ValueColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", m.description + " Name");
                    dim4.AttributeHierarchyVisible = false;

                    dim3 = d.Attributes.Add("Native " + m.description + "2");
                    dim3.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Native Sales Origin Type"));
                    dim3.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Sales Origin Code"));
                    dim3.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Sales Type"));
                    dim3.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "NVRD No_"));
                    dim3.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Brand Description Sort"));
                    dim3.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", m.description);
                    dim3.ValueColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", m.description + " Name");
                    dim3.AttributeHierarchyVisible = false;

                    // The "e" copy starts from Sales Type and NVRD No_ only, before the level
                    // columns are appended. This keeps it under the Sales Type-only eOmzettype at
                    // the top of "Omzettypen".
                    dim7 = d.Attributes.Add("e" + m.description);
                    dim7.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Sales Type"));
                    dim7.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "NVRD No_"));
                    dim7.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", m.description);
                    dim7.ValueColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", m.description + " Name");
                    dim7.AttributeHierarchyVisible = false;

                    // On the first pass three more attributes are made, all showing the
                    // EersteNiveau column. Eerste Niveau2 starts from the plain "2" base columns,
                    // eEerste Niveau from Sales Type and NVRD No_, and Filiaal Eerste Niveau2 from
                    // the Filiaal "2" base columns. On the second pass the level-1 attributes of
                    // those three families relate to them.
                    if (i == 0)
                    {
                        dim8 = d.Attributes.Add("Eerste Niveau2");
                        dim8.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Custom Sales Origin Type"));
                        dim8.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Custom Sales Origin Code"));
                        dim8.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Sales Type"));
                        dim8.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "NVRD No_"));
                        dim8.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "EersteNiveau");
                        dim8.AttributeHierarchyVisible = false;

                        dim9 = d.Attributes.Add("eEerste Niveau");
                        dim9.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Sales Type"));
                        dim9.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "NVRD No_"));
                        dim9.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "EersteNiveau");
                        dim9.AttributeHierarchyVisible = false;

                        dim10 = d.Attributes.Add("Filiaal Eerste Niveau2");
                        dim10.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Location Code"));
                        dim10.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Sales Origin Type"));
                        dim10.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Sales Origin Code"));
                        dim10.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "Sales Type"));
                        dim10.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "NVRD No_"));
                        dim10.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "EersteNiveau");
                        dim10.AttributeHierarchyVisible = false;
                    }
                    // Appends the key column of every level from the top down to the current one,
                    // so a level's key contains its parent's key. The column is "<description>
                    // Code" when the table has it, otherwise "<description>". Example: with levels
                    // A and B, a table with "A Code" and no "B Code" gives pass 0 the column A
                    // Code and pass 1 the columns A Code then B.
                    for (int j = 0; j <= i; j++)
                    {
                        MerchandiseLevel keyLevel = MerchandiseLevels[j];
                        string columnName = keyLevel.description + " Code";
                        if (!ExistsDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", columnName))
                        {
                            columnName = keyLevel.description;
                        }
                        dim.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", columnName));

                        dim2.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", columnName));

                        dim5.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", columnName));

                        dim6.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", columnName));
                        // On pass 0 the inner loop runs once, with j equal to 0. Filiaal Eerste
                        // Niveau2, Eerste Niveau2 and eEerste Niveau therefore each receive the
                        // EersteNiveau column where the level attributes receive the level-0
                        // column.
                        if (i == 0)
                        {
                            if (j ==0)
                            {
                                dim10.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "EersteNiveau"));
                            }
                            else
                            {
                                dim10.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", columnName));
                            }
                        }

                        dim4.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", columnName));
                        if (i == 0)
                        {
                            if (j == 0)
                            {
                                dim8.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "EersteNiveau"));
                            }
                            else
                            {
                                dim8.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", columnName));
                            }
                        }

                        dim3.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", columnName));

                        dim7.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", columnName));
                        if (i == 0)
                        {
                            if (j == 0)
                            {
                                // For eEerste Niveau, rows with a null EersteNiveau go to the
                                // unknown member rather than forming a member of their own.
                                var dataItem = CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", "EersteNiveau");
                                dataItem.NullProcessing = NullProcessing.UnknownMember;
                                dim9.KeyColumns.Add(dataItem);
                                
                            }
                            else
                            {
                                dim9.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Sales Attributes", columnName));
                            }
                        }
                    }

                    // Level 0 of each family relates to the attribute just above the merchandise
                    // levels in that family's hierarchy. Those are NVRD Omzet, Native Brand,
                    // Filiaal NVRD Omzet, Filiaal NVRD Omzet2, NVRD Omzet2 and Native Brand2.
                    // eEerste Niveau relates to eOmzettype. The level-0 "e" attribute gets no
                    // relationship on this pass.
                    if (i == 0)
                    {
                        ar = new AttributeRelationship("NVRD Omzet");
                        dim.AttributeRelationships.Add(ar);
                        ar = new AttributeRelationship("Native Brand");
                        dim2.AttributeRelationships.Add(ar);
                        ar = new AttributeRelationship("Filiaal NVRD Omzet");
                        dim5.AttributeRelationships.Add(ar);
                        ar = new AttributeRelationship("Filiaal NVRD Omzet2");
                        dim6.AttributeRelationships.Add(ar);
                        ar = new AttributeRelationship("NVRD Omzet2");
                        dim4.AttributeRelationships.Add(ar);
                        ar = new AttributeRelationship("Native Brand2");
                        dim3.AttributeRelationships.Add(ar);

                        ar = new AttributeRelationship("eOmzettype");
                        dim9.AttributeRelationships.Add(ar);
                    }

                    // On pass 1 the level-1 attributes of the Filiaal "2", plain "2" and "e"
                    // families also relate to the matching Eerste Niveau attribute, in addition to
                    // the level-0 parent added just below.
                    if (i == 1)
                    {
                        ar = new AttributeRelationship("Filiaal Eerste Niveau2");
                        dim6.AttributeRelationships.Add(ar);

                        ar = new AttributeRelationship("Eerste Niveau2");
                        dim4.AttributeRelationships.Add(ar);

                        ar = new AttributeRelationship("eEerste Niveau");
                        dim7.AttributeRelationships.Add(ar);
                    }

                    // Every later pass links each of the seven attributes to the previous level's
                    // attribute in the same family. The target ID is rebuilt from previousLevel
                    // with the same prefix and suffix used when that attribute was added. Changing
                    // a naming pattern therefore means changing it here, where the attribute is
                    // added, and in the hierarchy loops below.
                    if (i >0)
                    {
                        ar = new AttributeRelationship(previousLevel);
                        dim.AttributeRelationships.Add(ar);
                        ar = new AttributeRelationship("Native " + previousLevel);
                        dim2.AttributeRelationships.Add(ar);
                        ar = new AttributeRelationship("Filiaal " + previousLevel);
                        dim5.AttributeRelationships.Add(ar);
                        ar = new AttributeRelationship("Filiaal " + previousLevel + "2");
                        dim6.AttributeRelationships.Add(ar);
                        ar = new AttributeRelationship(previousLevel + "2");
                        dim4.AttributeRelationships.Add(ar);
                        ar = new AttributeRelationship("Native " + previousLevel + "2");
                        dim3.AttributeRelationships.Add(ar);

                        ar = new AttributeRelationship("e" + previousLevel);
                        dim7.AttributeRelationships.Add(ar);
                    }

                    // Updated only after the relationships above, so they still name the parent
                    // level.
                    previousLevel = MerchandiseLevels[i].description;
                }

                // After the loop, each item attribute hangs off the deepest level of its family,
                // which completes each chain from the key down through the merchandise levels.
                // These lines use the item references stored earlier, so they depend on the "Item
                // No_" checks having created those attributes.
                ar = new AttributeRelationship(previousLevel);
                artikel.AttributeRelationships.Add(ar);
                ar = new AttributeRelationship("Native " + previousLevel);
                nativeArtikel.AttributeRelationships.Add(ar);
                ar = new AttributeRelationship("Filiaal " + previousLevel);
                filiaalArtikel.AttributeRelationships.Add(ar);
                ar = new AttributeRelationship("Filiaal " + previousLevel+"2");
                filiaalArtikel2.AttributeRelationships.Add(ar);
                ar = new AttributeRelationship(previousLevel+"2");
                artikel2.AttributeRelationships.Add(ar);
                ar = new AttributeRelationship("Native " + previousLevel+"2");
                nativeArtikel2.AttributeRelationships.Add(ar);
                ar = new AttributeRelationship("e" + previousLevel);
                eArtikel.AttributeRelationships.Add(ar);

            }

            Microsoft.AnalysisServices.Hierarchy hier;

            // Each hierarchy gets a display name from GetMapping and a fixed ID. Its levels run
            // top-down and mirror, in reverse, the relationship chain built above. For "Sales
            // Details" the chain runs from Artikel to the deepest level, up through the other
            // levels to the first, then to NVRD Omzet, Omzettype, Verkoopkanaal, Periode
            // Verkoopkanaaltype and Periode.
            hier = d.Hierarchies.Add(GetMapping("Sales Details"), "Sales Details");
            hier.Description = "Per periode - Filiaal/Webshops/Kantoor.  Geen webzuilen, deze worden aangezien als een (fysiek) filiaal !";
            hier.Levels.Add(GetMapping("Periode"), "Periode").SourceAttributeID = "Periode";
            hier.Levels.Add(GetMapping("Verkoopkanaaltype"), "Periode Verkoopkanaaltype").SourceAttributeID = "Periode Verkoopkanaaltype";
            hier.Levels.Add(GetMapping("Verkoopkanaal"), "Verkoopkanaal").SourceAttributeID = "Verkoopkanaal";
            hier.Levels.Add(GetMapping("Omzettype"), "Omzettype").SourceAttributeID = "Omzettype";
            hier.Levels.Add(GetMapping("NVRD Omzet"), "NVRD Omzet").SourceAttributeID = "NVRD Omzet";
            // Merchandise levels are added by name only, using the raw description, and each
            // points at the plain level attribute with the same ID.
            foreach (MerchandiseLevel m in MerchandiseLevels)
            {
                hier.Levels.Add(m.description).SourceAttributeID = m.description;
            }
            hier.Levels.Add(GetMapping("Artikel"), "Artikel").SourceAttributeID = "Artikel";

            // "Native Sales Details" shares the Periode top level with "Sales Details" but then
            // follows the native chain. That chain includes Native Brand between Native NVRD Omzet
            // and the first native level and ends at Native Kleur.
            hier = d.Hierarchies.Add(GetMapping("Native Sales Details"), "Native Sales Details");
            hier.Description = "Per periode - Filiaal/Webshops/Webzuil/Kantoor.  Rechtstreeks uit de pure Turnover-tabel !";
            hier.Levels.Add(GetMapping("Periode"), "Periode").SourceAttributeID = "Periode";
            hier.Levels.Add(GetMapping("Verkoopkanaaltype"), "Native Periode Verkoopkanaaltype").SourceAttributeID = "Native Periode Verkoopkanaaltype";
            hier.Levels.Add(GetMapping("Verkoopkanaal"), "Native Verkoopkanaal").SourceAttributeID = "Native Verkoopkanaal";
            hier.Levels.Add(GetMapping("Omzettype"), "Native Omzettype").SourceAttributeID = "Native Omzettype";
            hier.Levels.Add(GetMapping("NVRD Omzet"), "Native NVRD Omzet").SourceAttributeID = "Native NVRD Omzet";
            hier.Levels.Add(GetMapping("Merk"), "Native Brand").SourceAttributeID = "Native Brand";
            foreach (MerchandiseLevel m in MerchandiseLevels)
            {
                hier.Levels.Add(m.description).SourceAttributeID = "Native " + m.description;
            }
            hier.Levels.Add(GetMapping("Artikel"), "Native Artikel").SourceAttributeID = "Native Artikel";
            hier.Levels.Add(GetMapping("Kleur"), "Native Kleur").SourceAttributeID = "Native Kleur";

            // "Filiaal Sales Details" starts with Filiaal Periode and Filiaal, then follows the
            // Filiaal chain down to Filiaal Artikel.
            hier = d.Hierarchies.Add(GetMapping("Filiaal Sales Details"), "Filiaal Sales Details");
            hier.Description = "Per periode - per Filiaal - Filiaal/Webzuil !";
            hier.Levels.Add(GetMapping("Periode"), "Filiaal Periode").SourceAttributeID = "Filiaal Periode";
            hier.Levels.Add(GetMapping("Filiaal"), "Filiaal").SourceAttributeID = "Filiaal";
            hier.Levels.Add(GetMapping("Verkoopkanaaltype"), "Filiaal Verkoopkanaaltype").SourceAttributeID = "Filiaal Verkoopkanaaltype";
            hier.Levels.Add(GetMapping("Verkoopkanaal"), "Filiaal Verkoopkanaal").SourceAttributeID = "Filiaal Verkoopkanaal";
            hier.Levels.Add(GetMapping("Omzettype"), "Filiaal Omzettype").SourceAttributeID = "Filiaal Omzettype";
            hier.Levels.Add(GetMapping("NVRD Omzet"), "Filiaal NVRD Omzet").SourceAttributeID = "Filiaal NVRD Omzet";
            foreach (MerchandiseLevel m in MerchandiseLevels)
            {
                hier.Levels.Add(m.description).SourceAttributeID = "Filiaal " + m.description;
            }
            hier.Levels.Add(GetMapping("Artikel"), "Filiaal Artikel").SourceAttributeID = "Filiaal Artikel";

            // This hierarchy and the two "2" hierarchies after it repeat their counterparts over
            // attributes whose keys omit Posting Date, so none of them has a period level.
            hier = d.Hierarchies.Add(GetMapping("Filiaal Sales Details 2"), "Filiaal Sales Details 2");
            hier.Description = "Totaal periode per Filiaal - Filiaal/Webzuil !";
            hier.Levels.Add(GetMapping("Filiaal"), "Filiaal2").SourceAttributeID = "Filiaal2";
            hier.Levels.Add(GetMapping("Verkoopkanaaltype"), "Filiaal Verkoopkanaaltype2").SourceAttributeID = "Filiaal Verkoopkanaaltype2";
            hier.Levels.Add(GetMapping("Verkoopkanaal"), "Filiaal Verkoopkanaal2").SourceAttributeID = "Filiaal Verkoopkanaal2";
            hier.Levels.Add(GetMapping("Omzettype"), "Filiaal Omzettype2").SourceAttributeID = "Filiaal Omzettype2";
            hier.Levels.Add(GetMapping("NVRD Omzet"), "Filiaal NVRD Omzet2").SourceAttributeID = "Filiaal NVRD Omzet2";
            foreach (MerchandiseLevel m in MerchandiseLevels)
            {
                hier.Levels.Add(m.description).SourceAttributeID = "Filiaal " + m.description + "2";
            }
            hier.Levels.Add(GetMapping("Artikel"), "Filiaal Artikel2").SourceAttributeID = "Filiaal Artikel2";


            hier = d.Hierarchies.Add(GetMapping("Sales Details 2"), "Sales Details 2");
            hier.Description = "Totaal periode - Filiaal/Webshops/Kantoor.  Geen webzuilen, deze worden aangezien als een (fysiek) filiaal !";
            hier.Levels.Add(GetMapping("Verkoopkanaaltype"), "Verkoopkanaaltype").SourceAttributeID = "Verkoopkanaaltype";
            hier.Levels.Add(GetMapping("Verkoopkanaal"), "Verkoopkanaal2").SourceAttributeID = "Verkoopkanaal2";
            hier.Levels.Add(GetMapping("Omzettype"), "Omzettype2").SourceAttributeID = "Omzettype2";
            hier.Levels.Add(GetMapping("NVRD Omzet"), "NVRD Omzet2").SourceAttributeID = "NVRD Omzet2";
            foreach (MerchandiseLevel m in MerchandiseLevels)
            {
                hier.Levels.Add(m.description).SourceAttributeID = m.description+ "2";
            }
            hier.Levels.Add(GetMapping("Artikel"), "Artikel2").SourceAttributeID = "Artikel2";

            hier = d.Hierarchies.Add(GetMapping("Native Sales Details 2"), "Native Sales Details 2");
            hier.Description = "Totaal periode - Filiaal/Webshops/Webzuil/Kantoor.  Rechtstreeks uit de pure Turnover-tabel !";
            hier.Levels.Add(GetMapping("Verkoopkanaaltype"), "Native Verkoopkanaaltype").SourceAttributeID = "Native Verkoopkanaaltype";
            hier.Levels.Add(GetMapping("Verkoopkanaal"), "Native Verkoopkanaal2").SourceAttributeID = "Native Verkoopkanaal2";
            hier.Levels.Add(GetMapping("Omzettype"), "Native Omzettype2").SourceAttributeID = "Native Omzettype2";
            hier.Levels.Add(GetMapping("NVRD Omzet"), "Native NVRD Omzet2").SourceAttributeID = "Native NVRD Omzet2";
            hier.Levels.Add(GetMapping("Merk"), "Native Brand2").SourceAttributeID = "Native Brand2";
            foreach (MerchandiseLevel m in MerchandiseLevels)
            {
                hier.Levels.Add(m.description).SourceAttributeID = "Native " + m.description + "2";
            }
            hier.Levels.Add(GetMapping("Artikel"), "Native Artikel2").SourceAttributeID = "Native Artikel2";
            hier.Levels.Add(GetMapping("Kleur"), "Native Kleur2").SourceAttributeID = "Native Kleur2";

            // Vestigingen, E-commerce, Omzettypen and Omnichannel are the short hierarchies the
            // cube leaves visible. Vestigingen reuses Filiaal2 and Filiaal Verkoopkanaal2, the
            // first and third levels of "Filiaal Sales Details 2".
            hier = d.Hierarchies.Add(GetMapping("Vestigingen"), "Vestigingen");
            hier.Description = "Filiaal/Webzuil !";
            hier.Levels.Add(GetMapping("Filiaal"), "Filiaal2").SourceAttributeID = "Filiaal2";
            hier.Levels.Add(GetMapping("Verkoopkanaal"), "Filiaal Verkoopkanaal2").SourceAttributeID = "Filiaal Verkoopkanaal2";

            hier = d.Hierarchies.Add(GetMapping("E-commerce"), "E-commerce");
            hier.Description = "Webshops/Webzuil.";
            hier.Levels.Add(GetMapping("Verkoopkanaal"), "eVerkoopkanaal").SourceAttributeID = "eVerkoopkanaal";

            // Omzettypen starts with eOmzettype and then lists the "e" levels, with the first
            // level's source replaced by eEerste Niveau. j1 counts passes to detect the first one.
            // With levels A and B, the levels are eOmzettype, then A with source eEerste Niveau,
            // then B with source eB.
            hier = d.Hierarchies.Add(GetMapping("Omzettypen"), "Omzettypen");
            hier.Description = "";
            hier.Levels.Add(GetMapping("Omzettype"), "eOmzettype").SourceAttributeID = "eOmzettype";
            int j1 = 0;
            foreach (MerchandiseLevel m in MerchandiseLevels)
            {
                if (j1 == 0) {
                    hier.Levels.Add(m.description).SourceAttributeID = "eEerste Niveau";
                }
                else
                {
                    hier.Levels.Add(m.description).SourceAttributeID = "e" + m.description;
                }
                j1 = j1 + 1;
            }

            hier = d.Hierarchies.Add(GetMapping("Omnichannel"), "Omnichannel");
            hier.Description = "Filiaal/Webshops/Webzuil/Kantoor.";
            hier.Levels.Add(GetMapping("Verkoopkanaal"), "Native Verkoopkanaal2").SourceAttributeID = "Native Verkoopkanaal2";

            // Reattaches the dimension to the cube. CubeDimensionCollection.Add takes a dimension
            // ID, so this relies on the dimension found or created above having the ID "Sales
            // Attributes".
            CubeDimension cd = c.Dimensions.Add("Sales Attributes");

            // Only the cube hierarchies with IDs Vestigingen, E-commerce, Omnichannel and
            // Omzettypen stay visible. Every other hierarchy on cd, including the six detail
            // hierarchies, is hidden.
            foreach (CubeHierarchy ch in cd.Hierarchies)
            {
                if (ch.HierarchyID == "Vestigingen" || ch.HierarchyID == "E-commerce" || ch.HierarchyID == "Omnichannel" || ch.HierarchyID == "Omzettypen")
                {
                    ch.Visible = true;
                }
                else
                {
                    ch.Visible = false;
                }
            }

            // TE, TEF and TER each get a regular link when present, at the granularity of the
            // attribute with ID "Key Sales Attributes". The seven fact columns bind to the seven
            // key columns by position, with "ACAVertical Component" in the slot that Kleur holds
            // in the key. Adding or reordering a key column requires the same change in all three
            // blocks.
            if (c.MeasureGroups.ContainsName("TE"))
            {
                RegularMeasureGroupDimension rmgd = new RegularMeasureGroupDimension(cd.ID);
                c.MeasureGroups.FindByName("TE").Dimensions.Add(rmgd);
                MeasureGroupAttribute mga = rmgd.Attributes.Add(cd.Dimension.Attributes.Find("Key Sales Attributes").ID);
                mga.Type = MeasureGroupAttributeType.Granularity;
                // Fact columns are taken from view, not from db.DataSourceViews[0], which the
                // dimension's columns use.
                mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact TE", "Sales Origin Type"));
                mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact TE", "Sales Origin Code"));
                mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact TE", "Posting Date"));
                mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact TE", "Sales Type"));
                mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact TE", "Item No_"));
                mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact TE", "No_"));
                mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact TE", "ACAVertical Component"));
            }

            if (c.MeasureGroups.ContainsName("TEF"))
            {
                RegularMeasureGroupDimension rmgd = new RegularMeasureGroupDimension(cd.ID);
                c.MeasureGroups.FindByName("TEF").Dimensions.Add(rmgd);
                MeasureGroupAttribute mga = rmgd.Attributes.Add(cd.Dimension.Attributes.Find("Key Sales Attributes").ID);
                mga.Type = MeasureGroupAttributeType.Granularity;
                mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact TEF", "Sales Origin Type"));
                mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact TEF", "Sales Origin Code"));
                mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact TEF", "Posting Date"));
                mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact TEF", "Sales Type"));
                mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact TEF", "Item No_"));
                mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact TEF", "No_"));
                mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact TEF", "ACAVertical Component"));
            }

            if (c.MeasureGroups.ContainsName("TER"))
            {
                RegularMeasureGroupDimension rmgd = new RegularMeasureGroupDimension(cd.ID);
                c.MeasureGroups.FindByName("TER").Dimensions.Add(rmgd);
                MeasureGroupAttribute mga = rmgd.Attributes.Add(cd.Dimension.Attributes.Find("Key Sales Attributes").ID);
                mga.Type = MeasureGroupAttributeType.Granularity;
                mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact TER", "Sales Origin Type"));
                mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact TER", "Sales Origin Code"));
                mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact TER", "Posting Date"));
                mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact TER", "Sales Type"));
                mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact TER", "Item No_"));
                mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact TER", "No_"));
                mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact TER", "ACAVertical Component"));
            }

            // Unit Price, Sales Line and Location get many-to-many links with TE as the
            // intermediate measure group, taken through c.MeasureGroups["TE"]. Each block checks
            // only its own group's name, so each also relies on a measure group with ID "TE" being
            // present.
            if (c.MeasureGroups.ContainsName("Unit Price"))
            {
                ManyToManyMeasureGroupDimension mmgd = new ManyToManyMeasureGroupDimension(cd.ID, c.MeasureGroups["TE"].ID);
                c.MeasureGroups.FindByName("Unit Price").Dimensions.Add(mmgd);
            }

            if (c.MeasureGroups.ContainsName("Sales Line"))
            {
                ManyToManyMeasureGroupDimension mmgd = new ManyToManyMeasureGroupDimension(cd.ID, c.MeasureGroups["TE"].ID);
                c.MeasureGroups.FindByName("Sales Line").Dimensions.Add(mmgd);
            }

            if (c.MeasureGroups.ContainsName("Location"))
            {
                ManyToManyMeasureGroupDimension mmgd = new ManyToManyMeasureGroupDimension(cd.ID, c.MeasureGroups["TE"].ID);
                c.MeasureGroups.FindByName("Location").Dimensions.Add(mmgd);
            }

        }
    }
}
