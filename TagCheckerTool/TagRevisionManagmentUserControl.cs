/*
 * Lets a user search tags across the RCM and MELRADEX databases, queue revision requests for them
 * in a second grid, validate those requests and write the valid ones to the database. A search
 * runs in three steps. ApplyFilterButton_Click or another trigger calls DisplaySearchResult, which
 * starts DisplaySearchResultWorker on a background thread to build object[] rows in searchResults.
 * Then searchCompleteTimer_Tick copies them into TagsDataGridView on the UI thread once
 * searchComplete is true. A Soft or Hard click in that grid calls AddRevision, which appends a
 * request row with a suggested revision number and the project's dates. Validation stores a flag
 * in each request row's hidden imageFlag cell, Submit writes only rows flagged Valid, and any user
 * edit resets the flag and disables Submit, so validation must run again between an edit and a
 * submit.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using BeaconRCM;

namespace TagCheckerTool
{
    /// <summary>
    /// Hosts two grids: the upper one shows search results, one row per tag revision or per tag
    /// without revisions, and the lower one holds the revision requests being prepared. Columns in
    /// both grids are addressed through the two private enums, either by index or by name.
    /// </summary>
    public class TagRevisionManagmentUserControl : BaseUserControl
    {
        private System.Windows.Forms.GroupBox TagsGroupBox;
        private GroupBox TagRevisionInfoGroupBox;
        /// <summary>
        /// Scroll panel holding the record-count strip, the search results grid, the busy indicator
        /// and the show-latest checkbox.
        /// </summary>
        private Panel LoopsScrollablePanel;
        private DataGridView TagsDataGridView;
        /// <summary>
        /// Busy image over the results grid; the timer shows it during a slow search and hides it
        /// when results arrive, and StopSearchButton_Click also hides it.
        /// </summary>
        private Label searchInProgressLabel;
        /// <summary>
        /// Used by the export button to choose the text file that the status box is written to.
        /// </summary>
        private SaveFileDialog SaveTagRequestStatusDialog;
        /// <summary>
        /// Polls for the end of the background search on the UI thread; DisplaySearchResult enables
        /// it, and it is disabled when results are copied or the search is stopped.
        /// </summary>
        private Timer searchCompleteTimer;
        private DataGridView TagRevisionDataGridView;
        private GroupBox SearchFilterGroupBox;
        private Button StopSearchButton;
        private Button ApplyFilterButton;
        private GroupBox TagRevisionsStatusGroupBox;
        private Button ImportButton;
        private Button SubmitButton;
        private Button CheckTagRevisionsButton;
        private Button ExportTagRevisionStatusWindow;
        /// <summary>
        /// Receives every validation and submission message; each run of Validate or Submit clears
        /// it first.
        /// </summary>
        private TextBox TagRevisionStatusTextBox;
        private Panel panel1;
        /// <summary>
        /// Shows the record-count message after a search, and "Searching..." while a search is
        /// slow.
        /// </summary>
        private Label totalRecordCountLabel;
        private SplitContainer splitTag;
        private Panel panel2;
        /// <summary>
        /// When checked, its state is passed to the worker as the latest-only switch for each tag
        /// group's revisions.
        /// </summary>
        private CheckBox checkShowLatest;
        /// <summary>
        /// Container created in InitializeComponent; it owns searchCompleteTimer and is disposed in
        /// Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Filter used by the background search. ApplyFilterButton_Click replaces it with the
        /// search panel's filter and RunSearchAgainOnFocusedRow with a name-only filter; the worker
        /// clears its SQL text and project IDs before each search, and the timer passes it to the
        /// record-count message.
        /// </summary>
        private BeaconRCM.SearchFilterTag tagSearch = new BeaconRCM.SearchFilterTag();
        /// <summary>
        /// Search panel built in SetupSearchFilter; it supplies the filter, the selected project
        /// and the Unit that AddRevision gives to tags without one.
        /// </summary>
        private SearchFilterUserControl searchControl = null;
        /// <summary>
        /// The one background search thread this control keeps a reference to; DisplaySearchResult
        /// and StopSearchButton_Click abort it while it is alive.
        /// </summary>
        private System.Threading.Thread displaySearchResultWorker = null;
        /// <summary>
        /// Set by the worker when its result list is ready and reset by DisplaySearchResult before
        /// a new worker starts; the timer copies results only while it is true.
        /// </summary>
        private bool searchComplete = false;
        /// <summary>
        /// Counts timer ticks since the busy indicator was last shown; the count carries over from
        /// one search to the next.
        /// </summary>
        private int waitCount = 0;
        /// <summary>
        /// Three icons, filled by GUIUtility.PopulateImageArray in the constructor and indexed by
        /// the validation flag stored in a request row.
        /// </summary>
        private System.Drawing.Icon[] validationIcon = new System.Drawing.Icon[3];
        /// <summary>
        /// Disable-button column, so Delete can be turned off per row; TagsDataGridView_RowsAdded
        /// enables it only for rows with a positive RCM tag ID.
        /// </summary>
        private DataGridViewDisableButtonColumn DeleteRevisionBUttons;
        private DataGridViewButtonColumn SoftButtons;
        private DataGridViewButtonColumn HardButtons;
        /// <summary>
        /// Disable-button column, enabled per row by the same tag ID rule as Delete.
        /// </summary>
        private DataGridViewDisableButtonColumn DetailButtons;
        private DataGridViewTextBoxColumn TagName;
        private DataGridViewTextBoxColumn RevisionNumber;
        private DataGridViewTextBoxColumn Project;
        /// <summary>
        /// Hidden: RCM tag ID of the result row, 0 when the row is marked as a MELRADEX entry.
        /// </summary>
        private DataGridViewTextBoxColumn TagID;
        /// <summary>
        /// Hidden: the MELRADEX ID of the row's tag group.
        /// </summary>
        private DataGridViewTextBoxColumn SPIID;
        /// <summary>
        /// Hidden: RCM revision ID, 0 for a tag row without revisions or a MELRADEX-side revision;
        /// Details uses it to pick a form, and Delete marks this revision deleted.
        /// </summary>
        private DataGridViewTextBoxColumn RevisionID;
        /// <summary>
        /// Hidden: MELRADEX ID that CheckRevisionIncrement uses on a Hard click; for an RCM-only
        /// group it can come from another group with the same tag name.
        /// </summary>
        private DataGridViewTextBoxColumn SPIIDRevIncrementCheck;
        /// <summary>
        /// Row number written by TagRevisionDataGridView_RowsAdded.
        /// </summary>
        private DataGridViewTextBoxColumn Number;
        /// <summary>
        /// Button column whose click removes its request row.
        /// </summary>
        private DataGridViewButtonColumn DeleteRow;
        private DataGridViewTextBoxColumn TagIDCol;
        private DataGridViewTextBoxColumn TagNameCol;
        /// <summary>
        /// Hidden: holds the Unit object of the request's tag, not text; GetTagComponents casts it
        /// back.
        /// </summary>
        private DataGridViewTextBoxColumn UnitCol;
        private DataGridViewTextBoxColumn RevNum;
        /// <summary>
        /// Combo column filled with MELRADEX project names by PopulateProjectDropdown; picking a
        /// project while editing refills the row's three dates.
        /// </summary>
        private DataGridViewComboBoxColumn ProjectCol;
        private DataGridViewTextBoxColumn JobNumber;
        /// <summary>
        /// The three date columns are read-only and are edited through DatePopupForm in
        /// TagRevisionDataGridView_CellContentClick.
        /// </summary>
        private DataGridViewTextBoxColumn IFCDate;
        private DataGridViewTextBoxColumn ConstructionDate;
        private DataGridViewTextBoxColumn AsBuiltDate;
        /// <summary>
        /// Requestor text; validation requires it for existing tags, and submission looks up or
        /// creates a MELRADEX user with this name.
        /// </summary>
        private DataGridViewTextBoxColumn RequestorCol;
        /// <summary>
        /// On submit this text becomes both the revision's comment and its description.
        /// </summary>
        private DataGridViewTextBoxColumn Comment;
        /// <summary>
        /// Hidden: stores the validation flag as an int; it starts as Default, and
        /// SubmitButton_Click casts it directly.
        /// </summary>
        private DataGridViewTextBoxColumn imageFlag;
        /// <summary>
        /// Result rows built by the worker, each an object[] in TagTableColumns order;
        /// DisplaySearchResult replaces the list before each search.
        /// </summary>
        private ArrayList searchResults;

        /// <summary>
        /// Mirrors the column order of TagsDataGridView. Values serve as column indexes in the
        /// click handler's switch and in the ColumnIndex - 1 revType calculation, and ToString()
        /// gives the column names, so each name must equal a column's Name and the order must match
        /// the grid.
        /// </summary>
        private enum TagTableColumns
        {
            DeleteRevisionButtons,
            /// <summary>
            /// Index 1, so a Soft click yields revType 0.
            /// </summary>
            SoftButtons,
            /// <summary>
            /// Index 2, so a Hard click yields revType 1.
            /// </summary>
            HardButtons,
            DetailButtons,
            TagName,
            RevisionNumber,
            Project,
            /// <summary>
            /// Index 7, which TagsDataGridView_RowsAdded reads by number.
            /// </summary>
            TagID,
            SPIID,
            RevisionID,
            SPIIDRevIncrementCheck
        }

        /// <summary>
        /// Used only through ToString() as column names of TagRevisionDataGridView, so each member
        /// must match a column's Name; no code here casts these members to int.
        /// </summary>
        private enum TagRevisionReservationTableColumns
        {
            Number,
            DeleteRow,
            TagIDCol,
            TagNameCol,
            UnitCol,
            RevNum,
            ProjectCol,
            JobNumber,
            IFCDate,
            ConstructionDate,
            AsBuiltDate,
            RequestorCol,
            Comment,
            /// <summary>
            /// Hidden flag column; CellValueChanged ignores changes to it, so writing a flag does
            /// not reset the flag.
            /// </summary>
            imageFlag
        }
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // components owns searchCompleteTimer, so disposing it also disposes the timer.
            if( disposing && ( components != null ) )
                components.Dispose();
            // Base disposal runs whether or not disposing is true.
            base.Dispose( disposing );
        }
        
        /// <summary>
        /// Designer layout: a horizontal split puts the results grid above the request grid, with
        /// the search filter group on the right and the status group along the bottom. It wires the
        /// grid, button, checkbox and timer events handled below. Submit starts disabled, and the
        /// timer's Interval is not set here, so the Timer default applies.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            this.TagsGroupBox = new System.Windows.Forms.GroupBox();
            this.LoopsScrollablePanel = new System.Windows.Forms.Panel();
            this.searchInProgressLabel = new System.Windows.Forms.Label();
            this.TagsDataGridView = new System.Windows.Forms.DataGridView();
            this.panel2 = new System.Windows.Forms.Panel();
            this.checkShowLatest = new System.Windows.Forms.CheckBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.totalRecordCountLabel = new System.Windows.Forms.Label();
            this.TagRevisionInfoGroupBox = new System.Windows.Forms.GroupBox();
            this.TagRevisionDataGridView = new System.Windows.Forms.DataGridView();
            this.SaveTagRequestStatusDialog = new System.Windows.Forms.SaveFileDialog();
            this.searchCompleteTimer = new System.Windows.Forms.Timer(this.components);
            this.SearchFilterGroupBox = new System.Windows.Forms.GroupBox();
            this.StopSearchButton = new System.Windows.Forms.Button();
            this.ApplyFilterButton = new System.Windows.Forms.Button();
            this.TagRevisionsStatusGroupBox = new System.Windows.Forms.GroupBox();
            this.ImportButton = new System.Windows.Forms.Button();
            this.SubmitButton = new System.Windows.Forms.Button();
            this.CheckTagRevisionsButton = new System.Windows.Forms.Button();
            this.ExportTagRevisionStatusWindow = new System.Windows.Forms.Button();
            this.TagRevisionStatusTextBox = new System.Windows.Forms.TextBox();
            this.splitTag = new System.Windows.Forms.SplitContainer();
            this.DeleteRevisionBUttons = new TagCheckerTool.DataGridViewDisableButtonColumn();
            this.SoftButtons = new System.Windows.Forms.DataGridViewButtonColumn();
            this.HardButtons = new System.Windows.Forms.DataGridViewButtonColumn();
            this.DetailButtons = new TagCheckerTool.DataGridViewDisableButtonColumn();
            this.TagName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.RevisionNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Project = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.TagID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.SPIID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.RevisionID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.SPIIDRevIncrementCheck = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Number = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DeleteRow = new System.Windows.Forms.DataGridViewButtonColumn();
            this.TagIDCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.TagNameCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.UnitCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.RevNum = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ProjectCol = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.JobNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.IFCDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ConstructionDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.AsBuiltDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.RequestorCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Comment = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.imageFlag = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.TagsGroupBox.SuspendLayout();
            this.LoopsScrollablePanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TagsDataGridView)).BeginInit();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.TagRevisionInfoGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TagRevisionDataGridView)).BeginInit();
            this.SearchFilterGroupBox.SuspendLayout();
            this.TagRevisionsStatusGroupBox.SuspendLayout();
            this.splitTag.Panel1.SuspendLayout();
            this.splitTag.Panel2.SuspendLayout();
            this.splitTag.SuspendLayout();
            this.SuspendLayout();
            // 
            // TagsGroupBox
            // 
            this.TagsGroupBox.Controls.Add(this.LoopsScrollablePanel);
            this.TagsGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TagsGroupBox.Location = new System.Drawing.Point(0, 0);
            this.TagsGroupBox.Name = "TagsGroupBox";
            this.TagsGroupBox.Size = new System.Drawing.Size(565, 194);
            this.TagsGroupBox.TabIndex = 0;
            this.TagsGroupBox.TabStop = false;
            this.TagsGroupBox.Text = "Specifications";
            // 
            // LoopsScrollablePanel
            // 
            this.LoopsScrollablePanel.AutoScroll = true;
            this.LoopsScrollablePanel.Controls.Add(this.searchInProgressLabel);
            this.LoopsScrollablePanel.Controls.Add(this.TagsDataGridView);
            this.LoopsScrollablePanel.Controls.Add(this.panel2);
            this.LoopsScrollablePanel.Controls.Add(this.panel1);
            this.LoopsScrollablePanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LoopsScrollablePanel.Location = new System.Drawing.Point(3, 16);
            this.LoopsScrollablePanel.Name = "LoopsScrollablePanel";
            this.LoopsScrollablePanel.Size = new System.Drawing.Size(559, 175);
            this.LoopsScrollablePanel.TabIndex = 0;
            // 
            // searchInProgressLabel
            // 
            this.searchInProgressLabel.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.searchInProgressLabel.BackColor = System.Drawing.Color.SkyBlue;
            this.searchInProgressLabel.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.searchInProgressLabel.Image = global::TagCheckerTool.Properties.Resources.Loader2;
            this.searchInProgressLabel.Location = new System.Drawing.Point(242, 56);
            this.searchInProgressLabel.Name = "searchInProgressLabel";
            this.searchInProgressLabel.Size = new System.Drawing.Size(68, 68);
            this.searchInProgressLabel.TabIndex = 3;
            this.searchInProgressLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.searchInProgressLabel.Visible = false;
            // 
            // TagsDataGridView
            // 
            this.TagsDataGridView.AllowUserToAddRows = false;
            this.TagsDataGridView.BackgroundColor = System.Drawing.Color.White;
            this.TagsDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.TagsDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.DeleteRevisionBUttons,
            this.SoftButtons,
            this.HardButtons,
            this.DetailButtons,
            this.TagName,
            this.RevisionNumber,
            this.Project,
            this.TagID,
            this.SPIID,
            this.RevisionID,
            this.SPIIDRevIncrementCheck});
            this.TagsDataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TagsDataGridView.Location = new System.Drawing.Point(0, 16);
            this.TagsDataGridView.Name = "TagsDataGridView";
            this.TagsDataGridView.Size = new System.Drawing.Size(559, 137);
            this.TagsDataGridView.TabIndex = 1;
            this.TagsDataGridView.RowsAdded += new System.Windows.Forms.DataGridViewRowsAddedEventHandler(this.TagsDataGridView_RowsAdded);
            this.TagsDataGridView.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.TagssDataGridView_CellClick);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.checkShowLatest);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(0, 153);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(559, 22);
            this.panel2.TabIndex = 6;
            // 
            // checkShowLatest
            // 
            this.checkShowLatest.AutoSize = true;
            this.checkShowLatest.Dock = System.Windows.Forms.DockStyle.Right;
            this.checkShowLatest.Location = new System.Drawing.Point(394, 0);
            this.checkShowLatest.Name = "checkShowLatest";
            this.checkShowLatest.Size = new System.Drawing.Size(165, 22);
            this.checkShowLatest.TabIndex = 0;
            this.checkShowLatest.Text = "Show only the latest revisions";
            this.checkShowLatest.UseVisualStyleBackColor = true;
            this.checkShowLatest.CheckedChanged += new System.EventHandler(this.checkShowLatest_CheckedChanged);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.totalRecordCountLabel);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(559, 16);
            this.panel1.TabIndex = 4;
            // 
            // totalRecordCountLabel
            // 
            this.totalRecordCountLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.totalRecordCountLabel.Location = new System.Drawing.Point(0, 0);
            this.totalRecordCountLabel.Name = "totalRecordCountLabel";
            this.totalRecordCountLabel.Size = new System.Drawing.Size(559, 16);
            this.totalRecordCountLabel.TabIndex = 0;
            this.totalRecordCountLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TagRevisionInfoGroupBox
            // 
            this.TagRevisionInfoGroupBox.Controls.Add(this.TagRevisionDataGridView);
            this.TagRevisionInfoGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TagRevisionInfoGroupBox.Location = new System.Drawing.Point(0, 0);
            this.TagRevisionInfoGroupBox.Name = "TagRevisionInfoGroupBox";
            this.TagRevisionInfoGroupBox.Size = new System.Drawing.Size(565, 200);
            this.TagRevisionInfoGroupBox.TabIndex = 1;
            this.TagRevisionInfoGroupBox.TabStop = false;
            this.TagRevisionInfoGroupBox.Text = "Specification Revisions";
            // 
            // TagRevisionDataGridView
            // 
            this.TagRevisionDataGridView.AllowUserToAddRows = false;
            this.TagRevisionDataGridView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TagRevisionDataGridView.BackgroundColor = System.Drawing.Color.White;
            this.TagRevisionDataGridView.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.EnableWithoutHeaderText;
            this.TagRevisionDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.TagRevisionDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Number,
            this.DeleteRow,
            this.TagIDCol,
            this.TagNameCol,
            this.UnitCol,
            this.RevNum,
            this.ProjectCol,
            this.JobNumber,
            this.IFCDate,
            this.ConstructionDate,
            this.AsBuiltDate,
            this.RequestorCol,
            this.Comment,
            this.imageFlag});
            this.TagRevisionDataGridView.Location = new System.Drawing.Point(3, 16);
            this.TagRevisionDataGridView.Name = "TagRevisionDataGridView";
            this.TagRevisionDataGridView.Size = new System.Drawing.Size(556, 178);
            this.TagRevisionDataGridView.TabIndex = 3;
            this.TagRevisionDataGridView.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.TagRevisionDataGridView_CellValueChanged);
            this.TagRevisionDataGridView.RowPostPaint += new System.Windows.Forms.DataGridViewRowPostPaintEventHandler(this.TagRevisionDataGridView_RowPostPaint);
            this.TagRevisionDataGridView.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.TagRevisionDataGridView_CellValidating);
            this.TagRevisionDataGridView.RowsAdded += new System.Windows.Forms.DataGridViewRowsAddedEventHandler(this.TagRevisionDataGridView_RowsAdded);
            this.TagRevisionDataGridView.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.TagRevisionDataGridView_EditingControlShowing);
            this.TagRevisionDataGridView.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.TagRevisionDataGridView_DataError);
            this.TagRevisionDataGridView.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.TagRevisionDataGridView_CellContentClick);
            // 
            // SaveTagRequestStatusDialog
            // 
            this.SaveTagRequestStatusDialog.Filter = "Plain Text | *.txt";
            // 
            // searchCompleteTimer
            // 
            this.searchCompleteTimer.Tick += new System.EventHandler(this.searchCompleteTimer_Tick);
            // 
            // SearchFilterGroupBox
            // 
            this.SearchFilterGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.SearchFilterGroupBox.Controls.Add(this.StopSearchButton);
            this.SearchFilterGroupBox.Controls.Add(this.ApplyFilterButton);
            this.SearchFilterGroupBox.Location = new System.Drawing.Point(568, 0);
            this.SearchFilterGroupBox.Name = "SearchFilterGroupBox";
            this.SearchFilterGroupBox.Size = new System.Drawing.Size(216, 398);
            this.SearchFilterGroupBox.TabIndex = 10;
            this.SearchFilterGroupBox.TabStop = false;
            this.SearchFilterGroupBox.Text = "Search Filter";
            // 
            // StopSearchButton
            // 
            this.StopSearchButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.StopSearchButton.Location = new System.Drawing.Point(110, 367);
            this.StopSearchButton.Name = "StopSearchButton";
            this.StopSearchButton.Size = new System.Drawing.Size(100, 25);
            this.StopSearchButton.TabIndex = 12;
            this.StopSearchButton.Text = "Stop Search";
            this.StopSearchButton.UseVisualStyleBackColor = true;
            this.StopSearchButton.Click += new System.EventHandler(this.StopSearchButton_Click);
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
            // TagRevisionsStatusGroupBox
            // 
            this.TagRevisionsStatusGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TagRevisionsStatusGroupBox.Controls.Add(this.ImportButton);
            this.TagRevisionsStatusGroupBox.Controls.Add(this.SubmitButton);
            this.TagRevisionsStatusGroupBox.Controls.Add(this.CheckTagRevisionsButton);
            this.TagRevisionsStatusGroupBox.Controls.Add(this.ExportTagRevisionStatusWindow);
            this.TagRevisionsStatusGroupBox.Controls.Add(this.TagRevisionStatusTextBox);
            this.TagRevisionsStatusGroupBox.Location = new System.Drawing.Point(3, 404);
            this.TagRevisionsStatusGroupBox.Name = "TagRevisionsStatusGroupBox";
            this.TagRevisionsStatusGroupBox.Size = new System.Drawing.Size(781, 129);
            this.TagRevisionsStatusGroupBox.TabIndex = 9;
            this.TagRevisionsStatusGroupBox.TabStop = false;
            this.TagRevisionsStatusGroupBox.Text = "Specification Revision Status";
            // 
            // ImportButton
            // 
            this.ImportButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ImportButton.Location = new System.Drawing.Point(571, 73);
            this.ImportButton.Name = "ImportButton";
            this.ImportButton.Size = new System.Drawing.Size(204, 25);
            this.ImportButton.TabIndex = 10;
            this.ImportButton.Text = "Import Tag Revisions";
            this.ImportButton.UseVisualStyleBackColor = true;
            this.ImportButton.Click += new System.EventHandler(this.ImportButton_Click);
            // 
            // SubmitButton
            // 
            this.SubmitButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.SubmitButton.Enabled = false;
            this.SubmitButton.Location = new System.Drawing.Point(571, 44);
            this.SubmitButton.Name = "SubmitButton";
            this.SubmitButton.Size = new System.Drawing.Size(204, 25);
            this.SubmitButton.TabIndex = 9;
            this.SubmitButton.Text = "Submit Verified Specification Revs";
            this.SubmitButton.UseVisualStyleBackColor = true;
            this.SubmitButton.Click += new System.EventHandler(this.SubmitButton_Click);
            // 
            // CheckTagRevisionsButton
            // 
            this.CheckTagRevisionsButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.CheckTagRevisionsButton.Location = new System.Drawing.Point(571, 15);
            this.CheckTagRevisionsButton.Name = "CheckTagRevisionsButton";
            this.CheckTagRevisionsButton.Size = new System.Drawing.Size(204, 25);
            this.CheckTagRevisionsButton.TabIndex = 8;
            this.CheckTagRevisionsButton.Text = "Validate Requests";
            this.CheckTagRevisionsButton.UseVisualStyleBackColor = true;
            this.CheckTagRevisionsButton.Click += new System.EventHandler(this.CheckTagRevisionsButton_Click);
            // 
            // ExportTagRevisionStatusWindow
            // 
            this.ExportTagRevisionStatusWindow.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ExportTagRevisionStatusWindow.Location = new System.Drawing.Point(571, 102);
            this.ExportTagRevisionStatusWindow.Name = "ExportTagRevisionStatusWindow";
            this.ExportTagRevisionStatusWindow.Size = new System.Drawing.Size(204, 25);
            this.ExportTagRevisionStatusWindow.TabIndex = 7;
            this.ExportTagRevisionStatusWindow.Text = "Export Status";
            this.ExportTagRevisionStatusWindow.UseVisualStyleBackColor = true;
            this.ExportTagRevisionStatusWindow.Click += new System.EventHandler(this.ExportTagRequestStatusWindow_Click_1);
            // 
            // TagRevisionStatusTextBox
            // 
            this.TagRevisionStatusTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TagRevisionStatusTextBox.Location = new System.Drawing.Point(3, 16);
            this.TagRevisionStatusTextBox.Multiline = true;
            this.TagRevisionStatusTextBox.Name = "TagRevisionStatusTextBox";
            this.TagRevisionStatusTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.TagRevisionStatusTextBox.Size = new System.Drawing.Size(559, 110);
            this.TagRevisionStatusTextBox.TabIndex = 0;
            // 
            // splitTag
            // 
            this.splitTag.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.splitTag.Location = new System.Drawing.Point(0, 0);
            this.splitTag.Name = "splitTag";
            this.splitTag.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitTag.Panel1
            // 
            this.splitTag.Panel1.Controls.Add(this.TagsGroupBox);
            // 
            // splitTag.Panel2
            // 
            this.splitTag.Panel2.Controls.Add(this.TagRevisionInfoGroupBox);
            this.splitTag.Size = new System.Drawing.Size(565, 398);
            this.splitTag.SplitterDistance = 194;
            this.splitTag.TabIndex = 11;
            // 
            // DeleteRevisionBUttons
            // 
            this.DeleteRevisionBUttons.FillWeight = 5F;
            this.DeleteRevisionBUttons.HeaderText = "";
            this.DeleteRevisionBUttons.MinimumWidth = 55;
            this.DeleteRevisionBUttons.Name = "DeleteRevisionBUttons";
            this.DeleteRevisionBUttons.Width = 55;
            // 
            // SoftButtons
            // 
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.NullValue = "Soft";
            this.SoftButtons.DefaultCellStyle = dataGridViewCellStyle1;
            this.SoftButtons.FillWeight = 5F;
            this.SoftButtons.HeaderText = "";
            this.SoftButtons.MinimumWidth = 55;
            this.SoftButtons.Name = "SoftButtons";
            this.SoftButtons.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.SoftButtons.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.SoftButtons.Text = "Soft";
            this.SoftButtons.UseColumnTextForButtonValue = true;
            this.SoftButtons.Width = 55;
            // 
            // HardButtons
            // 
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.NullValue = "Hard";
            this.HardButtons.DefaultCellStyle = dataGridViewCellStyle2;
            this.HardButtons.FillWeight = 5F;
            this.HardButtons.HeaderText = "";
            this.HardButtons.MinimumWidth = 55;
            this.HardButtons.Name = "HardButtons";
            this.HardButtons.Text = "Hard";
            this.HardButtons.UseColumnTextForButtonValue = true;
            this.HardButtons.Width = 55;
            // 
            // DetailButtons
            // 
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle3.NullValue = "Details";
            this.DetailButtons.DefaultCellStyle = dataGridViewCellStyle3;
            this.DetailButtons.FillWeight = 10F;
            this.DetailButtons.HeaderText = "";
            this.DetailButtons.MinimumWidth = 55;
            this.DetailButtons.Name = "DetailButtons";
            this.DetailButtons.ReadOnly = true;
            this.DetailButtons.Text = "Details";
            this.DetailButtons.UseColumnTextForButtonValue = true;
            this.DetailButtons.Width = 55;
            // 
            // TagName
            // 
            this.TagName.FillWeight = 40F;
            this.TagName.HeaderText = "Tag Name";
            this.TagName.Name = "TagName";
            this.TagName.ReadOnly = true;
            this.TagName.Width = 254;
            // 
            // RevisionNumber
            // 
            this.RevisionNumber.FillWeight = 10F;
            this.RevisionNumber.HeaderText = "Rev #";
            this.RevisionNumber.Name = "RevisionNumber";
            this.RevisionNumber.ToolTipText = "Revision Number";
            this.RevisionNumber.Width = 63;
            // 
            // Project
            // 
            this.Project.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Project.FillWeight = 40F;
            this.Project.HeaderText = "Project";
            this.Project.Name = "Project";
            this.Project.ReadOnly = true;
            // 
            // TagID
            // 
            this.TagID.HeaderText = "TagID";
            this.TagID.Name = "TagID";
            this.TagID.ReadOnly = true;
            this.TagID.Visible = false;
            // 
            // SPIID
            // 
            this.SPIID.HeaderText = "SPIID";
            this.SPIID.Name = "SPIID";
            this.SPIID.ReadOnly = true;
            this.SPIID.Visible = false;
            // 
            // RevisionID
            // 
            this.RevisionID.HeaderText = "RevisionID";
            this.RevisionID.Name = "RevisionID";
            this.RevisionID.ReadOnly = true;
            this.RevisionID.Visible = false;
            // 
            // SPIIDRevIncrementCheck
            // 
            this.SPIIDRevIncrementCheck.HeaderText = "";
            this.SPIIDRevIncrementCheck.Name = "SPIIDRevIncrementCheck";
            this.SPIIDRevIncrementCheck.Visible = false;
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
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle4.NullValue = "Delete";
            this.DeleteRow.DefaultCellStyle = dataGridViewCellStyle4;
            this.DeleteRow.FillWeight = 20F;
            this.DeleteRow.HeaderText = "";
            this.DeleteRow.Name = "DeleteRow";
            this.DeleteRow.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.DeleteRow.Text = "";
            this.DeleteRow.Width = 45;
            // 
            // TagIDCol
            // 
            this.TagIDCol.HeaderText = "Tag ID";
            this.TagIDCol.Name = "TagIDCol";
            this.TagIDCol.ReadOnly = true;
            this.TagIDCol.Visible = false;
            // 
            // TagNameCol
            // 
            this.TagNameCol.FillWeight = 50F;
            this.TagNameCol.HeaderText = "Tag Name";
            this.TagNameCol.Name = "TagNameCol";
            this.TagNameCol.ReadOnly = true;
            this.TagNameCol.ToolTipText = "Tag Name";
            this.TagNameCol.Width = 90;
            // 
            // UnitCol
            // 
            this.UnitCol.HeaderText = "UnitCol";
            this.UnitCol.Name = "UnitCol";
            this.UnitCol.ReadOnly = true;
            this.UnitCol.Visible = false;
            // 
            // RevNum
            // 
            this.RevNum.FillWeight = 10F;
            this.RevNum.HeaderText = "Rev #";
            this.RevNum.Name = "RevNum";
            this.RevNum.ToolTipText = "Revision Number";
            this.RevNum.Width = 50;
            // 
            // ProjectCol
            // 
            this.ProjectCol.FillWeight = 50F;
            this.ProjectCol.HeaderText = "Project";
            this.ProjectCol.Name = "ProjectCol";
            this.ProjectCol.ToolTipText = "Project";
            this.ProjectCol.Width = 90;
            // 
            // JobNumber
            // 
            this.JobNumber.FillWeight = 10F;
            this.JobNumber.HeaderText = "Job #";
            this.JobNumber.Name = "JobNumber";
            this.JobNumber.ToolTipText = "Job Number";
            this.JobNumber.Width = 50;
            // 
            // IFCDate
            // 
            this.IFCDate.FillWeight = 30F;
            this.IFCDate.HeaderText = "IFC Date";
            this.IFCDate.Name = "IFCDate";
            this.IFCDate.ReadOnly = true;
            this.IFCDate.ToolTipText = "Issued For Construction Date";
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
            this.AsBuiltDate.ToolTipText = "As-Built Date";
            this.AsBuiltDate.Width = 70;
            // 
            // RequestorCol
            // 
            this.RequestorCol.FillWeight = 30F;
            this.RequestorCol.HeaderText = "Requestor";
            this.RequestorCol.Name = "RequestorCol";
            this.RequestorCol.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.RequestorCol.ToolTipText = "Requestor";
            this.RequestorCol.Width = 30;
            // 
            // Comment
            // 
            this.Comment.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Comment.FillWeight = 30F;
            this.Comment.HeaderText = "Comment (optional)";
            this.Comment.MinimumWidth = 30;
            this.Comment.Name = "Comment";
            this.Comment.ToolTipText = "Comment";
            // 
            // imageFlag
            // 
            this.imageFlag.HeaderText = "Image Flag";
            this.imageFlag.Name = "imageFlag";
            this.imageFlag.Visible = false;
            // 
            // TagRevisionManagmentUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitTag);
            this.Controls.Add(this.SearchFilterGroupBox);
            this.Controls.Add(this.TagRevisionsStatusGroupBox);
            this.Name = "TagRevisionManagmentUserControl";
            this.Size = new System.Drawing.Size(787, 537);
            this.TagsGroupBox.ResumeLayout(false);
            this.LoopsScrollablePanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.TagsDataGridView)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.TagRevisionInfoGroupBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.TagRevisionDataGridView)).EndInit();
            this.SearchFilterGroupBox.ResumeLayout(false);
            this.TagRevisionsStatusGroupBox.ResumeLayout(false);
            this.TagRevisionsStatusGroupBox.PerformLayout();
            this.splitTag.Panel1.ResumeLayout(false);
            this.splitTag.Panel2.ResumeLayout(false);
            this.splitTag.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        
        //
        // Constructor
        //
        public TagRevisionManagmentUserControl()
        {
            // setUpToolTips and PopulateProjectDropdown reference controls and columns that
            // InitializeComponent creates, so it must run first.
            InitializeComponent();
            setUpToolTips();
            // Fills whatever container the control is placed in.
            this.Dock = DockStyle.Fill;
            // Caps the number of tags returned by a search at 100.
            this.tagSearch.MaxCount = 100;
            // Fills the Project combo column before any request row can be added.
            PopulateProjectDropdown();
            // Creates searchControl; AddRevision, the worker and ApplyFilterButton_Click all read
            // it, so it must exist before any of them runs.
            SetupSearchFilter();

            // Passes the results grid to the base class under the key TagsData.
            addSettingsControl("TagsData", this.TagsDataGridView);
            // Fills the three icons that RowPostPaint draws, before the request grid can paint a
            // flagged row.
            GUIUtility.PopulateImageArray(ref validationIcon);
            GUIUtility.ResetLoopReservationImageFlag(TagRevisionDataGridView);
        }

        private void SetupSearchFilter()
        {
            // The search panel is built in code rather than by the designer, and placed above the
            // Run and Stop buttons inside the filter group.
            searchControl = new SearchFilterUserControl();
            // Restricts the search panel to tag attributes.
            searchControl.AttributeType = NameComponent.AttributeType.Tag;

            searchControl.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            searchControl.Location = new System.Drawing.Point(6, 16);
            // Resets the panel's fields before it is shown.
            searchControl.Reset();
            SearchFilterGroupBox.Controls.Add(searchControl);
        }

        private void setUpToolTips()
        {
            // One ToolTip instance serves all five controls below.
            ToolTip toolTip = new ToolTip();
            // Delays are in milliseconds: a tip appears after one second and stays for five.
            toolTip.AutoPopDelay = 5000;
            toolTip.InitialDelay = 1000;
            toolTip.ReshowDelay = 1000;
            // Tips show even when the parent form is not active.
            toolTip.ShowAlways = true;

            toolTip.SetToolTip(TagsGroupBox, "RCM stored Tags");
            toolTip.SetToolTip(TagRevisionInfoGroupBox, "Tag revision requests");
            toolTip.SetToolTip(TagRevisionsStatusGroupBox, "Tag revision status display");
            toolTip.SetToolTip(CheckTagRevisionsButton, "Verify each tag revision request for validity");
            toolTip.SetToolTip(SubmitButton, "Submit all tag revision requests");
        }

        /// <summary>
        /// Validates every non-empty request row, writes a message per row to the status box, and
        /// sets each row's flag to Invalid or OK. Submit is enabled when at least one row passed;
        /// only the rows flagged OK are submitted.
        /// </summary>
        private void CheckTagRevisionsButton_Click(object sender, EventArgs e)
        {
            // flag process started
            Program.isProcessRunning = true;

            TagRevisionStatusTextBox.Text = "";		// Clear Screen
            // Counts only non-empty rows, so message numbers skip empty rows: if the second grid
            // row is empty, the third grid row is reported as row 2.
            int requestCount = 0;
            // Becomes true when any row passes every check; it decides whether Submit is enabled.
            bool successfulCheck = false;

            foreach (DataGridViewRow row in TagRevisionDataGridView.Rows)
            {
                // Empty rows keep their current flag and get no message.
                if (RowIsEmpty(row)) { continue; }

                requestCount++;
                // For a row with tag ID 0, GetTagRevision may find a matching RCM tag and write
                // its ID into the row, which changes which branch below runs.
                TagRevision tagRevision = GetTagRevision(row);
                bool failed = false;
                string tagName;

                // A tag ID of 0 or less means the tag is not in RCM yet. For such a tag only the
                // name and the revision format are checked. The duplicate and Requestor checks run
                // only for existing tags.
                if (tagRevision.TagID <= 0)
                {
                    // Builds the tag from the row's name, unit and project so its name can be
                    // checked.
                    Tag tag = GetTag(row);
                    tagName = TagUtility.GetName(tag);
                    if (!TagUtility.NameIsValid(tag))
                    {
                        TagRevisionStatusTextBox.Text += "Error in tag row " + requestCount + ".\r\n    The tag cannot be added due to an invalid tag name of " + tagName + ".\r\n\r\n";
                        GUIUtility.SetDataGridImageFlag(row, GUIConstant.ValidationFlag.Error);
                        failed = true;
                    }
                    // tagName is assigned on both branches, so the final "is available" message
                    // can use it.
                    string tagInfo = " (" + tagName + ", rev " + tagRevision.RevisionNumber + ")";
                    if (!DatabaseUtility.RevisionIsValid(tagRevision.RevisionNumber))
                    {
                        TagRevisionStatusTextBox.Text += "Error in tag row " + requestCount + " " + tagInfo + ".\r\n    Invalid tag revision: " + tagRevision.RevisionNumber + "\r\n\r\n"; 
                        GUIUtility.SetDataGridImageFlag(row, GUIConstant.ValidationFlag.Error);
                        failed = true;
                    }
                }
                else
                {
                    // Existing tag
                    Tag tag = DatabaseUtility.GetTag(tagRevision.TagID);
                    // The name comes from the stored RCM tag rather than the grid's text.
                    tagName = TagUtility.GetName(tag);
                    string tagInfo = " (" + tagName + ", rev " + tagRevision.RevisionNumber + ")";
                    if (!DatabaseUtility.RevisionIsValid(tagRevision.RevisionNumber))
                    {
                        TagRevisionStatusTextBox.Text += "Error in tag row " + requestCount + " " + tagInfo + ".\r\n    Invalid tag revision: " + tagRevision.RevisionNumber + "\r\n\r\n";
                        GUIUtility.SetDataGridImageFlag(row, GUIConstant.ValidationFlag.Error);
                        failed = true;
                    }
                    // Runs even when the format check failed, so one row can report both errors.
                    if (!DatabaseUtility.TagRevisionIsAvailable(tagRevision.RevisionNumber, tagRevision.TagID))
                    {
                        TagRevisionStatusTextBox.Text += "Error in tag row " + requestCount + " " + tagInfo + ".\r\n    Duplicate tag revision: " + tagRevision.RevisionNumber + "\r\n\r\n";
                        GUIUtility.SetDataGridImageFlag(row, GUIConstant.ValidationFlag.Error);
                        failed = true;
                    }
                    // Checks for missing required fields
                    if (string.IsNullOrEmpty(InformationUtility.GetCellString(row, TagRevisionReservationTableColumns.RequestorCol)))
                    {
                        TagRevisionStatusTextBox.Text += "Error in tag row " + requestCount + ".\r\n    Missing required field : Requestor\r\n\r\n";
                        GUIUtility.SetDataGridImageFlag(row, GUIConstant.ValidationFlag.Error);
                        failed = true;
                    }
                }

                // A row can collect several errors. It is flagged OK only if none of the checks
                // failed.
                if (!failed)
                {
                    // Tag row is available
                    TagRevisionStatusTextBox.Text += "Tag row " + requestCount + " (" + tagName + " rev " + tagRevision.RevisionNumber + ") in project " + tagRevision.Project + " is available.\r\n\r\n";
                    GUIUtility.SetDataGridImageFlag(row, GUIConstant.ValidationFlag.Valid);
                    successfulCheck = true;
                }
            }

            // Repaints the grid so RowPostPaint draws the flag icons set above.
            TagRevisionDataGridView.Refresh();
            // Submit stays disabled when every row failed or all rows were empty.
            SubmitButton.Enabled = successfulCheck;

            // flag process complete
            Program.isProcessRunning = false;
        }

        /// <summary>
        /// Submits the rows flagged OK by the last validation. A tag missing from RCM is created
        /// first. The requestor is resolved or created as an MELRADEX user, and the revision is added.
        /// Rows that succeed are removed afterwards.
        /// </summary>
        private void SubmitButton_Click(object sender, EventArgs e)
        {
            // flag process started
            Program.isProcessRunning = true;
            // Disabled up front; only a later validation enables it again.
            SubmitButton.Enabled = false;
            TagRevisionStatusTextBox.Text = "";     // Clear Screen
            int requestCount = 0;
            // Rows written successfully; they are removed from the grid after the loop.
            ArrayList deleteList = new ArrayList();

            foreach (DataGridViewRow workingRow in TagRevisionDataGridView.Rows)
            {
                if (!(RowIsEmpty(workingRow)))
                {
                    // This direct cast throws if the flag cell is null. Every row added through
                    // AddRevision sets the flag, so the cast works for those rows.
                    if ((int)workingRow.Cells[TagRevisionReservationTableColumns.imageFlag.ToString()].Value == (int)GUIConstant.ValidationFlag.Valid)
                    {
                        // Counts only rows flagged Valid, for the error message below.
                        requestCount ++;
                        // Rebuilt from the grid at submit time; edits since validation would have
                        // reset the flag, so these are the values that were checked.
                        TagRevision tagRevision = GetTagRevision(workingRow);
                        // The tag is created in RCM and then looked up again to learn its new ID.
                        // When several rows match, the last one that is not deleted wins.
                        if (tagRevision.TagID == 0)
                        {
                            // The currently selected tag in the Tag Request List DataGridView has ID = 0 
                            // meaning the tag is not in RCM database, most likely it's in MELRADEX database
                            BeaconLogger.post("Adding a revision for a tag which does not exist in RCM...");
                            Tag newTag = GetTag(workingRow);
                            // A tag created from a revision request is not linked to any loop.
                            newTag.LoopID = 0;
                            BeaconLogger.post("Creating the tag in Beacon RCM: " + TagUtility.GetName(newTag) + " in project " + newTag.MELRADEXProject);
                            DatabaseUtility.AddTag(newTag);
                            BeaconLogger.post("Tag created. Searching for newly created tag...");
                            // Looks up RCM tags matching the new tag; deleted matches are skipped.
                            ArrayList checkTags = DatabaseUtility.GetTags(newTag);
                            foreach (Tag tags in checkTags)
                            {
                                if (tags.DeletedState == 0)
                                {
                                    tagRevision.TagID = tags.TagID;
                                }
                            }
                        }

                        // Still 0 when no non-deleted tag was found after creation.
                        if (tagRevision.TagID != 0)
                        {
                            // we have a valid tag. Add the tag revision now.
                            Tag tag = DatabaseUtility.GetTag(tagRevision.TagID);
                            string tagInfo = " (" + TagUtility.GetName(tag) + ", rev " + tagRevision.RevisionNumber + ") - Job# " + tagRevision.JobNumber;
                            TagRevisionStatusTextBox.Text += "Adding tag revision: " + tagInfo + "... ";
                            
                            // The requestor text is both the lookup key and, when no user is
                            // found, the name of the user to create.
                            String tempUser = InformationUtility.GetCellString(workingRow, TagRevisionReservationTableColumns.RequestorCol);
                            User user = null;
                            
                            // Lookup failures are swallowed. A null user then falls through to the
                            // attempt to create the user.
                            try
                            {
                                // If the lookup returns null, user.ID throws, the catch swallows
                                // it and user stays null.
                                user = DatabaseUtility.GetMELRADEXUser(tempUser.Trim());
                                tagRevision.MELRADEXUserID = user.ID;

                            }
                            catch
                            {
                            }
                            if (user == null)
                            {
                                try
                                {
                                    // Creates the user and reads it back to get its ID; here the
                                    // text is used as typed, without Trim.
                                    DatabaseUtility.AddMELRADEXUser(tempUser);
                                    user = DatabaseUtility.GetMELRADEXUser(tempUser);
                                    tagRevision.MELRADEXUserID = user.ID;
                                }
                                catch
                                {
                                }
                            }
                            
                            // The row keeps its Valid flag and stays in the grid, so it can be
                            // resubmitted.
                            if (user == null)
                            {
                                BeaconLogger.post("Unable to add requestor to RCM");
                                TagRevisionStatusTextBox.Text += " FAILED - Unable to add requestor to RCM\r\n";
                            }
                            else
                            {
                                // The requestor is recorded as the last editor, not the logged-in
                                // user.
                                tagRevision.LastEditUserID = tagRevision.MELRADEXUserID;
                                // LastEdit is also printed as the submission date below.
                                tagRevision.LastEdit = DateTime.Now;

                                try
                                {
                                    DatabaseUtility.AddTagRevision(tagRevision);
                                }
                                catch (Exception ex)
                                {
                                    BeaconLogger.post(ex.Message);
                                    TagRevisionStatusTextBox.Text += " FAILED - " + ex.Message + "\r\n";
                                    // The row is left in the grid with its OK flag, so it can be
                                    // submitted again after the error is resolved.
                                    continue;
                                }
                                TagRevisionStatusTextBox.Text += "    Project: " + tagRevision.Project + "\r\n";
                                TagRevisionStatusTextBox.Text += "       Date: " + tagRevision.LastEdit + "\r\n\r\n";
                                TagRevisionStatusTextBox.Text += " Done.\r\n";
                                deleteList.Add(workingRow);
                            }
                        }
                        else
                        {
                            // Reported when a newly created tag could not be found again; the row
                            // stays in the grid.
                            TagRevisionStatusTextBox.Text += "An error occured adding tag revision #" + requestCount + ". Unable to create revision.";
                        }
                    }
                }
            }

            // Rows are removed after the loop ends, because removing rows during the foreach would
            // change the collection being enumerated.
            foreach (DataGridViewRow r in deleteList)
            {
                TagRevisionDataGridView.Rows.Remove(r);
            }
            // Disables Validate when the removals leave only empty rows or none.
            setStatusOfCheckButton();
            // flag process complete
            Program.isProcessRunning = false;
        }
        
        //
        // AddRevision : Method
        //
        public void AddRevision(Tag tag, int revType)
        {
            // A null project makes the row use the tag's own MELRADEX project and that project's
            // dates.
            AddRevision(tag, revType, null);
        }

        //
        // AddRevision : Method
        //
        public void AddRevision(Tag tag, int revType, string project)
        {
            // Default DateTime values and an empty rev and requestor select project dates, a
            // suggested revision and a blank requestor.
            AddRevision(tag, revType, project, new DateTime(), new DateTime(), new DateTime(), String.Empty, String.Empty);
        }

        /// <summary>
        /// Adds one request row. A null project takes the tag's own MELRADEX project and dates. An empty
        /// project becomes "AS BUILT". Default DateTime values for the three dates mean "use the
        /// project's dates". An empty rev means "suggest the next revision".
        /// </summary>
        public void AddRevision(Tag tag, int revType, string project, DateTime ifcDate, DateTime constructionDate, DateTime asBuiltDate, string rev, string requestor)
        {

            if (project == string.Empty)
            {
                project = "AS BUILT";
            }

            // Adding the row raises RowsAdded, which numbers it. Each cell assignment below raises
            // CellValueChanged, which resets the flag and disables Submit, so adding a request
            // disables Submit until the next validation.
            int rowNo = TagRevisionDataGridView.Rows.Add();
            DataGridViewRow row = TagRevisionDataGridView.Rows[rowNo];

            // Fills a missing unit from the search panel; this changes the caller's Tag object as
            // well.
            if (tag.Unit == null)
            {
                tag.Unit = searchControl.Unit;
            }

            string name = TagUtility.GetName(tag);
            // 0 for a tag that exists only in MELRADEX; validation and submission take the new-tag
            // path for such rows.
            row.Cells[TagRevisionReservationTableColumns.TagIDCol.ToString()].Value = tag.TagID;
            // Stores the Unit object itself so GetTagComponents can rebuild the tag name later.
            row.Cells[TagRevisionReservationTableColumns.UnitCol.ToString()].Value = tag.Unit;
            row.Cells[TagRevisionReservationTableColumns.TagNameCol.ToString()].Value = name;
            row.Cells[TagRevisionReservationTableColumns.JobNumber.ToString()].Value = tag.JobNumber;

            if (project == null)
            {
                row.Cells[TagRevisionReservationTableColumns.ProjectCol.ToString()].Value = tag.MELRADEXProject;
            }
            else
            {
                // Read only for its ProjectPrefix.
                DatabaseConnectionInformation melradex = ConfigurationUtility.GetMELRADEXDatabaseConnectionInfo(false);
                // Strips the " (MELRADEX)" suffix that search rows add. Without this, the project name
                // could not be matched.
                if (project.Trim().EndsWith("(MELRADEX)"))
                {
                    // For example, "100 (MELRADEX)" becomes "100 " and then "100" after Trim.
                    project = project.Substring(0, project.Length - "(MELRADEX)".Length);
                    project = project.Trim();
                }
                row.Cells[TagRevisionReservationTableColumns.ProjectCol.ToString()].Value = project;
                // Project names are stored with the MELRADEX prefix. For example, with prefix "P-",
                // "100" becomes "P-100". A name that already has the prefix is left alone.
                if (!project.StartsWith(melradex.ProjectPrefix))
                {
                    project = melradex.ProjectPrefix + project;
                    row.Cells[TagRevisionReservationTableColumns.ProjectCol.ToString()].Value = project;
                }
            }
            row.Cells[TagRevisionReservationTableColumns.RequestorCol.ToString()].Value = requestor;

            // With no project name, the dates come from the tag's MELRADEX project ID.
            if (project == null)
            {
                PopulateDates(row, tag.MELRADEXProjectID);
            }
            else
            {
                // Looks the project up by name, which by now carries the prefix.
                PopulateDates(row, project);
            }

            // Imported dates replace the project dates only when all three are given. In that case
            // the requestor and comment also come from the imported tag.
            if (!ifcDate.Equals(new DateTime()) && !constructionDate.Equals(new DateTime()) && !asBuiltDate.Equals(new DateTime()))
            {
                // Imported dates use ImportForm.IMPORT_DATE_FORMAT; the other paths in this
                // control write "MMM dd, yyyy".
                row.Cells[TagRevisionReservationTableColumns.IFCDate.ToString()].Value = ifcDate.ToString(ImportForm.IMPORT_DATE_FORMAT);
                row.Cells[TagRevisionReservationTableColumns.ConstructionDate.ToString()].Value = constructionDate.ToString(ImportForm.IMPORT_DATE_FORMAT);
                row.Cells[TagRevisionReservationTableColumns.AsBuiltDate.ToString()].Value = asBuiltDate.ToString(ImportForm.IMPORT_DATE_FORMAT);
                row.Cells[TagRevisionReservationTableColumns.RequestorCol.ToString()].Value = tag.MELRADEXUserName;
                row.Cells[TagRevisionReservationTableColumns.Comment.ToString()].Value = tag.Comment;
            }
            // A hard revision has no IFC or construction date, and its as-built date is set to
            // today.
            if (revType == 1) // hard revision
            {
                row.Cells[TagRevisionReservationTableColumns.IFCDate.ToString()].Value = string.Empty;
                row.Cells[TagRevisionReservationTableColumns.IFCDate.ToString()].ReadOnly = true;
                row.Cells[TagRevisionReservationTableColumns.ConstructionDate.ToString()].Value = string.Empty;
                row.Cells[TagRevisionReservationTableColumns.IFCDate.ToString()].ReadOnly = true;
                // The as-built date is today's date in the grid's "MMM dd, yyyy" format.
                row.Cells[TagRevisionReservationTableColumns.AsBuiltDate.ToString()].Value = DateTime.Now.Date.ToString("MMM dd, yyyy");
            }
            // The suggestion queries both databases. revType 0 means soft and any other value
            // means hard.
            if (rev.Length == 0)
            {
                row.Cells[TagRevisionReservationTableColumns.RevNum.ToString()].Value = SuggestNextRevision(tag, revType);
            }
            else
            {
                // A supplied revision is stored as given; it is checked only when the user
                // validates.
                row.Cells[TagRevisionReservationTableColumns.RevNum.ToString()].Value = rev;
            }

            // The Default flag draws no icon until the rows are validated.
            GUIUtility.SetDataGridImageFlag(row, GUIConstant.ValidationFlag.Default);
            row.Selected = true;
            // Widens the columns to fit the new row's text.
            TagRevisionDataGridView.AutoResizeColumns();
        }

        /// <summary>
        /// Returns the first entry in the list that CompareTo reports as equal to find, or null if
        /// there is none.
        /// </summary>
        private TagRevision ContainsTagRevision(ArrayList list, TagRevision find)
        {
            TagRevision foundItem = null;

            foreach (TagRevision switchValue in list)
            {
                // Equality is whatever TagRevision.CompareTo defines.
                if (switchValue.CompareTo(find) == 0)
                {
                    foundItem = switchValue;
                    // Stops at the first match, so later equal entries are not returned.
                    break;
                }
            }
            return foundItem;
        }

        /// <summary>
        /// Starts a fresh background search. Any worker still running is aborted first so two
        /// workers never fill searchResults at once; the timer then polls searchComplete and copies
        /// the results into the grid on the UI thread.
        /// </summary>
        private void DisplaySearchResult()
        {
            if (displaySearchResultWorker != null && displaySearchResultWorker.IsAlive)
            {
                // The aborted worker leaves through its ThreadAbortException path without setting
                // searchComplete.
                displaySearchResultWorker.Abort();
            }
            displaySearchResultWorker = new System.Threading.Thread(new System.Threading.ThreadStart(DisplaySearchResultWorker));
            // Reset before the worker starts, so the timer cannot act on the previous search's
            // completed state.
            searchComplete = false;
            // A fresh list per search; the timer reads it only after searchComplete is set.
            searchResults = new ArrayList();
            displaySearchResultWorker.Start();
            // Polling starts once the worker is running.
            searchCompleteTimer.Enabled = true;
        }

        /// <summary>
        /// Runs on a worker thread. It only fills searchResults and sets searchComplete; it never
        /// touches TagsDataGridView, because the grid must be updated on the UI thread. Reading the
        /// search control's project needs Invoke for the same reason.
        /// </summary>
        private void DisplaySearchResultWorker()
        {
            try
            {
                // Waits one second before querying. A call to DisplaySearchResult made right after
                // an abort therefore starts its database work on a short delay.
                System.Threading.Thread.Sleep(1000);

                // RCM project IDs that correspond to MELRADEX project IDs 0 and 1. The filters below
                // treat those two projects as interchangeable.
                int rcmP0ProjID = DatabaseUtility.GetProjectIDBySPIIDUnmodified(0);
                int rcmP1ProjID = DatabaseUtility.GetProjectIDBySPIIDUnmodified(1);

                // -1 means no project is selected, and every project filter below is skipped for
                // negative values.
                int rcm_ProjID = -1;
                int melradex_ProjectID = -1;

                ProjectInformation project = null;
                // Invoke runs the delegate on the UI thread and blocks until it returns, so
                // project is set before the next line.
                this.Invoke(new MethodInvoker(delegate()
                {
                    project = searchControl.getProject();
                }));

                if (project != null)
                {
                    rcm_ProjID = project.ID;
                    melradex_ProjectID = project.MELRADEXProjectID;
                }

                int rcmID = 0;
                int melradexID = 0;
                int actID = 0;

                // Clears any SQL and project restriction on the filter, so SearchAll returns
                // matches across all projects. Project filtering is done in code below.
                tagSearch.SQLString = "";
                tagSearch.EngProjectID = -1;
                tagSearch.MelradexProjectID = -1;
                // Results land in the shared DatabaseUtility.SearchResult list, which is read
                // right away.
                DatabaseUtility.SearchAll(tagSearch);

                // Groups matching tags by tag and project; each group exposes both an RCM ID and a
                // MELRADEX ID, either of which can be 0.
                ArrayList tags = TagUtility.GroupByTagAndProject(DatabaseUtility.SearchResult);
                // Orders groups by their own CompareTo, which fixes the order of the shown rows.
                tags.Sort();

                foreach (TagUtility.GroupTags group in tags)
                {
                    rcmID = 0;
                    melradexID = 0;

                    // The checkbox state is read from this thread and passed as the latest-only
                    // switch.
                    ArrayList revisions = TagUtility.GetAllTagRevisionsForAGroup(group, checkShowLatest.Checked);
                    revisions.Sort();

                    rcmID = group.getRCM_ID();
                    melradexID = group.getMELRADEX_ID();
                    // actID records which MELRADEX ID the revision-increment check should use. It
                    // starts as this group's own MELRADEX ID.
                    actID = melradexID;

                    // For an RCM-only group (no MELRADEX ID), the loop borrows the MELRADEX ID of another
                    // group that has the same tag name. The increment check can then compare
                    // against MELRADEX revisions. The search is O(n²) in the number of groups.
                    if (actID == 0 && rcmID > 0)
                    {
                        string nameToCompare = TagUtility.GetName(group.tag);
                        foreach (TagUtility.GroupTags otherGroup in tags)
                        {
                            // The group itself is skipped, so an RCM-only group cannot match its
                            // own name.
                            if (otherGroup == group)
                            {
                                continue;
                            }
                            string otherName = TagUtility.GetName(otherGroup.tag);
                            int otherID = otherGroup.getMELRADEX_ID();

                            // String.Compare here is case-sensitive; the first other group with a
                            // MELRADEX ID and an identical name wins.
                            if (otherID > 0 && String.Compare(nameToCompare, otherName) == 0)
                            {
                                actID = otherID;
                                break;
                            }
                        }
                    }

                    // The group has no revisions, so one "N/A" row is shown for the tag itself.
                    // The project filter is applied to the tag's project instead of to a
                    // revision's project.
                    if (revisions.Count == 0)
                    {
                        // A project filter runs only when a project is selected. Examples for this
                        // branch: selected MELRADEX project 1 and tag project 0 keeps the row, tag
                        // project 5 drops it, and selected project 5 with tag project 0 drops it.
                        if (rcmID == 0)
                        {
                            // MELRADEX-only tag, with a project selected that differs from the tag's
                            // project. The row is kept only when both the selected project and the
                            // tag's project are MELRADEX project 0 or 1, which are treated as the same
                            // group.
                            if (melradex_ProjectID >= 0
                                && group.tag.MELRADEXProjectID != melradex_ProjectID)
                            {
                                if (melradex_ProjectID == 0
                                    || melradex_ProjectID == 1)
                                {
                                    if (group.tag.MELRADEXProjectID != 0
                                        && group.tag.MELRADEXProjectID != 1)
                                    {
                                        continue;
                                    }
                                }
                                else
                                {
                                    continue;
                                }
                            }
                        }
                        else
                        {
                            // RCM tag. A mismatch is tolerated only between the paired RCM
                            // projects for MELRADEX 0 and 1 (or the raw IDs 0 and 1). If any other
                            // project is selected, every mismatch is dropped.
                            if (rcm_ProjID >= 0
                                && group.tag.MELRADEXProjectID != rcm_ProjID)
                            {
                                // Example with the paired RCM IDs at 12 and 13: selecting 12 keeps
                                // a tag whose project ID is 13 or 0, selecting 13 keeps project ID
                                // 12 or 1, and selecting 30 drops every tag whose project ID
                                // differs from 30.
                                if (rcm_ProjID == rcmP0ProjID
                                    && group.tag.MELRADEXProjectID != rcmP1ProjID
                                    && group.tag.MELRADEXProjectID != 0)
                                {
                                    continue;
                                }
                                if (rcm_ProjID == rcmP1ProjID
                                    && group.tag.MELRADEXProjectID != rcmP0ProjID
                                    && group.tag.MELRADEXProjectID != 1)
                                {
                                    continue;
                                }
                                if (rcm_ProjID != rcmP1ProjID && rcm_ProjID != rcmP0ProjID)
                                {
                                    continue;
                                }
                            }
                        }

                        string displayProject = group.tag.MELRADEXProject;
                        // Marks MELRADEX-only rows with " (MELRADEX)". AddRevision and PopulateDates strip
                        // this suffix again before they use the name.
                        if (rcmID == 0)
                        {
                            displayProject += " (MELRADEX)";
                        }

                        // The element order must match TagTableColumns and the grid's column
                        // order. The click and RowsAdded handlers read these cells by that index
                        // or name.
                        object[] data = {
						                "Delete",
						                "Soft",
						                "Hard",
						                "Details",
						                TagUtility.GetName (group.tag),
						                "N/A",
						                displayProject,
						                rcmID,
						                melradexID,
						                0,
                                        actID
					                };
                        searchResults.Add(data);
                    }
                    else
                    {
                        // Each revision that passes the project filter becomes its own result row.
                        foreach (TagRevision revision in revisions)
                        {
                            // Same project rules as for a tag without revisions. A revision ID of
                            // 0 marks an MELRADEX-side revision, so it is compared against MELRADEX project
                            // IDs; any other revision ID is compared against RCM project IDs.
                            if (revision.RevisionID == 0)
                            {
                                // Same rule as for a MELRADEX-only tag above, applied to the
                                // revision's project ID.
                                if (melradex_ProjectID >= 0
                                    && revision.ProjectID != melradex_ProjectID)
                                {
                                    if (melradex_ProjectID == 0
                                        || melradex_ProjectID == 1)
                                    {
                                        if (revision.ProjectID != 0
                                            && revision.ProjectID != 1)
                                        {
                                            continue;
                                        }
                                    }
                                    else
                                    {
                                        continue;
                                    }
                                }
                            }
                            else
                            {
                                // Same rule as for an RCM tag above, applied to the revision's
                                // project ID.
                                if (rcm_ProjID >= 0
                                    && revision.ProjectID != rcm_ProjID)
                                {
                                    if (rcm_ProjID == rcmP0ProjID
                                        && revision.ProjectID != rcmP1ProjID
                                        && revision.ProjectID != 0)
                                    {
                                        continue;
                                    }
                                    if (rcm_ProjID == rcmP1ProjID
                                        && revision.ProjectID != rcmP0ProjID
                                        && revision.ProjectID != 1)
                                    {
                                        continue;
                                    }
                                    if (rcm_ProjID != rcmP1ProjID && rcm_ProjID != rcmP0ProjID)
                                    {
                                        continue;
                                    }
                                }
                            }

                            string displayProject = revision.Project;
                            // A revision can belong to a different tag ID from the group's own RCM
                            // ID. The TagID column therefore takes the revision's tag ID, and
                            // rcmID is reset at the top of each group.
                            rcmID = revision.TagID;

                            // A revision with tag ID 0 is shown as a MELRADEX entry, and its
                            // Delete and Details buttons are disabled when the row is added.
                            if (rcmID == 0)
                            {
                                displayProject += " (MELRADEX)";
                            }
                            object[] data = {
							                "Delete",
							                "Soft",
							                "Hard",
							                "Details",
							                TagUtility.GetName (group.tag),
							                revision.RevisionNumber,
							                displayProject,
							                rcmID,
							                melradexID,
							                revision.RevisionID,
                                            actID
						                };
                            searchResults.Add(data);
                        }
                    }
                }
            }
            catch (Exception ex)
            {

                // Abort is the normal way a search ends early. In that case the method returns
                // without setting searchComplete, so the timer never shows partial results.
                if (!(ex is System.Threading.ThreadAbortException))
                {
                    // If you try to perform other functions while a search
                    // is currently running, it will provide an error message
                    // about thread was being aborted. This is normal and 
                    // can just be squelched.
                    if (ex.Message.Contains("Thread was being aborted."))
                    {
                        // An exception of another type that carries the abort message is also
                        // treated as an abort.
                        return;
                    }

                    // Any other failure is logged, followed by the pending AuditUtility debug
                    // messages.
                    BeaconLogger.post("Beacon encountered an error: " + ex.Message);

                    BeaconLogger.post("\tUtility debug messages:");
                    string debugMessage;
                    // Drains all pending debug messages from AuditUtility and stops when it
                    // returns null.
                    while ((debugMessage = AuditUtility.DebugMessage) != null)
                    {
                        BeaconLogger.post("\t" + debugMessage);
                    }
                }
                else
                {
                    // This exception occurs naturally just ignore it.
                    return;
                }
            }
            // Also set after a logged error, so the timer shows whatever results were gathered
            // before the failure.
            searchComplete = true;
        }

        /// <summary>
        /// Rebuilds the tag's name fields from the name text and the Unit stored in the hidden unit
        /// cell. The cast fails if that cell holds something other than a Unit.
        /// </summary>
        private Tag GetTagComponents(DataGridViewRow row)
        {
            Unit unit = (Unit)row.Cells[TagRevisionReservationTableColumns.UnitCol.ToString()].Value;
            // ParseName splits the displayed name back into name fields, using the row's unit.
            Tag tag = TagUtility.ParseName(InformationUtility.GetCellString(row, TagRevisionReservationTableColumns.TagNameCol), unit);
            return tag;
        }

        /// <summary>
        /// Builds a Tag from a request row. Edit and approval times are set to now, and the owner
        /// is the logged-in user.
        /// </summary>
        private Tag GetTag(DataGridViewRow row)
        {
            Tag tag = GetTagComponents(row);
            // The project cell holds either the prefixed name written by AddRevision or a name
            // picked from the project combo.
            tag.MELRADEXProject = InformationUtility.GetCellString(row, TagRevisionReservationTableColumns.ProjectCol);
            tag.JobNumber = InformationUtility.GetCellString(row, TagRevisionReservationTableColumns.JobNumber);
            tag.Comment = InformationUtility.GetCellString(row, TagRevisionReservationTableColumns.Comment);
            tag.LastEdit = DateTime.Now;
            tag.ApprovedDate = DateTime.Now;
            // The owner is the logged-in user, unlike the revision's LastEditUserID, which
            // submission sets to the requestor.
            tag.UserID = LoginForm.CurrentUser.ID;

            return tag;
        }

        /// <summary>
        /// Builds the revision record that validation checks and submission writes. Dates come from
        /// the grid's text cells, the approval time is now, and the owner is the logged-in user.
        /// </summary>
        private TagRevision GetTagRevision(DataGridViewRow row)
        {
            // A row with tag ID 0 may still match an existing RCM tag by name. Only the first
            // non-deleted match is considered. Its ID is written back into the row only if the
            // filter equals it, so that later calls take the fast path.
            if (InformationUtility.GetCellInt(row, TagRevisionReservationTableColumns.TagIDCol) == 0)
            {
                BeaconLogger.post("TagRevisionManagementUserControl::GetTagRevision():");
                BeaconLogger.post("  TagID = 0. This tag is probably not copied...");

                // Then search for the tag name (cause the tag is probably not copied
                SearchFilterTag tagSearch = new SearchFilterTag();
                Tag tag = GetTagComponents(row);
                tagSearch.CopyNameFields(tag);
                // SearchRCM fills the shared DatabaseUtility.SearchResult list read below.
                DatabaseUtility.SearchRCM(tagSearch);
                BeaconLogger.post("Search SQL: " + tagSearch.GenerateBeaconSQL());
                BeaconLogger.post("  Found " + DatabaseUtility.SearchResult.Count + " matching tags...");
                foreach (Tag foundTag in DatabaseUtility.SearchResult)
                {
                    BeaconLogger.post("  Checking: |" + foundTag.MELRADEXProject + "| = |" + InformationUtility.GetCellString(row, TagRevisionReservationTableColumns.ProjectCol) + "| (SelectedText)");

                    if (foundTag.DeletedState == 0)
                    {
                        // Equality between the filter and a tag is defined by
                        // SearchFilterTag.Equals.
                        if (tagSearch.Equals(foundTag))
                        {
                            row.Cells[TagRevisionReservationTableColumns.TagIDCol.ToString()].Value = foundTag.TagID;
                        }
                        break;
                    }
                }
            }

            TagRevision tagRevision = new TagRevision();
            tagRevision.ApprovedDate = DateTime.Now;
            tagRevision.Comment = InformationUtility.GetCellString(row, TagRevisionReservationTableColumns.Comment);
            tagRevision.ConstructionDate = InformationUtility.GetCellDate(row, TagRevisionReservationTableColumns.ConstructionDate);
            tagRevision.ForecastDate = InformationUtility.GetCellDate(row, TagRevisionReservationTableColumns.IFCDate);
            // Read after the lookup above, so a written-back ID is used.
            tagRevision.TagID = InformationUtility.GetCellInt(row, TagRevisionReservationTableColumns.TagIDCol);
            tagRevision.RevisionDate = InformationUtility.GetCellDate(row, TagRevisionReservationTableColumns.AsBuiltDate);
            // The comment doubles as the revision description.
            tagRevision.RevisionDescription = tagRevision.Comment;
            tagRevision.RevisionNumber = InformationUtility.GetCellString(row, TagRevisionReservationTableColumns.RevNum);
            tagRevision.Project = InformationUtility.GetCellString(row, TagRevisionReservationTableColumns.ProjectCol);
            // Resolves the project ID from the name shown in the row.
            tagRevision.ProjectID = DatabaseUtility.GetProjectIDByName(tagRevision.Project.ToString());
            tagRevision.JobNumber = InformationUtility.GetCellString(row, TagRevisionReservationTableColumns.JobNumber);
            tagRevision.UserID = LoginForm.CurrentUser.ID;

            return tagRevision;
        }

        /// <summary>
        /// Fills the three date cells from the named MELRADEX project. The lookup is tried with the name
        /// as given and then with the MELRADEX prefix added. If both lookups fail, all three dates are
        /// today.
        /// </summary>
        private void PopulateDates(DataGridViewRow row, string projectName)
        {
            // Start as today; these values remain only if no project is found.
            DateTime ifcDate = DateTime.Now;
            DateTime constructionDate = DateTime.Now;
            DateTime asBuiltDate = DateTime.Now;
            // Needed only for the prefix retry below.
            DatabaseConnectionInformation melradex = ConfigurationUtility.GetMELRADEXDatabaseConnectionInfo(false);
            int projID = -1;
            // Strips the search rows' " (MELRADEX)" marker, as AddRevision does.
            if (projectName.Trim().EndsWith("(MELRADEX)"))
            {
                projectName = projectName.Substring(0, projectName.Length - "(MELRADEX)".Length);
                projectName = projectName.Trim();
            }
            try
            {
                // A failed lookup throws, and the catch retries with the prefix; for example, with
                // prefix "P-", a failed "100" is retried as "P-100".
                projID = MELRADEXDatabaseInterface.GetProjectID(projectName);
            }
            catch
            {
                try
                {
                    // If this also throws, projID stays -1.
                    projID = MELRADEXDatabaseInterface.GetProjectID(melradex.ProjectPrefix + projectName);
                }
                catch
                {
                }
            }
            ProjectInformation project = null;

            if (projID != -1)
            {
                // The project information is requested with the name as given, even when only the
                // prefixed lookup succeeded.
                project = InformationUtility.GetProjectInformation(projectName, projID);
            }

            if (project != null)
            {
                ifcDate = project.EngineeringEndDate;
                constructionDate = project.ConstructionDate;
                asBuiltDate = project.AsBuiltDate;
            }
            else
            {
                ifcDate = DateTime.Now;
                constructionDate = DateTime.Now;
                asBuiltDate = DateTime.Now;
            }
            // All three cells use the "MMM dd, yyyy" format that the date popup handler parses
            // back.
            row.Cells[TagRevisionReservationTableColumns.IFCDate.ToString()].Value = ifcDate.ToString("MMM dd, yyyy");
            row.Cells[TagRevisionReservationTableColumns.ConstructionDate.ToString()].Value = constructionDate.ToString("MMM dd, yyyy");
            row.Cells[TagRevisionReservationTableColumns.AsBuiltDate.ToString()].Value = asBuiltDate.ToString("MMM dd, yyyy");
        }

        /// <summary>
        /// Same as the overload above, but the MELRADEX project is looked up by ID.
        /// </summary>
        private void PopulateDates(DataGridViewRow row, int id)
        {
            DateTime ifcDate = DateTime.Now;
            DateTime constructionDate = DateTime.Now;
            DateTime asBuiltDate = DateTime.Now;

            // A null result means no project for that ID; the dates then fall back to today.
            ProjectInformation project = InformationUtility.GetProjectInformation(id);

            if (project != null)
            {
                ifcDate = project.EngineeringEndDate;
                constructionDate = project.ConstructionDate;
                asBuiltDate = project.AsBuiltDate;
            }
            else
            {
                ifcDate = DateTime.Now;
                constructionDate = DateTime.Now;
                asBuiltDate = DateTime.Now;
            }
            row.Cells[TagRevisionReservationTableColumns.IFCDate.ToString()].Value = ifcDate.ToString("MMM dd, yyyy");
            row.Cells[TagRevisionReservationTableColumns.ConstructionDate.ToString()].Value = constructionDate.ToString("MMM dd, yyyy");
            row.Cells[TagRevisionReservationTableColumns.AsBuiltDate.ToString()].Value = asBuiltDate.ToString("MMM dd, yyyy");
        }

        private void PopulateRequestorDropDown()
        {
            // Get a reference to the column header
            DataGridViewComboBoxColumn cbColumn = (DataGridViewComboBoxColumn)TagRevisionDataGridView.Columns[TagRevisionReservationTableColumns.RequestorCol.ToString()];

            // Clear out the current items
            cbColumn.Items.Clear();

            // Get the items matching the comboboxcolumn's id
            try
            {
                // A failure while reading users is swallowed, leaving the list as far as it was
                // filled.
                IList<MELRADEXUser> names = DatabaseUtility.GetMELRADEXUsers();
                foreach (MELRADEXUser name in names)
                {
                    cbColumn.Items.Add(name.IntoolsUserName);
                }
            }
            catch { }
        }

        private void PopulateProjectDropdown()
        {
            // Get a reference to the column header
            DataGridViewComboBoxColumn cbColumn = (DataGridViewComboBoxColumn)TagRevisionDataGridView.Columns[TagRevisionReservationTableColumns.ProjectCol.ToString()];

            // Clear out the current items
            cbColumn.Items.Clear();

            // Get the items matching the comboboxcolumn's id
            try
            {
                // A failed project query is swallowed, leaving the dropdown empty or partly
                // filled.
                ArrayList projects = MELRADEXDatabaseInterface.GetMELRADEXProjects();
                foreach (ProjectInformation project in projects)
                {
                    // "As-Built" is placed first in the dropdown, whatever order the projects
                    // arrive in.
                    if (project.ProjectName.Equals("As-Built", StringComparison.InvariantCultureIgnoreCase))
                    {
                        // If several names match, the last one read ends up first.
                        cbColumn.Items.Insert(0, project.ProjectName);
                    }
                    else
                    {
                        cbColumn.Items.Add(project.ProjectName);
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// A row counts as empty only if both the tag name and the revision are empty. If reading a
        /// cell throws, the row is also treated as empty.
        /// </summary>
        private bool RowIsEmpty(DataGridViewRow row)
        {
            bool rowEmpty = true;

            try
            {
                // A row with either a name or a revision counts as a request.
                rowEmpty = string.IsNullOrEmpty(InformationUtility.GetCellString(row, TagRevisionReservationTableColumns.TagNameCol)) && string.IsNullOrEmpty(InformationUtility.GetCellString(row, TagRevisionReservationTableColumns.RevNum));
            }
            catch { }

            return rowEmpty;
        }

        /// <summary>
        /// Suggests the next revision from all RCM and MELRADEX revisions of the tag. The code takes the
        /// first element after sorting as the newest revision. Soft (revType 0): the first letter
        /// A–Z is bumped, for example "2B" becomes "2C". If there is no letter, "A" is appended,
        /// for example "2" becomes "2A". With no revisions the result is "0". Hard: the hard number
        /// plus one, for example 2 becomes "3". With no revisions, or an unparseable number (-1 is
        /// treated as 0), the result is "1".
        /// </summary>
        public static string SuggestNextRevision(Tag tag, int revType)
        {
            string tagString = TagUtility.GetName(tag);
            if (tagString.Length == 0)
            {
                // An empty name returns "0" for both soft and hard, before any database lookup.
                return "0";
            }

            // RCM tags are matched through the Tag's name fields, MELRADEX tags through the name
            // string.
            ArrayList rcmTags = DatabaseUtility.GetTags(tag);
            ArrayList melradexTags = MELRADEXDatabaseInterface.GetTags(tagString);
            BeaconLogger.post("Searching for : |" + tagString + "|");
            BeaconLogger.post("Found " + rcmTags.Count + " RCM tags and " + melradexTags.Count + " MELRADEX Tags.");

            // (1) Create a list of all the revisions
            ArrayList revisions = new ArrayList();
            foreach (Tag foundTag in rcmTags)
            {
                // Revisions of every matching RCM tag and, below, every matching MELRADEX tag are
                // pooled into one list.
                ArrayList tempRevisions = DatabaseUtility.GetTagRevisions(foundTag.TagID);
                foreach (TagRevision searchRevision in tempRevisions)
                {
                    revisions.Add(searchRevision);
                }
            }
            foreach (Tag foundTag in melradexTags)
            {
                ArrayList tempRevisions = MELRADEXDatabaseInterface.GetTagRevisions(foundTag.MELRADEXTagID);
                foreach (TagRevision searchRevision in tempRevisions)
                {
                    revisions.Add(searchRevision);
                }
            }

            // TagRevision's CompareTo decides the order; the code treats element 0 as the newest.
            revisions.Sort();

            BeaconLogger.post("Suggesting a new revision. These are the revisions I have: ");
            foreach (TagRevision rev in revisions)
            {
                BeaconLogger.post("    " + rev.RevisionNumber);
            }

            // (2) Find the newest revision for this given object
            string topRevision = "";
            if (revisions.Count != 0)
            {
                topRevision = ((TagRevision)(revisions[0])).RevisionNumber;
            }

            // Finds the first uppercase letter A to Z; for "12B" the index stops at 2, and for
            // "12" it reaches the end.
            int index = 0;
            while (index < topRevision.Length &&
                (topRevision[index] < 'A' || topRevision[index] > 'Z'))
            {
                index++;
            }

            // A space marks "no letter found".
            char charToReplace = ' ';
            if (index < topRevision.Length)
            {
                charToReplace = topRevision[index];
            }
            string newRevisionNumber = "";
            if (revType == 0)
            {

                if (revisions.Count != 0)
                {
                    if (charToReplace != ' ')
                    {
                        // Replace changes every occurrence of the letter, not only the first. A
                        // soft bump from 'Z' gives '['.
                        newRevisionNumber = topRevision.Replace(charToReplace, (char)(charToReplace + 1));
                    }
                    else
                    {
                        newRevisionNumber = topRevision + "A";
                    }
                }
                else
                {
                    // With no revisions, a soft request starts at "0".
                    newRevisionNumber = "0";
                }
            }
            else
            {
                if (revisions.Count != 0)
                {
                    // This overload parses with LoopRevision.GetHardRevision; the instance
                    // overload uses TagRevision's.
                    int nextRevision = LoopRevision.GetHardRevision(topRevision);
                    // When GetHardRevision returns -1, the number counts as 0, so the suggestion
                    // becomes "1".
                    if (nextRevision == -1)
                    {
                        nextRevision = 0;
                    }
                    newRevisionNumber = (nextRevision + 1).ToString();
                }
                else
                {
                    newRevisionNumber = "1";
                }
            }

            return newRevisionNumber;
        }

        /// <summary>
        /// Same rules as the static overload, but revisions are gathered through TagUtility by RCM
        /// and MELRADEX IDs. Here a -1 from GetHardRevision is not remapped, so it yields "0".
        /// </summary>
        private string SuggestNextRevision(int rcmID, int melradexID, int revType)
        {
            ArrayList revisions = new ArrayList();
            // With an RCM ID, revisions filtered by both IDs are gathered, then those filtered by
            // the MELRADEX ID alone; with only a MELRADEX ID, just the second set; with neither,
            // the list stays empty.
            if (rcmID > 0)
            {
                TagUtility.GetAllTagRevisionsFiltered(rcmID, melradexID, revisions, false);
                TagUtility.GetAllTagRevisionsFiltered(0, melradexID, revisions, false);
            }
            else if (melradexID > 0)
            {
                TagUtility.GetAllTagRevisionsFiltered(0, melradexID, revisions, false);
            }

            revisions.Sort();

            string topRevision = "";
            if (revisions.Count != 0)
            {
                topRevision = ((TagRevision)(revisions[0])).RevisionNumber;
            }

            int index = 0;
            while (index < topRevision.Length &&
                (topRevision[index] < 'A' || topRevision[index] > 'Z'))
            {
                index++;
            }

            char charToReplace = ' ';
            if (index < topRevision.Length)
            {
                charToReplace = topRevision[index];
            }
            string newRevisionNumber = "";
            if (revType == 0)
            {
                if (revisions.Count != 0)
                {
                    if (charToReplace != ' ')
                    {
                        // Same letter bump as the static overload: "4C" becomes "4D".
                        newRevisionNumber = topRevision.Replace(charToReplace, (char)(charToReplace + 1));
                    }
                    else
                    {
                        newRevisionNumber = topRevision + "A";
                    }
                }
                else
                {
                    newRevisionNumber = "0";
                }
            }
            else
            {
                if (revisions.Count != 0)
                {
                    int nextRevision = TagRevision.GetHardRevision(topRevision);
                    newRevisionNumber = (nextRevision + 1).ToString();
                }
                else
                {
                    newRevisionNumber = "1";
                }
            }

            return newRevisionNumber;
        }

        /// <summary>
        /// Narrows the search to the name of the selected request row, if there is one, and then
        /// reruns the search.
        /// </summary>
        private void RunSearchAgainOnFocusedRow()
        {
            if (TagRevisionDataGridView.SelectedRows.Count > 0)
            {
                DataGridViewRow selectedRow = TagRevisionDataGridView.SelectedRows[0];
                // The new filter holds only the selected row's name fields; the MaxCount set in
                // the constructor is not copied to it.
                tagSearch = new SearchFilterTag();
                Tag tag = GetTagComponents(selectedRow);
                tagSearch.CopyNameFields(tag);
            }
            // Without a selected request row, the current filter is searched again.
            DisplaySearchResult();
        }

        /// <summary>
        /// Hard-revision check for a tag that exists in MELRADEX. MELRADEX's highest hard number must not
        /// exceed RCM's highest. If RCM has no parseable hard revision, the check passes.
        /// </summary>
        private bool CheckRevisionIncrement(int melradexID, int rcmID)
        {
            if (melradexID > 0)
            {
                // MELRADEX revisions of the tag.
                ArrayList revisions = MELRADEXDatabaseInterface.GetTagRevisions(melradexID);

                // RCM revisions recorded against the same MELRADEX ID.
                IList<TagRevision> rcmRevisions = DatabaseUtility.GetTagRevisionsBySPIID2(melradexID);

                // int.MinValue means "no revision seen". The rcmMax < 0 test treats both that and
                // unparseable (-1) numbers as "none".
                int melradexMax = int.MinValue;
                int rcmMax = int.MinValue;

                for (int melradexIndex = 0; melradexIndex < revisions.Count; melradexIndex++)
                {
                    TagRevision revision = (TagRevision)revisions[melradexIndex];
                    // GetHardRevision turns each revision's text into its hard number; the largest
                    // is kept.
                    melradexMax = Math.Max(TagRevision.GetHardRevision(revision.RevisionNumber), melradexMax);
                }

                for (int rcmIndex = 0; rcmIndex < rcmRevisions.Count; rcmIndex++)
                {
                    TagRevision revision = (TagRevision)rcmRevisions[rcmIndex];
                    rcmMax = Math.Max(TagRevision.GetHardRevision(revision.RevisionNumber), rcmMax);
                }

                if (rcmMax < 0)
                {
                    return true;
                }

                // Example: a MELRADEX highest of 3 and an RCM highest of 2 show the error and
                // return false; an RCM highest of 3 returns true with no message.
                if (melradexMax > rcmMax)
                {
                    MessageBox.Show(this.ParentForm, "Cannot have a revision number in MELRADEX (" + melradexMax.ToString() + ") that is higher than the revision number in Beacon (" + rcmMax.ToString() + ").", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                return (melradexMax <= rcmMax);
            }
            // No MELRADEX ID, so there is nothing to compare and the request goes ahead.
            return true;
        }

        private void TagssDataGridView_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            DataGridViewRow work = null;
            // Header clicks arrive with row index -1 and are ignored.
            if (!(e.RowIndex < 0))
            {
                work = TagsDataGridView.Rows[e.RowIndex];
            }
            if (work != null)
            {
                // Direct casts; every search row fills these cells with ints.
                int id = (int)work.Cells[TagTableColumns.TagID.ToString()].Value;
                int melradexID = (int)work.Cells[TagTableColumns.SPIID.ToString()].Value;
                int revID = (int)work.Cells[TagTableColumns.RevisionID.ToString()].Value;
                // The project text may carry the " (MELRADEX)" marker; AddRevision strips it.
                string proj = (string)work.Cells[TagTableColumns.Project.ToString()].Value;
                BeaconLogger.post("POST 1 Searching for Project: " + proj);
                // Column indexes are matched against TagTableColumns, so the enum must follow the
                // grid's column order.
                switch (e.ColumnIndex)
                {
                    case ((int)TagTableColumns.DeleteRevisionButtons):
                        // Delete and Details need an RCM tag. The row-added handler also disables
                        // these buttons when the tag ID is 0 or less.
                        if (id > 0)
                        {
                            if (MessageBox.Show("Are you sure you want to delete the tag revision ?", "Warning", MessageBoxButtons.YesNo) == DialogResult.Yes)
                            {
                                try
                                {
                                    Tag tempTag = DatabaseUtility.GetTag(id);
                                    // Touches the tag's last-edit time before the revision is
                                    // soft-deleted. If updating the tag fails, the delete still
                                    // goes ahead.
                                    tempTag.LastEdit = DateTime.Now;
                                    DatabaseUtility.UpdateTag(tempTag);
                                }
                                catch { }
                                // Marks the revision deleted with "Y" rather than removing its
                                // record.
                                DatabaseUtility.SetTagRevisionDeletedState(revID, "Y");
                                // Refreshes the results, narrowed to the selected request row's
                                // name if one is selected.
                                RunSearchAgainOnFocusedRow();
                            }
                        }
                        break;
                    case ((int)TagTableColumns.SoftButtons):
                        Tag softTag = null;

                        // The MELRADEX ID the worker chose for the increment check, possibly
                        // borrowed from a same-named group.
                        int melradexIDToCheck = (int)work.Cells[TagTableColumns.SPIIDRevIncrementCheck.ToString()].Value;

                        // RCM rows load the tag from RCM; MELRADEX-only rows load it from MELRADEX
                        // by their MELRADEX ID.
                        if (id > 0)
                        {
                            softTag = DatabaseUtility.GetTag(id);
                        }
                        else
                        {
                            softTag = MELRADEXDatabaseInterface.GetTag(melradexID);
                        }

                        // In this case the column is always SoftButtons, so soft requests skip the
                        // increment check.
                        if (e.ColumnIndex == (int)TagTableColumns.SoftButtons || CheckRevisionIncrement(melradexIDToCheck, id))
                        {
                            // The column index minus 1 gives revType: 0 for soft and 1 for hard.
                            // This depends on the button column order in TagTableColumns.
                            AddRevision(softTag, e.ColumnIndex - 1, proj);
                        }
                        break;
                    case ((int)TagTableColumns.HardButtons):
                        Tag hardTag = null;

                        int melradexIDToCheck2 = (int)work.Cells[TagTableColumns.SPIIDRevIncrementCheck.ToString()].Value;

                        if (id > 0)
                        {
                            hardTag = DatabaseUtility.GetTag(id);
                        }
                        else
                        {
                            hardTag = MELRADEXDatabaseInterface.GetTag(melradexID);
                        }

                        // Here the column is HardButtons, so the increment check always runs
                        // before a hard request is added.
                        if (e.ColumnIndex == (int)TagTableColumns.SoftButtons || CheckRevisionIncrement(melradexIDToCheck2, id))
                        {
                            AddRevision(hardTag, e.ColumnIndex - 1, proj);
                        }
                        break;
                    case ((int)TagTableColumns.DetailButtons):
                        // Details does nothing for rows without an RCM tag, matching its disabled
                        // button.
                        if (id > 0)
                        {
                            // revID 0 means the row has no RCM revision, so the tag's details are
                            // shown instead.
                            if (revID == 0)
                            {
                                TagDetailsForm details = new TagDetailsForm();
                                details.Populate(id);
                                details.ShowDialog();
                            }
                            else
                            {
                                TagRevisionDetailsForm details = new TagRevisionDetailsForm();
                                details.Populate(revID);
                                details.ShowDialog();
                            }
                        }
                        break;
                }
            }
        }

        private void ExportTagRequestStatusWindow_Click_1(object sender, EventArgs e)
        {
            // flag process started
            Program.isProcessRunning = true;
            if (SaveTagRequestStatusDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                string fileName = SaveTagRequestStatusDialog.FileName;

                // StreamWriter(fileName) overwrites an existing file with the status text as
                // shown.
                StreamWriter fileWriter = new StreamWriter(fileName);
                fileWriter.Write(TagRevisionStatusTextBox.Text);
                fileWriter.Flush();
                fileWriter.Close();
            }
            // flag process complete
            Program.isProcessRunning = false;
        }

        private void ImportButton_Click(object sender, EventArgs e)
        {
            // flag process started
            Program.isProcessRunning = true;
            OpenFileDialog dlg = new OpenFileDialog();
            // Only .xls files are offered.
            dlg.Filter = "Excel Data Files (*.xls)|*.xls";

            if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                ImportForm form = new ImportForm();
                form.importType = "Tag Revision";
                // The import form receives this control as its destination.
                form.destination = this;
                form.fileName = dlg.FileName;
                // Show returns at once, so the busy flag is cleared while the import form is still
                // open.
                form.Show();
            }
            // flag process complete
            Program.isProcessRunning = false;
        }

        private void displayUpdateButton_Click(object sender, EventArgs e)
        {
            RunSearchAgainOnFocusedRow();
        }

        /// <summary>
        /// A unit is required because AddRevision uses the filter's unit for tags that have none.
        /// </summary>
        private void ApplyFilterButton_Click(object sender, EventArgs e)
        {
            if (searchControl.Unit == null)
            {
                MessageBox.Show("Please enter a Unit first before Applying the Filter.", "Apply Filter", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // flag process started
            Program.isProcessRunning = true;
            this.tagSearch = (SearchFilterTag)searchControl.GetSearchFilter();
            // Returns as soon as the worker starts, so the busy flag below is cleared before the
            // search ends.
            DisplaySearchResult();
            // flag process complete
            Program.isProcessRunning = false;
        }

        private void ProjectColComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            ComboBox cb = (ComboBox)sender;
            // SelectedItem is null while the combo has no selection; nothing is changed then.
            string selectedProject = (string)cb.SelectedItem;
            if (selectedProject == null)
            {
                return;
            }

            // Changing the project refills the three dates of the current row from that project.
            PopulateDates(TagRevisionDataGridView.CurrentRow, selectedProject);
        }

        private void StopSearchButton_Click(object sender, EventArgs e)
        {
            // The timer stops first, so the stopped search's results are not copied into the grid.
            searchCompleteTimer.Enabled = false;
            searchInProgressLabel.Visible = false;
            if (displaySearchResultWorker != null && displaySearchResultWorker.IsAlive)
            {
                // The aborted worker returns without setting searchComplete.
                displaySearchResultWorker.Abort();
            }
        }

        /// <summary>
        /// Polls the worker on the UI thread. The "Searching..." indicator appears from the sixth
        /// tick onward. Once searchComplete is set, the rows are copied into the grid.
        /// </summary>
        private void searchCompleteTimer_Tick(object sender, EventArgs e)
        {
            // Exceptions while showing results are swallowed; if one happens after the timer was
            // disabled, the grid keeps the rows added so far.
            try
            {
                // waitCount is never reset between searches, so the delay before the indicator
                // shows on later searches can vary.
                if (waitCount++ == 5)
                {
                    // The test fires when waitCount was 5, on every sixth tick while the search
                    // runs, because the count then restarts at 0.
                    totalRecordCountLabel.Text = "Searching...";
                    searchInProgressLabel.Visible = true;
                    waitCount = 0;
                }
                if (searchComplete)
                {
                    searchCompleteTimer.Enabled = false;
                    searchInProgressLabel.Visible = false;
                    // Old results are cleared before the new rows are added.
                    TagsDataGridView.Rows.Clear();
                    foreach (object[] item in searchResults)
                    {
                        // Each row is added together with TagsDataGridView_RowsAdded, which
                        // enables or disables Delete and Details from the tag ID.
                        GUIUtility.AddRow(this.TagsDataGridView, item, TagsDataGridView_RowsAdded);
                    }
                    searchCompleteTimer.Enabled = false;
                    TagsDataGridView.AutoResizeColumns();
                    // The record-count text is built from the filter used for the search.
                    totalRecordCountLabel.Text = InformationUtility.getRecordCountMessageTag(tagSearch);
                }
            }
            catch { }
        }
        
        private void TagRevisionDataGridView_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0)
            {
                return;
            }
            //
            // Execute routine if the user clicked on the DELETE Link
            //
            string columnName = TagRevisionDataGridView.Columns[e.ColumnIndex].Name;
            if (columnName.Equals(TagRevisionReservationTableColumns.DeleteRow.ToString()))
            {
                // Removing a row leaves the other rows' numbers unchanged.
                TagRevisionDataGridView.Rows.RemoveAt(e.RowIndex);
            }
            else if (columnName.Equals(TagRevisionReservationTableColumns.IFCDate.ToString())
                || columnName.Equals(TagRevisionReservationTableColumns.ConstructionDate.ToString())
                || columnName.Equals(TagRevisionReservationTableColumns.AsBuiltDate.ToString()))
            {
                // The date cells are read-only. A click on one opens a date picker positioned just
                // below the cell, and the chosen date is written back in the grid's "MMM dd, yyyy"
                // format.
                DataGridViewTextBoxCell cell = (DataGridViewTextBoxCell)TagRevisionDataGridView.Rows[e.RowIndex].Cells[e.ColumnIndex];
                DatePopupForm form = new DatePopupForm();

                // The cell text is in "MMM dd, yyyy" form; an empty cell, as on a hard revision,
                // opens the picker on its default date.
                string previousDate = (string)cell.Value;
                if (!string.IsNullOrEmpty(previousDate))
                {
                    // DateTime.Parse reads the text with the current culture.
                    form.setSelectedDate(DateTime.Parse(previousDate));
                }

                // true crops the rectangle to the visible part of the cell.
                Rectangle rect = TagRevisionDataGridView.GetCellDisplayRectangle(e.ColumnIndex, e.RowIndex, true);
                Point pos = TagRevisionDataGridView.PointToScreen(new Point(rect.Left, rect.Top + rect.Height));

                form.Left = pos.X;
                form.Top = pos.Y;

                // Shown modally with the main form as owner; the cell changes only if a date was
                // picked.
                form.ShowDialog(Program.main);
                if (form.hasDateBeenSelected())
                {
                    cell.Value = form.getSelectedDate().ToString("MMM dd, yyyy");
                }
            }
            // Re-evaluates Validate after a delete or a date change.
            setStatusOfCheckButton();
        }

        private void TagRevisionDataGridView_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            // Removes the handler from any combo editor before deciding whether to add it, so
            // combo editors of other columns do not keep a project handler.
            if (e.Control is ComboBox)
            {
                ((ComboBox)e.Control).SelectedIndexChanged -= new EventHandler(ProjectColComboBox_SelectedIndexChanged);
            }
            // CurrentCell is the cell whose editor is being shown.
            if (TagRevisionDataGridView.Columns[TagRevisionDataGridView.CurrentCell.ColumnIndex].Name.Equals(TagRevisionReservationTableColumns.ProjectCol.ToString()))
            {
                if (e.Control is ComboBox)
                {
                    ComboBox comboBox = (ComboBox)e.Control;
                    // A handler is attached each time the editor is shown. The grid reuses its
                    // editing ComboBox, so the handler of an earlier edit is removed above first.
                    comboBox.SelectedIndexChanged += new EventHandler(ProjectColComboBox_SelectedIndexChanged);
                }
            }
        }

        private void comboBox_TextChanged(object sender, EventArgs e)
        {
            // Marks the current cell as changed so the grid treats the typed text as a pending
            // edit.
            TagRevisionDataGridView.NotifyCurrentCellDirty(true);
        }

        private void TagRevisionDataGridView_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
        }

        /// <summary>
        /// Gives the new row a number one higher than the current maximum. Numbers are never reused
        /// down, so deleting a row leaves a gap.
        /// </summary>
        private void TagRevisionDataGridView_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            // Example: with rows numbered 1, 2 and 3 and row 2 deleted, the next row gets 4.
            int maxNumber = 0;
            foreach (DataGridViewRow row in TagRevisionDataGridView.Rows)
            {
                int number = InformationUtility.GetCellInt(row, TagRevisionReservationTableColumns.Number);
                if (number > maxNumber)
                {
                    maxNumber = number;
                }
            }
            // Only the first row of a multi-row add is numbered by this call.
            TagRevisionDataGridView.Rows[e.RowIndex].Cells[TagRevisionReservationTableColumns.Number.ToString()].Value = maxNumber + 1;
        }

        private void TagsDataGridView_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            // Index 7 is TagTableColumns.TagID. Rows without an RCM tag get disabled Delete and
            // Details buttons.
            int tagID = (int)TagsDataGridView.Rows[e.RowIndex].Cells[7].Value;
            // Cells are looked up by column name here, so these names must stay equal to the
            // designer's column names, including the DeleteRevisionBUttons spelling.
            DataGridViewDisableButtonCell cell = (DataGridViewDisableButtonCell)TagsDataGridView.Rows[e.RowIndex].Cells["DetailButtons"];

            if (tagID > 0)
            {
                cell.Enabled = true;
            }
            else
            {
                cell.Enabled = false;
            }

            DataGridViewDisableButtonCell cell1 = (DataGridViewDisableButtonCell)TagsDataGridView.Rows[e.RowIndex].Cells["DeleteRevisionBUttons"];

            if (tagID > 0)
            {
                cell1.Enabled = true;
            }
            else
            {
                cell1.Enabled = false;
            }
            // Repaints so the disabled buttons show their new state.
            TagsDataGridView.Invalidate();
        }

        /// <summary>
        /// An empty handler stops the grid from showing its default data error dialog, for example
        /// when a Project value is not among the combo's items.
        /// </summary>
        private void TagRevisionDataGridView_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
        }

        private void TagRevisionDataGridView_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Header changes have negative indexes and are ignored.
            if (e.RowIndex >= 0 && e.ColumnIndex >= 0)
            {
                string changedColumn = TagRevisionDataGridView.Columns[e.ColumnIndex].Name;
                // These three columns are written by the code itself: SetDataGridImageFlag writes
                // imageFlag, RowsAdded writes Number, and GetTagRevision can write TagIDCol during
                // validation. Excluding them keeps validation from resetting its own flag.
                if (!changedColumn.Equals(TagRevisionReservationTableColumns.imageFlag.ToString())
                    && !changedColumn.Equals(TagRevisionReservationTableColumns.Number.ToString())
                    && !changedColumn.Equals(TagRevisionReservationTableColumns.TagIDCol.ToString()))
                {
                    // An edited row must be validated again before it can be submitted.
                    GUIUtility.SetDataGridImageFlag(TagRevisionDataGridView.Rows[e.RowIndex], GUIConstant.ValidationFlag.Default);
                    SubmitButton.Enabled = false;
                    // Repaints the row so the old icon disappears.
                    TagRevisionDataGridView.InvalidateRow(e.RowIndex);
                }
            }
            // Runs for every change, including the flag writes excluded above.
            setStatusOfCheckButton();
        }

        /// <summary>
        /// Validation is enabled only while at least one request row is not empty.
        /// </summary>
        private void setStatusOfCheckButton()
        {
            bool currentValue = false;
            foreach (DataGridViewRow row in TagRevisionDataGridView.Rows)
            {
                // Stops at the first non-empty row.
                if (currentValue)
                {
                    break;
                }
                if (!(RowIsEmpty(row)))
                {
                    currentValue = true;
                }
            }
            CheckTagRevisionsButton.Enabled = currentValue;
        }

        /// <summary>
        /// Draws the validation icon for the row's flag in the row header. The flag value indexes
        /// validationIcon, which has three entries. Rows with no flag or a Default flag get no
        /// icon.
        /// </summary>
        private void TagRevisionDataGridView_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
        {
            // Don't process empty cells.
            if (TagRevisionDataGridView.Rows[e.RowIndex].Cells[TagRevisionReservationTableColumns.imageFlag.ToString()].Value == null)
            {
                return;
            }

            Graphics g = e.Graphics;
            // Cast the same way SubmitButton_Click reads the flag.
            int imageToUse = (int)TagRevisionDataGridView.Rows[e.RowIndex].Cells[TagRevisionReservationTableColumns.imageFlag.ToString()].Value;

            // Don't draw the image...
            if (imageToUse == (int)GUIConstant.ValidationFlag.Default)
            {
                return;
            }

            // Icons are drawn at 14 by 14 pixels.
            int width = 14;
            int height = 14;

            // The icon's left edge sits at the middle of the row header.
            int x = e.RowBounds.X + (TagRevisionDataGridView.RowHeadersWidth / 2);
            // Centred vertically: with a 22-pixel row, the icon starts 4 pixels down.
            int y = e.RowBounds.Y + (TagRevisionDataGridView.Rows[e.RowIndex].Height - height) / 2;

            Rectangle iconRect = new Rectangle(x, y, width, height);
            // The flag value is the index into the three icons.
            g.DrawIcon(validationIcon[imageToUse], iconRect);
        }

        /// <summary>
        /// Changing this option reruns the current search only when results are already shown.
        /// </summary>
        private void checkShowLatest_CheckedChanged(object sender, EventArgs e)
        {
            // With no results shown, the new setting takes effect on the next search.
            if (TagsDataGridView.Rows.Count > 0)
            {
                // flag process started
                Program.isProcessRunning = true;
                // Reruns the search with the current tagSearch.
                DisplaySearchResult();
                // flag process complete
                Program.isProcessRunning = false;
            }
        }
    }
}
