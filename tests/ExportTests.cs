/*
 * Tests that load a sample SCL file of either edition into SCLObject.Instance and a
 * DummyGeneration tree, export the checked tree into a DataPointList, and check the rows, the XML
 * spreadsheet workbook and the per-IED ICD files that result. Load copies in edits by plain text
 * replacement before parsing, so each test can add elements to a common sample. Export runs
 * writeSCL, hands the filled lists to the test's assertions and deletes the output folder
 * afterwards, even when an assertion fails. ReadWorkbook and Sheet bring the workbook and the
 * semicolon-separated row lists into one shape, header row first, so Cell can look a value up by
 * row key and column title in either. SCLObject.Instance is reached statically by every test, so
 * each one sets its file and edition again before writing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using SCLToPWSConvert;
using Xunit;

namespace SCLToPWSConvert.Tests
{
    public class ExportTests
    {
        /// <summary>
        /// The SpreadsheetML namespace: the Worksheet elements, their rows and cells, and the Name
        /// attribute of each sheet are all looked up in it.
        /// </summary>
        private const string Ss = "urn:schemas-microsoft-com:office:spreadsheet";

        // Loads the file, after replacing each text edits[i] with edits[i + 1] in it, and checks
        // its whole tree, as MainForm and GenerationExcel do.
        private static DummyGeneration Load(string path, SCLObject.Version edition, params string[] edits)
        {
            // Each pair reads the file back first, so a later pair can match text an earlier pair
            // inserted. Replace changes every occurrence, not only the first. Assert.Contains
            // fails the test when a search text is absent, rather than leaving the file silently
            // unchanged.
            for (int i = 0; i < edits.Length; i += 2)
            {
                string text = File.ReadAllText(path);
                Assert.Contains(edits[i], text);
                File.WriteAllText(path, text.Replace(edits[i], edits[i + 1]));
            }
            SCLObject.Instance.filePath = path;
            // The edition is passed explicitly, so the same file path can be parsed with either
            // model.
            SCLObject.Instance.readSCLData(edition);
            DummyGeneration gen = new DummyGeneration();
            // SCLObject is given the very view the generation fills, so checks later set on
            // gen.ViewGeneration() are the ones the export reads.
            SCLObject.Instance.setTriStateTreeView(gen.ViewGeneration());
            gen.ReloadTreeView();
            return gen;
        }

        // Sheet name -> rows of cell texts, header row first.
        private static Dictionary<string, List<string[]>> ReadWorkbook(string path)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(path);
            XmlNamespaceManager ns = new XmlNamespaceManager(doc.NameTable);
            ns.AddNamespace("ss", Ss);
            Dictionary<string, List<string[]>> book = new Dictionary<string, List<string[]>>();
            foreach (XmlElement sheet in doc.SelectNodes("/ss:Workbook/ss:Worksheet", ns))
            {
                // Only cells holding an ss:Data element are kept, so an empty cell drops out and
                // the cells after it shift left. Cell's column lookup depends on those positions.
                // Add throws if two sheets share a name.
                book.Add(sheet.GetAttribute("Name", Ss), sheet.SelectNodes("ss:Table/ss:Row", ns).Cast<XmlNode>()
                    .Select(r => r.SelectNodes("ss:Cell/ss:Data", ns).Cast<XmlNode>().Select(d => d.InnerText).ToArray())
                    .ToList());
            }
            return book;
        }

        // The cell under the header title in the one data row whose first cell is key.
        private static string Cell(List<string[]> sheet, string key, string title)
        {
            // Skip(1) passes over the header row. Single throws when no data row, or more than
            // one, has that key. For an unknown title IndexOf gives -1 and the indexing throws.
            // Example: Cell(book["RTU"], "IED1", "Parent") finds "Parent" in the header and
            // returns that column of the IED1 row.
            return sheet.Skip(1).Single(r => r[0] == key)[Array.IndexOf(sheet[0], title)];
        }

        // Writes the checked tree into new lists as GenerationExcel does, hands them to check, then
        // removes the output folder.
        private static void Export(Action<DataPointList> check)
        {
            DataPointList points = new DataPointList();
            Assert.True(SCLObject.Instance.writeSCL(points));
            try
            {
                // The finally below runs whether or not check throws, so the folder from
                // getOutputFolderPath is removed after failing assertions too.
                check(points);
            }
            finally
            {
                Directory.Delete(SCLObject.Instance.getOutputFolderPath(), true);
            }
        }

        // A list of rows as the workbook's sheet holds it: the titles, then the fields of each row.
        private static List<string[]> Sheet(string[] titles, List<string> rows)
        {
            // Null entries are skipped. Each row is split on ';', so a row ending in ';' gives an
            // empty last field: "W0;" becomes "W0" and "".
            return new[] { titles }.Concat(rows.Where(r => r != null).Select(r => r.Split(';'))).ToList();
        }

        /// <summary>
        /// Deserializes an ICD file with the given model type. It returns the names of its IEDs
        /// and, through lnTypes, the ids of its LNodeTypes. The cast to the edition 2 class throws
        /// when the file matches neither edition.
        /// </summary>
        private static string[] IcdContent(Type model, string path, out string[] lnTypes)
        {
            object scl;
            using (FileStream stream = File.OpenRead(path))
            {
                scl = new XmlSerializer(model).Deserialize(stream);
            }
            IEC61850_SCL_1_4.SCL ed1 = scl as IEC61850_SCL_1_4.SCL;
            if (ed1 != null)
            {
                lnTypes = ed1.DataTypeTemplates.LNodeType.Select(t => t.id).ToArray();
                return ed1.IED.Select(i => i.name).ToArray();
            }
            IEC61850_SCL_2_0.SCL ed2 = (IEC61850_SCL_2_0.SCL)scl;
            lnTypes = ed2.DataTypeTemplates.LNodeType.Select(t => t.id).ToArray();
            return ed2.IED.Select(i => i.name).ToArray();
        }

        /// <summary>
        /// fccb is appended to the expected DATASET members: empty for edition 1, one extra member
        /// for edition 2.
        /// </summary>
        [Theory]
        [InlineData("ed1.scd", SCLObject.Version.SCL_1_4, typeof(IEC61850_SCL_1_4.SCL), "")]
        [InlineData("ed2.scd", SCLObject.Version.SCL_2_0, typeof(IEC61850_SCL_2_0.SCL), ",IED1LD0/LLN0$BR$RC1")]
        public void ExportWritesEverySheetWithHeaderRowsAndOneIcdPerIed(string file, SCLObject.Version edition, Type model, string fccb)
        {
            DummyGeneration gen = Load(TestSupport.Copy(file), edition);
            Export(points =>
            {
                // The workbook is written from the lists that writeSCL just filled, and its path
                // is then read back through excelPathName.
                Assert.True(gen.IECParserExcelXML(points.dataPoints));
                Dictionary<string, List<string[]>> book = ReadWorkbook(SCLObject.Instance.excelPathName());

                Dictionary<string, string[]> headers = new Dictionary<string, string[]>
                {
                    { "STATION", TableHeaderDef.StationTitle }, { "COMMLINKGROUP", TableHeaderDef.CommLinkGroupTitle },
                    { "COMMLINK", TableHeaderDef.CommLinkTitle }, { "RTU", TableHeaderDef.RTUTitle },
                    { "STATUS", TableHeaderDef.StatusTitle }, { "ANALOG", TableHeaderDef.AnalogTitle },
                    { "DATASET", TableHeaderDef.DataSetTitle }, { "REPORTCONTROL", TableHeaderDef.ReportContrlTitle },
                    { "IED", TableHeaderDef.IEDTitle }, { "ENUMS", TableHeaderDef.EnumsTitle }
                };
                // Both name lists are sorted before comparing, so sheet order doesn't matter, but
                // the set of names must match exactly.
                Assert.Equal(headers.Keys.OrderBy(k => k), book.Keys.OrderBy(k => k));
                foreach (KeyValuePair<string, string[]> header in headers)
                {
                    // Each header row must equal its TableHeaderDef array cell for cell, in order.
                    Assert.Equal(header.Value, book[header.Key][0]);
                }

                Assert.Equal("1", Cell(book["STATION"], "S1", "Area"));
                // This sheet is read by position: the first cell of its first data row.
                Assert.Equal("W1", book["COMMLINKGROUP"][1][0]);
                Assert.Equal("192.168.0.11", Cell(book["COMMLINK"], "IED1", "IP Address"));
                Assert.Equal("127.0.0.1", Cell(book["COMMLINK"], "IED2", "IP Address"));
                Assert.Equal("S1", Cell(book["RTU"], "IED1", "Parent"));
                Assert.Equal("S1", Cell(book["RTU"], "IED2", "Parent"));

                List<string[]> status = book["STATUS"];
                Assert.Equal("IED1LD0/XCBR1$ST$Pos$stVal", Cell(status, "IED1LD0 XCBR1.Pos.stVal", "Address"));
                Assert.Equal("2", Cell(status, "IED1LD0 XCBR1.Pos.stVal", "Data Type"));
                Assert.Equal("IED1", Cell(status, "IED1LD0 XCBR1.Pos.stVal", "RTU"));
                Assert.Equal("IED1LD0/LLN0$ST$Mod$stVal", Cell(status, "IED1LD0 LLN0.Mod.stVal", "Address"));
                Assert.Equal("$Mod_Status", Cell(status, "IED1LD0 LLN0.Mod.stVal", "Status Profile"));
                Assert.Equal("IED2", Cell(status, "IED2LD0 XCBR1.Pos.stVal", "RTU"));

                List<string[]> analog = book["ANALOG"];
                Assert.Equal("IED1LD0/MMXU1$MX$TotW$mag$f", Cell(analog, "IED1LD0 MMXU1.TotW.mag", "Address"));
                Assert.Equal("0.5", Cell(analog, "IED1LD0 MMXU1.TotW.mag", "Deadband"));
                Assert.Equal("IED1LD0/MMXU1$SP$SptW$setMag$f", Cell(analog, "IED1LD0 MMXU1.SptW.setMag$f", "Address"));
                Assert.Equal("2", Cell(analog, "IED1LD0 MMXU1.SptW.setMag$f", "Data Item Type"));

                Assert.Equal("IED1LD0/XCBR1$ST$Pos$stVal,IED1LD0/MMXU1$MX$TotW" + fccb,
                    Cell(book["DATASET"], "IED1LD0/LLN0$DS1", "Members"));
                Assert.Equal("IED1LD0/LLN0$BR$RC1", Cell(book["REPORTCONTROL"], "IED1", "Name"));
                Assert.Equal("IED1LD0/LLN0$DS1", Cell(book["REPORTCONTROL"], "IED1", "Data Set"));
                // Only the first six cells of the first ENUMS data row are compared; the rest of
                // that row is left unchecked.
                Assert.Equal(new[] { "$Mod_Status", "4", "", "on", "blocked", "test" }, book["ENUMS"][1].Take(6));
                Assert.Equal("direct-with-normal-security", Cell(book["ENUMS"], "$ctlModel_Status", "Value 1"));

                // Three rows: the header and one for each of the two IEDs.
                Assert.Equal(3, book["IED"].Count);
                foreach (string ied in new[] { "IED1", "IED2" })
                {
                    Assert.Equal("ACME", Cell(book["IED"], ied, "Manufacturer"));
                    string[] lnTypes;
                    // Each IED's ICD file must hold that IED alone. Only IED1's file keeps the
                    // MMXU_T type, so types an IED doesn't use are left out.
                    Assert.Equal(new[] { ied }, IcdContent(model, Cell(book["IED"], ied, "ICD File"), out lnTypes));
                    Assert.Equal(ied == "IED1", lnTypes.Contains("MMXU_T"));
                }
            });
        }

        [Theory]
        [InlineData("ed1.scd", SCLObject.Version.SCL_1_4)]
        [InlineData("ed2.scd", SCLObject.Version.SCL_2_0)]
        public void UncheckedIedGetsNoStatusRtuOrIedRows(string file, SCLObject.Version edition)
        {
            DummyGeneration gen = Load(TestSupport.Copy(file), edition);
            // IED2 is looked up among the top-level nodes by its text; Single throws if that text
            // is not on exactly one node.
            TreeNode ied2Node = gen.ViewGeneration().Nodes.Cast<TreeNode>().Single(n => n.Text == "IED2");
            // SetChecked clears IED2's whole subtree. A top-level node has no parent, so no other
            // node changes.
            gen.ViewGeneration().SetChecked(ied2Node, SIL.FieldWorks.Common.Controls.TriStateTreeView.CheckState.Unchecked);
            Export(points =>
            {
                foreach (List<string> list in new[] { points.node_StatusList, points.node_RTUList, points.node_IEDList })
                {
                    Assert.DoesNotContain(list, row => row.StartsWith("IED2"));
                    // Rows are matched by prefix. Requiring IED1 rows as well stops an empty list
                    // from passing.
                    Assert.Contains(list, row => row.StartsWith("IED1"));
                }
            });
        }

        [Theory]
        [InlineData("ed1.scd", SCLObject.Version.SCL_1_4)]
        [InlineData("ed2.scd", SCLObject.Version.SCL_2_0)]
        public void ElementsWithoutChildrenLeaveTheLaterOnesInTheTreeTheRowsAndTheIcdFiles(string file, SCLObject.Version edition)
        {
            // W0 has no access point, IED2's access point in W1 has no address, W2 comes last, and
            // IED1 has an access point without a server before AP1.
            DummyGeneration gen = Load(TestSupport.Copy(file), edition,
                "<SubNetwork name=\"W1\" type=\"8-MMS\">", "<SubNetwork name=\"W0\" type=\"8-MMS\"/><SubNetwork name=\"W1\" type=\"8-MMS\">",
                "</ConnectedAP>", "</ConnectedAP><ConnectedAP iedName=\"IED2\" apName=\"AP1\"/>",
                "</SubNetwork>", "</SubNetwork><SubNetwork name=\"W2\" type=\"8-MMS\"/>",
                "</Services>", "</Services><AccessPoint name=\"AP0\"/>");
            // The communication branch is taken by position, as the second top-level node.
            TreeNode comm = gen.ViewGeneration().Nodes[1];
            Assert.Equal(new[] { "W0", "W1", "W2" }, comm.Nodes.Cast<TreeNode>().Select(n => n.Text));
            // W1 ends up with two access point nodes. The first has two address entries, and the
            // inserted one without an Address has none, yet it still stays in the tree.
            Assert.Equal(new[] { 2, 0 }, comm.Nodes[1].Nodes.Cast<TreeNode>().Select(n => n.Nodes["Address"].Nodes.Count));

            Export(points =>
            {
                // Every group gets a row ending in ';', in file order. That includes W0 and W2,
                // which have no access points.
                Assert.Equal(new[] { "W0;", "W1;", "W2;" }, points.node_CommGroupList);
                List<string[]> links = Sheet(TableHeaderDef.CommLinkTitle, points.node_CommList);
                Assert.Equal(new[] { "192.168.0.11", "W1", "'00000009" },
                    new[] { "IP Address", "Comm Link Group", "PSEL" }.Select(t => Cell(links, "IED1", t)));
                // IED2 lacks what IED1 had, so it takes the defaults.
                Assert.Equal(new[] { "127.0.0.1", "W1", "'00000001" },
                    new[] { "IP Address", "Comm Link Group", "PSEL" }.Select(t => Cell(links, "IED2", t)));
                // The status rows are still written after the inserted empty elements.
                Assert.Contains(points.node_StatusList, r => r.StartsWith("IED1LD0 XCBR1.Pos.stVal;"));

                XNamespace ns = "http://www.iec.ch/61850/2003/SCL";
                // The ICD file path comes from the IED rows. Element takes the first SubNetwork,
                // so W1 must come first here, without W0 ahead of it.
                XElement subNetwork = XDocument.Load(Cell(Sheet(TableHeaderDef.IEDTitle, points.node_IEDList), "IED1", "ICD File"))
                    .Root.Element(ns + "Communication").Element(ns + "SubNetwork");
                Assert.Equal("W1", (string)subNetwork.Attribute("name"));
                Assert.Equal("IED1", (string)subNetwork.Element(ns + "ConnectedAP").Attribute("iedName"));
            });
        }

        [Theory]
        [InlineData("ed1.scd", SCLObject.Version.SCL_1_4)]
        [InlineData("ed2.scd", SCLObject.Version.SCL_2_0)]
        public void UnitsAndDeadbandReachTheAnalogRowPastAnSdiOfSeveralDaisAndADaiWithoutVal(string file, SCLObject.Version edition)
        {
            // The edit puts an SDI of two DAIs, then a DAI without Val, ahead of TotW's own
            // content. Both must be passed over for the analog row to keep its unit and its
            // deadband.
            Load(TestSupport.Copy(file), edition, "<DOI name=\"TotW\">",
                "<DOI name=\"TotW\"><SDI name=\"units\"><DAI name=\"SIUnit\"><Val>62</Val></DAI><DAI name=\"multiplier\"><Val>3</Val></DAI></SDI><DAI name=\"q\"/>");
            Export(points =>
            {
                List<string[]> analog = Sheet(TableHeaderDef.AnalogTitle, points.node_AnalogList);
                Assert.Equal("69", Cell(analog, "IED1LD0 MMXU1.TotW.mag", "Unit"));
                Assert.Equal("0.5", Cell(analog, "IED1LD0 MMXU1.TotW.mag", "Deadband"));
            });
        }

        [Fact]
        public void ProfileRowsOfACustomEnumStatusAndASecurityCountKeepTheirColumns()
        {
            // Two data objects follow Mod in its LN type: Cst, whose enum stVal is typed Mod, and
            // Sec, a security count. Their two DOTypes are inserted just before Vector_T.
            Load(TestSupport.Copy("ed1.scd"), SCLObject.Version.SCL_1_4,
                "<DO name=\"Mod\" type=\"INC_Mod\"/>", "<DO name=\"Mod\" type=\"INC_Mod\"/><DO name=\"Cst\" type=\"XYZ_T\"/><DO name=\"Sec\" type=\"SEC_T\"/>",
                "<DAType id=\"Vector_T\">", "<DOType id=\"XYZ_T\" cdc=\"XYZ\"><DA name=\"stVal\" fc=\"ST\" bType=\"Enum\" type=\"Mod\"/><DA name=\"q\" fc=\"ST\" bType=\"Quality\"/><DA name=\"t\" fc=\"ST\" bType=\"Timestamp\"/></DOType>"
                + "<DOType id=\"SEC_T\" cdc=\"SEC\"><DA name=\"cnt\" fc=\"ST\" bType=\"INT32U\"/><DA name=\"t\" fc=\"ST\" bType=\"Timestamp\"/></DOType><DAType id=\"Vector_T\">");
            Export(points =>
            {
                List<string[]> status = Sheet(TableHeaderDef.StatusProfileTitle, points.node_StatusProfileList);
                Assert.Equal("LLN0$ST$Cst$stVal", Cell(status, "IED1LD0 LLN0.Cst.stVal.", "Address"));
                // Cst takes the Mod enum's status profile because its stVal has type Mod.
                Assert.Equal("$Mod_Status", Cell(status, "IED1LD0 LLN0.Cst.stVal.", "Status Profile"));

                List<string[]> analog = Sheet(TableHeaderDef.AnalogProfileTitle, points.node_AnalogProfileList);
                // The count row is found by prefix, and only its type and address are checked.
                string[] cnt = analog.Skip(1).Single(r => r[0].StartsWith("IED1LD0 LLN0.Sec"));
                Assert.Equal("0", cnt[Array.IndexOf(analog[0], "Data Item Type")]);
                Assert.Contains("$Sec$cnt", cnt[Array.IndexOf(analog[0], "Address")]);
            });
        }

        [Fact]
        public void AnUpperCaseScdGivesAnXlsWorkbookThatHoldsAmpersandsAndLessThanSigns()
        {
            string copy = TestSupport.Copy("ed1.scd");
            // A random name with an upper-case .SCD extension keeps separate runs from colliding.
            string path = Path.Combine(Path.GetDirectoryName(copy), "Up" + Guid.NewGuid().ToString("N") + ".SCD");
            File.Move(copy, path);
            // The manufacturer is escaped in the SCL text, so the workbook must write it escaped
            // again for the parsed cell to read back as the plain characters.
            DummyGeneration gen = Load(path, SCLObject.Version.SCL_1_4, "manufacturer=\"ACME\" configVersion=\"1.0\"", "manufacturer=\"A&amp;B &lt;1&gt;\" configVersion=\"1.0\"");
            Export(points =>
            {
                Assert.True(gen.IECParserExcelXML(points.dataPoints));
                // The workbook takes the lower-cased file name with an .xls extension.
                Assert.Equal(Path.GetFileNameWithoutExtension(path).ToLower() + ".xls", Path.GetFileName(SCLObject.Instance.excelPathName()));
                Assert.Equal("A&B <1>", Cell(ReadWorkbook(SCLObject.Instance.excelPathName())["IED"], "IED1", "Manufacturer"));
            });
        }

        [Fact]
        public void WriteSclWithNothingLoadedFailsAndAddsNothing()
        {
            foreach (SCLObject.Version edition in new[] { SCLObject.Version.SCL_1_4, SCLObject.Version.SCL_2_0 })
            {
                // The edition is set as an int before clear. With nothing loaded, writeSCL returns
                // false and every list in dataPoints stays empty.
                SCLObject.Instance.version = (int)edition;
                SCLObject.Instance.clear();
                DataPointList points = new DataPointList();
                Assert.False(SCLObject.Instance.writeSCL(points));
                Assert.All(points.dataPoints.Values, Assert.Empty);
            }
        }

        [Fact]
        public void UnregisteredContextNameIsRefusedAndLogged()
        {
            // The log sits next to the Logger assembly, and each check reads its last line. The
            // random context name keeps that line from matching an earlier run.
            string log = Path.Combine(Path.GetDirectoryName(typeof(Logger.Logger).Assembly.Location), "SCLToPWSConvert.log");
            string name = "NoSuchContext" + Guid.NewGuid().ToString("N");
            string data = null;
            List<string> status = new List<string>();
            List<string> analog = new List<string>();

            // An unknown name makes ExecuteEvent return false and ExecuteRequest return null. Each
            // call logs one line, and the status and analog lists stay empty.
            Assert.False(SCLDispatcher.Instance.ExecuteEvent(name, null, null, ref data, ref status, ref analog, null, null));
            Assert.EndsWith("ExecuteEvent: Undefined Context Name: " + name, File.ReadAllLines(log).Last());
            Assert.Null(SCLDispatcher.Instance.ExecuteRequest(name, null));
            Assert.EndsWith("ExecuteRequest: Undefined Context Name: " + name, File.ReadAllLines(log).Last());
            Assert.Empty(status);
            Assert.Empty(analog);
        }
    }
}
