/*
 * Runs the program end to end against a fresh Sample, a working copy of the server folder and
 * relational database. It then reads the rewritten database XML back with XPath to check what each
 * connect-dialog option did. Most tests tick checkboxes through Sample.Run, which calls
 * GenerateThread in this process and returns Program's result field. Others start the built
 * executable as a separate mono process, drive the Data Link dialog from a background thread, or
 * catch the error message box through RunError. Sample changes the current folder and all tests
 * share Program's static fields, so parallel test runs are switched off for the whole assembly.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace jaldatec.Tests
{
    public class JobTests
    {
        /// <summary>
        /// In XPath 1.0 an unprefixed element name only matches elements in no namespace. Every
        /// query below therefore uses s: for the engine namespace the database files are written
        /// in, and xsi: to read the xsi:type attribute on bindings.
        /// </summary>
        private static XmlNamespaceManager Ns(XmlDocument doc)
        {
            XmlNamespaceManager ns = new XmlNamespaceManager(doc.NameTable);
            ns.AddNamespace("s", "http://schemas.microsoft.com/analysisservices/2003/engine");
            ns.AddNamespace("xsi", "http://www.w3.org/2001/XMLSchema-instance");
            return ns;
        }

        [Fact]
        public void CommandLineRunRebuildsTheDimensionsAndTiesThemToTheCube()
        {
            Sample sample = new Sample();
            // StartProgram returns the process exit code, so 0 here means the command-line path
            // finished without error.
            Assert.Equal(0, StartProgram(sample));
            XmlDocument doc = sample.Database();
            XmlNamespaceManager ns = Ns(doc);
            // Each of these seven dimensions must be rebuilt with more than ten attributes, belong
            // to the Logistics cube, and be referenced by the TE or ILE measure group.
            foreach (string name in new[] { "Sales Attributes", "Merchandise Maat", "Merchandise Variant", "Company Attributes", "Brand Model", "Artikel Kleur", "Item" })
            {
                Assert.True(doc.SelectNodes(string.Format("/s:Database/s:Dimensions/s:Dimension[s:Name = '{0}']/s:Attributes/s:Attribute", name), ns).Count > 10, name);
                Assert.NotNull(doc.SelectSingleNode(string.Format("//s:Cube[s:ID = 'Logistics']/s:Dimensions/s:Dimension[s:DimensionID = '{0}']", name), ns));
                Assert.NotNull(doc.SelectSingleNode(string.Format("//s:MeasureGroup[s:ID = 'TE' or s:ID = 'ILE']/s:Dimensions/s:Dimension[s:CubeDimensionID = '{0}']", name), ns));
            }
            XmlNode sales = doc.SelectSingleNode("/s:Database/s:Dimensions/s:Dimension[s:Name = 'Sales Attributes']", ns);
            Assert.NotNull(sales.SelectSingleNode("s:Attributes/s:Attribute[s:Name = 'Native Sub Groep']", ns));
            Assert.NotNull(sales.SelectSingleNode("s:Hierarchies/s:Hierarchy[s:Name = 'Sales Details']/s:Levels/s:Level[s:SourceAttributeID = 'Sub Groep']", ns));
            // SelectSingleNode takes the first match in document order, so this checks the first
            // attribute of Sales Attributes in TE.
            Assert.Equal("Granularity", doc.SelectSingleNode("//s:MeasureGroup[s:ID = 'TE']/s:Dimensions/s:Dimension[s:CubeDimensionID = 'Sales Attributes']/s:Attributes/s:Attribute/s:Type", ns).InnerText);
            Assert.NotNull(doc.SelectSingleNode("//s:MeasureGroup[s:ID = 'TE']//s:Partition[s:Name = 'fact TE 2024']", ns));
            // The first attribute of Brand Model must have its attribute hierarchy hidden.
            Assert.Equal("false", doc.SelectSingleNode("/s:Database/s:Dimensions/s:Dimension[s:Name = 'Brand Model']/s:Attributes/s:Attribute/s:AttributeHierarchyVisible", ns).InnerText);

            // A second run over the program's own output must leave Logistics.xml exactly as the
            // first run wrote it, character for character.
            string first = File.ReadAllText(Path.Combine(sample.Server, "Logistics.xml"));
            Assert.Equal(0, StartProgram(sample));
            Assert.Equal(first, File.ReadAllText(Path.Combine(sample.Server, "Logistics.xml")));
        }

        // jaldatec.exe SERVER DATABASE, as a user starts it.
        private static int StartProgram(Sample sample)
        {
            // The arguments are the executable next to the test assembly, the quoted server folder
            // and the database name Logistics. The working directory is the sample folder, so the
            // relative data source finds relational.db there.
            ProcessStartInfo start = new ProcessStartInfo("mono", string.Format("\"{0}\" \"{1}\" Logistics", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "jaldatec.exe"), sample.Server));
            start.UseShellExecute = false;
            start.WorkingDirectory = sample.Folder;
            using (Process process = Process.Start(start))
            {
                // Waits at most 120000 ms, so a hanging program fails this assert instead of
                // blocking the test run.
                Assert.True(process.WaitForExit(120000));
                return process.ExitCode;
            }
        }

        [Fact]
        public void DummyCubeIsLogisticsWithoutPartitionsPerspectivesOrCalculations()
        {
            Sample sample = new Sample();
            // Only the dummy-clone option is ticked, because Run clears the merchandise-levels
            // checkbox before calling options.
            Assert.Equal(0, sample.Run(dlg => dlg.checkBoxCloneDummyCube.Checked = true));
            XmlDocument doc = sample.Database();
            XmlNamespaceManager ns = Ns(doc);
            XmlNode dummy = doc.SelectSingleNode("//s:Cube[s:ID = 'Dummy']", ns);
            Assert.Equal("Dummy", dummy.SelectSingleNode("s:Name", ns).InnerText);
            // A Logistics cube has 20 measure groups, as the clear-partitions test below shows,
            // and the dummy copy keeps all of them.
            Assert.Equal(20, dummy.SelectNodes("s:MeasureGroups/s:MeasureGroup", ns).Count);
            Assert.Empty(dummy.SelectNodes(".//s:Partition", ns).Cast<XmlNode>());
            Assert.Null(dummy.SelectSingleNode("s:Perspectives", ns));
            string script = dummy.SelectSingleNode("s:MdxScripts/s:MdxScript/s:Commands/s:Command/s:Text", ns).InnerText;
            // The calculated member survives, but its expression is replaced by null while its
            // FORMAT_STRING stays. MakeCalculationsDummy in ProgramTests shows the same rewrite on
            // a small script.
            Assert.Contains("CREATE MEMBER CURRENTCUBE.[Measures].[Marge] AS null, FORMAT_STRING", script);
            Assert.DoesNotContain("/*", script);
            Assert.Equal("Processed", dummy.SelectSingleNode("s:State", ns).InnerText);
            // Cloning must not strip the source: the Logistics cube still has its partitions.
            Assert.NotEmpty(doc.SelectNodes("//s:Cube[s:ID = 'Logistics']//s:Partition", ns).Cast<XmlNode>());
        }

        [Fact]
        public void EmptyCubeIsLogisticsWithoutPartitions()
        {
            Sample sample = new Sample();
            // The empty clone, unlike the dummy, keeps the Logistics perspective and the real
            // calculation text, and loses only its partitions.
            Assert.Equal(0, sample.Run(dlg => dlg.checkBoxCloneEmptyCube.Checked = true));
            XmlDocument doc = sample.Database();
            XmlNamespaceManager ns = Ns(doc);
            XmlNode empty = doc.SelectSingleNode("//s:Cube[s:ID = 'Empty']", ns);
            Assert.Empty(empty.SelectNodes(".//s:Partition", ns).Cast<XmlNode>());
            Assert.NotNull(empty.SelectSingleNode("s:Perspectives/s:Perspective[s:ID = 'Logistics']", ns));
            Assert.Contains("AS [Measures].[TE Aantal]", empty.SelectSingleNode(".//s:Command/s:Text", ns).InnerText);
            Assert.Equal("Processed", empty.SelectSingleNode("s:State", ns).InnerText);
        }

        [Fact]
        public void ClearPartitionsEmptiesTheMeasureGroupsOfLogistics()
        {
            Sample sample = new Sample();
            Assert.Equal(0, sample.Run(dlg => dlg.checkBoxClearPartitions.Checked = true));
            XmlDocument doc = sample.Database();
            XmlNamespaceManager ns = Ns(doc);
            // Clearing partitions keeps all 20 measure groups of Logistics but leaves no Partition
            // element anywhere in the file.
            Assert.Equal(20, doc.SelectNodes("//s:Cube[s:ID = 'Logistics']/s:MeasureGroups/s:MeasureGroup", ns).Count);
            Assert.Empty(doc.SelectNodes("//s:Partition", ns).Cast<XmlNode>());
        }

        [Fact]
        public void FactMeasuresAreHiddenAndShown()
        {
            Sample sample = new Sample();
            Assert.Equal(0, sample.Run(dlg => dlg.checkBoxSetFactMeasures.Checked = true));
            XmlDocument doc = sample.Database();
            XmlNamespaceManager ns = Ns(doc);
            // Twenty measures become hidden. The second run below, with the visible box also
            // ticked, must show the same twenty.
            Assert.Equal(20, doc.SelectNodes("//s:Measure[s:Visible = 'false']", ns).Count);

            Assert.Equal(0, sample.Run(dlg => { dlg.checkBoxSetFactMeasures.Checked = true; dlg.checkBoxFactMeasuresVisible.Checked = true; }));
            doc = sample.Database();
            Assert.Equal(20, doc.SelectNodes("//s:Measure[s:Visible = 'true']", ns).Count);
        }

        [Fact]
        public void DimensionAttributesAreHiddenAndShownAndTheScriptIsCleaned()
        {
            Sample sample = new Sample();
            // Hides dimension attributes and cube dimensions, removes translations, and sets key
            // bindings, all checked below.
            Assert.Equal(0, sample.Run(dlg => dlg.checkBoxDimAttributes.Checked = true));
            XmlDocument doc = sample.Database();
            XmlNamespaceManager ns = Ns(doc);
            Assert.Equal("false", doc.SelectSingleNode("/s:Database/s:Dimensions/s:Dimension[s:Name = 'Merchandise Maat']/s:Attributes/s:Attribute/s:AttributeHierarchyVisible", ns).InnerText);
            // Location gets no AttributeHierarchyVisible element at all; it is left untouched
            // rather than set to true.
            Assert.Null(doc.SelectSingleNode("/s:Database/s:Dimensions/s:Dimension[s:Name = 'Location']//s:AttributeHierarchyVisible", ns));
            Assert.Equal("false", doc.SelectSingleNode("//s:Cube/s:Dimensions/s:Dimension[s:Name = 'Sales Period Left']/s:Visible", ns).InnerText);
            Assert.Equal("false", doc.SelectSingleNode("//s:Cube/s:Dimensions/s:Dimension[s:Name = 'Sales Period Right']/s:Visible", ns).InnerText);
            Assert.Null(doc.SelectSingleNode("//s:Translations", ns));
            // granularity attributes keep their bindings, the others inherit them
            XmlNode te = doc.SelectSingleNode("//s:MeasureGroup[s:ID = 'TE']", ns);
            Assert.Equal("ColumnBinding", te.SelectSingleNode("s:Dimensions/s:Dimension[s:CubeDimensionID = 'Location']//s:KeyColumn/s:Source/@xsi:type", ns).Value);
            Assert.Equal("InheritedBinding", te.SelectSingleNode("s:Dimensions/s:Dimension[s:CubeDimensionID = 'Sales Period Left']//s:KeyColumn/s:Source/@xsi:type", ns).Value);

            // With the visible box also ticked, the same run reverses both the attribute and the
            // cube-dimension visibility.
            Assert.Equal(0, sample.Run(dlg => { dlg.checkBoxDimAttributes.Checked = true; dlg.checkBoxDimAttrVisible.Checked = true; }));
            doc = sample.Database();
            Assert.Equal("true", doc.SelectSingleNode("/s:Database/s:Dimensions/s:Dimension[s:Name = 'Merchandise Maat']/s:Attributes/s:Attribute/s:AttributeHierarchyVisible", ns).InnerText);
            Assert.Equal("true", doc.SelectSingleNode("//s:Cube/s:Dimensions/s:Dimension[s:Name = 'Sales Period Right']/s:Visible", ns).InnerText);
        }

        [Fact]
        public void CloneProjectMakesDatabaseLogistics2()
        {
            Sample sample = new Sample();
            // Cloning the project writes Logistics2.xml beside Logistics.xml in the server folder,
            // with the database ID and Name changed.
            Assert.Equal(0, sample.Run(dlg => dlg.checkBoxCloneProject.Checked = true));
            XmlDocument clone = sample.Database("Logistics2");
            XmlNamespaceManager ns = Ns(clone);
            Assert.Equal("Logistics2", clone.SelectSingleNode("/s:Database/s:ID", ns).InnerText);
            Assert.Equal("Logistics2", clone.SelectSingleNode("/s:Database/s:Name", ns).InnerText);
            // The Logistics cube in the clone must hold as many partitions as the whole source
            // file.
            Assert.Equal(sample.Database().SelectNodes("//s:Partition", ns).Count, clone.SelectNodes("//s:Cube[s:ID = 'Logistics']//s:Partition", ns).Count);
        }

        [Fact]
        public void PartitionsComeFromAnaMeasuregroupsOnceEach()
        {
            Sample sample = new Sample();
            // Resetting first means the partitions come only from the ones this run makes.
            Assert.Equal(0, sample.Run(dlg => { dlg.checkBoxMerchandiseLevels.Checked = true; dlg.checkBoxPartitions.Checked = true; dlg.checkBoxResetPartitions.Checked = true; }));
            XmlDocument doc = sample.Database();
            XmlNamespaceManager ns = Ns(doc);
            // TE gets exactly two partitions, 2024 then 2025, in that order.
            Assert.Equal(new[] { "fact TE 2024", "fact TE 2025" }, doc.SelectNodes("//s:MeasureGroup[s:ID = 'TE']//s:Partition/s:Name", ns).Cast<XmlNode>().Select(n => n.InnerText));
            XmlNode purchase = doc.SelectSingleNode("//s:MeasureGroup[s:ID = 'Nav Purchase Line']//s:Partition", ns);
            Assert.Equal("fact Purchase Vendor", purchase.SelectSingleNode("s:Name", ns).InnerText);
            // The partition name has a space where its table binding has "!", so name and table
            // name are set separately.
            Assert.Equal("fact Purchase!Vendor", purchase.SelectSingleNode("s:Source[@xsi:type = 'TableBinding']/s:DbTableName", ns).InnerText);
            Assert.Equal(5, doc.SelectNodes("//s:Partition", ns).Count);

            // A second run without reset must not add duplicates: the total stays at five.
            Assert.Equal(0, sample.Run(dlg => { dlg.checkBoxMerchandiseLevels.Checked = true; dlg.checkBoxPartitions.Checked = true; }));
            Assert.Equal(5, sample.Database().SelectNodes("//s:Partition", ns).Count);
        }

        [Fact]
        public void CancellingTheDataLinkDialogClosesTheWaitDialog()
        {
            Sample sample = new Sample();
            // Copies both interop assemblies from the test's base directory into the sample
            // folder, which Sample has made the current folder.
            foreach (string dll in new[] { "Interop.ADODB.dll", "Interop.MSDASC.dll" })
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, dll), Path.Combine(sample.Folder, dll));
            int result = 0;
            // With dialog set, Run blocks in the modal Wait dialog, so it runs on a thread of its
            // own while this thread looks for the Data Link form. It is a background thread so
            // that a hang cannot keep the test process alive.
            Thread run = new Thread(() => result = sample.Run(dlg => dlg.checkBoxMerchandiseLevels.Checked = true, dialog: true)) { IsBackground = true };
            run.Start();
            Form link = null;
            // Polls every 100 ms, at most 300 times (30 s), for an open form with the Data Link
            // title.
            for (int i = 0; i < 300 && link == null; i++)
            {
                Thread.Sleep(100);
                link = Application.OpenForms.Cast<Form>().FirstOrDefault(form => form.Text == "Data Link Properties");
            }
            // as a user cancels: pressing Cancel moves the focus (and Mono's caret) off the text box first
            Button cancel = (Button)link.CancelButton;
            // Invoke runs the focus change and the click on the form's own UI thread rather than
            // on the test thread.
            link.Invoke(new Action(() => cancel.Focus()));
            link.Invoke(new Action(cancel.PerformClick));
            // Cancelling must end the run within 30 s with a result of -1, the cancelled outcome.
            Assert.True(run.Join(30000));
            Assert.Equal(-1, result);
        }

        [Fact]
        public void AnEmptyMerchandiseLevelTableStopsTheUpdate()
        {
            // The extra SQL runs after the sample script, so the table exists but holds no rows.
            Sample sample = new Sample("DELETE FROM [All$RetMerchandise Level];");
            string message = sample.RunError(dlg => dlg.checkBoxMerchandiseLevels.Checked = true);
            // RunError returns the "message:" text from the box the program shows, and this text
            // names the empty table.
            Assert.StartsWith("message: [All$RetMerchandise Level] is leeg !", message);
        }

        // Views without the columns the rebuild checks for: no supplier colour, Component 3, Season or
        // picture URL; or a supplier colour without the supplier article number.
        [Theory]
        [InlineData("Kleur Leverancier|Component 3|Season|Picture Url")]
        [InlineData("Artikelnr Leverancier")]
        public void FullUpdateOnViewsWithoutOptionalColumnsRefersOnlyToAttributesItMade(string columns)
        {
            // Each data row drops its columns from four views, but dim Sales Attributes loses only
            // columns ending in "Leverancier". For example, the first row gives 3 views × 4
            // columns + 1 = 13 DROP statements; the second gives 4, one per view.
            string sql = "";
            foreach (string view in new[] { "dim Artikel Kleur", "dim Artikel", "dim Item Attributes", "dim Sales Attributes" })
                foreach (string column in columns.Split('|'))
                    if (view != "dim Sales Attributes" || column.EndsWith("Leverancier"))
                        sql += string.Format("ALTER TABLE [{0}] DROP COLUMN [{1}];", view, column);
            Sample sample = new Sample(sql);
            // the data source view then keys [dim Artikel Kleur] on Item No_ alone
            string file = Path.Combine(sample.Server, "Logistics.xml");
            File.WriteAllText(file, File.ReadAllText(file).Replace("<xs:field xpath=\"Kleur_x0020_Leverancier\"/>", ""));

            // RunError returns null only when the run ends, or 30 s pass, without an error box, so
            // the update must finish quietly.
            Assert.Null(sample.RunError(dlg => dlg.checkBoxMerchandiseLevels.Checked = true));
            XmlDocument doc = sample.Database();
            XmlNamespaceManager ns = Ns(doc);
            // Every attribute reference inside a dimension must name an attribute that the same
            // dimension defines. A failing assert reports the dimension name and the dangling ID.
            foreach (XmlNode dimension in doc.SelectNodes("/s:Database/s:Dimensions/s:Dimension", ns))
                foreach (XmlNode reference in dimension.SelectNodes(".//s:AttributeID | .//s:SourceAttributeID | .//s:OrderByAttributeID", ns))
                    Assert.True(dimension.SelectSingleNode(string.Format("s:Attributes/s:Attribute[s:ID = '{0}']", reference.InnerText), ns) != null,
                        dimension.SelectSingleNode("s:Name", ns).InnerText + ": " + reference.InnerText);
        }

        [Fact]
        public void AnUnknownDatabaseEndsInTheProgramsOwnErrorMessage()
        {
            Sample sample = new Sample();
            // An unknown database name with no options must end in a message box whose text starts
            // with the program's "message:" prefix followed by the server's not-found text.
            string message = sample.RunError(dlg => { }, "Onbekend");
            Assert.StartsWith("message: The object with the name 'Onbekend' is not found.", message);
        }
    }
}
