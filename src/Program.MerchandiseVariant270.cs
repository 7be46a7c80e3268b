/*
 * Rebuilds the "Merchandise Variant" dimension of the Analysis Services database in db and
 * attaches it again to the "Logistics" cube, but only when that cube already carries it.
 * UpdateMerchandiseVariant270 detaches the cube dimension, then clears or creates the database
 * dimension. It adds attributes bound to columns of "dbo_dim Item Attributes", many of them only
 * when ExistsDataItem finds their column. Relationships chain the key attribute Maat up through
 * colour, article and the configured MerchandiseLevels to brand and vendor attributes, and up to
 * four user hierarchies are laid over those chains. Finally the dimension is put back into the
 * cube after "Brand Model", linked at Maat granularity to each fact measure group, and offered in
 * the Logistics perspective; every change stays on the in-memory AMO objects, with no Update call
 * in this method.
 */
using System;
using AMO = Microsoft.AnalysisServices;
using Microsoft.AnalysisServices;

namespace jaldatec
{

    static partial class Program
    {

        /// <summary>
        /// Needs the shared db, view, wait and MerchandiseLevels to be set before it runs. Every
        /// dimension column is read from db.DataSourceViews[0], while every fact-side key column is
        /// read from view. Relationships, OrderByAttributeID and SourceAttributeID values below
        /// repeat the strings passed to Attributes.Add, not the captions set through Name and
        /// GetMapping. Renaming an Add string therefore means changing every place that refers to
        /// it.
        /// </summary>
        static void UpdateMerchandiseVariant270()
        {
            // The cube is looked up by ID. When the database has no "Logistics" cube, the method
            // returns at once and changes nothing at all.
            Microsoft.AnalysisServices.Cube cube = db.Cubes.Find("Logistics");
            if (cube == null) return;

            //remove from cube if exists
            CubeDimension cubedim = cube.Dimensions.Find("Merchandise Variant");
            // Only a cube that already carries "Merchandise Variant" is updated. When that link is
            // absent, the method returns before touching the database dimension, so it never adds
            // the dimension to a cube that did not have it.
            if (cubedim == null) return;
            // Detached here and added back near the end, with new measure group links, once the
            // database dimension has been rebuilt.
            cube.Dimensions.Remove(cubedim);

            wait.Message("Updating [Merchandise Variant]");

            //update or create dimension
            Microsoft.AnalysisServices.Dimension dimension = db.Dimensions.Find("Merchandise Variant");
            // An existing dimension keeps its Source, storage mode, unknown member and error
            // settings, because those are set only in the else branch. Emptying Hierarchies and
            // Attributes means that, after the rebuild, the dimension holds exactly what is added
            // below and nothing left over.
            if (dimension != null)
            {
                dimension.Hierarchies.Clear();
                dimension.Attributes.Clear();
            }
            else
            {
                // A new dimension gets a hidden unknown member whose caption comes from
                // GetMapping. It is stored as MOLAP.
                dimension = db.Dimensions.Add("Merchandise Variant");

                dimension.Type = DimensionType.Regular;
                dimension.UnknownMember = UnknownMemberBehavior.Hidden;
                dimension.UnknownMemberName = GetMapping("(Overige)");

                // The Source binding names the data source view "Logistics" by ID, while the
                // attribute columns below come from db.DataSourceViews[0].
                dimension.Source = new Microsoft.AnalysisServices.DataSourceViewBinding("Logistics");
                dimension.StorageMode = DimensionStorageMode.Molap;

                // Key errors do not halt processing. A missing key is ignored, and once the key
                // error limit is reached processing goes on but further errors are not logged.
                dimension.ErrorConfiguration = new Microsoft.AnalysisServices.ErrorConfiguration();
                dimension.ErrorConfiguration.KeyErrorLimitAction = KeyErrorLimitAction.StopLogging;
                dimension.ErrorConfiguration.KeyNotFound = ErrorOption.IgnoreError;
            }

            //Add attributes
            DimensionAttribute dimattr;

            //Maat Sort is used to sort Maat

            dimattr = dimension.Attributes.Add("Maat Sort"); dimattr.Name = GetMapping("Maat Sort");
            // A hidden helper whose key only sets the display order of Maat through
            // OrderByAttributeID. Ordering by another attribute's key needs a relationship from
            // the ordered attribute to it, and Maat adds that relationship.
            dimattr.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Horizontal Component Sort"));
            dimattr.AttributeHierarchyVisible = false;

            // CMaatbalk exists only when the "Horizontal Component Group" column is found. The
            // relationship from Maat to it is added further down under the same check, so both
            // appear or neither does.
            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Horizontal Component Group")) //2.7
            {
                dimattr = dimension.Attributes.Add("CMaatbalk"); dimattr.Name = GetMapping("CMaatbalk");
                dimattr.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Horizontal Component Group")); //2.7
                dimattr.AttributeHierarchyVisible = false;
            }

            //Kleur Sort is used to sort Kleur
            dimattr = dimension.Attributes.Add("Kleur Sort"); dimattr.Name = GetMapping("Kleur Sort");
            // Kleur Sort and ML Kleur Sort bind the same column but are separate attributes. Kleur
            // and ML Kleur each order by a sort attribute that they relate to directly.
            dimattr.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Vertical Component Sort"));
            dimattr.AttributeHierarchyVisible = false;

            //ML Kleur Sort is used to sort ML Kleur
            dimattr = dimension.Attributes.Add("ML Kleur Sort"); dimattr.Name = GetMapping("ML Kleur Sort");
            dimattr.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Vertical Component Sort"));
            dimattr.AttributeHierarchyVisible = false;

            //Maat is composed of Vertical Component Code, Horizontal Component Code and Item No_
            dimattr = dimension.Attributes.Add("Maat"); dimattr.Usage = AttributeUsage.Key; dimattr.Name = GetMapping("Maat");
            // Usage Key makes Maat the dimension's key attribute, so every measure group link at
            // the end joins at this grain. Members are shown in the order of the Maat Sort key,
            // not in the order of their own key.
            dimattr.OrderBy = OrderBy.AttributeKey; dimattr.OrderByAttributeID = "Maat Sort";
            // The three-column key makes a Maat member unique per item and vertical component,
            // while its caption is only the horizontal component. For example, item 100 with
            // vertical A and horizontal M, and item 100 with vertical B and horizontal M, are two
            // members that are both shown as M. The fact links at the end supply their columns in
            // this same order: item, vertical, horizontal.
            dimattr.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Item No_"));
            dimattr.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Vertical Component"));
            dimattr.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Horizontal Component")); //2.7
            dimattr.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Horizontal Component"); //2.7
            AttributeRelationship rel = new AttributeRelationship("Maat Sort"); dimattr.AttributeRelationships.Add(rel);
            dimattr.AttributeHierarchyVisible = false;
            // Kept because dimattr is reused for each new attribute, while more relationships from
            // Maat are attached later.
            DimensionAttribute attrMaat = dimattr;

            // Relationships name attribute IDs, and both targets here are added further down. ML
            // Kleur is added unconditionally, and Kleur Leverancier2 under the same two-column
            // check used on this line.
            rel = new AttributeRelationship("ML Kleur"); attrMaat.AttributeRelationships.Add(rel);
            rel = new AttributeRelationship("Kleur Leverancier2"); if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Kleur Leverancier") && ExistsDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Artikelnr Leverancier")) attrMaat.AttributeRelationships.Add(rel);

