/*
 * Rebuilds the "Artikel Kleur" dimension of the "Logistics" cube from the "dbo_dim Artikel Kleur"
 * table of db.DataSourceViews[0], then connects it to the cube and its measure groups again.
 * UpdateArtikelKleur270 first detaches the cube dimension and either empties the existing database
 * dimension or creates it. It then adds attributes, many of them only when ExistsDataItem reports
 * their source column, and links them with attribute relationships. For each entry of
 * MerchandiseLevels it builds three parallel rollup chains, and it defines hierarchies on the
 * resulting attributes. Finally it adds the cube dimension again, binds the key attribute "Kleur"
 * as granularity in every measure group it finds by name, and lists selected hierarchies in the
 * "Logistics" perspective. Attributes, relationships and levels refer to one another through the
 * strings passed to Add, so those strings act as shared keys across the whole method.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.AnalysisServices;
using System.Data.Odbc;
using System.Data.SqlClient;
using System.Data.OleDb;
using ADODB;

namespace jaldatec
{
    static partial class Program
    {



        #region inital deploy

        #region Artikel Kleur
        /// <summary>
        /// Update Artikel Kleur Dim
        /// </summary>
        static void UpdateArtikelKleur270()
        {
            // Find matches on ID, so the method only goes on when a cube with ID "Logistics"
            // exists. Otherwise it returns before anything has changed.
            Cube newCube = db.Cubes.Find("Logistics");
            if (newCube == null)
                return;
            // Only a cube that already has a cube dimension named "Artikel Kleur" is rebuilt. If
            // there is none, the method returns here and leaves the database dimension and the
            // measure groups as they were.
            CubeDimension cd = newCube.Dimensions.FindByName("Artikel Kleur");
            if (cd == null)
                return;

            wait.Message("Updating [Artikel Kleur]");

            //oude zaken verwijderen
            newCube.Dimensions.Remove(cd);

            // By this point the cube dimension has been removed. Reusing an existing database
            // dimension keeps its ID and all its dimension-level settings, and discards only the
            // hierarchies and attributes that are rebuilt below.
            Dimension d = db.Dimensions.FindByName("Artikel Kleur");
            if (d != null)
            {
                // Hierarchies are cleared together with the attributes because every level's
                // SourceAttributeID points at an attribute ID. Some attributes are added again
                // only when their source column still exists, so kept levels could point at
                // attributes that are no longer there.
                d.Hierarchies.Clear();
                d.Attributes.Clear();
            }
            else
            {
                // A new dimension gets the settings below only on this path. An existing dimension
                // keeps what it already had, so changing one of these values here has no effect
                // where the dimension already exists.
                d = db.Dimensions.Add("Artikel Kleur");
                d.Type = DimensionType.Regular;
                // The dimension gets a visible unknown member with the caption set on the next
                // line. Further down, the key columns of the first merchandise level use
                // NullProcessing.UnknownMember, so NULL values there land on this member.
                d.UnknownMember = UnknownMemberBehavior.Visible;
                d.UnknownMemberName = "(Overige)";
                // The source binding names the data source view ID "Logistics". All column
                // bindings below are instead created from db.DataSourceViews[0].
                d.Source = new DataSourceViewBinding("Logistics");
                d.StorageMode = DimensionStorageMode.Molap;
                // Once the key error limit is reached, processing carries on without logging
                // further key errors. The next line also tells the server to ignore keys that are
                // not found.
                d.ErrorConfiguration.KeyErrorLimitAction = KeyErrorLimitAction.StopLogging;
                d.ErrorConfiguration.KeyNotFound = ErrorOption.IgnoreError;
            }


            //kleur
            DimensionAttribute da;
            // da and ar are reused for one block after another. Whatever an earlier block left in
            // them must not be relied on later; each value only matters between its assignment and
            // the Add that follows.
            AttributeRelationship ar;

            // "Kleur" is the dimension's key attribute. Its two-part key, Item No_ then Vertical
            // Component, makes one member per item per vertical component. Every measure group
            // below binds exactly two fact columns to it in that order, so any change to these key
            // columns has to be repeated in each granularity binding.
            DimensionAttribute medKleur = d.Attributes.Add("Kleur");
            medKleur.Usage = AttributeUsage.Key;
            // The string given to Add, here "Kleur", is what relationships, hierarchy levels and
            // the granularity lookup refer to later; only the display name comes from GetMapping.
            // The same holds for every attribute in this method, so changing an Add string breaks
            // every reference to it.
            medKleur.Name = GetMapping("Kleur");
            medKleur.OrderBy = OrderBy.Name;
            medKleur.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Artikel Kleur", "Item No_"));
            medKleur.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Artikel Kleur", "Vertical Component"));
            medKleur.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Artikel Kleur", "Kleur_omschr");
            // This relationship is attached only when both supplier columns exist. That is the
            // same test that creates the "Kleur Leverancier2" attribute further down, so whenever
            // the reference is added, its target is created too.
            ar = new AttributeRelationship("Kleur Leverancier2");
            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Artikel Kleur", "Kleur Leverancier") && ExistsDataItem(db.DataSourceViews[0], "dbo_dim Artikel Kleur", "Artikelnr Leverancier")) medKleur.AttributeRelationships.Add(ar);

            //Kleur Leverancier
            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Artikel Kleur", "Kleur Leverancier"))
            {
                // Single-column attribute on the supplier colour, related directly from "Kleur" in
                // the next block. The supplier hierarchy near the end uses "Kleur Leverancier2"
                // instead of this attribute.
                da = d.Attributes.Add("Kleur Leverancier");
                da.Name = GetMapping("Kleur Leverancier");
                da.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Artikel Kleur", "Kleur Leverancier"));
            }

            //Werk Kleur Leverancier !!
            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Artikel Kleur", "Kleur Leverancier"))
            {
                // This uses the same condition as the block above, so "Kleur" only points at
                // "Kleur Leverancier" when that attribute has just been created.
                ar = new AttributeRelationship("Kleur Leverancier");
                medKleur.AttributeRelationships.Add(ar);
            }

            //Kleur Leverancier2
            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Artikel Kleur", "Kleur Leverancier") && ExistsDataItem(db.DataSourceViews[0], "dbo_dim Artikel Kleur", "Artikelnr Leverancier"))
            {
                // The key is (Artikelnr Leverancier, Kleur Leverancier), but the caption shows
                // only the colour. For example, rows (A1, red) and (A2, red) become two members,
                // both captioned "red", one under A1 and one under A2.
                da = d.Attributes.Add("Kleur Leverancier2");
                da.Name = GetMapping("Kleur Leverancier2");
                da.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Artikel Kleur", "Artikelnr Leverancier"));
                da.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Artikel Kleur", "Kleur Leverancier"));
                da.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Artikel Kleur", "Kleur Leverancier");
                // The relationship makes each supplier colour roll up to its supplier article
                // number. The target attribute is created later under the "Artikelnr Leverancier"
                // check, which this block's condition already includes.
                ar = new AttributeRelationship("Artikelnr Leverancier");
                da.AttributeRelationships.Add(ar);
            }

            //Kleur Picture            
            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Artikel Kleur", "Picture Url"))
            {
                // Keyed on the picture URL and related from "Kleur". The same column also feeds
                // "CPicture" further down, which hangs off "Artikel" instead.
                da = d.Attributes.Add("Kleur Picture");
                da.Name = GetMapping("Kleur Picture");
                da.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Artikel Kleur", "Picture Url"));
                ar = new AttributeRelationship("Kleur Picture");
                medKleur.AttributeRelationships.Add(ar);
            }

            //Artikel
            ar = new AttributeRelationship("Artikel");
            // "Kleur" rolls up to "Artikel", the item without colour. Through this link, every
            // attribute related from "Artikel" can be reached from the key attribute.
            medKleur.AttributeRelationships.Add(ar);

            //artikel
            DimensionAttribute medArtikel = d.Attributes.Add("Artikel");
            // Keyed on Item No_ alone, so all colours of one item fall into a single member.
            // Ordering by name sorts items by their Item Description caption, not by item number.
            medArtikel.Name = GetMapping("Artikel");
            medArtikel.OrderBy = OrderBy.Name;
            medArtikel.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Artikel Kleur", "Item No_"));
            medArtikel.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Artikel Kleur", "Item Description");

            //Artikelnr Leverancier
            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Artikel Kleur", "Artikelnr Leverancier"))
            {
                // Added only when the supplier article column exists. That is the same test that
                // creates "CArtikelnr Leverancier" further down.
                ar = new AttributeRelationship("CArtikelnr Leverancier");
                medArtikel.AttributeRelationships.Add(ar);
            }

            //Artikel Collection
            ar = new AttributeRelationship("CCollection");
            // Added without a check, just as the "CCollection" and "CDoelgroep" attributes are
            // always created below without checking any column.
            medArtikel.AttributeRelationships.Add(ar);

            //Artikel Doelgroep
            ar = new AttributeRelationship("CDoelgroep");
            medArtikel.AttributeRelationships.Add(ar);

            // Each relationship in this run tests the same column that guards the creation of its
            // target attribute further down ("Item No_", "Item Des", "Item Des2", "Brand Code"),
            // so a relationship appears exactly when its target does.
            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Artikel Kleur", "Item No_"))
            {
                //Artikel Item No
                ar = new AttributeRelationship("CItem No");
                medArtikel.AttributeRelationships.Add(ar);
            }
            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Artikel Kleur", "Item Des"))
            {
                //Artikel Item Des
                ar = new AttributeRelationship("CItem Des");
                medArtikel.AttributeRelationships.Add(ar);
            }
            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Artikel Kleur", "Item Des2"))
            {
                //Artikel Item Des2
                ar = new AttributeRelationship("CItem Des2");
                medArtikel.AttributeRelationships.Add(ar);
            }
            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Artikel Kleur", "Brand Code"))
            {
                //Artikel Brand Code
                ar = new AttributeRelationship("CBrand Code");
                medArtikel.AttributeRelationships.Add(ar);
            }


            // Here the attribute and its relationship from "Artikel" are created in one block
            // under one condition. The LORROLIO-prefixed column name is used as it stands.
            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Artikel Kleur", "LORROLIOItem Status"))
            {
                da = d.Attributes.Add("CItem Status");
                da.Name = GetMapping("CItem Status");
                da.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Artikel Kleur", "LORROLIOItem Status"));

                ar = new AttributeRelationship("CItem Status");
                medArtikel.AttributeRelationships.Add(ar);
            }

            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Artikel Kleur", "LORROLIOItem Type"))
            {
                da = d.Attributes.Add("CItem Type");
                da.Name = GetMapping("CItem Type");
                da.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Artikel Kleur", "LORROLIOItem Type"));
                ar = new AttributeRelationship("CItem Type");
                medArtikel.AttributeRelationships.Add(ar);
            }

            // The relationship object is always built but only attached when "Component 3" exists,
            // the same test that creates "CComponent 3" below. Otherwise it is simply dropped.
            ar = new AttributeRelationship("CComponent 3");
            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Artikel Kleur", "Component 3")) medArtikel.AttributeRelationships.Add(ar);
            
            ar = new AttributeRelationship("CLeverancier");
            medArtikel.AttributeRelationships.Add(ar);
            
            ar = new AttributeRelationship("CMerk");
            medArtikel.AttributeRelationships.Add(ar);
            
            // "CSeason" is only created when the Season column exists, and this relationship
            // follows the same test.
            ar = new AttributeRelationship("CSeason");
            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Artikel Kleur", "Season")) medArtikel.AttributeRelationships.Add(ar);

            // "CPicture" likewise exists only when the Picture Url column exists.
            ar = new AttributeRelationship("CPicture");
            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Artikel Kleur", "Picture Url")) medArtikel.AttributeRelationships.Add(ar);

            // The "CComponent 4" to "CComponent 10" attributes and "CModel" are always created
            // below, so their relationships need no check.
            ar = new AttributeRelationship("CComponent 4");
            medArtikel.AttributeRelationships.Add(ar);
            
            ar = new AttributeRelationship("CComponent 5");
            // Only this relationship is marked Rigid; the others keep the default type. A rigid
            // relationship declares that an item's Component 5 value does not change, so if the
            // data does change it, an update process of the dimension fails and a full process is
            // needed.
            ar.RelationshipType = RelationshipType.Rigid;
            medArtikel.AttributeRelationships.Add(ar);
            
            ar = new AttributeRelationship("CComponent 6");
            medArtikel.AttributeRelationships.Add(ar);
            
            ar = new AttributeRelationship("CComponent 7");
            medArtikel.AttributeRelationships.Add(ar);
            
            ar = new AttributeRelationship("CComponent 8");
            medArtikel.AttributeRelationships.Add(ar);
            
            ar = new AttributeRelationship("CComponent 9");
            medArtikel.AttributeRelationships.Add(ar);
            
            ar = new AttributeRelationship("CComponent 10");
            medArtikel.AttributeRelationships.Add(ar);
            
            ar = new AttributeRelationship("CModel");
            medArtikel.AttributeRelationships.Add(ar);

            // The Deelseizoen, Materiaal, Submaat and Maat_bereik relationships each test the same
            // column that is used further on to create "CDeelseizoen", "CMateriaal", "CSubmaat"
            // and "CMaatbereik".
            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Artikel Kleur", "Deelseizoen"))
            {
                //Deelseizoen
                ar = new AttributeRelationship("CDeelseizoen");
                medArtikel.AttributeRelationships.Add(ar);
            }

            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Artikel Kleur", "Materiaal"))
                {
                //Materiaal
                ar = new AttributeRelationship("CMateriaal");
                medArtikel.AttributeRelationships.Add(ar);
            }

            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Artikel Kleur", "Submaat"))
            {
                //Submaat
                ar = new AttributeRelationship("CSubmaat");
                medArtikel.AttributeRelationships.Add(ar);
            }

            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Artikel Kleur", "Maat_bereik"))

            {
                //CMaatbereik
                ar = new AttributeRelationship("CMaatbereik");
                medArtikel.AttributeRelationships.Add(ar);
            }

            //Maken attributen
            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Artikel Kleur", "Artikelnr Leverancier"))
            {
                // Two attributes are built on the same column. "CArtikelnr Leverancier" is the one
                // "Artikel" relates to, and "Artikelnr Leverancier" is the parent of "Kleur
                // Leverancier2" and the top level of the supplier hierarchy. Separate attributes
                // give each relationship path its own target.
                da = d.Attributes.Add("CArtikelnr Leverancier");
                da.Name = GetMapping("CArtikelnr Leverancier");
                da.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Artikel Kleur", "Artikelnr Leverancier"));
                da = d.Attributes.Add("Artikelnr Leverancier");
                da.Name = GetMapping("Artikelnr Leverancier");
                da.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Artikel Kleur", "Artikelnr Leverancier"));
            }

            // Keyed on the collection code and captioned with its description, so two collections
            // that share a description remain separate members.
            da = d.Attributes.Add("CCollection");
            da.Name = GetMapping("CCollection");
            da.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Artikel Kleur", "Collection"));
            da.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Artikel Kleur", "Collection Description");

            // This attribute, and the component and model attributes after it, have a single key
            // column and no name column, so the key value itself serves as the caption.
            da = d.Attributes.Add("CDoelgroep");//Artikel Dimensie
            da.Name = GetMapping("CDoelgroep");
            da.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Artikel Kleur", "Doelgroep"));

            da = d.Attributes.Add("CComponent 4");//Artikel Dimensie
            da.Name = GetMapping("CComponent 4");
            da.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Artikel Kleur", "Component 4"));

            da = d.Attributes.Add("CComponent 5");//Artikel Dimensie
            da.Name = GetMapping("CComponent 5");
            da.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Artikel Kleur", "Component 5"));

            da = d.Attributes.Add("CComponent 6");//Artikel Dimensie
            da.Name = GetMapping("CComponent 6");
            da.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Artikel Kleur", "Component 6"));

            da = d.Attributes.Add("CComponent 7");//Artikel Dimensie
            da.Name = GetMapping("CComponent 7");
            da.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Artikel Kleur", "Component 7"));

            da = d.Attributes.Add("CComponent 8");//Artikel Dimensie
            da.Name = GetMapping("CComponent 8");
            da.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Artikel Kleur", "Component 8"));

            da = d.Attributes.Add("CComponent 9");//Artikel Dimensie
            da.Name = GetMapping("CComponent 9");
            da.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Artikel Kleur", "Component 9"));

            da = d.Attributes.Add("CComponent 10");//Artikel Dimensie
            da.Name = GetMapping("CComponent 10");
            da.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Artikel Kleur", "Component 10"));

            da = d.Attributes.Add("CModel");//Artikel Dimensie
            da.Name = GetMapping("CModel");
            da.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Artikel Kleur", "Model"));

            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Artikel Kleur", "Item No_"))
            {
                // Created only when the column exists, which is also the condition for the
                // matching relationship from "Artikel" above. The same pairing holds for the Item
                // Des, Item Des2, Brand Code, Component 3, Deelseizoen and Materiaal blocks that
                // follow.
                da = d.Attributes.Add("CItem No");
                da.Name = GetMapping("CItem No");
                da.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Artikel Kleur", "Item No_"));
            }

            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Artikel Kleur", "Item Des"))
            {
                da = d.Attributes.Add("CItem Des");
                da.Name = GetMapping("CItem Des");
                da.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Artikel Kleur", "Item Des"));
            }

            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Artikel Kleur", "Item Des2"))
            {
                da = d.Attributes.Add("CItem Des2");
                da.Name = GetMapping("CItem Des2");
                da.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Artikel Kleur", "Item Des2"));
            }

            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Artikel Kleur", "Brand Code"))
            {
                da = d.Attributes.Add("CBrand Code");
                da.Name = GetMapping("CBrand Code");
                da.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Artikel Kleur", "Brand Code"));
            }

            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Artikel Kleur", "Component 3"))
            {
                da = d.Attributes.Add("CComponent 3");
                da.Name = GetMapping("CComponent 3");
                da.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Artikel Kleur", "Component 3"));
            }

            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Artikel Kleur", "Deelseizoen"))
            {
                da = d.Attributes.Add("CDeelseizoen");
                da.Name = GetMapping("CDeelseizoen");
                da.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Artikel Kleur", "Deelseizoen"));
            }

            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Artikel Kleur", "Materiaal"))
            {
                da = d.Attributes.Add("CMateriaal");
                da.Name = GetMapping("CMateriaal");
                da.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Artikel Kleur", "Materiaal"));
            }

            // With AttributeHierarchyVisible false, this helper attribute is not offered as a
            // browsable hierarchy. Its role is to serve as the sort attribute of "CSubmaat"
            // further down.
            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Artikel Kleur", "Submaat Sort"))
            {
                //Submaat Sort
                da = d.Attributes.Add("Submaat Sort");
                da.Name = GetMapping("Submaat Sort");
                da.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Artikel Kleur", "Submaat Sort"));
                da.AttributeHierarchyVisible = false;
            }

            // A second, visible attribute on the same Submaat Sort column, related from "Artikel".
            // The hidden one above is related from "CSubmaat" instead.
            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Artikel Kleur", "Submaat Sort"))
            {
                //Submaat Sort
                da = d.Attributes.Add("CSubmaat Sort");
                da.Name = GetMapping("CSubmaat Sort");
                da.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Artikel Kleur", "Submaat Sort"));
                ar = new AttributeRelationship("CSubmaat Sort");
                medArtikel.AttributeRelationships.Add(ar);
            }

            // As with "CTheme" below, the attribute and its relationship from "Artikel" are
            // created together under the column check.
            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Artikel Kleur", "Brochure"))
            {
                da = d.Attributes.Add("CBrochure");
                da.Name = GetMapping("CBrochure");
                da.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Artikel Kleur", "Brochure"));
                ar = new AttributeRelationship("CBrochure");
                medArtikel.AttributeRelationships.Add(ar);
            }

            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Artikel Kleur", "Submaat"))
            {
                //Submaat
                da = d.Attributes.Add("CSubmaat");
                da.Name = GetMapping("CSubmaat");
                da.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Artikel Kleur", "Submaat"));

                // OrderByAttributeID must name an attribute that "CSubmaat" is related to, which
                // is why the relationship to the hidden "Submaat Sort" is added in this same
                // block. For example, sizes S, M and L with sort keys 1, 2 and 3 are listed as S,
                // M, L rather than alphabetically as L, M, S.
                if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Artikel Kleur", "Submaat Sort"))
                {
                    da.OrderBy = OrderBy.AttributeKey;
                    da.OrderByAttributeID = "Submaat Sort";
                    ar = new AttributeRelationship("Submaat Sort");
                    da.AttributeRelationships.Add(ar);
                }
            }

            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Artikel Kleur", "Maat_bereik"))
            {
                //CMaatbereik
                da = d.Attributes.Add("CMaatbereik");
                da.Name = GetMapping("CMaatbereik");
                da.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Artikel Kleur", "Maat_bereik"));
            }

            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Artikel Kleur", "Picture Url"))
            {
                da = d.Attributes.Add("CPicture");
                da.Name = GetMapping("CPicture");
                da.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Artikel Kleur", "Picture Url"));
            }

            // "CLeverancier" and "CMerk" take the "... Sort" column as key and the plain
            // description as caption, so the stored key and the displayed text come from different
            // columns.
            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Artikel Kleur", "Vendor Description Sort"))
            {
                //CLeverancier
                da = d.Attributes.Add("CLeverancier");
                da.Name = GetMapping("CLeverancier");
                da.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Artikel Kleur", "Vendor Description Sort"));
                da.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Artikel Kleur", "Vendor Description");
            }

            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Artikel Kleur", "Brand Description Sort"))
            {
                //CMerk
                da = d.Attributes.Add("CMerk");
                da.Name = GetMapping("CMerk");
                da.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Artikel Kleur", "Brand Description Sort"));
                da.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Artikel Kleur", "Brand Description");
            }

            // Keyed on the season code and captioned with the season description.
            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Artikel Kleur", "Season"))
            {
                //Season
                da = d.Attributes.Add("CSeason");
                da.Name = GetMapping("CSeason");
                da.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Artikel Kleur", "Season"));
                da.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Artikel Kleur", "Season Description");
            }

            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Artikel Kleur", "Theme"))
            {
                //Theme
                da = d.Attributes.Add("CTheme");
                da.Name = GetMapping("CTheme");
                da.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Artikel Kleur", "Theme"));
                da.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Artikel Kleur", "Theme Description");

                ar = new AttributeRelationship("CTheme");
                medArtikel.AttributeRelationships.Add(ar);
            }

            #region Level Structure

            //****************************
            //**** Level Structure  ****
            //******************************
            // Brand
            ar = new AttributeRelationship("Brand Artikel");
            // From here on the method builds three parallel rollup chains below "Artikel": the
            // plain merchandise levels, the brand-prefixed levels and the brand-and-vendor "ML"
            // levels. This relationship attaches each item to the bottom of the brand chain.
            medArtikel.AttributeRelationships.Add(ar);

            //Brand Artikel
            DimensionAttribute medBA = d.Attributes.Add("Brand Artikel");
            // The composite key (Brand Description Sort, Item No_) places each item under its
            // brand sort value. After the loop this attribute rolls up to "Brand <deepest level>"
            // and to "Model".
            medBA.Name = GetMapping("Brand Artikel");
            medBA.OrderBy = OrderBy.Name;
            medBA.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Artikel Kleur", "Brand Description Sort"));
            medBA.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Artikel Kleur", "Item No_"));
            medBA.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Artikel Kleur", "Item Description");

            // Brand
            DimensionAttribute medBrand = d.Attributes.Add("Brand");
            // "Brand" and "MLBrand" come from the same columns and are ordered by key, which means
            // by the sort column rather than by the caption. They are kept apart because each tops
            // a different chain: "Brand" heads the brand levels and "Model", while "MLBrand" heads
            // "MLLeverancier".
            medBrand.Name = GetMapping("Brand");
            medBrand.OrderBy = OrderBy.Key;
            medBrand.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Artikel Kleur", "Brand Description Sort"));
            medBrand.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Artikel Kleur", "Brand Description");

            // ML Brand
            da = d.Attributes.Add("MLBrand");
            da.Name = GetMapping("MLBrand");
            da.OrderBy = OrderBy.Key;
            da.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Artikel Kleur", "Brand Description Sort"));
            da.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Artikel Kleur", "Brand Description");

            // ML Vendor
            da = d.Attributes.Add("MLLeverancier");
            // The key (Brand Description Sort, Vendor Description Sort) scopes each vendor to a
            // brand, so a vendor supplying two brands gives two members. After the loop it rolls
            // up to "MLBrand", and the first ML merchandise level rolls up to it.
            da.Name = GetMapping("MLLeverancier");
            da.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Artikel Kleur", "Brand Description Sort"));
            da.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Artikel Kleur", "Vendor Description Sort"));
            da.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Artikel Kleur", "Vendor Description");

            // ML Article
            DimensionAttribute medMLA = d.Attributes.Add("MLArtikel");
            // The key holds brand, vendor and item number, which puts these members at the bottom
            // of the ML chain. After the loop this attribute relates to "Brand Artikel" and to the
            // deepest ML level.
            medMLA.Name = GetMapping("MLArtikel");
            medMLA.OrderBy = OrderBy.Name;
            medMLA.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Artikel Kleur", "Brand Description Sort"));
            medMLA.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Artikel Kleur", "Vendor Description Sort"));
            medMLA.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Artikel Kleur", "Item No_"));
            medMLA.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Artikel Kleur", "Item Description");

            // Model
            da = d.Attributes.Add("Model");
            // Model is scoped to a brand through its two-part key, while the caption shows only
            // the model value. After the loop it rolls up to "Brand".
            da.Name = GetMapping("Model");
            da.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Artikel Kleur", "Brand Description Sort"));
            da.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Artikel Kleur", "Model"));
            da.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Artikel Kleur", "Model");

            // lastlevel carries the previous iteration's level description, so each level can
            // relate to its parent; after the loop it holds the deepest level. The lookups by ID
            // after the loop rely on MerchandiseLevels having at least one entry, since otherwise
            // lastlevel stays empty.
            string lastlevel = "";
            DimensionAttribute attribute = null, nameAttribute = null;

            // Levels are processed from index 0, the top, to the last one, the bottom. For
            // example, with levels "Groep" and "Sub Groep", iteration 0 creates "CGroep", "Groep",
            // "Brand Groep" and "MLGroep". Iteration 1 creates "CSub Groep", "Sub Groep", "Brand
            // Sub Groep" and "MLSub Groep", each related to its Groep counterpart. A "... Name"
            // attribute is added to a chain when that column exists.
            for (int loop = 0; loop < MerchandiseLevels.Count; loop++)
            {
                MerchandiseLevel level = MerchandiseLevels[loop];
                #region Normal Level
                // The "C"-prefixed attribute stands outside every chain. It is keyed on the
                // level's own value only and is related from "Artikel" alone.
                attribute = d.Attributes.Add("C" + level.description);
                string code = level.description + " Code";

                // When a "<level> Code" column exists, the code becomes the key and the
                // description column the caption. Otherwise the description is the single key and
                // therefore also the caption.
                if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Artikel Kleur", code))
                {
                    attribute.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Artikel Kleur", code));
                    attribute.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Artikel Kleur", level.description);
                }
                else
                {
                    attribute.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Artikel Kleur", level.description));
                }

                ar = new AttributeRelationship("C" + level.description);
                medArtikel.AttributeRelationships.Add(ar);

                // The plain level attribute uses the level description as both ID and name,
                // without GetMapping. It is the one that the "Merchandise Structure" hierarchy
                // uses.
                da = d.Attributes.Add(level.description);
                da.Name = level.description;
                int keyindex;
                MerchandiseLevel subLevel;

                // The key holds the value of every level from the top down to this one, which
                // keeps a child value unique under its parent. For example, in iteration 1 the key
                // is (Groep Code, Sub Groep Code), so sub-group 01 under group A and sub-group 01
                // under group B become two members.
                for (int l = 0; l <= loop; l++)
                {
                    subLevel = MerchandiseLevels[l];

                    code = subLevel.description + " Code";
                    if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Artikel Kleur", code))
                    {
                        // KeyColumns.Add returns the position of the new column, which is used
                        // just below to reach its DataItem.
                        keyindex = da.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Artikel Kleur", code));
                    }
                    else
                    {
                        keyindex = da.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Artikel Kleur", subLevel.description));
                    }

                    // Only the top level gets this setting. With loop at 0 the inner loop runs
                    // once, so its single key column maps NULL to the unknown member, while deeper
                    // levels keep the default NULL handling on all their key columns.
                    if (loop == 0)
                    {
                        DataItem item = da.KeyColumns[keyindex];
                        item.NullProcessing = NullProcessing.UnknownMember;
                    }

                }
                // The deepest level is treated differently: its caption comes from the description
                // with spaces replaced by underscores plus "_des", it is ordered by key, and its
                // value column is the plain description. For example, a last level "Sub Groep"
                // takes its captions from "Sub_Groep_des". Higher levels are captioned with the
                // description column.
                if (loop + 1 == MerchandiseLevels.Count)
                {
                    da.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Artikel Kleur", level.description.Replace(" ", "_") + "_des");
                    da.OrderBy = OrderBy.Key;
                    da.ValueColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Artikel Kleur", level.description);
                }
                else
                {
                    da.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Artikel Kleur", level.description);
                }

                // From the second level on, the attribute relates to the previous level's
                // attribute, so each level rolls up to its parent. The top level has no parent in
                // this chain.
                if (loop > 0)
                {
                    ar = new AttributeRelationship(lastlevel); //This is the ROLLUP! 
                    da.AttributeRelationships.Add(ar);
                }

                // The "<level> Name" attribute is created and related only when that column
                // exists. It hangs off the level attribute rather than joining the chain.
                code = level.description + " Name";
                if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Artikel Kleur", code))
                {
                    nameAttribute = d.Attributes.Add(code);
                    nameAttribute.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Artikel Kleur", code));
                    ar = new AttributeRelationship(code);
                    da.AttributeRelationships.Add(ar);
                }
                #endregion

                #region Brand Level
                // The brand chain repeats the level structure with Brand Description Sort placed
                // first in the key, so the same level value under two brands becomes two members.
                // The ID is "Brand " plus the description, while the display name starts with
                // GetMapping("Brand").
                da = d.Attributes.Add("Brand " + level.description);
                da.Name = GetMapping("Brand") + " " + level.description;
                da.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Artikel Kleur", "Brand Description Sort"));

                // Keys are built the same way as in the plain chain, except that no NullProcessing
                // setting is applied to the first level.
                for (int l = 0; l <= loop; l++)
                {
                    subLevel = MerchandiseLevels[l];
                    code = subLevel.description + " Code";
                    if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Artikel Kleur", code))
                    {
                        da.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Artikel Kleur", code));
                    }
                    else
                    {
                        da.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Artikel Kleur", subLevel.description));
                    }
                }
                if (loop + 1 == MerchandiseLevels.Count)
                {
                    da.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Artikel Kleur", level.description.Replace(" ", "_") + "_des");
                    da.OrderBy = OrderBy.Key;
                    da.ValueColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Artikel Kleur", level.description);
                }
                else
                {
                    da.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Artikel Kleur", level.description);
                }

                // Deeper brand levels roll up to the brand attribute of the previous level, and
                // the first one rolls up to "Brand" in the next block. After the loop, "Brand
                // Artikel" closes the chain at the bottom.
                if (loop > 0)
                {
                    ar = new AttributeRelationship("Brand " + lastlevel);
                    da.AttributeRelationships.Add(ar);
                }

                if (loop == 0)
                {
                    ar = new AttributeRelationship("Brand");
                    da.AttributeRelationships.Add(ar);
                }

                code = level.description + " Name";
                if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Artikel Kleur", code))
                {
                    // The ID of this name attribute includes the GetMapping("Brand") result, and
                    // the relationship is built from the same expression, so both have to keep
                    // producing identical text.
                    nameAttribute = d.Attributes.Add(GetMapping("Brand") + " " + code);
                    nameAttribute.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Artikel Kleur", code));
                    ar = new AttributeRelationship(GetMapping("Brand") + " " + code);
                    da.AttributeRelationships.Add(ar);
                }
                #endregion

                #region Leveranciers/Brand Level
                // The ML chain places both Brand Description Sort and Vendor Description Sort
                // ahead of the level values in the key, scoping each level value to one brand and
                // vendor pair. "ML" plus the description serves as both ID and name.
                da = d.Attributes.Add("ML" + level.description);
                da.Name = "ML" + level.description;
                da.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Artikel Kleur", "Brand Description Sort"));
                da.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Artikel Kleur", "Vendor Description Sort"));

                for (int l = 0; l <= loop; l++)
                {
                    subLevel = MerchandiseLevels[l];
                    code = subLevel.description + " Code";
                    if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Artikel Kleur", code))
                    {
                        da.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Artikel Kleur", code));
                    }
                    else
                    {
                        da.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Artikel Kleur", subLevel.description));
                    }
                }
                if (loop + 1 == MerchandiseLevels.Count)
                {
                    da.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Artikel Kleur", level.description.Replace(" ", "_") + "_des");
                    da.OrderBy = OrderBy.Key;
                    da.ValueColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Artikel Kleur", level.description);
                }
                else
                {
                    da.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Artikel Kleur", level.description);
                }

                if (loop > 0)
                {
                    ar = new AttributeRelationship("ML" + lastlevel);
                    da.AttributeRelationships.Add(ar);
                }
                

                // The first ML level rolls up to "MLLeverancier", which is linked to "MLBrand"
                // after the loop, giving the order brand, vendor, then merchandise levels.
                if (loop == 0)
                {
                    ar = new AttributeRelationship("MLLeverancier");
                    da.AttributeRelationships.Add(ar);
                }

                code = level.description + " Name";
                if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Artikel Kleur", code))
                {
                    // As in the other chains, the name attribute's ID and the relationship are
                    // built from the same "ML" plus column text.
                    nameAttribute = d.Attributes.Add("ML" + code);
                    nameAttribute.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Artikel Kleur", code));
                    ar = new AttributeRelationship("ML" + code);
                    da.AttributeRelationships.Add(ar);
                }
                #endregion

                // Assigned at the end of the iteration so that the next iteration's rollups point
                // to this level.
                lastlevel = MerchandiseLevels[loop].description;
            }

            ar = new AttributeRelationship("Brand " + lastlevel);
            // After the loop, the items are attached to the deepest level of each chain. This
            // depends on lastlevel holding the final level's description.
            medBA.AttributeRelationships.Add(ar);

            // The deepest ML level additionally relates to the deepest plain level, which joins
            // the ML chain to the plain chain at the bottom.
            da = d.Attributes["ML" + lastlevel];
            ar = new AttributeRelationship(lastlevel);
            da.AttributeRelationships.Add(ar);


            // Indexing d.Attributes with a string looks the attribute up by ID, so these strings
            // must match the ones given to Add earlier. This link makes each item roll up to
            // exactly one brand-and-vendor item.
            da = d.Attributes["Artikel"];
            ar = new AttributeRelationship("MLArtikel");
            da.AttributeRelationships.Add(ar);

            // With this link, "Brand Artikel" rolls up to "Model", and "Model" rolls up to "Brand"
            // just below. The Brand Model hierarchy follows this path.
            da = d.Attributes["Brand Artikel"];
            ar = new AttributeRelationship("Model");
            da.AttributeRelationships.Add(ar);

            da = d.Attributes["Model"];
            ar = new AttributeRelationship("Brand");
            da.AttributeRelationships.Add(ar);

            // Closes the top of the ML chain by linking vendors to brands.
            da = d.Attributes["MLLeverancier"];
            ar = new AttributeRelationship("MLBrand");
            da.AttributeRelationships.Add(ar);

            // "MLArtikel" relates upward both to "Brand Artikel" and to the deepest ML level.
            // Together with the Artikel to MLArtikel link, this makes every chain reachable from
            // the key attribute "Kleur".
            da = d.Attributes["MLArtikel"];
            ar = new AttributeRelationship("Brand Artikel");
            da.AttributeRelationships.Add(ar);
            ar = new AttributeRelationship("ML" + lastlevel);
            da.AttributeRelationships.Add(ar);

            #region Hierarchies
            // Hierarchies.Add takes the GetMapping display name first and a fixed ID second. Each
            // level's SourceAttributeID must be the ID of an attribute created above. This
            // hierarchy runs through the plain levels from top to bottom, then "Artikel", then
            // "Kleur".
            Hierarchy h = d.Hierarchies.Add(GetMapping("Merchandise Structure"), "Merchandise Structure");
            foreach (MerchandiseLevel level in MerchandiseLevels)
            {
                Level itemsLevel = h.Levels.Add(level.description);
                // The plain level attribute's ID equals its description, so the description serves
                // directly as the source attribute ID.
                itemsLevel.SourceAttributeID = level.description;
            }
            Level MLevel = h.Levels.Add(GetMapping("Artikel"), "Artikel");
            MLevel.SourceAttributeID = "Artikel";
            MLevel = h.Levels.Add(GetMapping("Kleur"), "Kleur");
            MLevel.SourceAttributeID = "Kleur";

            // Brand
            h = d.Hierarchies.Add(GetMapping("Brand Merchandise Structure"), "Brand Merchandise Structure");
            // Levels follow the brand chain: "Brand", the "Brand " levels, "Brand Artikel" shown
            // as Artikel, then "Artikel" shown as Item, then "Kleur". Each step follows one of the
            // relationships defined above.
            MLevel = h.Levels.Add(GetMapping("Brand"), "Brand");
            MLevel.SourceAttributeID = "Brand";

            foreach (MerchandiseLevel level in MerchandiseLevels)
            {
                Level itemsLevel = h.Levels.Add(level.description);
                itemsLevel.SourceAttributeID = "Brand " + level.description;
            }
            MLevel = h.Levels.Add(GetMapping("Artikel"), "Artikel");
            MLevel.SourceAttributeID = "Brand Artikel";
            MLevel = h.Levels.Add(GetMapping("Item"), "Item");
            MLevel.SourceAttributeID = "Artikel";
            MLevel = h.Levels.Add(GetMapping("Kleur"), "Kleur");
            MLevel.SourceAttributeID = "Kleur";

            //Leveranciers
            h = d.Hierarchies.Add(GetMapping("ML Merchandise Structure"), "ML Merchandise Structure");
            // Levels follow the ML chain: "MLBrand" shown as Merk, "MLLeverancier" shown as
            // Leverancier, then the ML levels, then "MLArtikel", "Artikel" shown as Item, and
            // "Kleur".
            MLevel = h.Levels.Add(GetMapping("Merk"), "Merk");
            MLevel.SourceAttributeID = "MLBrand";
            
            MLevel = h.Levels.Add(GetMapping("Leverancier"), "Leverancier");
            MLevel.SourceAttributeID = "MLLeverancier";
            
            foreach (MerchandiseLevel level in MerchandiseLevels)
            {
                Level itemsLevel = h.Levels.Add(level.description);
                itemsLevel.SourceAttributeID = "ML" + level.description;
            }
            
            MLevel = h.Levels.Add(GetMapping("Artikel"), "Artikel");
            MLevel.SourceAttributeID = "MLArtikel";
            
            MLevel = h.Levels.Add(GetMapping("Item"), "Item");
            MLevel.SourceAttributeID = "Artikel";
            
            MLevel = h.Levels.Add(GetMapping("Kleur"), "Kleur");
            MLevel.SourceAttributeID = "Kleur";

            // Brand Model
            h = d.Hierarchies.Add(GetMapping("Brand Model"), "Brand Model");
            // The levels Brand, Model, Brand Artikel, Artikel and Kleur match the relationships
            // from "Brand Artikel" to "Model" and from "Model" to "Brand" set after the loop.
            MLevel = h.Levels.Add(GetMapping("Brand"), "Brand");
            MLevel.SourceAttributeID = "Brand";
            MLevel = h.Levels.Add(GetMapping("Model"), "Model");
            MLevel.SourceAttributeID = "Model";
            
            MLevel = h.Levels.Add(GetMapping("Artikel"), "Artikel");
            MLevel.SourceAttributeID = "Brand Artikel";
            
            MLevel = h.Levels.Add(GetMapping("Item"), "Item");
            MLevel.SourceAttributeID = "Artikel";
            
            MLevel = h.Levels.Add(GetMapping("Kleur"), "Kleur");
            MLevel.SourceAttributeID = "Kleur";

            // Artikel Kleur
            h = d.Hierarchies.Add(GetMapping("Artikel Kleur"), "Artikel Kleur");
            // A two-level hierarchy from item to colour, following the "Kleur" to "Artikel"
            // relationship.
            MLevel = h.Levels.Add(GetMapping("Artikel"), "Artikel");
            MLevel.SourceAttributeID = "Artikel";
            MLevel = h.Levels.Add(GetMapping("Kleur"), "Kleur");
            MLevel.SourceAttributeID = "Kleur";

            // Leverancier
            if (ExistsDataItem(db.DataSourceViews[0], "dbo_dim Artikel Kleur", "Kleur Leverancier") && ExistsDataItem(db.DataSourceViews[0], "dbo_dim Artikel Kleur", "Artikelnr Leverancier"))
            {
                // Built under the same two-column check as "Kleur Leverancier2", so both level
                // sources exist whenever the hierarchy is created. Its second level uses "Kleur
                // Leverancier2", whose composite key places each supplier colour under its
                // supplier article number.
                h = d.Hierarchies.Add(GetMapping("Artikel Kleur Leverancier"), "Artikel Kleur Leverancier");
                MLevel = h.Levels.Add(GetMapping("Artikelnr Leverancier"), "Artikelnr Leverancier");
                MLevel.SourceAttributeID = "Artikelnr Leverancier";
                MLevel = h.Levels.Add(GetMapping("Kleur Leverancier"), "Kleur Leverancier");
                MLevel.SourceAttributeID = "Kleur Leverancier2";
            }
            #endregion

            #endregion

            // New cube coupling
            int index = newCube.Dimensions.IndexOfName("Brand Model");
            // cd now refers to the newly added cube dimension, and every measure group binding
            // below uses its ID. Moving it to the position after "Brand Model" places it right
            // behind that dimension; for example, if "Brand Model" is at position 3, this
            // dimension moves to position 4.
            cd = newCube.Dimensions.Add(d.ID);
            newCube.Dimensions.Move(cd, index + 1);


            #region Measuregroups

            //UpdateArtikelKleur

            #region ILE
            String attributeName = "Kleur";
            // Each block below follows one pattern. If the cube has a measure group with the given
            // name, it creates a regular measure group dimension for cd, marks "Kleur" as its
            // granularity attribute and binds two fact columns to the two parts of the Kleur key.
            // Measure groups not found by name are skipped without error.
            RegularMeasureGroupDimension measureGroupDimension;
            MeasureGroupAttribute measureGroupAttribute;

            if (newCube.MeasureGroups.ContainsName("ILE"))
            {
                // Find matches on ID while the guard tests the name, so this block depends on the
                // group's ID being "ILE". Here the attribute is configured before the dimension is
                // added to the group, whereas later blocks do it the other way round; both end in
                // the same state because the same object is changed.
                measureGroupDimension = new RegularMeasureGroupDimension(cd.ID);
                measureGroupAttribute = measureGroupDimension.Attributes.Add(cd.Dimension.Attributes[attributeName].ID);
                measureGroupAttribute.Type = MeasureGroupAttributeType.Granularity;
                // The fact-side column names differ per table, for example "PfsVertical Component"
                // here and "LORROLIOVertical Component", "Vertical Component Code" or "Vert
                // Component Code" elsewhere. Each pair must line up with the Kleur key columns
                // Item No_ and Vertical Component, in that order.
                measureGroupAttribute.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE", "Item No_"));
                measureGroupAttribute.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE", "PfsVertical Component"));
                newCube.MeasureGroups.Find("ILE").Dimensions.Add(measureGroupDimension);
            }

            if (newCube.MeasureGroups.ContainsName("ILE ILCP"))
            {
                measureGroupDimension = new RegularMeasureGroupDimension(cd.ID);
                measureGroupAttribute = measureGroupDimension.Attributes.Add(cd.Dimension.Attributes[attributeName].ID);
                measureGroupAttribute.Type = MeasureGroupAttributeType.Granularity;
                measureGroupAttribute.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE", "Item No_"));
                measureGroupAttribute.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE", "PfsVertical Component"));
                // FindByName matches the same name that the guard tested.
                newCube.MeasureGroups.FindByName("ILE ILCP").Dimensions.Add(measureGroupDimension);
            }

            if (newCube.MeasureGroups.ContainsName("ILE Sales Price"))
            {
                // This measure group takes its binding columns from the "dbo_fact ILE Sales Price"
                // table rather than "dbo_fact ILE".
                measureGroupDimension = new RegularMeasureGroupDimension(cd.ID);
                newCube.MeasureGroups.Find("ILE Sales Price").Dimensions.Add(measureGroupDimension);
                measureGroupAttribute = measureGroupDimension.Attributes.Add(cd.Dimension.Attributes[attributeName].ID);
                measureGroupAttribute.Type = MeasureGroupAttributeType.Granularity;
                measureGroupAttribute.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE Sales Price", "Item No_"));
                measureGroupAttribute.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE Sales Price", "PfsVertical Component"));
            }

            if (newCube.MeasureGroups.ContainsName("ILE Sales Price ILCP"))
            {
                measureGroupDimension = new RegularMeasureGroupDimension(cd.ID);
                newCube.MeasureGroups.FindByName("ILE Sales Price ILCP").Dimensions.Add(measureGroupDimension);
                measureGroupAttribute = measureGroupDimension.Attributes.Add(cd.Dimension.Attributes[attributeName].ID);
                measureGroupAttribute.Type = MeasureGroupAttributeType.Granularity;
                measureGroupAttribute.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE Sales Price", "Item No_"));
                measureGroupAttribute.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE Sales Price", "PfsVertical Component"));
            }

            // The columns are created from db.DataSourceViews[0], while the ILE blocks above pass
            // view.
            if (newCube.MeasureGroups.ContainsName("ILE Right"))
            {
                measureGroupDimension = new RegularMeasureGroupDimension(cd.ID);
                newCube.MeasureGroups.Find("ILE Right").Dimensions.Add(measureGroupDimension);
                measureGroupAttribute = measureGroupDimension.Attributes.Add(cd.Dimension.Attributes[attributeName].ID);
                measureGroupAttribute.Type = MeasureGroupAttributeType.Granularity;
                measureGroupAttribute.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_fact ILE", "Item No_"));
                measureGroupAttribute.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_fact ILE", "PfsVertical Component"));
            }

            if (newCube.MeasureGroups.ContainsName("ILE Sales Price Right"))
            {
                measureGroupDimension = new RegularMeasureGroupDimension(cd.ID);
                newCube.MeasureGroups.Find("ILE Sales Price Right").Dimensions.Add(measureGroupDimension);
                measureGroupAttribute = measureGroupDimension.Attributes.Add(cd.Dimension.Attributes[attributeName].ID);
                measureGroupAttribute.Type = MeasureGroupAttributeType.Granularity;
                measureGroupAttribute.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE Sales Price", "Item No_"));
                measureGroupAttribute.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE Sales Price", "PfsVertical Component"));
            }

            // ILEPP binds its own "dbo_fact ILEPP" table.
            if (newCube.MeasureGroups.ContainsName("ILEPP"))
            {
                measureGroupDimension = new RegularMeasureGroupDimension(cd.ID);
                newCube.MeasureGroups.Find("ILEPP").Dimensions.Add(measureGroupDimension);
                measureGroupAttribute = measureGroupDimension.Attributes.Add(cd.Dimension.Attributes[attributeName].ID);
                measureGroupAttribute.Type = MeasureGroupAttributeType.Granularity;
                measureGroupAttribute.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_fact ILEPP", "Item No_"));
                measureGroupAttribute.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_fact ILEPP", "PfsVertical Component"));
            }
            
            // The VE, "VE ILCP" and "VE Right" blocks all bind the same "dbo_fact VE" columns.
            if (newCube.MeasureGroups.ContainsName("VE"))
            {
                measureGroupDimension = new RegularMeasureGroupDimension(cd.ID);
                newCube.MeasureGroups.Find("VE").Dimensions.Add(measureGroupDimension);
                measureGroupAttribute = measureGroupDimension.Attributes.Add(cd.Dimension.Attributes[attributeName].ID);
                measureGroupAttribute.Type = MeasureGroupAttributeType.Granularity;
                measureGroupAttribute.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_fact VE", "Item No_"));
                measureGroupAttribute.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_fact VE", "PfsVertical Component"));
            }

            if (newCube.MeasureGroups.ContainsName("VE ILCP"))
            {
                measureGroupDimension = new RegularMeasureGroupDimension(cd.ID);
                newCube.MeasureGroups.FindByName("VE ILCP").Dimensions.Add(measureGroupDimension);
                measureGroupAttribute = measureGroupDimension.Attributes.Add(cd.Dimension.Attributes[attributeName].ID);
                measureGroupAttribute.Type = MeasureGroupAttributeType.Granularity;
                measureGroupAttribute.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_fact VE", "Item No_"));
                measureGroupAttribute.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_fact VE", "PfsVertical Component"));
            }

            if (newCube.MeasureGroups.ContainsName("VE Right"))
            {
                measureGroupDimension = new RegularMeasureGroupDimension(cd.ID);
                newCube.MeasureGroups.Find("VE Right").Dimensions.Add(measureGroupDimension);
                measureGroupAttribute = measureGroupDimension.Attributes.Add(cd.Dimension.Attributes[attributeName].ID);
                measureGroupAttribute.Type = MeasureGroupAttributeType.Granularity;
                measureGroupAttribute.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_fact VE", "Item No_"));
                measureGroupAttribute.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_fact VE", "PfsVertical Component"));
            }
            
            // Each of the "Tallied", "Current Supplies" and "Full" groups binds the fact table
            // with the matching name.
            if (newCube.MeasureGroups.ContainsName("ILE Units Tallied"))
            {
                measureGroupDimension = new RegularMeasureGroupDimension(cd.ID);
                newCube.MeasureGroups.FindByName("ILE Units Tallied").Dimensions.Add(measureGroupDimension);
                measureGroupAttribute = measureGroupDimension.Attributes.Add(cd.Dimension.Attributes[attributeName].ID);
                measureGroupAttribute.Type = MeasureGroupAttributeType.Granularity;
                measureGroupAttribute.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_fact ILE Units Tallied", "Item No_"));
                measureGroupAttribute.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_fact ILE Units Tallied", "PfsVertical Component"));
            }

            if (newCube.MeasureGroups.ContainsName("VE Cost Tallied"))
            {
                measureGroupDimension = new RegularMeasureGroupDimension(cd.ID);
                newCube.MeasureGroups.FindByName("VE Cost Tallied").Dimensions.Add(measureGroupDimension);
                measureGroupAttribute = measureGroupDimension.Attributes.Add(cd.Dimension.Attributes[attributeName].ID);
                measureGroupAttribute.Type = MeasureGroupAttributeType.Granularity;
                measureGroupAttribute.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_fact VE Cost Tallied", "Item No_"));
                measureGroupAttribute.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_fact VE Cost Tallied", "PfsVertical Component"));
            }

            if (newCube.MeasureGroups.ContainsName("ILE Units Tallied Sales Price"))
            {
                measureGroupDimension = new RegularMeasureGroupDimension(cd.ID);
                newCube.MeasureGroups.Find("ILE Units Tallied Sales Price").Dimensions.Add(measureGroupDimension);
                measureGroupAttribute = measureGroupDimension.Attributes.Add(cd.Dimension.Attributes[attributeName].ID);
                measureGroupAttribute.Type = MeasureGroupAttributeType.Granularity;
                measureGroupAttribute.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_fact ILE Units Tallied Sales Price", "Item No_"));
                measureGroupAttribute.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_fact ILE Units Tallied Sales Price", "PfsVertical Component"));
            }

            if (newCube.MeasureGroups.ContainsName("ILE Units Tallied Sales Price Full"))
            {
                measureGroupDimension = new RegularMeasureGroupDimension(cd.ID);
                newCube.MeasureGroups.Find("ILE Units Tallied Sales Price Full").Dimensions.Add(measureGroupDimension);
                measureGroupAttribute = measureGroupDimension.Attributes.Add(cd.Dimension.Attributes[attributeName].ID);
                measureGroupAttribute.Type = MeasureGroupAttributeType.Granularity;
                measureGroupAttribute.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_fact ILE Units Tallied Sales Price Full", "Item No_"));
                measureGroupAttribute.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_fact ILE Units Tallied Sales Price Full", "PfsVertical Component"));
            }

            if (newCube.MeasureGroups.ContainsName("ILE Units Tallied Full"))
            {
                measureGroupDimension = new RegularMeasureGroupDimension(cd.ID);
                newCube.MeasureGroups.Find("ILE Units Tallied Full").Dimensions.Add(measureGroupDimension);
                measureGroupAttribute = measureGroupDimension.Attributes.Add(cd.Dimension.Attributes[attributeName].ID);
                measureGroupAttribute.Type = MeasureGroupAttributeType.Granularity;
                measureGroupAttribute.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_fact ILE Units Tallied Full", "Item No_"));
                measureGroupAttribute.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_fact ILE Units Tallied Full", "PfsVertical Component"));
            }
             
            if (newCube.MeasureGroups.ContainsName("ILE Current Supplies"))
            {
                measureGroupDimension = new RegularMeasureGroupDimension(cd.ID);
                newCube.MeasureGroups.Find("ILE Current Supplies").Dimensions.Add(measureGroupDimension);
                measureGroupAttribute = measureGroupDimension.Attributes.Add(cd.Dimension.Attributes[attributeName].ID);
                measureGroupAttribute.Type = MeasureGroupAttributeType.Granularity;
                measureGroupAttribute.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_fact ILE Current Supplies", "Item No_"));
                measureGroupAttribute.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_fact ILE Current Supplies", "PfsVertical Component"));
            }

            if (newCube.MeasureGroups.ContainsName("ILE Current Supplies Full"))
            {
                measureGroupDimension = new RegularMeasureGroupDimension(cd.ID);
                newCube.MeasureGroups.Find("ILE Current Supplies Full").Dimensions.Add(measureGroupDimension);
                measureGroupAttribute = measureGroupDimension.Attributes.Add(cd.Dimension.Attributes[attributeName].ID);
                measureGroupAttribute.Type = MeasureGroupAttributeType.Granularity;
                measureGroupAttribute.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_fact ILE Current Supplies Full", "Item No_"));
                measureGroupAttribute.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_fact ILE Current Supplies Full", "PfsVertical Component"));
            }

            // The three Purchase variants bind their own fact tables, all using "PfsVertical
            // Component" as the second key part.
            if (newCube.MeasureGroups.ContainsName("Purchase"))
            {
                measureGroupDimension = new RegularMeasureGroupDimension(cd.ID);
                newCube.MeasureGroups.FindByName("Purchase").Dimensions.Add(measureGroupDimension);
                measureGroupAttribute = measureGroupDimension.Attributes.Add(cd.Dimension.Attributes[attributeName].ID);
                measureGroupAttribute.Type = MeasureGroupAttributeType.Granularity;
                measureGroupAttribute.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_fact Purchase", "Item No_"));
                measureGroupAttribute.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_fact Purchase", "PfsVertical Component"));
            }

            if (newCube.MeasureGroups.ContainsName("Purchase ILE"))
            {
                measureGroupDimension = new RegularMeasureGroupDimension(cd.ID);
                newCube.MeasureGroups.FindByName("Purchase ILE").Dimensions.Add(measureGroupDimension);
                measureGroupAttribute = measureGroupDimension.Attributes.Add(cd.Dimension.Attributes[attributeName].ID);
                measureGroupAttribute.Type = MeasureGroupAttributeType.Granularity;
                measureGroupAttribute.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_fact Purchase ile", "Item No_"));
                measureGroupAttribute.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_fact Purchase ile", "PfsVertical Component"));
            }

            if (newCube.MeasureGroups.ContainsName("Purchase Full"))
            {
                measureGroupDimension = new RegularMeasureGroupDimension(cd.ID);
                newCube.MeasureGroups.FindByName("Purchase Full").Dimensions.Add(measureGroupDimension);
                measureGroupAttribute = measureGroupDimension.Attributes.Add(cd.Dimension.Attributes[attributeName].ID);
                measureGroupAttribute.Type = MeasureGroupAttributeType.Granularity;
                measureGroupAttribute.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_fact Purchase Full", "Item No_"));
                measureGroupAttribute.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_fact Purchase Full", "PfsVertical Component"));
            }
            
            // This group binds "No_" and "Vertical Component Code" from "dbo_fact trans line
            // hour", whose name differs from the measure group name.
            if (newCube.MeasureGroups.ContainsName("Trans Line"))
            {
                measureGroupDimension = new RegularMeasureGroupDimension(cd.ID);
                newCube.MeasureGroups.FindByName("Trans Line").Dimensions.Add(measureGroupDimension);
                measureGroupAttribute = measureGroupDimension.Attributes.Add(cd.Dimension.Attributes[attributeName].ID);
                measureGroupAttribute.Type = MeasureGroupAttributeType.Granularity;
                measureGroupAttribute.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_fact trans line hour", "No_"));
                measureGroupAttribute.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_fact trans line hour", "Vertical Component Code"));
            }

            // The second key part comes from "Vert Component Code" in this table.
            if (newCube.MeasureGroups.ContainsName("Brochure Item"))
            {
                measureGroupDimension = new RegularMeasureGroupDimension(cd.ID);
                newCube.MeasureGroups.FindByName("Brochure Item").Dimensions.Add(measureGroupDimension);
                measureGroupAttribute = measureGroupDimension.Attributes.Add(cd.Dimension.Attributes[attributeName].ID);
                measureGroupAttribute.Type = MeasureGroupAttributeType.Granularity;
                measureGroupAttribute.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_fact Brochure Item", "Item No_"));
                measureGroupAttribute.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_fact Brochure Item", "Vert Component Code"));
            }
            
            if (newCube.MeasureGroups.ContainsName("LTS"))
            {
                measureGroupDimension = new RegularMeasureGroupDimension(cd.ID);
                newCube.MeasureGroups.FindByName("LTS").Dimensions.Add(measureGroupDimension);
                measureGroupAttribute = measureGroupDimension.Attributes.Add(cd.Dimension.Attributes[attributeName].ID);
                measureGroupAttribute.Type = MeasureGroupAttributeType.Granularity;
                measureGroupAttribute.KeyColumns.Add(CreateDataItem(view, "dbo_fact LTS", "Item No_"));
                measureGroupAttribute.KeyColumns.Add(CreateDataItem(view, "dbo_fact LTS", "PfsVertical Component"));
            }
            
            // From here on several groups use "LORROLIOVertical Component" as the second key part,
            // and the column name is used as it stands.
            if (newCube.MeasureGroups.ContainsName("LTS Check"))
            {
                measureGroupDimension = new RegularMeasureGroupDimension(cd.ID);
                newCube.MeasureGroups.FindByName("LTS Check").Dimensions.Add(measureGroupDimension);
                measureGroupAttribute = measureGroupDimension.Attributes.Add(cd.Dimension.Attributes[attributeName].ID);
                measureGroupAttribute.Type = MeasureGroupAttributeType.Granularity;
                measureGroupAttribute.KeyColumns.Add(CreateDataItem(view, "dbo_fact LTS Check", "Item No_"));
                measureGroupAttribute.KeyColumns.Add(CreateDataItem(view, "dbo_fact LTS Check", "LORROLIOVertical Component"));
            }
            
            if (newCube.MeasureGroups.ContainsName("QTR"))
            {
                measureGroupDimension = new RegularMeasureGroupDimension(cd.ID);
                newCube.MeasureGroups.FindByName("QTR").Dimensions.Add(measureGroupDimension);
                measureGroupAttribute = measureGroupDimension.Attributes.Add(cd.Dimension.Attributes[attributeName].ID);
                measureGroupAttribute.Type = MeasureGroupAttributeType.Granularity;
                measureGroupAttribute.KeyColumns.Add(CreateDataItem(view, "dbo_fact QTR", "Item No_"));
                measureGroupAttribute.KeyColumns.Add(CreateDataItem(view, "dbo_fact QTR", "PfsVertical Component"));
            }
            
            // The Unit Price table supplies "Vertical Component Code" as its second key part.
            if (newCube.MeasureGroups.ContainsName("Unit Price"))
            {
                measureGroupDimension = new RegularMeasureGroupDimension(cd.ID);
                newCube.MeasureGroups.FindByName("Unit Price").Dimensions.Add(measureGroupDimension);
                measureGroupAttribute = measureGroupDimension.Attributes.Add(cd.Dimension.Attributes[attributeName].ID);
                measureGroupAttribute.Type = MeasureGroupAttributeType.Granularity;
                measureGroupAttribute.KeyColumns.Add(CreateDataItem(view, "dbo_fact Unit Price", "Item No_"));
                measureGroupAttribute.KeyColumns.Add(CreateDataItem(view, "dbo_fact Unit Price", "Vertical Component Code"));
            }
            
            if (newCube.MeasureGroups.ContainsName("Webshop"))
            {
                measureGroupDimension = new RegularMeasureGroupDimension(cd.ID);
                newCube.MeasureGroups.FindByName("Webshop").Dimensions.Add(measureGroupDimension);
                measureGroupAttribute = measureGroupDimension.Attributes.Add(cd.Dimension.Attributes[attributeName].ID);
                measureGroupAttribute.Type = MeasureGroupAttributeType.Granularity;
                measureGroupAttribute.KeyColumns.Add(CreateDataItem(view, "dbo_fact Webshop", "Item No_"));
                measureGroupAttribute.KeyColumns.Add(CreateDataItem(view, "dbo_fact Webshop", "LORROLIOVertical Component"));
            }
            
            if (newCube.MeasureGroups.ContainsName("TE"))
            {
                measureGroupDimension = new RegularMeasureGroupDimension(cd.ID);
                newCube.MeasureGroups.FindByName("TE").Dimensions.Add(measureGroupDimension);
                measureGroupAttribute = measureGroupDimension.Attributes.Add(cd.Dimension.Attributes[attributeName].ID);
                measureGroupAttribute.Type = MeasureGroupAttributeType.Granularity;
                measureGroupAttribute.KeyColumns.Add(CreateDataItem(view, "dbo_fact TE", "Item No_"));
                measureGroupAttribute.KeyColumns.Add(CreateDataItem(view, "dbo_fact TE", "LORROLIOVertical Component"));
            }
            
            if (newCube.MeasureGroups.ContainsName("TEF"))
            {
                measureGroupDimension = new RegularMeasureGroupDimension(cd.ID);
                newCube.MeasureGroups.FindByName("TEF").Dimensions.Add(measureGroupDimension);
                measureGroupAttribute = measureGroupDimension.Attributes.Add(cd.Dimension.Attributes[attributeName].ID);
                measureGroupAttribute.Type = MeasureGroupAttributeType.Granularity;
                measureGroupAttribute.KeyColumns.Add(CreateDataItem(view, "dbo_fact TEF", "Item No_"));
                measureGroupAttribute.KeyColumns.Add(CreateDataItem(view, "dbo_fact TEF", "LORROLIOVertical Component"));
            }
            
            if (newCube.MeasureGroups.ContainsName("TER"))
            {
                measureGroupDimension = new RegularMeasureGroupDimension(cd.ID);
                newCube.MeasureGroups.FindByName("TER").Dimensions.Add(measureGroupDimension);
                measureGroupAttribute = measureGroupDimension.Attributes.Add(cd.Dimension.Attributes[attributeName].ID);
                measureGroupAttribute.Type = MeasureGroupAttributeType.Granularity;
                measureGroupAttribute.KeyColumns.Add(CreateDataItem(view, "dbo_fact TER", "Item No_"));
                measureGroupAttribute.KeyColumns.Add(CreateDataItem(view, "dbo_fact TER", "LORROLIOVertical Component"));
            }
            
            if (newCube.MeasureGroups.ContainsName("Purchase Order"))
            {
                measureGroupDimension = new RegularMeasureGroupDimension(cd.ID);
                newCube.MeasureGroups.FindByName("Purchase Order").Dimensions.Add(measureGroupDimension);
                measureGroupAttribute = measureGroupDimension.Attributes.Add(cd.Dimension.Attributes[attributeName].ID);
                measureGroupAttribute.Type = MeasureGroupAttributeType.Granularity;
                measureGroupAttribute.KeyColumns.Add(CreateDataItem(view, "dbo_fact Purchase Order", "Item No_"));
                measureGroupAttribute.KeyColumns.Add(CreateDataItem(view, "dbo_fact Purchase Order", "LORROLIOVertical Component"));
            }
            
            if (newCube.MeasureGroups.ContainsName("Campaign"))
            {
                measureGroupDimension = new RegularMeasureGroupDimension(cd.ID);
                newCube.MeasureGroups.FindByName("Campaign").Dimensions.Add(measureGroupDimension);
                measureGroupAttribute = measureGroupDimension.Attributes.Add(cd.Dimension.Attributes[attributeName].ID);
                measureGroupAttribute.Type = MeasureGroupAttributeType.Granularity;
                measureGroupAttribute.KeyColumns.Add(CreateDataItem(view, "dbo_fact Campaign", "Item No_"));
                measureGroupAttribute.KeyColumns.Add(CreateDataItem(view, "dbo_fact Campaign", "LORROLIOVertical Component"));
            }
            
            // The item number side of this binding is "No_" rather than "Item No_".
            if (newCube.MeasureGroups.ContainsName("Sales Line"))
            {
                measureGroupDimension = new RegularMeasureGroupDimension(cd.ID);
                newCube.MeasureGroups.FindByName("Sales Line").Dimensions.Add(measureGroupDimension);
                measureGroupAttribute = measureGroupDimension.Attributes.Add(cd.Dimension.Attributes[attributeName].ID);
                measureGroupAttribute.Type = MeasureGroupAttributeType.Granularity;
                measureGroupAttribute.KeyColumns.Add(CreateDataItem(view, "dbo_fact Sales Line", "No_"));
                measureGroupAttribute.KeyColumns.Add(CreateDataItem(view, "dbo_fact Sales Line", "LORROLIOVertical Component"));
            }
            #endregion

            #endregion

            #region Perspective
            // The perspective is looked up by name. If it is missing, the dimension is simply not
            // added to any perspective.
            Perspective perspective = newCube.Perspectives.FindByName("Logistics");
            if (perspective != null)
            {
                // The cube dimension is added by ID, followed by four hierarchies by ID. "ML
                // Merchandise Structure" and "Artikel Kleur Leverancier" are not listed, so they
                // do not appear in this perspective.
                PerspectiveDimension perspectiveDimension = perspective.Dimensions.Add("Artikel Kleur");
                if (perspectiveDimension != null)
                {
                    perspectiveDimension.Hierarchies.Add("Merchandise Structure");
                    perspectiveDimension.Hierarchies.Add("Brand Merchandise Structure");
                    perspectiveDimension.Hierarchies.Add("Brand Model");
                    perspectiveDimension.Hierarchies.Add("Artikel Kleur");
                    // The attribute is added by ID. Of the attributes created in this method, only
                    // a plain merchandise level attribute, whose ID is its level description, can
                    // carry this ID.
                    perspectiveDimension.Attributes.Add("Artikelgroep");
                }
            }
            #endregion
        }
        #endregion

        #endregion
    }
}
