/*
 * Lets the user view and edit the message shown for each audit problem. The first time the control
 * becomes visible, the grid gets one row for each name in each audit's error-key enum, with the
 * stored message beside it. Save writes every row's message back under the same attribute and key.
 * The hidden Key column carries the raw enum name between those two steps, while Problem shows the
 * same name with underscores turned to spaces.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BeaconRCM;

namespace TagCheckerTool
{
    /// <summary>
    /// The Audit Messages tab of System Configuration: the action text that the audits show for
    /// each problem. The texts are kept in the RCM CONFIGURATION table under the Audit_Message
    /// attribute, keyed by the problem's name, which is where AuditUtility reads them.
    /// </summary>
    public class ConfigurationAuditMessagesUserControl : BaseUserControl
    {
        /// <summary>
        /// These enum names double as the grid's column names, so cells are looked up by each
        /// value's ToString().
        /// </summary>
        private enum AuditMessageColumns { Audit, Key, Problem, Message }

        private DataGridView AuditMessagesDataGridView;
        private Panel ButtonsPanel;
        private Button SaveButton;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The messages are read the first time the tab is shown, not at start-up.
        /// </summary>
        private bool populated = false;

        public ConfigurationAuditMessagesUserControl() : base()
        {
            InitializeComponent();
            this.Dock = DockStyle.Fill;
            // Registers the grid with the base class so that its layout is saved and restored for
            // each user under this name.
            addSettingsControl("AuditMessagesDataGridView", AuditMessagesDataGridView);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.AuditMessagesDataGridView = new System.Windows.Forms.DataGridView();
            this.ButtonsPanel = new System.Windows.Forms.Panel();
            this.SaveButton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.AuditMessagesDataGridView)).BeginInit();
            this.ButtonsPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // AuditMessagesDataGridView
            // 
            this.AuditMessagesDataGridView.AllowUserToAddRows = false;
            this.AuditMessagesDataGridView.AllowUserToDeleteRows = false;
            this.AuditMessagesDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.AuditMessagesDataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.AuditMessagesDataGridView.Name = "AuditMessagesDataGridView";
            this.AuditMessagesDataGridView.RowHeadersVisible = false;
            this.AuditMessagesDataGridView.TabIndex = 0;
            this.AuditMessagesDataGridView.Columns.Add(AuditMessageColumns.Audit.ToString(), "Audit");
            this.AuditMessagesDataGridView.Columns.Add(AuditMessageColumns.Key.ToString(), "Key");
            this.AuditMessagesDataGridView.Columns.Add(AuditMessageColumns.Problem.ToString(), "Problem");
            this.AuditMessagesDataGridView.Columns.Add(AuditMessageColumns.Message.ToString(), "Message");
            this.AuditMessagesDataGridView.Columns[AuditMessageColumns.Audit.ToString()].ReadOnly = true;
            this.AuditMessagesDataGridView.Columns[AuditMessageColumns.Audit.ToString()].Width = 110;
            this.AuditMessagesDataGridView.Columns[AuditMessageColumns.Key.ToString()].Visible = false;
            this.AuditMessagesDataGridView.Columns[AuditMessageColumns.Problem.ToString()].ReadOnly = true;
            this.AuditMessagesDataGridView.Columns[AuditMessageColumns.Problem.ToString()].Width = 380;
            this.AuditMessagesDataGridView.Columns[AuditMessageColumns.Message.ToString()].AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            // 
            // ButtonsPanel
            // 
            this.ButtonsPanel.Controls.Add(this.SaveButton);
            this.ButtonsPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.ButtonsPanel.Name = "ButtonsPanel";
            this.ButtonsPanel.Size = new System.Drawing.Size(718, 36);
            this.ButtonsPanel.TabIndex = 1;
            // 
            // SaveButton
            // 
            this.SaveButton.Location = new System.Drawing.Point(8, 6);
            this.SaveButton.Name = "SaveButton";
            this.SaveButton.Size = new System.Drawing.Size(75, 23);
            this.SaveButton.TabIndex = 0;
            this.SaveButton.Text = "Save";
            this.SaveButton.UseVisualStyleBackColor = true;
            this.SaveButton.Click += new System.EventHandler(this.SaveButton_Click);
            // 
            // ConfigurationAuditMessagesUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.AuditMessagesDataGridView);
            this.Controls.Add(this.ButtonsPanel);
            this.Name = "ConfigurationAuditMessagesUserControl";
            this.Size = new System.Drawing.Size(718, 501);
            this.VisibleChanged += new System.EventHandler(this.ConfigurationAuditMessagesUserControl_VisibleChanged);
            ((System.ComponentModel.ISupportInitialize)(this.AuditMessagesDataGridView)).EndInit();
            this.ButtonsPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #region User Interface
        /// <summary>
        /// One row per problem of each audit; a problem with no message yet gets its name as the
        /// message (GetConfigValueCheck stores that default).
        /// </summary>
        public void PopulateControl()
        {
            // Clearing first keeps a repeated call from adding the rows twice.
            AuditMessagesDataGridView.Rows.Clear();
            string attribute = ConfigurationUtility.ConfigAttributes.Audit_Message.ToString();
            AddAuditRows("Loop", typeof(ConfigurationUtility.LoopAuditErrorMessageKeys), attribute);
            AddAuditRows("Tag", typeof(ConfigurationUtility.TagAuditErrorMessageKeys), attribute);
            AddAuditRows("Loop Revision", typeof(ConfigurationUtility.LoopRevisionAuditErrorMessageKeys), attribute);
            AddAuditRows("Tag Revision", typeof(ConfigurationUtility.TagRevisionAuditErrorMessageKeys), attribute);
            AddAuditRows("Panel", typeof(ConfigurationUtility.PanelAuditErrorMessageKeys), attribute);
            AddAuditRows("Strip", typeof(ConfigurationUtility.StripAuditErrorMessageKeys), attribute);
            AddAuditRows("Strip Revision", typeof(ConfigurationUtility.StripRevisionAuditErrorMessageKeys), attribute);
            populated = true;
        }

        private void AddAuditRows(string audit, Type keys, string attribute)
        {
            foreach (string key in Enum.GetNames(keys))
            {
                string message = ConfigurationUtility.GetConfigValueCheck(attribute, key);
                // For audit Tag and a key Missing_Tag, the row reads Tag, Missing_Tag (hidden),
                // Missing Tag, then the stored message.
                AuditMessagesDataGridView.Rows.Add(audit, key, key.Replace('_', ' '), message);
            }
        }
        #endregion

        #region Event Handlers
        private void ConfigurationAuditMessagesUserControl_VisibleChanged(object sender, EventArgs e)
        {
            // The fill runs only the first time the control becomes visible.
            if (this.Visible && !populated)
            {
                try
                {
                    PopulateControl();
                }
                catch (Exception ex)
                {
                    BeaconLogger.post("ConfigurationAuditMessagesUserControl::PopulateControl " + ex.Message);
                    MessageBox.Show("The audit messages could not be read from the RCM database.\n" + ex.Message, "Audit Messages", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    // This is set even on failure, so the warning does not reappear each time the
                    // tab is shown; any rows added before the error stay in the grid.
                    populated = true;
                }
            }
        }

        private void SaveButton_Click(object sender, EventArgs e)
        {
            string attribute = ConfigurationUtility.ConfigAttributes.Audit_Message.ToString();
            // Every row is written, whether changed or not, with one SetConfigValue call per row.
            // An exception from that call leaves the earlier rows saved and ends the handler
            // before the confirmation.
            foreach (DataGridViewRow row in AuditMessagesDataGridView.Rows)
            {
                // The key comes from the hidden column, which the user cannot edit, so each
                // message is saved under the enum name its row was loaded with.
                string key = (string)row.Cells[AuditMessageColumns.Key.ToString()].Value;
                string message = (string)row.Cells[AuditMessageColumns.Message.ToString()].Value;
                // An empty message would read back as no message; the problem's name is kept then.
                if (string.IsNullOrEmpty(message))
                {
                    message = key.Replace('_', ' ');
                    row.Cells[AuditMessageColumns.Message.ToString()].Value = message;
                }
                ConfigurationUtility.SetConfigValue(attribute, key, message);
            }
            MessageBox.Show("Audit messages saved.", "Audit Messages", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        #endregion
    }
}
