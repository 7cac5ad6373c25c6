/*
 * Loads the edition 1 sample as SCL_1_4 and checks the header, communication and IED trees
 * SCLObject.Instance builds, with instance values taking precedence over template values. Nodes
 * are reached by child position as well as by name, so these tests pin the order the trees are
 * built in. Edits made through TestSupport.Edit are saved with DoSave and read back through the
 * object model, the rebuilt tree and the raw XML, which must keep elements and attributes the
 * model does not name. Enum lookup and revision counting are checked on the same document.
 */
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using IEC61850_SCL_1_4;
using SCLToPWSConvert;
using Xunit;

namespace SCLToPWSConvert.Tests
{
    public class Scl14Tests
    {
        static readonly XNamespace Scl = "http://www.iec.ch/61850/2003/SCL";

        /// <summary>
        /// The cast to the edition 1 SCL type only holds because the file was loaded as SCL_1_4.
        /// </summary>
        static SCL Load(string path)
        {
            TestSupport.Load(path, SCLObject.Version.SCL_1_4);
            return (SCL)SCLObject.Instance.getScl().getSCL();
        }

        /// <summary>
        /// The string indexer matches a child by its Name key and gives null when none matches, so
        /// the assertion reports the missing step instead of a later NullReferenceException.
        /// </summary>
        static TreeNode Node(TreeNode from, params string[] names)
        {
            foreach (string name in names)
            {
                from = from.Nodes[name];
                Assert.NotNull(from);
            }
            return from;
        }

        /// <summary>
        /// Follows a path through DOI contents: each name must match a DAI or SDI at the current
        /// level, an SDI's Items become the next level, and the last match must be a DAI whose
        /// first Val is returned. For ("mag", "f") it finds SDI mag, then DAI f inside it; a DAI
        /// before the last name leaves no next level, so the next lookup fails the assertion.
        /// </summary>
        static string Val(tUnNaming[] items, params string[] path)
        {
            tUnNaming found = null;
            foreach (string name in path)
            {
                found = items == null ? null : items.FirstOrDefault(i =>
                    (i is tDAI && ((tDAI)i).name == name) || (i is tSDI && ((tSDI)i).name == name));
                Assert.NotNull(found);
                items = found is tSDI ? ((tSDI)found).Items : null;
            }
            return ((tDAI)found).Val[0].Value;
        }

