/*
 * Shows the About control above a single OK button in a fixed dialog centred on its parent.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace TagCheckerTool
{
    /// <summary>
    /// Help -> About: the About page in a dialog.
    /// </summary>
    public class AboutForm : Form
    {
        private AboutUserControl AboutControl;
        private Button OkButton;
        private System.ComponentModel.IContainer components = null;

        public AboutForm()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// OK is both the accept and the cancel button, so Enter and Esc each close the dialog with
        /// DialogResult.OK.
        /// </summary>
        private void InitializeComponent()
        {
            this.AboutControl = new TagCheckerTool.AboutUserControl();
            this.OkButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // AboutControl
            // 
            this.AboutControl.Dock = System.Windows.Forms.DockStyle.Top;
            this.AboutControl.Name = "AboutControl";
            this.AboutControl.Size = new System.Drawing.Size(400, 110);
            this.AboutControl.TabIndex = 0;
            // 
            // OkButton
            // 
            this.OkButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.OkButton.Location = new System.Drawing.Point(313, 118);
            this.OkButton.Name = "OkButton";
            this.OkButton.Size = new System.Drawing.Size(75, 23);
            this.OkButton.TabIndex = 1;
            this.OkButton.Text = "OK";
            this.OkButton.UseVisualStyleBackColor = true;
            // 
            // AboutForm
            // 
            this.AcceptButton = this.OkButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.OkButton;
            this.ClientSize = new System.Drawing.Size(400, 150);
            this.Controls.Add(this.OkButton);
            this.Controls.Add(this.AboutControl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AboutForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "About Beacon";
            this.ResumeLayout(false);
        }
    }
}
