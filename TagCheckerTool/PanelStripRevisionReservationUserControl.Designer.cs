namespace TagCheckerTool
{
    partial class PanelStripRevisionReservationUserControl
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
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle17 = new System.Windows.Forms.DataGridViewCellStyle();
            this.PanelStripGroupBox = new System.Windows.Forms.GroupBox();
            this.PanelStripsScrollablePanel = new System.Windows.Forms.Panel();
            this.searchInProgressLabel = new System.Windows.Forms.Label();
            this.PanelStripDataGridView = new System.Windows.Forms.DataGridView();
            this.SoftButton = new System.Windows.Forms.DataGridViewButtonColumn();
            this.HardButton = new System.Windows.Forms.DataGridViewButtonColumn();
            this.DetailsButton = new DataGridViewDisableButtonColumn();
            this.PanelName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.StripName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Project = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Revisions = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PanelID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.StripID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.panel1 = new System.Windows.Forms.Panel();
            this.totalRecordCountLabel = new System.Windows.Forms.Label();
            this.PanelStripRevisionReservationInfoGroupBox = new System.Windows.Forms.GroupBox();
            this.PanelStripRevReqDataGridView = new System.Windows.Forms.DataGridView();
            this.PanelRevReqContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pasteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.PanelStripRequestStatusGroupBox = new System.Windows.Forms.GroupBox();
            this.ImportButton = new System.Windows.Forms.Button();
            this.SubmitButton = new System.Windows.Forms.Button();
            this.ExportPanelStripRequestStatusWindow = new System.Windows.Forms.Button();
            this.PanelStripRequestStatusTextBox = new System.Windows.Forms.TextBox();
            this.ignoreWarningsCheckbox = new System.Windows.Forms.CheckBox();
            this.SavePanelStripRequestStatusDialog = new System.Windows.Forms.SaveFileDialog();
            this.SearchFilterGroupBox = new System.Windows.Forms.GroupBox();
            this.StopSearchButton = new System.Windows.Forms.Button();
            this.PanelFilterComboBox = new System.Windows.Forms.ComboBox();
            this.ApplyFilterButton = new System.Windows.Forms.Button();
            this.PanelFilterTextBox = new System.Windows.Forms.TextBox();
            this.ProjectFilterComboBox = new System.Windows.Forms.ComboBox();
            this.EndDateFilterDateTimePicker = new System.Windows.Forms.DateTimePicker();
            this.StartDateFilterdateTimePicker = new System.Windows.Forms.DateTimePicker();
            this.PanelStatusLabel = new System.Windows.Forms.Label();
            this.PanelFilterLabel = new System.Windows.Forms.Label();
            this.ProjectFilterLabel = new System.Windows.Forms.Label();
            this.EndDateFilterLabel = new System.Windows.Forms.Label();
            this.StartDateFilterLabel = new System.Windows.Forms.Label();
            this.searchCompleteTimer = new System.Windows.Forms.Timer(this.components);
            this.Number = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DeleteRow = new System.Windows.Forms.DataGridViewButtonColumn();
            this.PanelNameCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.StripNameCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.RevNum = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Category = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.JobNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ProjectCol = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.IFCDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ConstructionDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.AsBuiltDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.MELRADEXUser = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Comment = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.melradexPanelID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.melradexStripID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.imageFlag = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.splitPanelStripRevision = new System.Windows.Forms.SplitContainer();
            this.PanelStripGroupBox.SuspendLayout();
            this.PanelStripsScrollablePanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PanelStripDataGridView)).BeginInit();
            this.panel1.SuspendLayout();
            this.PanelStripRevisionReservationInfoGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PanelStripRevReqDataGridView)).BeginInit();
            this.PanelRevReqContextMenuStrip.SuspendLayout();
            this.PanelStripRequestStatusGroupBox.SuspendLayout();
            this.SearchFilterGroupBox.SuspendLayout();
            this.splitPanelStripRevision.Panel1.SuspendLayout();
            this.splitPanelStripRevision.Panel2.SuspendLayout();
            this.splitPanelStripRevision.SuspendLayout();
            this.SuspendLayout();
            // 
            // PanelStripGroupBox
            // 
            this.PanelStripGroupBox.Controls.Add(this.PanelStripsScrollablePanel);
            this.PanelStripGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PanelStripGroupBox.Location = new System.Drawing.Point(0, 0);
            this.PanelStripGroupBox.Name = "PanelStripGroupBox";
            this.PanelStripGroupBox.Size = new System.Drawing.Size(565, 180);
            this.PanelStripGroupBox.TabIndex = 0;
            this.PanelStripGroupBox.TabStop = false;
            this.PanelStripGroupBox.Text = "Panels / Strips";
            // 
            // PanelStripsScrollablePanel
            // 
            this.PanelStripsScrollablePanel.AutoScroll = true;
            this.PanelStripsScrollablePanel.Controls.Add(this.searchInProgressLabel);
            this.PanelStripsScrollablePanel.Controls.Add(this.PanelStripDataGridView);
            this.PanelStripsScrollablePanel.Controls.Add(this.panel1);
            this.PanelStripsScrollablePanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PanelStripsScrollablePanel.Location = new System.Drawing.Point(3, 16);
            this.PanelStripsScrollablePanel.Name = "PanelStripsScrollablePanel";
            this.PanelStripsScrollablePanel.Size = new System.Drawing.Size(559, 161);
            this.PanelStripsScrollablePanel.TabIndex = 0;
            // 
            // searchInProgressLabel
            // 
            this.searchInProgressLabel.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.searchInProgressLabel.BackColor = System.Drawing.Color.SkyBlue;
            this.searchInProgressLabel.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.searchInProgressLabel.Image = global::TagCheckerTool.Properties.Resources.Loader2;
            this.searchInProgressLabel.Location = new System.Drawing.Point(239, 48);
            this.searchInProgressLabel.Name = "searchInProgressLabel";
            this.searchInProgressLabel.Size = new System.Drawing.Size(68, 68);
            this.searchInProgressLabel.TabIndex = 1;
            this.searchInProgressLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.searchInProgressLabel.Visible = false;
            // 
            // PanelStripDataGridView
            // 
            this.PanelStripDataGridView.AllowUserToAddRows = false;
            this.PanelStripDataGridView.AllowUserToDeleteRows = false;
            this.PanelStripDataGridView.BackgroundColor = System.Drawing.Color.White;
            this.PanelStripDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.PanelStripDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.SoftButton,
            this.HardButton,
            this.DetailsButton,
            this.PanelName,
            this.StripName,
            this.Project,
            this.Revisions,
            this.PanelID,
            this.StripID});
            this.PanelStripDataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PanelStripDataGridView.Location = new System.Drawing.Point(0, 13);
            this.PanelStripDataGridView.MultiSelect = false;
            this.PanelStripDataGridView.Name = "PanelStripDataGridView";
            this.PanelStripDataGridView.ReadOnly = true;
            this.PanelStripDataGridView.Size = new System.Drawing.Size(559, 148);
            this.PanelStripDataGridView.TabIndex = 0;
            this.PanelStripDataGridView.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.PanelStripDataGridView_ColumnHeaderMouseClick);
            this.PanelStripDataGridView.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.PanelStripDataGridView_CellClick);
            // 
            // SoftButton
            // 
            this.SoftButton.FillWeight = 20F;
            this.SoftButton.HeaderText = "Book All";
            this.SoftButton.Name = "SoftButton";
            this.SoftButton.ReadOnly = true;
            this.SoftButton.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.SoftButton.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.SoftButton.Width = 58;
            // 
            // HardButton
            // 
            this.HardButton.FillWeight = 20F;
            this.HardButton.HeaderText = "Book All";
            this.HardButton.Name = "HardButton";
            this.HardButton.ReadOnly = true;
            this.HardButton.Width = 59;
            // 
            // DetailsButton
            // 
            this.DetailsButton.FillWeight = 20F;
            this.DetailsButton.HeaderText = "";
            this.DetailsButton.Name = "DetailsButton";
            this.DetailsButton.ReadOnly = true;
            this.DetailsButton.Text = "Details";
            this.DetailsButton.ToolTipText = "View/Edit Loop Details";
            this.DetailsButton.Width = 58;
            // 
            // PanelName
            // 
            this.PanelName.FillWeight = 60F;
            this.PanelName.HeaderText = "Panel Name";
            this.PanelName.Name = "PanelName";
            this.PanelName.ReadOnly = true;
            this.PanelName.Width = 174;
            // 
            // StripName
            // 
            this.StripName.FillWeight = 60F;
            this.StripName.HeaderText = "Strip Name";
            this.StripName.Name = "StripName";
            this.StripName.ReadOnly = true;
            this.StripName.Width = 175;
            // 
            // Project
            // 
            this.Project.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Project.FillWeight = 50F;
            this.Project.HeaderText = "Project";
            this.Project.Name = "Project";
            this.Project.ReadOnly = true;
            // 
            // Revisions
            // 
            this.Revisions.HeaderText = "Revisions (All Projects)";
            this.Revisions.Name = "Revisions";
            this.Revisions.ReadOnly = true;
            this.Revisions.Visible = false;
            // 
            // PanelID
            // 
            this.PanelID.HeaderText = "";
            this.PanelID.Name = "PanelID";
            this.PanelID.ReadOnly = true;
            this.PanelID.Visible = false;
            this.PanelID.Width = 10;
            // 
            // StripID
            // 
            this.StripID.HeaderText = "";
            this.StripID.Name = "StripID";
            this.StripID.ReadOnly = true;
            this.StripID.Visible = false;
            this.StripID.Width = 10;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.totalRecordCountLabel);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(559, 13);
            this.panel1.TabIndex = 2;
            // 
            // totalRecordCountLabel
            // 
            this.totalRecordCountLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.totalRecordCountLabel.Location = new System.Drawing.Point(0, 0);
            this.totalRecordCountLabel.Name = "totalRecordCountLabel";
            this.totalRecordCountLabel.Size = new System.Drawing.Size(559, 13);
            this.totalRecordCountLabel.TabIndex = 0;
            this.totalRecordCountLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // PanelStripRevisionReservationInfoGroupBox
            // 
            this.PanelStripRevisionReservationInfoGroupBox.Controls.Add(this.PanelStripRevReqDataGridView);
            this.PanelStripRevisionReservationInfoGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PanelStripRevisionReservationInfoGroupBox.Location = new System.Drawing.Point(0, 0);
            this.PanelStripRevisionReservationInfoGroupBox.Name = "PanelStripRevisionReservationInfoGroupBox";
            this.PanelStripRevisionReservationInfoGroupBox.Size = new System.Drawing.Size(565, 214);
            this.PanelStripRevisionReservationInfoGroupBox.TabIndex = 1;
            this.PanelStripRevisionReservationInfoGroupBox.TabStop = false;
            this.PanelStripRevisionReservationInfoGroupBox.Text = "Panel Strip Revisions";
            // 
            // PanelStripRevReqDataGridView
            // 
            this.PanelStripRevReqDataGridView.AllowUserToAddRows = false;
            this.PanelStripRevReqDataGridView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.PanelStripRevReqDataGridView.BackgroundColor = System.Drawing.Color.White;
            this.PanelStripRevReqDataGridView.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.EnableWithoutHeaderText;
            this.PanelStripRevReqDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.PanelStripRevReqDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Number,
            this.DeleteRow,
            this.PanelNameCol,
            this.StripNameCol,
            this.RevNum,
            this.Category,
            this.JobNumber,
            this.ProjectCol,
            this.IFCDate,
            this.ConstructionDate,
            this.AsBuiltDate,
            this.MELRADEXUser,
            this.Comment,
            this.melradexPanelID,
            this.melradexStripID,
            this.imageFlag});
            this.PanelStripRevReqDataGridView.ContextMenuStrip = this.PanelRevReqContextMenuStrip;
            this.PanelStripRevReqDataGridView.Location = new System.Drawing.Point(3, 16);
            this.PanelStripRevReqDataGridView.Name = "PanelStripRevReqDataGridView";
            this.PanelStripRevReqDataGridView.Size = new System.Drawing.Size(558, 194);
            this.PanelStripRevReqDataGridView.TabIndex = 2;
            this.PanelStripRevReqDataGridView.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.PanelStripRevReqDataGridView_CellValueChanged);
            this.PanelStripRevReqDataGridView.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.PanelStripRevReqDataGridView_ColumnHeaderMouseClick);
            this.PanelStripRevReqDataGridView.RowPostPaint += new System.Windows.Forms.DataGridViewRowPostPaintEventHandler(this.PanelStripRevReqDataGridView_RowPostPaint);
            this.PanelStripRevReqDataGridView.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.PanelStripRevReqDataGridView_CellValidating);
            this.PanelStripRevReqDataGridView.RowsAdded += new System.Windows.Forms.DataGridViewRowsAddedEventHandler(this.PanelStripRevReqDataGridView_RowsAdded);
            this.PanelStripRevReqDataGridView.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.PanelStripRevReqDataGridView_CellClick);
            this.PanelStripRevReqDataGridView.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.PanelStripRevReqDataGridView_EditingControlShowing);
            this.PanelStripRevReqDataGridView.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.PanelStripRevReqDataGridView_DataError);
            this.PanelStripRevReqDataGridView.RowsRemoved += new System.Windows.Forms.DataGridViewRowsRemovedEventHandler(this.PanelStripRevReqDataGridView_RowsRemoved);
            // 
            // PanelRevReqContextMenuStrip
            // 
            this.PanelRevReqContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.copyToolStripMenuItem,
            this.pasteToolStripMenuItem});
            this.PanelRevReqContextMenuStrip.Name = "PanelRevReqContextMenuStrip";
            this.PanelRevReqContextMenuStrip.Size = new System.Drawing.Size(145, 48);
            // 
            // copyToolStripMenuItem
            // 
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            this.copyToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.C | System.Windows.Forms.Keys.Control)));
            this.copyToolStripMenuItem.Size = new System.Drawing.Size(144, 22);
            this.copyToolStripMenuItem.Text = "Copy";
            this.copyToolStripMenuItem.Click += new System.EventHandler(this.copyToolStripMenuItem_Click);
            // 
            // pasteToolStripMenuItem
            // 
            this.pasteToolStripMenuItem.Name = "pasteToolStripMenuItem";
            this.pasteToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.V | System.Windows.Forms.Keys.Control)));
            this.pasteToolStripMenuItem.Size = new System.Drawing.Size(144, 22);
            this.pasteToolStripMenuItem.Text = "Paste";
            this.pasteToolStripMenuItem.Click += new System.EventHandler(this.pasteToolStripMenuItem_Click);
            // 
            // PanelStripRequestStatusGroupBox
            // 
            this.PanelStripRequestStatusGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.PanelStripRequestStatusGroupBox.Controls.Add(this.ImportButton);
            this.PanelStripRequestStatusGroupBox.Controls.Add(this.SubmitButton);
            this.PanelStripRequestStatusGroupBox.Controls.Add(this.ExportPanelStripRequestStatusWindow);
            this.PanelStripRequestStatusGroupBox.Controls.Add(this.PanelStripRequestStatusTextBox);
            this.PanelStripRequestStatusGroupBox.Controls.Add(this.ignoreWarningsCheckbox);
            this.PanelStripRequestStatusGroupBox.Location = new System.Drawing.Point(3, 404);
            this.PanelStripRequestStatusGroupBox.Name = "PanelStripRequestStatusGroupBox";
            this.PanelStripRequestStatusGroupBox.Size = new System.Drawing.Size(781, 129);
            this.PanelStripRequestStatusGroupBox.TabIndex = 2;
            this.PanelStripRequestStatusGroupBox.TabStop = false;
            this.PanelStripRequestStatusGroupBox.Text = "Panel / Strip Request Status";
            // 
            // ImportButton
            // 
            this.ImportButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ImportButton.Location = new System.Drawing.Point(614, 44);
            this.ImportButton.Name = "ImportButton";
            this.ImportButton.Size = new System.Drawing.Size(161, 25);
            this.ImportButton.TabIndex = 8;
            this.ImportButton.Text = "Import Strip Revisions";
            this.ImportButton.UseVisualStyleBackColor = true;
            this.ImportButton.Click += new System.EventHandler(this.ImportButton_Click);
            // 
            // SubmitButton
            // 
            this.SubmitButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.SubmitButton.Enabled = false;
            this.SubmitButton.Location = new System.Drawing.Point(614, 15);
            this.SubmitButton.Name = "SubmitButton";
            this.SubmitButton.Size = new System.Drawing.Size(161, 25);
            this.SubmitButton.TabIndex = 7;
            this.SubmitButton.Text = "Submit Verified Strip Revs";
            this.SubmitButton.UseVisualStyleBackColor = true;
            this.SubmitButton.Click += new System.EventHandler(this.SubmitButton_Click);
            // 
            // ExportPanelStripRequestStatusWindow
            // 
            this.ExportPanelStripRequestStatusWindow.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ExportPanelStripRequestStatusWindow.Location = new System.Drawing.Point(614, 73);
            this.ExportPanelStripRequestStatusWindow.Name = "ExportPanelStripRequestStatusWindow";
            this.ExportPanelStripRequestStatusWindow.Size = new System.Drawing.Size(161, 25);
            this.ExportPanelStripRequestStatusWindow.TabIndex = 6;
            this.ExportPanelStripRequestStatusWindow.Text = "Export Status";
            this.ExportPanelStripRequestStatusWindow.UseVisualStyleBackColor = true;
            this.ExportPanelStripRequestStatusWindow.Click += new System.EventHandler(this.ExportPanelStripRequestStatusWindow_Click);
            // 
            // PanelStripRequestStatusTextBox
            // 
            this.PanelStripRequestStatusTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.PanelStripRequestStatusTextBox.Location = new System.Drawing.Point(3, 16);
            this.PanelStripRequestStatusTextBox.Multiline = true;
            this.PanelStripRequestStatusTextBox.Name = "PanelStripRequestStatusTextBox";
            this.PanelStripRequestStatusTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.PanelStripRequestStatusTextBox.Size = new System.Drawing.Size(605, 110);
            this.PanelStripRequestStatusTextBox.TabIndex = 0;
            // 
            // ignoreWarningsCheckbox
            // 
            this.ignoreWarningsCheckbox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ignoreWarningsCheckbox.AutoSize = true;
            this.ignoreWarningsCheckbox.Location = new System.Drawing.Point(675, 110);
            this.ignoreWarningsCheckbox.Name = "ignoreWarningsCheckbox";
            this.ignoreWarningsCheckbox.Size = new System.Drawing.Size(104, 17);
            this.ignoreWarningsCheckbox.TabIndex = 9;
            this.ignoreWarningsCheckbox.Text = "Ignore Warnings";
            this.ignoreWarningsCheckbox.UseVisualStyleBackColor = true;
            // 
            // SavePanelStripRequestStatusDialog
            // 
            this.SavePanelStripRequestStatusDialog.Filter = "Plain Text | *.txt";
            // 
            // SearchFilterGroupBox
            // 
            this.SearchFilterGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.SearchFilterGroupBox.Controls.Add(this.StopSearchButton);
            this.SearchFilterGroupBox.Controls.Add(this.PanelFilterComboBox);
            this.SearchFilterGroupBox.Controls.Add(this.ApplyFilterButton);
            this.SearchFilterGroupBox.Controls.Add(this.PanelFilterTextBox);
            this.SearchFilterGroupBox.Controls.Add(this.ProjectFilterComboBox);
            this.SearchFilterGroupBox.Controls.Add(this.EndDateFilterDateTimePicker);
            this.SearchFilterGroupBox.Controls.Add(this.StartDateFilterdateTimePicker);
            this.SearchFilterGroupBox.Controls.Add(this.PanelStatusLabel);
            this.SearchFilterGroupBox.Controls.Add(this.PanelFilterLabel);
            this.SearchFilterGroupBox.Controls.Add(this.ProjectFilterLabel);
            this.SearchFilterGroupBox.Controls.Add(this.EndDateFilterLabel);
            this.SearchFilterGroupBox.Controls.Add(this.StartDateFilterLabel);
            this.SearchFilterGroupBox.Location = new System.Drawing.Point(568, 0);
            this.SearchFilterGroupBox.Name = "SearchFilterGroupBox";
            this.SearchFilterGroupBox.Size = new System.Drawing.Size(216, 398);
            this.SearchFilterGroupBox.TabIndex = 2;
            this.SearchFilterGroupBox.TabStop = false;
            this.SearchFilterGroupBox.Text = "Search Filter";
            // 
            // StopSearchButton
            // 
            this.StopSearchButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.StopSearchButton.Location = new System.Drawing.Point(110, 367);
            this.StopSearchButton.Name = "StopSearchButton";
            this.StopSearchButton.Size = new System.Drawing.Size(100, 25);
            this.StopSearchButton.TabIndex = 12;
            this.StopSearchButton.Text = "Stop Search";
            this.StopSearchButton.UseVisualStyleBackColor = true;
            this.StopSearchButton.Click += new System.EventHandler(this.StopSearchButton_Click);
            // 
            // PanelFilterComboBox
            // 
            this.PanelFilterComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.PanelFilterComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.PanelFilterComboBox.FormattingEnabled = true;
            this.PanelFilterComboBox.Location = new System.Drawing.Point(65, 73);
            this.PanelFilterComboBox.Name = "PanelFilterComboBox";
            this.PanelFilterComboBox.Size = new System.Drawing.Size(145, 21);
            this.PanelFilterComboBox.TabIndex = 11;
            // 
            // ApplyFilterButton
            // 
            this.ApplyFilterButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ApplyFilterButton.Location = new System.Drawing.Point(6, 367);
            this.ApplyFilterButton.Name = "ApplyFilterButton";
            this.ApplyFilterButton.Size = new System.Drawing.Size(100, 25);
            this.ApplyFilterButton.TabIndex = 10;
            this.ApplyFilterButton.Text = "Run Search";
            this.ApplyFilterButton.UseVisualStyleBackColor = true;
            this.ApplyFilterButton.Click += new System.EventHandler(this.ApplyFilterButton_Click);
            // 
            // PanelFilterTextBox
            // 
            this.PanelFilterTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.PanelFilterTextBox.Location = new System.Drawing.Point(65, 46);
            this.PanelFilterTextBox.Name = "PanelFilterTextBox";
            this.PanelFilterTextBox.Size = new System.Drawing.Size(145, 20);
            this.PanelFilterTextBox.TabIndex = 9;
            // 
            // ProjectFilterComboBox
            // 
            this.ProjectFilterComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ProjectFilterComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ProjectFilterComboBox.DropDownWidth = 300;
            this.ProjectFilterComboBox.FormattingEnabled = true;
            this.ProjectFilterComboBox.Location = new System.Drawing.Point(65, 19);
            this.ProjectFilterComboBox.Name = "ProjectFilterComboBox";
            this.ProjectFilterComboBox.Size = new System.Drawing.Size(145, 21);
            this.ProjectFilterComboBox.TabIndex = 5;
            // 
            // EndDateFilterDateTimePicker
            // 
            this.EndDateFilterDateTimePicker.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.EndDateFilterDateTimePicker.CustomFormat = "MMM dd, yyyy";
            this.EndDateFilterDateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.EndDateFilterDateTimePicker.Location = new System.Drawing.Point(65, 126);
            this.EndDateFilterDateTimePicker.Name = "EndDateFilterDateTimePicker";
            this.EndDateFilterDateTimePicker.Size = new System.Drawing.Size(145, 20);
            this.EndDateFilterDateTimePicker.TabIndex = 3;
            // 
            // StartDateFilterdateTimePicker
            // 
            this.StartDateFilterdateTimePicker.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.StartDateFilterdateTimePicker.CustomFormat = "MMM dd, yyyy";
            this.StartDateFilterdateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.StartDateFilterdateTimePicker.Location = new System.Drawing.Point(65, 100);
            this.StartDateFilterdateTimePicker.Name = "StartDateFilterdateTimePicker";
            this.StartDateFilterdateTimePicker.Size = new System.Drawing.Size(145, 20);
            this.StartDateFilterdateTimePicker.TabIndex = 1;
            // 
            // PanelStatusLabel
            // 
            this.PanelStatusLabel.AutoSize = true;
            this.PanelStatusLabel.Location = new System.Drawing.Point(3, 76);
            this.PanelStatusLabel.Name = "PanelStatusLabel";
            this.PanelStatusLabel.Size = new System.Drawing.Size(40, 13);
            this.PanelStatusLabel.TabIndex = 13;
            this.PanelStatusLabel.Text = "Status:";
            // 
            // PanelFilterLabel
            // 
            this.PanelFilterLabel.AutoSize = true;
            this.PanelFilterLabel.Location = new System.Drawing.Point(3, 49);
            this.PanelFilterLabel.Name = "PanelFilterLabel";
            this.PanelFilterLabel.Size = new System.Drawing.Size(62, 13);
            this.PanelFilterLabel.TabIndex = 8;
            this.PanelFilterLabel.Text = "Panel Filter:";
            // 
            // ProjectFilterLabel
            // 
            this.ProjectFilterLabel.AutoSize = true;
            this.ProjectFilterLabel.Location = new System.Drawing.Point(3, 22);
            this.ProjectFilterLabel.Name = "ProjectFilterLabel";
            this.ProjectFilterLabel.Size = new System.Drawing.Size(43, 13);
            this.ProjectFilterLabel.TabIndex = 4;
            this.ProjectFilterLabel.Text = "Project:";
            // 
            // EndDateFilterLabel
            // 
            this.EndDateFilterLabel.AutoSize = true;
            this.EndDateFilterLabel.Location = new System.Drawing.Point(3, 130);
            this.EndDateFilterLabel.Name = "EndDateFilterLabel";
            this.EndDateFilterLabel.Size = new System.Drawing.Size(55, 13);
            this.EndDateFilterLabel.TabIndex = 2;
            this.EndDateFilterLabel.Text = "End Date:";
            // 
            // StartDateFilterLabel
            // 
            this.StartDateFilterLabel.AutoSize = true;
            this.StartDateFilterLabel.Location = new System.Drawing.Point(3, 104);
            this.StartDateFilterLabel.Name = "StartDateFilterLabel";
            this.StartDateFilterLabel.Size = new System.Drawing.Size(58, 13);
            this.StartDateFilterLabel.TabIndex = 0;
            this.StartDateFilterLabel.Text = "Start Date:";
            // 
            // searchCompleteTimer
            // 
            this.searchCompleteTimer.Tick += new System.EventHandler(this.searchCompleteTimer_Tick);
            // 
            // Number
            // 
            this.Number.FillWeight = 5F;
            this.Number.HeaderText = "#";
            this.Number.Name = "Number";
            this.Number.ReadOnly = true;
            this.Number.Width = 30;
            // 
            // DeleteRow
            // 
            dataGridViewCellStyle17.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle17.NullValue = "Delete";
            this.DeleteRow.DefaultCellStyle = dataGridViewCellStyle17;
            this.DeleteRow.FillWeight = 20F;
            this.DeleteRow.HeaderText = "";
            this.DeleteRow.Name = "DeleteRow";
            this.DeleteRow.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.DeleteRow.Text = "";
            this.DeleteRow.Width = 45;
            // 
            // PanelNameCol
            // 
            this.PanelNameCol.FillWeight = 50F;
            this.PanelNameCol.HeaderText = "Panel Name";
            this.PanelNameCol.MinimumWidth = 100;
            this.PanelNameCol.Name = "PanelNameCol";
            this.PanelNameCol.ReadOnly = true;
            // 
            // StripNameCol
            // 
            this.StripNameCol.FillWeight = 50F;
            this.StripNameCol.HeaderText = "Strip Name";
            this.StripNameCol.MinimumWidth = 100;
            this.StripNameCol.Name = "StripNameCol";
            // 
            // RevNum
            // 
            this.RevNum.FillWeight = 10F;
            this.RevNum.HeaderText = "Rev #";
            this.RevNum.Name = "RevNum";
            this.RevNum.Width = 50;
            // 
            // Category
            // 
            this.Category.FillWeight = 50F;
            this.Category.HeaderText = "Category";
            this.Category.Name = "Category";
            this.Category.ReadOnly = true;
            this.Category.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.Category.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Category.Width = 90;
            // 
            // JobNumber
            // 
            this.JobNumber.FillWeight = 30F;
            this.JobNumber.HeaderText = "Job #";
            this.JobNumber.MinimumWidth = 70;
            this.JobNumber.Name = "JobNumber";
            this.JobNumber.Width = 70;
            // 
            // ProjectCol
            // 
            this.ProjectCol.FillWeight = 50F;
            this.ProjectCol.HeaderText = "Project";
            this.ProjectCol.Name = "ProjectCol";
            this.ProjectCol.Width = 90;
            // 
            // IFCDate
            // 
            this.IFCDate.FillWeight = 30F;
            this.IFCDate.HeaderText = "IFC Date";
            this.IFCDate.Name = "IFCDate";
            this.IFCDate.ReadOnly = true;
            this.IFCDate.Width = 70;
            // 
            // ConstructionDate
            // 
            this.ConstructionDate.FillWeight = 30F;
            this.ConstructionDate.HeaderText = "Construction Date";
            this.ConstructionDate.Name = "ConstructionDate";
            this.ConstructionDate.ReadOnly = true;
            this.ConstructionDate.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.ConstructionDate.Width = 70;
            // 
            // AsBuiltDate
            // 
            this.AsBuiltDate.FillWeight = 30F;
            this.AsBuiltDate.HeaderText = "As-Built Date";
            this.AsBuiltDate.Name = "AsBuiltDate";
            this.AsBuiltDate.ReadOnly = true;
            this.AsBuiltDate.Width = 70;
            // 
            // MELRADEXUser
            // 
            this.MELRADEXUser.FillWeight = 30F;
            this.MELRADEXUser.HeaderText = "Requestor";
            this.MELRADEXUser.Name = "MELRADEXUser";
            this.MELRADEXUser.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.MELRADEXUser.Width = 80;
            // 
            // Comment
            // 
            this.Comment.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Comment.FillWeight = 30F;
            this.Comment.HeaderText = "Comment (optional)";
            this.Comment.MinimumWidth = 90;
            this.Comment.Name = "Comment";
            // 
            // melradexPanelID
            // 
            this.melradexPanelID.FillWeight = 1F;
            this.melradexPanelID.HeaderText = "melradexPanelID";
            this.melradexPanelID.Name = "melradexPanelID";
            this.melradexPanelID.Visible = false;
            this.melradexPanelID.Width = 5;
            // 
            // melradexStripID
            // 
            this.melradexStripID.FillWeight = 1F;
            this.melradexStripID.HeaderText = "melradexStripID";
            this.melradexStripID.Name = "melradexStripID";
            this.melradexStripID.Visible = false;
            this.melradexStripID.Width = 5;
            // 
            // imageFlag
            // 
            this.imageFlag.HeaderText = "Image Flag";
            this.imageFlag.Name = "imageFlag";
            this.imageFlag.Visible = false;
            // 
            // splitPanelStripRevision
            // 
            this.splitPanelStripRevision.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.splitPanelStripRevision.Location = new System.Drawing.Point(0, 0);
            this.splitPanelStripRevision.Name = "splitPanelStripRevision";
            this.splitPanelStripRevision.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitPanelStripRevision.Panel1
            // 
            this.splitPanelStripRevision.Panel1.Controls.Add(this.PanelStripGroupBox);
            // 
            // splitPanelStripRevision.Panel2
            // 
            this.splitPanelStripRevision.Panel2.Controls.Add(this.PanelStripRevisionReservationInfoGroupBox);
            this.splitPanelStripRevision.Size = new System.Drawing.Size(565, 398);
            this.splitPanelStripRevision.SplitterDistance = 180;
            this.splitPanelStripRevision.TabIndex = 3;
            // 
            // PanelStripRevisionReservationUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.PanelStripRequestStatusGroupBox);
            this.Controls.Add(this.SearchFilterGroupBox);
            this.Controls.Add(this.splitPanelStripRevision);
            this.Name = "PanelStripRevisionReservationUserControl";
            this.Size = new System.Drawing.Size(787, 537);
            this.PanelStripGroupBox.ResumeLayout(false);
            this.PanelStripsScrollablePanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.PanelStripDataGridView)).EndInit();
            this.panel1.ResumeLayout(false);
            this.PanelStripRevisionReservationInfoGroupBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.PanelStripRevReqDataGridView)).EndInit();
            this.PanelRevReqContextMenuStrip.ResumeLayout(false);
            this.PanelStripRequestStatusGroupBox.ResumeLayout(false);
            this.PanelStripRequestStatusGroupBox.PerformLayout();
            this.SearchFilterGroupBox.ResumeLayout(false);
            this.SearchFilterGroupBox.PerformLayout();
            this.splitPanelStripRevision.Panel1.ResumeLayout(false);
            this.splitPanelStripRevision.Panel2.ResumeLayout(false);
            this.splitPanelStripRevision.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox PanelStripGroupBox;
        private System.Windows.Forms.GroupBox PanelStripRevisionReservationInfoGroupBox;
        private System.Windows.Forms.GroupBox PanelStripRequestStatusGroupBox;
        private System.Windows.Forms.TextBox PanelStripRequestStatusTextBox;
        private System.Windows.Forms.Panel PanelStripsScrollablePanel;
        private System.Windows.Forms.DataGridView PanelStripDataGridView;
        private System.Windows.Forms.Label searchInProgressLabel;
        private System.Windows.Forms.SaveFileDialog SavePanelStripRequestStatusDialog;
        private System.Windows.Forms.GroupBox SearchFilterGroupBox;
        private System.Windows.Forms.DateTimePicker StartDateFilterdateTimePicker;
        private System.Windows.Forms.Label StartDateFilterLabel;
        private System.Windows.Forms.Label EndDateFilterLabel;
        private System.Windows.Forms.ComboBox ProjectFilterComboBox;
        private System.Windows.Forms.Label ProjectFilterLabel;
        private System.Windows.Forms.DateTimePicker EndDateFilterDateTimePicker;
        private System.Windows.Forms.Button ApplyFilterButton;
        private System.Windows.Forms.TextBox PanelFilterTextBox;
        private System.Windows.Forms.Label PanelFilterLabel;
        private System.Windows.Forms.ComboBox PanelFilterComboBox;
        private System.Windows.Forms.Timer searchCompleteTimer;
        private System.Windows.Forms.Button StopSearchButton;
        private System.Windows.Forms.DataGridViewButtonColumn SoftButton;
        private System.Windows.Forms.DataGridViewButtonColumn HardButton;
        private System.Windows.Forms.DataGridViewTextBoxColumn PanelName;
        private System.Windows.Forms.DataGridViewTextBoxColumn StripName;
        private System.Windows.Forms.DataGridViewTextBoxColumn Project;
        private System.Windows.Forms.DataGridViewTextBoxColumn Revisions;
        private System.Windows.Forms.DataGridViewTextBoxColumn PanelID;
        private System.Windows.Forms.DataGridViewTextBoxColumn StripID;
        private System.Windows.Forms.ContextMenuStrip PanelRevReqContextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem copyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pasteToolStripMenuItem;
        private System.Windows.Forms.Label PanelStatusLabel;
        private System.Windows.Forms.DataGridView PanelStripRevReqDataGridView;
        private System.Windows.Forms.CheckBox ignoreWarningsCheckbox;
        private System.Windows.Forms.Button ImportButton;
        private System.Windows.Forms.Button SubmitButton;
        private System.Windows.Forms.Button ExportPanelStripRequestStatusWindow;
        private DataGridViewDisableButtonColumn DetailsButton;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label totalRecordCountLabel;
        private System.Windows.Forms.SplitContainer splitPanelStripRevision;
        private System.Windows.Forms.DataGridViewTextBoxColumn Number;
        private System.Windows.Forms.DataGridViewButtonColumn DeleteRow;
        private System.Windows.Forms.DataGridViewTextBoxColumn PanelNameCol;
        private System.Windows.Forms.DataGridViewTextBoxColumn StripNameCol;
        private System.Windows.Forms.DataGridViewTextBoxColumn RevNum;
        private System.Windows.Forms.DataGridViewTextBoxColumn Category;
        private System.Windows.Forms.DataGridViewTextBoxColumn JobNumber;
        private System.Windows.Forms.DataGridViewComboBoxColumn ProjectCol;
        private System.Windows.Forms.DataGridViewTextBoxColumn IFCDate;
        private System.Windows.Forms.DataGridViewTextBoxColumn ConstructionDate;
        private System.Windows.Forms.DataGridViewTextBoxColumn AsBuiltDate;
        private System.Windows.Forms.DataGridViewTextBoxColumn MELRADEXUser;
        private System.Windows.Forms.DataGridViewTextBoxColumn Comment;
        private System.Windows.Forms.DataGridViewTextBoxColumn melradexPanelID;
        private System.Windows.Forms.DataGridViewTextBoxColumn melradexStripID;
        private System.Windows.Forms.DataGridViewTextBoxColumn imageFlag;
    }
}