        [Fact]
        public void Ed1FileGivesTheTreesAtThePositionsTheWritersIndexWithInstanceValuesOverTemplateValues()
        {
            Load(TestSupport.Copy("ed1.scd"));

            TreeNode header = SCLObject.Instance.headerTreeView();
            Assert.Equal("Header", header.Text);
            // Revision 7 in ed1.scd; UpdateRevision below counts it up to 8.
            Assert.Equal("7", ((tHeader)header.Tag).revision);

            TreeNode comm = SCLObject.Instance.communicationTreeView();
            Assert.Equal("Communication", comm.Text);
            // Communication nests SubNetwork, ConnectedAP, Address, then the P element, whose Tag
            // carries the IP value.
            TreeNode ip = comm.Nodes[0].Nodes[0].Nodes[0].Nodes[0];
            Assert.Equal("W1/ConnectedAP/Address/IP",
                string.Join("/", comm.Nodes[0].Text, comm.Nodes[0].Nodes[0].Text, comm.Nodes[0].Nodes[0].Nodes[0].Text, ip.Text));
            Assert.Equal("192.168.0.11", ((tP)ip.Tag).Value);

            var ieds = SCLObject.Instance.iedTreeView();
            Assert.Equal(new[] { "IED1", "IED2" }, ieds.Select(n => n.Text));
            foreach (TreeNode ied in ieds)
            {
                Assert.Equal("Services", ied.Nodes[0].Text);
                Assert.Equal("AP1", ied.Nodes[1].Text);
            }

            // IED, then AP1 at index 1 after Services, then Server, then the first LDevice.
            TreeNode ld = ieds[0].Nodes[1].Nodes[0].Nodes[0];
            Assert.Equal("IED1LD0", ld.Text);
            Assert.Equal(new[] { "LLN0", "XCBR1", "MMXU1" }, ld.Nodes.Cast<TreeNode>().Select(n => n.Text));
            TreeNode lln0 = ld.Nodes[0];
            // The Data Sets, Report Control and Settings Control groups come before LLN0's data
            // objects, which puts Mod at index 3.
            Assert.Equal(new[] { "Data Sets", "Report Control", "Settings Control", "Mod" },
                lln0.Nodes.Cast<TreeNode>().Select(n => n.Text));
            // Data set entries are shown as LD/LN.DO.
            Assert.Equal("IED1LD0/XCBR1.Pos", lln0.Nodes[0].Nodes["DS1"].Nodes[0].Text);
            Assert.Equal("RC1", lln0.Nodes[1].Nodes[0].Text);
            Assert.Equal("Pos", ld.Nodes[1].Nodes[2].Text);
            // Skip(2) passes MMXU1's first two data objects to reach TotW, SptW and A.
            Assert.Equal(new[] { "TotW", "SptW", "A" }, ld.Nodes[2].Nodes.Cast<TreeNode>().Skip(2).Select(n => n.Text));
            Assert.Equal("f", Node(ld.Nodes[2].Nodes[2], "mag", "f").Text);

            // IED1's values come from its DOIs; IED2's XCBR1 and LLN0 have no DOIs, so its values,
            // such as Template for Pos d, come from the templates.
            Assert.Equal("direct-with-normal-security", ((tDA)Node(lln0.Nodes[3], "ctlModel").Tag).userValue);
            Assert.Equal("Breaker", ((tDA)Node(ld.Nodes[1].Nodes[2], "d").Tag).userValue);
            Assert.Equal("500", ((tDA)Node(ld.Nodes[2].Nodes[2], "db").Tag).userValue);

            TreeNode ld2 = ieds[1].Nodes[1].Nodes[0].Nodes[0];
            Assert.Equal("IED2LD0", ld2.Text);
            Assert.Equal("status-only", ((tDA)Node(ld2, "LLN0", "Mod", "ctlModel").Tag).userValue);
            Assert.Equal("Template", ((tDA)Node(ld2, "XCBR1", "Pos", "d").Tag).userValue);
        }

