/*
 * Shows a fixed-size, topmost settings dialog whose PropertyGrid edits a new ProxySettings, so
 * each committed change reaches the UtilSettings setters at once. Save calls UtilSettings.Save and
 * then closes. Close, which Escape also triggers through CancelButton, only closes and leaves
 * edits already passed to the setters in place.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


namespace InfoGraphX
{
    public class UISettings : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button butSave;
        private System.Windows.Forms.Button butClose;
        private System.Windows.Forms.PropertyGrid settingsGrid;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UISettings));
            this.butSave = new System.Windows.Forms.Button();
            this.butClose = new System.Windows.Forms.Button();
            this.settingsGrid = new System.Windows.Forms.PropertyGrid();
            this.SuspendLayout(); 
            // 
            // butSave
            // 
            this.butSave.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.butSave.Location = new System.Drawing.Point(179, 242);
            this.butSave.Name = "butSave";
            this.butSave.Size = new System.Drawing.Size(90, 28);
            this.butSave.TabIndex = 0;
            this.butSave.Text = "Save";
            this.butSave.UseVisualStyleBackColor = true;
            this.butSave.Click += new System.EventHandler(this.butSave_Click);
            // 
            // butClose
            // 
            this.butClose.DialogResult = System.Windows.Forms.DialogResult.Abort;
            this.butClose.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204))); 
            this.butClose.Location = new System.Drawing.Point(275, 242);
            this.butClose.Name = "butClose";
            this.butClose.Size = new System.Drawing.Size(90, 28);
            this.butClose.TabIndex = 1;
            this.butClose.Text = "Close";
            this.butClose.UseVisualStyleBackColor = true;
            this.butClose.Click += new System.EventHandler(this.butClose_Click);
            // 
            // settingsGrid
            // 
            this.settingsGrid.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204))); 
            this.settingsGrid.HelpVisible = false;
            this.settingsGrid.Location = new System.Drawing.Point(12, 12);
            this.settingsGrid.Name = "settingsGrid";
            this.settingsGrid.Size = new System.Drawing.Size(352, 224);
            this.settingsGrid.TabIndex = 2;
            this.settingsGrid.ToolbarVisible = false;
            // 
            // UISettings
            // 
            this.AcceptButton = this.butSave;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.butClose;
            this.ClientSize = new System.Drawing.Size(377, 282);
            this.Controls.Add(this.settingsGrid);
            this.Controls.Add(this.butClose);
            this.Controls.Add(this.butSave);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0))); 
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UISettings";
            this.Text = "Settings";
            this.TopMost = true;
            this.ResumeLayout(false);


            
        }

        public UISettings()
        {
            InitializeComponent();
            ProxySettings proxy = new ProxySettings();
            // The grid lists and edits the public properties of proxy, and the form keeps no copy
            // of the earlier values to restore.
            settingsGrid.SelectedObject = proxy;
            
            
        }
        private void butClose_Click(object sender, EventArgs e)
        {
            this.Close();
            
        }

        private void butSave_Click(object sender, EventArgs e)
        {
            UtilSettings.Save();
            this.Close();
        }

        private void butExtension_Click(object sender, EventArgs e)
        {

            
        }


    }
}
