/*
 * Hosts four dock panels as MDI children and routes File, Tools, View and Language menu commands
 * to them. Opening a file clears the panels and pre-reads the XML to check it is well-formed and
 * to pick an edition. It then fills the shared SCLObject singleton, reloads the XML panel, and
 * builds the generation tree only if a model was read. Saving writes either tree edits or text
 * edits and then reloads from disk. Each View item toggles one panel, with the check marks
 * resynced by viewMenuStatusUpdate.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using WeifenLuo.WinFormsUI.Docking;

namespace SCLToPWSConvert
{
    /// <summary>
    /// Main window: an MDI container showing the XML, validation, generation and output panels
    /// side by side, with the File, Tools, View and Language menus.
    /// </summary>
    public class MainForm : Form
    {
        /// <summary>
        /// Pairs of description and pattern separated by '|'. Open and Save As share these six
        /// types, so .scd is the preselected one.
        /// </summary>
        private const string SCLFilter = "Substation Configuration Description (*.scd)|*.scd| System Exchange Description (*.sed)|*.sed| IED Capability Description Files (*.icd)|*.icd| Instantiated IED Descriptions (*.cid)|*.cid| System Specification Description Files (*.ssd)|*.ssd| XML Files (*.xml)|*.xml";

        internal DummyXML xml;
        internal DummySCLValidation validation;
        internal DummyGeneration generation;
        internal DummyOutput output;
        internal ToolStripMenuItem viewMenu;
        private MenuStrip menuStrip;

        public MainForm()
        {
            // The panels read their captions from the resources, so the culture comes first.
            LanguageManager.SetLanguage(Languages.GetLanguageCulture(Languages.ENGLISH));
            SCLToPWSInterface.Instance.form = this;
            // InitializeComponent creates viewMenu, which the loop below fills, so it must run
            // before that loop.
            this.InitializeComponent();

            this.xml = new DummyXML();
            this.validation = new DummySCLValidation(this.xml);
            this.generation = new DummyGeneration();
            this.output = new DummyOutput();
            this.validation.setLangsTexts();
            this.generation.setDefaultCaptionText();
            // The array order sets the order of the View menu items and of the tiled panels.
            foreach (DockContent panel in new DockContent[] { this.xml, this.validation, this.generation, this.output })
            {
                panel.MdiParent = this;
                panel.FormClosing += new FormClosingEventHandler(this.Panel_FormClosing);
                ToolStripMenuItem item = new ToolStripMenuItem(panel.Text);
                // viewMenuStatusUpdate casts every View item's Tag to Form, so each item added
                // here must carry its panel.
                item.Tag = panel;
                item.Click += new EventHandler(this.ViewItem_Click);
                this.viewMenu.DropDownItems.Add(item);
                panel.Show();
            }
        }

        /// <summary>
        /// Shown tiles the panels only once they are visible, then syncs the View check marks.
        /// </summary>
        private void InitializeComponent()
        {
            this.menuStrip = new MenuStrip();
            ToolStripMenuItem fileMenu = new ToolStripMenuItem("&File");
            fileMenu.DropDownItems.Add("&Open...", null, new EventHandler(this.Open_Click));
            fileMenu.DropDownItems.Add("&Save", null, new EventHandler(this.Save_Click));
            fileMenu.DropDownItems.Add("Save &As...", null, new EventHandler(this.SaveAs_Click));
            fileMenu.DropDownItems.Add("E&xit", null, delegate (object sender, EventArgs e) { this.Close(); });
            ToolStripMenuItem toolsMenu = new ToolStripMenuItem("&Tools");
            toolsMenu.DropDownItems.Add("&Generate", null, delegate (object sender, EventArgs e) { this.generation.GenerationExcel(); });
            this.viewMenu = new ToolStripMenuItem("&View");
            ToolStripMenuItem languageMenu = new ToolStripMenuItem("&Language");
            foreach (string lang in Languages.GetByArray())
            {
                languageMenu.DropDownItems.Add(lang, null, new EventHandler(this.Language_Click));
            }
            this.menuStrip.Items.AddRange(new ToolStripItem[] { fileMenu, toolsMenu, this.viewMenu, languageMenu });
            this.IsMdiContainer = true;
            this.MainMenuStrip = this.menuStrip;
            this.Controls.Add(this.menuStrip);
            this.ClientSize = new System.Drawing.Size(1200, 760);
            this.Name = "MainForm";
            this.Text = "SCLToPWSConvert";
            this.FormClosing += new FormClosingEventHandler(this.MainForm_FormClosing);
            this.Shown += delegate (object sender, EventArgs e) { this.LayoutMdi(MdiLayout.TileVertical); this.viewMenuStatusUpdate(); };
        }

        /// <summary>
        /// Loads a file into every panel. An edition 2 file carries a version attribute on its root
        /// SCL element. A file that is not well-formed, or from which no SCL model could be read,
        /// gets a validation row and no tree.
        /// </summary>
        public void OpenFile(string path)
        {
            this.generation.Clear();
            this.validation.ClearMessage();
            this.validation.SetToolbar_ValidationPath(path);

            // A root element without a version attribute, or a read that fails before the root,
            // leaves edition 1.4.
            SCLObject.Version edition = SCLObject.Version.SCL_1_4;
            // These hold where the root element starts, for the "No SCL model" row.
            int line = 1, position = 1;
            bool wellFormed = true;
            try
            {
                using (XmlTextReader reader = new XmlTextReader(path))
                {
                    // Skips the declaration, comments and whitespace so the reader stands on the
                    // root element. Any root name with a version attribute counts as edition 2.
                    reader.MoveToContent();
                    line = reader.LineNumber;
                    position = reader.LinePosition;
                    if (reader.GetAttribute("version") != null)
                    {
                        edition = SCLObject.Version.SCL_2_0;
                    }
                    // The whole file is read only so that an XmlException from later content
                    // surfaces here.
                    while (reader.Read())
                    {
                    }
                }
            }
            catch (XmlException ex)
            {
                wellFormed = false;
                // A malformed file still goes on to model reading and the XML panel; its row
                // carries the parser's line and column.
                this.validation.SetOutputMessage(1, ex.Message, ex.LineNumber, ex.LinePosition);
            }

            SCLObject.Instance.filePath = path;
            SCLObject.Instance.version = (int)edition;
            // The old model is cleared before the new read, so data from the previous file does
            // not mix in.
            SCLObject.Instance.clear();
            SCLObject.Instance.readSCLData(edition);

            this.xml.clearDocument();
            this.xml.FileOpen(path);
            this.xml.setCaptionText(Path.GetFileName(path));

            if (SCLObject.Instance.getScl().getSCL() == null)
            {
                // A malformed file already has its row, so only one message is shown.
                if (wellFormed)
                {
                    this.validation.SetOutputMessage(1, "No SCL model could be read from " + Path.GetFileName(path), line, position);
                }
                // Returning here leaves the generation panel empty from the Clear above.
                return;
            }
            SCLObject.Instance.setTriStateTreeView(this.generation.ViewGeneration());
            this.generation.ReloadTreeView();
        }

        /// <summary>
        /// Edited values go to the file and the text follows; edited text goes to the file and the
        /// model and tree follow.
        /// </summary>
        public void SaveFile()
        {
            string path = SCLObject.Instance.filePath;
            // When tree edits were written, the XML panel's own save is not tried and its text is
            // just reloaded from the file.
            if (this.generation.DoSaveTreeView())
            {
                this.xml.clearDocument();
                this.xml.FileOpen(path);
                this.xml.setCaptionText(Path.GetFileName(path));
            }
            else if (this.xml.DoSave())
            {
                // A full reopen rebuilds the model and tree from the saved text and clears the
                // validation rows.
                this.OpenFile(path);
            }
        }

        public void SaveFileAs(string path)
        {
            this.generation.DoSaveAsTreeView(path);
            // OpenFile also sets SCLObject.Instance.filePath, so later saves go to the new path.
            this.OpenFile(path);
        }

        private void Open_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Filter = SCLFilter;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    this.OpenFile(dialog.FileName);
                }
            }
        }

        private void Save_Click(object sender, EventArgs e)
        {
            this.SaveFile();
        }

        private void SaveAs_Click(object sender, EventArgs e)
        {
            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                dialog.Filter = SCLFilter;
                dialog.FileName = SCLObject.Instance.filePath;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    this.SaveFileAs(dialog.FileName);
                }
            }
        }

        private void ViewItem_Click(object sender, EventArgs e)
        {
            // Without a DockPanel, DockContent.Hide does nothing: the panel is hidden as a form.
            Form panel = (Form)((ToolStripMenuItem)sender).Tag;
            panel.Visible = !panel.Visible;
            this.viewMenuStatusUpdate();
        }

        private void Language_Click(object sender, EventArgs e)
        {
            // The menu item's text is the language name that GetLanguageCulture maps to a culture.
            LanguageManager.SetLanguage(Languages.GetLanguageCulture(((ToolStripMenuItem)sender).Text));
            this.validation.setCurrentUICulture();
            this.generation.setCurrentUICulture();
            // The "*" on the XML panel's caption is its only mark of unsaved text, and
            // setLangsTexts would drop it.
            if (!this.xml.IsModified())
            {
                this.xml.setLangsTexts();
            }
            this.validation.setLangsTexts();
            this.generation.setLangsTexts();
        }

        /// <summary>
        /// A panel's close box only hides it, HideOnClose or not, so the View menu can show it again.
        /// </summary>
        private void Panel_FormClosing(object sender, FormClosingEventArgs e)
        {
            DockContent panel = (DockContent)sender;
            if (e.CloseReason == CloseReason.UserClosing)
            {
                // Only a user's close is cancelled. Other reasons, such as the main window
                // closing, let the panel close.
                e.Cancel = true;
                panel.Visible = false;
                this.viewMenuStatusUpdate();
            }
        }

        public void viewMenuStatusUpdate()
        {
            foreach (ToolStripMenuItem item in this.viewMenu.DropDownItems)
            {
                item.Checked = ((Form)item.Tag).Visible;
            }
        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Stores the settings, including the validation list's column widths, before
            // SCLObject.ExitInstance runs.
            Properties.Settings.Default.Save();
            SCLObject.ExitInstance();
        }
    }
}
