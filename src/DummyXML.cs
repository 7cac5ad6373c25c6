/*
 * Hosts one text editor in a docked panel for viewing and saving SCL XML documents, and moves its
 * caret when a validation message is chosen. Unsaved changes are tracked only through a trailing
 * asterisk on the panel's caption. DocumentChanged adds the asterisk, and opening, saving or
 * clearing removes it through SetModifiedFlag, which IsModified reads back. Because the caption is
 * the flag, anything that rewrites Text, such as setCaptionText or setLangsTexts, also clears the
 * modified state.
 */
namespace SCLToPWSConvert
{
    using ICSharpCode.TextEditor;
    using ICSharpCode.TextEditor.Document;
    using System;
    using System.ComponentModel;
    using System.IO;
    using System.Windows.Forms;
    using WeifenLuo.WinFormsUI.Docking;

    public class DummyXML : DockContent
    {
        private IContainer components;
        private SaveFileDialog saveFileDialog;
        private TextEditorControl textEditorControl;

        public DummyXML()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Reuses the panel's one editor rather than creating another, and makes it editable before
        /// a file is loaded.
        /// </summary>
        private TextEditorControl AddNewTextEditor(string title)
        {
            this.textEditorControl.IsReadOnly = false;
            // Every document change marks the panel modified. The handler is added once, however
            // many files the panel opens.
            this.textEditorControl.Document.DocumentChanged -= this.Document_DocumentChanged;
            this.textEditorControl.Document.DocumentChanged += this.Document_DocumentChanged;
            return this.textEditorControl;
        }

        private void Document_DocumentChanged(object sender, DocumentEventArgs e)
        {
            this.SetModifiedFlag(this.textEditorControl, true);
        }

        /// <summary>
        /// Resets the caption, empties the text and removes row highlighting. SetModifiedFlag runs
        /// last, so the panel ends without an asterisk even if emptying the text marks it changed.
        /// </summary>
        public void clearDocument()
        {
            this.setDefaultCaptionText();
            this.textEditorControl.Document.TextContent = "";
            this.textEditorControl.LineViewerStyle = LineViewerStyle.None;
            this.SetModifiedFlag(this.textEditorControl, false);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void DummyXML_DockStateChanged(object sender, EventArgs e)
        {
            if (SCLToPWSInterface.Instance.form != null)
            {
                SCLToPWSInterface.Instance.form.viewMenuStatusUpdate();
            }
        }

        /// <summary>
        /// Saves only when the caption shows unsaved changes; an editor with no file name goes to
        /// DoSaveAs instead. Returns false when nothing was modified, the write failed or the Save
        /// As dialog was cancelled.
        /// </summary>
        public bool DoSave()
        {
            if (this.IsModified(this.textEditorControl))
            {
                if (string.IsNullOrEmpty(this.textEditorControl.FileName))
                {
                    return this.DoSaveAs();
                }
                try
                {
                    this.textEditorControl.SaveFile(this.textEditorControl.FileName);
                    this.SetModifiedFlag(this.textEditorControl, false);
                    return true;
                }
                catch (Exception exception)
                {
                    MessageBox.Show(exception.Message, exception.GetType().Name);
                }
            }
            return false;
        }

        /// <summary>
        /// Saves to the given path without checking the modified flag. Returns false without
        /// writing when the document is empty or the path is null or empty, and returns false after
        /// showing the error if writing fails.
        /// </summary>
        public bool DoSave(string fileName)
        {
            if (this.textEditorControl.Document.TextContent == "")
            {
                return false;
            }
            if (!string.IsNullOrEmpty(fileName))
            {
                try
                {
                    this.textEditorControl.SaveFile(fileName);
                    this.SetModifiedFlag(this.textEditorControl, false);
                    return true;
                }
                catch (Exception exception)
                {
                    MessageBox.Show(exception.Message, exception.GetType().Name);
                    return false;
                }
            }
            return false;
        }

        public bool DoSaveAs()
        {
            // The dialog starts at the current file name, and FilterIndex 1 selects the first
            // filter entry, since WinForms counts filters from 1.
            this.saveFileDialog.FileName = this.textEditorControl.FileName;
            this.saveFileDialog.Filter = "Substation Configuration Description (*.scd)|*.scd| System Exchange Description (*.sed)|*.sed| IED Capability Description Files (*.icd)|*.icd| Instantiated IED Descriptions (*.cid)|*.cid| System Specification Description Files (*.ssd)|*.ssd| XML Files (*.xml)|*.xml";
            this.saveFileDialog.FilterIndex = 1;
            if (this.saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    // The document is written to the chosen file whether or not it was modified.
                    this.textEditorControl.SaveFile(this.saveFileDialog.FileName);
                    // The caption is replaced by the bare file name, so a path ending in sub.scd
                    // shows as sub.scd. The syntax highlighting is chosen from the same name's
                    // extension.
                    this.textEditorControl.Parent.Text = Path.GetFileName(this.textEditorControl.FileName);
                    this.SetModifiedFlag(this.textEditorControl, false);
                    this.textEditorControl.Document.HighlightingStrategy = HighlightingStrategyFactory.CreateHighlightingStrategyForFile(this.textEditorControl.FileName);
                    return true;
                }
                catch (Exception exception)
                {
                    MessageBox.Show(exception.Message, exception.GetType().Name);
                }
            }
            return false;
        }

