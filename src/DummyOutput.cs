/*
 * Declares an empty dockable pane whose only content is a list view filling its area, with no
 * items added and a dock-state handler that does nothing.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace SCLToPWSConvert
{
    public class DummyOutput : WeifenLuo.WinFormsUI.Docking.DockContent
    {
        #region windows
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Docked to fill the pane from a design size of 284 by 262, so it resizes with the pane
        /// and shows entries as plain text in List view.
        /// </summary>
        private ListView listView1;
        #endregion


        public DummyOutput()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
        }


        private void DummyOutput_DockStateChanged(object sender, EventArgs e)
        {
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
            this.listView1 = new System.Windows.Forms.ListView();
            this.SuspendLayout();
            // 
            // listView1
            // 
            this.listView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listView1.Location = new System.Drawing.Point(0, 0);
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(284, 262);
            this.listView1.TabIndex = 0;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = System.Windows.Forms.View.List;
            // 
            // DummyOutput
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.ClientSize = new System.Drawing.Size(284, 262);
            this.Controls.Add(this.listView1);
            this.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.Name = "DummyOutput";
            this.Text = "DummyOutput";
            this.DockStateChanged += new System.EventHandler(this.DummyOutput_DockStateChanged);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
