/*
 * Hosts a dockable pane that shows the loaded SCL model as a tri-state tree beside a property
 * grid, tracks unsaved edits, and exports data points to a SpreadsheetML workbook. ReloadTreeView
 * fills the tree from SCLObject.Instance and sets every top-level node to Checked. Selecting a
 * node puts its Tag in the grid, and edits to a Value property are passed back to SCLObject
 * together with the last selected data attribute node. Modified state is not kept in a field: it
 * is an asterisk at the end of the pane caption, added and removed by SetModifiedFlag and read by
 * IsModified. GenerationExcel has SCLObject fill a DataPointList, nulls communication entries
 * whose key matches no IED entry, and writes one worksheet per dictionary key through
 * IECParserExcelXML and ConvertHTMLToExcelXML.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;
using SIL.FieldWorks.Common.Controls;
using WeifenLuo.WinFormsUI.Docking;

namespace SCLToPWSConvert
{
	/// <summary>
	/// Docked pane with HideOnClose set in InitializeComponent, so closing it hides the pane
	/// instead of disposing it, and its tree and grid stay as they are until reloaded or cleared.
	/// </summary>
	public class DummyGeneration : WeifenLuo.WinFormsUI.Docking.DockContent
    {
        /// <summary>
        /// Last selected tree node whose Tag is a tDA or tBDA of the active SCL version;
        /// PropertyGridAttributes_PropertyValueChanged passes it to SCLObject so an edited Value
        /// reaches the right node. Selecting any other kind of node leaves it unchanged, and
        /// nothing in this class resets it to null.
        /// </summary>
        private TreeNode nodeSelected;
        public int SplitX;
        public Object ObjectReturnedinAfterSelect;

        #region windows
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private TriStateTreeView TViewGeneration;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.PropertyGrid PropertyGridAttributes;
        /// <summary>
        /// Keys of the data point dictionary. Each member's position must match the entry at the
        /// same index of TypeName, because IECParserExcelXML turns a key into a sheet name by
        /// indexing that array, while WriteHeader chooses column titles by comparing the key
        /// against these members.
        /// </summary>
        public enum TypeList
        {
            COMMLINKGROUP,
            COMMLINK,
            STATION,
            RTU,
            DEVIECE_PROFILE,
            STATUS_PROFILE,
            ANALOG_PROFILE,
            STATUS,
            ANALOG,
            DATASET,
            REPORTCONTROL,
            IED,
            ENUMS,
            TOTAL
        };
        #endregion

        Dictionary<int, List<string>> LDeviceDict = new Dictionary<int, List<string>>();

        // Type ISL의 종류에 대한 string 값
        string[] TypeName = { "COMMLINKGROUP", "COMMLINK", "STATION", "RTU", "DEVIECE_PROFILE", "STATUS_PROFILE", "ANALOG_PROFILE", "STATUS", "ANALOG", "DATASET", "REPORTCONTROL", "IED", "ENUMS", "TOTAL" };

		public DummyGeneration()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
        }

        /// <summary>
        /// Hands out the tree control itself, so callers can read or change its nodes and check
        /// states directly.
        /// </summary>
        public SIL.FieldWorks.Common.Controls.TriStateTreeView ViewGeneration()
        {
            return TViewGeneration;
        }

        /// <summary>
        /// Resets the pane to empty. The modified flag is cleared before the caption is reset:
        /// SetModifiedFlag still sees the asterisk, so a pane with unsaved edits calls
        /// SCLObject.UpdateRevision here. Reversing the two steps would remove the asterisk first
        /// and skip that call.
        /// </summary>
        public void Clear()
        {
            SetModifiedFlag(this.PropertyGridAttributes, false);
            setDefaultCaptionText();
            TViewGeneration.Nodes.Clear();
            this.PropertyGridAttributes.SelectedObject = null;
        }
 
        /// <summary>
        /// Rebuilds the tree from SCLObject.Instance: a header root, a communication root, then one
        /// root per IED in the order returned. Clearing the modified flag first strips a pending
        /// asterisk and calls UpdateRevision.
        /// </summary>
        public void ReloadTreeView()
        {
            SetModifiedFlag(this.PropertyGridAttributes, false);
            TViewGeneration.Nodes.Clear();
            // Adding and checking all roots happens between BeginUpdate and EndUpdate, so the
            // control redraws once at EndUpdate instead of after each change.
            TViewGeneration.BeginUpdate();

            TreeNode header = SCLObject.Instance.headerTreeView();
            TreeNode communicationTreeView = SCLObject.Instance.communicationTreeView();
            IList<TreeNode> iedTreeView = SCLObject.Instance.iedTreeView();

            TViewGeneration.Nodes.Add(header);
            TViewGeneration.Nodes.Add(communicationTreeView);
            foreach (TreeNode i_treeNode in iedTreeView)
            {
                TViewGeneration.Nodes.Add(i_treeNode);
            }

            // Window 시작 시 모든 treeview node 체크           
            for (int i = 0; i < TViewGeneration.Nodes.Count; i++)
            {
                TreeNode node = TViewGeneration.Nodes[i];

                // Recursion : TreeNode 의 checkbox 설정
                TViewGeneration.SetChecked(node, TriStateTreeView.CheckState.Checked);
            }
            
            TViewGeneration.EndUpdate();
        }

        // Generation Excel
        public void GenerationExcel()
        {
            // The wait cursor covers only writeSCL, which fills pointslist; both exit paths of
            // that step restore the default cursor before anything else runs.
            this.Cursor = Cursors.WaitCursor;
            DataPointList pointslist = new DataPointList();

            // On failure nothing is written and no folder is opened; the user gets one warning and
            // the method returns.
            if (SCLObject.Instance.writeSCL(pointslist) == false)
            {
                MessageBoxEx.Show(Properties.Resources.Generation_GenerationFailed,
                    Properties.Resources.Generation_Message_Caption,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning,
                    MessageBoxDefaultButton.Button2, MessageBoxEx.Position.CenterParent);

                this.Cursor = Cursors.Default;
                return;
            }

            this.Cursor = Cursors.Default;

            // Sets to null each node_CommList entry whose key matches no IED entry before the
            // export runs.
            setEffectiveIED(pointslist);
            
            // IECParserExcelXML shows its own warning when writing fails, so this path returns
            // without a second message and without opening the output folder.
            if (IECParserExcelXML(pointslist.dataPoints) == false) return;

            MessageBoxEx.Show(Properties.Resources.Generation_CompleteGeneration,
                Properties.Resources.Generation_Message_Caption,
                MessageBoxButtons.OK, MessageBoxIcon.Information,
                MessageBoxDefaultButton.Button2, MessageBoxEx.Position.CenterParent);

            // Opens the output folder in Windows Explorer once the workbook is on disk.
            System.Diagnostics.Process.Start("explorer.exe", SCLObject.Instance.getOutputFolderPath());
        }

        /// <summary>
        /// Compares the first ';'-separated field of each node_CommList entry with the first field
        /// of every node_IEDList entry. A match ends the inner loop and keeps the entry; reaching
        /// the last IED entry without a match sets the communication entry to null in place.
        /// Example: comm "S1;x" against IED entries "S2;a" and "S1;b" matches at the second and is
        /// kept, while against "S2;a" alone it becomes null. With an empty node_IEDList the inner
        /// loop never runs and every entry is kept.
        /// </summary>
        private void setEffectiveIED(DataPointList datapoint)
        {
            for (int j = 0; j < datapoint.node_CommList.Count; j++)
            {
                string[] commFields = datapoint.node_CommList[j].Split(';');
                for (int jj = 0; jj < datapoint.node_IEDList.Count; jj++)
                {
                    string[] iedFields = datapoint.node_IEDList[jj].Split(';');
                    if (iedFields[0] == commFields[0])
                    {
                        break;
                    }
                    else if (jj == datapoint.node_IEDList.Count - 1)
                    {
                        datapoint.node_CommList[j] = null;
                    }
                }
            }
        }

        /// <summary>
        /// Builds the whole workbook in memory with HTML-style row and cell tags, rewrites those
        /// tags in one pass through ConvertHTMLToExcelXML, and writes the result to the path from
        /// SCLObject. Returns false only when writing the file throws; building the text runs
        /// outside the try, so an exception there, such as from a key outside TypeName, goes to the
        /// caller instead. Sheets appear in the dictionary's enumeration order.
        /// </summary>
        public bool IECParserExcelXML(Dictionary<int, List<string>> dataPoints)
        {
            StringBuilder strExcelXml = new System.Text.StringBuilder();
            // Order is fixed: declaration and open Workbook tag, then the Styles resource, then
            // worksheet options, then the sheets, then the closing Workbook tag appended after the
            // loop.
            strExcelXml.Append(this.ExcelHeader());
            strExcelXml.Append(Properties.Resources.Styles);
            strExcelXml.Append(this.ExcelWorkSheetOptions());

            foreach (KeyValuePair<int, List<string>> kvp in dataPoints)
            {
                // The key must lie from 0 to 13 because it indexes TypeName; for example key 7
                // names the sheet STATUS.
                string name = TypeName[kvp.Key];

                strExcelXml.Append("<Worksheet ss:Name=\"" + name + "\">");
                strExcelXml.Append("<Table>");

                List<string> lsValues = kvp.Value;
                // The title row goes in before any data row of this sheet.
                WriteHeader(strExcelXml, kvp);

                foreach (string info in lsValues)
                {
                    // Null entries are skipped, so rows set to null earlier produce no row at all
                    // instead of an empty one.
                    if (info == null) continue;

                    strExcelXml.Append("<tr>");
                    // Each ';' field becomes one cell, so "A;B;C" gives three cells in one row.
                    // The text is escaped, so '&' and '<' from the file stay cell text.
                    foreach (string element in info.Split(';'))
                    {
                        strExcelXml.Append("<td>");
                        strExcelXml.Append(System.Security.SecurityElement.Escape(element));
                        strExcelXml.Append("</td>");
                    }

                    strExcelXml.Append("</tr>");
                }

                strExcelXml.Append("</Table>");
                strExcelXml.Append("</Worksheet>");
            }

            strExcelXml.Append("</Workbook>\n");

            try
            {
                string filepathname = SCLObject.Instance.excelPathName();
                // The old file is deleted first, so the StreamWriter opened in append mode starts
                // an empty file instead of adding to a previous export; File.Delete does not throw
                // when the file is absent.
                File.Delete(filepathname);
                // Encoding.Unicode writes UTF-16 with a byte order mark; the XML declaration names
                // no encoding, so readers detect it from that mark.
                System.IO.StreamWriter sr = new StreamWriter(filepathname, true, System.Text.Encoding.Unicode);
                
                sr.Write(ConvertHTMLToExcelXML(strExcelXml.ToString()));
                sr.Close();
            }
            catch(Exception e)
            {
                MessageBoxEx.Show(e.Message, Properties.Resources.Generation_Message_Caption,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning,
                    MessageBoxDefaultButton.Button2, MessageBoxEx.Position.CenterParent);

                return false;
            }

            return true;
        }

        /// <summary>
        /// Appends the title row for the sheet's key, with column titles taken from TableHeaderDef.
        /// Of the TypeList members only TOTAL has no branch, so a sheet under that key starts
        /// directly with data.
        /// </summary>
        private static void WriteHeader(StringBuilder strExcelXml, KeyValuePair<int, List<string>> kvp)
        {
            if (kvp.Key == (int)TypeList.DATASET)
            {
                WriteHeaderXML(strExcelXml, TableHeaderDef.DataSetTitle);
            }
            else if (kvp.Key == (int)TypeList.REPORTCONTROL)
            {
                WriteHeaderXML(strExcelXml, TableHeaderDef.ReportContrlTitle);
            }
            else if (kvp.Key == (int)TypeList.COMMLINK)
            {
                WriteHeaderXML(strExcelXml, TableHeaderDef.CommLinkTitle);
            }
            else if (kvp.Key == (int)TypeList.COMMLINKGROUP)
            {
                WriteHeaderXML(strExcelXml, TableHeaderDef.CommLinkGroupTitle);
            }
            else if (kvp.Key == (int)TypeList.STATION)
            {
                WriteHeaderXML(strExcelXml, TableHeaderDef.StationTitle);
            }
            else if (kvp.Key == (int)TypeList.RTU)
            {
                WriteHeaderXML(strExcelXml, TableHeaderDef.RTUTitle);
            }
            else if (kvp.Key == (int)TypeList.STATUS)
            {
                WriteHeaderXML(strExcelXml, TableHeaderDef.StatusTitle);
            }
            else if (kvp.Key == (int)TypeList.ANALOG)
            {
                WriteHeaderXML(strExcelXml, TableHeaderDef.AnalogTitle);
            }
            else if (kvp.Key == (int)TypeList.IED)
            {
                WriteHeaderXML(strExcelXml, TableHeaderDef.IEDTitle);
            }
            else if (kvp.Key == (int)TypeList.DEVIECE_PROFILE)
            {
                WriteHeaderXML(strExcelXml, TableHeaderDef.DeviceProfileTitle);
            }
            else if (kvp.Key == (int)TypeList.ANALOG_PROFILE)
            {
                WriteHeaderXML(strExcelXml, TableHeaderDef.AnalogProfileTitle);
            }
            else if (kvp.Key == (int)TypeList.STATUS_PROFILE)
            {
                WriteHeaderXML(strExcelXml, TableHeaderDef.StatusProfileTitle);
            }
            else if (kvp.Key == (int)TypeList.ENUMS)
            {
                WriteHeaderXML(strExcelXml, TableHeaderDef.EnumsTitle);
            }
        }

        /// <summary>
        /// Writes one &lt;tr&gt; row with a &lt;td&gt; cell per title, appended as given;
        /// ConvertHTMLToExcelXML later rewrites these tags into Row and Cell elements.
        /// </summary>
        private static void WriteHeaderXML(StringBuilder strExcelXml, string[] strTitles)
        {
            strExcelXml.Append("<tr>");
            foreach (string info in strTitles)
            {
                strExcelXml.Append("<td>");
                strExcelXml.Append(info);
                strExcelXml.Append("</td>");
            }

            strExcelXml.Append("</tr>");
        }




      
        #region TreeView 이벤트 처리
        /// <summary>
        /// Shows the selected node's Tag in the property grid, choosing the SCL 1.4 or 2.0 classes
        /// by SCLObject.Instance.version; any other version changes neither the grid nor
        /// nodeSelected. For a tDA or tBDA whose bType is "Struct", the userValue property is
        /// hidden and the object is shown through a DynamicPropertyManager wrapper; every other
        /// Tag, null included, goes to the grid unchanged through UpdatePropertyGrid.
        /// </summary>
        private void TViewGeneration_AfterSelect(object sender, TreeViewEventArgs e)
		{
            if (PropertyGridAttributes == null) return;

            if (SCLObject.Instance.version == (int)SCLObject.Version.SCL_1_4)
            {
                if (e.Node.Tag is IEC61850_SCL_1_4.tDA)
                {
                    IEC61850_SCL_1_4.tDA objectDA =
                        (IEC61850_SCL_1_4.tDA)(e.Node.Tag);

                    if (objectDA.bType == "Struct")
                    {
                        // Finds userValue among the object's properties and, when it carries a
                        // DynamicBrowsableAttribute, sets Browsable to false so the wrapped object
                        // is listed without it.
                        foreach (PropertyDescriptor prop
                            in TypeDescriptor.GetProperties(objectDA))
                        {
                            if (prop.Name.Equals("userValue"))
                            {
                                RALSAVIO.Windows.Forms.DynamicBrowsableAttribute attr
                                    = (RALSAVIO.Windows.Forms.DynamicBrowsableAttribute)
                                    prop.Attributes[typeof(RALSAVIO.Windows.Forms.DynamicBrowsableAttribute)];
                                if (attr != null) attr.Browsable = false;
                            }
                        }
                        // For DynamicPropertyManager: http://www.codeproject.com/KB/miscctrl/DemoPropertyGrid.aspx?display=Print
                        RALSAVIO.Windows.Forms.DynamicPropertyManager objectDPM =
                            new RALSAVIO.Windows.Forms.DynamicPropertyManager(objectDA);
                        this.PropertyGridAttributes.SelectedObject = objectDPM;
                    }
                    else
                    {
                        this.PropertyGridAttributes.SelectedObject = UpdatePropertyGrid(e.Node.Tag);
                    }
                }
                else if (e.Node.Tag is IEC61850_SCL_1_4.tBDA)
                {
                    IEC61850_SCL_1_4.tBDA objectBDA =
                        (IEC61850_SCL_1_4.tBDA)(e.Node.Tag);

                    if (objectBDA.bType == "Struct")
                    {
                        foreach (PropertyDescriptor prop
                            in TypeDescriptor.GetProperties(objectBDA))
                        {
                            if (prop.Name.Equals("userValue"))
                            {
                                RALSAVIO.Windows.Forms.DynamicBrowsableAttribute attr
                                    = (RALSAVIO.Windows.Forms.DynamicBrowsableAttribute)
                                    prop.Attributes[typeof(RALSAVIO.Windows.Forms.DynamicBrowsableAttribute)];
                                if (attr != null) attr.Browsable = false;
                            }
                        }
                        // For DynamicPropertyManager: http://www.codeproject.com/KB/miscctrl/DemoPropertyGrid.aspx?display=Print
                        RALSAVIO.Windows.Forms.DynamicPropertyManager objectDPM =
                            new RALSAVIO.Windows.Forms.DynamicPropertyManager(objectBDA);
                        this.PropertyGridAttributes.SelectedObject = objectDPM;
                    }
                    else
                    {
                        this.PropertyGridAttributes.SelectedObject = UpdatePropertyGrid(e.Node.Tag);
                    }
                }
                else
                {
                    this.PropertyGridAttributes.SelectedObject = UpdatePropertyGrid(e.Node.Tag);
                }

                if (e.Node.Tag is IEC61850_SCL_1_4.tDA ||
                    e.Node.Tag is IEC61850_SCL_1_4.tBDA)
                {
                    nodeSelected = e.Node;
                }
            }
            else if (SCLObject.Instance.version == (int)SCLObject.Version.SCL_2_0)
            {
                // Same handling as the SCL 1.4 branch, using the IEC61850_SCL_2_0 classes.
                if (e.Node.Tag is IEC61850_SCL_2_0.tDA)
                {
                    IEC61850_SCL_2_0.tDA objectDA =
                        (IEC61850_SCL_2_0.tDA)(e.Node.Tag);

                    if (objectDA.bType == "Struct")
                    {
                        foreach (PropertyDescriptor prop
                            in TypeDescriptor.GetProperties(objectDA))
                        {
                            if (prop.Name.Equals("userValue"))
                            {
                                RALSAVIO.Windows.Forms.DynamicBrowsableAttribute attr
                                    = (RALSAVIO.Windows.Forms.DynamicBrowsableAttribute)
                                    prop.Attributes[typeof(RALSAVIO.Windows.Forms.DynamicBrowsableAttribute)];
                                if (attr != null) attr.Browsable = false;
                            }
                        }
                        // For DynamicPropertyManager: http://www.codeproject.com/KB/miscctrl/DemoPropertyGrid.aspx?display=Print
                        RALSAVIO.Windows.Forms.DynamicPropertyManager objectDPM =
                            new RALSAVIO.Windows.Forms.DynamicPropertyManager(objectDA);
                        this.PropertyGridAttributes.SelectedObject = objectDPM;
                    }
                    else
                    {
                        this.PropertyGridAttributes.SelectedObject = UpdatePropertyGrid(e.Node.Tag);
                    }
                }
                else if (e.Node.Tag is IEC61850_SCL_2_0.tBDA)
                {
                    IEC61850_SCL_2_0.tBDA objectBDA =
                        (IEC61850_SCL_2_0.tBDA)(e.Node.Tag);

                    if (objectBDA.bType == "Struct")
                    {
                        foreach (PropertyDescriptor prop
                            in TypeDescriptor.GetProperties(objectBDA))
                        {
                            if (prop.Name.Equals("userValue"))
                            {
                                RALSAVIO.Windows.Forms.DynamicBrowsableAttribute attr
                                    = (RALSAVIO.Windows.Forms.DynamicBrowsableAttribute)
                                    prop.Attributes[typeof(RALSAVIO.Windows.Forms.DynamicBrowsableAttribute)];
                                if (attr != null) attr.Browsable = false;
                            }
                        }
                        // For DynamicPropertyManager: http://www.codeproject.com/KB/miscctrl/DemoPropertyGrid.aspx?display=Print
                        RALSAVIO.Windows.Forms.DynamicPropertyManager objectDPM =
                            new RALSAVIO.Windows.Forms.DynamicPropertyManager(objectBDA);
                        this.PropertyGridAttributes.SelectedObject = objectDPM;
                    }
                    else
                    {
                        this.PropertyGridAttributes.SelectedObject = UpdatePropertyGrid(e.Node.Tag);
                    }
                }
                else
                {
                    this.PropertyGridAttributes.SelectedObject = UpdatePropertyGrid(e.Node.Tag);
                }

                if (e.Node.Tag is IEC61850_SCL_2_0.tDA ||
                    e.Node.Tag is IEC61850_SCL_2_0.tBDA)
                {
                    nodeSelected = e.Node;
                }
            }
        }

        /// <summary>
        /// Returns the given object unchanged, null included, so the grid edits the node's Tag
        /// object itself.
        /// </summary>
        public object UpdatePropertyGrid(object NodetreeViewFile)
        {
            if (NodetreeViewFile == null)
                return null;

            return NodetreeViewFile;
        }

        private void TViewGeneration_MouseUp(object sender, MouseEventArgs e)
        {
        }
        #endregion 

        /// <summary>
        /// Returns the opening of the workbook: the XML declaration, the mso-application
        /// instruction that marks the file as an Excel sheet, the open Workbook tag with the
        /// spreadsheet namespaces, document properties, and workbook protection flags set to False.
        /// The Workbook element is left open; IECParserExcelXML closes it.
        /// </summary>
        private string ExcelHeader()
        {
            StringBuilder export = new StringBuilder();

            export.Append("<?xml version=\"1.0\"?>\n");
            export.Append("<?mso-application progid=\"Excel.Sheet\"?>\n");
            export.Append("<Workbook xmlns=\"urn:schemas-microsoft-com:office:spreadsheet\" ");
            export.Append("xmlns:o=\"urn:schemas-microsoft-com:office:office\" ");
            export.Append("xmlns:x=\"urn:schemas-microsoft-com:office:excel\" ");
            export.Append("xmlns:ss=\"urn:schemas-microsoft-com:office:spreadsheet\" ");
            export.Append("xmlns:html=\"http://www.w3.org/TR/REC-html40\">\n");


            export.Append("<DocumentProperties xmlns=\"urn:schemas-microsoft-com:office:office\">");
            export.Append("<Author>examplevendor</Author>");
            export.Append("</DocumentProperties>");

            export.Append("<ExcelWorkbook xmlns=\"urn:schemas-microsoft-com:office:excel\">\n");
            export.Append("<ProtectStructure>False</ProtectStructure>\n");
            export.Append("<ProtectWindows>False</ProtectWindows>\n");
            export.Append("</ExcelWorkbook>\n");

            return export.ToString();
        }

        private string ExcelStyles(string filename)
        {
            StreamReader sreader;
            string currentline;
            string retstr = string.Empty;

            sreader = File.OpenText(filename);
            currentline = sreader.ReadLine();
            retstr = currentline;

            while (currentline != null)
            {
                currentline = sreader.ReadLine();
                retstr = retstr + currentline + "\n";
            }

            sreader.Close();

            return retstr;
        }

        /// <summary>
        /// Worksheet options with the Selected flag; IECParserExcelXML inserts this text once,
        /// ahead of all Worksheet elements.
        /// </summary>
        private string ExcelWorkSheetOptions()
        {
            StringBuilder export = new StringBuilder();
            export.Append("\n" +
            "<WorksheetOptions xmlns=\"urn:schemas-microsoft-com:office:excel\">\n" +
            "<Selected/>\n" +
            " </WorksheetOptions>\n");

            return export.ToString();
        }

        /// <summary>
        /// Turns the HTML-style tags into SpreadsheetML by plain text replacement: &lt;tr&gt;
        /// becomes an auto-fit Row and &lt;td&gt; a Cell holding String data. Example:
        /// &lt;tr&gt;&lt;td&gt;A&lt;/td&gt;&lt;td&gt;B&lt;/td&gt;&lt;/tr&gt; becomes one Row with
        /// two String cells, A and B. Data cell text was escaped by IECParserExcelXML, so a literal
        /// "&lt;td&gt;" inside data arrives as &amp;lt;td&amp;gt; and is not replaced. Every cell
        /// is typed String, so numbers are stored as text.
        /// </summary>
        public static string ConvertHTMLToExcelXML(string strHtml)
        {
            strHtml = strHtml.Replace("<tr>", "<Row ss:AutoFitHeight=\"1\" >\n");
            strHtml = strHtml.Replace("</tr>", "</Row>\n");
            strHtml = strHtml.Replace("<td>", "<Cell><Data ss:Type=\"String\">");
            strHtml = strHtml.Replace("</td>", "</Data></Cell>\n");

            return strHtml;
        }
        
        /// <summary>
        /// Any edit marks the pane modified; only an edit to a property labelled "Value", with a
        /// data attribute node remembered, is forwarded to SCLObject together with that node. Edits
        /// to other properties are not forwarded.
        /// </summary>
        private void PropertyGridAttributes_PropertyValueChanged(object s,
            PropertyValueChangedEventArgs e)
        {
            if (nodeSelected != null && e.ChangedItem.Label == "Value")
            {
                SCLObject.Instance.PropertyValueChanged(e, nodeSelected);
            }

            SetModifiedFlag(this.PropertyGridAttributes, true);
        }



        /// <summary>
        /// Modified state lives in the caption of the grid's fourth ancestor:
        /// PropertyGridAttributes sits in panel1, panel1 in splitContainer1.Panel2, that panel in
        /// splitContainer1, and splitContainer1 in this pane, so ppform is this pane. Moving the
        /// grid elsewhere in the designer layout breaks this chain. Does nothing when the state
        /// already equals flag.
        /// </summary>
        private void SetModifiedFlag(PropertyGrid attr, bool flag)
        {
            if (attr == null) return;

            if (IsModified(attr) != flag)
            {
                Control ppform = attr.Parent.Parent.Parent.Parent;
                // Clearing drops the trailing asterisk and has SCLObject update its revision, so a
                // save, reload or clear of a modified pane calls UpdateRevision.
                if (IsModified(attr))
                {
                    ppform.Text = ppform.Text.Substring(0, ppform.Text.Length - 1);
                    SCLObject.Instance.UpdateRevision();
                }
                else
                {
                    // Setting appends the asterisk; the equality check above keeps it from being
                    // added twice.
                    ppform.Text += "*";
                }
            }
        }

        /// <summary>
        /// Reads the same caption as SetModifiedFlag; a caption set through setCaptionText that
        /// happens to end in "*" also counts as modified.
        /// </summary>
        private bool IsModified(PropertyGrid attr)
        {
            return attr.Parent.Parent.Parent.Parent.Text.EndsWith("*");
        }
        
        /// <summary>
        /// Public check that needs no grid reference; false when the grid does not exist.
        /// </summary>
        public bool IsModified()
        {
            if (PropertyGridAttributes == null) return false;

            return IsModified(PropertyGridAttributes);
        }

        /// <summary>
        /// Saves only when there are unsaved edits. The flag is cleared, and so UpdateRevision
        /// runs, before SCLObject.DoSave is called; returns false without saving when nothing
        /// changed.
        /// </summary>
        public bool DoSaveTreeView()
        {
            if (PropertyGridAttributes == null) return false;
            if (!IsModified(PropertyGridAttributes)) return false;

            SetModifiedFlag(PropertyGridAttributes, false);
            //save implement
            SCLObject.Instance.DoSave();

            return true;
        }  

        /// <summary>
        /// Saves even without edits, as long as the tree has nodes. Refresh makes the grid re-read
        /// the shown object's values first; UpdateRevision runs only if the caption showed an
        /// asterisk.
        /// </summary>
        public bool DoRefreshSaveTreeView()
        {
            if (PropertyGridAttributes == null) return false;
            PropertyGridAttributes.Refresh();     

            if (TViewGeneration.Nodes.Count == 0) return false;

            SetModifiedFlag(PropertyGridAttributes, false);
            //save implement
            SCLObject.Instance.DoSave();

            return true;
        }

        /// <summary>
        /// Saves to strFileName when the tree has content, clearing the modified flag first; unlike
        /// the other save methods it reports no result.
        /// </summary>
        public void DoSaveAsTreeView(string strFileName)
        {
            if (PropertyGridAttributes == null) return;
            if (TViewGeneration.Nodes.Count == 0) return;

            SetModifiedFlag(PropertyGridAttributes, false);
            SCLObject.Instance.DoSaveAs(strFileName);
        }        


        private void splitContainer1_SplitterMoved(object sender, SplitterEventArgs e)
        {
        }

        /// <summary>
        /// Replacing the caption also removes any trailing asterisk, so IsModified then reports
        /// false unless text itself ends in "*".
        /// </summary>
        public void setCaptionText(string text)
        {
            this.Text = text;
        }

        public void setDefaultCaptionText()
        {
            this.Text = Properties.Resources.Generation_caption;
        }

        /// <summary>
        /// Replaces the caption with the resource text only while it still equals one of the two
        /// built-in default captions; a caption set through setCaptionText, or one carrying the
        /// modified asterisk, is left alone.
        /// </summary>
        public void setLangsTexts()
        {
            if (this.Text == "SCL Generation" ||    // Default String
               this.Text == "SCL 생성")
            {
                this.Text = Properties.Resources.Generation_caption;
            }
        }

        /// <summary>
        /// Makes resource lookups on this thread that depend on the current UI culture use the
        /// culture set in Properties.Resources.Culture.
        /// </summary>
        public void setCurrentUICulture()
        {
            System.Threading.Thread.CurrentThread.CurrentUICulture = Properties.Resources.Culture;
        }

        // splitter 길이 가져 오기.
        public int getDisSplit()
        {
            return this.splitContainer1.SplitterDistance;
        }

        // splitter 길이 정해주기.
        public void setDisSplit(int dis)
        {
            // A distance outside the range allowed by the container's width and panel minimum
            // sizes throws ArgumentOutOfRangeException.
            this.splitContainer1.SplitterDistance = dis;
        }

        /// <summary>
        /// Lets the main form refresh its View menu state whenever this pane is docked, floated or
        /// hidden; skipped while that form reference is null.
        /// </summary>
        private void DummyGeneration_DockStateChanged(object sender, EventArgs e)
        {
            if (SCLToPWSInterface.Instance.form == null) return;
            SCLToPWSInterface.Instance.form.viewMenuStatusUpdate();
        }

        #region Component Designer generated code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DummyGeneration));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.TViewGeneration = new SIL.FieldWorks.Common.Controls.TriStateTreeView();
            this.panel1 = new System.Windows.Forms.Panel();
            this.PropertyGridAttributes = new System.Windows.Forms.PropertyGrid();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.TViewGeneration);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.panel1);
            this.splitContainer1.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.splitContainer1_SplitterMoved);
            // 
            // TViewGeneration
            // 
            resources.ApplyResources(this.TViewGeneration, "TViewGeneration");
            this.TViewGeneration.Name = "TViewGeneration";
            this.TViewGeneration.MouseUp += new System.Windows.Forms.MouseEventHandler(this.TViewGeneration_MouseUp);
            this.TViewGeneration.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.TViewGeneration_AfterSelect);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.PropertyGridAttributes);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // PropertyGridAttributes
            // 
            resources.ApplyResources(this.PropertyGridAttributes, "PropertyGridAttributes");
            this.PropertyGridAttributes.Name = "PropertyGridAttributes";
            this.PropertyGridAttributes.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.PropertyGridAttributes_PropertyValueChanged);
            // 
            // DummyGeneration
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.splitContainer1);
            this.HideOnClose = true;
            this.Name = "DummyGeneration";
            this.DockStateChanged += new System.EventHandler(this.DummyGeneration_DockStateChanged);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
	}
}
