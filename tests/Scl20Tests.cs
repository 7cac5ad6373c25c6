/*
 * Checks the edition 2 sample loaded as SCL_2_0: the tree's names and positions, instance values
 * over template values, edits that create missing DOI, SDI and DAI elements, enum values with
 * their ord, and revision and version counting. Load returns the IED nodes, while the header and
 * communication trees are read from SCLObject.Instance afterwards. Each edit test saves with
 * DoSave and reloads the same path, so values are checked in the raw XML and in the rebuilt tree,
 * along with XML content the model does not name.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using IEC61850_SCL_2_0;
using Xunit;

namespace SCLToPWSConvert.Tests
{
    public class Scl20Tests
    {
        private static readonly XNamespace Scl = "http://www.iec.ch/61850/2003/SCL";

        /// <summary>
        /// Returns the IED top-level nodes, in file order.
        /// </summary>
        private static List<TreeNode> Load(string path)
        {
            return TestSupport.Load(path, SCLObject.Version.SCL_2_0);
        }

        // IED -> AccessPoint (after Services) -> Server -> LDevice.
        private static TreeNode LDevice(TreeNode ied)
        {
            return ied.Nodes[1].Nodes[0].Nodes[0];
        }

        /// <summary>
        /// Attributes inside a structured attribute carry a tBDA tag, the others a tDA; both expose
        /// userValue, and any other tag type makes the cast throw.
        /// </summary>
        private static string UserValue(TreeNode node)
        {
            return node.Tag is tBDA ? ((tBDA)node.Tag).userValue : ((tDA)node.Tag).userValue;
        }

        [Fact]
        public void Edition2FileGivesTreeWithNamesPositionsAndInstanceValues()
        {
            List<TreeNode> ieds = Load(TestSupport.Copy("ed2.scd"));

            Assert.Equal("Header", SCLObject.Instance.headerTreeView().Text);
            TreeNode subNetwork = SCLObject.Instance.communicationTreeView().Nodes["W1"];
            // Address lists its P elements, IP then OSI-PSEL, in file order.
            Assert.Equal(new[] { "IP", "OSI-PSEL" },
                subNetwork.Nodes[0].Nodes["Address"].Nodes.Cast<TreeNode>().Select(n => n.Text));

            Assert.Equal(new[] { "IED1", "IED2" }, ieds.Select(n => n.Text));
            Assert.Equal("Services", ieds[0].Nodes[0].Text);
            Assert.Equal("Services", ieds[1].Nodes[0].Text);
            Assert.Equal("AP1", ieds[0].Nodes[1].Text);
            TreeNode ld = LDevice(ieds[0]);
            Assert.Equal("IED1LD0", ld.Text);
            Assert.Equal(new[] { "LLN0", "XCBR1", "MMXU1" }, ld.Nodes.Cast<TreeNode>().Select(n => n.Text));

            TreeNode lln0 = ld.Nodes[0];
            Assert.Equal(new[] { "Data Sets", "Report Control", "Settings Control", "Mod" },
                lln0.Nodes.Cast<TreeNode>().Select(n => n.Text));
            TreeNode ds1 = lln0.Nodes[0].Nodes[0];
            Assert.Equal("DS1", ds1.Text);
            Assert.Equal(new[] { "IED1LD0/XCBR1.Pos", "IED1LD0/MMXU1.TotW", "IED1LD0/LLN0.RC1" },
                ds1.Nodes.Cast<TreeNode>().Select(n => n.Text));
            // The third entry, LLN0.RC1, carries a tFCCB tag.
            Assert.IsType<tFCCB>(ds1.Nodes[2].Tag);
            // RC1 under Report Control lists RptEnabled first.
            Assert.Equal("RptEnabled", lln0.Nodes[1].Nodes["RC1"].Nodes[0].Text);

            // DOI values replace the template Val; where no DOI exists the template value stays.
            Assert.Equal("direct-with-normal-security", UserValue(lln0.Nodes[3].Nodes["ctlModel"]));
            TreeNode pos = ld.Nodes[1].Nodes[2];
            Assert.Equal("Pos", pos.Text);
            Assert.Equal(new[] { "stVal", "q", "t", "d" }, pos.Nodes.Cast<TreeNode>().Select(n => n.Text));
            Assert.Equal("Breaker", UserValue(pos.Nodes["d"]));
            // IED2's XCBR1 has no DOI, so its Pos d keeps the template value.
            Assert.Equal("Template", UserValue(LDevice(ieds[1]).Nodes[1].Nodes[2].Nodes["d"]));
            TreeNode totW = ld.Nodes[2].Nodes["TotW"];
            Assert.Equal("500", UserValue(totW.Nodes["db"]));
            // f is the first child of the structured mag attribute.
            Assert.Equal("f", totW.Nodes["mag"].Nodes[0].Text);
        }

        [Fact]
        public void ValueEditLandsInDaiAndSurvivesSaveWithUnmodelledContent()
        {
            string path = TestSupport.Copy("ed2.scd");
            List<TreeNode> ieds = Load(path);

            // IED1's Pos d already has a DAI, so this edit changes its value in place.
            Assert.Null(TestSupport.Edit(LDevice(ieds[0]).Nodes[1].Nodes[2].Nodes["d"], "Feeder breaker"));
            SCLObject.Instance.DoSave();

            XElement root = XDocument.Load(path).Root;
            // The root still reads version 2007 and revision B after saving.
            Assert.Equal("2007", (string)root.Attribute("version"));
            Assert.Equal("B", (string)root.Attribute("revision"));
            Assert.Equal("kept element", (string)root.Element(Scl + "Private"));
            XElement ied1 = root.Elements(Scl + "IED").Single(e => (string)e.Attribute("name") == "IED1");
            XNamespace ext = "http://example.com/ext";
            Assert.Equal("kept attribute", (string)ied1.Attribute(ext + "owner"));
            XElement dai = ied1.Descendants(Scl + "LN").Single(e => (string)e.Attribute("lnClass") == "XCBR")
                .Elements(Scl + "DOI").Single(e => (string)e.Attribute("name") == "Pos")
                .Elements(Scl + "DAI").Single(e => (string)e.Attribute("name") == "d");
            // Exactly one Val, carrying the new text.
            Assert.Equal(new[] { "Feeder breaker" }, dai.Elements(Scl + "Val").Select(v => v.Value));

            ieds = Load(path);
            Assert.Equal("Feeder breaker", UserValue(LDevice(ieds[0]).Nodes[1].Nodes[2].Nodes["d"]));
            // The edit reaches only IED1; IED2 still shows the template value after reload.
            Assert.Equal("Template", UserValue(LDevice(ieds[1]).Nodes[1].Nodes[2].Nodes["d"]));
        }

        [Fact]
        public void ValueEditsCreateMissingDoiSdiAndDaiThatReloadIntoTheTree()
        {
            string path = TestSupport.Copy("ed2.scd");
            List<TreeNode> ieds = Load(path);
            TreeNode ld = LDevice(ieds[0]);

            // A new DAI in LN0's existing DOI, a new DOI in an LN, and a new SDI holding a BDA's DAI
            // beside an existing DAI.
            Assert.Null(TestSupport.Edit(ld.Nodes[0].Nodes[3].Nodes["stVal"], "blocked"));
            // SptW had no DOI, so this creates one in MMXU1.
            Assert.Null(TestSupport.Edit(ld.Nodes[2].Nodes["SptW"].Nodes["ctlModel"], "direct-with-normal-security"));
            Assert.Null(TestSupport.Edit(ld.Nodes[2].Nodes["TotW"].Nodes["mag"].Nodes["f"], "12.5"));
            // A new DOI with SDIs under an SDO, then a new DAI in an SDO's new SDI.
            Assert.Null(TestSupport.Edit(ld.Nodes[2].Nodes["A"].Nodes["phsA"].Nodes["cVal"].Nodes["mag"].Nodes["f"], "7.5"));
            Assert.Null(TestSupport.Edit(ld.Nodes[2].Nodes["A"].Nodes["phsB"].Nodes["db"], "100"));
            SCLObject.Instance.DoSave();

            // Reloads the saved file and reads every value back from the rebuilt tree.
            ld = LDevice(Load(path)[0]);
            TreeNode mod = ld.Nodes[0].Nodes[3];
            Assert.Equal("blocked", UserValue(mod.Nodes["stVal"]));
            // The existing ctlModel in Mod's DOI keeps its value after stVal is added beside it.
            Assert.Equal("direct-with-normal-security", UserValue(mod.Nodes["ctlModel"]));
            TreeNode sptW = ld.Nodes[2].Nodes["SptW"];
            Assert.Equal("direct-with-normal-security", UserValue(sptW.Nodes["ctlModel"]));
            TreeNode totW = ld.Nodes[2].Nodes["TotW"];
            Assert.Equal("12.5", UserValue(totW.Nodes["mag"].Nodes["f"]));
            // The existing db of 500 stays beside the new mag/f.
            Assert.Equal("500", UserValue(totW.Nodes["db"]));
            Assert.Equal("7.5", UserValue(ld.Nodes[2].Nodes["A"].Nodes["phsA"].Nodes["cVal"].Nodes["mag"].Nodes["f"]));
            Assert.Equal("100", UserValue(ld.Nodes[2].Nodes["A"].Nodes["phsB"].Nodes["db"]));
        }

        [Fact]
        public void DATypeToEnumValListsTheEnumTypeValuesInOrderAndNullForUnknownId()
        {
            Load(TestSupport.Copy("ed2.scd"));

            tEnumVal[] values = (tEnumVal[])SCLObject.Instance.DATypeToEnumVal("Mod");
            Assert.Equal(new[] { "on", "blocked", "test" }, values.Select(v => v.Value));
            // The ord strings come in file order; the cast to tEnumVal[] needs that exact array
            // type at run time.
            Assert.Equal(new[] { "1", "2", "3" }, values.Select(v => v.ord));
            Assert.Null(SCLObject.Instance.DATypeToEnumVal("NoSuchEnum"));
        }

        [Fact]
        public void UpdateRevisionAndVersionCountUpAndVersionResetsRevision()
        {
            Load(TestSupport.Copy("ed2.scd"));
            tHeader header = (tHeader)SCLObject.Instance.headerTreeView().Tag;

            // Revision 7 becomes 8; UpdateVersion then counts the integer version up to 4 and sets
            // revision back to 0.
            Assert.Equal("8", SCLObject.Instance.UpdateRevision());
            Assert.Equal("4", SCLObject.Instance.UpdateVersion());
            Assert.Equal("4", header.version);
            Assert.Equal("0", header.revision);

            // A version that is not an integer leaves version and revision as they were.
            header.version = "4a";
            header.revision = "2";
            // 4a is returned unchanged, and revision 2 is left untouched.
            Assert.Equal("4a", SCLObject.Instance.UpdateVersion());
            Assert.Equal("2", header.revision);
        }
    }
}
