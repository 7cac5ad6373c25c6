using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

// The program keeps its state in singletons (SCLObject, the dispatchers), so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SCLToPWSConvert.Tests
{
    static class TestSupport
    {
        /// <summary>
        /// Copies a file of tests/data into a new folder of its own and returns the copy's path.
        /// </summary>
        public static string Copy(string name)
        {
            string folder = Path.Combine(Path.GetTempPath(), "sclt-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string path = Path.Combine(folder, name);
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", name), path);
            return path;
        }

        /// <summary>
        /// Loads a file as MainForm does, version first. clear() drops the model held so far, so a
        /// failed read (readSCLData only logs it) can't leave the previous file in place.
        /// </summary>
        public static List<TreeNode> Load(string path, SCLObject.Version edition)
        {
            SCLObject.Instance.filePath = path;
            SCLObject.Instance.version = (int)edition;
            SCLObject.Instance.clear();
            SCLObject.Instance.readSCLData(edition);
            Assert.NotNull(SCLObject.Instance.getScl().getSCL());
            return SCLObject.Instance.iedTreeView();
        }

        /// <summary>
        /// The row labelled "Value" (a DA's or BDA's userValue) of the object the grid shows.
        /// </summary>
        public static GridItem ValueItem(PropertyGrid grid)
        {
            GridItem root = grid.SelectedGridItem;
            while (root.Parent != null)
            {
                root = root.Parent;
            }
            return root.GridItems.Cast<GridItem>().SelectMany(c => c.GridItems.Cast<GridItem>())
                .Single(g => g.Label == "Value");
        }

        /// <summary>
        /// Edits a DA/BDA node as the program does: a PropertyGrid shows node.Tag, the "Value" row is
        /// set through its descriptor (this writes userValue), and the event args name that row.
        /// A timer closes any dialog the edit pops up (SetInstanceValue shows a MessageBox on
        /// failure), so a fault fails the test instead of hanging it; the caption is returned.
        /// </summary>
        public static string Edit(TreeNode node, string value)
        {
            string dialog = null;
            using (PropertyGrid grid = new PropertyGrid { SelectedObject = node.Tag })
            using (Timer timer = new Timer { Interval = 200 })
            {
                GridItem item = ValueItem(grid);
                object old = item.Value;
                item.PropertyDescriptor.SetValue(node.Tag, value);
                Assert.Equal(value, item.Value);
                timer.Tick += (s, a) =>
                {
                    foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                    {
                        dialog = f.Text;
                        f.Close();
                    }
                };
                timer.Start();
                SCLObject.Instance.PropertyValueChanged(new PropertyValueChangedEventArgs(item, old), node);
            }
            return dialog;
        }
    }
}
