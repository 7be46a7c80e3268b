/*
 * Rebuilds the [Company Attributes] dimension of the Logistics cube with the Analysis Services
 * management objects, then binds it to the cube's measure groups again. The work runs in three
 * passes over shared static state (db, view, wait and MerchandiseLevels). First the cube dimension
 * is detached and the database dimension is emptied or created. Next every attribute, attribute
 * relationship and hierarchy is defined against the "dbo_dim Company Attributes" table of the data
 * source view, with the merchandise-structure attributes generated in a loop over
 * MerchandiseLevels. Last, a new cube dimension is added and joined to each measure group through
 * a granularity attribute. The method calls no Update, so saving the changed model is left to its
 * caller.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.AnalysisServices;

namespace jaldatec
{
    static partial class Program
    {
        /// <summary>
        /// Builds the whole dimension in one pass over the in-memory model. Many attributes are
        /// optional: ExistsDataItem is checked against the source table before each one is added,
        /// so one run can give different attribute sets on databases with different table columns.
        /// Attribute relationships, OrderByAttributeID and hierarchy SourceAttributeID values all
        /// name attributes by the string passed to Attributes.Add, not by the Name set just after
        /// it. Because of that, changing a display mapping does not break the links, but renaming
        /// an Add argument does.
        /// </summary>
        private static void UpdateCompanyAttributes270()
        {            
            // Cubes.Find looks up by ID and returns null when nothing matches. The method then
            // returns without any message, so it only rebuilds a dimension that the Logistics cube
            // already holds. It never adds the dimension to a cube that lacks it.
            Cube c = db.Cubes.Find("Logistics");
            if (c == null) return;

            // The cube-level dimension must already exist for the rebuild to run. Its presence is
            // the sign that this database uses Company Attributes at all.
            CubeDimension d = c.Dimensions.Find("Company Attributes");
            if (d == null) return;
            
            // Reports progress through the shared wait object before the model is changed.
            wait.Message("Updating [Company Attributes]");

            // The cube dimension is taken out before the database dimension is stripped, and a
            // fresh one with the same name is added at the end. All of its measure group bindings
            // are then built again from scratch.
            if (d != null) c.Dimensions.Remove(d);
            
            // When the database dimension already exists, only its hierarchies and attributes are
            // cleared. Its type, unknown member, source binding, storage mode and error
            // configuration carry over from the earlier run. The settings in the else branch apply
            // only when the dimension is created for the first time.
            Dimension dim = db.Dimensions.Find("Company Attributes");
            if (dim != null)
            {
                // Hierarchies are cleared before attributes so that no level is left pointing at
                // an attribute that is being removed.
                dim.Hierarchies.Clear();
                dim.Attributes.Clear();
            }
            else
            {
                // First creation: a regular MOLAP dimension bound to the data source view with ID
                // "Logistics".
                dim = db.Dimensions.Add("Company Attributes");
                dim.Type = DimensionType.Regular;
                // The unknown member is shown to users and captioned with the GetMapping result
                // for "(Overige)". The NullProcessing setting in the merchandise loop sends rows
                // to this member.
                dim.UnknownMember = UnknownMemberBehavior.Visible;
                dim.UnknownMemberName = GetMapping("(Overige)");
                dim.Source = new DataSourceViewBinding("Logistics");
                dim.StorageMode = DimensionStorageMode.Molap;
                // A key that is not found in the dimension is ignored rather than reported as an
                // error, so it does not count toward the error limit. Once that limit is reached,
                // logging stops instead of the processing.
                dim.ErrorConfiguration = new ErrorConfiguration();
                dim.ErrorConfiguration.KeyErrorLimitAction = KeyErrorLimitAction.StopLogging;
                dim.ErrorConfiguration.KeyNotFound = ErrorOption.IgnoreError;
            }


            // artikel and maat keep references to the CArtikel and CMaat attributes. More
            // relationships are added to them long after a has moved on to later attributes.
            // relationship is reused for every new AttributeRelationship.
            DimensionAttribute a;
            DimensionAttribute artikel;
            DimensionAttribute maat;
            AttributeRelationship relationship;
            // Filiaal is keyed on the location code alone and is the top of the location-first
            // chains. Filiaal Brand and Artikelnr Leverancier2 point up to it, and through them so
            // do the Filiaal merchandise levels and the supplier chain. Trans Head Hour and Dim
            // Location also use it as their granularity.
            a = dim.Attributes.Add("Filiaal");
            a.Name = GetMapping("Filiaal");
            a.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", "Location Code"));
            a.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", "Location");
            // Location Sorting is optional. When the column exists it is stored as the
            // ValueColumn, but members are still ordered by key because OrderBy is set to Key.
            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", "Location Sorting"))
            {
                a.ValueColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", "Location Sorting");
            }
            a.OrderBy = OrderBy.Key;
            a.AttributeHierarchyVisible = false;

            // The key is location plus brand sort value, so a brand appears once per location. For
            // example, brand sort value B stocked at locations L1 and L2 gives two members, (L1,
            // B) and (L2, B), each related up to its own Filiaal member. This is the Brand level
            // of the Filiaal Brand Merchandise Structure hierarchy.
            a = dim.Attributes.Add("Filiaal Brand");
            a.Name = GetMapping("Filiaal Brand");
            a.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", "Location Code"));
            a.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", "Brand Description Sort"));
            a.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", "Brand Description");
            relationship = new AttributeRelationship("Filiaal");
            a.AttributeRelationships.Add(relationship);

            // The key is location plus item number. The upward relationship from this attribute to
            // the deepest Filiaal merchandise level is added after the level loop, because that
            // attribute's name is only known once MerchandiseLevels has been walked.
            a = dim.Attributes.Add("Filiaal Artikel");
            a.Name = GetMapping("Filiaal Artikel");
            a.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", "Location Code"));
            a.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", "Item No_"));
            a.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", "Item Description");

            // The key is location, item and Vertical Component, which extends the Filiaal Artikel
            // key by one column. So each member has exactly one Filiaal Artikel parent. CFiliaal
            // points up to this attribute, which completes the location-first chain.
            a = dim.Attributes.Add("Filiaal Kleur");
            a.Name = GetMapping("Filiaal Kleur");
            a.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", "Location Code"));
            a.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", "Item No_"));
            a.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", "Vertical Component"));
            a.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", "Kleur_omschr");
            relationship = new AttributeRelationship("Filiaal Artikel");
            a.AttributeRelationships.Add(relationship);

            // A one-column attribute without a name column, so the supplier article number itself
            // is the caption. It is reached from CArtikel as a member property.
            a = dim.Attributes.Add("CArtikelnr Leverancier");
            a.Name = GetMapping("CArtikelnr Leverancier");
            a.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", "Artikelnr Leverancier"));

            // A hidden attribute keyed on location plus supplier article number, directly under
            // Filiaal. It is the second level of the Filiaal Artikel Kleur Maat Leverancier
            // hierarchy.
            a = dim.Attributes.Add("Artikelnr Leverancier2");
            a.Name = GetMapping("Artikelnr Leverancier2");
            a.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", "Location Code"));
            a.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", "Artikelnr Leverancier"));
            a.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", "Artikelnr Leverancier");
            a.AttributeHierarchyVisible = false;
            relationship = new AttributeRelationship("Filiaal");
            a.AttributeRelationships.Add(relationship);

            // CArtikel is added with an explicit ID equal to its name and is held in artikel. It
            // is keyed on Item No_ alone, so there is one member per item across all locations.
            // Every relationship added to artikel below makes that attribute reachable from an
            // item and places the item under it in the hierarchies that use CArtikel.
            artikel = dim.Attributes.Add("CArtikel", "CArtikel");
            artikel.Name = GetMapping("CArtikel");
            artikel.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", "Item No_"));
            artikel.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", "Item Description");            

            // These relationships name attributes by ID, and those attributes are only added
            // further down in this method. So the targets here must keep the exact IDs used in the
            // later Add calls.
            relationship = new AttributeRelationship("CArtikelnr Leverancier");
            artikel.AttributeRelationships.Add(relationship);
            relationship = new AttributeRelationship("CCollection");
            artikel.AttributeRelationships.Add(relationship);
            relationship = new AttributeRelationship("CDoelgroep");
            artikel.AttributeRelationships.Add(relationship);
            relationship = new AttributeRelationship("CItem No");
            artikel.AttributeRelationships.Add(relationship);
            relationship = new AttributeRelationship("CItem Des");
            artikel.AttributeRelationships.Add(relationship);
            relationship = new AttributeRelationship("CBrand Code");
            artikel.AttributeRelationships.Add(relationship);
            relationship = new AttributeRelationship("CComponent 3");
            artikel.AttributeRelationships.Add(relationship);
            relationship = new AttributeRelationship("CLeverancier");
            artikel.AttributeRelationships.Add(relationship);
            relationship = new AttributeRelationship("CMerk");
            artikel.AttributeRelationships.Add(relationship);
            relationship = new AttributeRelationship("CSeason");
            artikel.AttributeRelationships.Add(relationship);
            relationship = new AttributeRelationship("CPicture");
            artikel.AttributeRelationships.Add(relationship);
            relationship = new AttributeRelationship("CComponent 4");
            artikel.AttributeRelationships.Add(relationship);
            // Among the relationships from CArtikel, only CComponent 5 is marked Rigid. That
            // declares that an item's value for it is not expected to change between processings.
            // The others keep the default flexible type.
            relationship = new AttributeRelationship("CComponent 5");
            relationship.RelationshipType = RelationshipType.Rigid;
            artikel.AttributeRelationships.Add(relationship);
            relationship = new AttributeRelationship("CComponent 6");
            artikel.AttributeRelationships.Add(relationship);
            relationship = new AttributeRelationship("CComponent 7");
            artikel.AttributeRelationships.Add(relationship);
            relationship = new AttributeRelationship("CComponent 8");
            artikel.AttributeRelationships.Add(relationship);
            relationship = new AttributeRelationship("CComponent 9");
            artikel.AttributeRelationships.Add(relationship);
            relationship = new AttributeRelationship("CComponent 10");
            artikel.AttributeRelationships.Add(relationship);
            relationship = new AttributeRelationship("CModel");
            artikel.AttributeRelationships.Add(relationship);
            
            // These four relationships use the same column checks as the attributes they point to,
            // which are created further down (CDeelseizoen, CMateriaal, CSubmaat, CMaatbereik). A
            // relationship is added only when its target attribute will also be added.
            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", "Deelseizoen"))
            {
                relationship = new AttributeRelationship("CDeelseizoen");
                artikel.AttributeRelationships.Add(relationship);
            }
            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", "Materiaal"))
            {
                relationship = new AttributeRelationship("CMateriaal");
                artikel.AttributeRelationships.Add(relationship);
            }
            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", "Submaat"))
            {
                relationship = new AttributeRelationship("CSubmaat");
                artikel.AttributeRelationships.Add(relationship);
            }
            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", "Maat_bereik"))
            {
                relationship = new AttributeRelationship("CMaatbereik");
                artikel.AttributeRelationships.Add(relationship);
            }

            // The collection code is the key and its description is the caption.
            a = dim.Attributes.Add("CCollection");
            a.Name = GetMapping("CCollection");
            a.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", "Collection"));
            a.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", "Collection Description");

            // CDoelgroep and C2Doelgroep are both keyed on the Doelgroep column. CDoelgroep hangs
            // off CArtikel. C2Doelgroep is the parent of DBrand and the top level of the Doelgroep
            // Merk hierarchy.
            a = dim.Attributes.Add("CDoelgroep");
            a.Name = GetMapping("CDoelgroep");
            a.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", "Doelgroep"));

            a = dim.Attributes.Add("C2Doelgroep");
            a.Name = GetMapping("C2Doelgroep");
            a.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", "Doelgroep"));

            // CComponent 4 through CComponent 10 each take a single source column as key and have
            // no name column, so the key value is also the caption. All of them are linked from
            // CArtikel above.
            a = dim.Attributes.Add("CComponent 4");
            a.Name = GetMapping("CComponent 4");
            a.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", "Component 4"));

            a = dim.Attributes.Add("CComponent 5");
            a.Name = GetMapping("CComponent 5");
            a.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", "Component 5"));

            a = dim.Attributes.Add("CComponent 6");
            a.Name = GetMapping("CComponent 6");
            a.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", "Component 6"));

            a = dim.Attributes.Add("CComponent 7");
            a.Name = GetMapping("CComponent 7");
            a.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", "Component 7"));

            a = dim.Attributes.Add("CComponent 8");
            a.Name = GetMapping("CComponent 8");
            a.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", "Component 8"));

            a = dim.Attributes.Add("CComponent 9");
            a.Name = GetMapping("CComponent 9");
            a.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", "Component 9"));

            a = dim.Attributes.Add("CComponent 10");
            a.Name = GetMapping("CComponent 10");
            a.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", "Component 10"));

            a = dim.Attributes.Add("CModel");
            a.Name = GetMapping("CModel");
            a.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", "Model"));

            // Uses the same Item No_ column as the key of CArtikel, but without the description as
            // caption, so the bare item number can be shown as a separate attribute of an item.
            a = dim.Attributes.Add("CItem No");
            a.Name = GetMapping("CItem No");
            a.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", "Item No_"));
           
            a = dim.Attributes.Add("CItem Des");
            a.Name = GetMapping("CItem Des");
            a.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", "Item Des"));

            a = dim.Attributes.Add("CBrand Code");
            a.Name = GetMapping("CBrand Code");
            a.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", "Brand Code"));

            a = dim.Attributes.Add("CComponent 3");
            a.Name = GetMapping("CComponent 3");
            a.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", "Component 3"));

            // From here on, each optional attribute is created only if its column exists. Those
            // meant to hang off CArtikel add that relationship inside the same block, so the
            // attribute and its link appear or disappear together.
            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", "Item Des2")) 
            {
                a = dim.Attributes.Add("CItem Des2");
                a.Name = GetMapping("CItem Des2");
                a.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", "Item Des2"));
                relationship = new AttributeRelationship("CItem Des2");
                artikel.AttributeRelationships.Add(relationship);
            }
            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", "Brochure"))
            {
                a = dim.Attributes.Add("CBrochure");
                a.Name = GetMapping("CBrochure");
                a.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", "Brochure"));
                relationship = new AttributeRelationship("CBrochure");
                artikel.AttributeRelationships.Add(relationship);
            }
            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", "Deelseizoen"))
            {
                a = dim.Attributes.Add("CDeelseizoen");
                a.Name = GetMapping("CDeelseizoen");
                a.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", "Deelseizoen"));
            }
            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", "Materiaal"))
            {
                a = dim.Attributes.Add("CMateriaal");
                a.Name = GetMapping("CMateriaal");
                a.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", "Materiaal"));
            }
            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", "Theme"))
            {
                a = dim.Attributes.Add("CTheme");
                a.Name = GetMapping("CTheme");
                a.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", "Theme"));
                a.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", "Theme Description");
                relationship = new AttributeRelationship("CTheme");
                artikel.AttributeRelationships.Add(relationship);
            }
            // The source columns carry an ACA prefix that the attribute IDs drop. CItem Status and
            // CItem Type read "ACAItem Status" and "ACAItem Type".
            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", "ACAItem Status"))
            {
                a = dim.Attributes.Add("CItem Status");
                a.Name = GetMapping("CItem Status");
                a.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", "ACAItem Status"));
                relationship = new AttributeRelationship("CItem Status");
                artikel.AttributeRelationships.Add(relationship);
            }
            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", "ACAItem Type"))
            {
                a = dim.Attributes.Add("CItem Type");
                a.Name = GetMapping("CItem Type");
                a.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", "ACAItem Type"));
                relationship = new AttributeRelationship("CItem Type");
                artikel.AttributeRelationships.Add(relationship);
            }
            
            // Hidden attribute on the Submaat Sort column. It only serves as the ordering
            // attribute of CSubmaat further down.
            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", "Submaat Sort"))
            {
                a = dim.Attributes.Add("Submaat Sort");
                a.Name = GetMapping("Submaat Sort");
                a.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", "Submaat Sort"));
                a.AttributeHierarchyVisible = false;
            }
            
            // A second, visible attribute on the same Submaat Sort column, exposed from CArtikel.
            // It is separate from the hidden one above, which exists only for sorting.
            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", "Submaat Sort"))
            {
                a = dim.Attributes.Add("CSubmaat Sort");
                a.Name = GetMapping("CSubmaat Sort");
                a.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", "Submaat Sort"));
                relationship = new AttributeRelationship("CSubmaat Sort");
                artikel.AttributeRelationships.Add(relationship);
            }
            // CSubmaat is keyed on the Submaat column. When Submaat Sort also exists, members are
            // ordered by the key of the hidden Submaat Sort attribute, and the relationship
            // CSubmaat → Submaat Sort links the two attributes. Without that column, CSubmaat
            // keeps the default ordering.
            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", "Submaat"))
            {
                a = dim.Attributes.Add("CSubmaat");
                a.Name = GetMapping("CSubmaat");
                a.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", "Submaat"));
                if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", "Submaat Sort"))
                {
                    a.OrderBy = OrderBy.AttributeKey;
                    a.OrderByAttributeID = "Submaat Sort";
                    relationship = new AttributeRelationship("Submaat Sort");
                    a.AttributeRelationships.Add(relationship);
                }
            }
            // The column is named "Maat_bereik" but the attribute ID is "CMaatbereik". That ID
            // matches the relationship added from CArtikel earlier under the same column check.
            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", "Maat_bereik"))
            {
                a = dim.Attributes.Add("CMaatbereik");
                a.Name = GetMapping("CMaatbereik");
                a.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", "Maat_bereik"));
            }

            // CPicture and CKleur Picture are both keyed on Picture Url. The first is reached from
            // CArtikel and the second from CKleur.
            a = dim.Attributes.Add("CPicture");
            a.Name = GetMapping("CPicture");
            a.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", "Picture Url"));
            
            // Keyed on Horizontal Component SortID and linked from CMaat, so each size member
            // carries its sort ID as a property.
            a = dim.Attributes.Add("CMaat SortID");
            a.Name = GetMapping("CMaat SortID");
            a.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", "Horizontal Component SortID"));

            // The key is item number plus Vertical Component, because a colour code only
            // identifies a colour within one item. For example, colour RED on item 100 and RED on
            // item 200 are two members, (100, RED) and (200, RED). The relationship to CArtikel is
            // the Artikel → Kleur step in the Classic and Classic3 hierarchies. The other two
            // relationships expose the supplier colour and picture.
            a = dim.Attributes.Add("CKleur", "CKleur");
            a.Name = GetMapping("CKleur");
            a.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", "Item No_"));
            a.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", "Vertical Component"));
            a.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", "Kleur_omschr");
            relationship = new AttributeRelationship("CArtikel");
            a.AttributeRelationships.Add(relationship);
            relationship = new AttributeRelationship("CKleur Leverancier");
            a.AttributeRelationships.Add(relationship);
            relationship = new AttributeRelationship("CKleur Picture");
            a.AttributeRelationships.Add(relationship);


            // Keyed on the vendor sort value with the vendor description as caption, so members
            // sort by the sort column while showing the readable name.
            a = dim.Attributes.Add("CLeverancier");
            a.Name = GetMapping("CLeverancier");
            a.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", "Vendor Description Sort"));
            a.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", "Vendor Description");

            // CKleur Leverancier is a one-column property reached from CKleur. Kleur Leverancier2
            // below is the hidden supplier-chain level on the same column.
            a = dim.Attributes.Add("CKleur Leverancier");
            a.Name = GetMapping("CKleur Leverancier");
            a.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", "Kleur Leverancier"));

            // The key is location, supplier article number and supplier colour, which extends the
            // Artikelnr Leverancier2 key by one column. So each member has one parent there.
            a = dim.Attributes.Add("Kleur Leverancier2");
            a.Name = GetMapping("Kleur Leverancier2");
            a.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", "Location Code"));
            a.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", "Artikelnr Leverancier"));
            a.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", "Kleur Leverancier"));
            a.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", "Kleur Leverancier");
            a.AttributeHierarchyVisible = false;
            relationship = new AttributeRelationship("Artikelnr Leverancier2");
            a.AttributeRelationships.Add(relationship);
            
            a = dim.Attributes.Add("CKleur Picture");
            a.Name = GetMapping("CKleur Picture");
            a.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", "Picture Url"));

            // Maat Sort and Maat Sort2 are hidden attributes on the same Horizontal Component Sort
            // column. They are the ordering attributes of CMaat and Maat2, and each has its own
            // relationship from the attribute it sorts.
            a = dim.Attributes.Add("Maat Sort", "Maat Sort");
            a.Name = GetMapping("Maat Sort");
            a.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", "Horizontal Component Sort"));
            a.AttributeHierarchyVisible = false;

            a = dim.Attributes.Add("Maat Sort2", "Maat Sort2");
            a.Name = GetMapping("Maat Sort2");
            a.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", "Horizontal Component Sort"));
            a.AttributeHierarchyVisible = false;

            // CMaat is kept in maat because the optional CMaatbalk block below adds a relationship
            // to it after a has moved on. Its key is item, colour and size, which extends the
            // CKleur key by the Horizontal Component. The caption is the size code, and the order
            // comes from the key of Maat Sort.
            maat = dim.Attributes.Add("CMaat", "CMaat");
            maat.Name = GetMapping("CMaat");
            maat.Usage = AttributeUsage.Key;
            maat.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", "Item No_"));
            maat.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", "Vertical Component"));
            maat.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", "Horizontal Component"));
            maat.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", "Horizontal Component");
            maat.OrderBy = OrderBy.AttributeKey;
            maat.OrderByAttributeID = "Maat Sort";
            // The Maat Sort relationship links the ordering attribute to CMaat. The CKleur
            // relationship is the Kleur → Maat step of the Classic hierarchy.
            relationship = new AttributeRelationship("Maat Sort");
            maat.AttributeRelationships.Add(relationship);                        
            relationship = new AttributeRelationship("CKleur");
            maat.AttributeRelationships.Add(relationship);            
            relationship = new AttributeRelationship("CMaat SortID");
            maat.AttributeRelationships.Add(relationship);

            // The lowest level of the supplier chain. Its key is location, supplier article
            // number, supplier colour and size, which extends the Kleur Leverancier2 key by the
            // Horizontal Component. It is sorted through Maat Sort2 and hidden from the attribute
            // list.
            a = dim.Attributes.Add("Maat2", "Maat2");
            a.Name = GetMapping("Maat2");
            a.Usage = AttributeUsage.Key;
            a.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", "Location Code"));
            a.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", "Artikelnr Leverancier"));
            a.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", "Kleur Leverancier"));
            a.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", "Horizontal Component"));
            a.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", "Horizontal Component");
            a.OrderBy = OrderBy.AttributeKey;
            a.OrderByAttributeID = "Maat Sort2";
            a.AttributeHierarchyVisible = false;
            relationship = new AttributeRelationship("Kleur Leverancier2");
            a.AttributeRelationships.Add(relationship);
            relationship = new AttributeRelationship("Maat Sort2");
            a.AttributeRelationships.Add(relationship);
            

            // CMaatbalk exists only when the Horizontal Component Group column is present. It is
            // linked from CMaat through the saved maat reference, since a now points at CMaatbalk.
            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", "Horizontal Component Group"))
            {
                a = dim.Attributes.Add("CMaatbalk");
                a.Name = GetMapping("CMaatbalk");
                a.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", "Horizontal Component Group"));
                a.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", "Horizontal Component Group");
                relationship = new AttributeRelationship("CMaatbalk");
                maat.AttributeRelationships.Add(relationship);
            }

            // CFiliaal is the finest grain of the dimension: one member per item, colour, size and
            // location, keyed in that column order. Almost every measure group binding below uses
            // it as the granularity attribute. Its relationships connect it up into each chain:
            // CMaat for Classic, C3Filiaal and C2Filiaal for Classic3 and Classic2, DBrand, Maat2
            // for the supplier chain, and Filiaal Kleur for the location-first chain.
            a = dim.Attributes.Add("CFiliaal");
            a.Name = GetMapping("CFiliaal");
            a.Usage = AttributeUsage.Key;
            a.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", "Item No_"));
            a.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", "Vertical Component"));
            a.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", "Horizontal Component"));
            a.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", "Location Code"));
            a.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", "Location");
            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", "Location Sorting"))
            {
                a.ValueColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", "Location Sorting");
            }
            // A worked example: CFiliaal member (100, RED, M, L1) rolls up to CMaat (100, RED, M),
            // to C3Filiaal (100, RED, L1), to C2Filiaal (100, L1) and to Filiaal Kleur (L1, 100,
            // RED). Each parent key is a subset of the child key, so every member has exactly one
            // parent along each relationship.
            relationship = new AttributeRelationship("CMaat");
            a.AttributeRelationships.Add(relationship);
            relationship = new AttributeRelationship("C3Filiaal");
            a.AttributeRelationships.Add(relationship);
            relationship = new AttributeRelationship("C2Filiaal");
            a.AttributeRelationships.Add(relationship);
            relationship = new AttributeRelationship("DBrand");
            a.AttributeRelationships.Add(relationship);
            relationship = new AttributeRelationship("Maat2");
            a.AttributeRelationships.Add(relationship);
            relationship = new AttributeRelationship("Filiaal Kleur");
            a.AttributeRelationships.Add(relationship);

            // An item-per-location attribute keyed on item plus location, under CArtikel. It is
            // the lowest level of Classic2 and of the merchandise, brand, ML and Brand Model
            // hierarchies.
            a = dim.Attributes.Add("C2Filiaal");
            a.Name = GetMapping("C2Filiaal");
            a.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", "Item No_"));
            a.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", "Location Code"));
            a.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", "Location");
            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", "Location Sorting"))
            {
                a.ValueColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", "Location Sorting");
            }            
            relationship = new AttributeRelationship("CArtikel");
            a.AttributeRelationships.Add(relationship);

            // Keyed on item, colour and location, under CKleur. It is the lowest level of
            // Classic3.
            a = dim.Attributes.Add("C3Filiaal");
            a.Name = GetMapping("C3Filiaal");
            a.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", "Item No_"));
            a.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", "Vertical Component"));
            a.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", "Location Code"));
            a.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", "Location");
            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", "Location Sorting"))
            {
                a.ValueColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", "Location Sorting");
            }            
            relationship = new AttributeRelationship("CKleur");
            a.AttributeRelationships.Add(relationship);

            // CMerk and CSeason are keyed on the brand sort value and season code, with
            // descriptions as captions. They are exposed from CArtikel.
            a = dim.Attributes.Add("CMerk");
            a.Name = GetMapping("CMerk");
            a.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", "Brand Description Sort"));
            a.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", "Brand Description");

            a = dim.Attributes.Add("CSeason");
            a.Name = GetMapping("CSeason");
            a.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", "Season"));
            a.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", "Season Description");

            // DBrand is keyed on target group plus brand sort value, so the same brand appears
            // once under each Doelgroep. It is the lower level of the Doelgroep Merk hierarchy,
            // and CFiliaal relates directly to it.
            a = dim.Attributes.Add("DBrand");
            a.Name = GetMapping("DBrand");
            a.OrderBy = OrderBy.Key;
            a.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", "Doelgroep"));
            a.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", "Brand Description Sort"));
            a.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", "Brand Description");
            a.AttributeHierarchyVisible = false;
            relationship = new AttributeRelationship("C2Doelgroep");
            a.AttributeRelationships.Add(relationship);

            // Brand is keyed on the brand sort value alone. It is the hidden top level shared by
            // the Brand, ML and Brand Model hierarchies. MLLeverancier and Model both extend its
            // key by one column and point back up to it.
            a = dim.Attributes.Add("Brand");
            a.Name = GetMapping("Brand");
            a.OrderBy = OrderBy.Key;
            a.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", "Brand Description Sort"));
            a.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", "Brand Description");
            a.AttributeHierarchyVisible = false;            

            a = dim.Attributes.Add("MLLeverancier");
            a.Name = GetMapping("MLLeverancier");
            a.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", "Brand Description Sort"));
            a.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", "Vendor Description Sort"));
            a.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", "Vendor Description");
            relationship = new AttributeRelationship("Brand");
            a.AttributeRelationships.Add(relationship);
            a.AttributeHierarchyVisible = false;

            a = dim.Attributes.Add("Model");
            a.Name = GetMapping("Model");
            a.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", "Brand Description Sort"));
            a.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", "Model"));
            a.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", "Model");
            relationship = new AttributeRelationship("Brand");
            a.AttributeRelationships.Add(relationship);
            a.AttributeHierarchyVisible = false;

            // vorigcomponent carries the description of the level handled in the previous pass, so
            // each pass can link its attributes to the ones one level up. After the loop it names
            // the deepest level.
            string vorigcomponent = "";
            DimensionAttribute attrkey = null;
            DimensionAttribute attrname = null;

            // Each merchandise level produces one member-property attribute plus four chains of
            // level attributes: plain, Brand, ML and Filiaal. For example, with levels Dept then
            // Group, the plain chain gives Dept (key Dept code) and Group (key Dept code, Group
            // code) with Group → Dept. Brand Dept then relates to Brand, MLDept to MLLeverancier,
            // and Filiaal Dept to Filiaal Brand.
            for (int i = 0; i < MerchandiseLevels.Count; i++)
            {
                MerchandiseLevel ca;

                ca = MerchandiseLevels[i];
                // The C-prefixed attribute uses the "<level> Code" column as key and the level
                // column as caption when the code column exists. Otherwise it is keyed on the
                // level column itself. It is always linked from CArtikel.
                attrkey = dim.Attributes.Add("C" + ca.description);
                String componentnaam;
                componentnaam = ca.description + " Code";
                if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", componentnaam))
                {
                    attrkey.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", componentnaam));
                    attrkey.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", ca.description);
                }
                else
                {
                    attrkey.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", ca.description));
                }
                relationship = new AttributeRelationship("C" + ca.description);
                artikel.AttributeRelationships.Add(relationship);

                // The level attribute's Name is the raw description, not a GetMapping result. Its
                // key holds one column for each level from the first up to this one, so a level
                // member is unique within its parents. For the second level this is (first code,
                // second code).
                a = dim.Attributes.Add(ca.description);
                a.Name = ca.description;
                for (int i2 = 0; i2 <= i; i2++)
                {
                    MerchandiseLevel ca2;
                    int volg;

                    ca2 = MerchandiseLevels[i2];
                    componentnaam = ca2.description + " Code";
                    if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", componentnaam))
                    {
                        volg = a.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", componentnaam));
                    }
                    else
                    {
                        volg = a.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", ca2.description));
                    }
                    // The inner loop makes one pass when i is 0, so only the first level's single
                    // key column gets UnknownMember null handling. Rows with a null top-level code
                    // then land on the dimension's unknown member.
                    if (i == 0) 
                    {
                        DataItem ks;
                        ks = a.KeyColumns[volg];

                        ks.NullProcessing = NullProcessing.UnknownMember;
                    }                 
                }
                // The deepest level is captioned from a "_des" column built by replacing spaces
                // with underscores. For example, "Product Group" reads "Product_Group_des". Its
                // value column is the plain description and members are ordered by key. Its
                // C-prefixed property switches to the same "_des" caption. Higher levels use the
                // description column as caption.
                if (i+1 == MerchandiseLevels.Count)
                {
                    a.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", ca.description.Replace(" ", "_") + "_des");
                    a.OrderBy = OrderBy.Key;
                    a.ValueColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", ca.description);
                    attrkey.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", ca.description.Replace(" ", "_") + "_des");
                }
                else
                {
                    a.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", ca.description);
                }
                // Every level after the first points up to the previous one, which builds the
                // chain from the bottom upward. The first level has no parent attribute.
                if (i > 0)
                {
                    relationship = new AttributeRelationship(vorigcomponent);
                    a.AttributeRelationships.Add(relationship);
                }
                // An optional "<level> Name" column becomes an extra attribute hung off the level,
                // keyed on that column.
                componentnaam = ca.description + " Name";
                if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", componentnaam))
                {
                    attrname = dim.Attributes.Add(componentnaam);
                    attrname.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", componentnaam));
                    relationship = new AttributeRelationship(componentnaam);
                    a.AttributeRelationships.Add(relationship);
                }

                // The Brand chain puts the brand sort value in front of the level key columns. For
                // the second level, the key is (brand sort, first code, second code). The first
                // Brand level relates up to Brand and later ones to the previous Brand level.
                a = dim.Attributes.Add("Brand " + ca.description);
                a.Name = GetMapping("Brand") + " " + ca.description;
                a.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", "Brand Description Sort"));
                for (int i2 = 0; i2 <= i; i2++)
                {
                    MerchandiseLevel ca2;

                    ca2 = MerchandiseLevels[i2];
                    componentnaam = ca2.description + " Code";
                    if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", componentnaam))
                    {
                        a.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", componentnaam));
                    }
                    else
                    {
                        a.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", ca2.description));
                    }
                }
                if (i+1 == MerchandiseLevels.Count)
                {
                    a.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", ca.description.Replace(" ", "_") + "_des");
                    a.OrderBy = OrderBy.Key;
                    a.ValueColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", ca.description);
                }
                else
                {
                    a.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", ca.description);
                }
                if (i > 0)
                {
                    relationship = new AttributeRelationship("Brand " + vorigcomponent);
                    a.AttributeRelationships.Add(relationship);
                }
                if (i == 0)
                {
                    relationship = new AttributeRelationship("Brand");
                    a.AttributeRelationships.Add(relationship);
                }
                componentnaam = ca.description + " Name";
                if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", componentnaam))
                {
                    attrname = dim.Attributes.Add("Brand " + componentnaam);
                    attrname.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", componentnaam));
                    relationship = new AttributeRelationship("Brand " + componentnaam);
                    a.AttributeRelationships.Add(relationship);
                }

                // The ML chain keys on brand sort value and vendor sort value before the level
                // columns, so the same level code under two vendors gives separate members. The
                // first ML level relates to MLLeverancier, whose key is exactly (brand sort,
                // vendor sort).
                a = dim.Attributes.Add("ML" + ca.description);
                a.Name = "ML" + ca.description;
                a.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", "Brand Description Sort"));
                a.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", "Vendor Description Sort"));
                for (int i2 = 0; i2 <= i; i2++)
                {
                    MerchandiseLevel ca2;

                    ca2 = MerchandiseLevels[i2];
                    componentnaam = ca2.description + " Code";
                    if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", componentnaam))
                    {
                        a.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", componentnaam));
                    }
                    else
                    {
                        a.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", ca2.description));
                    }
                }
                if (i+1 == MerchandiseLevels.Count)
                {
                    a.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", ca.description.Replace(" ", "_") + "_des");
                    a.OrderBy = OrderBy.Key;
                    a.ValueColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", ca.description);
                }
                else
                {
                    a.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", ca.description);
                }
                if (i > 0)
                {
                    relationship = new AttributeRelationship("ML" + vorigcomponent);
                    a.AttributeRelationships.Add(relationship);
                }
                if (i == 0)
                {
                    relationship = new AttributeRelationship("MLLeverancier");
                    a.AttributeRelationships.Add(relationship);
                }
                componentnaam = ca.description + " Name";
                if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", componentnaam))
                {
                    attrname = dim.Attributes.Add("ML" + componentnaam);
                    attrname.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", componentnaam));
                    relationship = new AttributeRelationship("ML" + componentnaam);
                    a.AttributeRelationships.Add(relationship);
                }

                // The Filiaal chain keys on location and brand sort value before the level
                // columns, which matches the (location, brand sort) key of Filiaal Brand that its
                // first level points up to.
                a = dim.Attributes.Add("Filiaal " + ca.description);
                a.Name = GetMapping("Filiaal") + " " + ca.description;
                a.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", "Location Code"));
                a.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", "Brand Description Sort"));
                for (int i2 = 0; i2 <= i; i2++)
                {
                    MerchandiseLevel ca2;

                    ca2 = MerchandiseLevels[i2];
                    componentnaam = ca2.description + " Code";
                    if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", componentnaam))
                    {
                        a.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", componentnaam));
                    }
                    else
                    {
                        a.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", ca2.description));
                    }
                }
                if (i+1 == MerchandiseLevels.Count)
                {
                    a.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", ca.description.Replace(" ", "_") + "_des");
                    a.OrderBy = OrderBy.Key;
                    a.ValueColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", ca.description);
                }
                else
                {
                    a.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", ca.description);
                }
                if (i > 0)
                {
                    relationship = new AttributeRelationship("Filiaal " + vorigcomponent);
                    a.AttributeRelationships.Add(relationship);
                }
                if (i == 0)
                {
                    relationship = new AttributeRelationship("Filiaal Brand");
                    a.AttributeRelationships.Add(relationship);
                }
                componentnaam = ca.description + " Name";
                if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", componentnaam))
                {
                    // The optional name attribute here is added under the GetMapping result for
                    // "Filiaal" plus the column name, and the relationship is built from the same
                    // string, so the two stay matched.
                    attrname = dim.Attributes.Add(GetMapping("Filiaal") + " " + componentnaam);
                    attrname.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", componentnaam));
                    relationship = new AttributeRelationship(GetMapping("Filiaal") + " " + componentnaam);
                    a.AttributeRelationships.Add(relationship);
                }

                // Set at the end of the pass, so the next pass sees the level just finished as its
                // parent.
                vorigcomponent = MerchandiseLevels[i].description;
            }

            // After the loop, CArtikel is attached under the deepest level of the plain, Brand and
            // ML chains and under Model. This lets those hierarchies descend from the last level
            // to Artikel.
            a = dim.Attributes["ML" + vorigcomponent];
            relationship = new AttributeRelationship(vorigcomponent);
            artikel.AttributeRelationships.Add(relationship);
            relationship = new AttributeRelationship("Brand " + vorigcomponent);
            artikel.AttributeRelationships.Add(relationship);
            relationship = new AttributeRelationship("ML" + vorigcomponent);
            artikel.AttributeRelationships.Add(relationship);
            relationship = new AttributeRelationship("Model");
            artikel.AttributeRelationships.Add(relationship);
            // Filiaal Artikel is put under the deepest Filiaal level, which completes the chain
            // Filiaal → Filiaal Brand → Filiaal levels → Filiaal Artikel → Filiaal Kleur.
            relationship = new AttributeRelationship("Filiaal " + vorigcomponent);
            dim.Attributes["Filiaal Artikel"].AttributeRelationships.Add(relationship);

            // Each hierarchy level gets a GetMapping caption, a fixed level ID and a source
            // attribute. The levels follow the relationship chains built above: here CArtikel →
            // CKleur → CMaat → CFiliaal.
            Hierarchy h = dim.Hierarchies.Add(GetMapping("Classic"), "Classic");
            h.Levels.Add(GetMapping("Artikel"), "CArtikel").SourceAttributeID = "CArtikel";
            h.Levels.Add(GetMapping("Kleur"), "CKleur").SourceAttributeID = "CKleur";
            h.Levels.Add(GetMapping("Maat"), "CMaat").SourceAttributeID = "CMaat";
            h.Levels.Add(GetMapping("Filiaal"), "CFiliaal").SourceAttributeID = "CFiliaal";
            // Classic2 runs from item straight to item-per-location, and Classic3 adds the colour
            // step in between. This mirrors the C2Filiaal and C3Filiaal relationships.
            h = dim.Hierarchies.Add(GetMapping("Classic2"), "Classic2");
            h.Levels.Add(GetMapping("Artikel"), "CArtikel").SourceAttributeID = "CArtikel";
            h.Levels.Add(GetMapping("Filiaal"), "C2Filiaal").SourceAttributeID = "C2Filiaal";
            h = dim.Hierarchies.Add(GetMapping("Classic3"), "Classic3");
            h.Levels.Add(GetMapping("Artikel"), "CArtikel").SourceAttributeID = "CArtikel";
            h.Levels.Add(GetMapping("Kleur"), "CKleur").SourceAttributeID = "CKleur";
            h.Levels.Add(GetMapping("Filiaal"), "C3Filiaal").SourceAttributeID = "C3Filiaal";
            // One level per merchandise level, in list order, captioned with the raw description
            // and sourced from the plain level attribute. CArtikel and C2Filiaal follow at the
            // bottom.
            h = dim.Hierarchies.Add(GetMapping("Merchandise Structure"), "Merchandise Structure");
            foreach (MerchandiseLevel ca in MerchandiseLevels)            
                h.Levels.Add(ca.description).SourceAttributeID = ca.description;
            h.Levels.Add(GetMapping("Artikel"), "Artikel").SourceAttributeID = "CArtikel";
            h.Levels.Add(GetMapping("Filiaal"), "Filiaal").SourceAttributeID = "C2Filiaal";
            // The same level list behind Brand, using the "Brand " attributes. Their first member
            // already relates to Brand.
            h = dim.Hierarchies.Add(GetMapping("Brand Merchandise Structure"), "Brand Merchandise Structure");
            h.Levels.Add(GetMapping("Brand"), "Brand").SourceAttributeID = "Brand";
            foreach (MerchandiseLevel ca in MerchandiseLevels)            
                h.Levels.Add(ca.description).SourceAttributeID = "Brand " + ca.description;
            h.Levels.Add(GetMapping("Artikel"), "Artikel").SourceAttributeID = "CArtikel";
            h.Levels.Add(GetMapping("Filiaal"), "Filiaal").SourceAttributeID = "C2Filiaal";
            // Brand, then supplier, then the ML-prefixed levels. This matches the MLLeverancier →
            // Brand and first ML level → MLLeverancier relationships.
            h = dim.Hierarchies.Add(GetMapping("ML Merchandise Structure"), "ML Merchandise Structure");
            h.Levels.Add(GetMapping("Merk"), "Merk").SourceAttributeID = "Brand";
            h.Levels.Add(GetMapping("Leverancier"), "Leverancier").SourceAttributeID = "MLLeverancier";
            foreach (MerchandiseLevel ca in MerchandiseLevels)            
                h.Levels.Add(ca.description).SourceAttributeID = "ML" + ca.description;
            h.Levels.Add(GetMapping("Artikel"), "Artikel").SourceAttributeID = "CArtikel";
            h.Levels.Add(GetMapping("Filiaal"), "Filiaal").SourceAttributeID = "C2Filiaal";
            // Model is keyed on brand plus model and CArtikel relates to Model, which gives Brand
            // → Model → Artikel → Filiaal.
            h = dim.Hierarchies.Add(GetMapping("Brand Model"), "Brand Model");
            h.Levels.Add(GetMapping("Brand"), "Brand").SourceAttributeID = "Brand";
            h.Levels.Add(GetMapping("Model"), "Model").SourceAttributeID = "Model";
            h.Levels.Add(GetMapping("Artikel"), "Artikel").SourceAttributeID = "CArtikel";
            h.Levels.Add(GetMapping("Filiaal"), "Filiaal").SourceAttributeID = "C2Filiaal";
            // Target group above brand, from the C2Doelgroep and DBrand attributes.
            h = dim.Hierarchies.Add(GetMapping("Doelgroep Merk"), "Doelgroep Merk");
            h.Levels.Add(GetMapping("Doelgroep"), "Doelgroep").SourceAttributeID = "C2Doelgroep";
            h.Levels.Add(GetMapping("Merk"), "Merk").SourceAttributeID = "DBrand";
            // The location-first hierarchy walks the chain that ends at Filiaal Kleur. It uses the
            // Filiaal-prefixed level attributes made in the loop.
            h = dim.Hierarchies.Add(GetMapping("Filiaal Brand Merchandise Structure"), "Filiaal Brand Merchandise Structure");
            h.Levels.Add(GetMapping("Filiaal"), "Filiaal").SourceAttributeID = "Filiaal";
            h.Levels.Add(GetMapping("Brand"), "Brand").SourceAttributeID = "Filiaal Brand";
            foreach (MerchandiseLevel ca in MerchandiseLevels)
                h.Levels.Add(ca.description).SourceAttributeID = "Filiaal " + ca.description;
            h.Levels.Add(GetMapping("Artikel"), "Artikel").SourceAttributeID = "Filiaal Artikel";
            h.Levels.Add(GetMapping("Kleur"), "Kleur").SourceAttributeID = "Filiaal Kleur";
            // The supplier chain from location through supplier article and supplier colour down
            // to size, all on the hidden "2" attributes.
            h = dim.Hierarchies.Add(GetMapping("Filiaal Artikel Kleur Maat Leverancier"), "Filiaal Artikel Kleur Maat Leverancier");
            h.Levels.Add(GetMapping("Filiaal"), "Filiaal").SourceAttributeID = "Filiaal";
            h.Levels.Add(GetMapping("Artikelnr Leverancier"), "Artikelnr Leverancier2").SourceAttributeID = "Artikelnr Leverancier2";
            h.Levels.Add(GetMapping("Kleur Leverancier"), "Kleur Leverancier2").SourceAttributeID = "Kleur Leverancier2";
            h.Levels.Add(GetMapping("Maat"), "Maat2").SourceAttributeID = "Maat2";

            int p;
            CubeDimension cd;
            MeasureGroupAttribute mga;
            RegularMeasureGroupDimension rmgd; 
            string attrname2;
            DegenerateMeasureGroupDimension dmg;

            // The new cube dimension is placed right after "Artikel Kleur". If that dimension is
            // at index 3, the new one moves to index 4. If it is missing, IndexOf gives -1 and the
            // move goes to index 0.
            p = c.Dimensions.IndexOf("Artikel Kleur");
            // CubeDimensions.Add takes the ID of the database dimension, so cd points at the
            // dimension rebuilt above, and cd.Dimension is used to look up granularity attributes.
            cd = c.Dimensions.Add("Company Attributes");
            c.Dimensions.Move(cd, p+1);  
            // CFiliaal is the granularity attribute for every item-level measure group binding
            // below.
            attrname2 = "CFiliaal";
            // Each binding adds a regular dimension link to one measure group, with CFiliaal as
            // its granularity. The four fact key columns must match the key columns of CFiliaal in
            // count and order: item, colour component, size component, location. Groups fetched
            // with Find or FindByName outside a ContainsName check must exist, since a null result
            // makes the next call throw.
            rmgd = new RegularMeasureGroupDimension(cd.ID);
            c.MeasureGroups.Find("ILE").Dimensions.Add(rmgd);
            mga = rmgd.Attributes.Add(cd.Dimension.Attributes[attrname2].ID);
            mga.Type = MeasureGroupAttributeType.Granularity;
            mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE", "Item No_"));
            mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE", "PfsVertical Component"));
            mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE", "PfsHorizontal Component"));
            mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE", "Location Code"));
            
            // Optional measure groups are bound only when a group with that name is present. The
            // ILCP variant reads the same "dbo_fact ILE" columns as the ILE group.
            if (c.MeasureGroups.ContainsName("ILE ILCP"))
            {
                rmgd = new RegularMeasureGroupDimension(cd.ID);
                c.MeasureGroups.FindByName("ILE ILCP").Dimensions.Add(rmgd);
                mga = rmgd.Attributes.Add(cd.Dimension.Attributes[attrname2].ID);
                mga.Type = MeasureGroupAttributeType.Granularity;
                mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE", "Item No_"));
                mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE", "PfsVertical Component"));
                mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE", "PfsHorizontal Component"));
                mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE", "Location Code"));
            }           

            // VE facts carry the same four-part key with Pfs-prefixed colour and size columns.
            rmgd = new RegularMeasureGroupDimension(cd.ID);
            c.MeasureGroups.Find("VE").Dimensions.Add(rmgd);
            mga = rmgd.Attributes.Add(cd.Dimension.Attributes[attrname2].ID);
            mga.Type = MeasureGroupAttributeType.Granularity;
            mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact VE", "Item No_"));
            mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact VE", "PfsVertical Component"));
            mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact VE", "PfsHorizontal Component"));            
            mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact VE", "Location Code"));
            
            // The optional VE variants reuse the "dbo_fact VE" table columns for their keys.
            if (c.MeasureGroups.ContainsName("VE ILCP"))
            {
                rmgd = new RegularMeasureGroupDimension(cd.ID);
                c.MeasureGroups.FindByName("VE ILCP").Dimensions.Add(rmgd);
                mga = rmgd.Attributes.Add(cd.Dimension.Attributes[attrname2].ID);
                mga.Type = MeasureGroupAttributeType.Granularity;
                mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact VE", "Item No_"));
                mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact VE", "PfsVertical Component"));
                mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact VE", "PfsHorizontal Component"));
                mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact VE", "Location Code"));
            }           

            if (c.MeasureGroups.ContainsName("VE Right"))
            {
                rmgd = new RegularMeasureGroupDimension(cd.ID);
                c.MeasureGroups.Find("VE Right").Dimensions.Add(rmgd);
                mga = rmgd.Attributes.Add(cd.Dimension.Attributes[attrname2].ID);
                mga.Type = MeasureGroupAttributeType.Granularity;
                mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact VE", "Item No_"));
                mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact VE", "PfsVertical Component"));
                mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact VE", "PfsHorizontal Component"));
                mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact VE", "Location Code"));
            }

            // The sales price groups bind to "dbo_fact ILE Sales Price" with the same column
            // layout.
            rmgd = new RegularMeasureGroupDimension(cd.ID);
            c.MeasureGroups.Find("ILE Sales Price").Dimensions.Add(rmgd);
            mga = rmgd.Attributes.Add(cd.Dimension.Attributes[attrname2].ID);
            mga.Type = MeasureGroupAttributeType.Granularity;
            mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE Sales Price", "Item No_"));
            mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE Sales Price", "PfsVertical Component"));
            mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE Sales Price", "PfsHorizontal Component"));          
            mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE Sales Price", "Location Code"));
            
            if (c.MeasureGroups.ContainsName("ILE Sales Price ILCP"))
            {
                rmgd = new RegularMeasureGroupDimension(cd.ID);
                c.MeasureGroups.FindByName("ILE Sales Price ILCP").Dimensions.Add(rmgd);
                mga = rmgd.Attributes.Add(cd.Dimension.Attributes[attrname2].ID);
                mga.Type = MeasureGroupAttributeType.Granularity;
                mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE Sales Price", "Item No_"));
                mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE Sales Price", "PfsVertical Component"));
                mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE Sales Price", "PfsHorizontal Component"));
                mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE Sales Price", "Location Code"));
            }            
            
            // The ILE Right and ILE Sales Price Right groups reuse the columns of their base fact
            // tables.
            if (c.MeasureGroups.ContainsName("ILE Right"))
            {
                rmgd = new RegularMeasureGroupDimension(cd.ID);
                c.MeasureGroups.Find("ILE Right").Dimensions.Add(rmgd);
                mga = rmgd.Attributes.Add(cd.Dimension.Attributes[attrname2].ID);
                mga.Type = MeasureGroupAttributeType.Granularity;
                mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE", "Item No_"));
                mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE", "PfsVertical Component"));
                mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE", "PfsHorizontal Component"));
                mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE", "Location Code"));
            }
           
            if (c.MeasureGroups.ContainsName("ILE Sales Price Right"))
            {
                rmgd = new RegularMeasureGroupDimension(cd.ID);
                c.MeasureGroups.Find("ILE Sales Price Right").Dimensions.Add(rmgd);
                mga = rmgd.Attributes.Add(cd.Dimension.Attributes[attrname2].ID);
                mga.Type = MeasureGroupAttributeType.Granularity;
                mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE Sales Price", "Item No_"));
                mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE Sales Price", "PfsVertical Component"));
                mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE Sales Price", "PfsHorizontal Component"));
                mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE Sales Price", "Location Code"));
            }

            // ILEPP is bound without a presence check, so the cube must contain it.
            rmgd = new RegularMeasureGroupDimension(cd.ID);
            c.MeasureGroups.Find("ILEPP").Dimensions.Add(rmgd);
            mga = rmgd.Attributes.Add(cd.Dimension.Attributes[attrname2].ID);
            mga.Type = MeasureGroupAttributeType.Granularity;
            mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILEPP", "Item No_"));
            mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILEPP", "PfsVertical Component"));
            mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILEPP", "PfsHorizontal Component"));            
            mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILEPP", "Location Code"));
            
            // The tallied groups are optional and each reads its own fact table with the usual
            // four key columns.
            if (c.MeasureGroups.ContainsName("ILE Units Tallied"))
            {
                rmgd = new RegularMeasureGroupDimension(cd.ID);
                c.MeasureGroups.Find("ILE Units Tallied").Dimensions.Add(rmgd);
                mga = rmgd.Attributes.Add(cd.Dimension.Attributes[attrname2].ID);
                mga.Type = MeasureGroupAttributeType.Granularity;
                mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE Units Tallied", "Item No_"));
                mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE Units Tallied", "PfsVertical Component"));
                mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE Units Tallied", "PfsHorizontal Component"));
                mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE Units Tallied", "Location Code"));
            }

            if (c.MeasureGroups.ContainsName("VE Cost Tallied"))
            {
                rmgd = new RegularMeasureGroupDimension(cd.ID);
                c.MeasureGroups.FindByName("VE Cost Tallied").Dimensions.Add(rmgd);
                mga = rmgd.Attributes.Add(cd.Dimension.Attributes[attrname2].ID);
                mga.Type = MeasureGroupAttributeType.Granularity;
                mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact VE Cost Tallied", "Item No_"));
                mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact VE Cost Tallied", "PfsVertical Component"));
                mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact VE Cost Tallied", "PfsHorizontal Component"));
                mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact VE Cost Tallied", "Location Code"));
            }
            
            // These bindings read column items from db.DataSourceViews[0] instead of view, but
            // keep the same four-column layout.
            rmgd = new RegularMeasureGroupDimension(cd.ID);
            c.MeasureGroups.Find("ILE Units Tallied Sales Price").Dimensions.Add(rmgd);
            mga = rmgd.Attributes.Add(cd.Dimension.Attributes[attrname2].ID);
            mga.Type = MeasureGroupAttributeType.Granularity;
            mga.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_fact ILE Units Tallied Sales Price", "Item No_"));
            mga.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_fact ILE Units Tallied Sales Price", "PfsVertical Component"));
            mga.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_fact ILE Units Tallied Sales Price", "PfsHorizontal Component"));            
            mga.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_fact ILE Units Tallied Sales Price", "Location Code"));
            
            rmgd = new RegularMeasureGroupDimension(cd.ID);
            c.MeasureGroups.Find("ILE Current Supplies").Dimensions.Add(rmgd);
            mga = rmgd.Attributes.Add(cd.Dimension.Attributes[attrname2].ID);
            mga.Type = MeasureGroupAttributeType.Granularity;
            mga.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_fact ILE Current Supplies", "Item No_"));
            mga.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_fact ILE Current Supplies", "PfsVertical Component"));
            mga.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_fact ILE Current Supplies", "PfsHorizontal Component"));
            mga.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_fact ILE Current Supplies", "Location Code"));

            // The purchase groups bind to "dbo_fact Purchase" and "dbo_fact Purchase ile", again
            // keyed on item, Pfs colour, Pfs size and location.
            rmgd = new RegularMeasureGroupDimension(cd.ID);
            c.MeasureGroups.Find("Nav Purchase Line").Dimensions.Add(rmgd);
            mga = rmgd.Attributes.Add(cd.Dimension.Attributes[attrname2].ID);
            mga.Type = MeasureGroupAttributeType.Granularity;
            mga.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_fact Purchase", "Item No_"));
            mga.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_fact Purchase", "PfsVertical Component"));
            mga.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_fact Purchase", "PfsHorizontal Component"));
            mga.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_fact Purchase", "Location Code"));

            rmgd = new RegularMeasureGroupDimension(cd.ID);
            c.MeasureGroups.Find("Vw Purchase Ile 2").Dimensions.Add(rmgd);
            mga = rmgd.Attributes.Add(cd.Dimension.Attributes[attrname2].ID);
            mga.Type = MeasureGroupAttributeType.Granularity;
            mga.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_fact Purchase ile", "Item No_"));
            mga.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_fact Purchase ile", "PfsVertical Component"));
            mga.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_fact Purchase ile", "PfsHorizontal Component"));
            mga.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_fact Purchase ile", "Location Code"));

            // This fact table names the item column No_ and uses the colour and size code columns,
            // bound in the same order as the key of CFiliaal.
            rmgd = new RegularMeasureGroupDimension(cd.ID);
            c.MeasureGroups.Find("Vw Trans Line Hour").Dimensions.Add(rmgd);
            mga = rmgd.Attributes.Add(cd.Dimension.Attributes[attrname2].ID);
            mga.Type = MeasureGroupAttributeType.Granularity;
            mga.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_fact trans line hour", "No_"));
            mga.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_fact trans line hour", "Vertical Component Code"));
            mga.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_fact trans line hour", "Horizontal Component Code"));
            mga.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_fact trans line hour", "Location Code"));

            // Header-level and location facts have no item, so they bind at Filiaal granularity
            // with just the location column. This matches the single key column of Filiaal.
            rmgd = new RegularMeasureGroupDimension(cd.ID); 
            c.MeasureGroups.Find("Vw Trans Head Hour").Dimensions.Add(rmgd);
            mga = rmgd.Attributes.Add(cd.Dimension.Attributes["Filiaal"].ID);
            mga.Type = MeasureGroupAttributeType.Granularity;
            mga.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_fact trans head hour", "Location Code"));

            rmgd = new RegularMeasureGroupDimension(cd.ID);
            c.MeasureGroups.Find("Dim Location").Dimensions.Add(rmgd);
            mga = rmgd.Attributes.Add(cd.Dimension.Attributes["Filiaal"].ID);
            mga.Type = MeasureGroupAttributeType.Granularity;
            mga.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Location", "Code"));

            // When a measure group named Company Attributes exists, the dimension table acts as
            // its own fact table through a degenerate dimension, keyed on the same four columns
            // that make up the key of CFiliaal.
            if (c.MeasureGroups.ContainsName("Company Attributes"))
            {
                dmg = new DegenerateMeasureGroupDimension(cd.ID);
                c.MeasureGroups.FindByName("Company Attributes").Dimensions.Add(dmg);
                mga = dmg.Attributes.Add(cd.Dimension.Attributes[attrname2].ID);
                mga.Type = MeasureGroupAttributeType.Granularity;
                mga.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", "Item No_"));
                mga.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", "Vertical Component"));
                mga.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", "Horizontal Component"));
                mga.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Company Attributes", "Location Code"));
            }

            // Fact LTS and Fact QTR must exist. QTR takes its location from the "To Location Code"
            // column.
            rmgd = new RegularMeasureGroupDimension(cd.ID);
            c.MeasureGroups.Find("Fact LTS").Dimensions.Add(rmgd);
            mga = rmgd.Attributes.Add(cd.Dimension.Attributes[attrname2].ID);
            mga.Type = MeasureGroupAttributeType.Granularity;
            mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact LTS", "Item No_"));
            mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact LTS", "PfsVertical Component"));
            mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact LTS", "PfsHorizontal Component"));
            mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact LTS", "Location Code"));

            rmgd = new RegularMeasureGroupDimension(cd.ID);
            c.MeasureGroups.Find("Fact QTR").Dimensions.Add(rmgd);
            mga = rmgd.Attributes.Add(cd.Dimension.Attributes[attrname2].ID);
            mga.Type = MeasureGroupAttributeType.Granularity;
            mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact QTR", "Item No_"));
            mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact QTR", "PfsVertical Component"));
            mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact QTR", "PfsHorizontal Component"));
            mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact QTR", "To Location Code"));
            
            // The "Full" measure groups are optional and each binds to its own "Full" fact table
            // with the Pfs-prefixed component columns.
            if (c.MeasureGroups.ContainsName("Purchase Full"))
            {
                rmgd = new RegularMeasureGroupDimension(cd.ID);
                c.MeasureGroups.FindByName("Purchase Full").Dimensions.Add(rmgd);
                mga = rmgd.Attributes.Add(cd.Dimension.Attributes[attrname2].ID);
                mga.Type = MeasureGroupAttributeType.Granularity;
                mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact Purchase Full", "Item No_"));
                mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact Purchase Full", "PfsVertical Component"));
                mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact Purchase Full", "PfsHorizontal Component"));
                mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact Purchase Full", "Location Code"));
            }

            if (c.MeasureGroups.ContainsName("ILE Current Supplies Full"))
            {
                rmgd = new RegularMeasureGroupDimension(cd.ID);
                c.MeasureGroups.Find("ILE Current Supplies Full").Dimensions.Add(rmgd);
                mga = rmgd.Attributes.Add(cd.Dimension.Attributes[attrname2].ID);
                mga.Type = MeasureGroupAttributeType.Granularity;
                mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE Current Supplies Full", "Item No_"));
                mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE Current Supplies Full", "PfsVertical Component"));
                mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE Current Supplies Full", "PfsHorizontal Component"));
                mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE Current Supplies Full", "Location Code"));
            }

            if (c.MeasureGroups.ContainsName("ILE Units Tallied Sales Price Full"))
            {
                rmgd = new RegularMeasureGroupDimension(cd.ID);
                c.MeasureGroups.Find("ILE Units Tallied Sales Price Full").Dimensions.Add(rmgd);
                mga = rmgd.Attributes.Add(cd.Dimension.Attributes[attrname2].ID);
                mga.Type = MeasureGroupAttributeType.Granularity;
                mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE Units Tallied Sales Price Full", "Item No_"));
                mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE Units Tallied Sales Price Full", "PfsVertical Component"));
                mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE Units Tallied Sales Price Full", "PfsHorizontal Component"));
                mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE Units Tallied Sales Price Full", "Location Code"));
            }

            if (c.MeasureGroups.ContainsName("ILE Units Tallied Full"))
            {
                rmgd = new RegularMeasureGroupDimension(cd.ID);
                c.MeasureGroups.Find("ILE Units Tallied Full").Dimensions.Add(rmgd);
                mga = rmgd.Attributes.Add(cd.Dimension.Attributes[attrname2].ID);
                mga.Type = MeasureGroupAttributeType.Granularity;
                mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE Units Tallied Full", "Item No_"));
                mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE Units Tallied Full", "PfsVertical Component"));
                mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE Units Tallied Full", "PfsHorizontal Component"));
                mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE Units Tallied Full", "Location Code"));
            }

            // Unit Price uses the colour and size code columns instead of the Pfs-prefixed ones.
            if (c.MeasureGroups.ContainsName("Unit Price"))
            {
                rmgd = new RegularMeasureGroupDimension(cd.ID);
                c.MeasureGroups.FindByName("Unit Price").Dimensions.Add(rmgd);
                mga = rmgd.Attributes.Add(cd.Dimension.Attributes[attrname2].ID);
                mga.Type = MeasureGroupAttributeType.Granularity;
                mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact Unit Price", "Item No_"));
                mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact Unit Price", "Vertical Component Code"));
                mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact Unit Price", "Horizontal Component Code"));
                mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact Unit Price", "Location Code"));
            }

            // Webshop, Purchase Order and Sales Line take colour and size from ACA-prefixed
            // columns. Sales Line also names its item column No_.
            if (c.MeasureGroups.ContainsName("Webshop"))
            {
                rmgd = new RegularMeasureGroupDimension(cd.ID);
                c.MeasureGroups.FindByName("Webshop").Dimensions.Add(rmgd);
                mga = rmgd.Attributes.Add(cd.Dimension.Attributes[attrname2].ID);
                mga.Type = MeasureGroupAttributeType.Granularity;
                mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact Webshop", "Item No_"));
                mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact Webshop", "ACAVertical Component"));
                mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact Webshop", "ACAHorizontal Component"));
                mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact Webshop", "Location Code"));
            }

            if (c.MeasureGroups.ContainsName("Purchase Order"))
            {
                rmgd = new RegularMeasureGroupDimension(cd.ID);
                c.MeasureGroups.FindByName("Purchase Order").Dimensions.Add(rmgd);
                mga = rmgd.Attributes.Add(cd.Dimension.Attributes[attrname2].ID);
                mga.Type = MeasureGroupAttributeType.Granularity;
                mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact Purchase Order", "Item No_"));
                mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact Purchase Order", "ACAVertical Component"));
                mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact Purchase Order", "ACAHorizontal Component"));
                mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact Purchase Order", "Location Code"));
            }

            if (c.MeasureGroups.ContainsName("Sales Line"))
            {
                rmgd = new RegularMeasureGroupDimension(cd.ID);
                c.MeasureGroups.FindByName("Sales Line").Dimensions.Add(rmgd);
                mga = rmgd.Attributes.Add(cd.Dimension.Attributes[attrname2].ID);
                mga.Type = MeasureGroupAttributeType.Granularity;
                mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact Sales Line", "No_"));
                mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact Sales Line", "ACAVertical Component"));
                mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact Sales Line", "ACAHorizontal Component"));
                mga.KeyColumns.Add(CreateDataItem(view, "dbo_fact Sales Line", "Location Code"));
            }
        }
    }
}