            //Kleur is composed of Vertical Component Code and Item No_
            dimattr = dimension.Attributes.Add("Kleur"); dimattr.Name = GetMapping("Kleur");
            // Kleur is keyed by item and vertical component, takes its caption from Kleur_omschr
            // and is ordered by Kleur Sort. Its own attribute hierarchy is hidden, so users reach
            // it through the user hierarchies built at the end.
            dimattr.OrderBy = OrderBy.AttributeKey; dimattr.OrderByAttributeID = "Kleur Sort";
            dimattr.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Item No_"));
            dimattr.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Vertical Component"));
            dimattr.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Kleur_omschr");
            rel = new AttributeRelationship("Kleur Sort"); dimattr.AttributeRelationships.Add(rel);
            dimattr.AttributeHierarchyVisible = false;
            // Kept for the relationships to Kleur Leverancier, Kleur Picture and Artikel that are
            // added below.
            DimensionAttribute attrKlr = dimattr;

            //Kleur Leverancier
            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Kleur Leverancier"))
            {
                // A single-column attribute related directly to Kleur, so each Kleur member
                // carries one Kleur Leverancier value.
                dimattr = dimension.Attributes.Add("Kleur Leverancier"); dimattr.Name = GetMapping("Kleur Leverancier");
                dimattr.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Kleur Leverancier"));
                rel = new AttributeRelationship("Kleur Leverancier"); attrKlr.AttributeRelationships.Add(rel);
            }

