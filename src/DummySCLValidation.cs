/*
 * Shows validation messages in a docked list with number, description, line and position columns.
 * Double-clicking a message moves the caret to its line in the paired DummyXML editor. Callers
 * clear the list with ClearMessage, add rows with SetOutputMessage and label the toolbar with
 * SetToolbar_ValidationPath. Column widths are read from application settings when the panel is
 * built and written back whenever the user resizes a column.
 */
namespace SCLToPWSConvert
{
    using System;
    using System.ComponentModel;
    using System.Threading;
    using System.Windows.Forms;
    using WeifenLuo.WinFormsUI.Docking;

    public class DummySCLValidation : DockContent
    {
        private ColumnHeader CHeader_Desc;
        private ColumnHeader CHeader_LineNumber;
        private ColumnHeader CHeader_LinePosition;
        private ColumnHeader CHeader_No;
        private IContainer components;
        private ImageList imageList1;
        private DummyXML m_xml;
        private ListView listOutput;
        private ToolStripButton pathBtn;
        private ToolStrip toolStrip1;

        /// <summary>
        /// Double-clicking a row calls goTo on this editor, so it is stored before the controls are
        /// built.
        /// </summary>
        public DummySCLValidation(DummyXML xml)
        {
            this.m_xml = xml;
            this.InitializeComponent();
        }
        
        public void ClearMessage()
        {
            this.listOutput.Items.Clear();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Asks the main form, when one exists, to refresh its view menu after this panel is
        /// docked, floated or hidden.
        /// </summary>
        private void DummySCLValidation_DockStateChanged(object sender, EventArgs e)
        {
            if (SCLToPWSInterface.Instance.form != null)
            {
                SCLToPWSInterface.Instance.form.viewMenuStatusUpdate();
            }
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager manager = new System.ComponentModel.ComponentResourceManager(typeof(DummySCLValidation));
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.pathBtn = new System.Windows.Forms.ToolStripButton();
            this.listOutput = new System.Windows.Forms.ListView();
            this.CHeader_No = new System.Windows.Forms.ColumnHeader();
            this.CHeader_Desc = new System.Windows.Forms.ColumnHeader();
            this.CHeader_LineNumber = new System.Windows.Forms.ColumnHeader();
            this.CHeader_LinePosition = new System.Windows.Forms.ColumnHeader();
            this.toolStrip1.SuspendLayout();
            base.SuspendLayout();
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(manager.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "icon_warning_00.png");
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.pathBtn });
            manager.ApplyResources(this.toolStrip1, "toolStrip1");
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.ShowItemToolTips = false;
            this.pathBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            manager.ApplyResources(this.pathBtn, "pathBtn");
            this.pathBtn.Name = "pathBtn";
            this.listOutput.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this.CHeader_No, this.CHeader_Desc, this.CHeader_LineNumber, this.CHeader_LinePosition });
            manager.ApplyResources(this.listOutput, "listOutput");
            this.listOutput.FullRowSelect = true;
            this.listOutput.GridLines = true;
            this.listOutput.Name = "listOutput";
            this.listOutput.UseCompatibleStateImageBehavior = false;
            this.listOutput.View = System.Windows.Forms.View.Details;
            this.listOutput.ColumnWidthChanged += new ColumnWidthChangedEventHandler(this.listOutput_ColumnWidthChanged);
            this.listOutput.DoubleClick += new EventHandler(this.listOutput_DoubleClick);
            this.listOutput.ItemSelectionChanged += new ListViewItemSelectionChangedEventHandler(this.listOutput_ItemSelectionChanged);
            manager.ApplyResources(this.CHeader_No, "CHeader_No");
            this.CHeader_No.Width = Properties.Settings.Default.Header_No;
            manager.ApplyResources(this.CHeader_Desc, "CHeader_Desc");
            this.CHeader_Desc.Width = Properties.Settings.Default.Header_Desc;
            manager.ApplyResources(this.CHeader_LineNumber, "CHeader_LineNumber");
            this.CHeader_LineNumber.Width = Properties.Settings.Default.Header_LineNumber;
            this.CHeader_LinePosition.Width = Properties.Settings.Default.Header_LinePosition;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            manager.ApplyResources(this, "$this");
            base.Controls.Add(this.listOutput);
            base.Controls.Add(this.toolStrip1);
            base.HideOnClose = true;
            base.Name = "DummySCLValidation";
            base.DockStateChanged += new EventHandler(this.DummySCLValidation_DockStateChanged);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        /// <summary>
        /// Saves the resized column's width under the setting for that index. Indexes 0 to 3 follow
        /// the column order added in InitializeComponent, so reordering the columns there means
        /// changing this mapping too.
        /// </summary>
        private void listOutput_ColumnWidthChanged(object sender, ColumnWidthChangedEventArgs e)
        {
            if (e.ColumnIndex == 0)
            {
                Properties.Settings.Default.Header_No = this.listOutput.Columns[e.ColumnIndex].Width;
            }
            else if (e.ColumnIndex == 1)
            {
                Properties.Settings.Default.Header_Desc = this.listOutput.Columns[e.ColumnIndex].Width;
            }
            else if (e.ColumnIndex == 2)
            {
                Properties.Settings.Default.Header_LineNumber = this.listOutput.Columns[e.ColumnIndex].Width;
            }
            else if (e.ColumnIndex == 3)
            {
                Properties.Settings.Default.Header_LinePosition = this.listOutput.Columns[e.ColumnIndex].Width;
            }
        }

        private void listOutput_DoubleClick(object sender, EventArgs e)
        {
            // Navigation happens only when exactly one row is selected; with none or several
            // selected, the double-click does nothing.
            if (this.listOutput.SelectedItems.Count == 1)
            {
                // Subitems 2 and 3 are the line number and position that SetOutputMessage writes
                // as integers.
                string line = this.listOutput.SelectedItems[0].SubItems[2].Text;
                string position = this.listOutput.SelectedItems[0].SubItems[3].Text;
                this.m_xml.goTo(int.Parse(line), int.Parse(position));
            }
        }

        private void listOutput_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
        }

        public void SetOutputMessage(int no, string desc, int lineNum, int linePos)
        {
            // The subitem order must match the column order: number, description, line, position.
            ListViewItem item = new ListViewItem(new string[] { no.ToString(), desc, lineNum.ToString(), linePos.ToString() });
            this.listOutput.Items.Add(item);
        }

        public void SetToolbar_ValidationPath(string validationPath)
        {
            this.pathBtn.Text = validationPath;
        }

        public void setCurrentUICulture()
        {
            // Copies the culture held in Properties.Resources.Culture, which
            // LanguageManager.SetLanguage sets, to the calling thread.
            Thread.CurrentThread.CurrentUICulture = Properties.Resources.Culture;
        }

        /// <summary>
        /// Re-reads the caption and column titles from the resources, so calling it after
        /// LanguageManager.SetLanguage relabels the panel in the new language.
        /// </summary>
        public void setLangsTexts()
        {
            this.Text = Properties.Resources.Validate_caption;
            this.CHeader_No.Text = Properties.Resources.Validate_No;
            this.CHeader_Desc.Text = Properties.Resources.Validate_description;
            this.CHeader_LineNumber.Text = Properties.Resources.Validate_lineNumber;
            this.CHeader_LinePosition.Text = Properties.Resources.Validate_linePosition;
        }
    }
}
