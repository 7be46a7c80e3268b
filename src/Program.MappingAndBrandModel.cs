/*
 * Keeps a table of translated captions in the settings XML and uses it while rebuilding the Brand
 * Model dimension of an Analysis Services database through AMO. GetMapping looks up a caption
 * under /settings/mappings and returns its translation for the language id in lcid. When a mapping
 * or a translation is missing, GetMapping and UpdateMappingTranslation append it and set the
 * shared update flag. UpdateBrandModel uses GetMapping only for display names and keeps fixed IDs.
 * It builds the attributes, relationships and hierarchies from MerchandiseLevels, then links the
 * dimension to the Logistics cube, its measure groups and its perspective. The fields xmldoc,
 * lcid, update, db, view and MerchandiseLevels are shared with other parts of Program.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.AnalysisServices;
using System.Xml;
using System.Globalization;
using System.Xml.XPath;
using ADODB;

namespace jaldatec
{
    static partial class Program
    {
        /// <summary>
        /// Returns the display caption for name in the language given by lcid. It returns name
        /// unchanged when settings are not loaded, when lcid is -1, when no mapping exists yet, or
        /// when the mapping has no translation with that id. It also brings the XML up to date as a
        /// side effect, so later calls for the same name add nothing. Example: with lcid 7 and a
        /// mapping whose caption is Brand and whose translation with id 7 holds Label, the call
        /// returns Label.
        /// </summary>
        private static string GetMapping(string name)
        {
            // A lookup needs both the loaded document and a chosen language id; without either,
            // the caller's name is used as is and the XML is not touched.
            if(xmldoc == null || lcid == -1) return name;
            // Matches mapping elements by the text of their caption child; name is placed between
            // double quotes inside the expression.
            string xpath = "/settings/mappings/mapping[caption = \"" + name + "\"]";
            XPathNavigator navigator = xmldoc.CreateNavigator();
            XPathNodeIterator node = navigator.Select(xpath);
            bool found = false;

            while(node.MoveNext())
            {
                // Each matching mapping first gets any translation ids it lacks. If lcid is listed
                // under /settings/translations, a translation for it therefore exists by the time
                // it is read below.
                UpdateMappingTranslation(node.Current, name);
                xpath = "./translation[@id = " + lcid + "]";
                XPathNodeIterator trans = node.Current.Select(xpath);
                // Returns the text of the first translation with id lcid, so the loop body runs at
                // most once. If there is none, the mapping still counts as found and the next
                // match, if any, is tried.
                while(trans.MoveNext())
                    return trans.Current.Value;
                found = true;
            }
            // A caption found nowhere gets a new mapping with one translation. That translation is
            // keyed by the current culture's LCID and holds the name itself.
            if(!found)
            {
                // The /settings/mappings element must exist here; the new mapping is appended as
                // its last child.
                XmlNode mappings = xmldoc.SelectSingleNode("/settings/mappings");
                navigator = mappings.CreateNavigator();
                // The writer from AppendChild inserts what it writes as a new last child; the
                // elements appear in the document once the writer is closed.
                XmlWriter writer = navigator.AppendChild();
                writer.WriteStartElement("mapping");
                writer.WriteElementString("caption", name);
                writer.WriteStartElement("translation");
                writer.WriteAttributeString("id", CultureInfo.CurrentCulture.LCID.ToString());
                writer.WriteValue(name);
                writer.WriteEndElement();
                writer.WriteEndElement();
                writer.Flush();
                writer.Close();
                // The new mapping is selected again so the remaining ids from
                // /settings/translations can be added to it. With name Brand and id 9, each added
                // translation reads Brand 9.
                xpath = "/settings/mappings/mapping[caption = \"" + name + "\"]";
                navigator = xmldoc.CreateNavigator();
                node = navigator.Select(xpath);
                if(node.MoveNext())
                    UpdateMappingTranslation(node.Current, name);
                // update marks the settings as changed; the caller still gets the untranslated
                // name on this first call.
                update = true;
                return name;
            }
            return name;
        }

        /// <summary>
        /// Makes sure the mapping at node has a translation child for each id listed as the text of
        /// a /settings/translations/translation element. A missing one is appended with the text
        /// name, a space and the id; for example, name Model and id 9 give Model 9. Existing
        /// translations are never changed. It uses xmldoc without checking it, and GetMapping calls
        /// it only after its own null check.
        /// </summary>
        private static void UpdateMappingTranslation(XPathNavigator node, string name)
        {
            XPathNavigator navigator = xmldoc.CreateNavigator();
            string xpath = "/settings/translations/translation";
            XPathNodeIterator iterator = navigator.Select(xpath);
            while(iterator.MoveNext())
            {
                // The id is read from the element's text, not from an attribute. It is inserted
                // unquoted, so XPath compares @id with it as a number.
                xpath = "./translation[@id = " + iterator.Current.Value + "]";
                XPathNodeIterator trans = node.Select(xpath);
                if(!trans.MoveNext())
                {
                    XmlWriter writer = node.AppendChild();
                    writer.WriteStartElement("translation");
                    writer.WriteAttributeString("id", iterator.Current.Value);
                    writer.WriteValue(name + " " + iterator.Current.Value);
                    writer.WriteEndElement();
                    writer.Flush();
                    writer.Close();
                    // The flag is raised only when a translation was actually appended.
                    update = true;
                }
            }
        }


        /// <summary>
        /// Rebuilds the Brand Model database dimension and reconnects it to the Logistics cube.
        /// Attributes are added with fixed strings, which relationships, hierarchy levels and
        /// indexer lookups later use to refer to them. Their Name is then replaced with the
        /// GetMapping caption, so translations change only what users see. Merchandise levels are
        /// used in list order, with index 0 as the top level.
        /// </summary>
        private static void UpdateBrandModel()
        {
            Cube cube = db.Cubes.Find("Logistics");
            if(cube != null)
            {
                // The old cube dimension is removed so that the Add near the end of this method
                // does not meet an existing Brand Model cube dimension.
                CubeDimension olddim = cube.Dimensions.Find("Brand Model");
                if(olddim != null)
                    cube.Dimensions.Remove(olddim);
            }
            Dimension dim = db.Dimensions.Find("Brand Model");
            if(dim != null)
            {
                // An existing dimension keeps its source, storage and error settings; only its
                // hierarchies, whose levels point at attributes, and then its attributes are
                // cleared before everything below is rebuilt.
                dim.Hierarchies.Clear();
                dim.Attributes.Clear();
            }
            else
            {
                // A new dimension reads from the Logistics data source view and is stored as
                // MOLAP. It shows a visible unknown member named (Overige) and ignores
                // key-not-found errors during processing.
                dim = db.Dimensions.Add("Brand Model");
                dim.Type = DimensionType.Regular;
                dim.UnknownMember = UnknownMemberBehavior.Visible;
                dim.UnknownMemberName = "(Overige)";
                dim.Source = new DataSourceViewBinding("Logistics");
                dim.StorageMode = DimensionStorageMode.Molap;
                dim.ErrorConfiguration.KeyErrorLimitAction = KeyErrorLimitAction.StopLogging;
                dim.ErrorConfiguration.KeyNotFound = ErrorOption.IgnoreError;
            }

            // The key attribute has one hidden member per Item No_, and every measure group below
            // links at this granularity. Its relationships are added only after all other
            // attributes exist.
            DimensionAttribute keyattr = dim.Attributes.Add("Key Brand Model");
            keyattr.Usage = AttributeUsage.Key;
            keyattr.Name = GetMapping("Key Brand Model");
            keyattr.OrderBy = OrderBy.Key;
            keyattr.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Item No_"));
            keyattr.AttributeHierarchyVisible = false;

            // Item level of Merchandise Structure, keyed by Item No_ and shown with Item
            // Description; its link to the lowest merchandise level is added after the loop.
            DimensionAttribute artikel = dim.Attributes.Add("Artikel");
            artikel.Name = GetMapping("Artikel");
            artikel.OrderBy = OrderBy.Key;
            artikel.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Item No_"));
            artikel.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Item Description");

            // Item level of the Brand Model and Brand Merchandise Structure hierarchies. Its key
            // is Brand Description Sort plus Item No_, which places every item under its brand. It
            // relates to Model here and to the lowest Brand level after the loop.
            DimensionAttribute attr = dim.Attributes.Add("Brand Artikel");
            attr.Name = GetMapping("Brand Artikel");
            attr.OrderBy = OrderBy.Key;
            attr.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Brand Description Sort"));
            attr.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Item No_"));
            attr.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Item Description");
            // AttributeRelationship names the related attribute by its ID string; Model itself is
            // only added further down.
            AttributeRelationship attrel = new AttributeRelationship("Model");
            attr.AttributeRelationships.Add(attrel);
            attr.AttributeHierarchyVisible = false;

            // Brand members are keyed by the sort column but ordered by their visible Brand
            // Description.
            attr = dim.Attributes.Add("Brand");
            attr.Name = GetMapping("Brand");
            attr.OrderBy = OrderBy.Name;
            attr.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Brand Description Sort"));
            attr.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Brand Description");
            attr.AttributeHierarchyVisible = false;

            // Vendor under brand, used by the ML hierarchy. The key is Brand Description Sort plus
            // Vendor Description Sort, so one vendor that supplies two brands yields two members.
            DimensionAttribute mlleverancier = dim.Attributes.Add("MLLeverancier");
            mlleverancier.Name = GetMapping("MLLeverancier");
            mlleverancier.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Brand Description Sort"));
            mlleverancier.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Vendor Description Sort"));
            mlleverancier.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Vendor Description");
            attrel = new AttributeRelationship("Brand");
            mlleverancier.AttributeRelationships.Add(attrel);
            mlleverancier.AttributeHierarchyVisible = false;

            // Item under brand and vendor; its key carries all three columns, and its link to the
            // lowest ML level is added after the loop.
            DimensionAttribute mlartikel = dim.Attributes.Add("MLArtikel");
            mlartikel.Name = GetMapping("MLArtikel");
            mlartikel.OrderBy = OrderBy.Key;
            mlartikel.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Brand Description Sort"));
            mlartikel.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Vendor Description Sort"));
            mlartikel.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Item No_"));
            mlartikel.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Item Description");
            mlartikel.AttributeHierarchyVisible = false;

            // Vendor on its own, without the brand in its key; it hangs directly from the key
            // attribute.
            attr = dim.Attributes.Add("Leverancier");
            attr.Name = GetMapping("Leverancier");
            attr.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Vendor Description Sort"));
            attr.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Vendor Description");
            attr.AttributeHierarchyVisible = false;

            // Model is keyed by brand plus model text, so equal model names under different brands
            // stay separate members.
            attr = dim.Attributes.Add("Model");
            attr.Name = GetMapping("Model");
            attr.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Brand Description Sort"));
            attr.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Model"));
            attr.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Model");
            attrel = new AttributeRelationship("Brand");
            attr.AttributeRelationships.Add(attrel);
            attr.AttributeHierarchyVisible = false;

            // Picture is keyed by Item No_ like the key attribute, which gives one value per item.
            attr = dim.Attributes.Add("Picture");
            attr.Name = GetMapping("Picture");
            attr.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Item No_"));
            attr.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Picture");
            attr.AttributeHierarchyVisible = false;

            // prev holds the description of the previous level so that each new level can relate
            // to its parent; after the loop it holds the lowest level.
            string prev = "";

            // For each merchandise level, three attributes are built: a plain one for Merchandise
            // Structure, a Brand variant and an ML variant. Each key repeats the descriptions of
            // all levels from the top down to this one. The Brand variant puts Brand Description
            // Sort in front, and the ML variant puts Brand Description Sort and Vendor Description
            // Sort in front. Example with levels A and B C: the plain B C key is [A, B C], Brand B
            // C is [Brand Description Sort, A, B C], and MLB C is [Brand Description Sort, Vendor
            // Description Sort, A, B C].
            for(int i = 0; i < MerchandiseLevels.Count; i++)
            {
                MerchandiseLevel merchlevel = MerchandiseLevels[i];
                attr = dim.Attributes.Add(merchlevel.description);
                // The plain attribute uses the level description as both ID and name, with no
                // translation.
                attr.Name = merchlevel.description;
                for(int j = 0; j <= i; j++)
                {
                    MerchandiseLevel merchlevel2 = MerchandiseLevels[j];
                    int keyindex = attr.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", merchlevel2.description));
                    // Only the key of the top plain level treats nulls as zero or blank; deeper
                    // keys and the Brand and ML variants keep the default null handling.
                    if(i == 0)
                    {
                        DataItem key = attr.KeyColumns[keyindex];
                        key.NullProcessing = NullProcessing.ZeroOrBlank;
                    }
                }
                // The lowest level takes its caption from a separate column: the description with
                // spaces turned into underscores plus _des, so B C becomes B_C_des. It is ordered
                // by that name, while higher levels show their own key column.
                if(i + 1 == MerchandiseLevels.Count)
                {
                    attr.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", merchlevel.description.Replace(" ", "_") + "_des");
                    attr.OrderBy = OrderBy.Name;
                }
                else
                    attr.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", merchlevel.description);
                // Each level below the top relates to its parent, which forms a chain from the
                // lowest level up to the top.
                if(i > 0)
                {
                    attrel = new AttributeRelationship(prev);
                    attr.AttributeRelationships.Add(attrel);
                }

                attr = dim.Attributes.Add("Brand " + merchlevel.description);
                // The caption joins the translated Brand caption with the untranslated level
                // description.
                attr.Name = GetMapping("Brand") + " " + merchlevel.description;
                attr.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Brand Description Sort"));
                for(int j = 0; j <= i; j++)
                {
                    MerchandiseLevel merchlevel2 = MerchandiseLevels[j];
                    attr.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", merchlevel2.description));
                }
                if(i + 1 == MerchandiseLevels.Count)
                {
                    attr.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", merchlevel.description.Replace(" ", "_") + "_des");
                    attr.OrderBy = OrderBy.Name;
                }
                else
                    attr.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", merchlevel.description);
                if(i > 0)
                {
                    attrel = new AttributeRelationship("Brand " + prev);
                    attr.AttributeRelationships.Add(attrel);
                }
                // The top Brand level hangs under Brand, so the chain ends at the attribute that
                // heads Brand Merchandise Structure.
                if(i == 0)
                {
                    attrel = new AttributeRelationship("Brand");
                    attr.AttributeRelationships.Add(attrel);
                }

                attr = dim.Attributes.Add("ML" + merchlevel.description);
                attr.Name = "ML" + merchlevel.description;
                attr.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Brand Description Sort"));
                attr.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", "Vendor Description Sort"));
                for(int j = 0; j <= i; j++)
                {
                    MerchandiseLevel merchlevel2 = MerchandiseLevels[j];
                    attr.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", merchlevel2.description));
                }
                if(i + 1 == MerchandiseLevels.Count)
                {
                    attr.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", merchlevel.description.Replace(" ", "_") + "_des");
                    attr.OrderBy = OrderBy.Name;
                }
                else
                    attr.NameColumn = CreateDataItem(db.DataSourceViews[0], "dbo_dim Item Attributes", merchlevel.description);
                if(i > 0)
                {
                    attrel = new AttributeRelationship("ML" + prev);
                    attr.AttributeRelationships.Add(attrel);
                }
                if(i == 0)
                {
                    // The top ML level hangs under MLLeverancier, which relates to Brand. This
                    // matches the ML hierarchy's order of brand, vendor, levels and item.
                    attrel = new AttributeRelationship("MLLeverancier");
                    attr.AttributeRelationships.Add(attrel);
                }

                prev = MerchandiseLevels[i].description;
            }
            // Closes the three chains at item level: each item attribute relates to the lowest
            // level of its own variant, named by prev.
            attrel = new AttributeRelationship(prev);
            artikel.AttributeRelationships.Add(attrel);
            attrel = new AttributeRelationship("Brand " + prev);
            dim.Attributes["Brand Artikel"].AttributeRelationships.Add(attrel);
            attrel = new AttributeRelationship("ML" + prev);
            dim.Attributes["MLArtikel"].AttributeRelationships.Add(attrel);


            // The key attribute relates to the three item attributes, to Leverancier and to
            // Picture; all other attributes are reached through the chains.
            attrel = new AttributeRelationship("Artikel");
            keyattr.AttributeRelationships.Add(attrel);
            attrel = new AttributeRelationship("Brand Artikel");
            keyattr.AttributeRelationships.Add(attrel);
            attrel = new AttributeRelationship("Leverancier");
            keyattr.AttributeRelationships.Add(attrel);
            attrel = new AttributeRelationship("MLArtikel");
            keyattr.AttributeRelationships.Add(attrel);
            attrel = new AttributeRelationship("Picture");
            keyattr.AttributeRelationships.Add(attrel);


            // Hierarchies get a translated name and a fixed ID. Merchandise levels are added under
            // their description and take the plain attribute of the same name as their source,
            // with Artikel below them.
            Hierarchy hierarchy = dim.Hierarchies.Add(GetMapping("Merchandise Structure"), "Merchandise Structure");
            foreach(MerchandiseLevel merchlevel in MerchandiseLevels)
                hierarchy.Levels.Add(merchlevel.description).SourceAttributeID = merchlevel.description;
            hierarchy.Levels.Add(GetMapping("Artikel"), "Artikel").SourceAttributeID = "Artikel";

            // Brand comes first, then the Brand level variants, then Brand Artikel, following the
            // relationship chain built above.
            hierarchy = dim.Hierarchies.Add(GetMapping("Brand Merchandise Structure"), "Brand Merchandise Structure");
            hierarchy.Levels.Add(GetMapping("Brand"), "Brand").SourceAttributeID = "Brand";
            foreach(MerchandiseLevel merchlevel in MerchandiseLevels)
                hierarchy.Levels.Add(merchlevel.description).SourceAttributeID = "Brand " + merchlevel.description;
            hierarchy.Levels.Add(GetMapping("Artikel"), "Artikel").SourceAttributeID = "Brand Artikel";

            // Brand, captioned by the Merk mapping, and MLLeverancier, captioned by the
            // Leverancier mapping, sit above the ML level variants and MLArtikel.
            hierarchy = dim.Hierarchies.Add(GetMapping("ML Merchandise Structure"), "ML Merchandise Structure");
            hierarchy.Levels.Add(GetMapping("Merk"), "Merk").SourceAttributeID = "Brand";
            hierarchy.Levels.Add(GetMapping("Leverancier"), "Leverancier").SourceAttributeID = "MLLeverancier";
            foreach(MerchandiseLevel merchlevel in MerchandiseLevels)
                hierarchy.Levels.Add(merchlevel.description).SourceAttributeID = "ML" + merchlevel.description;
            hierarchy.Levels.Add(GetMapping("Artikel"), "Artikel").SourceAttributeID = "MLArtikel";

            // Brand, Model and Brand Artikel follow the relationships from Brand Artikel to Model
            // and from Model to Brand.
            hierarchy = dim.Hierarchies.Add(GetMapping("Brand Model"), "Brand Model");
            hierarchy.Levels.Add(GetMapping("Brand"), "Brand").SourceAttributeID = "Brand";
            hierarchy.Levels.Add(GetMapping("Model"), "Model").SourceAttributeID = "Model";
            hierarchy.Levels.Add(GetMapping("Artikel"), "Artikel").SourceAttributeID = "Brand Artikel";


            // The new cube dimension is moved directly after Artikel Kleur; if that dimension is
            // absent, IndexOf gives -1 and the move puts Brand Model first.
            int dimidx = cube.Dimensions.IndexOf("Artikel Kleur");
            // Add takes the database dimension ID, and the measure group links below refer to the
            // resulting cubedim.ID.
            CubeDimension cubedim = cube.Dimensions.Add("Brand Model");
            cube.Dimensions.Move(cubedim, dimidx + 1);
            // Each measure group in the cube, looked up by ID, gets a regular link at the
            // granularity of Key Brand Model, joined on its fact table's item number column.
            // Groups that are not in this cube are skipped.
            if(cube.MeasureGroups.Contains("ILE"))
            {
                RegularMeasureGroupDimension md = new RegularMeasureGroupDimension(cubedim.ID);
                cube.MeasureGroups.Find("ILE").Dimensions.Add(md);
                MeasureGroupAttribute mgattr = md.Attributes.Add(cubedim.Dimension.Attributes["Key Brand Model"].ID);
                mgattr.Type = MeasureGroupAttributeType.Granularity;
                // This join column is read from view, while several other groups below read from
                // db.DataSourceViews[0].
                mgattr.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE", "Item No_"));
            }
            if(cube.MeasureGroups.Contains("ILE Sales Price"))
            {
                RegularMeasureGroupDimension md = new RegularMeasureGroupDimension(cubedim.ID);
                cube.MeasureGroups.Find("ILE Sales Price").Dimensions.Add(md);
                MeasureGroupAttribute mgattr = md.Attributes.Add(cubedim.Dimension.Attributes["Key Brand Model"].ID);
                mgattr.Type = MeasureGroupAttributeType.Granularity;
                mgattr.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE Sales Price", "Item No_"));
            }
            if(cube.MeasureGroups.Contains("ILE Right"))
            {
                RegularMeasureGroupDimension md = new RegularMeasureGroupDimension(cubedim.ID);
                cube.MeasureGroups.Find("ILE Right").Dimensions.Add(md);
                MeasureGroupAttribute mgattr = md.Attributes.Add(cubedim.Dimension.Attributes["Key Brand Model"].ID);
                mgattr.Type = MeasureGroupAttributeType.Granularity;
                // ILE Right joins on the dbo_fact ILE table, the same fact table as ILE.
                mgattr.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_fact ILE", "Item No_"));
            }
            if(cube.MeasureGroups.Contains("ILE Sales Price Right"))
            {
                RegularMeasureGroupDimension md = new RegularMeasureGroupDimension(cubedim.ID);
                cube.MeasureGroups.Find("ILE Sales Price Right").Dimensions.Add(md);
                MeasureGroupAttribute mgattr = md.Attributes.Add(cubedim.Dimension.Attributes["Key Brand Model"].ID);
                mgattr.Type = MeasureGroupAttributeType.Granularity;
                // ILE Sales Price Right likewise joins on dbo_fact ILE Sales Price.
                mgattr.KeyColumns.Add(CreateDataItem(view, "dbo_fact ILE Sales Price", "Item No_"));
            }
            if(cube.MeasureGroups.Contains("ILEPP"))
            {
                RegularMeasureGroupDimension md = new RegularMeasureGroupDimension(cubedim.ID);
                cube.MeasureGroups.Find("ILEPP").Dimensions.Add(md);
                MeasureGroupAttribute mgattr = md.Attributes.Add(cubedim.Dimension.Attributes["Key Brand Model"].ID);
                mgattr.Type = MeasureGroupAttributeType.Granularity;
                mgattr.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_fact ILEPP", "Item No_"));
            }
            if(cube.MeasureGroups.Contains("VE"))
            {
                RegularMeasureGroupDimension md = new RegularMeasureGroupDimension(cubedim.ID);
                cube.MeasureGroups.Find("VE").Dimensions.Add(md);
                MeasureGroupAttribute mgattr = md.Attributes.Add(cubedim.Dimension.Attributes["Key Brand Model"].ID);
                mgattr.Type = MeasureGroupAttributeType.Granularity;
                mgattr.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_fact VE", "Item No_"));
            }
            if(cube.MeasureGroups.Contains("VE Right"))
            {
                RegularMeasureGroupDimension md = new RegularMeasureGroupDimension(cubedim.ID);
                cube.MeasureGroups.Find("VE Right").Dimensions.Add(md);
                MeasureGroupAttribute mgattr = md.Attributes.Add(cubedim.Dimension.Attributes["Key Brand Model"].ID);
                mgattr.Type = MeasureGroupAttributeType.Granularity;
                mgattr.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_fact VE", "Item No_"));
            }

            // The Units Tallied, Current Supplies, purchase, trans line, merchandise ancestor and
            // brochure groups follow the same pattern, each joined on its own fact table.
            if(cube.MeasureGroups.Contains("ILE Units Tallied"))
            {
                RegularMeasureGroupDimension md = new RegularMeasureGroupDimension(cubedim.ID);
                cube.MeasureGroups.Find("ILE Units Tallied").Dimensions.Add(md);
                MeasureGroupAttribute mgattr = md.Attributes.Add(cubedim.Dimension.Attributes["Key Brand Model"].ID);
                mgattr.Type = MeasureGroupAttributeType.Granularity;
                mgattr.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_fact ILE Units Tallied", "Item No_"));
            }
            if(cube.MeasureGroups.Contains("ILE Units Tallied Sales Price"))
            {
                RegularMeasureGroupDimension md = new RegularMeasureGroupDimension(cubedim.ID);
                cube.MeasureGroups.Find("ILE Units Tallied Sales Price").Dimensions.Add(md);
                MeasureGroupAttribute mgattr = md.Attributes.Add(cubedim.Dimension.Attributes["Key Brand Model"].ID);
                mgattr.Type = MeasureGroupAttributeType.Granularity;
                mgattr.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_fact ILE Units Tallied Sales Price", "Item No_"));
            }
            if(cube.MeasureGroups.Contains("ILE Current Supplies"))
            {
                RegularMeasureGroupDimension md = new RegularMeasureGroupDimension(cubedim.ID);
                cube.MeasureGroups.Find("ILE Current Supplies").Dimensions.Add(md);
                MeasureGroupAttribute mgattr = md.Attributes.Add(cubedim.Dimension.Attributes["Key Brand Model"].ID);
                mgattr.Type = MeasureGroupAttributeType.Granularity;
                mgattr.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_fact ILE Current Supplies", "Item No_"));
            }
            if(cube.MeasureGroups.Contains("Nav Purchase Line"))
            {
                RegularMeasureGroupDimension md = new RegularMeasureGroupDimension(cubedim.ID);
                cube.MeasureGroups.Find("Nav Purchase Line").Dimensions.Add(md);
                MeasureGroupAttribute mgattr = md.Attributes.Add(cubedim.Dimension.Attributes["Key Brand Model"].ID);
                mgattr.Type = MeasureGroupAttributeType.Granularity;
                mgattr.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_fact Purchase", "Item No_"));
            }
            if(cube.MeasureGroups.Contains("Vw Purchase Ile 2"))
            {
                RegularMeasureGroupDimension md = new RegularMeasureGroupDimension(cubedim.ID);
                cube.MeasureGroups.Find("Vw Purchase Ile 2").Dimensions.Add(md);
                MeasureGroupAttribute mgattr = md.Attributes.Add(cubedim.Dimension.Attributes["Key Brand Model"].ID);
                mgattr.Type = MeasureGroupAttributeType.Granularity;
                mgattr.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_fact Purchase ile", "Item No_"));
            }
            if(cube.MeasureGroups.Contains("Vw Trans Line Hour"))
            {
                RegularMeasureGroupDimension md = new RegularMeasureGroupDimension(cubedim.ID);
                cube.MeasureGroups.Find("Vw Trans Line Hour").Dimensions.Add(md);
                MeasureGroupAttribute mgattr = md.Attributes.Add(cubedim.Dimension.Attributes["Key Brand Model"].ID);
                mgattr.Type = MeasureGroupAttributeType.Granularity;
                // This fact table is joined on No_ rather than Item No_.
                mgattr.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_fact trans line hour", "No_"));
            }
            if(cube.MeasureGroups.Contains("Vw Merchandise Ancestor"))
            {
                RegularMeasureGroupDimension md = new RegularMeasureGroupDimension(cubedim.ID);
                cube.MeasureGroups.Find("Vw Merchandise Ancestor").Dimensions.Add(md);
                MeasureGroupAttribute mgattr = md.Attributes.Add(cubedim.Dimension.Attributes["Key Brand Model"].ID);
                mgattr.Type = MeasureGroupAttributeType.Granularity;
                mgattr.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_fact Merchandise Ancestor", "Item No_"));
            }
            if(cube.MeasureGroups.Contains("Brochure Item"))
            {
                RegularMeasureGroupDimension md = new RegularMeasureGroupDimension(cubedim.ID);
                cube.MeasureGroups.Find("Brochure Item").Dimensions.Add(md);
                MeasureGroupAttribute mgattr = md.Attributes.Add(cubedim.Dimension.Attributes["Key Brand Model"].ID);
                mgattr.Type = MeasureGroupAttributeType.Granularity;
                mgattr.KeyColumns.Add(CreateDataItem(db.DataSourceViews[0], "dbo_fact Brochure Item", "Item No_"));
            }
            if(cube.MeasureGroups.Contains("Nav Ret Merchandise Budget Entry"))
            {
                // The budget group gets a many-to-many link through Vw Merchandise Ancestor as the
                // intermediate measure group, which the block above has already related to Brand
                // Model.
                ManyToManyMeasureGroupDimension md = new ManyToManyMeasureGroupDimension(cubedim.ID, cube.MeasureGroups["Vw Merchandise Ancestor"].ID);
                cube.MeasureGroups.Find("Nav Ret Merchandise Budget Entry").Dimensions.Add(md);
            }
            // Fact LTS and Fact QTR also read their join column from view.
            if(cube.MeasureGroups.Contains("Fact LTS"))
            {
                RegularMeasureGroupDimension md = new RegularMeasureGroupDimension(cubedim.ID);
                cube.MeasureGroups.Find("Fact LTS").Dimensions.Add(md);
                MeasureGroupAttribute mgattr = md.Attributes.Add(cubedim.Dimension.Attributes["Key Brand Model"].ID);
                mgattr.Type = MeasureGroupAttributeType.Granularity;
                mgattr.KeyColumns.Add(CreateDataItem(view, "dbo_fact LTS", "Item No_"));
            }
            if(cube.MeasureGroups.Contains("Fact QTR"))
            {
                RegularMeasureGroupDimension md = new RegularMeasureGroupDimension(cubedim.ID);
                cube.MeasureGroups.Find("Fact QTR").Dimensions.Add(md);
                MeasureGroupAttribute mgattr = md.Attributes.Add(cubedim.Dimension.Attributes["Key Brand Model"].ID);
                mgattr.Type = MeasureGroupAttributeType.Granularity;
                mgattr.KeyColumns.Add(CreateDataItem(view, "dbo_fact QTR", "Item No_"));
            }

            // The dimension is added to the Logistics perspective only if a perspective with that
            // name exists. The perspective gets three of the four hierarchies and the Artikelgroep
            // attribute; ML Merchandise Structure is not added.
            Perspective perspective = cube.Perspectives.FindByName("Logistics");
            if(perspective != null)
            {
                PerspectiveDimension perspectivedim = perspective.Dimensions.Add("Brand Model");
                if(perspectivedim != null)
                {
                    perspectivedim.Hierarchies.Add("Merchandise Structure");
                    perspectivedim.Hierarchies.Add("Brand Merchandise Structure");
                    perspectivedim.Hierarchies.Add("Brand Model");
                    perspectivedim.Attributes.Add("Artikelgroep");
                }
            }
        }
    }
}
