/*
 * Drives the main window end to end. Each test opens and shows a MainForm, optionally loads a
 * copied sample file, then checks the four MDI panels, the generation tree, validation rows,
 * property-grid edits, saving, workbook generation and the View and language menus. Private fields
 * and handlers are reached by reflection with the Private flags. The static SCLObject.Instance is
 * read after a file is opened, so it reflects the file the form loaded last.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using SCLToPWSConvert;
using SIL.FieldWorks.Common.Controls;
using Xunit;

namespace SCLToPWSConvert.Tests
{
    public class MainFormTests
    {
        /// <summary>
        /// Instance plus NonPublic finds private instance members only; public or static members
        /// are not found with these flags.
        /// </summary>
        private const BindingFlags Private = BindingFlags.Instance | BindingFlags.NonPublic;

        /// <summary>
        /// The form is shown before OpenFile runs; a null path skips loading and leaves the panels
        /// as they start.
        /// </summary>
        private static MainForm Open(string path)
        {
            MainForm form = new MainForm();
            form.Show();
            if (path != null)
            {
                form.OpenFile(path);
            }
            return form;
        }

        /// <summary>
        /// Top-level node texts in display order, e.g. Header, Communication, IED1, IED2 after
        /// loading either sample file.
        /// </summary>
        private static string[] Roots(MainForm form)
        {
            return form.generation.ViewGeneration().Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray();
        }

        /// <summary>
        /// Goes down one level per text: at each step exactly one child must carry that text
        /// (Single throws otherwise), and the next step searches that node's children. With no
        /// texts the result is null.
        /// </summary>
        private static TreeNode Find(MainForm form, params string[] texts)
        {
            TreeNodeCollection nodes = form.generation.ViewGeneration().Nodes;
            TreeNode node = null;
            foreach (string text in texts)
            {
                node = nodes.Cast<TreeNode>().Single(n => n.Text == text);
                nodes = node.Nodes;
            }
            return node;
        }

        /// <summary>
        /// A wrong field name makes GetField return null, so the call fails with a
        /// NullReferenceException instead of a cast error.
        /// </summary>
        private static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, Private).GetValue(owner);
        }

        [Fact]
        public void StartShowsTheFourPanelsAsVisibleMdiChildrenWithTheirViewItemsChecked()
        {
            using (MainForm form = Open(null))
            {
                Assert.True(form.IsMdiContainer);
                // Both sides are ordered by Name, so the panels are compared as a set whatever
                // order MdiChildren returns.
                Assert.Equal(new Form[] { form.xml, form.validation, form.generation, form.output }.OrderBy(f => f.Name), form.MdiChildren.OrderBy(f => f.Name));
                Assert.All(form.MdiChildren, panel => Assert.True(panel.Visible, panel.Name));
                // One View item per panel, and each must start checked.
                Assert.Equal(4, form.viewMenu.DropDownItems.Count);
                Assert.All(form.viewMenu.DropDownItems.Cast<ToolStripMenuItem>(), item => Assert.True(item.Checked, item.Text));
            }
        }

        [Fact]
        public void OpeningEdition1And2FilesShowsTheTextCaptionAndACheckedTreePerIed()
        {
            // The same checks run for both editions; the expected version is SCL_1_4 for ed1.scd
            // and SCL_2_0 for ed2.scd.
            foreach (string name in new[] { "ed1.scd", "ed2.scd" })
            {
                string path = TestSupport.Copy(name);
                using (MainForm form = Open(path))
                {
                    // The editor must hold the file's exact text, and the XML caption gains " - "
                    // plus the file name.
                    Assert.Equal(File.ReadAllText(path), form.xml.XMLEditorControl().Document.TextContent);
                    Assert.Equal("XML - " + name, form.xml.Text);
                    Assert.Equal(new[] { "Header", "Communication", "IED1", "IED2" }, Roots(form));
                    TriStateTreeView tree = form.generation.ViewGeneration();
                    // NotEqual to Unchecked accepts roots that are either fully or partly checked.
                    Assert.All(tree.Nodes.Cast<TreeNode>(), n => Assert.NotEqual(TriStateTreeView.CheckState.Unchecked, tree.GetChecked(n)));
                    Assert.Equal(name == "ed1.scd" ? (int)SCLObject.Version.SCL_1_4 : (int)SCLObject.Version.SCL_2_0, SCLObject.Instance.version);
                }
            }
        }

        [Fact]
        public void AFileThatIsNotWellFormedGivesOneValidationRowThatMovesTheCaretToItsLine()
        {
            // The broken file is written beside a copy of ed1.scd. Its Header element on the third
            // line is never closed, so parsing fails at the closing SCL tag on the fourth line.
            string path = Path.Combine(Path.GetDirectoryName(TestSupport.Copy("ed1.scd")), "broken.scd");
            File.WriteAllText(path, "<?xml version=\"1.0\"?>\n<SCL xmlns=\"http://www.iec.ch/61850/2003/SCL\">\n  <Header id=\"x\">\n</SCL>\n");
            using (MainForm form = Open(path))
            {
                ListView list = Field<ListView>(form.validation, "listOutput");
                ListViewItem row = Assert.Single(list.Items.Cast<ListViewItem>());
                Assert.Equal(new[] { "1", "4", "3" }, new[] { row.SubItems[0].Text, row.SubItems[2].Text, row.SubItems[3].Text });
                Assert.Contains("Header", row.SubItems[1].Text);
                // A file that fails to parse leaves the generation tree empty.
                Assert.Empty(Roots(form));

                row.Selected = true;
                form.validation.GetType().GetMethod("listOutput_DoubleClick", Private).Invoke(form.validation, new object[] { list, EventArgs.Empty });
                Assert.Equal(3, form.xml.XMLEditorControl().ActiveTextAreaControl.Caret.Line);
            }
        }

        [Fact]
        public void AValueEditedInThePropertyGridIsSavedToTheDoiAndReadBack()
        {
            string path = TestSupport.Copy("ed1.scd");
            // Path from IED1 down to the d attribute of XCBR1's Pos, whose value in ed1.scd is
            // Breaker.
            string[] nodePath = { "IED1", "AP1", "Server", "IED1LD0", "XCBR1", "Pos", "d" };
            using (MainForm form = Open(path))
            {
                TreeNode node = Find(form, nodePath);
                // Selecting the node puts its Tag into the private PropertyGridAttributes grid.
                form.generation.ViewGeneration().SelectedNode = node;
                PropertyGrid grid = Field<PropertyGrid>(form.generation, "PropertyGridAttributes");
                Assert.Same(node.Tag, grid.SelectedObject);
                GridItem value = TestSupport.ValueItem(grid);
                object old = value.Value;
                Assert.Equal("Breaker", old);
                // What a user edit does: the value goes through the descriptor, then the grid raises PropertyValueChanged.
                value.PropertyDescriptor.SetValue(grid.SelectedObject, "Feeder");
                typeof(PropertyGrid).GetMethod("OnPropertyValueChanged", Private).Invoke(grid, new object[] { new PropertyValueChangedEventArgs(value, old) });
                // The asterisk marks the unsaved edit; SaveFile clears it.
                Assert.Equal("SCL Generation*", form.generation.Text);

                form.SaveFile();
                Assert.Equal("SCL Generation", form.generation.Text);
                // Reopening reads the saved file back, so both the node's userValue and the editor
                // text come from disk.
                form.OpenFile(path);
                Assert.Equal("Feeder", ((IEC61850_SCL_1_4.tDA)Find(form, nodePath).Tag).userValue);
                Assert.Equal(File.ReadAllText(path), form.xml.XMLEditorControl().Document.TextContent);
            }
            // Also checked in the raw file after the form is disposed: the Pos DOI must hold a DAI
            // whose Val is Feeder.
            XNamespace ns = "http://www.iec.ch/61850/2003/SCL";
            XElement doi = XDocument.Load(path).Descendants(ns + "DOI").Single(d => (string)d.Attribute("name") == "Pos");
            Assert.Equal("Feeder", (string)doi.Element(ns + "DAI").Element(ns + "Val"));
        }

        [Fact]
        public void SavingEditedXmlTextRebuildsTheTreeFromIt()
        {
            string path = TestSupport.Copy("ed2.scd");
            using (MainForm form = Open(path))
            {
                // Replace renames every occurrence, including names that contain IED2 such as
                // IED2LD0. Saving must then rebuild the tree from the edited text.
                form.xml.XMLEditorControl().Document.TextContent = File.ReadAllText(path).Replace("IED2", "IED3");
                form.SaveFile();
                Assert.Equal(new[] { "Header", "Communication", "IED1", "IED3" }, Roots(form));
                Assert.Contains("\"IED3\"", File.ReadAllText(path));
            }
        }

        [Fact]
        public void GeneratingFromTheOpenedFileWritesAWorkbookWithItsRows()
        {
            // A name of its own, as the output folder is named after the file beside the test host.
            string copy = TestSupport.Copy("ed1.scd");
            // Guid format N gives 32 hex digits without hyphens, so each run uses its own gen file
            // name and output folder.
            string path = Path.Combine(Path.GetDirectoryName(copy), "gen" + Guid.NewGuid().ToString("N") + ".scd");
            File.Move(copy, path);
            using (MainForm form = Open(path))
            {
                DataPointList points = new DataPointList();
                // writeSCL fills points from the loaded document and must succeed before the
                // output folder path is read.
                Assert.True(SCLObject.Instance.writeSCL(points));
                string folder = SCLObject.Instance.getOutputFolderPath();
                try
                {
                    // The private setEffectiveIED runs before IECParserExcelXML, which writes the
                    // workbook found at excelPathName.
                    form.generation.GetType().GetMethod("setEffectiveIED", Private).Invoke(form.generation, new object[] { points });
                    Assert.True(form.generation.IECParserExcelXML(points.dataPoints));
                    XNamespace ss = "urn:schemas-microsoft-com:office:spreadsheet";
                    XDocument workbook = XDocument.Load(SCLObject.Instance.excelPathName());
                    // For one named Worksheet of the SpreadsheetML workbook, returns the text of
                    // the first Cell in each Row; Skip(1) drops the header row, and a Row with no
                    // Cell gives null.
                    Func<string, string[]> cells = sheet => workbook.Root.Elements(ss + "Worksheet").Single(w => (string)w.Attribute(ss + "Name") == sheet)
                        .Descendants(ss + "Row").Skip(1).Select(r => (string)r.Element(ss + "Cell")).ToArray();
                    // RTU lists both IEDs, STATUS and ANALOG include points named as LD LN.DO.DA,
                    // and DATASET holds only DS1.
                    Assert.Equal(new[] { "IED1", "IED2" }, cells("RTU"));
                    Assert.Contains("IED1LD0 XCBR1.Pos.stVal", cells("STATUS"));
                    Assert.Contains("IED1LD0 MMXU1.TotW.mag", cells("ANALOG"));
                    Assert.Equal(new[] { "IED1LD0/LLN0$DS1" }, cells("DATASET"));
                }
                finally
                {
                    // Deletes the output folder and its contents even when an assertion fails.
                    Directory.Delete(folder, true);
                }
            }
        }

        [Fact]
        public void ViewItemsAndCloseBoxesHideAndShowPanelsAndLanguageItemsSwitchCaptions()
        {
            using (MainForm form = Open(TestSupport.Copy("ed1.scd")))
            {
                // Each item's Tag is the panel it controls: the first click must hide the panel
                // and uncheck the item, the second show and check both again.
                foreach (ToolStripMenuItem item in form.viewMenu.DropDownItems)
                {
                    Form panel = (Form)item.Tag;
                    item.PerformClick();
                    Assert.False(panel.Visible || item.Checked, item.Text);
                    item.PerformClick();
                    Assert.True(panel.Visible && item.Checked, item.Text);
                }

                // DummyOutput, unlike the other panels, does not set HideOnClose.
                form.output.Close();
                // Closing must hide the panel without disposing it and uncheck its View item;
                // clicking the item then shows it again.
                Assert.False(form.output.IsDisposed || form.output.Visible);
                ToolStripMenuItem outputItem = form.viewMenu.DropDownItems.Cast<ToolStripMenuItem>().Single(i => i.Tag == form.output);
                Assert.False(outputItem.Checked);
                outputItem.PerformClick();
                Assert.True(form.output.Visible && outputItem.Checked);

                // Unsaved XML text stays marked across the switch, so a later Save still writes it.
                form.xml.XMLEditorControl().Document.TextContent += " ";
                // The language menu is the fourth top-level item, index 3, and its items are found
                // by text equal to the language constants.
                ToolStripMenuItem language = (ToolStripMenuItem)form.MainMenuStrip.Items[3];
                try
                {
                    language.DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == Languages.KOREAN).PerformClick();
                    Assert.Equal("SCL 검증", form.validation.Text);
                    Assert.Equal("SCL 생성", form.generation.Text);
                    // The modified mark on the XML text survives the switch.
                    Assert.True(form.xml.IsModified());
                }
                finally
                {
                    // English is restored in finally, so a failed assertion does not leave Korean
                    // captions behind.
                    language.DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == Languages.ENGLISH).PerformClick();
                }
                Assert.Equal("SCL Validation", form.validation.Text);
            }
        }
    }
}
