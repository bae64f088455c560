namespace TagCheckerTool
{
    partial class PanelStripDetailsForm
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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PanelStripDetailsForm));
            this.PanelNameLabel = new System.Windows.Forms.Label();
            this.PanelNameDataLabel = new System.Windows.Forms.Label();
            this.MELRADEXProjectLabel = new System.Windows.Forms.Label();
            this.CommentsLabel = new System.Windows.Forms.Label();
            this.CommentsTextBox = new System.Windows.Forms.TextBox();
            this.CancelButton = new System.Windows.Forms.Button();
            this.OkButton = new System.Windows.Forms.Button();
            this.DeleteButton = new System.Windows.Forms.Button();
            this.StripNameDataLabel = new System.Windows.Forms.Label();
            this.StripLabelName = new System.Windows.Forms.Label();
            this.stripRevsLabel = new System.Windows.Forms.Label();
            this.MELRADEXProjectTextBox = new System.Windows.Forms.TextBox();
            this.PanelStripGridView = new System.Windows.Forms.DataGridView();
            this.RevisionCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ProjectCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.JobNumberCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.RequestorCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.RevisionDateCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.IFCDateCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ConstructionDateCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.AsBuiltDateCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DetailTypeLabel = new System.Windows.Forms.Label();
            this.DetailTypeDataLabel = new System.Windows.Forms.Label();
            this.dataGridViewButtonColumn1 = new System.Windows.Forms.DataGridViewButtonColumn();
            this.DeleteRevision = new System.Windows.Forms.DataGridViewButtonColumn();
            ((System.ComponentModel.ISupportInitialize)(this.PanelStripGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // PanelNameLabel
            // 
            this.PanelNameLabel.AutoSize = true;
            this.PanelNameLabel.Location = new System.Drawing.Point(57, 69);
            this.PanelNameLabel.Name = "PanelNameLabel";
            this.PanelNameLabel.Size = new System.Drawing.Size(71, 13);
            this.PanelNameLabel.TabIndex = 0;
            this.PanelNameLabel.Text = "Panel Name: ";
            // 
            // PanelNameDataLabel
            // 
            this.PanelNameDataLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.PanelNameDataLabel.Location = new System.Drawing.Point(134, 69);
            this.PanelNameDataLabel.Name = "PanelNameDataLabel";
            this.PanelNameDataLabel.Size = new System.Drawing.Size(712, 13);
            this.PanelNameDataLabel.TabIndex = 1;
            // 
            // MELRADEXProjectLabel
            // 
            this.MELRADEXProjectLabel.AutoSize = true;
            this.MELRADEXProjectLabel.Location = new System.Drawing.Point(12, 35);
            this.MELRADEXProjectLabel.Name = "MELRADEXProjectLabel";
            this.MELRADEXProjectLabel.Size = new System.Drawing.Size(116, 13);
            this.MELRADEXProjectLabel.TabIndex = 2;
            this.MELRADEXProjectLabel.Text = "Originating MELRADEX Project:";
            // 
            // CommentsLabel
            // 
            this.CommentsLabel.AutoSize = true;
            this.CommentsLabel.Location = new System.Drawing.Point(12, 332);
            this.CommentsLabel.Name = "CommentsLabel";
            this.CommentsLabel.Size = new System.Drawing.Size(83, 13);
            this.CommentsLabel.TabIndex = 11;
            this.CommentsLabel.Text = "Strip Comments:";
            // 
            // CommentsTextBox
            // 
            this.CommentsTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.CommentsTextBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.CommentsTextBox.Location = new System.Drawing.Point(12, 348);
            this.CommentsTextBox.Multiline = true;
            this.CommentsTextBox.Name = "CommentsTextBox";
            this.CommentsTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.CommentsTextBox.Size = new System.Drawing.Size(848, 80);
            this.CommentsTextBox.TabIndex = 22;
            this.CommentsTextBox.TextChanged += new System.EventHandler(this.CommentsTextBox_TextChanged);
            // 
            // CancelButton
            // 
            this.CancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.CancelButton.Location = new System.Drawing.Point(785, 435);
            this.CancelButton.Name = "CancelButton";
            this.CancelButton.Size = new System.Drawing.Size(75, 28);
            this.CancelButton.TabIndex = 23;
            this.CancelButton.Text = "Cancel";
            this.CancelButton.UseVisualStyleBackColor = true;
            this.CancelButton.Click += new System.EventHandler(this.CancelButton_Click);
            // 
            // OkButton
            // 
            this.OkButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.OkButton.Location = new System.Drawing.Point(704, 435);
            this.OkButton.Name = "OkButton";
            this.OkButton.Size = new System.Drawing.Size(75, 28);
            this.OkButton.TabIndex = 24;
            this.OkButton.Text = "Save";
            this.OkButton.UseVisualStyleBackColor = true;
            this.OkButton.Click += new System.EventHandler(this.OkButton_Click);
            // 
            // DeleteButton
            // 
            this.DeleteButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.DeleteButton.Location = new System.Drawing.Point(12, 434);
            this.DeleteButton.Name = "DeleteButton";
            this.DeleteButton.Size = new System.Drawing.Size(95, 28);
            this.DeleteButton.TabIndex = 25;
            this.DeleteButton.Text = "Delete Strip";
            this.DeleteButton.UseVisualStyleBackColor = true;
            this.DeleteButton.Visible = false;
            this.DeleteButton.Click += new System.EventHandler(this.DeleteButton_Click);
            // 
            // StripNameDataLabel
            // 
            this.StripNameDataLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.StripNameDataLabel.Location = new System.Drawing.Point(134, 93);
            this.StripNameDataLabel.Name = "StripNameDataLabel";
            this.StripNameDataLabel.Size = new System.Drawing.Size(709, 13);
            this.StripNameDataLabel.TabIndex = 29;
            // 
            // StripLabelName
            // 
            this.StripLabelName.AutoSize = true;
            this.StripLabelName.Location = new System.Drawing.Point(63, 93);
            this.StripLabelName.Name = "StripLabelName";
            this.StripLabelName.Size = new System.Drawing.Size(65, 13);
            this.StripLabelName.TabIndex = 28;
            this.StripLabelName.Text = "Strip Name: ";
            // 
            // stripRevsLabel
            // 
            this.stripRevsLabel.AutoSize = true;
            this.stripRevsLabel.Location = new System.Drawing.Point(12, 125);
            this.stripRevsLabel.Name = "stripRevsLabel";
            this.stripRevsLabel.Size = new System.Drawing.Size(80, 13);
            this.stripRevsLabel.TabIndex = 30;
            this.stripRevsLabel.Text = "Strip Revisions:";
            // 
            // MELRADEXProjectTextBox
            // 
            this.MELRADEXProjectTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.MELRADEXProjectTextBox.Location = new System.Drawing.Point(134, 32);
            this.MELRADEXProjectTextBox.Name = "MELRADEXProjectTextBox";
            this.MELRADEXProjectTextBox.ReadOnly = true;
            this.MELRADEXProjectTextBox.Size = new System.Drawing.Size(712, 20);
            this.MELRADEXProjectTextBox.TabIndex = 33;
            // 
            // PanelStripGridView
            // 
            this.PanelStripGridView.AllowUserToAddRows = false;
            this.PanelStripGridView.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.PanelStripGridView.BackgroundColor = System.Drawing.Color.White;
            this.PanelStripGridView.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.EnableWithoutHeaderText;
            this.PanelStripGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.PanelStripGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.DeleteRevision,
            this.RevisionCol,
            this.ProjectCol,
            this.JobNumberCol,
            this.RequestorCol,
            this.RevisionDateCol,
            this.IFCDateCol,
            this.ConstructionDateCol,
            this.AsBuiltDateCol});
            this.PanelStripGridView.Location = new System.Drawing.Point(15, 141);
            this.PanelStripGridView.Name = "PanelStripGridView";
            this.PanelStripGridView.RowHeadersVisible = false;
            this.PanelStripGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.PanelStripGridView.Size = new System.Drawing.Size(848, 173);
            this.PanelStripGridView.TabIndex = 34;
            this.PanelStripGridView.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.PanelStripGridView_CellContentClick);
            // 
            // RevisionCol
            // 
            this.RevisionCol.HeaderText = "Revision";
            this.RevisionCol.Name = "RevisionCol";
            this.RevisionCol.ReadOnly = true;
            this.RevisionCol.Width = 55;
            // 
            // ProjectCol
            // 
            this.ProjectCol.HeaderText = "Project";
            this.ProjectCol.Name = "ProjectCol";
            this.ProjectCol.ReadOnly = true;
            // 
            // JobNumberCol
            // 
            this.JobNumberCol.HeaderText = "Job #";
            this.JobNumberCol.Name = "JobNumberCol";
            this.JobNumberCol.ReadOnly = true;
            this.JobNumberCol.Width = 40;
            // 
            // RequestorCol
            // 
            this.RequestorCol.HeaderText = "Requestor";
            this.RequestorCol.Name = "RequestorCol";
            this.RequestorCol.ReadOnly = true;
            this.RequestorCol.Width = 80;
            // 
            // RevisionDateCol
            // 
            this.RevisionDateCol.HeaderText = "Revision Date";
            this.RevisionDateCol.Name = "RevisionDateCol";
            this.RevisionDateCol.ReadOnly = true;
            this.RevisionDateCol.Width = 130;
            // 
            // IFCDateCol
            // 
            this.IFCDateCol.HeaderText = "IFC Date";
            this.IFCDateCol.Name = "IFCDateCol";
            this.IFCDateCol.Width = 130;
            // 
            // ConstructionDateCol
            // 
            this.ConstructionDateCol.HeaderText = "Construction Date";
            this.ConstructionDateCol.Name = "ConstructionDateCol";
            this.ConstructionDateCol.Width = 130;
            // 
            // AsBuiltDateCol
            // 
            this.AsBuiltDateCol.HeaderText = "As-Built Date";
            this.AsBuiltDateCol.Name = "AsBuiltDateCol";
            this.AsBuiltDateCol.Width = 130;
            // 
            // DetailTypeLabel
            // 
            this.DetailTypeLabel.AutoSize = true;
            this.DetailTypeLabel.Location = new System.Drawing.Point(67, 9);
            this.DetailTypeLabel.Name = "DetailTypeLabel";
            this.DetailTypeLabel.Size = new System.Drawing.Size(61, 13);
            this.DetailTypeLabel.TabIndex = 35;
            this.DetailTypeLabel.Text = "Detail Type";
            // 
            // DetailTypeDataLabel
            // 
            this.DetailTypeDataLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.DetailTypeDataLabel.Location = new System.Drawing.Point(134, 9);
            this.DetailTypeDataLabel.Name = "DetailTypeDataLabel";
            this.DetailTypeDataLabel.Size = new System.Drawing.Size(712, 13);
            this.DetailTypeDataLabel.TabIndex = 36;
            // 
            // dataGridViewButtonColumn1
            // 
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.NullValue = "Delete";
            this.dataGridViewButtonColumn1.DefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridViewButtonColumn1.HeaderText = "";
            this.dataGridViewButtonColumn1.Name = "dataGridViewButtonColumn1";
            this.dataGridViewButtonColumn1.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewButtonColumn1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.dataGridViewButtonColumn1.Width = 50;
            // 
            // DeleteRevision
            // 
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.NullValue = "Delete";
            this.DeleteRevision.DefaultCellStyle = dataGridViewCellStyle2;
            this.DeleteRevision.HeaderText = "";
            this.DeleteRevision.Name = "DeleteRevision";
            this.DeleteRevision.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.DeleteRevision.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.DeleteRevision.Width = 50;
            // 
            // PanelStripDetailsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(872, 472);
            this.ControlBox = false;
            this.Controls.Add(this.DetailTypeDataLabel);
            this.Controls.Add(this.DetailTypeLabel);
            this.Controls.Add(this.PanelStripGridView);
            this.Controls.Add(this.MELRADEXProjectTextBox);
            this.Controls.Add(this.stripRevsLabel);
            this.Controls.Add(this.StripNameDataLabel);
            this.Controls.Add(this.StripLabelName);
            this.Controls.Add(this.DeleteButton);
            this.Controls.Add(this.OkButton);
            this.Controls.Add(this.CancelButton);
            this.Controls.Add(this.CommentsTextBox);
            this.Controls.Add(this.CommentsLabel);
            this.Controls.Add(this.MELRADEXProjectLabel);
            this.Controls.Add(this.PanelNameDataLabel);
            this.Controls.Add(this.PanelNameLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PanelStripDetailsForm";
            this.Text = "Beacon - Panel Strip Information";
            ((System.ComponentModel.ISupportInitialize)(this.PanelStripGridView)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label PanelNameLabel;
        private System.Windows.Forms.Label PanelNameDataLabel;
        private System.Windows.Forms.Label MELRADEXProjectLabel;
        private System.Windows.Forms.Label CommentsLabel;
        private System.Windows.Forms.TextBox CommentsTextBox;
        private System.Windows.Forms.Button CancelButton;
        private System.Windows.Forms.Button OkButton;
        private System.Windows.Forms.Button DeleteButton;
        private System.Windows.Forms.Label StripNameDataLabel;
        private System.Windows.Forms.Label StripLabelName;
        private System.Windows.Forms.Label stripRevsLabel;
        private System.Windows.Forms.TextBox MELRADEXProjectTextBox;
        private System.Windows.Forms.DataGridView PanelStripGridView;
        private System.Windows.Forms.Label DetailTypeLabel;
        private System.Windows.Forms.Label DetailTypeDataLabel;
        private System.Windows.Forms.DataGridViewButtonColumn dataGridViewButtonColumn1;
        private System.Windows.Forms.DataGridViewButtonColumn DeleteRevision;
        private System.Windows.Forms.DataGridViewTextBoxColumn RevisionCol;
        private System.Windows.Forms.DataGridViewTextBoxColumn ProjectCol;
        private System.Windows.Forms.DataGridViewTextBoxColumn JobNumberCol;
        private System.Windows.Forms.DataGridViewTextBoxColumn RequestorCol;
        private System.Windows.Forms.DataGridViewTextBoxColumn RevisionDateCol;
        private System.Windows.Forms.DataGridViewTextBoxColumn IFCDateCol;
        private System.Windows.Forms.DataGridViewTextBoxColumn ConstructionDateCol;
        private System.Windows.Forms.DataGridViewTextBoxColumn AsBuiltDateCol;
    }
}