            //Kleur Leverancier2
            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Kleur Leverancier") && ExistsDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Artikelnr Leverancier"))
            {
                // The key of brand sort, supplier article number and supplier colour makes the
                // same supplier colour distinct under each brand and article. Colour X under
                // article 1 and colour X under article 2 become two members, both with the caption
                // X. This attribute is the third level of the Merk ArtLev KlrLev Maat hierarchy.
                dimattr = dimension.Attributes.Add("Kleur Leverancier2"); dimattr.Name = GetMapping("Kleur Leverancier2");
                dimattr.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Brand Description Sort"));
                dimattr.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Artikelnr Leverancier"));
                dimattr.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Kleur Leverancier"));
                dimattr.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Kleur Leverancier");
                dimattr.AttributeHierarchyVisible = false;
                // Links upward to Artikelnr Leverancier2, which is created only when Artikelnr
                // Leverancier exists. This block's check includes that column, so the target is
                // always present.
                rel = new AttributeRelationship("Artikelnr Leverancier2"); dimattr.AttributeRelationships.Add(rel);
            }

            //Kleur Picture
            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Picture Url"))
            {
                // Related from Kleur, so a picture is found per colour. The CPicture attribute
                // further down binds the same column for Artikel.
                dimattr = dimension.Attributes.Add("Kleur Picture"); dimattr.Name = GetMapping("Kleur Picture");
                dimattr.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Picture Url"));
                rel = new AttributeRelationship("Kleur Picture"); attrKlr.AttributeRelationships.Add(rel);
            }

            // Added here because attrMaat is now available, using the same column check as the
            // CMaatbalk attribute created above.
            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Horizontal Component Group")) //2.7
            {
                rel = new AttributeRelationship("CMaatbalk"); attrMaat.AttributeRelationships.Add(rel);
            }

            //Artikel related to Merchandiseleverancier
            dimattr = dimension.Attributes.Add("Artikel"); dimattr.Name = GetMapping("Artikel");
            // Artikel, keyed by Item No_ and captioned by Item Description, is the hub that the
            // item-level C attributes and the merchandise levels hang from. Kleur relates to it
            // just below.
            dimattr.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Item No_"));
            dimattr.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Item Description");
            dimattr.AttributeHierarchyVisible = false;
            DimensionAttribute attrArt = dimattr;
            rel = new AttributeRelationship("Artikel"); attrKlr.AttributeRelationships.Add(rel);
            // In each conditional pair, the relationship tests the same column as the block
            // further down that creates its target attribute. A relationship is therefore added
            // exactly when its target exists, and changing one check means changing its partner
            // too.
            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Artikelnr Leverancier"))
            {
                rel = new AttributeRelationship("CArtikelnr Leverancier"); dimattr.AttributeRelationships.Add(rel);
            }
            // CCollection and CDoelgroep are related without a check, because their attributes are
            // also added without one further down.
            rel = new AttributeRelationship("CCollection"); dimattr.AttributeRelationships.Add(rel);
            rel = new AttributeRelationship("CDoelgroep"); dimattr.AttributeRelationships.Add(rel);
            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Item No_"))
            {
                rel = new AttributeRelationship("CItem No"); dimattr.AttributeRelationships.Add(rel);
            }
            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Item Des"))
            {
                rel = new AttributeRelationship("CItem Des"); dimattr.AttributeRelationships.Add(rel);
            }
            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Item Des2"))
            {
                rel = new AttributeRelationship("CItem Des2"); dimattr.AttributeRelationships.Add(rel);
            }
            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Brand Code"))
            {
                rel = new AttributeRelationship("CBrand Code"); dimattr.AttributeRelationships.Add(rel);
            }
            // From here on the attribute is created and related to Artikel in one block, so no
            // separate check has to be kept in step.
            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "ACAItem Status"))
            {
                dimattr = dimension.Attributes.Add("CItem Status"); dimattr.Name = GetMapping("CItem Status");
                dimattr.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "ACAItem Status"));
                rel = new AttributeRelationship("CItem Status"); attrArt.AttributeRelationships.Add(rel);
            }
            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "ACAItem Type"))
            {
                dimattr = dimension.Attributes.Add("CItem Type"); dimattr.Name = GetMapping("CItem Type");
                dimattr.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "ACAItem Type"));
                rel = new AttributeRelationship("CItem Type"); attrArt.AttributeRelationships.Add(rel);
            }
            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Brochure"))
            {
                dimattr = dimension.Attributes.Add("CBrochure"); dimattr.Name = GetMapping("CBrochure");
                dimattr.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Brochure"));
                rel = new AttributeRelationship("CBrochure"); attrArt.AttributeRelationships.Add(rel);
            }
            // The relationship object is always built but only attached when the column exists.
            // CSeason and CPicture use the same one-line pattern.
            rel = new AttributeRelationship("CComponent 3"); if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Component 3")) attrArt.AttributeRelationships.Add(rel);
            rel = new AttributeRelationship("CLeverancier"); attrArt.AttributeRelationships.Add(rel);
            rel = new AttributeRelationship("CMerk"); attrArt.AttributeRelationships.Add(rel);
            rel = new AttributeRelationship("CSeason"); if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Season")) attrArt.AttributeRelationships.Add(rel);
            rel = new AttributeRelationship("CPicture"); if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Picture Url")) attrArt.AttributeRelationships.Add(rel);
            // CComponent 4 to 10 and CModel are related unconditionally, like their attributes,
            // which are also added without a check.
            rel = new AttributeRelationship("CComponent 4"); attrArt.AttributeRelationships.Add(rel);
            rel = new AttributeRelationship("CComponent 5"); attrArt.AttributeRelationships.Add(rel);
            rel = new AttributeRelationship("CComponent 6"); attrArt.AttributeRelationships.Add(rel);
            rel = new AttributeRelationship("CComponent 7"); attrArt.AttributeRelationships.Add(rel);
            rel = new AttributeRelationship("CComponent 8"); attrArt.AttributeRelationships.Add(rel);
            rel = new AttributeRelationship("CComponent 9"); attrArt.AttributeRelationships.Add(rel);
            rel = new AttributeRelationship("CComponent 10"); attrArt.AttributeRelationships.Add(rel);
            rel = new AttributeRelationship("CModel"); attrArt.AttributeRelationships.Add(rel);
            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Deelseizoen"))
            {
                rel = new AttributeRelationship("CDeelseizoen"); attrArt.AttributeRelationships.Add(rel);
            }
            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Materiaal"))
            {
                rel = new AttributeRelationship("CMateriaal"); attrArt.AttributeRelationships.Add(rel);
            }
            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Submaat"))
            {
                rel = new AttributeRelationship("CSubmaat"); attrArt.AttributeRelationships.Add(rel);
            }
            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Maat_bereik"))
            {
                rel = new AttributeRelationship("CMaatbereik"); attrArt.AttributeRelationships.Add(rel);
            }

            // Two attributes come from Artikelnr Leverancier. CArtikelnr Leverancier is keyed by
            // the number alone and is related from Artikel. Artikelnr Leverancier2 puts Brand
            // Description Sort in front of the number, so the same supplier number under two
            // brands gives two members; it feeds the Merk ArtLev KlrLev Maat hierarchy.
            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Artikelnr Leverancier"))
            {
                dimattr = dimension.Attributes.Add("CArtikelnr Leverancier"); dimattr.Name = GetMapping("CArtikelnr Leverancier");
                dimattr.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Artikelnr Leverancier"));
            }
            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Artikelnr Leverancier"))
            {
                dimattr = dimension.Attributes.Add("Artikelnr Leverancier2"); dimattr.Name = GetMapping("Artikelnr Leverancier2");
                dimattr.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Brand Description Sort"));
                dimattr.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Artikelnr Leverancier"));
                dimattr.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Artikelnr Leverancier");
                dimattr.AttributeHierarchyVisible = false;
                // Brand2 is added unconditionally below, so this relationship always has its
                // target.
                rel = new AttributeRelationship("Brand2"); dimattr.AttributeRelationships.Add(rel);
            }

            // Keyed by the code column and captioned by its description column. Attributes such as
            // CDoelgroep and the components, which have no NameColumn, show their key value as
            // caption.
            dimattr = dimension.Attributes.Add("CCollection"); dimattr.Name = GetMapping("CCollection");
            dimattr.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Collection"));
            dimattr.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Collection Description");

            dimattr = dimension.Attributes.Add("CDoelgroep"); dimattr.Name = GetMapping("CDoelgroep");
            dimattr.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Doelgroep"));

            dimattr = dimension.Attributes.Add("CComponent 4"); dimattr.Name = GetMapping("CComponent 4");
            dimattr.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Component 4"));

            dimattr = dimension.Attributes.Add("CComponent 5"); dimattr.Name = GetMapping("CComponent 5");
            dimattr.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Component 5"));

            dimattr = dimension.Attributes.Add("CComponent 6"); dimattr.Name = GetMapping("CComponent 6");
            dimattr.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Component 6"));

            dimattr = dimension.Attributes.Add("CComponent 7"); dimattr.Name = GetMapping("CComponent 7");
            dimattr.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Component 7"));

            dimattr = dimension.Attributes.Add("CComponent 8"); dimattr.Name = GetMapping("CComponent 8");
            dimattr.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Component 8"));

            dimattr = dimension.Attributes.Add("CComponent 9"); dimattr.Name = GetMapping("CComponent 9");
            dimattr.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Component 9"));

            dimattr = dimension.Attributes.Add("CComponent 10"); dimattr.Name = GetMapping("CComponent 10");
            dimattr.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Component 10"));

            dimattr = dimension.Attributes.Add("CModel"); dimattr.Name = GetMapping("CModel");
            dimattr.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Model"));

            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Item No_"))
            {
                dimattr = dimension.Attributes.Add("CItem No"); dimattr.Name = GetMapping("CItem No");
                dimattr.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Item No_"));
            }
            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Item Des"))
            {
                dimattr = dimension.Attributes.Add("CItem Des"); dimattr.Name = GetMapping("CItem Des");
                dimattr.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Item Des"));
            }
            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Item Des2"))
            {
                dimattr = dimension.Attributes.Add("CItem Des2"); dimattr.Name = GetMapping("CItem Des2");
                dimattr.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Item Des2"));
            }
            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Brand Code"))
            {
                dimattr = dimension.Attributes.Add("CBrand Code"); dimattr.Name = GetMapping("CBrand Code");
                dimattr.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Brand Code"));
            }
            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Component 3"))
            {
                dimattr = dimension.Attributes.Add("CComponent 3"); dimattr.Name = GetMapping("CComponent 3");
                dimattr.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Component 3"));
            }
            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Deelseizoen"))
            {
                dimattr = dimension.Attributes.Add("CDeelseizoen"); dimattr.Name = GetMapping("CDeelseizoen");
                dimattr.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Deelseizoen"));
            }

            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Materiaal"))
            {
                dimattr = dimension.Attributes.Add("CMateriaal"); dimattr.Name = GetMapping("CMateriaal");
                dimattr.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Materiaal"));
            }

            // Two attributes bind Submaat Sort. The hidden Submaat Sort only orders CSubmaat,
            // while CSubmaat Sort is visible and related to Artikel.
            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Submaat Sort"))
            {
                dimattr = dimension.Attributes.Add("Submaat Sort"); dimattr.Name = GetMapping("Submaat Sort");
                dimattr.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Submaat Sort"));
                dimattr.AttributeHierarchyVisible = false;
            }

            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Submaat Sort"))
            {
                dimattr = dimension.Attributes.Add("CSubmaat Sort"); dimattr.Name = GetMapping("CSubmaat Sort");
                dimattr.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Submaat Sort"));
                rel = new AttributeRelationship("CSubmaat Sort"); attrArt.AttributeRelationships.Add(rel);
            }

            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Submaat"))
            {
                dimattr = dimension.Attributes.Add("CSubmaat"); dimattr.Name = GetMapping("CSubmaat");
                dimattr.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Submaat"));
                // CSubmaat is ordered by Submaat Sort only when that column exists. The
                // relationship comes with it, because ordering by another attribute's key needs
                // that attribute to be related.
                if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Submaat Sort"))
                {
                    dimattr.OrderBy = OrderBy.AttributeKey;
                    dimattr.OrderByAttributeID = "Submaat Sort";

                    rel = new AttributeRelationship("Submaat Sort"); dimattr.AttributeRelationships.Add(rel);
                }
            }

            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Maat_bereik"))
            {
                dimattr = dimension.Attributes.Add("CMaatbereik"); dimattr.Name = GetMapping("CMaatbereik");
                dimattr.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Maat_bereik"));
            }

            //Picture
            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Picture Url"))
            {
                dimattr = dimension.Attributes.Add("CPicture"); dimattr.Name = GetMapping("CPicture");
                dimattr.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Picture Url"));
            }

            //Vendor
            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Vendor Description Sort"))
            {
                // The vendor and brand C attributes use the sort column as key and the description
                // as caption. Members are therefore told apart by the sort value even where two
                // descriptions read the same.
                dimattr = dimension.Attributes.Add("CLeverancier"); dimattr.Name = GetMapping("CLeverancier");
                dimattr.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Vendor Description Sort"));
                dimattr.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Vendor Description");
            }

            //Brand
            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Brand Description Sort"))
            {
                dimattr = dimension.Attributes.Add("CMerk"); dimattr.Name = GetMapping("CMerk");
                dimattr.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Brand Description Sort"));
                dimattr.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Brand Description");
            }

            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Season"))
            {
                dimattr = dimension.Attributes.Add("CSeason"); dimattr.Name = GetMapping("CSeason");
                dimattr.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Season"));
                dimattr.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Season Description");
            }
            // CTheme follows the same code-and-description pattern as CSeason and is related to
            // Artikel inside its own block.
            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Theme"))
            {
                dimattr = dimension.Attributes.Add("CTheme"); dimattr.Name = GetMapping("CTheme");
                dimattr.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Theme"));
                dimattr.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Theme Description");
                rel = new AttributeRelationship("CTheme"); attrArt.AttributeRelationships.Add(rel);
            }

            //ML Kleur
            dimattr = dimension.Attributes.Add("ML Kleur"); dimattr.Name = GetMapping("ML Kleur");
            // The key of vendor sort, brand sort, item and vertical component makes ML Kleur the
            // colour level beneath ML Artikel, whose key is the first three of those columns. It
            // relates up to ML Artikel and across to Kleur, and because Maat relates to it, the
            // key attribute reaches Kleur through ML Kleur.
            dimattr.OrderBy = OrderBy.AttributeKey; dimattr.OrderByAttributeID = "ML Kleur Sort";
            dimattr.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Vendor Description Sort"));
            dimattr.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Brand Description Sort"));
            dimattr.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Item No_"));
            dimattr.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Vertical Component"));
            dimattr.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Kleur_omschr");
            rel = new AttributeRelationship("ML Kleur Sort"); dimattr.AttributeRelationships.Add(rel);
            rel = new AttributeRelationship("ML Artikel"); dimattr.AttributeRelationships.Add(rel);
            rel = new AttributeRelationship("Kleur"); dimattr.AttributeRelationships.Add(rel);
            dimattr.AttributeHierarchyVisible = false;

            //Brand
            dimattr = dimension.Attributes.Add("Brand"); dimattr.Name = GetMapping("Brand");
            // Brand and Brand2 bind the same columns under different IDs. Brand tops the Brand
            // Merchandise Structure Maat hierarchy and is the parent of the first Brand level.
            // Brand2 tops the Merk ArtLev KlrLev Maat hierarchy and is the parent of Artikelnr
            // Leverancier2.
            dimattr.OrderBy = OrderBy.Key;
            dimattr.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Brand Description Sort"));
            dimattr.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Brand Description");
            dimattr.AttributeHierarchyVisible = false;

            //Brand
            dimattr = dimension.Attributes.Add("Brand2"); dimattr.Name = GetMapping("Brand2");
            dimattr.OrderBy = OrderBy.Key;
            dimattr.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Brand Description Sort"));
            dimattr.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Brand Description");
            dimattr.AttributeHierarchyVisible = false;

            //Vendor
            dimattr = dimension.Attributes.Add("Leverancier"); dimattr.Name = GetMapping("Leverancier");
            // Leverancier is the target of the relationship from ML Artikel.
            dimattr.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Vendor Description Sort"));
            dimattr.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Vendor Description");
            dimattr.AttributeHierarchyVisible = false;

            //Merchandise Level
            string lastmerchandiselevel = "";
            // lastmerchandiselevel holds the previous level's description during the loop, and the
            // deepest level's description after it. atr1 and atr2 are only scratch references for
            // attributes that need no later access.
            DimensionAttribute atr1 = null;
            DimensionAttribute atr2 = null;

            // Each configured level, taken in list order from the top, yields up to five
            // attributes: C<level> for Artikel, the level attribute itself, an optional <level>
            // Name, Brand <level>, and an optional Brand <level> Name. With levels Dept and Class,
            // for example, Class relates to Dept, Brand Class relates to Brand Dept, and Brand
            // Dept relates to Brand.
            for (int i = 0; i < MerchandiseLevels.Count; i++)
            {
                MerchandiseLevel level = MerchandiseLevels[i];
                // C<level> holds only this level's code, or its description when no Code column
                // exists, and keeps the Add string as its Name. It is related from Artikel below.
                atr1 = dimension.Attributes.Add("C" + level.description);

                string attrname = level.description + " Code";
                // When a "<level> Code" column is found, it becomes the key and the level column
                // becomes the caption. Otherwise the level column serves as both key and caption.
                if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", attrname))
                {
                    atr1.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", attrname));
                    atr1.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", level.description);
                }
                else
                {
                    atr1.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", level.description));
                }

                rel = new AttributeRelationship("C" + level.description); attrArt.AttributeRelationships.Add(rel);

                // The level attribute takes the level description as its caption directly, without
                // GetMapping.
                dimattr = dimension.Attributes.Add(level.description); dimattr.Name = level.description;
                // The key collects the column of every level from the top down to this one, so a
                // member is unique within its parent chain. For the third level (i = 2) the key
                // has three columns, levels 0, 1 and 2, each a Code column when one exists. The
                // Brand version below repeats the same lookup.
                for (int j = 0; j <= i; j++)
                {
                    MerchandiseLevel curLevel = MerchandiseLevels[j];
                    attrname = curLevel.description + " Code";
                    if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", attrname))
                    {
                        dimattr.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", attrname));
                    }
                    else
                    {
                        dimattr.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", curLevel.description));
                    }
                }

                // Only the deepest level gets a caption column built from its description, with
                // spaces turned into underscores and "_des" added: "Sub Group" becomes
                // "Sub_Group_des". It also gets key ordering and the level column as its value.
                if (i + 1 == MerchandiseLevels.Count)
                { //Last level
                    dimattr.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", level.description.Replace(" ", "_") + "_des");
                    dimattr.OrderBy = OrderBy.Key;
                    dimattr.ValueColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", level.description);
                }
                else
                {
                    dimattr.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", level.description);
                }

                // Links each level to the one above, so the levels form a single chain. The first
                // level has no parent here.
                if (i > 0)
                {
                    rel = new AttributeRelationship(lastmerchandiselevel); dimattr.AttributeRelationships.Add(rel);
                }

                // An optional "<level> Name" column becomes its own attribute, related to the
                // level attribute.
                attrname = level.description + " Name";
                if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", attrname))
                {
                    atr2 = dimension.Attributes.Add(attrname);
                    atr2.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", attrname));
                    rel = new AttributeRelationship(attrname); dimattr.AttributeRelationships.Add(rel);
                }


                //Add brand attribute
                dimattr = dimension.Attributes.Add("Brand " + level.description); dimattr.Name = GetMapping("Brand") + " " + level.description;
                // Brand <level> repeats the level key with Brand Description Sort in front, so the
                // same level code under two brands gives two members. Its caption is
                // GetMapping("Brand") joined to the level description.
                dimattr.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Brand Description Sort"));
                for (int j = 0; j <= i; j++)
                {
                    MerchandiseLevel curLevel = MerchandiseLevels[j];
                    attrname = curLevel.description + " Code";
                    if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", attrname))
                    {
                        dimattr.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", attrname));
                    }
                    else
                    {
                        dimattr.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", curLevel.description));
                    }
                }

                // Uses the same caption, ordering and value rule as the plain level, so the
                // deepest Brand level also shows the _des caption.
                if (i + 1 == MerchandiseLevels.Count)
                { //Last level
                    dimattr.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", level.description.Replace(" ", "_") + "_des");
                    dimattr.OrderBy = OrderBy.Key;
                    dimattr.ValueColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", level.description);
                }
                else
                {
                    dimattr.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", level.description);
                }

                if (i > 0)
                {
                    rel = new AttributeRelationship("Brand " + lastmerchandiselevel); dimattr.AttributeRelationships.Add(rel);
                }

                // The first Brand level hangs from Brand. Deeper ones hang from the Brand version
                // of the previous level, mirroring the plain chain above.
                if (i == 0)
                {
                    rel = new AttributeRelationship("Brand"); dimattr.AttributeRelationships.Add(rel);
                }

                // END //Brand

                attrname = level.description + " Name";
                // The Brand copy of the Name attribute needs its own ID, hence the "Brand "
                // prefix. It binds the same column as the plain copy.
                if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", attrname))
                {
                    atr2 = dimension.Attributes.Add("Brand " + attrname);
                    atr2.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", attrname));
                    rel = new AttributeRelationship("Brand " + attrname); dimattr.AttributeRelationships.Add(rel);
                }

                // Set at the end of the pass, so that during the next pass it still names the
                // level just built.
                lastmerchandiselevel = MerchandiseLevels[i].description;
            }

            //ML Leverancier
            dimattr = dimension.Attributes.Add("ML Leverancier"); dimattr.Name = GetMapping("ML Leverancier");
            // The ML Leverancier key is every level's description column (not the Code columns)
            // plus Vendor Description Sort, so each vendor is a separate member under each level
            // path. It hangs from the deepest level.
            for (int i = 0; i < MerchandiseLevels.Count; i++)
            {
                MerchandiseLevel curLevel = MerchandiseLevels[i];
                dimattr.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", curLevel.description));
            }
            dimattr.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Vendor Description Sort"));
            dimattr.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Vendor Description");
            rel = new AttributeRelationship(lastmerchandiselevel); dimattr.AttributeRelationships.Add(rel);
            dimattr.AttributeHierarchyVisible = false;

            //ML Merk
            dimattr = dimension.Attributes.Add("ML Merk"); dimattr.Name = GetMapping("ML Merk");
            // ML Merk extends that key with Brand Description Sort and hangs from ML Leverancier,
            // giving brand within vendor within level path.
            for (int i = 0; i < MerchandiseLevels.Count; i++)
            {
                MerchandiseLevel curLevel = MerchandiseLevels[i];
                dimattr.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", curLevel.description));
            }
            dimattr.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Vendor Description Sort"));
            dimattr.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Brand Description Sort"));
            dimattr.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Brand Description");
            rel = new AttributeRelationship("ML Leverancier"); dimattr.AttributeRelationships.Add(rel);
            dimattr.AttributeHierarchyVisible = false;

            //ML Artikel
            dimattr = dimension.Attributes.Add("ML Artikel"); dimattr.Name = GetMapping("ML Artikel");
            // ML Artikel is keyed by vendor, brand and item and relates to both ML Merk and
            // Leverancier. ML Kleur, defined earlier, hangs beneath it.
            dimattr.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Vendor Description Sort"));
            dimattr.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Brand Description Sort"));
            dimattr.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Item No_"));
            dimattr.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Item Description");
            rel = new AttributeRelationship("ML Merk"); dimattr.AttributeRelationships.Add(rel);
            rel = new AttributeRelationship("Leverancier"); dimattr.AttributeRelationships.Add(rel);
            dimattr.AttributeHierarchyVisible = false;

            // Connects Artikel to the deepest level and to that level's Brand copy, which closes
            // both chains. One runs Maat, ML Kleur, Kleur, Artikel and then each level upward. The
            // other runs from Artikel up through the Brand levels to Brand.
            rel = new AttributeRelationship(lastmerchandiselevel); attrArt.AttributeRelationships.Add(rel);
            attrArt.AttributeHierarchyVisible = false;
            rel = new AttributeRelationship("Brand " + lastmerchandiselevel); attrArt.AttributeRelationships.Add(rel);
            attrArt.AttributeHierarchyVisible = false;

            //Create Merchandise Structure Variant & Build Merchandise Structure Variant Hierarchies
            AMO.Hierarchy hie;

            // Each hierarchy gets a caption from GetMapping and a fixed ID. Levels are listed
            // top-down and point at attribute IDs through SourceAttributeID, and merchandise
            // levels use their description as level name.
            hie = dimension.Hierarchies.Add(GetMapping("Merchandise Structure Variant"), "Merchandise Structure Variant");
            foreach (MerchandiseLevel level in MerchandiseLevels)
            {
                hie.Levels.Add(level.description).SourceAttributeID = level.description;
            }

            hie.Levels.Add(GetMapping("Artikel"), "Artikel").SourceAttributeID = "Artikel";
            hie.Levels.Add(GetMapping("Kleur"), "Kleur").SourceAttributeID = "Kleur";
            hie.Levels.Add(GetMapping("Maat"), "Maat").SourceAttributeID = "Maat";

            // Same shape as the first hierarchy, but with Brand on top and the Brand <level>
            // attributes in place of the plain levels.
            hie = dimension.Hierarchies.Add(GetMapping("Brand Merchandise Structure Maat"), "Brand Merchandise Structure Maat");
            hie.Levels.Add(GetMapping("Brand"), "Brand").SourceAttributeID = "Brand";
            foreach (MerchandiseLevel level in MerchandiseLevels)
            {
                hie.Levels.Add(level.description).SourceAttributeID = "Brand " + level.description;
            }
            hie.Levels.Add(GetMapping("Artikel"), "Artikel").SourceAttributeID = "Artikel";
            hie.Levels.Add(GetMapping("Kleur"), "Kleur").SourceAttributeID = "Kleur";
            hie.Levels.Add(GetMapping("Maat"), "Maat").SourceAttributeID = "Maat";

            // The vendor hierarchy uses the ML attributes and ends at ML Kleur. Its levels follow
            // the relationships ML Kleur, ML Artikel, ML Merk, ML Leverancier, deepest level.
            hie = dimension.Hierarchies.Add(GetMapping("Merchandise Leverancier"), "Merchandise Leverancier");
            foreach (MerchandiseLevel level in MerchandiseLevels)
            {
                hie.Levels.Add(level.description).SourceAttributeID = level.description;
            }
            hie.Levels.Add(GetMapping("Leverancier"), "Leverancier").SourceAttributeID = "ML Leverancier";
            hie.Levels.Add(GetMapping("Merk"), "Merk").SourceAttributeID = "ML Merk";
            hie.Levels.Add(GetMapping("Artikel"), "Artikel").SourceAttributeID = "ML Artikel";
            hie.Levels.Add(GetMapping("Kleur"), "Kleur").SourceAttributeID = "ML Kleur";

            // Built only under the same two-column check that creates Kleur Leverancier2 and,
            // through its Artikelnr part, Artikelnr Leverancier2, so all four source attributes
            // exist.
            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Kleur Leverancier") && ExistsDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Artikelnr Leverancier"))
            {
                hie = dimension.Hierarchies.Add(GetMapping("Merk ArtLev KlrLev Maat"), "Merk ArtLev KlrLev Maat");
                // The level captions come from GetMapping, but the level IDs are the attribute
                // IDs; for example, the "Merk" caption sits on level "Brand2".
                hie.Levels.Add(GetMapping("Merk"), "Brand2").SourceAttributeID = "Brand2";
                hie.Levels.Add(GetMapping("Artikelnr Leverancier"), "Artikelnr Leverancier2").SourceAttributeID = "Artikelnr Leverancier2";
                hie.Levels.Add(GetMapping("Kleur Leverancier"), "Kleur Leverancier2").SourceAttributeID = "Kleur Leverancier2";
                hie.Levels.Add(GetMapping("Maat"), "Maat").SourceAttributeID = "Maat";
            }

            //Link Merchandise Variant to cube
            int indexBrandmodel = cube.Dimensions.IndexOf("Brand Model");
            // The new cube dimension is placed right after Brand Model: with Brand Model at index
            // 3, it moves to index 4. An IndexOf result of -1 gives a target of 0, the front of
            // the collection.
            CubeDimension dimmervar = cube.Dimensions.Add("Merchandise Variant");
            cube.Dimensions.Move(dimmervar, indexBrandmodel + 1);

            //Link Measure Groups to Merchandise Variant
            RegularMeasureGroupDimension dim;
            MeasureGroupAttribute metgroatt;
            string attname;

            // Every measure group below joins at Maat, the key attribute, as its granularity
            // attribute.
            attname = "Maat";
            // Each link follows one pattern. A measure group dimension refers to the cube
            // dimension's ID, gets one granularity attribute for Maat, and takes three fact key
            // columns in Maat's key order: item, vertical component, horizontal component. Listing
            // them in another order would pair the wrong columns.
            dim = new RegularMeasureGroupDimension(dimmervar.ID);
            // Groups fetched with Find and no ContainsName check must exist under that ID. Find
            // returns null otherwise, and the chained Dimensions call then throws.
            cube.MeasureGroups.Find("ILE").Dimensions.Add(dim);
            // The granularity attribute is found by looking up the ID of the Maat attribute on the
            // database dimension behind the cube dimension.
            metgroatt = dim.Attributes.Add(dimmervar.Dimension.Attributes[attname].ID);
            metgroatt.Type = MeasureGroupAttributeType.Granularity;
            metgroatt.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE", "Item No_"));
            metgroatt.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE", "PfsVertical Component"));
            metgroatt.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE", "PfsHorizontal Component"));
            // Optional groups are checked by name first. ILE ILCP uses the same dbo_fact ILE
            // columns as ILE.
            if (cube.MeasureGroups.ContainsName("ILE ILCP"))
            {
                // Find looks up by ID and FindByName by name. The optional groups pass the name
                // they just checked to one method or the other.
                dim = new RegularMeasureGroupDimension(dimmervar.ID);
                cube.MeasureGroups.FindByName("ILE ILCP").Dimensions.Add(dim);
                metgroatt = dim.Attributes.Add(dimmervar.Dimension.Attributes[attname].ID);
                metgroatt.Type = MeasureGroupAttributeType.Granularity;
                metgroatt.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE", "Item No_"));
                metgroatt.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE", "PfsVertical Component"));
                metgroatt.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE", "PfsHorizontal Component"));
            }

            //VE
            dim = new RegularMeasureGroupDimension(dimmervar.ID);
            // VE and its ILCP and Right versions all bind dbo_fact VE.
            cube.MeasureGroups.Find("VE").Dimensions.Add(dim);
            metgroatt = dim.Attributes.Add(dimmervar.Dimension.Attributes[attname].ID);
            metgroatt.Type = MeasureGroupAttributeType.Granularity;
            metgroatt.KeyColumns.Add(CreateDataItem(view, "dbo_fact VE", "Item No_"));
            metgroatt.KeyColumns.Add(CreateDataItem(view, "dbo_fact VE", "PfsVertical Component"));
            metgroatt.KeyColumns.Add(CreateDataItem(view, "dbo_fact VE", "PfsHorizontal Component"));

            if (cube.MeasureGroups.ContainsName("VE ILCP"))
            {
                dim = new RegularMeasureGroupDimension(dimmervar.ID);
                cube.MeasureGroups.FindByName("VE ILCP").Dimensions.Add(dim);
                metgroatt = dim.Attributes.Add(dimmervar.Dimension.Attributes[attname].ID);
                metgroatt.Type = MeasureGroupAttributeType.Granularity;
                metgroatt.KeyColumns.Add(CreateDataItem(view, "dbo_fact VE", "Item No_"));
                metgroatt.KeyColumns.Add(CreateDataItem(view, "dbo_fact VE", "PfsVertical Component"));
                metgroatt.KeyColumns.Add(CreateDataItem(view, "dbo_fact VE", "PfsHorizontal Component"));
            }
            if (cube.MeasureGroups.ContainsName("VE Right"))
            {
                dim = new RegularMeasureGroupDimension(dimmervar.ID);
                cube.MeasureGroups.Find("VE Right").Dimensions.Add(dim);
                metgroatt = dim.Attributes.Add(dimmervar.Dimension.Attributes[attname].ID);
                metgroatt.Type = MeasureGroupAttributeType.Granularity;
                metgroatt.KeyColumns.Add(CreateDataItem(view, "dbo_fact VE", "Item No_"));
                metgroatt.KeyColumns.Add(CreateDataItem(view, "dbo_fact VE", "PfsVertical Component"));
                metgroatt.KeyColumns.Add(CreateDataItem(view, "dbo_fact VE", "PfsHorizontal Component"));
            }

            dim = new RegularMeasureGroupDimension(dimmervar.ID);
            // ILE Sales Price and its ILCP and Right versions bind dbo_fact ILE Sales Price, while
            // ILE Right, between them, binds dbo_fact ILE.
            cube.MeasureGroups.Find("ILE Sales Price").Dimensions.Add(dim);
            metgroatt = dim.Attributes.Add(dimmervar.Dimension.Attributes[attname].ID);
            metgroatt.Type = MeasureGroupAttributeType.Granularity;
            metgroatt.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE Sales Price", "Item No_"));
            metgroatt.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE Sales Price", "PfsVertical Component"));
            metgroatt.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE Sales Price", "PfsHorizontal Component"));

            if (cube.MeasureGroups.ContainsName("ILE Sales Price ILCP"))
            {
                dim = new RegularMeasureGroupDimension(dimmervar.ID);
                cube.MeasureGroups.FindByName("ILE Sales Price ILCP").Dimensions.Add(dim);
                metgroatt = dim.Attributes.Add(dimmervar.Dimension.Attributes[attname].ID);
                metgroatt.Type = MeasureGroupAttributeType.Granularity;
                metgroatt.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE Sales Price", "Item No_"));
                metgroatt.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE Sales Price", "PfsVertical Component"));
                metgroatt.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE Sales Price", "PfsHorizontal Component"));
            }
            if (cube.MeasureGroups.ContainsName("ILE Right"))
            {
                dim = new RegularMeasureGroupDimension(dimmervar.ID);
                cube.MeasureGroups.Find("ILE Right").Dimensions.Add(dim);
                metgroatt = dim.Attributes.Add(dimmervar.Dimension.Attributes[attname].ID);
                metgroatt.Type = MeasureGroupAttributeType.Granularity;
                metgroatt.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE", "Item No_"));
                metgroatt.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE", "PfsVertical Component"));
                metgroatt.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE", "PfsHorizontal Component"));
            }
            if (cube.MeasureGroups.ContainsName("ILE Sales Price Right"))
            {
                dim = new RegularMeasureGroupDimension(dimmervar.ID);
                cube.MeasureGroups.Find("ILE Sales Price Right").Dimensions.Add(dim);
                metgroatt = dim.Attributes.Add(dimmervar.Dimension.Attributes[attname].ID);
                metgroatt.Type = MeasureGroupAttributeType.Granularity;
                metgroatt.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE Sales Price", "Item No_"));
                metgroatt.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE Sales Price", "PfsVertical Component"));
                metgroatt.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE Sales Price", "PfsHorizontal Component"));
            }

            //ILEPP
            dim = new RegularMeasureGroupDimension(dimmervar.ID);
            // From ILEPP on, most fact tables use the Pfs-prefixed component columns. The
            // exceptions further down name their own columns.
            cube.MeasureGroups.Find("ILEPP").Dimensions.Add(dim);
            metgroatt = dim.Attributes.Add(dimmervar.Dimension.Attributes[attname].ID);
            metgroatt.Type = MeasureGroupAttributeType.Granularity;
            metgroatt.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILEPP", "Item No_"));
            metgroatt.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILEPP", "PfsVertical Component"));
            metgroatt.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILEPP", "PfsHorizontal Component"));


            if (cube.MeasureGroups.ContainsName("ILE Units Tallied"))
            {
                dim = new RegularMeasureGroupDimension(dimmervar.ID);
                cube.MeasureGroups.Find("ILE Units Tallied").Dimensions.Add(dim);
                metgroatt = dim.Attributes.Add(dimmervar.Dimension.Attributes[attname].ID);
                metgroatt.Type = MeasureGroupAttributeType.Granularity;
                metgroatt.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE Units Tallied", "Item No_"));
                metgroatt.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE Units Tallied", "PfsVertical Component"));
                metgroatt.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE Units Tallied", "PfsHorizontal Component"));
            }

            //VE
            if (cube.MeasureGroups.ContainsName("VE Cost Tallied"))
            {
                dim = new RegularMeasureGroupDimension(dimmervar.ID);
                cube.MeasureGroups.FindByName("VE Cost Tallied").Dimensions.Add(dim);
                metgroatt = dim.Attributes.Add(dimmervar.Dimension.Attributes[attname].ID);
                metgroatt.Type = MeasureGroupAttributeType.Granularity;
                metgroatt.KeyColumns.Add(CreateDataItem(view, "dbo_fact VE Cost Tallied", "Item No_"));
                metgroatt.KeyColumns.Add(CreateDataItem(view, "dbo_fact VE Cost Tallied", "PfsVertical Component"));
                metgroatt.KeyColumns.Add(CreateDataItem(view, "dbo_fact VE Cost Tallied", "PfsHorizontal Component"));
            }

            //ILE Units Tallied Sales Price
            dim = new RegularMeasureGroupDimension(dimmervar.ID);
            cube.MeasureGroups.Find("ILE Units Tallied Sales Price").Dimensions.Add(dim);
            metgroatt = dim.Attributes.Add(dimmervar.Dimension.Attributes[attname].ID);
            metgroatt.Type = MeasureGroupAttributeType.Granularity;
            metgroatt.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE Units Tallied Sales Price", "Item No_"));
            metgroatt.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE Units Tallied Sales Price", "PfsVertical Component"));
            metgroatt.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE Units Tallied Sales Price", "PfsHorizontal Component"));

            //ILE Current Supplies
            dim = new RegularMeasureGroupDimension(dimmervar.ID);
            cube.MeasureGroups.Find("ILE Current Supplies").Dimensions.Add(dim);
            metgroatt = dim.Attributes.Add(dimmervar.Dimension.Attributes[attname].ID);
            metgroatt.Type = MeasureGroupAttributeType.Granularity;
            metgroatt.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE Current Supplies", "Item No_"));
            metgroatt.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE Current Supplies", "PfsVertical Component"));
            metgroatt.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE Current Supplies", "PfsHorizontal Component"));

            //Nav Purchase Line
            dim = new RegularMeasureGroupDimension(dimmervar.ID);
            // This group's fact table is dbo_fact Purchase, and Vw Purchase Ile 2 below binds
            // dbo_fact Purchase ile. Group IDs and table names follow no single rule, so each pair
            // is written out in full.
            cube.MeasureGroups.Find("Nav Purchase Line").Dimensions.Add(dim);
            metgroatt = dim.Attributes.Add(dimmervar.Dimension.Attributes[attname].ID);
            metgroatt.Type = MeasureGroupAttributeType.Granularity;
            metgroatt.KeyColumns.Add(CreateDataItem(view, "dbo_fact Purchase", "Item No_"));
            metgroatt.KeyColumns.Add(CreateDataItem(view, "dbo_fact Purchase", "PfsVertical Component"));
            metgroatt.KeyColumns.Add(CreateDataItem(view, "dbo_fact Purchase", "PfsHorizontal Component"));

            //Vw Purchase Ile
            dim = new RegularMeasureGroupDimension(dimmervar.ID);
            cube.MeasureGroups.Find("Vw Purchase Ile 2").Dimensions.Add(dim);
            metgroatt = dim.Attributes.Add(dimmervar.Dimension.Attributes[attname].ID);
            metgroatt.Type = MeasureGroupAttributeType.Granularity;
            metgroatt.KeyColumns.Add(CreateDataItem(view, "dbo_fact Purchase ile", "Item No_"));
            metgroatt.KeyColumns.Add(CreateDataItem(view, "dbo_fact Purchase ile", "PfsVertical Component"));
            metgroatt.KeyColumns.Add(CreateDataItem(view, "dbo_fact Purchase ile", "PfsHorizontal Component"));

            //Vw Trans Line Hour
            dim = new RegularMeasureGroupDimension(dimmervar.ID);
            // This fact table calls the item column No_ and uses the Code component columns, still
            // in item, vertical, horizontal order.
            cube.MeasureGroups.Find("Vw Trans Line Hour").Dimensions.Add(dim);
            metgroatt = dim.Attributes.Add(dimmervar.Dimension.Attributes[attname].ID);
            metgroatt.Type = MeasureGroupAttributeType.Granularity;
            metgroatt.KeyColumns.Add(CreateDataItem(view, "dbo_fact trans line hour", "No_"));
            metgroatt.KeyColumns.Add(CreateDataItem(view, "dbo_fact trans line hour", "Vertical Component Code"));
            metgroatt.KeyColumns.Add(CreateDataItem(view, "dbo_fact trans line hour", "Horizontal Component Code"));

            //Fact QTR
            dim = new RegularMeasureGroupDimension(dimmervar.ID);
            // Fact QTR is one of the required groups, like the other Find lookups without a name
            // check.
            cube.MeasureGroups.Find("Fact QTR").Dimensions.Add(dim);
            metgroatt = dim.Attributes.Add(dimmervar.Dimension.Attributes[attname].ID);
            metgroatt.Type = MeasureGroupAttributeType.Granularity;
            metgroatt.KeyColumns.Add(CreateDataItem(view, "dbo_fact QTR", "Item No_"));
            metgroatt.KeyColumns.Add(CreateDataItem(view, "dbo_fact QTR", "PfsVertical Component"));
            metgroatt.KeyColumns.Add(CreateDataItem(view, "dbo_fact QTR", "PfsHorizontal Component"));

            //Purchase Full
            if (cube.MeasureGroups.ContainsName("Purchase Full"))
            {
                // The Full groups are optional and each binds its own Full fact table.
                dim = new RegularMeasureGroupDimension(dimmervar.ID);
                cube.MeasureGroups.FindByName("Purchase Full").Dimensions.Add(dim);
                metgroatt = dim.Attributes.Add(dimmervar.Dimension.Attributes[attname].ID);
                metgroatt.Type = MeasureGroupAttributeType.Granularity;
                metgroatt.KeyColumns.Add(CreateDataItem(view, "dbo_fact Purchase Full", "Item No_"));
                metgroatt.KeyColumns.Add(CreateDataItem(view, "dbo_fact Purchase Full", "PfsVertical Component"));
                metgroatt.KeyColumns.Add(CreateDataItem(view, "dbo_fact Purchase Full", "PfsHorizontal Component"));
            }

            //ILE Current Supplies Full
            if (cube.MeasureGroups.ContainsName("ILE Current Supplies Full"))
            {
                dim = new RegularMeasureGroupDimension(dimmervar.ID);
                cube.MeasureGroups.Find("ILE Current Supplies Full").Dimensions.Add(dim);
                metgroatt = dim.Attributes.Add(dimmervar.Dimension.Attributes[attname].ID);
                metgroatt.Type = MeasureGroupAttributeType.Granularity;
                metgroatt.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE Current Supplies Full", "Item No_"));
                metgroatt.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE Current Supplies Full", "PfsVertical Component"));
                metgroatt.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE Current Supplies Full", "PfsHorizontal Component"));
            }

            //ILE Units Tallied Sales Price Full
            if (cube.MeasureGroups.ContainsName("ILE Units Tallied Sales Price Full"))
            {
                dim = new RegularMeasureGroupDimension(dimmervar.ID);
                cube.MeasureGroups.Find("ILE Units Tallied Sales Price Full").Dimensions.Add(dim);
                metgroatt = dim.Attributes.Add(dimmervar.Dimension.Attributes[attname].ID);
                metgroatt.Type = MeasureGroupAttributeType.Granularity;
                metgroatt.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE Units Tallied Sales Price Full", "Item No_"));
                metgroatt.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE Units Tallied Sales Price Full", "PfsVertical Component"));
                metgroatt.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE Units Tallied Sales Price Full", "PfsHorizontal Component"));
            }

            //ILE Units Tallied Full
            if (cube.MeasureGroups.ContainsName("ILE Units Tallied Full"))
            {
                dim = new RegularMeasureGroupDimension(dimmervar.ID);
                cube.MeasureGroups.Find("ILE Units Tallied Full").Dimensions.Add(dim);
                metgroatt = dim.Attributes.Add(dimmervar.Dimension.Attributes[attname].ID);
                metgroatt.Type = MeasureGroupAttributeType.Granularity;
                metgroatt.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE Units Tallied Full", "Item No_"));
                metgroatt.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE Units Tallied Full", "PfsVertical Component"));
                metgroatt.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE Units Tallied Full", "PfsHorizontal Component"));
            }

            //Unit Price
            if (cube.MeasureGroups.ContainsName("Unit Price"))
            {
                // Unit Price also uses the Code component columns.
                dim = new RegularMeasureGroupDimension(dimmervar.ID);
                cube.MeasureGroups.FindByName("Unit Price").Dimensions.Add(dim);
                metgroatt = dim.Attributes.Add(dimmervar.Dimension.Attributes[attname].ID);
                metgroatt.Type = MeasureGroupAttributeType.Granularity;
                metgroatt.KeyColumns.Add(CreateDataItem(view, "dbo_fact Unit Price", "Item No_"));
                metgroatt.KeyColumns.Add(CreateDataItem(view, "dbo_fact Unit Price", "Vertical Component Code"));
                metgroatt.KeyColumns.Add(CreateDataItem(view, "dbo_fact Unit Price", "Horizontal Component Code"));
            }

            //LTS Check
            if (cube.MeasureGroups.ContainsName("LTS Check"))
            {
                // LTS Check and the groups after it bind the ACA-prefixed component columns.
                dim = new RegularMeasureGroupDimension(dimmervar.ID);
                cube.MeasureGroups.FindByName("LTS Check").Dimensions.Add(dim);
                metgroatt = dim.Attributes.Add(dimmervar.Dimension.Attributes[attname].ID);
                metgroatt.Type = MeasureGroupAttributeType.Granularity;
                metgroatt.KeyColumns.Add(CreateDataItem(view, "dbo_fact LTS Check", "Item No_"));
                metgroatt.KeyColumns.Add(CreateDataItem(view, "dbo_fact LTS Check", "ACAVertical Component"));
                metgroatt.KeyColumns.Add(CreateDataItem(view, "dbo_fact LTS Check", "ACAHorizontal Component"));
            }
            //Webshop
            if (cube.MeasureGroups.ContainsName("Webshop"))
            {
                dim = new RegularMeasureGroupDimension(dimmervar.ID);
                cube.MeasureGroups.FindByName("Webshop").Dimensions.Add(dim);
                metgroatt = dim.Attributes.Add(dimmervar.Dimension.Attributes[attname].ID);
                metgroatt.Type = MeasureGroupAttributeType.Granularity;
                metgroatt.KeyColumns.Add(CreateDataItem(view, "dbo_fact Webshop", "Item No_"));
                metgroatt.KeyColumns.Add(CreateDataItem(view, "dbo_fact Webshop", "ACAVertical Component"));
                metgroatt.KeyColumns.Add(CreateDataItem(view, "dbo_fact Webshop", "ACAHorizontal Component"));
            }
            //TE
            if (cube.MeasureGroups.ContainsName("TE"))
            {
                dim = new RegularMeasureGroupDimension(dimmervar.ID);
                cube.MeasureGroups.FindByName("TE").Dimensions.Add(dim);
                metgroatt = dim.Attributes.Add(dimmervar.Dimension.Attributes[attname].ID);
                metgroatt.Type = MeasureGroupAttributeType.Granularity;
                metgroatt.KeyColumns.Add(CreateDataItem(view, "dbo_fact TE", "Item No_"));
                metgroatt.KeyColumns.Add(CreateDataItem(view, "dbo_fact TE", "ACAVertical Component"));
                metgroatt.KeyColumns.Add(CreateDataItem(view, "dbo_fact TE", "ACAHorizontal Component"));
            }
            //TEF
            if (cube.MeasureGroups.ContainsName("TEF"))
            {
                dim = new RegularMeasureGroupDimension(dimmervar.ID);
                cube.MeasureGroups.FindByName("TEF").Dimensions.Add(dim);
                metgroatt = dim.Attributes.Add(dimmervar.Dimension.Attributes[attname].ID);
                metgroatt.Type = MeasureGroupAttributeType.Granularity;
                metgroatt.KeyColumns.Add(CreateDataItem(view, "dbo_fact TEF", "Item No_"));
                metgroatt.KeyColumns.Add(CreateDataItem(view, "dbo_fact TEF", "ACAVertical Component"));
                metgroatt.KeyColumns.Add(CreateDataItem(view, "dbo_fact TEF", "ACAHorizontal Component"));
            }
            //TER
            if (cube.MeasureGroups.ContainsName("TER"))
            {
                dim = new RegularMeasureGroupDimension(dimmervar.ID);
                cube.MeasureGroups.FindByName("TER").Dimensions.Add(dim);
                metgroatt = dim.Attributes.Add(dimmervar.Dimension.Attributes[attname].ID);
                metgroatt.Type = MeasureGroupAttributeType.Granularity;
                metgroatt.KeyColumns.Add(CreateDataItem(view, "dbo_fact TER", "Item No_"));
                metgroatt.KeyColumns.Add(CreateDataItem(view, "dbo_fact TER", "ACAVertical Component"));
                metgroatt.KeyColumns.Add(CreateDataItem(view, "dbo_fact TER", "ACAHorizontal Component"));
            }

            //Purchase Order
            if (cube.MeasureGroups.ContainsName("Purchase Order"))
            {
                dim = new RegularMeasureGroupDimension(dimmervar.ID);
                cube.MeasureGroups.FindByName("Purchase Order").Dimensions.Add(dim);
                metgroatt = dim.Attributes.Add(dimmervar.Dimension.Attributes[attname].ID);
                metgroatt.Type = MeasureGroupAttributeType.Granularity;
                metgroatt.KeyColumns.Add(CreateDataItem(view, "dbo_fact Purchase Order", "Item No_"));
                metgroatt.KeyColumns.Add(CreateDataItem(view, "dbo_fact Purchase Order", "ACAVertical Component"));
                metgroatt.KeyColumns.Add(CreateDataItem(view, "dbo_fact Purchase Order", "ACAHorizontal Component"));
            }

            //Campaign
            if (cube.MeasureGroups.ContainsName("Campaign"))
            {
                dim = new RegularMeasureGroupDimension(dimmervar.ID);
                cube.MeasureGroups.FindByName("Campaign").Dimensions.Add(dim);
                metgroatt = dim.Attributes.Add(dimmervar.Dimension.Attributes[attname].ID);
                metgroatt.Type = MeasureGroupAttributeType.Granularity;
                metgroatt.KeyColumns.Add(CreateDataItem(view, "dbo_fact Campaign", "Item No_"));
                metgroatt.KeyColumns.Add(CreateDataItem(view, "dbo_fact Campaign", "ACAVertical Component"));
                metgroatt.KeyColumns.Add(CreateDataItem(view, "dbo_fact Campaign", "ACAHorizontal Component"));
            }

            //Sales Line
            if (cube.MeasureGroups.ContainsName("Sales Line"))
            {
                // Sales Line takes the item from No_.
                dim = new RegularMeasureGroupDimension(dimmervar.ID);
                cube.MeasureGroups.FindByName("Sales Line").Dimensions.Add(dim);
                metgroatt = dim.Attributes.Add(dimmervar.Dimension.Attributes[attname].ID);
                metgroatt.Type = MeasureGroupAttributeType.Granularity;
                metgroatt.KeyColumns.Add(CreateDataItem(view, "dbo_fact Sales Line", "No_"));
                metgroatt.KeyColumns.Add(CreateDataItem(view, "dbo_fact Sales Line", "ACAVertical Component"));
                metgroatt.KeyColumns.Add(CreateDataItem(view, "dbo_fact Sales Line", "ACAHorizontal Component"));
            }

            //Perspective
            Microsoft.AnalysisServices.Perspective perspLogistics = cube.Perspectives.FindByName("Logistics");
            // When the Logistics perspective exists, the dimension is added to it with only the
            // Merchandise Leverancier hierarchy, because no attributes or other hierarchies are
            // added to that perspective dimension. Without the perspective, this step is skipped.
            if (perspLogistics != null)
            {
                PerspectiveDimension dimper = perspLogistics.Dimensions.Add("Merchandise Variant");
                if (dimper != null) dimper.Hierarchies.Add("Merchandise Leverancier");
            }
        }
    }
}
