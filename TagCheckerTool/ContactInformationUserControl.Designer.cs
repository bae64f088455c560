namespace TagCheckerTool
{
    partial class ContactInformationUserControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.ContactInformationGroupBox = new System.Windows.Forms.GroupBox();
            this.ContactGroupBox = new System.Windows.Forms.GroupBox();
            this.ClearFieldsButton = new System.Windows.Forms.Button();
            this.Msglabel = new System.Windows.Forms.Label();
            this.PositionTextBox = new System.Windows.Forms.TextBox();
            this.EmailTextBox = new System.Windows.Forms.TextBox();
            this.PhoneTextBox = new System.Windows.Forms.TextBox();
            this.AddContactButton = new System.Windows.Forms.Button();
            this.SaveChangesButton = new System.Windows.Forms.Button();
            this.CommentsTextBox = new System.Windows.Forms.TextBox();
            this.CommentLabel = new System.Windows.Forms.Label();
            this.PositionLabel = new System.Windows.Forms.Label();
            this.EmailLabel = new System.Windows.Forms.Label();
            this.PhoneLabel = new System.Windows.Forms.Label();
            this.NameTextBox = new System.Windows.Forms.TextBox();
            this.Namelabel = new System.Windows.Forms.Label();
            this.ContactListBox = new System.Windows.Forms.ListBox();
            this.ContactInformationGroupBox.SuspendLayout();
            this.ContactGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // ContactInformationGroupBox
            // 
            this.ContactInformationGroupBox.Controls.Add(this.ContactGroupBox);
            this.ContactInformationGroupBox.Controls.Add(this.ContactListBox);
            this.ContactInformationGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ContactInformationGroupBox.Location = new System.Drawing.Point(0, 0);
            this.ContactInformationGroupBox.Name = "ContactInformationGroupBox";
            this.ContactInformationGroupBox.Size = new System.Drawing.Size(718, 501);
            this.ContactInformationGroupBox.TabIndex = 0;
            this.ContactInformationGroupBox.TabStop = false;
            this.ContactInformationGroupBox.Text = "Contacts";
            // 
            // ContactGroupBox
            // 
            this.ContactGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ContactGroupBox.Controls.Add(this.ClearFieldsButton);
            this.ContactGroupBox.Controls.Add(this.Msglabel);
            this.ContactGroupBox.Controls.Add(this.PositionTextBox);
            this.ContactGroupBox.Controls.Add(this.EmailTextBox);
            this.ContactGroupBox.Controls.Add(this.PhoneTextBox);
            this.ContactGroupBox.Controls.Add(this.AddContactButton);
            this.ContactGroupBox.Controls.Add(this.SaveChangesButton);
            this.ContactGroupBox.Controls.Add(this.CommentsTextBox);
            this.ContactGroupBox.Controls.Add(this.CommentLabel);
            this.ContactGroupBox.Controls.Add(this.PositionLabel);
            this.ContactGroupBox.Controls.Add(this.EmailLabel);
            this.ContactGroupBox.Controls.Add(this.PhoneLabel);
            this.ContactGroupBox.Controls.Add(this.NameTextBox);
            this.ContactGroupBox.Controls.Add(this.Namelabel);
            this.ContactGroupBox.Location = new System.Drawing.Point(251, 20);
            this.ContactGroupBox.Name = "ContactGroupBox";
            this.ContactGroupBox.Size = new System.Drawing.Size(461, 472);
            this.ContactGroupBox.TabIndex = 1;
            this.ContactGroupBox.TabStop = false;
            this.ContactGroupBox.Text = "Contact Information";
            // 
            // ClearFieldsButton
            // 
            this.ClearFieldsButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ClearFieldsButton.Location = new System.Drawing.Point(152, 251);
            this.ClearFieldsButton.Name = "ClearFieldsButton";
            this.ClearFieldsButton.Size = new System.Drawing.Size(75, 24);
            this.ClearFieldsButton.TabIndex = 20;
            this.ClearFieldsButton.Text = "Clear Fields";
            this.ClearFieldsButton.UseVisualStyleBackColor = true;
            this.ClearFieldsButton.Click += new System.EventHandler(this.ClearFieldsButton_Click);
            // 
            // Msglabel
            // 
            this.Msglabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Msglabel.Location = new System.Drawing.Point(7, 20);
            this.Msglabel.Name = "Msglabel";
            this.Msglabel.Size = new System.Drawing.Size(443, 23);
            this.Msglabel.TabIndex = 19;
            // 
            // PositionTextBox
            // 
            this.PositionTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.PositionTextBox.Location = new System.Drawing.Point(153, 134);
            this.PositionTextBox.Name = "PositionTextBox";
            this.PositionTextBox.Size = new System.Drawing.Size(297, 20);
            this.PositionTextBox.TabIndex = 4;
            // 
            // EmailTextBox
            // 
            this.EmailTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.EmailTextBox.Location = new System.Drawing.Point(153, 108);
            this.EmailTextBox.Name = "EmailTextBox";
            this.EmailTextBox.Size = new System.Drawing.Size(297, 20);
            this.EmailTextBox.TabIndex = 3;
            // 
            // PhoneTextBox
            // 
            this.PhoneTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.PhoneTextBox.Location = new System.Drawing.Point(152, 82);
            this.PhoneTextBox.Name = "PhoneTextBox";
            this.PhoneTextBox.Size = new System.Drawing.Size(298, 20);
            this.PhoneTextBox.TabIndex = 2;
            // 
            // AddContactButton
            // 
            this.AddContactButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.AddContactButton.Location = new System.Drawing.Point(339, 252);
            this.AddContactButton.Name = "AddContactButton";
            this.AddContactButton.Size = new System.Drawing.Size(111, 23);
            this.AddContactButton.TabIndex = 6;
            this.AddContactButton.Text = "Add New Contact";
            this.AddContactButton.UseVisualStyleBackColor = true;
            this.AddContactButton.Click += new System.EventHandler(this.AddContactButton_Click);
            // 
            // SaveChangesButton
            // 
            this.SaveChangesButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.SaveChangesButton.Location = new System.Drawing.Point(233, 252);
            this.SaveChangesButton.Name = "SaveChangesButton";
            this.SaveChangesButton.Size = new System.Drawing.Size(103, 23);
            this.SaveChangesButton.TabIndex = 7;
            this.SaveChangesButton.Text = "Save";
            this.SaveChangesButton.UseVisualStyleBackColor = true;
            this.SaveChangesButton.Click += new System.EventHandler(this.SaveChangesButton_Click);
            // 
            // CommentsTextBox
            // 
            this.CommentsTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.CommentsTextBox.Location = new System.Drawing.Point(152, 160);
            this.CommentsTextBox.Multiline = true;
            this.CommentsTextBox.Name = "CommentsTextBox";
            this.CommentsTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.CommentsTextBox.Size = new System.Drawing.Size(298, 86);
            this.CommentsTextBox.TabIndex = 5;
            // 
            // CommentLabel
            // 
            this.CommentLabel.AutoSize = true;
            this.CommentLabel.Location = new System.Drawing.Point(88, 163);
            this.CommentLabel.Name = "CommentLabel";
            this.CommentLabel.Size = new System.Drawing.Size(59, 13);
            this.CommentLabel.TabIndex = 18;
            this.CommentLabel.Text = "Comments:";
            // 
            // PositionLabel
            // 
            this.PositionLabel.AutoSize = true;
            this.PositionLabel.Location = new System.Drawing.Point(24, 137);
            this.PositionLabel.Name = "PositionLabel";
            this.PositionLabel.Size = new System.Drawing.Size(123, 13);
            this.PositionLabel.TabIndex = 8;
            this.PositionLabel.Text = "Project Contact Position:";
            // 
            // EmailLabel
            // 
            this.EmailLabel.AutoSize = true;
            this.EmailLabel.Location = new System.Drawing.Point(36, 111);
            this.EmailLabel.Name = "EmailLabel";
            this.EmailLabel.Size = new System.Drawing.Size(111, 13);
            this.EmailLabel.TabIndex = 6;
            this.EmailLabel.Text = "Project Contact Email:";
            // 
            // PhoneLabel
            // 
            this.PhoneLabel.AutoSize = true;
            this.PhoneLabel.Location = new System.Drawing.Point(20, 85);
            this.PhoneLabel.Name = "PhoneLabel";
            this.PhoneLabel.Size = new System.Drawing.Size(127, 13);
            this.PhoneLabel.TabIndex = 4;
            this.PhoneLabel.Text = "Project Contact Phone #:";
            // 
            // NameTextBox
            // 
            this.NameTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.NameTextBox.Location = new System.Drawing.Point(152, 53);
            this.NameTextBox.Name = "NameTextBox";
            this.NameTextBox.Size = new System.Drawing.Size(298, 20);
            this.NameTextBox.TabIndex = 1;
            // 
            // Namelabel
            // 
            this.Namelabel.AutoSize = true;
            this.Namelabel.Location = new System.Drawing.Point(109, 56);
            this.Namelabel.Name = "Namelabel";
            this.Namelabel.Size = new System.Drawing.Size(38, 13);
            this.Namelabel.TabIndex = 2;
            this.Namelabel.Text = "Name:";
            // 
            // ContactListBox
            // 
            this.ContactListBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.ContactListBox.FormattingEnabled = true;
            this.ContactListBox.Location = new System.Drawing.Point(7, 20);
            this.ContactListBox.Name = "ContactListBox";
            this.ContactListBox.Size = new System.Drawing.Size(237, 472);
            this.ContactListBox.Sorted = true;
            this.ContactListBox.TabIndex = 0;
            this.ContactListBox.SelectedIndexChanged += new System.EventHandler(this.ContactListBox_SelectedIndexChanged);
            // 
            // ContactInformationUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ContactInformationGroupBox);
            this.Name = "ContactInformationUserControl";
            this.Size = new System.Drawing.Size(718, 501);
            this.ContactInformationGroupBox.ResumeLayout(false);
            this.ContactGroupBox.ResumeLayout(false);
            this.ContactGroupBox.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox ContactInformationGroupBox;
        private System.Windows.Forms.GroupBox ContactGroupBox;
        private System.Windows.Forms.ListBox ContactListBox;
        private System.Windows.Forms.Label PositionLabel;
        private System.Windows.Forms.Label EmailLabel;
        private System.Windows.Forms.Label PhoneLabel;
        private System.Windows.Forms.TextBox NameTextBox;
        private System.Windows.Forms.Label Namelabel;
        private System.Windows.Forms.Button SaveChangesButton;
        private System.Windows.Forms.TextBox CommentsTextBox;
        private System.Windows.Forms.Label CommentLabel;
        private System.Windows.Forms.Button AddContactButton;
        private System.Windows.Forms.TextBox PositionTextBox;
        private System.Windows.Forms.TextBox EmailTextBox;
        private System.Windows.Forms.TextBox PhoneTextBox;
        private System.Windows.Forms.Label Msglabel;
        private System.Windows.Forms.Button ClearFieldsButton;

    }
}
