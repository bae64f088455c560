namespace TagCheckerTool
{
    partial class ManageContactsForm
    {
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Panel TopLabelPanel;
        private System.Windows.Forms.Label TopLabel;
        private System.Windows.Forms.Label ProjectLabel;
        private System.Windows.Forms.ListBox AllContactsListBox;
        private System.Windows.Forms.Label AllContactsLabel;
        private System.Windows.Forms.ListBox CurrentContactsListBox;
        private System.Windows.Forms.Button AddContactButton;
        private System.Windows.Forms.Button RemoveContactButton;
        private System.Windows.Forms.Button DoneButton;
        private System.Windows.Forms.Label CurrentContactsLabel;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ManageContactsForm));
            this.TopLabelPanel = new System.Windows.Forms.Panel();
            this.ProjectLabel = new System.Windows.Forms.Label();
            this.TopLabel = new System.Windows.Forms.Label();
            this.AllContactsListBox = new System.Windows.Forms.ListBox();
            this.AllContactsLabel = new System.Windows.Forms.Label();
            this.CurrentContactsListBox = new System.Windows.Forms.ListBox();
            this.AddContactButton = new System.Windows.Forms.Button();
            this.RemoveContactButton = new System.Windows.Forms.Button();
            this.DoneButton = new System.Windows.Forms.Button();
            this.CurrentContactsLabel = new System.Windows.Forms.Label();
            this.TopLabelPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // TopLabelPanel
            // 
            this.TopLabelPanel.Controls.Add(this.ProjectLabel);
            this.TopLabelPanel.Controls.Add(this.TopLabel);
            this.TopLabelPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.TopLabelPanel.Location = new System.Drawing.Point(0, 0);
            this.TopLabelPanel.Name = "TopLabelPanel";
            this.TopLabelPanel.Size = new System.Drawing.Size(477, 41);
            this.TopLabelPanel.TabIndex = 0;
            // 
            // ProjectLabel
            // 
            this.ProjectLabel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.ProjectLabel.AutoSize = true;
            this.ProjectLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ProjectLabel.Location = new System.Drawing.Point(106, 13);
            this.ProjectLabel.Name = "ProjectLabel";
            this.ProjectLabel.Size = new System.Drawing.Size(0, 16);
            this.ProjectLabel.TabIndex = 1;
            // 
            // TopLabel
            // 
            this.TopLabel.AutoSize = true;
            this.TopLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TopLabel.Location = new System.Drawing.Point(12, 13);
            this.TopLabel.Name = "TopLabel";
            this.TopLabel.Size = new System.Drawing.Size(94, 16);
            this.TopLabel.TabIndex = 0;
            this.TopLabel.Text = "Contacts for ";
            // 
            // AllContactsListBox
            // 
            this.AllContactsListBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.AllContactsListBox.FormattingEnabled = true;
            this.AllContactsListBox.HorizontalScrollbar = true;
            this.AllContactsListBox.Location = new System.Drawing.Point(12, 60);
            this.AllContactsListBox.Name = "AllContactsListBox";
            this.AllContactsListBox.Size = new System.Drawing.Size(196, 316);
            this.AllContactsListBox.Sorted = true;
            this.AllContactsListBox.TabIndex = 35;
            this.AllContactsListBox.SelectedIndexChanged += new System.EventHandler(this.AllContactsListBox_SelectedIndexChanged);
            // 
            // AllContactsLabel
            // 
            this.AllContactsLabel.AutoSize = true;
            this.AllContactsLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.AllContactsLabel.Location = new System.Drawing.Point(63, 44);
            this.AllContactsLabel.Name = "AllContactsLabel";
            this.AllContactsLabel.Size = new System.Drawing.Size(75, 13);
            this.AllContactsLabel.TabIndex = 36;
            this.AllContactsLabel.Text = "All Contacts";
            this.AllContactsLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // CurrentContactsListBox
            // 
            this.CurrentContactsListBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.CurrentContactsListBox.FormattingEnabled = true;
            this.CurrentContactsListBox.HorizontalScrollbar = true;
            this.CurrentContactsListBox.Location = new System.Drawing.Point(268, 60);
            this.CurrentContactsListBox.Name = "CurrentContactsListBox";
            this.CurrentContactsListBox.Size = new System.Drawing.Size(197, 316);
            this.CurrentContactsListBox.Sorted = true;
            this.CurrentContactsListBox.TabIndex = 37;
            this.CurrentContactsListBox.DoubleClick += new System.EventHandler(this.CurrentContactsListBox_DoubleClick);
            // 
            // AddContactButton
            // 
            this.AddContactButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.AddContactButton.Location = new System.Drawing.Point(215, 161);
            this.AddContactButton.Name = "AddContactButton";
            this.AddContactButton.Size = new System.Drawing.Size(48, 23);
            this.AddContactButton.TabIndex = 38;
            this.AddContactButton.Text = ">>";
            this.AddContactButton.UseVisualStyleBackColor = true;
            this.AddContactButton.Click += new System.EventHandler(this.AddContactButton_Click);
            // 
            // RemoveContactButton
            // 
            this.RemoveContactButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.RemoveContactButton.Location = new System.Drawing.Point(215, 191);
            this.RemoveContactButton.Name = "RemoveContactButton";
            this.RemoveContactButton.Size = new System.Drawing.Size(48, 23);
            this.RemoveContactButton.TabIndex = 39;
            this.RemoveContactButton.Text = "<<";
            this.RemoveContactButton.UseVisualStyleBackColor = true;
            this.RemoveContactButton.Click += new System.EventHandler(this.RemoveContactButton_Click);
            // 
            // DoneButton
            // 
            this.DoneButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.DoneButton.Location = new System.Drawing.Point(390, 383);
            this.DoneButton.Name = "DoneButton";
            this.DoneButton.Size = new System.Drawing.Size(75, 23);
            this.DoneButton.TabIndex = 40;
            this.DoneButton.Text = "Done";
            this.DoneButton.UseCompatibleTextRendering = true;
            this.DoneButton.UseVisualStyleBackColor = true;
            this.DoneButton.Click += new System.EventHandler(this.DoneButton_Click);
            // 
            // CurrentContactsLabel
            // 
            this.CurrentContactsLabel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.CurrentContactsLabel.AutoSize = true;
            this.CurrentContactsLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CurrentContactsLabel.Location = new System.Drawing.Point(304, 44);
            this.CurrentContactsLabel.Name = "CurrentContactsLabel";
            this.CurrentContactsLabel.Size = new System.Drawing.Size(102, 13);
            this.CurrentContactsLabel.TabIndex = 41;
            this.CurrentContactsLabel.Text = "Current Contacts";
            // 
            // ManageContactsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(477, 418);
            this.Controls.Add(this.CurrentContactsLabel);
            this.Controls.Add(this.DoneButton);
            this.Controls.Add(this.RemoveContactButton);
            this.Controls.Add(this.AddContactButton);
            this.Controls.Add(this.CurrentContactsListBox);
            this.Controls.Add(this.AllContactsLabel);
            this.Controls.Add(this.AllContactsListBox);
            this.Controls.Add(this.TopLabelPanel);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ManageContactsForm";
            this.Text = "Beacon - Manage Contacts";
            this.TopLabelPanel.ResumeLayout(false);
            this.TopLabelPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
