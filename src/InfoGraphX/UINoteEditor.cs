/*
 * A fixed-size dialog bound to one note. The constructor copies the note's Text and HyperLink into
 * two boxes, and only the OK handler copies them back, so every other way of closing leaves the
 * note as it was.
 */
using System;
using System.Windows.Forms;

using MindFusion.Diagramming;

namespace InfoGraphX
{
    /// <summary>
    /// Edits a note's text and hyperlink; OK writes both to the note, Cancel leaves it as it was.
    /// </summary>
    public class UINoteEditor : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label textLabel;
        private System.Windows.Forms.TextBox textBox;
        private System.Windows.Forms.Label linkLabel;
        private System.Windows.Forms.TextBox linkBox;
        private System.Windows.Forms.Button butOK;
        private System.Windows.Forms.Button butCancel;
        private ShapeNode note;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// AcceptButton makes Enter press OK, except inside the multiline textBox, which keeps
        /// Return for new lines; Escape goes to butCancel through CancelButton.
        /// </summary>
        private void InitializeComponent()
        {
            this.textLabel = new System.Windows.Forms.Label();
            this.textBox = new System.Windows.Forms.TextBox();
            this.linkLabel = new System.Windows.Forms.Label();
            this.linkBox = new System.Windows.Forms.TextBox();
            this.butOK = new System.Windows.Forms.Button();
            this.butCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // textLabel
            // 
            this.textLabel.Location = new System.Drawing.Point(12, 12);
            this.textLabel.Name = "textLabel";
            this.textLabel.Size = new System.Drawing.Size(352, 16);
            this.textLabel.Text = "Text";
            // 
            // textBox
            // 
            this.textBox.AcceptsReturn = true;
            this.textBox.Location = new System.Drawing.Point(12, 30);
            this.textBox.Multiline = true;
            this.textBox.Name = "textBox";
            this.textBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBox.Size = new System.Drawing.Size(352, 140);
            this.textBox.TabIndex = 0;
            // 
            // linkLabel
            // 
            this.linkLabel.Location = new System.Drawing.Point(12, 180);
            this.linkLabel.Name = "linkLabel";
            this.linkLabel.Size = new System.Drawing.Size(352, 16);
            this.linkLabel.Text = "Hyperlink";
            // 
            // linkBox
            // 
            this.linkBox.Location = new System.Drawing.Point(12, 198);
            this.linkBox.Name = "linkBox";
            this.linkBox.Size = new System.Drawing.Size(352, 20);
            this.linkBox.TabIndex = 1;
            // 
            // butOK
            // 
            this.butOK.Location = new System.Drawing.Point(179, 242);
            this.butOK.Name = "butOK";
            this.butOK.Size = new System.Drawing.Size(90, 28);
            this.butOK.TabIndex = 2;
            this.butOK.Text = "OK";
            this.butOK.UseVisualStyleBackColor = true;
            this.butOK.Click += new System.EventHandler(this.butOK_Click);
            // 
            // butCancel
            // 
            this.butCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.butCancel.Location = new System.Drawing.Point(275, 242);
            this.butCancel.Name = "butCancel";
            this.butCancel.Size = new System.Drawing.Size(90, 28);
            this.butCancel.TabIndex = 3;
            this.butCancel.Text = "Cancel";
            this.butCancel.UseVisualStyleBackColor = true;
            this.butCancel.Click += new System.EventHandler(this.butCancel_Click);
            // 
            // UINoteEditor
            // 
            this.AcceptButton = this.butOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.butCancel;
            this.ClientSize = new System.Drawing.Size(377, 282);
            this.Controls.Add(this.textLabel);
            this.Controls.Add(this.textBox);
            this.Controls.Add(this.linkLabel);
            this.Controls.Add(this.linkBox);
            this.Controls.Add(this.butOK);
            this.Controls.Add(this.butCancel);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UINoteEditor";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Note";
            this.TopMost = true;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public UINoteEditor(ShapeNode _note)
        {
            InitializeComponent();
            // Kept so that butOK_Click knows which note to write to.
            note = _note;
            textBox.Text = note.Text;
            linkBox.Text = note.HyperLink;
        }

        private void butOK_Click(object sender, EventArgs e)
        {
            note.Text = textBox.Text;
            note.HyperLink = linkBox.Text;
            this.Close();
        }

        private void butCancel_Click(object sender, EventArgs e)
        {
            // With ShowDialog, the button's DialogResult of Cancel already closes the form; Close
            // also covers a form opened with Show.
            this.Close();
        }
    }
}
