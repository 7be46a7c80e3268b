/*
 * Rebuilds the "Brand Model" dimension of the Analysis Services database held in the shared db
 * field and attaches it again to the "Logistics" cube. UpdateBrandModel270 first detaches the cube
 * dimension, then clears or creates the database dimension and adds attributes bound to columns of
 * the "dbo_dim Artikel" table in the first data source view. It hangs most of them from the key
 * attribute "Artikel" through attribute relationships and generates several attributes for each
 * entry of the shared MerchandiseLevels list. It then builds four user hierarchies and adds the
 * dimension to the cube, to every listed measure group the cube contains, and to the "Logistics"
 * perspective. It reads the shared fields db, view, wait and MerchandiseLevels and uses the
 * helpers GetMapping, CreateDataItem and ExistsDataItem; the method itself calls no Update or
 * Process, so the changes stay in the object model.
 */
using System;
using Microsoft.AnalysisServices;

namespace jaldatec
{
    static partial class Program
    {
        /// <summary>
        /// Update for [Brand Model]
        /// </summary>
        static void UpdateBrandModel270()
        {
            // Verwijder eerst alles
            Cube c = db.Cubes.Find("Logistics");
            // The cube dimension is taken out before the database dimension is rebuilt, and a
            // fresh one with the same ID is added again near the end. The steps from there on
            // dereference c without a check, so they need the "Logistics" cube to exist.
            if (c != null)
            {
                // The lookup uses the string "Brand Model" as an ID. When no such cube dimension
                // exists there is nothing to detach, and the later Add creates the only copy.
                CubeDimension cd = c.Dimensions.Find("Brand Model");
                if (cd != null)
                {
                    c.Dimensions.Remove(cd);
                }
            }

            // Reports progress text through the shared wait object before the slow part of the
            // rebuild.
            wait.Message("Updating [Brand Model]");
            // An existing dimension keeps its ID, source binding, storage mode and error settings.
            // Only its hierarchies and attributes are emptied, so every run rebuilds the same set
            // of attributes from the current columns and levels.
            Dimension d = db.Dimensions.Find("Brand Model");
            if (d != null)
            {
                // Hierarchies are cleared before attributes, so no level is left pointing at an
                // attribute that has just been removed.
                d.Hierarchies.Clear();
                d.Attributes.Clear();
            }
            else
            {
                // These settings are applied only when the dimension is first created. On later
                // runs the values already stored on the existing dimension are kept unchanged.
                d = db.Dimensions.Add("Brand Model");
                d.Type = DimensionType.Regular;
                // Rows whose key has no matching member land on a visible unknown member captioned
                // "(Overige)". The NullProcessing setting further down also sends null top-level
                // keys to this member.
                d.UnknownMember = UnknownMemberBehavior.Visible;
                d.UnknownMemberName = "(Overige)";
                d.Source = new DataSourceViewBinding("Logistics");
                d.StorageMode = DimensionStorageMode.Molap;
                // KeyNotFound is ignored, so fact rows whose key is missing from the dimension do
                // not fail processing. Once the key error limit is reached, logging stops and
                // processing continues.
                d.ErrorConfiguration.KeyErrorLimitAction = KeyErrorLimitAction.StopLogging;
                d.ErrorConfiguration.KeyNotFound = ErrorOption.IgnoreError;
            }

            // Attributes
            DimensionAttribute da;
            // ar is reused for every relationship. A relationship names its target only by
            // attribute ID, so it may be added before the target exists (CCollection is related
            // here but created further down). Each target only has to be present once the whole
            // dimension is complete.
            AttributeRelationship ar;

            // "Artikel" is the key attribute. Its ID stays the literal string, which later code
            // relies on: d.Attributes["Artikel"], the hierarchy levels and every measure group
            // granularity use it. The Name is replaced by the caption from GetMapping.
            DimensionAttribute aArtikel = d.Attributes.Add("Artikel");
            aArtikel.Usage = AttributeUsage.Key;
            aArtikel.Name = GetMapping("Artikel");
            aArtikel.OrderBy = OrderBy.Name;
            // The key is the single column "Item No_". Every measure group granularity below
            // therefore binds exactly one fact column holding the same item number.
            aArtikel.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], @"dbo_dim Artikel", "Item No_"));
            aArtikel.NameColumn = CreateDataItem(db.DataSourceViews[0], @"dbo_dim Artikel", "Item Description");

            // Each relationship from "Artikel" below is guarded by the same column check that
            // later guards the creation of its target. That keeps each pair in step: for example
            // "Artikelnr Leverancier" is checked here and again before CArtikelnr Leverancier is
            // created.
            if (ExistsDataItem(db.DataSourceViews[0], @"dbo_dim Artikel", "Artikelnr Leverancier")) // Is tevens een source
            {
                ar = new AttributeRelationship("CArtikelnr Leverancier");
                aArtikel.AttributeRelationships.Add(ar);
            }
            // CCollection and CDoelgroep are related unconditionally because their attributes are
            // always created further down.
            ar = new AttributeRelationship("CCollection");
            aArtikel.AttributeRelationships.Add(ar);
            ar = new AttributeRelationship("CDoelgroep");
            aArtikel.AttributeRelationships.Add(ar);
            if (ExistsDataItem(db.DataSourceViews[0], @"dbo_dim Artikel", "Item No_")) // Is tevens een source
            {
                ar = new AttributeRelationship("CItem No");
                aArtikel.AttributeRelationships.Add(ar);
            }
            if (ExistsDataItem(db.DataSourceViews[0], @"dbo_dim Artikel", "Item Des")) // Is tevens een source
            {
                ar = new AttributeRelationship("CItem Des");
                aArtikel.AttributeRelationships.Add(ar);
            }
            if (ExistsDataItem(db.DataSourceViews[0], @"dbo_dim Artikel", "Item Des2")) // Is tevens een source
            {
                ar = new AttributeRelationship("CItem Des2");
                aArtikel.AttributeRelationships.Add(ar);
            }
            if (ExistsDataItem(db.DataSourceViews[0], @"dbo_dim Artikel", "Brand Code")) // Is tevens een source
            {
                ar = new AttributeRelationship("CBrand Code");
                aArtikel.AttributeRelationships.Add(ar);
            }
            // This block creates the attribute and its relationship together, so one column check
            // covers both. The attribute ID "CItem Status" differs from its source column "ACAItem
            // Status".
            if (ExistsDataItem(db.DataSourceViews[0], @"dbo_dim Artikel", "ACAItem Status"))
            {
                da = d.Attributes.Add("CItem Status");
                da.Name = GetMapping("CItem Status");
                da.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], @"dbo_dim Artikel", "ACAItem Status"));
                ar = new AttributeRelationship("CItem Status");
                aArtikel.AttributeRelationships.Add(ar);
            }
            if (ExistsDataItem(db.DataSourceViews[0], @"dbo_dim Artikel", "ACAItem Type"))
            {
                da = d.Attributes.Add("CItem Type");
                da.Name = GetMapping("CItem Type");
                da.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], @"dbo_dim Artikel", "ACAItem Type"));
                ar = new AttributeRelationship("CItem Type");
                aArtikel.AttributeRelationships.Add(ar);
            }
            // The relationship object is built first and added only when the column exists. The
            // same "Component 3" check guards the creation of CComponent 3 further down.
            ar = new AttributeRelationship("CComponent 3");
            if (ExistsDataItem(db.DataSourceViews[0], @"dbo_dim Artikel", "Component 3")) aArtikel.AttributeRelationships.Add(ar);
            // CLeverancier and CMerk are related without a check, while their attributes are
            // created further down only when "Vendor Description Sort" and "Brand Description
            // Sort" exist. The Brand and Leverancier attributes further down bind those columns
            // unconditionally anyway.
            ar = new AttributeRelationship("CLeverancier");
            aArtikel.AttributeRelationships.Add(ar);
            ar = new AttributeRelationship("CMerk");
            aArtikel.AttributeRelationships.Add(ar);
            ar = new AttributeRelationship("CSeason");
            if (ExistsDataItem(db.DataSourceViews[0], @"dbo_dim Artikel", "Season")) aArtikel.AttributeRelationships.Add(ar);
            ar = new AttributeRelationship("CPicture");
            if (ExistsDataItem(db.DataSourceViews[0], @"dbo_dim Artikel", "Picture Url")) aArtikel.AttributeRelationships.Add(ar);
            // CComponent 4 through CComponent 10 and CModel have no column check here or where
            // they are created. Their columns must therefore be present in "dbo_dim Artikel".
            ar = new AttributeRelationship("CComponent 4");
            aArtikel.AttributeRelationships.Add(ar);
            ar = new AttributeRelationship("CComponent 5");
            aArtikel.AttributeRelationships.Add(ar);
            ar = new AttributeRelationship("CComponent 6");
            aArtikel.AttributeRelationships.Add(ar);
            ar = new AttributeRelationship("CComponent 7");
            aArtikel.AttributeRelationships.Add(ar);
            ar = new AttributeRelationship("CComponent 8");
            aArtikel.AttributeRelationships.Add(ar);
            ar = new AttributeRelationship("CComponent 9");
            aArtikel.AttributeRelationships.Add(ar);
            ar = new AttributeRelationship("CComponent 10");
            aArtikel.AttributeRelationships.Add(ar);
            ar = new AttributeRelationship("CModel");
            aArtikel.AttributeRelationships.Add(ar);
            // Deelseizoen, Materiaal, Submaat and Maat_bereik follow the same pairing. Note that
            // "Maat_bereik" is the column while "CMaatbereik" is the attribute ID.
            if (ExistsDataItem(db.DataSourceViews[0], @"dbo_dim Artikel", "Deelseizoen")) // Is tevens een source
            {
                ar = new AttributeRelationship("CDeelseizoen");
                aArtikel.AttributeRelationships.Add(ar);
            }
            if (ExistsDataItem(db.DataSourceViews[0], @"dbo_dim Artikel", "Materiaal")) // Is tevens een source
            {
                ar = new AttributeRelationship("CMateriaal");
                aArtikel.AttributeRelationships.Add(ar);
            }
            if (ExistsDataItem(db.DataSourceViews[0], @"dbo_dim Artikel", "Submaat")) // Is tevens een source
            {
                ar = new AttributeRelationship("CSubmaat");
                aArtikel.AttributeRelationships.Add(ar);
            }
            if (ExistsDataItem(db.DataSourceViews[0], @"dbo_dim Artikel", "Maat_bereik")) // Is tevens een source
            {
                ar = new AttributeRelationship("CMaatbereik");
                aArtikel.AttributeRelationships.Add(ar);
            }

            // From here on the code creates the C-prefixed targets of the relationships above.
            // Each gets a key column and a caption from GetMapping, and most use the key as name.
            if (ExistsDataItem(db.DataSourceViews[0], @"dbo_dim Artikel", "Artikelnr Leverancier"))
            {
                da = d.Attributes.Add("CArtikelnr Leverancier");
                da.Name = GetMapping("CArtikelnr Leverancier");
                da.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], @"dbo_dim Artikel", "Artikelnr Leverancier"));
            }
            // CCollection is keyed on the collection code but shows the "Collection Description"
            // column as member name.
            da = d.Attributes.Add("CCollection");
            da.Name = GetMapping("CCollection");
            da.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], @"dbo_dim Artikel", "Collection"));
            da.NameColumn = CreateDataItem(db.DataSourceViews[0], @"dbo_dim Artikel", "Collection Description");
            da = d.Attributes.Add("CDoelgroep");
            da.Name = GetMapping("CDoelgroep");
            da.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], @"dbo_dim Artikel", "Doelgroep"));
            da = d.Attributes.Add("CComponent 4");
            da.Name = GetMapping("CComponent 4");
            da.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], @"dbo_dim Artikel", "Component 4"));
            da = d.Attributes.Add("CComponent 5");
            da.Name = GetMapping("CComponent 5");
            da.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], @"dbo_dim Artikel", "Component 5"));
            da = d.Attributes.Add("CComponent 6");
            da.Name = GetMapping("CComponent 6");
            da.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], @"dbo_dim Artikel", "Component 6"));
            da = d.Attributes.Add("CComponent 7");
            da.Name = GetMapping("CComponent 7");
            da.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], @"dbo_dim Artikel", "Component 7"));
            da = d.Attributes.Add("CComponent 8");
            da.Name = GetMapping("CComponent 8");
            da.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], @"dbo_dim Artikel", "Component 8"));
            da = d.Attributes.Add("CComponent 9");
            da.Name = GetMapping("CComponent 9");
            da.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], @"dbo_dim Artikel", "Component 9"));
            da = d.Attributes.Add("CComponent 10");
            da.Name = GetMapping("CComponent 10");
            da.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], @"dbo_dim Artikel", "Component 10"));
            da = d.Attributes.Add("CModel");
            da.Name = GetMapping("CModel");
            da.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], @"dbo_dim Artikel", "Model"));
            if (ExistsDataItem(db.DataSourceViews[0], @"dbo_dim Artikel", "Item No_"))
            {
                da = d.Attributes.Add("CItem No");
                da.Name = GetMapping("CItem No");
                da.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], @"dbo_dim Artikel", "Item No_"));
            }
            if (ExistsDataItem(db.DataSourceViews[0], @"dbo_dim Artikel", "Item Des"))
            {
                da = d.Attributes.Add("CItem Des");
                da.Name = GetMapping("CItem Des");
                da.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], @"dbo_dim Artikel", "Item Des"));
            }
            if (ExistsDataItem(db.DataSourceViews[0], @"dbo_dim Artikel", "Item Des2"))
            {
                da = d.Attributes.Add("CItem Des2");
                da.Name = GetMapping("CItem Des2");
                da.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], @"dbo_dim Artikel", "Item Des2"));
            }
            if (ExistsDataItem(db.DataSourceViews[0], @"dbo_dim Artikel", "Brand Code"))
            {
                da = d.Attributes.Add("CBrand Code");
                da.Name = GetMapping("CBrand Code");
                da.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], @"dbo_dim Artikel", "Brand Code"));
            }
            if (ExistsDataItem(db.DataSourceViews[0], @"dbo_dim Artikel", "Component 3"))
            {
                da = d.Attributes.Add("CComponent 3");
                da.Name = GetMapping("CComponent 3");
                da.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], @"dbo_dim Artikel", "Component 3"));
            }
            if (ExistsDataItem(db.DataSourceViews[0], @"dbo_dim Artikel", "Deelseizoen"))
            {
                da = d.Attributes.Add("CDeelseizoen");
                da.Name = GetMapping("CDeelseizoen");
                da.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], @"dbo_dim Artikel", "Deelseizoen"));
            }
            if (ExistsDataItem(db.DataSourceViews[0], @"dbo_dim Artikel", "Materiaal"))
            {
                da = d.Attributes.Add("CMateriaal");
                da.Name = GetMapping("CMateriaal");
                da.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], @"dbo_dim Artikel", "Materiaal"));
            }
            // This hidden "Submaat Sort" attribute exists only as the sort source for CSubmaat.
            // The separate, visible "CSubmaat Sort" below binds the same column and is related
            // from "Artikel".
            if (ExistsDataItem(db.DataSourceViews[0], @"dbo_dim Artikel", "Submaat Sort"))
            {
                da = d.Attributes.Add("Submaat Sort");
                da.Name = GetMapping("Submaat Sort");
                da.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], @"dbo_dim Artikel", "Submaat Sort"));
                da.AttributeHierarchyVisible = false;
            }
            if (ExistsDataItem(db.DataSourceViews[0], @"dbo_dim Artikel", "Submaat Sort"))
            {
                da = d.Attributes.Add("CSubmaat Sort");
                da.Name = GetMapping("CSubmaat Sort");
                da.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], @"dbo_dim Artikel", "Submaat Sort"));
                ar = new AttributeRelationship("CSubmaat Sort");
                aArtikel.AttributeRelationships.Add(ar);
            }
            // When the sort column exists, CSubmaat sorts its members by the key of "Submaat
            // Sort". OrderByAttributeID needs the ordering attribute to be related to the ordered
            // one, which is why the relationship to "Submaat Sort" is added in the same block.
            if (ExistsDataItem(db.DataSourceViews[0], @"dbo_dim Artikel", "Submaat"))
            {
                da = d.Attributes.Add("CSubmaat");
                da.Name = GetMapping("CSubmaat");
                da.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], @"dbo_dim Artikel", "Submaat"));
                if (ExistsDataItem(db.DataSourceViews[0], @"dbo_dim Artikel", "Submaat Sort"))
                {
                    da.OrderBy = OrderBy.AttributeKey;
                    da.OrderByAttributeID = "Submaat Sort";
                    ar = new AttributeRelationship("Submaat Sort");
                    da.AttributeRelationships.Add(ar);
                }
            }
            if (ExistsDataItem(db.DataSourceViews[0], @"dbo_dim Artikel", "Maat_bereik"))
            {
                da = d.Attributes.Add("CMaatbereik");
                da.Name = GetMapping("CMaatbereik");
                da.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], @"dbo_dim Artikel", "Maat_bereik"));
            }

            if (ExistsDataItem(db.DataSourceViews[0], @"dbo_dim Artikel", "Picture Url"))
            {
                da = d.Attributes.Add("CPicture");
                da.Name = GetMapping("CPicture");
                da.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], @"dbo_dim Artikel", "Picture Url"));
            }
            // CLeverancier and CMerk are keyed on the "... Sort" columns and named by the
            // description columns. With the default key ordering, members therefore appear in
            // sort-column order while showing the description.
            if (ExistsDataItem(db.DataSourceViews[0], @"dbo_dim Artikel", "Vendor Description Sort"))
            {
                da = d.Attributes.Add("CLeverancier");
                da.Name = GetMapping("CLeverancier");
                da.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], @"dbo_dim Artikel", "Vendor Description Sort"));
                da.NameColumn = CreateDataItem(db.DataSourceViews[0], @"dbo_dim Artikel", "Vendor Description");
            }
            if (ExistsDataItem(db.DataSourceViews[0], @"dbo_dim Artikel", "Brand Description Sort"))
            {
                da = d.Attributes.Add("CMerk");
                da.Name = GetMapping("CMerk");
                da.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], @"dbo_dim Artikel", "Brand Description Sort"));
                da.NameColumn = CreateDataItem(db.DataSourceViews[0], @"dbo_dim Artikel", "Brand Description");
            }
            if (ExistsDataItem(db.DataSourceViews[0], @"dbo_dim Artikel", "Season"))
            {
                da = d.Attributes.Add("CSeason");
                da.Name = GetMapping("CSeason");
                da.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], @"dbo_dim Artikel", "Season"));
                da.NameColumn = CreateDataItem(db.DataSourceViews[0], @"dbo_dim Artikel", "Season Description");
            }
            if (ExistsDataItem(db.DataSourceViews[0], @"dbo_dim Artikel", "Theme"))
            {
                da = d.Attributes.Add("CTheme");
                da.Name = GetMapping("CTheme");
                da.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], @"dbo_dim Artikel", "Theme"));
                da.NameColumn = CreateDataItem(db.DataSourceViews[0], @"dbo_dim Artikel", "Theme Description");
                ar = new AttributeRelationship("CTheme");
                aArtikel.AttributeRelationships.Add(ar);
            }
            if (ExistsDataItem(db.DataSourceViews[0], @"dbo_dim Artikel", "Brochure"))
            {
                da = d.Attributes.Add("CBrochure");
                da.Name = GetMapping("CBrochure");
                da.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], @"dbo_dim Artikel", "Brochure"));
                ar = new AttributeRelationship("CBrochure");
                aArtikel.AttributeRelationships.Add(ar);
            }
            // "Brand" binds the same columns as CMerk and MLBrand. Keeping separate attributes
            // lets each one carry its own relationships and serve a different hierarchy: Brand
            // tops the Brand Merchandise Structure and Brand Model hierarchies.
            DimensionAttribute aBrand = d.Attributes.Add("Brand");
            aBrand.Name = GetMapping("Brand");
            aBrand.OrderBy = OrderBy.Key;
            aBrand.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], @"dbo_dim Artikel", "Brand Description Sort"));
            aBrand.NameColumn = CreateDataItem(db.DataSourceViews[0], @"dbo_dim Artikel", "Brand Description");
            da = d.Attributes.Add("MLBrand");
            da.Name = GetMapping("MLBrand");
            da.OrderBy = OrderBy.Key;
            da.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], @"dbo_dim Artikel", "Brand Description Sort"));
            da.NameColumn = CreateDataItem(db.DataSourceViews[0], @"dbo_dim Artikel", "Brand Description");
            // MLLeverancier has a two-part key (brand, vendor), so one vendor that supplies two
            // brands yields two members, one under each brand. It is related to MLBrand after the
            // loop and forms the second level of the ML hierarchy.
            da = d.Attributes.Add("MLLeverancier");
            da.Name = GetMapping("MLLeverancier");
            da.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], @"dbo_dim Artikel", "Brand Description Sort"));
            da.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], @"dbo_dim Artikel", "Vendor Description Sort"));
            da.NameColumn = CreateDataItem(db.DataSourceViews[0], @"dbo_dim Artikel", "Vendor Description");
            // Unlike MLLeverancier, "Leverancier" is keyed on the vendor column alone. It is
            // linked from the deepest ML level after the loop.
            da = d.Attributes.Add("Leverancier");
            da.Name = GetMapping("Leverancier");
            da.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], @"dbo_dim Artikel", "Vendor Description Sort"));
            da.NameColumn = CreateDataItem(db.DataSourceViews[0], @"dbo_dim Artikel", "Vendor Description");
            // Model is keyed on (brand, model) but captioned by the model alone. A model text "X"
            // used by two brands becomes two members, each of which can be related to exactly one
            // Brand after the loop.
            da = d.Attributes.Add("Model");
            da.Name = GetMapping("Model");
            da.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], @"dbo_dim Artikel", "Brand Description Sort"));
            da.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], @"dbo_dim Artikel", "Model"));
            da.NameColumn = CreateDataItem(db.DataSourceViews[0], @"dbo_dim Artikel", "Model");
            // "Picture" has one member per item number with the "Picture" column as caption. After
            // the loop it becomes a related attribute of "Artikel".
            da = d.Attributes.Add("Picture");
            da.Name = GetMapping("Picture");
            da.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], @"dbo_dim Artikel", "Item No_"));
            da.NameColumn = CreateDataItem(db.DataSourceViews[0], @"dbo_dim Artikel", "Picture");

            // priorLevelDescription carries the previous level's description into the next
            // iteration, and after the loop it holds the deepest level's description. The lookups
            // after the loop build IDs from it, so they need MerchandiseLevels to hold at least
            // one entry.
            string priorLevelDescription = "";

            DimensionAttribute da1 = null;
            // Index 0 is the top merchandise level, and each deeper level's keys include all
            // levels above it. Each pass adds the flat "C"+description attribute, the plain level
            // attribute, its "Brand " and "ML" variants, and optional "... Name" attributes.
            for (int i = 0; i < MerchandiseLevels.Count; i++)
            {
                // Elements are cast, so any entry of MerchandiseLevels that is not a
                // MerchandiseLevel throws InvalidCastException here.
                MerchandiseLevel m = (MerchandiseLevel)MerchandiseLevels[i];
                // The flat attribute gets no explicit Name, so its caption is the description
                // itself. It is keyed on "<description> Code" with the description as name when
                // that column exists; otherwise it is keyed on the description column alone.
                da = d.Attributes.Add("C" + m.description);
                string fld = m.description + " Code";
                if (ExistsDataItem(db.DataSourceViews[0], @"dbo_dim Artikel", fld)) // Source
                {
                    da.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], @"dbo_dim Artikel", fld));
                    da.NameColumn = CreateDataItem(db.DataSourceViews[0], @"dbo_dim Artikel", m.description);
                }
                else
                {
                    da.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], @"dbo_dim Artikel", m.description));
                }
                ar = new AttributeRelationship("C" + m.description);
                aArtikel.AttributeRelationships.Add(ar);

                // The plain level attribute's ID is exactly the description. The next level's
                // relationship and the Merchandise Structure hierarchy refer to it by that string.
                DimensionAttribute a = d.Attributes.Add(m.description);
                a.Name = m.description;
                // The key is built from level 0 down to level i, so a member is unique within its
                // ancestors. With levels "Group" and "Sub Group", Sub Group members are keyed on
                // (Group Code, Sub Group Code), and the same sub-group code under two groups gives
                // two members.
                for (int j = 0; j <= i; j++)
                {
                    MerchandiseLevel ml = (MerchandiseLevel)MerchandiseLevels[j];
                    fld = ml.description + " Code";
                    int inx;
                    if (ExistsDataItem(db.DataSourceViews[0], @"dbo_dim Artikel", fld)) // Source
                    { inx = a.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], @"dbo_dim Artikel", fld)); }
                    else
                    { inx = a.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], @"dbo_dim Artikel", ml.description)); }

                    // "Categoriecode": wanneer een categorie verborgen is (null) geven we die voor op top-niveau weer als NULL
                    if (i == 0)
                    {
                        // When i is 0 only j = 0 runs, so this touches just the single key column
                        // of the top-level plain attribute. Deeper levels and the Brand and ML
                        // variants keep the default null handling.
                        DataItem di2 = a.KeyColumns[inx];
                        di2.NullProcessing = NullProcessing.UnknownMember;
                    }
                }

                // Only the deepest level takes its caption from a "_des" column whose name is the
                // description with spaces turned into underscores ("Sub Group" gives
                // "Sub_Group_des"). It orders by key and exposes the description column as its
                // value. No existence check guards that column.
                if (i + 1 == MerchandiseLevels.Count)
                {
                    a.NameColumn = CreateDataItem(db.DataSourceViews[0], @"dbo_dim Artikel", m.description.Replace(" ", "_") + "_des");
                    a.OrderBy = OrderBy.Key;
                    a.ValueColumn = CreateDataItem(db.DataSourceViews[0], @"dbo_dim Artikel", m.description);
                }
                else
                {
                    a.NameColumn = CreateDataItem(db.DataSourceViews[0], @"dbo_dim Artikel", m.description);
                }
                // Each level below the top points to the level above it. With three levels L1, L2,
                // L3 this gives L3 -> L2 -> L1, the chain the Merchandise Structure hierarchy
                // follows.
                if (i > 0)
                {
                    ar = new AttributeRelationship(priorLevelDescription);
                    a.AttributeRelationships.Add(ar);
                }

                // If an optional "<description> Name" column exists, it becomes an attribute whose
                // ID is the column name itself. It is attached as a related attribute of the
                // level.
                fld = m.description + " Name";
                if (ExistsDataItem(db.DataSourceViews[0], @"dbo_dim Artikel", fld))
                {
                    da1 = d.Attributes.Add(fld);
                    da1.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], @"dbo_dim Artikel", fld));
                    ar = new AttributeRelationship(fld);
                    a.AttributeRelationships.Add(ar);
                }

                // The Brand variant prefixes the key with "Brand Description Sort", so each level
                // member exists once per brand. Its caption is GetMapping("Brand") followed by a
                // space and the description. This variant feeds the Brand Merchandise Structure
                // hierarchy.
                DimensionAttribute dab = d.Attributes.Add("Brand " + m.description);
                dab.Name = GetMapping("Brand") + " " + m.description;
                dab.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], @"dbo_dim Artikel", "Brand Description Sort"));
                for (int j = 0; j <= i; j++)
                {
                    MerchandiseLevel ml = (MerchandiseLevel)MerchandiseLevels[j];
                    fld = ml.description + " Code";
                    if (ExistsDataItem(db.DataSourceViews[0], @"dbo_dim Artikel", fld)) // Source
                    { dab.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], @"dbo_dim Artikel", fld)); }
                    else
                    { dab.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], @"dbo_dim Artikel", ml.description)); }
                }
                if (i + 1 == MerchandiseLevels.Count)
                {
                    dab.NameColumn = CreateDataItem(db.DataSourceViews[0], @"dbo_dim Artikel", m.description.Replace(" ", "_") + "_des");
                    dab.OrderBy = OrderBy.Key;
                    dab.ValueColumn = CreateDataItem(db.DataSourceViews[0], @"dbo_dim Artikel", m.description);
                }
                else
                {
                    dab.NameColumn = CreateDataItem(db.DataSourceViews[0], @"dbo_dim Artikel", m.description);
                }
                // Deeper Brand levels point to the previous Brand level, and the top Brand level
                // points to "Brand". That closes the chain from the deepest Brand level up to
                // Brand.
                if (i > 0)
                {
                    ar = new AttributeRelationship("Brand " + priorLevelDescription);
                    dab.AttributeRelationships.Add(ar);
                }
                if (i == 0)
                {
                    ar = new AttributeRelationship("Brand");
                    dab.AttributeRelationships.Add(ar);
                }

                // The Brand variant gets its own copy of the optional Name attribute, with a
                // "Brand " prefix to keep its ID distinct from the plain one added above.
                fld = m.description + " Name";
                if (ExistsDataItem(db.DataSourceViews[0], @"dbo_dim Artikel", fld))
                {
                    da1 = d.Attributes.Add("Brand " + fld);
                    da1.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], @"dbo_dim Artikel", fld));
                    ar = new AttributeRelationship("Brand " + fld);
                    dab.AttributeRelationships.Add(ar);
                }

                // Leverancier

                DimensionAttribute dal = d.Attributes.Add("ML" + m.description);
                // The ML variant keys on (brand, vendor, level codes down to i), so the same level
                // value under one brand but two vendors yields two members. Its captions follow
                // the same last-level rule as the other two variants.
                dal.Name = "ML" + m.description;
                dal.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], @"dbo_dim Artikel", "Brand Description Sort"));
                dal.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], @"dbo_dim Artikel", "Vendor Description Sort"));
                for (int j = 0; j <= i; j++)
                {
                    MerchandiseLevel ml = (MerchandiseLevel)MerchandiseLevels[j];
                    fld = ml.description + " Code";
                    if (ExistsDataItem(db.DataSourceViews[0], @"dbo_dim Artikel", fld)) // Source
                    { dal.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], @"dbo_dim Artikel", fld)); }
                    else
                    { dal.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], @"dbo_dim Artikel", ml.description)); }
                }
                if (i + 1 == MerchandiseLevels.Count)
                {
                    dal.NameColumn = CreateDataItem(db.DataSourceViews[0], @"dbo_dim Artikel", m.description.Replace(" ", "_") + "_des");
                    dal.OrderBy = OrderBy.Key;
                    dal.ValueColumn = CreateDataItem(db.DataSourceViews[0], @"dbo_dim Artikel", m.description);
                }
                else
                {
                    dal.NameColumn = CreateDataItem(db.DataSourceViews[0], @"dbo_dim Artikel", m.description);
                }
                // Deeper ML levels point to the previous ML level, and the top ML level points to
                // MLLeverancier. This mirrors the Merk, Leverancier and levels order of the ML
                // Merchandise Structure hierarchy.
                if (i > 0)
                {
                    ar = new AttributeRelationship("ML" + priorLevelDescription);
                    dal.AttributeRelationships.Add(ar);
                }
                if (i == 0)
                {
                    ar = new AttributeRelationship("MLLeverancier");
                    dal.AttributeRelationships.Add(ar);
                }

                fld = m.description + " Name";
                if (ExistsDataItem(db.DataSourceViews[0], @"dbo_dim Artikel", fld))
                {
                    da1 = d.Attributes.Add("ML" + fld);
                    da1.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], @"dbo_dim Artikel", fld));
                    ar = new AttributeRelationship("ML" + fld);
                    dal.AttributeRelationships.Add(ar);
                }

                // Set only at the end of the pass, so every relationship built during pass i still
                // sees level i-1's description.
                priorLevelDescription = m.description;
            }
            da = d.Attributes["ML" + priorLevelDescription];
            ar = new AttributeRelationship("Leverancier");
            da.AttributeRelationships.Add(ar);
            ar = new AttributeRelationship(priorLevelDescription);
            da.AttributeRelationships.Add(ar);

            // Model -> Brand is valid because Model's key begins with the brand column, so each
            // Model member belongs to exactly one brand. This is the step Brand Model hierarchy's
            // Brand > Model levels follow.
            da = d.Attributes["Model"];
            ar = new AttributeRelationship("Brand");
            da.AttributeRelationships.Add(ar);

            da = d.Attributes["MLLeverancier"];
            ar = new AttributeRelationship("MLBrand");
            da.AttributeRelationships.Add(ar);

            // "Artikel" reaches the plain and Brand level chains only through the deepest ML
            // attribute. This works because an item's ML key (brand, vendor, all level codes)
            // fixes one member in each chain.
            da = d.Attributes["Artikel"];
            ar = new AttributeRelationship("Picture");
            da.AttributeRelationships.Add(ar);
            ar = new AttributeRelationship("ML" + priorLevelDescription);
            da.AttributeRelationships.Add(ar);

            da = d.Attributes["ML" + priorLevelDescription];
            ar = new AttributeRelationship("Brand " + priorLevelDescription);
            da.AttributeRelationships.Add(ar);

            // Hierarchies are added with a mapped caption and a fixed ID. Each level's
            // SourceAttributeID must equal an attribute ID created above. Levels are added from
            // the top merchandise level downward and end at "Artikel".
            Hierarchy hc = d.Hierarchies.Add(GetMapping("Merchandise Structure"), "Merchandise Structure");
            foreach (MerchandiseLevel m in MerchandiseLevels)
            {
                Microsoft.AnalysisServices.Level l = hc.Levels.Add(m.description);
                l.SourceAttributeID = m.description;
            }
            Microsoft.AnalysisServices.Level l1a = hc.Levels.Add(GetMapping("Artikel"), "Artikel");
            l1a.SourceAttributeID = "Artikel";

            // Brand, then each "Brand "+description attribute, then Artikel. The relationships
            // built in the loop run in the same order, from the bottom up.
            hc = d.Hierarchies.Add(GetMapping("Brand Merchandise Structure"), "Brand Merchandise Structure");
            Microsoft.AnalysisServices.Level l2a = hc.Levels.Add(GetMapping("Brand"), "Brand");
            l2a.SourceAttributeID = "Brand";
            foreach (MerchandiseLevel m in MerchandiseLevels)
            {
                Microsoft.AnalysisServices.Level l = hc.Levels.Add(m.description);
                l.SourceAttributeID = "Brand " + m.description;
            }
            Microsoft.AnalysisServices.Level l2b = hc.Levels.Add(GetMapping("Artikel"), "Artikel");
            l2b.SourceAttributeID = "Artikel";

            // The ML hierarchy has Merk (the MLBrand attribute) and Leverancier (MLLeverancier)
            // above the ML levels. Merchandise levels are captioned with the bare description
            // rather than a GetMapping result.
            hc = d.Hierarchies.Add(GetMapping("ML Merchandise Structure"), "ML Merchandise Structure");
            Microsoft.AnalysisServices.Level l3a = hc.Levels.Add(GetMapping("Merk"), "Merk");
            l3a.SourceAttributeID = "MLBrand";
            Microsoft.AnalysisServices.Level l3b = hc.Levels.Add(GetMapping("Leverancier"), "Leverancier");
            l3b.SourceAttributeID = "MLLeverancier";
            foreach (MerchandiseLevel m in MerchandiseLevels)
            {
                Microsoft.AnalysisServices.Level l = hc.Levels.Add(m.description);
                l.SourceAttributeID = "ML" + m.description;
            }
            Microsoft.AnalysisServices.Level l3c = hc.Levels.Add(GetMapping("Artikel"), "Artikel");
            l3c.SourceAttributeID = "Artikel";

            // A three-level Brand > Model > Artikel hierarchy. It relies on Model's composite key
            // and its relationship to Brand.
            hc = d.Hierarchies.Add(GetMapping("Brand Model"), "Brand Model");
            Microsoft.AnalysisServices.Level l4a = hc.Levels.Add(GetMapping("Brand"), "Brand");
            l4a.SourceAttributeID = "Brand";
            Microsoft.AnalysisServices.Level l4b = hc.Levels.Add(GetMapping("Model"), "Model");
            l4b.SourceAttributeID = "Model";
            Microsoft.AnalysisServices.Level l4c = hc.Levels.Add(GetMapping("Artikel"), "Artikel");
            l4c.SourceAttributeID = "Artikel";

            // Update Cube
            int dimensionIndex = c.Dimensions.IndexOf("Artikel Kleur");
            // The cube dimension refers to the database dimension by ID. It is moved to just after
            // "Artikel Kleur": if that dimension sits at index 3, Brand Model moves to 4. If it is
            // absent, IndexOf gives -1 and the new dimension moves to index 0.
            CubeDimension cdbrandmodel = c.Dimensions.Add("Brand Model");
            c.Dimensions.Move(cdbrandmodel, dimensionIndex + 1);
            // Each block below runs only when the cube has a measure group of that name. It joins
            // Brand Model at "Artikel" granularity, binding that group's fact item column as the
            // single key that matches the "Item No_" key of Artikel.
            if (c.MeasureGroups.ContainsName("ILE"))
            {
                RegularMeasureGroupDimension mgdim = new RegularMeasureGroupDimension(cdbrandmodel.ID);
                MeasureGroupAttribute mga = mgdim.Attributes.Add(cdbrandmodel.Dimension.Attributes["Artikel"].ID);
                mga.Type = MeasureGroupAttributeType.Granularity;
                mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE", "Item No_"));
                c.MeasureGroups.Find("ILE").Dimensions.Add(mgdim);
            }
            if (c.MeasureGroups.ContainsName("ILE ILCP"))
            {
                RegularMeasureGroupDimension mgdim = new RegularMeasureGroupDimension(cdbrandmodel.ID);
                MeasureGroupAttribute mga = mgdim.Attributes.Add(cdbrandmodel.Dimension.Attributes["Artikel"].ID);
                mga.Type = MeasureGroupAttributeType.Granularity;
                mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE", "Item No_"));
                c.MeasureGroups.FindByName("ILE ILCP").Dimensions.Add(mgdim);
            }
            // Here the measure group dimension is attached before its granularity attribute is
            // filled in. The remaining steps are the same as in the ILE block, bound to the
            // "dbo_fact ILE Sales Price" table.
            if (c.MeasureGroups.ContainsName("ILE Sales Price"))
            {
                RegularMeasureGroupDimension mgdim = new RegularMeasureGroupDimension(cdbrandmodel.ID);
                c.MeasureGroups.Find("ILE Sales Price").Dimensions.Add(mgdim);
                MeasureGroupAttribute mga = mgdim.Attributes.Add(cdbrandmodel.Dimension.Attributes["Artikel"].ID);
                mga.Type = MeasureGroupAttributeType.Granularity;
                mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE Sales Price", "Item No_"));
            }
            if (c.MeasureGroups.ContainsName("ILE Sales Price ILCP"))
            {
                RegularMeasureGroupDimension mgdim = new RegularMeasureGroupDimension(cdbrandmodel.ID);
                c.MeasureGroups.FindByName("ILE Sales Price ILCP").Dimensions.Add(mgdim);
                MeasureGroupAttribute mga = mgdim.Attributes.Add(cdbrandmodel.Dimension.Attributes["Artikel"].ID);
                mga.Type = MeasureGroupAttributeType.Granularity;
                mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE Sales Price", "Item No_"));
            }
            // Bound through db.DataSourceViews[0] rather than view, and to the same "dbo_fact ILE"
            // table the ILE group uses.
            if (c.MeasureGroups.ContainsName("ILE Right"))
            {
                RegularMeasureGroupDimension mgdim = new RegularMeasureGroupDimension(cdbrandmodel.ID);
                c.MeasureGroups.Find("ILE Right").Dimensions.Add(mgdim);
                MeasureGroupAttribute mga = mgdim.Attributes.Add(cdbrandmodel.Dimension.Attributes["Artikel"].ID);
                mga.Type = MeasureGroupAttributeType.Granularity;
                mga.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], @"dbo_fact ILE", "Item No_"));
            }
            if (c.MeasureGroups.ContainsName("ILE Sales Price Right"))
            {
                RegularMeasureGroupDimension mgdim = new RegularMeasureGroupDimension(cdbrandmodel.ID);
                c.MeasureGroups.Find("ILE Sales Price Right").Dimensions.Add(mgdim);
                MeasureGroupAttribute mga = mgdim.Attributes.Add(cdbrandmodel.Dimension.Attributes["Artikel"].ID);
                mga.Type = MeasureGroupAttributeType.Granularity;
                mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE Sales Price", "Item No_"));
            }
            if (c.MeasureGroups.ContainsName("ILEPP"))
            {
                RegularMeasureGroupDimension mgdim = new RegularMeasureGroupDimension(cdbrandmodel.ID);
                c.MeasureGroups.Find("ILEPP").Dimensions.Add(mgdim);
                MeasureGroupAttribute mga = mgdim.Attributes.Add(cdbrandmodel.Dimension.Attributes["Artikel"].ID);
                mga.Type = MeasureGroupAttributeType.Granularity;
                mga.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], @"dbo_fact ILEPP", "Item No_"));
            }
            if (c.MeasureGroups.ContainsName("VE"))
            {
                RegularMeasureGroupDimension mgdim = new RegularMeasureGroupDimension(cdbrandmodel.ID);
                c.MeasureGroups.Find("VE").Dimensions.Add(mgdim);
                MeasureGroupAttribute mga = mgdim.Attributes.Add(cdbrandmodel.Dimension.Attributes["Artikel"].ID);
                mga.Type = MeasureGroupAttributeType.Granularity;
                mga.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], @"dbo_fact VE", "Item No_"));
            }
            if (c.MeasureGroups.ContainsName("VE ILCP"))
            {
                RegularMeasureGroupDimension mgdim = new RegularMeasureGroupDimension(cdbrandmodel.ID);
                c.MeasureGroups.FindByName("VE ILCP").Dimensions.Add(mgdim);
                MeasureGroupAttribute mga = mgdim.Attributes.Add(cdbrandmodel.Dimension.Attributes["Artikel"].ID);
                mga.Type = MeasureGroupAttributeType.Granularity;
                mga.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], @"dbo_fact VE", "Item No_"));
            }
            if (c.MeasureGroups.ContainsName("VE Right"))
            {
                RegularMeasureGroupDimension mgdim = new RegularMeasureGroupDimension(cdbrandmodel.ID);
                c.MeasureGroups.Find("VE Right").Dimensions.Add(mgdim);
                MeasureGroupAttribute mga = mgdim.Attributes.Add(cdbrandmodel.Dimension.Attributes["Artikel"].ID);
                mga.Type = MeasureGroupAttributeType.Granularity;
                mga.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], @"dbo_fact VE", "Item No_"));
            }
            if (c.MeasureGroups.ContainsName("ILE Units Tallied"))
            {
                RegularMeasureGroupDimension mgdim = new RegularMeasureGroupDimension(cdbrandmodel.ID);
                c.MeasureGroups.Find("ILE Units Tallied").Dimensions.Add(mgdim);
                MeasureGroupAttribute mga = mgdim.Attributes.Add(cdbrandmodel.Dimension.Attributes["Artikel"].ID);
                mga.Type = MeasureGroupAttributeType.Granularity;
                mga.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], @"dbo_fact ILE Units Tallied", "Item No_"));
            }
            if (c.MeasureGroups.ContainsName("VE Cost Tallied"))
            {
                RegularMeasureGroupDimension mgdim = new RegularMeasureGroupDimension(cdbrandmodel.ID);
                c.MeasureGroups.FindByName("VE Cost Tallied").Dimensions.Add(mgdim);
                MeasureGroupAttribute mga = mgdim.Attributes.Add(cdbrandmodel.Dimension.Attributes["Artikel"].ID);
                mga.Type = MeasureGroupAttributeType.Granularity;
                mga.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], @"dbo_fact VE Cost Tallied", "Item No_"));
            }
            if (c.MeasureGroups.ContainsName("ILE Units Tallied Sales Price"))
            {
                RegularMeasureGroupDimension mgdim = new RegularMeasureGroupDimension(cdbrandmodel.ID);
                c.MeasureGroups.Find("ILE Units Tallied Sales Price").Dimensions.Add(mgdim);
                MeasureGroupAttribute mga = mgdim.Attributes.Add(cdbrandmodel.Dimension.Attributes["Artikel"].ID);
                mga.Type = MeasureGroupAttributeType.Granularity;
                mga.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], @"dbo_fact ILE Units Tallied Sales Price", "Item No_"));
            }
            if (c.MeasureGroups.ContainsName("ILE Units Tallied Sales Price Full"))
            {
                RegularMeasureGroupDimension mgdim = new RegularMeasureGroupDimension(cdbrandmodel.ID);
                c.MeasureGroups.Find("ILE Units Tallied Sales Price Full").Dimensions.Add(mgdim);
                MeasureGroupAttribute mga = mgdim.Attributes.Add(cdbrandmodel.Dimension.Attributes["Artikel"].ID);
                mga.Type = MeasureGroupAttributeType.Granularity;
                mga.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], @"dbo_fact ILE Units Tallied Sales Price Full", "Item No_"));
            }
            if (c.MeasureGroups.ContainsName("ILE Units Tallied Full"))
            {
                RegularMeasureGroupDimension mgdim = new RegularMeasureGroupDimension(cdbrandmodel.ID);
                c.MeasureGroups.Find("ILE Units Tallied Full").Dimensions.Add(mgdim);
                MeasureGroupAttribute mga = mgdim.Attributes.Add(cdbrandmodel.Dimension.Attributes["Artikel"].ID);
                mga.Type = MeasureGroupAttributeType.Granularity;
                mga.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], @"dbo_fact ILE Units Tallied Full", "Item No_"));
            }
            if (c.MeasureGroups.ContainsName("ILE Current Supplies"))
            {
                RegularMeasureGroupDimension mgdim = new RegularMeasureGroupDimension(cdbrandmodel.ID);
                c.MeasureGroups.Find("ILE Current Supplies").Dimensions.Add(mgdim);
                MeasureGroupAttribute mga = mgdim.Attributes.Add(cdbrandmodel.Dimension.Attributes["Artikel"].ID);
                mga.Type = MeasureGroupAttributeType.Granularity;
                mga.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], @"dbo_fact ILE Current Supplies", "Item No_"));
            }
            if (c.MeasureGroups.ContainsName("ILE Current Supplies Full"))
            {
                RegularMeasureGroupDimension mgdim = new RegularMeasureGroupDimension(cdbrandmodel.ID);
                c.MeasureGroups.Find("ILE Current Supplies Full").Dimensions.Add(mgdim);
                MeasureGroupAttribute mga = mgdim.Attributes.Add(cdbrandmodel.Dimension.Attributes["Artikel"].ID);
                mga.Type = MeasureGroupAttributeType.Granularity;
                mga.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], @"dbo_fact ILE Current Supplies Full", "Item No_"));
            }
            if (c.MeasureGroups.ContainsName("Purchase"))
            {
                RegularMeasureGroupDimension mgdim = new RegularMeasureGroupDimension(cdbrandmodel.ID);
                c.MeasureGroups.FindByName("Purchase").Dimensions.Add(mgdim);
                MeasureGroupAttribute mga = mgdim.Attributes.Add(cdbrandmodel.Dimension.Attributes["Artikel"].ID);
                mga.Type = MeasureGroupAttributeType.Granularity;
                mga.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], @"dbo_fact Purchase", "Item No_"));
            }
            if (c.MeasureGroups.ContainsName("Purchase ILE"))
            {
                RegularMeasureGroupDimension mgdim = new RegularMeasureGroupDimension(cdbrandmodel.ID);
                c.MeasureGroups.FindByName("Purchase ILE").Dimensions.Add(mgdim);
                MeasureGroupAttribute mga = mgdim.Attributes.Add(cdbrandmodel.Dimension.Attributes["Artikel"].ID);
                mga.Type = MeasureGroupAttributeType.Granularity;
                mga.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], @"dbo_fact Purchase ile", "Item No_"));
            }
            if (c.MeasureGroups.ContainsName("Purchase Full"))
            {
                RegularMeasureGroupDimension mgdim = new RegularMeasureGroupDimension(cdbrandmodel.ID);
                c.MeasureGroups.FindByName("Purchase Full").Dimensions.Add(mgdim);
                MeasureGroupAttribute mga = mgdim.Attributes.Add(cdbrandmodel.Dimension.Attributes["Artikel"].ID);
                mga.Type = MeasureGroupAttributeType.Granularity;
                mga.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], @"dbo_fact Purchase Full", "Item No_"));
            }
            // Trans Line joins through the "No_" column of "dbo_fact trans line hour" instead of
            // an "Item No_" column.
            if (c.MeasureGroups.ContainsName("Trans Line"))
            {
                RegularMeasureGroupDimension mgdim = new RegularMeasureGroupDimension(cdbrandmodel.ID);
                c.MeasureGroups.FindByName("Trans Line").Dimensions.Add(mgdim);
                MeasureGroupAttribute mga = mgdim.Attributes.Add(cdbrandmodel.Dimension.Attributes["Artikel"].ID);
                mga.Type = MeasureGroupAttributeType.Granularity;
                mga.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], @"dbo_fact trans line hour", "No_"));
            }
            if (c.MeasureGroups.ContainsName("Merchandise Ancestor"))
            {
                RegularMeasureGroupDimension mgdim = new RegularMeasureGroupDimension(cdbrandmodel.ID);
                c.MeasureGroups.FindByName("Merchandise Ancestor").Dimensions.Add(mgdim);
                MeasureGroupAttribute mga = mgdim.Attributes.Add(cdbrandmodel.Dimension.Attributes["Artikel"].ID);
                mga.Type = MeasureGroupAttributeType.Granularity;
                mga.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], @"dbo_fact Merchandise Ancestor", "Item No_"));
            }
            if (c.MeasureGroups.ContainsName("Brochure Item"))
            {
                RegularMeasureGroupDimension mgdim = new RegularMeasureGroupDimension(cdbrandmodel.ID);
                c.MeasureGroups.FindByName("Brochure Item").Dimensions.Add(mgdim);
                MeasureGroupAttribute mga = mgdim.Attributes.Add(cdbrandmodel.Dimension.Attributes["Artikel"].ID);
                mga.Type = MeasureGroupAttributeType.Granularity;
                mga.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], @"dbo_fact Brochure Item", "Item No_"));
            }
            // Budget Entry gets no granularity attribute. Its link to Brand Model is a
            // many-to-many relationship through the intermediate measure group with ID "Vw
            // Merchandise Ancestor". Only Budget Entry is checked here, so that intermediate group
            // must exist whenever Budget Entry does.
            if (c.MeasureGroups.ContainsName("Budget Entry"))
            {
                ManyToManyMeasureGroupDimension mmgdim = new ManyToManyMeasureGroupDimension(cdbrandmodel.ID, c.MeasureGroups["Vw Merchandise Ancestor"].ID);
                c.MeasureGroups.FindByName("Budget Entry").Dimensions.Add(mmgdim);
            }
            if (c.MeasureGroups.ContainsName("LTS"))
            {
                RegularMeasureGroupDimension mgdim = new RegularMeasureGroupDimension(cdbrandmodel.ID);
                c.MeasureGroups.FindByName("LTS").Dimensions.Add(mgdim);
                MeasureGroupAttribute mga = mgdim.Attributes.Add(cdbrandmodel.Dimension.Attributes["Artikel"].ID);
                mga.Type = MeasureGroupAttributeType.Granularity;
                mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact LTS", "Item No_"));
            }
            if (c.MeasureGroups.ContainsName("LTS Check"))
            {
                RegularMeasureGroupDimension mgdim = new RegularMeasureGroupDimension(cdbrandmodel.ID);
                c.MeasureGroups.FindByName("LTS Check").Dimensions.Add(mgdim);
                MeasureGroupAttribute mga = mgdim.Attributes.Add(cdbrandmodel.Dimension.Attributes["Artikel"].ID);
                mga.Type = MeasureGroupAttributeType.Granularity;
                mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact LTS Check", "Item No_"));
            }
            if (c.MeasureGroups.ContainsName("QTR"))
            {
                RegularMeasureGroupDimension mgdim = new RegularMeasureGroupDimension(cdbrandmodel.ID);
                c.MeasureGroups.FindByName("QTR").Dimensions.Add(mgdim);
                MeasureGroupAttribute mga = mgdim.Attributes.Add(cdbrandmodel.Dimension.Attributes["Artikel"].ID);
                mga.Type = MeasureGroupAttributeType.Granularity;
                mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact QTR", "Item No_"));
            }
            if (c.MeasureGroups.ContainsName("Unit Price"))
            {
                RegularMeasureGroupDimension mgdim = new RegularMeasureGroupDimension(cdbrandmodel.ID);
                c.MeasureGroups.FindByName("Unit Price").Dimensions.Add(mgdim);
                MeasureGroupAttribute mga = mgdim.Attributes.Add(cdbrandmodel.Dimension.Attributes["Artikel"].ID);
                mga.Type = MeasureGroupAttributeType.Granularity;
                mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact Unit Price", "Item No_"));
            }
            if (c.MeasureGroups.ContainsName("Webshop"))
            {
                RegularMeasureGroupDimension mgdim = new RegularMeasureGroupDimension(cdbrandmodel.ID);
                c.MeasureGroups.FindByName("Webshop").Dimensions.Add(mgdim);
                MeasureGroupAttribute mga = mgdim.Attributes.Add(cdbrandmodel.Dimension.Attributes["Artikel"].ID);
                mga.Type = MeasureGroupAttributeType.Granularity;
                mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact Webshop", "Item No_"));
            }
            if (c.MeasureGroups.ContainsName("TE"))
            {
                RegularMeasureGroupDimension mgdim = new RegularMeasureGroupDimension(cdbrandmodel.ID);
                c.MeasureGroups.FindByName("TE").Dimensions.Add(mgdim);
                MeasureGroupAttribute mga = mgdim.Attributes.Add(cdbrandmodel.Dimension.Attributes["Artikel"].ID);
                mga.Type = MeasureGroupAttributeType.Granularity;
                mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact TE", "Item No_"));
            }
            if (c.MeasureGroups.ContainsName("TEF"))
            {
                RegularMeasureGroupDimension mgdim = new RegularMeasureGroupDimension(cdbrandmodel.ID);
                c.MeasureGroups.FindByName("TEF").Dimensions.Add(mgdim);
                MeasureGroupAttribute mga = mgdim.Attributes.Add(cdbrandmodel.Dimension.Attributes["Artikel"].ID);
                mga.Type = MeasureGroupAttributeType.Granularity;
                mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact TEF", "Item No_"));
            }
            if (c.MeasureGroups.ContainsName("TER"))
            {
                RegularMeasureGroupDimension mgdim = new RegularMeasureGroupDimension(cdbrandmodel.ID);
                c.MeasureGroups.FindByName("TER").Dimensions.Add(mgdim);
                MeasureGroupAttribute mga = mgdim.Attributes.Add(cdbrandmodel.Dimension.Attributes["Artikel"].ID);
                mga.Type = MeasureGroupAttributeType.Granularity;
                mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact TER", "Item No_"));
            }
            if (c.MeasureGroups.ContainsName("Purchase Order"))
            {
                RegularMeasureGroupDimension mgdim = new RegularMeasureGroupDimension(cdbrandmodel.ID);
                c.MeasureGroups.FindByName("Purchase Order").Dimensions.Add(mgdim);
                MeasureGroupAttribute mga = mgdim.Attributes.Add(cdbrandmodel.Dimension.Attributes["Artikel"].ID);
                mga.Type = MeasureGroupAttributeType.Granularity;
                mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact Purchase Order", "Item No_"));
            }
            if (c.MeasureGroups.ContainsName("Campaign"))
            {
                RegularMeasureGroupDimension mgdim = new RegularMeasureGroupDimension(cdbrandmodel.ID);
                c.MeasureGroups.FindByName("Campaign").Dimensions.Add(mgdim);
                MeasureGroupAttribute mga = mgdim.Attributes.Add(cdbrandmodel.Dimension.Attributes["Artikel"].ID);
                mga.Type = MeasureGroupAttributeType.Granularity;
                mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact Campaign", "Item No_"));
            }
            // Like Trans Line, Sales Line joins on a "No_" column, here from "dbo_fact Sales
            // Line".
            if (c.MeasureGroups.ContainsName("Sales Line"))
            {
                RegularMeasureGroupDimension mgdim = new RegularMeasureGroupDimension(cdbrandmodel.ID);
                c.MeasureGroups.FindByName("Sales Line").Dimensions.Add(mgdim);
                MeasureGroupAttribute mga = mgdim.Attributes.Add(cdbrandmodel.Dimension.Attributes["Artikel"].ID);
                mga.Type = MeasureGroupAttributeType.Granularity;
                mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact Sales Line", "No_"));
            }
            // The perspective is looked up by name. Without it the dimension is still in the cube,
            // just not listed in any perspective.
            Perspective p = c.Perspectives.FindByName("Logistics");
            if (p != null)
            {
                PerspectiveDimension pd = p.Dimensions.Add("Brand Model");
                if (pd != null)
                {
                    // Three of the four hierarchies are exposed, identified by their fixed IDs; ML
                    // Merchandise Structure is left out.
                    pd.Hierarchies.Add("Merchandise Structure");
                    pd.Hierarchies.Add("Brand Merchandise Structure");
                    pd.Hierarchies.Add("Brand Model");
                    // Because the dimension's attributes were cleared and rebuilt above,
                    // "Artikelgroep" can only match an attribute whose ID comes from a
                    // MerchandiseLevels entry with that exact description.
                    pd.Attributes.Add("Artikelgroep");
                }
            }
        }
    }
}
