/*
 * Shows the database settings control above a bottom strip that holds only a Close button. That
 * button is also the form's cancel button, so both the button and Escape close the dialog with
 * DialogResult.Cancel.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace TagCheckerTool
{
    /// <summary>
    /// Dialog form of the database settings: it holds the same control as the Database Settings
    /// tab of System Configuration, which edits, saves and tests the RCM and MELRADEX settings.
    /// </summary>
    public class DatabaseSettingsForm : Form
    {
        private ConfigurationDatabaseSettingsUserControl DatabaseSettingsUserControl;
        private Panel ButtonsPanel;
        private Button CloseButton;
        private System.ComponentModel.IContainer components = null;

        public DatabaseSettingsForm()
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
        /// The settings control docks Fill and the bottom panel is added after it, so the panel is
        /// laid out first and the control gets the remaining 734 x 504 client area (540 - 36).
        /// </summary>
        private void InitializeComponent()
        {
            this.DatabaseSettingsUserControl = new TagCheckerTool.ConfigurationDatabaseSettingsUserControl();
            this.ButtonsPanel = new System.Windows.Forms.Panel();
            this.CloseButton = new System.Windows.Forms.Button();
            this.ButtonsPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // DatabaseSettingsUserControl
            // 
            this.DatabaseSettingsUserControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DatabaseSettingsUserControl.Name = "DatabaseSettingsUserControl";
            this.DatabaseSettingsUserControl.TabIndex = 0;
            // 
            // ButtonsPanel
            // 
            this.ButtonsPanel.Controls.Add(this.CloseButton);
            this.ButtonsPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.ButtonsPanel.Name = "ButtonsPanel";
            this.ButtonsPanel.Size = new System.Drawing.Size(734, 36);
            this.ButtonsPanel.TabIndex = 1;
            // 
            // CloseButton
            // 
            this.CloseButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.CloseButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CloseButton.Location = new System.Drawing.Point(647, 6);
            this.CloseButton.Name = "CloseButton";
            this.CloseButton.Size = new System.Drawing.Size(75, 23);
            this.CloseButton.TabIndex = 0;
            this.CloseButton.Text = "Close";
            this.CloseButton.UseVisualStyleBackColor = true;
            // 
            // DatabaseSettingsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.CloseButton;
            this.ClientSize = new System.Drawing.Size(734, 540);
            this.Controls.Add(this.DatabaseSettingsUserControl);
            this.Controls.Add(this.ButtonsPanel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DatabaseSettingsForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Database Settings";
            this.ButtonsPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