        public bool DoSaveAsIED()
        {
            return false;
        }

        /// <summary>
        /// If the load fails, the error is shown and the modified flag is left as it was. On
        /// success the asterisk is cleared, so a newly opened file starts unmodified.
        /// </summary>
        public void FileOpen(string fileName)
        {
            TextEditorControl editor = this.AddNewTextEditor(fileName);
            try
            {
                editor.LoadFile(fileName, true, true);
                this.SetModifiedFlag(editor, false);
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message, exception.GetType().Name);
            }
        }

        public void goTo(int line, int pos)
        {
            if (this.textEditorControl != null)
            {
                this.textEditorControl.ActiveTextAreaControl.Caret.Line = line - 1;
                this.textEditorControl.LineViewerStyle = LineViewerStyle.FullRow;
            }
        }

        private void InitializeComponent()
        {
            this.textEditorControl = new TextEditorControl();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            base.SuspendLayout();
            this.textEditorControl.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.textEditorControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textEditorControl.IsReadOnly = false;
            this.textEditorControl.Location = new System.Drawing.Point(0, 0);
            this.textEditorControl.Name = "textEditorControl";
            this.textEditorControl.ShowVRuler = false;
            this.textEditorControl.Size = new System.Drawing.Size(284, 262);
            this.textEditorControl.TabIndex = 1;
            base.AutoScaleDimensions = new System.Drawing.SizeF(7f, 12f);
            base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            base.ClientSize = new System.Drawing.Size(284, 262);
            base.Controls.Add(this.textEditorControl);
            this.Font = new System.Drawing.Font("굴림", 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0x81);
            base.HideOnClose = true;
            base.Name = "DummyXML";
            this.Text = "XML";
            base.DockStateChanged += new EventHandler(this.DummyXML_DockStateChanged);
            base.ResumeLayout(false);
        }

        /// <summary>
        /// Reads the editor's parent caption, which is this panel's Text because the editor is
        /// added to the panel's Controls.
        /// </summary>
        private bool IsModified(TextEditorControl editor)
        {
            return editor.Parent.Text.EndsWith("*");
        }

        public bool IsModified()
        {
            return this.textEditorControl.Parent.Text.EndsWith("*");
        }

        public TextEditorControl XMLEditorControl()
        {
            return this.textEditorControl;
        }

        public void setCaptionText(string fileName)
        {
            this.Text = Properties.Resources.XML_caption + " - " + fileName;
        }

        public void setDefaultCaptionText()
        {
            this.Text = Properties.Resources.XML_caption;
        }

        public void setLangsTexts()
        {
            this.Text = Properties.Resources.XML_caption;
        }

        /// <summary>
        /// Adds or strips the trailing asterisk only when the current state differs from flag, so
        /// repeated calls never stack asterisks. For example, 'XML' with true becomes 'XML*', and
        /// 'XML*' with false becomes 'XML'.
        /// </summary>
        private void SetModifiedFlag(TextEditorControl editor, bool flag)
        {
            if (editor != null)
            {
                if (this.IsModified(editor) != flag)
                {
                    Control control = editor.Parent;
                    if (this.IsModified(editor))
                    {
                        control.Text = control.Text.Substring(0, control.Text.Length - 1);
                    }
                    else
                    {
                        control.Text = control.Text + "*";
                    }
                }
            }
        }
    }
}
