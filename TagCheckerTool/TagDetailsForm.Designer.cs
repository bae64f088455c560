namespace TagCheckerTool
{
    partial class TagDetailsForm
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TagDetailsForm));
            this.NameLabel = new System.Windows.Forms.Label();
            this.NameDataLabel = new System.Windows.Forms.Label();
            this.MELRADEXProjectLabel = new System.Windows.Forms.Label();
            this.LoopServiceLabel = new System.Windows.Forms.Label();
            this.IFCForecastedDateLabel = new System.Windows.Forms.Label();
            this.ConstructionForecastedDateLabel = new System.Windows.Forms.Label();
            this.RevisionForecastedDateLabel = new System.Windows.Forms.Label();
            this.MELRADEXUserIDLabel = new System.Windows.Forms.Label();
            this.AdministratorIDLabel = new System.Windows.Forms.Label();
            this.RevisionDateStampLabel = new System.Windows.Forms.Label();
            this.CommentsLabel = new System.Windows.Forms.Label();
            this.MELRADEXProjectTextBox = new System.Windows.Forms.TextBox();
            this.LoopServiceTextBox = new System.Windows.Forms.TextBox();
            this.MELRADEXUserIDTextBox = new System.Windows.Forms.TextBox();
            this.AdministratorIDDataLabel = new System.Windows.Forms.Label();
            this.RevisionDateStampDataLabel = new System.Windows.Forms.Label();
            this.CommentsTextBox = new System.Windows.Forms.TextBox();
            this.TagDetailCancelButton = new System.Windows.Forms.Button();
            this.OkButton = new System.Windows.Forms.Button();
            this.JobNumberLabel = new System.Windows.Forms.Label();
            this.JobNumberTextBox = new System.Windows.Forms.TextBox();
            this.IFCForecastedDateTimePicker = new System.Windows.Forms.DateTimePicker();
            this.ConstructionForecastedDateTimePicker = new System.Windows.Forms.DateTimePicker();
            this.RevisionForecastedDateTimePicker = new System.Windows.Forms.DateTimePicker();
            this.SuspendLayout();
            // 
            // NameLabel
            // 
            this.NameLabel.AutoSize = true;
            this.NameLabel.Location = new System.Drawing.Point(119, 8);
            this.NameLabel.Name = "NameLabel";
            this.NameLabel.Size = new System.Drawing.Size(41, 13);
            this.NameLabel.TabIndex = 0;
            this.NameLabel.Text = "Name: ";
            // 
            // NameDataLabel
            // 
            this.NameDataLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.NameDataLabel.Location = new System.Drawing.Point(159, 9);
            this.NameDataLabel.Name = "NameDataLabel";
            this.NameDataLabel.Size = new System.Drawing.Size(297, 17);
            this.NameDataLabel.TabIndex = 1;
            // 
            // MELRADEXProjectLabel
            // 
            this.MELRADEXProjectLabel.AutoSize = true;
            this.MELRADEXProjectLabel.Location = new System.Drawing.Point(40, 32);
            this.MELRADEXProjectLabel.Name = "MELRADEXProjectLabel";
            this.MELRADEXProjectLabel.Size = new System.Drawing.Size(116, 13);
            this.MELRADEXProjectLabel.TabIndex = 2;
            this.MELRADEXProjectLabel.Text = "Originating MELRADEX Project:";
            // 
            // LoopServiceLabel
            // 
            this.LoopServiceLabel.AutoSize = true;
            this.LoopServiceLabel.Location = new System.Drawing.Point(83, 88);
            this.LoopServiceLabel.Name = "LoopServiceLabel";
            this.LoopServiceLabel.Size = new System.Drawing.Size(73, 13);
            this.LoopServiceLabel.TabIndex = 3;
            this.LoopServiceLabel.Text = "Loop Service:";
            // 
            // IFCForecastedDateLabel
            // 
            this.IFCForecastedDateLabel.AutoSize = true;
            this.IFCForecastedDateLabel.Location = new System.Drawing.Point(48, 114);
            this.IFCForecastedDateLabel.Name = "IFCForecastedDateLabel";
            this.IFCForecastedDateLabel.Size = new System.Drawing.Size(108, 13);
            this.IFCForecastedDateLabel.TabIndex = 5;
            this.IFCForecastedDateLabel.Text = "IFC Forecasted Date:";
            // 
            // ConstructionForecastedDateLabel
            // 
            this.ConstructionForecastedDateLabel.AutoSize = true;
            this.ConstructionForecastedDateLabel.Location = new System.Drawing.Point(5, 142);
            this.ConstructionForecastedDateLabel.Name = "ConstructionForecastedDateLabel";
            this.ConstructionForecastedDateLabel.Size = new System.Drawing.Size(151, 13);
            this.ConstructionForecastedDateLabel.TabIndex = 6;
            this.ConstructionForecastedDateLabel.Text = "Construction Forecasted Date:";
            // 
            // RevisionForecastedDateLabel
            // 
            this.RevisionForecastedDateLabel.AutoSize = true;
            this.RevisionForecastedDateLabel.Location = new System.Drawing.Point(23, 172);
            this.RevisionForecastedDateLabel.Name = "RevisionForecastedDateLabel";
            this.RevisionForecastedDateLabel.Size = new System.Drawing.Size(133, 13);
            this.RevisionForecastedDateLabel.TabIndex = 7;
            this.RevisionForecastedDateLabel.Text = "Revision Forecasted Date:";
            // 
            // MELRADEXUserIDLabel
            // 
            this.MELRADEXUserIDLabel.AutoSize = true;
            this.MELRADEXUserIDLabel.Location = new System.Drawing.Point(90, 195);
            this.MELRADEXUserIDLabel.Name = "MELRADEXUserIDLabel";
            this.MELRADEXUserIDLabel.Size = new System.Drawing.Size(66, 13);
            this.MELRADEXUserIDLabel.TabIndex = 8;
            this.MELRADEXUserIDLabel.Text = "MELRADEX User ID:";
            // 
            // AdministratorIDLabel
            // 
            this.AdministratorIDLabel.AutoSize = true;
            this.AdministratorIDLabel.Location = new System.Drawing.Point(72, 221);
            this.AdministratorIDLabel.Name = "AdministratorIDLabel";
            this.AdministratorIDLabel.Size = new System.Drawing.Size(84, 13);
            this.AdministratorIDLabel.TabIndex = 9;
            this.AdministratorIDLabel.Text = "Administrator ID:";
            // 
            // RevisionDateStampLabel
            // 
            this.RevisionDateStampLabel.AutoSize = true;
            this.RevisionDateStampLabel.Location = new System.Drawing.Point(46, 244);
            this.RevisionDateStampLabel.Name = "RevisionDateStampLabel";
            this.RevisionDateStampLabel.Size = new System.Drawing.Size(110, 13);
            this.RevisionDateStampLabel.TabIndex = 10;
            this.RevisionDateStampLabel.Text = "Revision Date Stamp:";
            // 
            // CommentsLabel
            // 
            this.CommentsLabel.AutoSize = true;
            this.CommentsLabel.Location = new System.Drawing.Point(97, 266);
            this.CommentsLabel.Name = "CommentsLabel";
            this.CommentsLabel.Size = new System.Drawing.Size(59, 13);
            this.CommentsLabel.TabIndex = 11;
            this.CommentsLabel.Text = "Comments:";
            // 
            // MELRADEXProjectTextBox
            // 
            this.MELRADEXProjectTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.MELRADEXProjectTextBox.Location = new System.Drawing.Point(165, 29);
            this.MELRADEXProjectTextBox.Name = "MELRADEXProjectTextBox";
            this.MELRADEXProjectTextBox.Size = new System.Drawing.Size(298, 20);
            this.MELRADEXProjectTextBox.TabIndex = 12;
            // 
            // LoopServiceTextBox
            // 
            this.LoopServiceTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.LoopServiceTextBox.Location = new System.Drawing.Point(165, 85);
            this.LoopServiceTextBox.Name = "LoopServiceTextBox";
            this.LoopServiceTextBox.Size = new System.Drawing.Size(298, 20);
            this.LoopServiceTextBox.TabIndex = 13;
            // 
            // MELRADEXUserIDTextBox
            // 
            this.MELRADEXUserIDTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.MELRADEXUserIDTextBox.Enabled = false;
            this.MELRADEXUserIDTextBox.Location = new System.Drawing.Point(165, 193);
            this.MELRADEXUserIDTextBox.Name = "MELRADEXUserIDTextBox";
            this.MELRADEXUserIDTextBox.Size = new System.Drawing.Size(298, 20);
            this.MELRADEXUserIDTextBox.TabIndex = 19;
            // 
            // AdministratorIDDataLabel
            // 
            this.AdministratorIDDataLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.AdministratorIDDataLabel.Location = new System.Drawing.Point(168, 220);
            this.AdministratorIDDataLabel.Name = "AdministratorIDDataLabel";
            this.AdministratorIDDataLabel.Size = new System.Drawing.Size(295, 14);
            this.AdministratorIDDataLabel.TabIndex = 20;
            // 
            // RevisionDateStampDataLabel
            // 
            this.RevisionDateStampDataLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.RevisionDateStampDataLabel.Location = new System.Drawing.Point(162, 240);
            this.RevisionDateStampDataLabel.Name = "RevisionDateStampDataLabel";
            this.RevisionDateStampDataLabel.Size = new System.Drawing.Size(295, 23);
            this.RevisionDateStampDataLabel.TabIndex = 21;
            // 
            // CommentsTextBox
            // 
            this.CommentsTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.CommentsTextBox.Location = new System.Drawing.Point(157, 266);
            this.CommentsTextBox.Multiline = true;
            this.CommentsTextBox.Name = "CommentsTextBox";
            this.CommentsTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.CommentsTextBox.Size = new System.Drawing.Size(306, 117);
            this.CommentsTextBox.TabIndex = 22;
            // 
            // TagDetailCancelButton
            // 
            this.TagDetailCancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.TagDetailCancelButton.Location = new System.Drawing.Point(388, 389);
            this.TagDetailCancelButton.Name = "TagDetailCancelButton";
            this.TagDetailCancelButton.Size = new System.Drawing.Size(75, 23);
            this.TagDetailCancelButton.TabIndex = 23;
            this.TagDetailCancelButton.Text = "Cancel";
            this.TagDetailCancelButton.UseVisualStyleBackColor = true;
            this.TagDetailCancelButton.Click += new System.EventHandler(this.CancelButton_Click);
            // 
            // OkButton
            // 
            this.OkButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.OkButton.Location = new System.Drawing.Point(307, 389);
            this.OkButton.Name = "OkButton";
            this.OkButton.Size = new System.Drawing.Size(75, 23);
            this.OkButton.TabIndex = 24;
            this.OkButton.Text = "Ok";
            this.OkButton.UseVisualStyleBackColor = true;
            this.OkButton.Click += new System.EventHandler(this.OkButton_Click);
            // 
            // JobNumberLabel
            // 
            this.JobNumberLabel.AutoSize = true;
            this.JobNumberLabel.Location = new System.Drawing.Point(89, 63);
            this.JobNumberLabel.Name = "JobNumberLabel";
            this.JobNumberLabel.Size = new System.Drawing.Size(67, 13);
            this.JobNumberLabel.TabIndex = 25;
            this.JobNumberLabel.Text = "Job Number:";
            // 
            // JobNumberTextBox
            // 
            this.JobNumberTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.JobNumberTextBox.Location = new System.Drawing.Point(165, 56);
            this.JobNumberTextBox.Name = "JobNumberTextBox";
            this.JobNumberTextBox.Size = new System.Drawing.Size(298, 20);
            this.JobNumberTextBox.TabIndex = 26;
            // 
            // IFCForecastedDateTimePicker
            // 
            this.IFCForecastedDateTimePicker.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.IFCForecastedDateTimePicker.CustomFormat = "MMM dd, yyyy";
            this.IFCForecastedDateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.IFCForecastedDateTimePicker.Location = new System.Drawing.Point(165, 110);
            this.IFCForecastedDateTimePicker.Name = "IFCForecastedDateTimePicker";
            this.IFCForecastedDateTimePicker.Size = new System.Drawing.Size(125, 20);
            this.IFCForecastedDateTimePicker.TabIndex = 27;
            // 
            // ConstructionForecastedDateTimePicker
            // 
            this.ConstructionForecastedDateTimePicker.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ConstructionForecastedDateTimePicker.CustomFormat = "MMM dd, yyyy";
            this.ConstructionForecastedDateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.ConstructionForecastedDateTimePicker.Location = new System.Drawing.Point(165, 138);
            this.ConstructionForecastedDateTimePicker.Name = "ConstructionForecastedDateTimePicker";
            this.ConstructionForecastedDateTimePicker.Size = new System.Drawing.Size(125, 20);
            this.ConstructionForecastedDateTimePicker.TabIndex = 28;
            // 
            // RevisionForecastedDateTimePicker
            // 
            this.RevisionForecastedDateTimePicker.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.RevisionForecastedDateTimePicker.CustomFormat = "MMM dd, yyyy";
            this.RevisionForecastedDateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.RevisionForecastedDateTimePicker.Location = new System.Drawing.Point(165, 165);
            this.RevisionForecastedDateTimePicker.Name = "RevisionForecastedDateTimePicker";
            this.RevisionForecastedDateTimePicker.Size = new System.Drawing.Size(125, 20);
            this.RevisionForecastedDateTimePicker.TabIndex = 29;
            // 
            // TagDetailsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(477, 418);
            this.Controls.Add(this.RevisionForecastedDateTimePicker);
            this.Controls.Add(this.ConstructionForecastedDateTimePicker);
            this.Controls.Add(this.IFCForecastedDateTimePicker);
            this.Controls.Add(this.JobNumberTextBox);
            this.Controls.Add(this.JobNumberLabel);
            this.Controls.Add(this.OkButton);
            this.Controls.Add(this.TagDetailCancelButton);
            this.Controls.Add(this.CommentsTextBox);
            this.Controls.Add(this.RevisionDateStampDataLabel);
            this.Controls.Add(this.AdministratorIDDataLabel);
            this.Controls.Add(this.MELRADEXUserIDTextBox);
            this.Controls.Add(this.LoopServiceTextBox);
            this.Controls.Add(this.MELRADEXProjectTextBox);
            this.Controls.Add(this.CommentsLabel);
            this.Controls.Add(this.RevisionDateStampLabel);
            this.Controls.Add(this.AdministratorIDLabel);
            this.Controls.Add(this.MELRADEXUserIDLabel);
            this.Controls.Add(this.RevisionForecastedDateLabel);
            this.Controls.Add(this.ConstructionForecastedDateLabel);
            this.Controls.Add(this.IFCForecastedDateLabel);
            this.Controls.Add(this.LoopServiceLabel);
            this.Controls.Add(this.MELRADEXProjectLabel);
            this.Controls.Add(this.NameDataLabel);
            this.Controls.Add(this.NameLabel);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "TagDetailsForm";
            this.Text = "Beacon - Tag Details";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label NameLabel;
        private System.Windows.Forms.Label NameDataLabel;
        private System.Windows.Forms.Label MELRADEXProjectLabel;
        private System.Windows.Forms.Label LoopServiceLabel;
        private System.Windows.Forms.Label IFCForecastedDateLabel;
        private System.Windows.Forms.Label ConstructionForecastedDateLabel;
        private System.Windows.Forms.Label RevisionForecastedDateLabel;
        private System.Windows.Forms.Label MELRADEXUserIDLabel;
        private System.Windows.Forms.Label AdministratorIDLabel;
        private System.Windows.Forms.Label RevisionDateStampLabel;
        private System.Windows.Forms.Label CommentsLabel;
        private System.Windows.Forms.TextBox MELRADEXProjectTextBox;
        private System.Windows.Forms.TextBox LoopServiceTextBox;
        private System.Windows.Forms.TextBox MELRADEXUserIDTextBox;
        private System.Windows.Forms.Label AdministratorIDDataLabel;
        private System.Windows.Forms.Label RevisionDateStampDataLabel;
        private System.Windows.Forms.TextBox CommentsTextBox;
        private System.Windows.Forms.Button TagDetailCancelButton;
        private System.Windows.Forms.Button OkButton;
        private System.Windows.Forms.Label JobNumberLabel;
        private System.Windows.Forms.TextBox JobNumberTextBox;
        private System.Windows.Forms.DateTimePicker IFCForecastedDateTimePicker;
        private System.Windows.Forms.DateTimePicker ConstructionForecastedDateTimePicker;
        private System.Windows.Forms.DateTimePicker RevisionForecastedDateTimePicker;
    }
}