        [Fact]
        public void ValueEditsLandInExistingOrNewDoiDaiAndSurviveSaveWithUnnamedXml()
        {
            string path = TestSupport.Copy("ed1.scd");
            Load(path);
            var ieds = SCLObject.Instance.iedTreeView();
            TreeNode ld1 = Node(ieds[0], "AP1", "Server", "IED1LD0");
            TreeNode ld2 = Node(ieds[1], "AP1", "Server", "IED2LD0");

            // Edit returns null when the value is taken; the six edits below are written by one
            // DoSave.
            Assert.Null(TestSupport.Edit(Node(ld1, "XCBR1", "Pos", "d"), "Main breaker"));      // existing DAI
            Assert.Null(TestSupport.Edit(Node(ld1, "XCBR1", "Pos", "stVal"), "on"));            // new DAI in an existing DOI
            Assert.Null(TestSupport.Edit(Node(ld1, "MMXU1", "TotW", "mag", "f"), "12.5"));      // new SDI/DAI in an existing DOI
            Assert.Null(TestSupport.Edit(Node(ld2, "XCBR1", "Pos", "d"), "Feeder breaker"));    // new DOI in an LN without DOIs
            Assert.Null(TestSupport.Edit(Node(ld1, "MMXU1", "A", "phsA", "cVal", "mag", "f"), "7.5")); // new DOI, SDIs under an SDO
            Assert.Null(TestSupport.Edit(Node(ld1, "MMXU1", "A", "phsB", "db"), "100"));        // new DAI in an SDO's new SDI
            SCLObject.Instance.DoSave();

            SCL scl = Load(path);
            tLN[] ied1Lns = scl.IED[0].AccessPoint[0].Items.Cast<tServer>().First().LDevice[0].LN;
            // LN excludes LN0, so XCBR1 is LN[0] and MMXU1 LN[1]. Pos holds exactly two items: the
            // edited d and the new stVal.
            tDOI pos = ied1Lns[0].DOI.Single();
            Assert.Equal("Pos", pos.name);
            Assert.Equal(2, pos.Items.Length);
            Assert.Equal("Main breaker", Val(pos.Items, "d"));
            Assert.Equal("on", Val(pos.Items, "stVal"));
            tDOI totW = ied1Lns[1].DOI.Single(d => d.name == "TotW");
            // The existing db of 500 stays beside the new mag/f.
            Assert.Equal("500", Val(totW.Items, "db"));
            Assert.Equal("12.5", Val(totW.Items, "mag", "f"));
            tDOI pos2 = scl.IED[1].AccessPoint[0].Items.Cast<tServer>().First().LDevice[0].LN[0].DOI.Single();
            Assert.Equal("Pos", pos2.name);
            Assert.Equal("Feeder breaker", Val(pos2.Items, "d"));
            // Editing IED2's XCBR1 must not add a DOI to its LN0.
            Assert.Null(scl.IED[1].AccessPoint[0].Items.Cast<tServer>().First().LDevice[0].LN0.DOI);
            TreeNode mmxu = Node(SCLObject.Instance.iedTreeView()[0], "AP1", "Server", "IED1LD0", "MMXU1");
            // The SDO edits are read back through the rebuilt tree: f under phsA's cVal mag
            // carries a tBDA tag, phsB's db a tDA.
            Assert.Equal("7.5", ((tBDA)Node(mmxu, "A", "phsA", "cVal", "mag", "f").Tag).userValue);
            Assert.Equal("100", ((tDA)Node(mmxu, "A", "phsB", "db").Tag).userValue);

            // A Private element and an attribute in another namespace, neither named by the object
            // model, must still be in the saved file.
            XDocument saved = XDocument.Load(path);
            Assert.Equal("kept element", (string)saved.Root.Element(Scl + "Private"));
            Assert.Equal("kept attribute",
                (string)saved.Root.Elements(Scl + "IED").First().Attribute(XNamespace.Get("http://example.com/ext") + "owner"));
        }

        [Fact]
        public void DATypeToEnumValListsTheValuesInOrderAndNullForAnUnknownId()
        {
            Load(TestSupport.Copy("ed1.scd"));

            // The Mod enum comes back as tEnumVal items in file order; an unknown id gives null
            // instead of an empty array.
            object[] mod = SCLObject.Instance.DATypeToEnumVal("Mod");
            Assert.Equal(new[] { "on", "blocked", "test" }, mod.Cast<tEnumVal>().Select(v => v.Value));
            Assert.Null(SCLObject.Instance.DATypeToEnumVal("NoSuchEnum"));
        }

        [Fact]
        public void UpdateRevisionIncrementsAnIntegerRevisionAndKeepsAnyOther()
        {
            SCL scl = Load(TestSupport.Copy("ed1.scd"));

            // Integer revision 7 becomes 8 and is written into the header; B is returned
            // unchanged; an empty revision restarts at 1.
            Assert.Equal("8", SCLObject.Instance.UpdateRevision());
            Assert.Equal("8", scl.Header.revision);
            scl.Header.revision = "B";
            Assert.Equal("B", SCLObject.Instance.UpdateRevision());
            Assert.Equal("B", scl.Header.revision);
            scl.Header.revision = "";
            Assert.Equal("1", SCLObject.Instance.UpdateRevision());
        }
    }
}
