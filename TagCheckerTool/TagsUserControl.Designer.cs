namespace TagCheckerTool
{
    partial class TagsUserControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TagsUserControl));
            this.ConfigurationAuditMessagesPanel = new System.Windows.Forms.Panel();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.SourceGroupBox = new System.Windows.Forms.GroupBox();
            this.cmdGetTags = new System.Windows.Forms.Button();
            this.Label1 = new System.Windows.Forms.Label();
            this.txtUDF = new System.Windows.Forms.TextBox();
            this.lblSourceProject = new System.Windows.Forms.Label();
            this.txtFilter = new System.Windows.Forms.TextBox();
            this.lblFilter = new System.Windows.Forms.Label();
            this.cboSourceProject = new System.Windows.Forms.ComboBox();
            this.TargetGroupBox = new System.Windows.Forms.GroupBox();
            this.cboTargetProject = new System.Windows.Forms.ComboBox();
            this.lblTargetProject = new System.Windows.Forms.Label();
            this.settingsGroupBox = new System.Windows.Forms.GroupBox();
            this.outputTypeComboBox = new System.Windows.Forms.ComboBox();
            this.mcaOutputPathbutton = new System.Windows.Forms.Button();
            this.outputTypeLabel = new System.Windows.Forms.Label();
            this.clearDuplicatesCheckBox = new System.Windows.Forms.CheckBox();
            this.MergeByRevIDcheckBox = new System.Windows.Forms.CheckBox();
            this.MergebyRevNoCheckbox = new System.Windows.Forms.CheckBox();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.lblProgress = new System.Windows.Forms.Label();
            this.Label3 = new System.Windows.Forms.Label();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.tagSourceDataGridView = new System.Windows.Forms.DataGridView();
            this.TagNameCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.RevCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.SpecCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.TagCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lblSourceTagCount = new System.Windows.Forms.Label();
            this.resultsFolderButton = new System.Windows.Forms.Button();
            this.cmdStop = new System.Windows.Forms.Button();
            this.cmdReport = new System.Windows.Forms.Button();
            this.cmdRemoveAll = new System.Windows.Forms.Button();
            this.lblTargetTagCount = new System.Windows.Forms.Label();
            this.tagTargetDataGridView = new System.Windows.Forms.DataGridView();
            this.tagNameCol1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.revCol1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.specCol1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tagCol1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cmdRemove = new System.Windows.Forms.Button();
            this.cmdAdd = new System.Windows.Forms.Button();
            this.ConfigurationAuditMessagesPanel.SuspendLayout();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.SourceGroupBox.SuspendLayout();
            this.TargetGroupBox.SuspendLayout();
            this.settingsGroupBox.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tagSourceDataGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tagTargetDataGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // ConfigurationAuditMessagesPanel
            // 
            this.ConfigurationAuditMessagesPanel.Controls.Add(this.splitContainer2);
            this.ConfigurationAuditMessagesPanel.Controls.Add(this.progressBar);
            this.ConfigurationAuditMessagesPanel.Controls.Add(this.lblProgress);
            this.ConfigurationAuditMessagesPanel.Controls.Add(this.Label3);
            this.ConfigurationAuditMessagesPanel.Controls.Add(this.splitContainer1);
            this.ConfigurationAuditMessagesPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ConfigurationAuditMessagesPanel.Location = new System.Drawing.Point(0, 0);
            this.ConfigurationAuditMessagesPanel.Name = "ConfigurationAuditMessagesPanel";
            this.ConfigurationAuditMessagesPanel.Size = new System.Drawing.Size(632, 483);
            this.ConfigurationAuditMessagesPanel.TabIndex = 0;
            // 
            // splitContainer2
            // 
            this.splitContainer2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainer2.Location = new System.Drawing.Point(12, 3);
            this.splitContainer2.Name = "splitContainer2";
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.SourceGroupBox);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.TargetGroupBox);
            this.splitContainer2.Panel2.Controls.Add(this.settingsGroupBox);
            this.splitContainer2.Size = new System.Drawing.Size(617, 142);
            this.splitContainer2.SplitterDistance = 275;
            this.splitContainer2.TabIndex = 85;
            // 
            // SourceGroupBox
            // 
            this.SourceGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.SourceGroupBox.Controls.Add(this.cmdGetTags);
            this.SourceGroupBox.Controls.Add(this.Label1);
            this.SourceGroupBox.Controls.Add(this.txtUDF);
            this.SourceGroupBox.Controls.Add(this.lblSourceProject);
            this.SourceGroupBox.Controls.Add(this.txtFilter);
            this.SourceGroupBox.Controls.Add(this.lblFilter);
            this.SourceGroupBox.Controls.Add(this.cboSourceProject);
            this.SourceGroupBox.Location = new System.Drawing.Point(3, 3);
            this.SourceGroupBox.Name = "SourceGroupBox";
            this.SourceGroupBox.Size = new System.Drawing.Size(269, 133);
            this.SourceGroupBox.TabIndex = 83;
            this.SourceGroupBox.TabStop = false;
            this.SourceGroupBox.Text = "Source";
            // 
            // cmdGetTags
            // 
            this.cmdGetTags.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdGetTags.BackColor = System.Drawing.SystemColors.Control;
            this.cmdGetTags.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmdGetTags.Location = new System.Drawing.Point(133, 102);
            this.cmdGetTags.Name = "cmdGetTags";
            this.cmdGetTags.Size = new System.Drawing.Size(130, 25);
            this.cmdGetTags.TabIndex = 33;
            this.cmdGetTags.Text = "Retrieve Tags";
            this.cmdGetTags.UseVisualStyleBackColor = false;
            this.cmdGetTags.Click += new System.EventHandler(this.cmdGetTags_Click);
            // 
            // Label1
            // 
            this.Label1.BackColor = System.Drawing.SystemColors.Control;
            this.Label1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Label1.Location = new System.Drawing.Point(6, 61);
            this.Label1.Name = "Label1";
            this.Label1.Size = new System.Drawing.Size(80, 17);
            this.Label1.TabIndex = 35;
            this.Label1.Text = "Admin M/C/R:";
            this.Label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtUDF
            // 
            this.txtUDF.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtUDF.BackColor = System.Drawing.SystemColors.Window;
            this.txtUDF.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtUDF.Location = new System.Drawing.Point(92, 61);
            this.txtUDF.Name = "txtUDF";
            this.txtUDF.Size = new System.Drawing.Size(171, 20);
            this.txtUDF.TabIndex = 34;
            // 
            // lblSourceProject
            // 
            this.lblSourceProject.AutoSize = true;
            this.lblSourceProject.Location = new System.Drawing.Point(43, 18);
            this.lblSourceProject.Name = "lblSourceProject";
            this.lblSourceProject.Size = new System.Drawing.Size(43, 13);
            this.lblSourceProject.TabIndex = 61;
            this.lblSourceProject.Text = "Project:";
            this.lblSourceProject.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // txtFilter
            // 
            this.txtFilter.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtFilter.BackColor = System.Drawing.SystemColors.Window;
            this.txtFilter.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtFilter.Location = new System.Drawing.Point(92, 38);
            this.txtFilter.Name = "txtFilter";
            this.txtFilter.Size = new System.Drawing.Size(171, 20);
            this.txtFilter.TabIndex = 32;
            // 
            // lblFilter
            // 
            this.lblFilter.AutoSize = true;
            this.lblFilter.Location = new System.Drawing.Point(6, 41);
            this.lblFilter.Name = "lblFilter";
            this.lblFilter.Size = new System.Drawing.Size(80, 13);
            this.lblFilter.TabIndex = 60;
            this.lblFilter.Text = "Tagname Filter:";
            this.lblFilter.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // cboSourceProject
            // 
            this.cboSourceProject.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cboSourceProject.BackColor = System.Drawing.SystemColors.Window;
            this.cboSourceProject.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboSourceProject.ForeColor = System.Drawing.SystemColors.WindowText;
            this.cboSourceProject.Location = new System.Drawing.Point(92, 15);
            this.cboSourceProject.Name = "cboSourceProject";
            this.cboSourceProject.Size = new System.Drawing.Size(171, 21);
            this.cboSourceProject.TabIndex = 31;
            this.cboSourceProject.SelectedIndexChanged += new System.EventHandler(this.cboSourceProject_SelectedIndexChanged);
            // 
            // TargetGroupBox
            // 
            this.TargetGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TargetGroupBox.Controls.Add(this.cboTargetProject);
            this.TargetGroupBox.Controls.Add(this.lblTargetProject);
            this.TargetGroupBox.Location = new System.Drawing.Point(3, 3);
            this.TargetGroupBox.Name = "TargetGroupBox";
            this.TargetGroupBox.Size = new System.Drawing.Size(332, 58);
            this.TargetGroupBox.TabIndex = 84;
            this.TargetGroupBox.TabStop = false;
            this.TargetGroupBox.Text = "Target";
            // 
            // cboTargetProject
            // 
            this.cboTargetProject.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cboTargetProject.BackColor = System.Drawing.SystemColors.Window;
            this.cboTargetProject.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboTargetProject.ForeColor = System.Drawing.SystemColors.WindowText;
            this.cboTargetProject.Location = new System.Drawing.Point(55, 15);
            this.cboTargetProject.Name = "cboTargetProject";
            this.cboTargetProject.Size = new System.Drawing.Size(271, 21);
            this.cboTargetProject.TabIndex = 38;
            this.cboTargetProject.TextChanged += new System.EventHandler(this.cboTargetProject_TextChanged);
            // 
            // lblTargetProject
            // 
            this.lblTargetProject.AutoSize = true;
            this.lblTargetProject.Location = new System.Drawing.Point(6, 18);
            this.lblTargetProject.Name = "lblTargetProject";
            this.lblTargetProject.Size = new System.Drawing.Size(43, 13);
            this.lblTargetProject.TabIndex = 62;
            this.lblTargetProject.Text = "Project:";
            this.lblTargetProject.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // settingsGroupBox
            // 
            this.settingsGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.settingsGroupBox.Controls.Add(this.outputTypeComboBox);
            this.settingsGroupBox.Controls.Add(this.mcaOutputPathbutton);
            this.settingsGroupBox.Controls.Add(this.outputTypeLabel);
            this.settingsGroupBox.Controls.Add(this.clearDuplicatesCheckBox);
            this.settingsGroupBox.Controls.Add(this.MergeByRevIDcheckBox);
            this.settingsGroupBox.Controls.Add(this.MergebyRevNoCheckbox);
            this.settingsGroupBox.Location = new System.Drawing.Point(3, 62);
            this.settingsGroupBox.Name = "settingsGroupBox";
            this.settingsGroupBox.Size = new System.Drawing.Size(332, 80);
            this.settingsGroupBox.TabIndex = 59;
            this.settingsGroupBox.TabStop = false;
            this.settingsGroupBox.Text = "Settings";
            // 
            // outputTypeComboBox
            // 
            this.outputTypeComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.outputTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.outputTypeComboBox.FormattingEnabled = true;
            this.outputTypeComboBox.Location = new System.Drawing.Point(235, 14);
            this.outputTypeComboBox.Name = "outputTypeComboBox";
            this.outputTypeComboBox.Size = new System.Drawing.Size(87, 21);
            this.outputTypeComboBox.TabIndex = 60;
            // 
            // mcaOutputPathbutton
            // 
            this.mcaOutputPathbutton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.mcaOutputPathbutton.BackColor = System.Drawing.SystemColors.Control;
            this.mcaOutputPathbutton.ForeColor = System.Drawing.SystemColors.ControlText;
            this.mcaOutputPathbutton.Location = new System.Drawing.Point(224, 48);
            this.mcaOutputPathbutton.Name = "mcaOutputPathbutton";
            this.mcaOutputPathbutton.Size = new System.Drawing.Size(98, 25);
            this.mcaOutputPathbutton.TabIndex = 65;
            this.mcaOutputPathbutton.Text = "Set Output Path";
            this.mcaOutputPathbutton.UseVisualStyleBackColor = false;
            this.mcaOutputPathbutton.Click += new System.EventHandler(this.mcaOutputPathbutton_Click);
            // 
            // outputTypeLabel
            // 
            this.outputTypeLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.outputTypeLabel.AutoSize = true;
            this.outputTypeLabel.Location = new System.Drawing.Point(163, 19);
            this.outputTypeLabel.Name = "outputTypeLabel";
            this.outputTypeLabel.Size = new System.Drawing.Size(66, 13);
            this.outputTypeLabel.TabIndex = 59;
            this.outputTypeLabel.Text = "Output Type";
            // 
            // clearDuplicatesCheckBox
            // 
            this.clearDuplicatesCheckBox.AutoSize = true;
            this.clearDuplicatesCheckBox.Location = new System.Drawing.Point(11, 18);
            this.clearDuplicatesCheckBox.Name = "clearDuplicatesCheckBox";
            this.clearDuplicatesCheckBox.Size = new System.Drawing.Size(103, 17);
            this.clearDuplicatesCheckBox.TabIndex = 56;
            this.clearDuplicatesCheckBox.Text = "Clear Duplicates";
            this.clearDuplicatesCheckBox.UseVisualStyleBackColor = true;
            this.clearDuplicatesCheckBox.CheckedChanged += new System.EventHandler(this.clearDuplicatesCheckBox_CheckedChanged);
            // 
            // MergeByRevIDcheckBox
            // 
            this.MergeByRevIDcheckBox.AutoSize = true;
            this.MergeByRevIDcheckBox.Enabled = false;
            this.MergeByRevIDcheckBox.Location = new System.Drawing.Point(11, 57);
            this.MergeByRevIDcheckBox.Name = "MergeByRevIDcheckBox";
            this.MergeByRevIDcheckBox.Size = new System.Drawing.Size(105, 17);
            this.MergeByRevIDcheckBox.TabIndex = 58;
            this.MergeByRevIDcheckBox.Text = "Merge By RevID";
            this.MergeByRevIDcheckBox.UseVisualStyleBackColor = true;
            this.MergeByRevIDcheckBox.Click += new System.EventHandler(this.MergeByRevIDcheckBox_Click);
            this.MergeByRevIDcheckBox.CheckedChanged += new System.EventHandler(this.MergeByRevIDcheckBox_CheckedChanged);
            // 
            // MergebyRevNoCheckbox
            // 
            this.MergebyRevNoCheckbox.AutoSize = true;
            this.MergebyRevNoCheckbox.Checked = true;
            this.MergebyRevNoCheckbox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.MergebyRevNoCheckbox.Location = new System.Drawing.Point(11, 37);
            this.MergebyRevNoCheckbox.Name = "MergebyRevNoCheckbox";
            this.MergebyRevNoCheckbox.Size = new System.Drawing.Size(107, 17);
            this.MergebyRevNoCheckbox.TabIndex = 57;
            this.MergebyRevNoCheckbox.Text = "Merge by RevNo";
            this.MergebyRevNoCheckbox.UseVisualStyleBackColor = true;
            this.MergebyRevNoCheckbox.Click += new System.EventHandler(this.MergebyRevNoCheckbox_Click);
            this.MergebyRevNoCheckbox.CheckedChanged += new System.EventHandler(this.MergebyRevNoCheckbox_CheckedChanged);
            // 
            // progressBar
            // 
            this.progressBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.progressBar.Location = new System.Drawing.Point(73, 155);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(546, 23);
            this.progressBar.TabIndex = 82;
            // 
            // lblProgress
            // 
            this.lblProgress.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblProgress.BackColor = System.Drawing.SystemColors.Control;
            this.lblProgress.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblProgress.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblProgress.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblProgress.Location = new System.Drawing.Point(12, 181);
            this.lblProgress.Name = "lblProgress";
            this.lblProgress.Size = new System.Drawing.Size(604, 18);
            this.lblProgress.TabIndex = 81;
            this.lblProgress.Text = "XXX of XXX";
            this.lblProgress.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // Label3
            // 
            this.Label3.BackColor = System.Drawing.SystemColors.Control;
            this.Label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Label3.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Label3.Location = new System.Drawing.Point(2, 155);
            this.Label3.Name = "Label3";
            this.Label3.Size = new System.Drawing.Size(67, 17);
            this.Label3.TabIndex = 80;
            this.Label3.Text = "Progress:";
            this.Label3.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainer1.Location = new System.Drawing.Point(9, 210);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.tagSourceDataGridView);
            this.splitContainer1.Panel1.Controls.Add(this.lblSourceTagCount);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.resultsFolderButton);
            this.splitContainer1.Panel2.Controls.Add(this.cmdStop);
            this.splitContainer1.Panel2.Controls.Add(this.cmdReport);
            this.splitContainer1.Panel2.Controls.Add(this.cmdRemoveAll);
            this.splitContainer1.Panel2.Controls.Add(this.lblTargetTagCount);
            this.splitContainer1.Panel2.Controls.Add(this.tagTargetDataGridView);
            this.splitContainer1.Panel2.Controls.Add(this.cmdRemove);
            this.splitContainer1.Panel2.Controls.Add(this.cmdAdd);
            this.splitContainer1.Size = new System.Drawing.Size(610, 270);
            this.splitContainer1.SplitterDistance = 275;
            this.splitContainer1.TabIndex = 66;
            // 
            // tagSourceDataGridView
            // 
            this.tagSourceDataGridView.AllowUserToAddRows = false;
            this.tagSourceDataGridView.AllowUserToDeleteRows = false;
            this.tagSourceDataGridView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tagSourceDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.tagSourceDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.TagNameCol,
            this.RevCol,
            this.SpecCol,
            this.TagCol});
            this.tagSourceDataGridView.Location = new System.Drawing.Point(3, 3);
            this.tagSourceDataGridView.Name = "tagSourceDataGridView";
            this.tagSourceDataGridView.ReadOnly = true;
            this.tagSourceDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.tagSourceDataGridView.Size = new System.Drawing.Size(269, 246);
            this.tagSourceDataGridView.TabIndex = 63;
            // 
            // TagNameCol
            // 
            this.TagNameCol.HeaderText = "Tag Name";
            this.TagNameCol.Name = "tagNameCol";
            this.TagNameCol.ReadOnly = true;
            // 
            // RevCol
            // 
            this.RevCol.HeaderText = "Rev";
            this.RevCol.Name = "RevCol";
            this.RevCol.ReadOnly = true;
            // 
            // SpecCol
            // 
            this.SpecCol.HeaderText = "Spec";
            this.SpecCol.Name = "SpecCol";
            this.SpecCol.ReadOnly = true;
            // 
            // TagCol
            // 
            this.TagCol.HeaderText = "Component ID";
            this.TagCol.Name = "tagCol";
            this.TagCol.ReadOnly = true;
            // 
            // lblSourceTagCount
            // 
            this.lblSourceTagCount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblSourceTagCount.BackColor = System.Drawing.SystemColors.Control;
            this.lblSourceTagCount.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblSourceTagCount.Location = new System.Drawing.Point(3, 252);
            this.lblSourceTagCount.Name = "lblSourceTagCount";
            this.lblSourceTagCount.Size = new System.Drawing.Size(263, 17);
            this.lblSourceTagCount.TabIndex = 54;
            this.lblSourceTagCount.Text = "0 tags in the Source list.";
            // 
            // resultsFolderButton
            // 
            this.resultsFolderButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.resultsFolderButton.Location = new System.Drawing.Point(3, 185);
            this.resultsFolderButton.Name = "resultsFolderButton";
            this.resultsFolderButton.Size = new System.Drawing.Size(98, 34);
            this.resultsFolderButton.TabIndex = 61;
            this.resultsFolderButton.Text = "Open Results Folder";
            this.resultsFolderButton.UseVisualStyleBackColor = true;
            this.resultsFolderButton.Click += new System.EventHandler(this.resultsFolderButton_Click);
            // 
            // cmdStop
            // 
            this.cmdStop.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cmdStop.BackColor = System.Drawing.SystemColors.Control;
            this.cmdStop.Enabled = false;
            this.cmdStop.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmdStop.Image = ((System.Drawing.Image)(resources.GetObject("cmdStop.Image")));
            this.cmdStop.Location = new System.Drawing.Point(3, 225);
            this.cmdStop.Name = "cmdStop";
            this.cmdStop.Size = new System.Drawing.Size(98, 25);
            this.cmdStop.TabIndex = 45;
            this.cmdStop.UseVisualStyleBackColor = false;
            this.cmdStop.Click += new System.EventHandler(this.cmdStop_Click);
            // 
            // cmdReport
            // 
            this.cmdReport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cmdReport.BackColor = System.Drawing.SystemColors.Control;
            this.cmdReport.Enabled = false;
            this.cmdReport.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmdReport.Location = new System.Drawing.Point(3, 154);
            this.cmdReport.Name = "cmdReport";
            this.cmdReport.Size = new System.Drawing.Size(98, 25);
            this.cmdReport.TabIndex = 44;
            this.cmdReport.Text = "Analyze";
            this.cmdReport.UseVisualStyleBackColor = false;
            this.cmdReport.Click += new System.EventHandler(this.cmdReport_Click);
            // 
            // cmdRemoveAll
            // 
            this.cmdRemoveAll.BackColor = System.Drawing.SystemColors.Control;
            this.cmdRemoveAll.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmdRemoveAll.Location = new System.Drawing.Point(3, 80);
            this.cmdRemoveAll.Name = "cmdRemoveAll";
            this.cmdRemoveAll.Size = new System.Drawing.Size(98, 38);
            this.cmdRemoveAll.TabIndex = 41;
            this.cmdRemoveAll.Text = "Remove All From Target";
            this.cmdRemoveAll.UseVisualStyleBackColor = false;
            this.cmdRemoveAll.Click += new System.EventHandler(this.cmdRemoveAll_Click);
            // 
            // lblTargetTagCount
            // 
            this.lblTargetTagCount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblTargetTagCount.BackColor = System.Drawing.SystemColors.Control;
            this.lblTargetTagCount.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblTargetTagCount.Location = new System.Drawing.Point(107, 252);
            this.lblTargetTagCount.Name = "lblTargetTagCount";
            this.lblTargetTagCount.Size = new System.Drawing.Size(240, 17);
            this.lblTargetTagCount.TabIndex = 55;
            this.lblTargetTagCount.Text = "0 tags in the Target list.";
            // 
            // tagTargetDataGridView
            // 
            this.tagTargetDataGridView.AllowUserToAddRows = false;
            this.tagTargetDataGridView.AllowUserToDeleteRows = false;
            this.tagTargetDataGridView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tagTargetDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.tagTargetDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.tagNameCol1,
            this.revCol1,
            this.specCol1,
            this.tagCol1});
            this.tagTargetDataGridView.Location = new System.Drawing.Point(107, 3);
            this.tagTargetDataGridView.Name = "tagTargetDataGridView";
            this.tagTargetDataGridView.ReadOnly = true;
            this.tagTargetDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.tagTargetDataGridView.Size = new System.Drawing.Size(221, 246);
            this.tagTargetDataGridView.TabIndex = 64;
            // 
            // tagNameCol1
            // 
            this.tagNameCol1.HeaderText = "Tag Name";
            this.tagNameCol1.Name = "tagNameCol1";
            this.tagNameCol1.ReadOnly = true;
            // 
            // revCol1
            // 
            this.revCol1.HeaderText = "Rev";
            this.revCol1.Name = "RevCol1";
            this.revCol1.ReadOnly = true;
            // 
            // specCol1
            // 
            this.specCol1.HeaderText = "Spec";
            this.specCol1.Name = "SpecCol1";
            this.specCol1.ReadOnly = true;
            // 
            // tagCol1
            // 
            this.tagCol1.HeaderText = "Component ID";
            this.tagCol1.Name = "tagCol1";
            this.tagCol1.ReadOnly = true;
            // 
            // cmdRemove
            // 
            this.cmdRemove.BackColor = System.Drawing.SystemColors.Control;
            this.cmdRemove.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmdRemove.Location = new System.Drawing.Point(3, 52);
            this.cmdRemove.Name = "cmdRemove";
            this.cmdRemove.Size = new System.Drawing.Size(98, 25);
            this.cmdRemove.TabIndex = 43;
            this.cmdRemove.Text = "<<";
            this.cmdRemove.UseVisualStyleBackColor = false;
            this.cmdRemove.Click += new System.EventHandler(this.cmdRemove_Click);
            // 
            // cmdAdd
            // 
            this.cmdAdd.BackColor = System.Drawing.SystemColors.Control;
            this.cmdAdd.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmdAdd.Location = new System.Drawing.Point(3, 24);
            this.cmdAdd.Name = "cmdAdd";
            this.cmdAdd.Size = new System.Drawing.Size(98, 25);
            this.cmdAdd.TabIndex = 42;
            this.cmdAdd.Text = ">>";
            this.cmdAdd.UseVisualStyleBackColor = false;
            this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
            // 
            // TagsUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ConfigurationAuditMessagesPanel);
            this.Name = "TagsUserControl";
            this.Size = new System.Drawing.Size(632, 483);
            this.ConfigurationAuditMessagesPanel.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.ResumeLayout(false);
            this.SourceGroupBox.ResumeLayout(false);
            this.SourceGroupBox.PerformLayout();
            this.TargetGroupBox.ResumeLayout(false);
            this.TargetGroupBox.PerformLayout();
            this.settingsGroupBox.ResumeLayout(false);
            this.settingsGroupBox.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tagSourceDataGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tagTargetDataGridView)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel ConfigurationAuditMessagesPanel;
        private System.Windows.Forms.TextBox txtUDF;
        private System.Windows.Forms.Button cmdGetTags;
        private System.Windows.Forms.TextBox txtFilter;
        private System.Windows.Forms.ComboBox cboSourceProject;
        private System.Windows.Forms.Label Label1;
        private System.Windows.Forms.ComboBox cboTargetProject;
        private System.Windows.Forms.Label lblSourceTagCount;
        private System.Windows.Forms.Label lblTargetTagCount;
        private System.Windows.Forms.CheckBox clearDuplicatesCheckBox;
        private System.Windows.Forms.GroupBox settingsGroupBox;
        private System.Windows.Forms.CheckBox MergeByRevIDcheckBox;
        private System.Windows.Forms.CheckBox MergebyRevNoCheckbox;
        private System.Windows.Forms.Label lblFilter;
        private System.Windows.Forms.Label lblSourceProject;
        private System.Windows.Forms.Label lblTargetProject;
        private System.Windows.Forms.DataGridView tagSourceDataGridView;
        private System.Windows.Forms.Button cmdStop;
        private System.Windows.Forms.Button cmdReport;
        private System.Windows.Forms.Button cmdAdd;
        private System.Windows.Forms.DataGridView tagTargetDataGridView;
        private System.Windows.Forms.Button cmdRemove;
        private System.Windows.Forms.Button cmdRemoveAll;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.Button mcaOutputPathbutton;
        private System.Windows.Forms.ProgressBar progressBar;
        private System.Windows.Forms.Label lblProgress;
        private System.Windows.Forms.Label Label3;
        private System.Windows.Forms.ComboBox outputTypeComboBox;
        private System.Windows.Forms.Label outputTypeLabel;
        private System.Windows.Forms.DataGridViewTextBoxColumn TagNameCol;
        private System.Windows.Forms.DataGridViewTextBoxColumn RevCol;
        private System.Windows.Forms.DataGridViewTextBoxColumn SpecCol;
        private System.Windows.Forms.DataGridViewTextBoxColumn TagCol;
        private System.Windows.Forms.DataGridViewTextBoxColumn tagNameCol1;
        private System.Windows.Forms.DataGridViewTextBoxColumn revCol1;
        private System.Windows.Forms.DataGridViewTextBoxColumn specCol1;
        private System.Windows.Forms.DataGridViewTextBoxColumn tagCol1;
        private System.Windows.Forms.Button resultsFolderButton;
        private System.Windows.Forms.GroupBox TargetGroupBox;
        private System.Windows.Forms.GroupBox SourceGroupBox;
        private System.Windows.Forms.SplitContainer splitContainer2;
    }
}
