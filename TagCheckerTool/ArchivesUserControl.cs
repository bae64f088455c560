using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Data.OracleClient;
using System.Data.Common;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using BeaconRCM;
using cls = ValteRen;
using DorlaRia = TagCheckerTool;

namespace TagCheckerTool
{
    /// <summary>
    /// Hosts the archive check screen on top of BaseUserControl and fills its parent's dock area.
    /// The connection can come from the constructor, from UpdateDatabaseConnection or from the
    /// panel's Enter handler, and whichever of these ran last decides which connection is used.
    /// </summary>
    public class ArchivesUserControl : BaseUserControl
    {
        #region " Enumerations "

        /// <summary>
        /// Member names equal the Name of the grid columns built in InitializeComponent. The code
        /// uses them only through ToString() as keys into entitiesDataGridView.Columns, so renaming
        /// a member or a column on its own breaks every visibility and cell lookup.
        /// </summary>
        private enum EntityDataGridViewColumns
        {
            /// <summary>
            /// The numbers start at 1 while the grid's column indexes start at 0, so a member's
            /// value is not its column Index. The code reads Index from the column it finds by
            /// name.
            /// </summary>
            LoopIdCol = 1,
            LoopCol,
            TagIDCol,
            TagNameCol,
            PanelIdCol,
            PanelNameCol,
            StripIDCol,
            StripNameCol,
            RevNoCol,
            ProjectCol,
            ArchiveLinkCol
        }

        #endregion

        #region " Members "

        /// <summary>
        /// InitializeComponent never assigns this designer container, so it stays null and Dispose
        /// skips it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// This fill-docked panel parents every other control. Its Enter and Leave events drive
        /// connecting, loading units and the closing status message.
        /// </summary>
        private System.Windows.Forms.Panel ConfigurationAuditMessagesPanel;
        /// <summary>
        /// An empty bordered label sized to frame the option area. It has no text and no handlers.
        /// </summary>
        private System.Windows.Forms.Label shpSourceRectangle;
        /// <summary>
        /// Starts disabled as a DropDownList. RetrieveUnitNames enables it after the unit query,
        /// and its entries line up one-for-one with strUnits.
        /// </summary>
        private System.Windows.Forms.ComboBox cboUnit;
        private System.Windows.Forms.Label E;
        /// <summary>
        /// The Get methods upper-case this text in place and put it in a LIKE condition on the
        /// entity name. Empty text adds no condition.
        /// </summary>
        private System.Windows.Forms.TextBox txtFilter;
        private System.Windows.Forms.Label Label1;
        /// <summary>
        /// Holds the three option buttons, which makes them one mutually exclusive group.
        /// cmdReport_Click disables the whole box during a run.
        /// </summary>
        private System.Windows.Forms.GroupBox fraEntity;
        /// <summary>
        /// Checking any of these buttons runs its CheckedChanged handler, which sets the grid
        /// columns and closes the recordset. None of them starts checked in InitializeComponent.
        /// </summary>
        private System.Windows.Forms.RadioButton optLoops;
        private System.Windows.Forms.RadioButton optStrips;
        private System.Windows.Forms.RadioButton optTags;
        /// <summary>
        /// Checked by default and enabled only while Tags is chosen. It lets PrintTagQueryResults
        /// write rows whose message matches "Un-linked*".
        /// </summary>
        private System.Windows.Forms.CheckBox chkReportFilesWithoutLinks;
        /// <summary>
        /// Unchecked by default. When it is checked, rows whose message matches "Good*" are
        /// written.
        /// </summary>
        private System.Windows.Forms.CheckBox chkReportGoodLinks;
        /// <summary>
        /// Checked by default. When it is checked, rows whose message matches "Broken*" are
        /// written.
        /// </summary>
        private System.Windows.Forms.CheckBox chkReportMissingFiles;
        /// <summary>
        /// Hidden until an entity option is checked, then relabelled "Get Tags", "Get Strips" or
        /// "Get Loops". This one button serves all three Get methods.
        /// </summary>
        private System.Windows.Forms.Button cmdGetEntities;
        /// <summary>
        /// The "Analyze" button starts disabled. The Get methods enable it after a successful
        /// query, and a unit change disables it again.
        /// </summary>
        private System.Windows.Forms.Button cmdReport;
        /// <summary>
        /// Enabled by the Check methods once they have rows. Its click only sets bolStopTheReport,
        /// which the running check reads after each record.
        /// </summary>
        private System.Windows.Forms.Button cmdStop;
        private System.Windows.Forms.Label Label3;
        /// <summary>
        /// Shows the "Records first to last of total shown." window. The Get methods set it after
        /// filling the grid, and the Check methods move it once they pass the rows the grid holds.
        /// </summary>
        private System.Windows.Forms.Label lblRecords;
        /// <summary>
        /// The Get methods switch this label and the next one: GetTags shows this one, GetStrips
        /// shows the next one, and GetLoops hides both.
        /// </summary>
        private System.Windows.Forms.Label lbl18;
        private System.Windows.Forms.Label lbl12;
        /// <summary>
        /// Progress text such as "18% of 200 revisions.", rewritten after every record by the Check
        /// methods.
        /// </summary>
        private System.Windows.Forms.Label lblProgress;
        private System.Windows.Forms.Label label2;
        /// <summary>
        /// Read-only, with no user add or delete. The Get methods add at most 30000 rows, and the
        /// Check methods compare their record count with its Rows.Count.
        /// </summary>
        private System.Windows.Forms.DataGridView entitiesDataGridView;
        /// <summary>
        /// Lets the user choose and save the output folder; see archiveOutputPathbutton_Click.
        /// </summary>
        private System.Windows.Forms.Button archiveOutputPathbutton;
        /// <summary>
        /// Keeps the default range of 0 to 100, which the whole-number percentage from the Check
        /// methods fits.
        /// </summary>
        private System.Windows.Forms.ProgressBar progressBar;
        /// <summary>
        /// Each column's Name string equals an EntityDataGridViewColumns member name. The ID and
        /// name columns start hidden and the option handlers show the ones for the chosen entity,
        /// while the rev, project and link columns stay visible.
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn LoopIdCol;
        private System.Windows.Forms.DataGridViewTextBoxColumn LoopCol;
        private System.Windows.Forms.DataGridViewTextBoxColumn TagIDCol;
        private System.Windows.Forms.DataGridViewTextBoxColumn TagNameCol;
        private System.Windows.Forms.DataGridViewTextBoxColumn PanelIdCol;
        private System.Windows.Forms.DataGridViewTextBoxColumn PanelNameCol;
        private System.Windows.Forms.DataGridViewTextBoxColumn StripIDCol;
        private System.Windows.Forms.DataGridViewTextBoxColumn StripNameCol;
        private System.Windows.Forms.DataGridViewTextBoxColumn RevNoCol;
        private System.Windows.Forms.DataGridViewTextBoxColumn ProjectCol;
        private System.Windows.Forms.DataGridViewTextBoxColumn ArchiveLinkCol;
        private System.Windows.Forms.Button resultsFolderButton;

        /// <summary>
        /// Null after the parameterless constructor. The Enter handler replaces it with the shared
        /// connection from ConnectUserControl. RetrieveUnitNames needs it to be an
        /// OracleConnection, while the Get methods pass it to recordset.Open as a DbConnection.
        /// </summary>
        private DbConnection dbConnection;
        /// <summary>
        /// Holds SQL text, not a connection string. Each Get method and RetrieveUnitNames builds
        /// its query here and passes it to recordset.Open.
        /// </summary>
        private string strConnString;
        /// <summary>
        /// Project of the row being processed, taken from engineer_name or asBuiltProjectName.
        /// After a group ends it still holds the last row's value, which
        /// CheckForUnlinkedTagArchives uses for its folder lookup.
        /// </summary>
        public string strProjectName;
        private string strProjectID;
        public string strFileName;
        /// <summary>
        /// The four previous-name fields are group-break keys. A check compares the next record's
        /// name with them and closes the group when it differs.
        /// </summary>
        private string strPreviousTagName;
        private string strPreviousLoopName;
        private string strPreviousPanelName;
        private string strPreviousStripName;
        /// <summary>
        /// After a row is checked, this holds the found file name, or several names joined with "
        /// and ". It holds "MISSING" when a link exists but no file does, and "" when there is no
        /// link.
        /// </summary>
        private string strMatchedFile;
        public string strTagName;
        private string strLoopName;
        private string strPanelName;
        private string strStripName;
        public string strTagID;
        private string strPanelID;
        private string strStripID;
        private string strLoopID;
        /// <summary>
        /// rev_no of the current row, or "" when the field is null. It also feeds the archive
        /// folder lookups for the tag being checked.
        /// </summary>
        private string strRevNo;
        private string strRevID;
        private string strRevDesc;
        /// <summary>
        /// Link text from spec_file_main for tags, or from path_file_name for strips and loops; ""
        /// when the field is null.
        /// </summary>
        private string strArchiveLink;
        /// <summary>
        /// "ZIP", "PSR" or "???", chosen from the spec_file_multi prefix. It decides which file
        /// pattern CheckTags searches for.
        /// </summary>
        private string strExtension;
        /// <summary>
        /// The first message for a row, one of three fixed strings that the later checks and the
        /// print filters compare against.
        /// </summary>
        private string strMessage;
        /// <summary>
        /// Padded text that the Check methods assemble from the next row, only when the run has
        /// gone past the rows held in the grid.
        /// </summary>
        private string strListItem;
        /// <summary>
        /// Scratch value for Dir results during page searches, and for the revision part of a link
        /// in CheckForTagArchivesOnWrongRevs.
        /// </summary>
        public string strTemp;
        private string strRevDate;
        private string strRevCreateBy;
        private string strArchiveDateTime;
        private string strArchiveUserName;
        /// <summary>
        /// udf_c22 for tags and rev_udf_c01 for strips and loops, copied to the job column.
        /// </summary>
        private string strJobNumber;
        private string strUserName;
        /// <summary>
        /// CheckForUnlinkedTagArchives cuts these five parts from the tag name and uses them only
        /// to build its file search patterns.
        /// </summary>
        private string strPlant;
        private string strTrain;
        private string strInstType;
        private string strLoopNumber;
        private string strSuffix;
        /// <summary>
        /// Number of entries filled in strFilesFound by the latest CheckForUnlinkedTagArchives
        /// call; it restarts at 0 on each call.
        /// </summary>
        private int lngNumberOfFilesFound;
        /// <summary>
        /// Number of entries filled in strFilesMatched for the current tag group. CheckTags resets
        /// it at the start and after each group is closed.
        /// </summary>
        private int lngNumberOfFilesMatched;
        /// <summary>
        /// Index of the QueryResults row being written in the current group.
        /// CheckForUnlinkedTagArchives moves it forward for the rows it adds, and the Print methods
        /// reuse it as their loop index, so it must be reset to 0 after printing.
        /// </summary>
        private int lngRowPointer;
        /// <summary>
        /// Count of rows in the current group, rows 0 to lngNumberOfRows - 1, which the
        /// cross-checks and the Print methods scan. It is set just before they run.
        /// </summary>
        private int lngNumberOfRows;
        /// <summary>
        /// Run time split into whole minutes and seconds for the status line.
        /// </summary>
        private int lngMinutes;
        private int lngSeconds;
        /// <summary>
        /// Shared loop index used by the Get methods, the cross-checks and
        /// CheckForUnlinkedTagArchives. None of these may be called from inside another method's
        /// loop over it, or that loop would lose its position.
        /// </summary>
        private int lngLoopCounter1;
        private int lngLoopCounter2;
        /// <summary>
        /// Total records in the recordset when a check starts; it is the divisor for the progress
        /// percentage.
        /// </summary>
        private int lngNumberOfRecords;
        private int lngRecordsProcessed;
        /// <summary>
        /// Running number written at the start of each CSV line, separator lines included. Each
        /// check resets it to 0, so the numbering restarts in every file.
        /// </summary>
        private int lngSortNumber;
        /// <summary>
        /// Together with the next field, the first and last positions shown in lblRecords. The Get
        /// methods set them to 1 and the shown count, and the Check methods move both by one once
        /// they pass the grid's rows.
        /// </summary>
        private int lngFirstRowDisplayed;
        private int lngLastRowDisplayed;
        /// <summary>
        /// Number of records the check has moved past. It is compared with the grid's row count to
        /// tell when the check has gone beyond the rows shown.
        /// </summary>
        private int lngHighlightRow;
        /// <summary>
        /// Start and end of a check, used only for the elapsed time in the status line.
        /// </summary>
        private DateTime dateStartTime;
        private DateTime dateEndTime;
        private string[] strProjects;
        /// <summary>
        /// Set by the Stop button and cleared by cmdReport_Click before each run. The check reads
        /// it after each record's DoEvents call.
        /// </summary>
        private bool bolStopTheReport;
        /// <summary>
        /// A Print method sets this when at least one row of the group passed the filters, so that
        /// the separator line follows printed rows only.
        /// </summary>
        private bool bolPrintedSomeResults;

        /// <summary>
        /// Static, so every instance of this control shares one recordset. It holds the last Get
        /// query's rows and the Check methods read it from its first row; RetrieveUnitNames and the
        /// option handlers close it.
        /// </summary>
        public static clsRecordset recordset = new clsRecordset();

        private bool loading = true;
        /// <summary>
        /// Read again from configuration at every Analyze. Path.Combine joins it with the report
        /// file name.
        /// </summary>
        private string archiveOutputFilePath = "";

        /// <summary>
        /// True while Analyze runs; callers outside read it through getIsProcessRunning.
        /// </summary>
        private bool isProcessRunning = false;

        /// <summary>
        /// Project label given to rows whose engineer_name is null; getProjectName sets it.
        /// </summary>
        private string asBuiltProjectName = string.Empty;

        /// <summary>
        /// The empty combo entry sets these to "" and "-1". The Get methods test only strUnitName,
        /// so the ID goes into SQL only when a unit name is set.
        /// </summary>
        private string strUnitName = "";
        private string strUnitID = "";
        /// <summary>
        /// Parallel to cboUnit.Items, so the combo's SelectedIndex can index it. Index 0 holds an
        /// empty clsUnit for the empty entry.
        /// </summary>
        private System.Collections.ArrayList strUnits = new System.Collections.ArrayList();
        /// <summary>
        /// 101 slots for the files found by one tag's wildcard searches. A found name that equals a
        /// linked file is overwritten with "MATCHED" so it is not reported.
        /// </summary>
        private string[] strFilesFound = new string[101];
        /// <summary>
        /// 101 slots for the files that the current tag group's links found; they are compared
        /// against strFilesFound.
        /// </summary>
        private string[] strFilesMatched = new string[101];
        /// <summary>
        /// Every check reallocates this array before use, so a run never works with this first
        /// size. Column 0 stays unused; tags and loops use columns 1 to 18 and strips use 1 to 20.
        /// </summary>
        private string[,] QueryResults = new string[51, 26];

        #endregion

        #region " Constructors "

        /// <summary>
        /// Used without a connection. dbConnection stays null until UpdateDatabaseConnection or the
        /// Enter handler sets it, so asBuiltProjectName starts as "AsBuilt".
        /// </summary>
        public ArchivesUserControl()
        {
            this.InitializeComponent();
            this.dbConnection = null;
            this.Dock = DockStyle.Fill;
            // Populate runs after InitializeComponent because it selects optTags, which exists
            // only once the designer code has run.
            Populate();
            this.asBuiltProjectName = this.getProjectName();
            this.addSettingsControl("entitiesDataGridView", this.entitiesDataGridView);
        }

        /// <summary>
        /// Same steps as the parameterless constructor, except that the connection is stored before
        /// getProjectName runs, so an OracleConnection yields the database's project name.
        /// </summary>
        public ArchivesUserControl(DbConnection connection)
        {
            this.InitializeComponent();
            this.dbConnection = connection;
            this.Dock = DockStyle.Fill;
            Populate();
            this.asBuiltProjectName = this.getProjectName();
            this.addSettingsControl("entitiesDataGridView", this.entitiesDataGridView);
        }

        #endregion

        #region " Designer "

        /// <summary>
        /// Standard designer dispose. The container is disposed only on an explicit dispose, and
        /// the base class disposes the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-built layout on a 632 by 483 base size. It wires every event handler of this
        /// control, starts Analyze, Stop and the unit combo disabled, hides the Get button and
        /// leaves all three entity options unchecked.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ArchivesUserControl));
            this.ConfigurationAuditMessagesPanel = new System.Windows.Forms.Panel();
            this.resultsFolderButton = new System.Windows.Forms.Button();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.archiveOutputPathbutton = new System.Windows.Forms.Button();
            this.entitiesDataGridView = new System.Windows.Forms.DataGridView();
            this.LoopIdCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.LoopCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.TagIDCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.TagNameCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PanelIdCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PanelNameCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.StripIDCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.StripNameCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.RevNoCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ProjectCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ArchiveLinkCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.label2 = new System.Windows.Forms.Label();
            this.lblProgress = new System.Windows.Forms.Label();
            this.lbl18 = new System.Windows.Forms.Label();
            this.lbl12 = new System.Windows.Forms.Label();
            this.lblRecords = new System.Windows.Forms.Label();
            this.Label3 = new System.Windows.Forms.Label();
            this.cmdGetEntities = new System.Windows.Forms.Button();
            this.cmdReport = new System.Windows.Forms.Button();
            this.cmdStop = new System.Windows.Forms.Button();
            this.chkReportFilesWithoutLinks = new System.Windows.Forms.CheckBox();
            this.chkReportGoodLinks = new System.Windows.Forms.CheckBox();
            this.chkReportMissingFiles = new System.Windows.Forms.CheckBox();
            this.fraEntity = new System.Windows.Forms.GroupBox();
            this.optLoops = new System.Windows.Forms.RadioButton();
            this.optStrips = new System.Windows.Forms.RadioButton();
            this.optTags = new System.Windows.Forms.RadioButton();
            this.txtFilter = new System.Windows.Forms.TextBox();
            this.Label1 = new System.Windows.Forms.Label();
            this.cboUnit = new System.Windows.Forms.ComboBox();
            this.E = new System.Windows.Forms.Label();
            this.shpSourceRectangle = new System.Windows.Forms.Label();
            this.ConfigurationAuditMessagesPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.entitiesDataGridView)).BeginInit();
            this.fraEntity.SuspendLayout();
            this.SuspendLayout();
            // 
            // ConfigurationAuditMessagesPanel
            // 
            this.ConfigurationAuditMessagesPanel.Controls.Add(this.resultsFolderButton);
            this.ConfigurationAuditMessagesPanel.Controls.Add(this.progressBar);
            this.ConfigurationAuditMessagesPanel.Controls.Add(this.archiveOutputPathbutton);
            this.ConfigurationAuditMessagesPanel.Controls.Add(this.entitiesDataGridView);
            this.ConfigurationAuditMessagesPanel.Controls.Add(this.label2);
            this.ConfigurationAuditMessagesPanel.Controls.Add(this.lblProgress);
            this.ConfigurationAuditMessagesPanel.Controls.Add(this.lbl18);
            this.ConfigurationAuditMessagesPanel.Controls.Add(this.lbl12);
            this.ConfigurationAuditMessagesPanel.Controls.Add(this.lblRecords);
            this.ConfigurationAuditMessagesPanel.Controls.Add(this.Label3);
            this.ConfigurationAuditMessagesPanel.Controls.Add(this.cmdGetEntities);
            this.ConfigurationAuditMessagesPanel.Controls.Add(this.cmdReport);
            this.ConfigurationAuditMessagesPanel.Controls.Add(this.cmdStop);
            this.ConfigurationAuditMessagesPanel.Controls.Add(this.chkReportFilesWithoutLinks);
            this.ConfigurationAuditMessagesPanel.Controls.Add(this.chkReportGoodLinks);
            this.ConfigurationAuditMessagesPanel.Controls.Add(this.chkReportMissingFiles);
            this.ConfigurationAuditMessagesPanel.Controls.Add(this.fraEntity);
            this.ConfigurationAuditMessagesPanel.Controls.Add(this.txtFilter);
            this.ConfigurationAuditMessagesPanel.Controls.Add(this.Label1);
            this.ConfigurationAuditMessagesPanel.Controls.Add(this.cboUnit);
            this.ConfigurationAuditMessagesPanel.Controls.Add(this.E);
            this.ConfigurationAuditMessagesPanel.Controls.Add(this.shpSourceRectangle);
            this.ConfigurationAuditMessagesPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ConfigurationAuditMessagesPanel.Location = new System.Drawing.Point(0, 0);
            this.ConfigurationAuditMessagesPanel.Name = "ConfigurationAuditMessagesPanel";
            this.ConfigurationAuditMessagesPanel.Size = new System.Drawing.Size(632, 483);
            this.ConfigurationAuditMessagesPanel.TabIndex = 0;
            this.ConfigurationAuditMessagesPanel.Leave += new System.EventHandler(this.ConfigurationAuditMessagesPanel_Leave);
            this.ConfigurationAuditMessagesPanel.Enter += new System.EventHandler(this.ConfigurationAuditMessagesPanel_Enter);
            // 
            // resultsFolderButton
            // 
            this.resultsFolderButton.Location = new System.Drawing.Point(477, 108);
            this.resultsFolderButton.Name = "resultsFolderButton";
            this.resultsFolderButton.Size = new System.Drawing.Size(113, 25);
            this.resultsFolderButton.TabIndex = 80;
            this.resultsFolderButton.Text = "Open Results Folder";
            this.resultsFolderButton.UseVisualStyleBackColor = true;
            this.resultsFolderButton.Click += new System.EventHandler(this.resultsFolderButton_Click);
            // 
            // progressBar
            // 
            this.progressBar.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.progressBar.Location = new System.Drawing.Point(72, 155);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(554, 23);
            this.progressBar.TabIndex = 79;
            // 
            // archiveOutputPathbutton
            // 
            this.archiveOutputPathbutton.BackColor = System.Drawing.SystemColors.Control;
            this.archiveOutputPathbutton.ForeColor = System.Drawing.SystemColors.ControlText;
            this.archiveOutputPathbutton.Location = new System.Drawing.Point(373, 108);
            this.archiveOutputPathbutton.Name = "archiveOutputPathbutton";
            this.archiveOutputPathbutton.Size = new System.Drawing.Size(98, 25);
            this.archiveOutputPathbutton.TabIndex = 78;
            this.archiveOutputPathbutton.Text = "Output Path";
            this.archiveOutputPathbutton.UseVisualStyleBackColor = false;
            this.archiveOutputPathbutton.Click += new System.EventHandler(this.archiveOutputPathbutton_Click);
            // 
            // entitiesDataGridView
            // 
            this.entitiesDataGridView.AllowUserToAddRows = false;
            this.entitiesDataGridView.AllowUserToDeleteRows = false;
            this.entitiesDataGridView.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.entitiesDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.entitiesDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
                this.LoopIdCol,
                this.LoopCol,
                this.TagIDCol,
                this.TagNameCol,
                this.PanelIdCol,
                this.PanelNameCol,
                this.StripIDCol,
                this.StripNameCol,
                this.RevNoCol,
                this.ProjectCol,
                this.ArchiveLinkCol});
            this.entitiesDataGridView.Location = new System.Drawing.Point(3, 201);
            this.entitiesDataGridView.Name = "entitiesDataGridView";
            this.entitiesDataGridView.ReadOnly = true;
            this.entitiesDataGridView.Size = new System.Drawing.Size(625, 235);
            this.entitiesDataGridView.TabIndex = 77;
            // 
            // LoopIdCol
            // 
            this.LoopIdCol.HeaderText = "Loop ID";
            this.LoopIdCol.Name = "LoopIdCol";
            this.LoopIdCol.ReadOnly = true;
            this.LoopIdCol.Visible = false;
            // 
            // LoopCol
            // 
            this.LoopCol.HeaderText = "Loop";
            this.LoopCol.Name = "LoopCol";
            this.LoopCol.ReadOnly = true;
            this.LoopCol.Visible = false;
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
            this.TagNameCol.HeaderText = "Tag Name";
            this.TagNameCol.Name = "TagNameCol";
            this.TagNameCol.ReadOnly = true;
            this.TagNameCol.Visible = false;
            // 
            // PanelIdCol
            // 
            this.PanelIdCol.HeaderText = "Panel ID";
            this.PanelIdCol.Name = "PanelIdCol";
            this.PanelIdCol.ReadOnly = true;
            this.PanelIdCol.Visible = false;
            // 
            // PanelNameCol
            // 
            this.PanelNameCol.HeaderText = "Panel Name";
            this.PanelNameCol.Name = "PanelNameCol";
            this.PanelNameCol.ReadOnly = true;
            this.PanelNameCol.Visible = false;
            // 
            // StripIDCol
            // 
            this.StripIDCol.HeaderText = "Strip ID";
            this.StripIDCol.Name = "StripIDCol";
            this.StripIDCol.ReadOnly = true;
            this.StripIDCol.Visible = false;
            // 
            // StripNameCol
            // 
            this.StripNameCol.HeaderText = "Strip Name";
            this.StripNameCol.Name = "StripNameCol";
            this.StripNameCol.ReadOnly = true;
            this.StripNameCol.Visible = false;
            // 
            // RevNoCol
            // 
            this.RevNoCol.HeaderText = "Rev No";
            this.RevNoCol.Name = "RevNoCol";
            this.RevNoCol.ReadOnly = true;
            // 
            // ProjectCol
            // 
            this.ProjectCol.HeaderText = "Project";
            this.ProjectCol.Name = "ProjectCol";
            this.ProjectCol.ReadOnly = true;
            // 
            // ArchiveLinkCol
            // 
            this.ArchiveLinkCol.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.ArchiveLinkCol.HeaderText = "Archive Link";
            this.ArchiveLinkCol.Name = "ArchiveLinkCol";
            this.ArchiveLinkCol.ReadOnly = true;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(22, 54);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(29, 13);
            this.label2.TabIndex = 76;
            this.label2.Text = "Unit:";
            this.label2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblProgress
            // 
            this.lblProgress.BackColor = System.Drawing.SystemColors.Control;
            this.lblProgress.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblProgress.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblProgress.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblProgress.Location = new System.Drawing.Point(234, 181);
            this.lblProgress.Name = "lblProgress";
            this.lblProgress.Size = new System.Drawing.Size(162, 17);
            this.lblProgress.TabIndex = 73;
            this.lblProgress.Text = "XXX of XXX";
            this.lblProgress.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblProgress.Click += new System.EventHandler(this.lblProgress_Click);
            // 
            // lbl18
            // 
            this.lbl18.BackColor = System.Drawing.SystemColors.Control;
            this.lbl18.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lbl18.ForeColor = System.Drawing.Color.FromArgb(0, 0, 255);
            this.lbl18.Location = new System.Drawing.Point(835, 223);
            this.lbl18.Name = "lbl18";
            this.lbl18.Size = new System.Drawing.Size(58, 17);
            this.lbl18.TabIndex = 72;
            this.lbl18.Text = "Format";
            this.lbl18.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lbl12
            // 
            this.lbl12.BackColor = System.Drawing.SystemColors.Control;
            this.lbl12.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lbl12.ForeColor = System.Drawing.Color.FromArgb(0, 0, 255);
            this.lbl12.Location = new System.Drawing.Point(794, 223);
            this.lbl12.Name = "lbl12";
            this.lbl12.Size = new System.Drawing.Size(90, 17);
            this.lbl12.TabIndex = 63;
            this.lbl12.Text = "Archive Link";
            this.lbl12.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblRecords
            // 
            this.lblRecords.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.lblRecords.BackColor = System.Drawing.SystemColors.Control;
            this.lblRecords.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblRecords.Location = new System.Drawing.Point(2, 463);
            this.lblRecords.Name = "lblRecords";
            this.lblRecords.Size = new System.Drawing.Size(626, 17);
            this.lblRecords.TabIndex = 54;
            this.lblRecords.Text = "Records xxxx to xxxx of xxxx displayed.";
            // 
            // Label3
            // 
            this.Label3.BackColor = System.Drawing.SystemColors.Control;
            this.Label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Label3.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Label3.Location = new System.Drawing.Point(2, 155);
            this.Label3.Name = "Label3";
            this.Label3.Size = new System.Drawing.Size(67, 17);
            this.Label3.TabIndex = 51;
            this.Label3.Text = "Progress:";
            this.Label3.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // cmdGetEntities
            // 
            this.cmdGetEntities.BackColor = System.Drawing.SystemColors.Control;
            this.cmdGetEntities.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmdGetEntities.Location = new System.Drawing.Point(58, 107);
            this.cmdGetEntities.Name = "cmdGetEntities";
            this.cmdGetEntities.Size = new System.Drawing.Size(98, 25);
            this.cmdGetEntities.TabIndex = 50;
            this.cmdGetEntities.Text = "Get Entities";
            this.cmdGetEntities.UseVisualStyleBackColor = false;
            this.cmdGetEntities.Visible = false;
            this.cmdGetEntities.Click += new System.EventHandler(this.cmdGetEntities_Click);
            // 
            // cmdReport
            // 
            this.cmdReport.BackColor = System.Drawing.SystemColors.Control;
            this.cmdReport.Enabled = false;
            this.cmdReport.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmdReport.Location = new System.Drawing.Point(162, 108);
            this.cmdReport.Name = "cmdReport";
            this.cmdReport.Size = new System.Drawing.Size(98, 25);
            this.cmdReport.TabIndex = 49;
            this.cmdReport.Text = "Analyze";
            this.cmdReport.UseVisualStyleBackColor = false;
            this.cmdReport.Click += new System.EventHandler(this.cmdReport_Click);
            // 
            // cmdStop
            // 
            this.cmdStop.BackColor = System.Drawing.SystemColors.Control;
            this.cmdStop.Enabled = false;
            this.cmdStop.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmdStop.Image = ((System.Drawing.Image)(resources.GetObject("cmdStop.Image")));
            this.cmdStop.Location = new System.Drawing.Point(269, 108);
            this.cmdStop.Name = "cmdStop";
            this.cmdStop.Size = new System.Drawing.Size(98, 25);
            this.cmdStop.TabIndex = 48;
            this.cmdStop.UseVisualStyleBackColor = false;
            this.cmdStop.Click += new System.EventHandler(this.cmdStop_Click);
            // 
            // chkReportFilesWithoutLinks
            // 
            this.chkReportFilesWithoutLinks.BackColor = System.Drawing.SystemColors.Control;
            this.chkReportFilesWithoutLinks.Checked = true;
            this.chkReportFilesWithoutLinks.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkReportFilesWithoutLinks.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chkReportFilesWithoutLinks.Location = new System.Drawing.Point(373, 53);
            this.chkReportFilesWithoutLinks.Name = "chkReportFilesWithoutLinks";
            this.chkReportFilesWithoutLinks.Size = new System.Drawing.Size(211, 17);
            this.chkReportFilesWithoutLinks.TabIndex = 47;
            this.chkReportFilesWithoutLinks.Text = "Report archive files with missing links";
            this.chkReportFilesWithoutLinks.UseVisualStyleBackColor = false;
            // 
            // chkReportGoodLinks
            // 
            this.chkReportGoodLinks.BackColor = System.Drawing.SystemColors.Control;
            this.chkReportGoodLinks.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chkReportGoodLinks.Location = new System.Drawing.Point(373, 78);
            this.chkReportGoodLinks.Name = "chkReportGoodLinks";
            this.chkReportGoodLinks.Size = new System.Drawing.Size(211, 17);
            this.chkReportGoodLinks.TabIndex = 46;
            this.chkReportGoodLinks.Text = "Report good links";
            this.chkReportGoodLinks.UseVisualStyleBackColor = false;
            // 
            // chkReportMissingFiles
            // 
            this.chkReportMissingFiles.BackColor = System.Drawing.SystemColors.Control;
            this.chkReportMissingFiles.Checked = true;
            this.chkReportMissingFiles.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkReportMissingFiles.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chkReportMissingFiles.Location = new System.Drawing.Point(373, 29);
            this.chkReportMissingFiles.Name = "chkReportMissingFiles";
            this.chkReportMissingFiles.Size = new System.Drawing.Size(211, 17);
            this.chkReportMissingFiles.TabIndex = 45;
            this.chkReportMissingFiles.Text = "Report archive links with missing files";
            this.chkReportMissingFiles.UseVisualStyleBackColor = false;
            // 
            // fraEntity
            // 
            this.fraEntity.BackColor = System.Drawing.SystemColors.Control;
            this.fraEntity.Controls.Add(this.optLoops);
            this.fraEntity.Controls.Add(this.optStrips);
            this.fraEntity.Controls.Add(this.optTags);
            this.fraEntity.ForeColor = System.Drawing.SystemColors.ControlText;
            this.fraEntity.Location = new System.Drawing.Point(220, 20);
            this.fraEntity.Name = "fraEntity";
            this.fraEntity.Size = new System.Drawing.Size(147, 82);
            this.fraEntity.TabIndex = 44;
            this.fraEntity.TabStop = false;
            this.fraEntity.Text = "Entity";
            // 
            // optLoops
            // 
            this.optLoops.BackColor = System.Drawing.SystemColors.Control;
            this.optLoops.ForeColor = System.Drawing.SystemColors.ControlText;
            this.optLoops.Location = new System.Drawing.Point(32, 57);
            this.optLoops.Name = "optLoops";
            this.optLoops.Size = new System.Drawing.Size(58, 17);
            this.optLoops.TabIndex = 5;
            this.optLoops.Text = "Loops";
            this.optLoops.UseVisualStyleBackColor = false;
            this.optLoops.CheckedChanged += new System.EventHandler(this.optLoops_CheckedChanged);
            // 
            // optStrips
            // 
            this.optStrips.BackColor = System.Drawing.SystemColors.Control;
            this.optStrips.ForeColor = System.Drawing.SystemColors.ControlText;
            this.optStrips.Location = new System.Drawing.Point(32, 36);
            this.optStrips.Name = "optStrips";
            this.optStrips.Size = new System.Drawing.Size(58, 17);
            this.optStrips.TabIndex = 4;
            this.optStrips.Text = "Strips";
            this.optStrips.UseVisualStyleBackColor = false;
            this.optStrips.CheckedChanged += new System.EventHandler(this.optStrips_CheckedChanged);
            // 
            // optTags
            // 
            this.optTags.BackColor = System.Drawing.SystemColors.Control;
            this.optTags.ForeColor = System.Drawing.SystemColors.ControlText;
            this.optTags.Location = new System.Drawing.Point(32, 16);
            this.optTags.Name = "optTags";
            this.optTags.Size = new System.Drawing.Size(58, 17);
            this.optTags.TabIndex = 3;
            this.optTags.Text = "Tags";
            this.optTags.UseVisualStyleBackColor = false;
            this.optTags.CheckedChanged += new System.EventHandler(this.optTags_CheckedChanged);
            // 
            // txtFilter
            // 
            this.txtFilter.BackColor = System.Drawing.SystemColors.Window;
            this.txtFilter.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtFilter.Location = new System.Drawing.Point(58, 81);
            this.txtFilter.Name = "txtFilter";
            this.txtFilter.Size = new System.Drawing.Size(147, 20);
            this.txtFilter.TabIndex = 43;
            // 
            // Label1
            // 
            this.Label1.BackColor = System.Drawing.SystemColors.Control;
            this.Label1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Label1.Location = new System.Drawing.Point(10, 84);
            this.Label1.Name = "Label1";
            this.Label1.Size = new System.Drawing.Size(41, 17);
            this.Label1.TabIndex = 42;
            this.Label1.Text = "Filter:";
            this.Label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // cboUnit
            // 
            this.cboUnit.BackColor = System.Drawing.SystemColors.Window;
            this.cboUnit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboUnit.Enabled = false;
            this.cboUnit.ForeColor = System.Drawing.SystemColors.WindowText;
            this.cboUnit.Location = new System.Drawing.Point(58, 51);
            this.cboUnit.Name = "cboUnit";
            this.cboUnit.Size = new System.Drawing.Size(147, 21);
            this.cboUnit.TabIndex = 40;
            this.cboUnit.SelectedIndexChanged += new System.EventHandler(this.cboUnit_SelectedIndexChanged);
            // 
            // E
            // 
            this.E.BackColor = System.Drawing.SystemColors.Control;
            this.E.ForeColor = System.Drawing.SystemColors.ControlText;
            this.E.Location = new System.Drawing.Point(10, 20);
            this.E.Name = "E";
            this.E.Size = new System.Drawing.Size(195, 43);
            this.E.TabIndex = 41;
            this.E.Text = "Enter a UNIT number, a FILTER setting, or both.";
            // 
            // shpSourceRectangle
            // 
            this.shpSourceRectangle.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.shpSourceRectangle.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.shpSourceRectangle.Location = new System.Drawing.Point(3, 9);
            this.shpSourceRectangle.Name = "shpSourceRectangle";
            this.shpSourceRectangle.Size = new System.Drawing.Size(626, 136);
            this.shpSourceRectangle.TabIndex = 39;
            // 
            // ArchivesUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ConfigurationAuditMessagesPanel);
            this.Name = "ArchivesUserControl";
            this.Size = new System.Drawing.Size(632, 483);
            this.ConfigurationAuditMessagesPanel.ResumeLayout(false);
            this.ConfigurationAuditMessagesPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.entitiesDataGridView)).EndInit();
            this.fraEntity.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        #region " Methods "

        /// <summary>
        /// Called from both constructors and from UpdateDatabaseConnection. The Enter handler
        /// assigns dbConnection directly and leaves this value as it was.
        /// </summary>
        private string getProjectName()
        {
            string projectName = string.Empty;
            // With no Oracle connection, rows with a null engineer_name are labelled "AsBuilt".
            if (this.dbConnection != null && this.dbConnection is OracleConnection)
            { projectName = MELRADEXDatabaseInterface.GetProjectName(0, (OracleConnection)this.dbConnection); }
            else
            { projectName = "AsBuilt"; }
            return projectName;
        }

        /// <summary>
        /// True from the start of cmdReport_Click until it returns; the Stop button also sets it to
        /// false at once.
        /// </summary>
        public bool getIsProcessRunning()
        {
            return this.isProcessRunning;
        }

        /// <summary>
        /// This method allows this user control to get this database connection from the main form
        /// when this database connection changes as well as initially when screen is first created, but before 
        /// this user control is created.
        /// </summary>
        /// <param name="connection"></param>
        /// <remarks></remarks>
        public void UpdateDatabaseConnection(DbConnection connection)
        {
            this.dbConnection = connection;
            // Recomputed here so that the label for rows without a project follows the new
            // connection.
            this.asBuiltProjectName = this.getProjectName();
        }

        /// <summary>
        /// Called by both constructors; it only moves the selection to the Tags option.
        /// </summary>
        public void Populate()
        {
            optTags.Select();
        }

        /// <summary>
        /// Each option is tested on its own, but the options share one group box, so at most one
        /// Get method runs. With no option checked, nothing happens.
        /// </summary>
        private void cmdGetEntities_Click(object sender, EventArgs e)
        {
            if (optTags.Checked)
                GetTags();

            if (optStrips.Checked)
                GetStrips();

            if (optLoops.Checked)
                GetLoops();
        }

        /// <summary>
        /// The Enter handler loads unit names only while this returns 0. The null test covers a
        /// call made before InitializeComponent has created the combo.
        /// </summary>
        public int getUnitCount()
        {
            if (cboUnit == null)
            {
                return 0;
            }
            else
            {
                return cboUnit.Items.Count;
            }
        }

        /// <summary>
        /// A new unit does not match the loaded rows, so Analyze stays off until a Get method runs
        /// again.
        /// </summary>
        private void cboUnit_SelectedIndexChanged(object sender, EventArgs e)
        {
            //  retrieve the unit name and ID

            strUnitName = cboUnit.Text;
            if (strUnitName == "")
            {
                // "-1" never reaches a query, because the Get methods add the unit condition only
                // when strUnitName is not empty.
                strUnitID = Convert.ToString(-1);
            }
            else
            {
                // strUnits has an empty clsUnit at index 0 to match the empty combo entry, so
                // SelectedIndex lines up with the unit list.
                strUnitID = ((ValteRen.clsUnit)strUnits[cboUnit.SelectedIndex]).sID;
            }

            // Stop is also turned off and the progress text cleared. The combo stays enabled so
            // the user can choose again.
            cmdReport.Enabled = false;
            cmdStop.Enabled = false;
            lblProgress.Text = "";
            cboUnit.Enabled = true;
        }

        /// <summary>
        /// Clears the combo and the grid. With an Oracle connection it then reads every unit from
        /// plant_area_unit, in unit_name order, into the combo and strUnits. Without one it returns
        /// with both empty, so the Enter handler tries again on the next entry.
        /// </summary>
        public void RetrieveUnitNames()
        {
            //  retrieve the unit name and ID

            cboUnit.Items.Clear();
            // The grid is cleared too, since its rows belong to the earlier unit list.
            entitiesDataGridView.Rows.Clear();

            if (!(this.dbConnection is OracleConnection))
            {
                // not connected to anywhere; remain unconnected until the user says he wants to connect
                return;
            }

            // step is 1 only while the unit query runs, so the catch can tell a query failure from
            // a later one.
            int step = 0;
            if ((DorlaRia.Program.main != null))
            {
                DorlaRia.Program.main.Status("RUN:   Retrieving unit names.....");
            }

            // record all unit names and IDs
            strConnString = "SELECT unit_name, plant_area_unit.unit_id as unit_id " +
            "FROM   plant_area_unit " +
            "WHERE  unit_name not like ' %'" +     //  lowest is a "space" and doesn't belong
            "ORDER  BY unit_name";

            // The shared recordset may already be closed; the empty catch ignores whatever Close
            // throws in that case.
            try
            {
                recordset.Close();
            }
            catch
            {
            }
            try
            {
                step = 1;
                bool fieldsIsBad = false;
                string fieldsErrorMessage = "";
                recordset.Open(strConnString, (OracleConnection)dbConnection, ref fieldsIsBad, ref fieldsErrorMessage);     //  Retrieve all units
                step = 0;

                // The combo is enabled as soon as the query returns, even when it found no units.
                cboUnit.Enabled = true;
                if ((DorlaRia.Program.main != null))
                {
                    DorlaRia.Program.main.Append("retrieved " + recordset.RecordCount() + " units.");
                }

                cboUnit.Items.Clear();
                // With no units, the combo stays empty and getUnitCount keeps returning 0.
                if (recordset.RecordCount() > 0)
                {
                    strUnits.Clear();
                    int count = 0;
                    recordset.MoveFirst();      //  pick a first entry
                    // The empty first entry lets the user choose no unit. GetTags, GetStrips and
                    // GetLoops then add no unit condition.
                    cboUnit.Items.Add("");   //  null entry
                    strUnits.Add(new ValteRen.clsUnit());  //  null entry
                    count++;
                    // A do-while is safe here because RecordCount() > 0 was checked before the
                    // first read.
                    do
                    {
                        // The same unit_name is stored in the combo and in the clsUnit, so
                        // cboUnit.Text and strUnits[SelectedIndex].sName agree.
                        cboUnit.Items.Add(recordset.Field("unit_name", ref fieldsIsBad, ref fieldsErrorMessage).ToString());     //  add them so all are included
                        ValteRen.clsUnit unit = new ValteRen.clsUnit();
                        unit.sID = recordset.Field("unit_id", ref fieldsIsBad, ref fieldsErrorMessage).ToString();
                        unit.sName = recordset.Field("unit_name", ref fieldsIsBad, ref fieldsErrorMessage).ToString();
                        strUnits.Add(unit);
                        recordset.MoveNext();
                        count++;
                    } while (!(recordset.EOF()));   //  end of loop

                    // clsUtility computes the drop-down width from the combo's entries.
                    cboUnit.DropDownWidth = ValteRen.clsUtility.changeComboBoxDropDownWidth(cboUnit);
                }
                // The recordset is closed after reading, so after a unit reload it holds no entity
                // rows until a Get method runs.
                recordset.Close();
            }
            catch (Exception e)
            {
                // A query failure is reported on the main form's log through Err().Description;
                // any other failure puts the exception's Message on the status line.
                if (step == 1)
                {
                    if ((DorlaRia.Program.main != null))
                    {
                        string errorDescription = Information.Err().Description;
                        if (!string.IsNullOrEmpty(errorDescription))
                        {
                            // The last character of the error text is dropped before it is
                            // appended to the message.
                            DorlaRia.Program.main.Append("failed to retrieve unit names.  Oracle reports " + errorDescription.Substring(0, errorDescription.Length - 1));
                        }
                        else
                        {
                            DorlaRia.Program.main.Append("failed to retrieve unit names.");
                        }
                    }
                }
                else
                {
                    if ((DorlaRia.Program.main != null))
                    {
                        DorlaRia.Program.main.Status("Retrieve unit names - error: " + e.Message);
                    }
                }
            }
        }

        /// <summary>
        /// The Analyze button. It refuses when no report option is checked, reads the output folder
        /// and disables every input for the chosen entity type. It then runs the matching check
        /// until it finishes, stops or fails, and enables the inputs again.
        /// </summary>
        private void cmdReport_Click(object sender, EventArgs e)
        {
            this.isProcessRunning = true;

            // The non-short-circuit "&" evaluates all three checkboxes. The run is refused only
            // when all three are unchecked.
            if (!chkReportMissingFiles.Checked & !chkReportGoodLinks.Checked & !chkReportFilesWithoutLinks.Checked)
            {
                MessageBox.Show("You haven't checked any of the 3 report options.", null, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }

            //  let's find out where the results are going
            this.archiveOutputFilePath = ConfigurationUtility.GetArchiveOutputFilePath();

            // The output folder was just read from configuration. This replaces any value the
            // Output Path button left in the field, trailing backslash included, and Path.Combine
            // in the checks adds the separator.
            if (optTags.Checked)        //  REPORT on the Tags
            {
                cmdGetEntities.Enabled = false;
                cboUnit.Enabled = false;
                txtFilter.Enabled = false;
                fraEntity.Enabled = false;
                chkReportMissingFiles.Enabled = false;
                chkReportGoodLinks.Enabled = false;
                chkReportFilesWithoutLinks.Enabled = false;
                // Analyze itself is disabled because the check calls Application.DoEvents after
                // every record. Without this, a second click would start a nested run on the same
                // fields.
                cmdReport.Enabled = false;
                // Cleared before each run so that a Stop from an earlier run does not end this one
                // at its first record.
                bolStopTheReport = false;
                CheckTags();
            }
            else if (optStrips.Checked)
            {
                cmdGetEntities.Enabled = false;
                cboUnit.Enabled = false;
                txtFilter.Enabled = false;
                fraEntity.Enabled = false;
                chkReportMissingFiles.Enabled = false;
                chkReportGoodLinks.Enabled = false;
                chkReportFilesWithoutLinks.Enabled = false;
                cmdReport.Enabled = false;
                bolStopTheReport = false;
                CheckStrips();
            }
            else if (optLoops.Checked)
            {
                cmdGetEntities.Enabled = false;
                cboUnit.Enabled = false;
                txtFilter.Enabled = false;
                fraEntity.Enabled = false;
                chkReportMissingFiles.Enabled = false;
                chkReportGoodLinks.Enabled = false;
                chkReportFilesWithoutLinks.Enabled = false;
                cmdReport.Enabled = false;
                bolStopTheReport = false;
                CheckLoops();
            }
            else
            {
                // Reached only when no entity option is checked; the controls below are re-enabled
                // anyway.
                MessageBox.Show("You have to choose an Entity type first.", null, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }

            // The controls are re-enabled here after the check returns, whether it finished,
            // stopped or failed. The report-files-without-links option is turned back on only for
            // tags.
            cmdGetEntities.Enabled = true;
            chkReportMissingFiles.Enabled = true;
            chkReportGoodLinks.Enabled = true;
            if (optTags.Checked)
                chkReportFilesWithoutLinks.Enabled = true;
            cboUnit.Enabled = true;
            txtFilter.Enabled = true;
            fraEntity.Enabled = true;
            // Analyze stays enabled after a run, so the same rows can be analyzed again; each
            // check starts again from the first record.
            cmdReport.Enabled = true;

            this.isProcessRunning = false;
        }

        /// <summary>
        /// Runs only while a check is inside Application.DoEvents. The check sees the flag after
        /// its current record, closes the report file and returns, and cmdReport_Click then
        /// restores the controls.
        /// </summary>
        private void cmdStop_Click(object sender, EventArgs e)
        {
            bolStopTheReport = true;

            this.isProcessRunning = false;
        }

        /// <summary>
        /// Each entry clears the progress and record labels and disables Stop before it checks the
        /// connection.
        /// </summary>
        private void ConfigurationAuditMessagesPanel_Enter(object sender, EventArgs e)
        {
            lblProgress.Text = "";
            lblRecords.Text = "";
            cmdStop.Enabled = false;

            try
            {
                // The shared MELRADEX connection (from the MELRADEX settings) is opened the first
                // time the panel is entered, and every later entry reuses it while it is open.
                {
                    if (ConnectUserControl.con == null || ConnectUserControl.con.State != ConnectionState.Open)
                    {
                        //  get connection to the database
                        ConnectUserControl.con = DatabaseUtility.ConnectToMELRADEX();

                        //  get connection to the SID
                        DatabaseConnectionInformation connInfo = ConfigurationUtility.GetMELRADEXDatabaseConnectionInfo();

                        // Only the SID is kept from the connection settings.
                        ConnectUserControl.strDatabaseName = connInfo.SID;
                    }
                    // This replaces any connection given to the constructor or to
                    // UpdateDatabaseConnection.
                    this.dbConnection = ConnectUserControl.con;
                    // When no connection was obtained, the user is told and the unit list is not
                    // loaded.
                    if (ConnectUserControl.con == null)
                    {
                        MessageBox.Show("The connection to the MELRADEX database was closed. Please reconnect to the MELRADEX database.");
                        return;
                    }
                }

                // Reading State throws when dbConnection is null. The catch below then returns
                // quietly, and the unit list is not loaded. As from the Archives menu, the unit
                // names are loaded only while there are none, so a chosen unit is kept.
                int c = (int)this.dbConnection.State;
                if (getUnitCount() == 0)
                {
                    RetrieveUnitNames();
                }
            }
            catch (Exception ex)
            {
                return;
            }
        }

        /// <summary>
        /// Only posts a status line, and only when a main form exists.
        /// </summary>
        private void ConfigurationAuditMessagesPanel_Leave(object sender, EventArgs e)
        {
            if ((DorlaRia.Program.main != null))
            {
                DorlaRia.Program.main.Status("Archives module closes.");
            }
        }

        //**********************************************************************
        //Purpose: To retrieve tags from the database, check if there
        //     is an archive file to go with them and report on
        //     how things are working.
        //
        //Inputs:   None.
        //
        //Outputs:
        //**********************************************************************
        private void CheckTags()
        {
            // Walks the rows loaded by GetTags, starting at the first one. Each row gets its
            // fields read, an archive type and a search for its file, and is stored in
            // QueryResults with one of three messages. When the next row has another cmpnt_name,
            // or the rows run out, the group goes through the unlinked, superseded, good-link and
            // wrong-rev checks and is printed to TagArchives.csv, and the next group starts at row
            // 0. It reads the column names of the GetTags query.
            int step = 0;
            bool fieldsIsBad;
            string fieldsErrorMessage;
            DateTime d;
            // Folder searched for the current row's archive. It starts as the global archive path
            // and is replaced by the revision's folder when GetTag finds the tag.
            string projectServer = "";
            Tag headerTag;
            string s1;
            string s2;
            string revisionNumberString;
            int iterations;
            string s3;
            

            try
            {
                // With no rows, no CSV file is opened, so a TagArchives.csv from an earlier run
                // stays as it was.
                if (recordset.RecordCount() > 0)
                {
                    fieldsIsBad = false;
                    fieldsErrorMessage = "";
                    // Stop becomes usable only once there is work to stop.
                    cmdStop.Enabled = true;

                    recordset.MoveFirst();
                    lngNumberOfFilesMatched = 0;
                    // Sort numbers restart at 1 in each new file.
                    lngSortNumber = 0;
                    // This seeds the group-break check. Rows are added to the same group for as
                    // long as cmpnt_name stays the same. The query orders by name first, so each
                    // tag's rows come together.
                    strPreviousTagName = recordset.Field("cmpnt_name", ref fieldsIsBad, ref fieldsErrorMessage).ToString();
                    // Read once here; both the array size and the progress percentage use it.
                    lngNumberOfRecords = recordset.RecordCount();
                    // A tag's rows and its unlinked files (strFilesFound) all fit.
                    QueryResults = new string[lngNumberOfRecords + strFilesFound.Length, 26];
                    lngRowPointer = 0;
                    lngRecordsProcessed = 0;
                    dateStartTime = DateAndTime.Now;

                    // step is 1 only around FileOpen, so a failure here leads to the "Can't open
                    // the output file" message.
                    step = 1;
                    // File number 1 is shared by all three checks and by the Print methods. Every
                    // exit path below closes it with FileClose(1).
                    FileSystem.FileOpen(1, System.IO.Path.Combine(archiveOutputFilePath, "TagArchives.csv"), OpenMode.Output, OpenAccess.Default, OpenShare.Default, -1);
                    step = 0;
                    // The header has 19 names: Sort, then QueryResults columns 1 to 18 in order,
                    // matching the line that PrintTagQueryResults writes.
                    FileSystem.PrintLine(1, "Sort,ProjectName,ProjID,UnitName,UnitID,TagName,TagID,RevNo,RevID,RevDate,RevDesc,RevBy,JobNumber,ArchiveLink,File,ArchiveBy,RevChangeDate,Message,DateOfQuery");

                    recordset.MoveFirst();
                    // Counts how many records the check has moved past; see the grid test further
                    // down.
                    lngHighlightRow = 0;
                    if ((DorlaRia.Program.main != null))
                    {
                        DorlaRia.Program.main.Status("CHKT:  Checking archive links for tag " + strPreviousTagName);
                    }
                    
                    do
                    {
                        //  tag
                        strTagName = recordset.Field("cmpnt_name", ref fieldsIsBad, ref fieldsErrorMessage).ToString();

                        //  revision description
                        if (recordset.Field("rev_desc", ref fieldsIsBad, ref fieldsErrorMessage) != null)
                        {
                            // Commas in the revision description are replaced with "-" so that
                            // they cannot split a CSV field. Job number, panel name and strip name
                            // get the same treatment.
                            strRevDesc = recordset.Field("rev_desc", ref fieldsIsBad, ref fieldsErrorMessage).ToString().Replace(",", "-");
                        }
                        else
                            strRevDesc = "";

                        //  project name
                        if (recordset.Field("engineer_name", ref fieldsIsBad, ref fieldsErrorMessage) != null)
                        {
                            // When engineer_name is null, asBuiltProjectName is used as the
                            // project name. The same rule is applied again before the extension
                            // test.
                            strProjectName = recordset.Field("engineer_name", ref fieldsIsBad, ref fieldsErrorMessage).ToString();
                        }
                        else
                            strProjectName = asBuiltProjectName;

                        //  job number
                        if (recordset.Field("udf_c22", ref fieldsIsBad, ref fieldsErrorMessage) != null)
                        {
                            strJobNumber = recordset.Field("udf_c22", ref fieldsIsBad, ref fieldsErrorMessage).ToString().Replace(",", "-");
                        }
                        else
                            strJobNumber = "";

                        // eng_proj_id and cmpnt_id are read with no null test; both come from
                        // component columns that the query joins on.
                        strProjectID = recordset.Field("eng_proj_id", ref fieldsIsBad, ref fieldsErrorMessage).ToString();

                        strTagID = recordset.Field("cmpnt_id", ref fieldsIsBad, ref fieldsErrorMessage).ToString();

                        if (recordset.Field("rev_no", ref fieldsIsBad, ref fieldsErrorMessage) != null)
                        {
                            strRevNo = recordset.Field("rev_no", ref fieldsIsBad, ref fieldsErrorMessage).ToString();
                        }
                        else
                            strRevNo = "";

                        if (recordset.Field("rev_id", ref fieldsIsBad, ref fieldsErrorMessage) != null)
                        {
                            strRevID = recordset.Field("rev_id", ref fieldsIsBad, ref fieldsErrorMessage).ToString();
                        }
                        else
                            strRevID = "";


                        if (recordset.Field("spec_file_main", ref fieldsIsBad, ref fieldsErrorMessage) != null)
                        {
                            // The link is a base name without an extension. The searches below add
                            // ".zip", ".psr", "-Page*" or ".*" to it.
                            strArchiveLink = recordset.Field("spec_file_main", ref fieldsIsBad, ref fieldsErrorMessage).ToString();
                        }
                        else
                            strArchiveLink = "";

                        if (recordset.Field("rev_date", ref fieldsIsBad, ref fieldsErrorMessage) != null)
                        {
                            try
                            {
                                // The short date string follows the current culture. A value that
                                // does not convert becomes "# Invalid #", and two such rows then
                                // compare equal in the good-link check.
                                strRevDate = Convert.ToDateTime(recordset.Field("rev_date", ref fieldsIsBad, ref fieldsErrorMessage)).ToShortDateString();
                            }
                            catch
                            {
                                strRevDate = "# Invalid #";
                            }

                        }
                        else
                        {
                            strRevDate = "";
                        }

                        if (recordset.Field("chg_date", ref fieldsIsBad, ref fieldsErrorMessage) != null)
                        {
                            try
                            {
                                d = Convert.ToDateTime(recordset.Field("chg_date", ref fieldsIsBad, ref fieldsErrorMessage));
                                // When the time part is zero, only the date is shown. Otherwise
                                // the full date and time string is kept.
                                if ((d.Hour != 0) || (d.Minute != 0) | (d.Second != 0))
                                {
                                    // When there is a time part, the field's own ToString text is
                                    // kept, with the format of the value type and the current
                                    // culture.
                                    strArchiveDateTime = recordset.Field("chg_date", ref fieldsIsBad, ref fieldsErrorMessage).ToString();
                                }
                                else
                                {
                                    strArchiveDateTime = Convert.ToDateTime(recordset.Field("chg_date", ref fieldsIsBad, ref fieldsErrorMessage).ToString()).ToShortDateString();
                                }
                            }
                            catch
                            {
                                strArchiveDateTime = "# Invalid #";
                            }

                        }
                        else
                        {
                            strArchiveDateTime = "";
                        }

                        if (recordset.Field("rev_create_by", ref fieldsIsBad, ref fieldsErrorMessage) != null)
                        {
                            strRevCreateBy = recordset.Field("rev_create_by", ref fieldsIsBad, ref fieldsErrorMessage).ToString();
                        }
                        else
                            strRevCreateBy = "";

                        if (recordset.Field("user_name", ref fieldsIsBad, ref fieldsErrorMessage) != null)
                        {
                            strUserName = recordset.Field("user_name", ref fieldsIsBad, ref fieldsErrorMessage).ToString();
                        }
                        else
                            strUserName = "";

                        if (recordset.Field("engineer_name", ref fieldsIsBad, ref fieldsErrorMessage) != null)
                        {
                            strProjectName = recordset.Field("engineer_name", ref fieldsIsBad, ref fieldsErrorMessage).ToString();
                        }
                        else
                            strProjectName = asBuiltProjectName;

                        //  decide what archive type this is
                        if (recordset.Field("spec_file_multi", ref fieldsIsBad, ref fieldsErrorMessage) == null)
                        {
                            // Without a spec_file_multi value the type is unknown, and the search
                            // below then accepts any extension.
                            strExtension = "???";
                        }
                        else
                        {
                            // Only the prefix counts, compared in lower case. "ZIP..." or "zip..."
                            // gives ZIP, "List-..." gives PSR, and anything else gives "???".
                            if (cls.clsGlobal.Left(recordset.Field("spec_file_multi", ref fieldsIsBad, ref fieldsErrorMessage).ToString(), 3).ToLower() == "zip")
                            {
                                strExtension = "ZIP";
                            }
                            else if (cls.clsGlobal.Left(recordset.Field("spec_file_multi", ref fieldsIsBad, ref fieldsErrorMessage).ToString(), 5).ToLower() == "list-")
                            {
                                strExtension = "PSR";
                            }
                            else
                            {
                                strExtension = "???";
                            }
                        }

                        // Tag row layout: 1 project, 2 project id, 3 unit, 4 unit id, 5 tag, 6 tag
                        // id, 7 rev no, 8 rev id, 9 rev date, 10 description, 11 created by, 12
                        // job, 13 link, 14 file found, 15 archived by, 16 archive date, 17
                        // message, 18 query date. Column 0 is never written.
                        QueryResults[lngRowPointer, 1] = strProjectName;
                        QueryResults[lngRowPointer, 2] = strProjectID;
                        // The "Unit " prefix is added even when no unit is chosen; in that case it
                        // is written alone.
                        QueryResults[lngRowPointer, 3] = "Unit " + this.strUnitName;
                        QueryResults[lngRowPointer, 4] = this.strUnitID;
                        QueryResults[lngRowPointer, 5] = strTagName;
                        QueryResults[lngRowPointer, 6] = strTagID;
                        QueryResults[lngRowPointer, 7] = strRevNo;
                        QueryResults[lngRowPointer, 8] = strRevID;
                        QueryResults[lngRowPointer, 9] = strRevDate;
                        QueryResults[lngRowPointer, 10] = strRevDesc;
                        QueryResults[lngRowPointer, 11] = strRevCreateBy;
                        QueryResults[lngRowPointer, 12] = strJobNumber;
                        QueryResults[lngRowPointer, 13] = strArchiveLink;
                        QueryResults[lngRowPointer, 15] = strUserName;
                        QueryResults[lngRowPointer, 16] = strArchiveDateTime;
                        // Format "u" begins with yyyy-MM-dd, so the first 10 characters are the
                        // date alone.
                        QueryResults[lngRowPointer, 18] = cls.clsGlobal.Left(Strings.Format(DateTime.Now, "u"), 10);


                        // Only rows with a link are searched. A row without one gets "" and the
                        // "No archive link." message.
                        if (recordset.Field("spec_file_main", ref fieldsIsBad, ref fieldsErrorMessage) != null)
                        {
                            projectServer = frmMain.strSpecsheetArchiveFilePath;

                            headerTag = null;
                            // GetTag looks up the header tag by tag name and project. When there
                            // is none, the global archive path is used.
                            headerTag = MELRADEXDatabaseInterface.GetTag(strTagName, strProjectName);

                            if (headerTag != null)
                            {
                                // The revision's own folder, from the three-argument overload,
                                // replaces the global path.
                                projectServer = MELRADEXDatabaseInterface.getSpecsheetArchiveFilePath(headerTag, strRevNo, true);
                            }

                            // strExtension holds exactly one of three values, so exactly one of
                            // the three search blocks below runs.
                            if (strExtension == "ZIP")
                            {
                                // step = 4 tells the catch block that a failure came from the
                                // directory lookup and not from the file or the query.
                                step = 4;
                                // Dir returns the first file name that matches the pattern,
                                // without its folder, or an empty string when nothing matches. For
                                // a link "X-3" this searches projectServer + "X-3.zip".
                                strMatchedFile = FileSystem.Dir(projectServer + recordset.Field("spec_file_main", ref fieldsIsBad, ref fieldsErrorMessage).ToString() + ".zip", FileAttribute.Normal);
                                step = 0;
                                if (!string.IsNullOrEmpty(strMatchedFile))
                                {
                                    // Every found name is recorded so that
                                    // CheckForUnlinkedTagArchives can drop it from its own list of
                                    // found files.
                                    strFilesMatched[lngNumberOfFilesMatched] = strMatchedFile;
                                    lngNumberOfFilesMatched += 1;
                                }
                                else
                                {
                                    strMatchedFile = "MISSING";
                                }
                            }

                            if (strExtension == "PSR")
                            {
                                step = 4;
                                strMatchedFile = FileSystem.Dir(projectServer + recordset.Field("spec_file_main", ref fieldsIsBad, ref fieldsErrorMessage).ToString() + ".psr", FileAttribute.Normal);
                                step = 0;
                                if (!string.IsNullOrEmpty(strMatchedFile))
                                {
                                    strFilesMatched[lngNumberOfFilesMatched] = strMatchedFile;
                                    lngNumberOfFilesMatched += 1;
                                }
                                else
                                {
                                    // When no single .psr file is found, the page files
                                    // "<link>-Page*" are searched for instead. Every page found is
                                    // counted as matched and joined with " and ".
                                    strTemp = FileSystem.Dir(projectServer + recordset.Field("spec_file_main", ref fieldsIsBad, ref fieldsErrorMessage).ToString() + "-Page*", FileAttribute.Normal);
                                    if ((string.IsNullOrEmpty(strTemp)))
                                    {
                                        strMatchedFile = "MISSING";
                                    }
                                    else
                                    {
                                        strMatchedFile = strTemp;
                                        strFilesMatched[lngNumberOfFilesMatched] = strTemp;
                                        lngNumberOfFilesMatched += 1;
                                        do
                                        {
                                            // Dir() with no arguments continues the last pattern.
                                            // It returns the next match, or an empty string when
                                            // the search is done.
                                            strTemp = FileSystem.Dir();
                                            if ((!string.IsNullOrEmpty(strTemp)))
                                            {
                                                // For pages "X-3-Page1.psr" and "X-3-Page2.psr", the
                                                // file column becomes "X-3-Page1.psr and
                                                // X-3-Page2.psr" and two names are added to
                                                // strFilesMatched.
                                                strMatchedFile = strMatchedFile + " and " + strTemp;
                                                strFilesMatched[lngNumberOfFilesMatched] = strTemp;
                                                lngNumberOfFilesMatched += 1;
                                            }
                                        } while (!((string.IsNullOrEmpty(strTemp))));
                                    }
                                }
                            }

                            if (strExtension == "???")
                            {
                                step = 4;
                                // An unknown type accepts any extension. Only the first match is
                                // recorded.
                                strMatchedFile = FileSystem.Dir(projectServer + recordset.Field("spec_file_main", ref fieldsIsBad, ref fieldsErrorMessage).ToString() + ".*", FileAttribute.Normal);
                                step = 0;
                                if (!string.IsNullOrEmpty(strMatchedFile))
                                {
                                    strFilesMatched[lngNumberOfFilesMatched] = strMatchedFile;
                                    lngNumberOfFilesMatched += 1;
                                }
                                else
                                {
                                    strMatchedFile = "MISSING";
                                }
                            }
                        }
                        else
                        {
                            strMatchedFile = "";    //  no nothing, not even an archive link for the report
                        }

                        QueryResults[lngRowPointer, 14] = strMatchedFile;

                        // CheckForGoodTagLinks and the Print filters test these three exact
                        // strings, so changing the wording here changes what they match.
                        if ((strMatchedFile == "MISSING"))
                        {
                            strMessage = "Broken archive link.";
                        }
                        else if ((strMatchedFile == ""))
                        {
                            strMessage = "No archive link.";
                        }
                        else
                        {
                            strMessage = "Good archive link.";
                        }
                        QueryResults[lngRowPointer, 17] = strMessage;


                        //  get next record now so's we can check EOF above.
                        recordset.MoveNext();
                        // The cursor has already moved, so this looks at the next row to decide
                        // whether the current tag's group ends here. Rows of every project that
                        // share the tag name form one group, which lets the good-link check
                        // compare projects. At end of data, the else branch closes the last group.
                        if (!(recordset.EOF()))
                        {
                            //  decide if we have to handle previous result set if this is the first time through or we've read past the end
                            if ((recordset.Field("cmpnt_name", ref fieldsIsBad, ref fieldsErrorMessage).ToString() != strPreviousTagName))
                            {
                                //  size of the result array is greater than the highest of the pointer now
                                lngNumberOfRows = lngRowPointer + 1;

                                //  report UNLINKED archive files
                                CheckForUnlinkedTagArchives();

                                //  handle SUPERSEDED stuff
                                lngNumberOfRows = lngRowPointer + 1;
                                // CheckForUnlinkedTagArchives added rows past the old pointer, so
                                // the count is taken again first: 3 revision rows plus 2 unlinked
                                // files leave the pointer at 4 and give 5 rows. The good-link
                                // check compares whole messages. A good row that the superseded
                                // check, which runs first, has already extended is no longer a
                                // candidate, while the wrong-rev check runs last and cannot change
                                // the good-link result.
                                CheckForSupersededTagArchives();

                                //  handle GOOD archive links for potential tags that didn't have one
                                CheckForGoodTagLinks();

                                //  handle archive links that don't match the revision
                                CheckForTagArchivesOnWrongRevs();

                                //  now output it and start over
                                lngNumberOfFilesMatched = 0;
                                // strPreviousTagName is moved to the next tag before printing, so
                                // the status messages show the new tag. The rows being printed
                                // still belong to the old one.
                                strPreviousTagName = recordset.Field("cmpnt_name", ref fieldsIsBad, ref fieldsErrorMessage).ToString();
                                PrintTagQueryResults();
                                // The next group starts writing at row 0. Rows are not cleared, so
                                // stale entries past lngNumberOfRows are ignored.
                                lngRowPointer = 0;
                                // The status line now names the tag of the group that starts with
                                // the next row.
                                if (DorlaRia.Program.main != null)
                                {
                                    DorlaRia.Program.main.Status("CHKT:  Checking archive links for tag " + strPreviousTagName);
                                }
                            }
                            else
                            {
                                // QueryResults has a row for each record, so lngRowPointer stays
                                // within it.
                                lngRowPointer += 1;
                            }

                            //  make sure we don't have too many tags to show
                            lngHighlightRow += 1;
                            // lngHighlightRow equals the number of records passed so far, and the
                            // grid holds the rows shown by the last Get, at most 30000. So this
                            // branch never runs when every row fit in the grid; with 30005 rows it
                            // first runs at the 30000th move.
                            if ((lngHighlightRow > entitiesDataGridView.Rows.Count - 1))
                            {
                                //  format the list item string and display it

                                s1 = "00000" + recordset.Field("cmpnt_id", ref fieldsIsBad, ref fieldsErrorMessage).ToString();
                                // Padding and then taking the last 8 characters gives ids of 3 or
                                // more digits a fixed width: 123 becomes "00000123".
                                s1 = cls.clsGlobal.Right(s1, 8);

                                s2 = recordset.Field("cmpnt_name", ref fieldsIsBad, ref fieldsErrorMessage).ToString() + "                      ";
                                // Padding with 22 spaces and cutting at 24 gives names of 2 or
                                // more characters a fixed 24-character column.
                                s2 = cls.clsGlobal.Left(s2, 24);

                                strListItem = s1 + "     " + s2;

                                if (recordset.Field("rev_no", ref fieldsIsBad, ref fieldsErrorMessage) == null)
                                    strListItem = strListItem + "      ";
                                else
                                {
                                    revisionNumberString = "      " + recordset.Field("rev_no", ref fieldsIsBad, ref fieldsErrorMessage).ToString();
                                    // Six spaces plus rev_no, cut to the last 5 characters,
                                    // right-aligns a short revision: "3" becomes "    3".
                                    revisionNumberString = cls.clsGlobal.Right(revisionNumberString, 5);
                                    strListItem = strListItem + revisionNumberString;
                                }
                                // The project column is padded with 17 spaces and cut to 20
                                // characters.
                                strListItem = strListItem + "     " + cls.clsGlobal.Left(strProjectName + "                 ", 20);

                                if (recordset.Field("spec_file_main", ref fieldsIsBad, ref fieldsErrorMessage) != null)
                                {
                                    s3 = recordset.Field("spec_file_main", ref fieldsIsBad, ref fieldsErrorMessage).ToString();
                                }
                                else
                                {
                                    s3 = "";
                                }

                                strListItem = strListItem + "     " + s3; 

                                // Both ends move by one, so the label shows a sliding window.
                                // After the 30000 shown rows it reads "Records 2 to 30001 of 30005
                                // shown.".
                                lngFirstRowDisplayed += 1;
                                lngLastRowDisplayed += 1;

                                if (lngLastRowDisplayed > 0)
                                {
                                    lblRecords.Text = "Records " + lngFirstRowDisplayed + " to " + lngLastRowDisplayed + " of " + recordset.RecordCount() + " shown.";
                                }
                            }

                        }
                        else
                        {

                            //  size of the result array is greater than the highest row pointer now
                            lngNumberOfRows = lngRowPointer + 1;

                            //  report UNLINKED archive files
                            CheckForUnlinkedTagArchives();

                            //  handle SUPERSEDED stuff
                            lngNumberOfRows = lngRowPointer + 1;
                            // The last group is closed with the same steps as a group break. The
                            // difference is that strPreviousTagName keeps the last tag and
                            // lngRowPointer is not reset, because the loop then ends.
                            CheckForSupersededTagArchives();

                            //  handle GOOD archive links for potential tags that didn't have one
                            CheckForGoodTagLinks();

                            //  handle archive links that don't match the revision
                            CheckForTagArchivesOnWrongRevs();

                            lngNumberOfFilesMatched = 0;
                            PrintTagQueryResults();
                        }


                        //  reset the record counter
                        lngRecordsProcessed += 1;
                        lblProgress.BringToFront();
                        // The percentage is rounded by Convert.ToInt16, which rounds halves to
                        // even. For example, 37 of 200 = 18.5 gives 18, and 200 of 200 gives 100,
                        // which is within the progress bar's default range.
                        iterations = Convert.ToInt16(lngRecordsProcessed / (double)lngNumberOfRecords * 100);
                        lblProgress.Text = iterations + "% of " + lngNumberOfRecords + " revisions.";
                        // The value stays between 0 and 100, because lngRecordsProcessed grows by
                        // one per record and never passes lngNumberOfRecords.
                        progressBar.Value = iterations;
                        // DoEvents lets the Stop button's click run during the loop. That is the
                        // only way bolStopTheReport can become true.
                        Application.DoEvents();
                        if ((bolStopTheReport))
                        {
                            // Only these three controls are restored here; cmdReport_Click enables
                            // the rest after this method returns.
                            cmdStop.Enabled = false;
                            cmdReport.Enabled = true;
                            cboUnit.Enabled = true;
                            if ((DorlaRia.Program.main != null))
                            {
                                DorlaRia.Program.main.Cursor = Cursors.Default;
                            }
                            lblProgress.Text = "### Report stopped ###";

                            dateEndTime = DateAndTime.Now;
                            // Above 60 seconds the time is split into minutes and seconds;
                            // otherwise all of it is shown as seconds.
                            if ((dateEndTime - dateStartTime).TotalSeconds > 60)
                            {
                                // Whole seconds are split into minutes and seconds. For example,
                                // 125 s gives 2m 5s.
                                lngMinutes = Convert.ToInt32(Convert.ToInt32((dateEndTime - dateStartTime).TotalSeconds) / 60);
                                lngSeconds = Convert.ToInt32((dateEndTime - dateStartTime).TotalSeconds) % 60;
                            }
                            else
                            {
                                lngMinutes = 0;
                                // Convert.ToInt32 rounds the seconds to the nearest whole number,
                                // with halves going to even, so 45.6 s shows as "0m 46s".
                                lngSeconds = Convert.ToInt32((dateEndTime - dateStartTime).TotalSeconds);
                            }
                            if ((DorlaRia.Program.main != null))
                            {
                                DorlaRia.Program.main.Status("REPT:  Report stopped by the user after " + lngMinutes + "m " + lngSeconds + "s");
                            }

                            // Stopping closes the CSV file part-way through. Rows from groups
                            // already printed stay in the file.
                            FileSystem.FileClose(new int[] { 1 });

                            return;
                            //  the event that sets this boolean to stop looping will call the event to restore the controls...
                        }
                    } while (!(recordset.EOF()));       //  end of loop on recordset


                    // On a normal end the cursor, Stop, Analyze and the unit combo are reset, the
                    // elapsed time is reported and the file is closed.
                    if ((DorlaRia.Program.main != null))
                    {
                        DorlaRia.Program.main.Cursor = Cursors.Default;
                    }
                    cmdStop.Enabled = false;
                    cmdReport.Enabled = true;
                    cboUnit.Enabled = true;
                    dateEndTime = DateAndTime.Now;
                    if ((dateEndTime - dateStartTime).TotalSeconds > 60)
                    {
                        lngMinutes = Convert.ToInt32(Convert.ToInt32((dateEndTime - dateStartTime).TotalSeconds) / 60);
                        lngSeconds = Convert.ToInt32((dateEndTime - dateStartTime).TotalSeconds) % 60;
                    }
                    else
                    {
                        lngMinutes = 0;
                        lngSeconds = Convert.ToInt32((dateEndTime - dateStartTime).TotalSeconds);
                    }

                    if ((DorlaRia.Program.main != null))
                    {
                        // The count is the whole recordset, not only the rows that were printed.
                        DorlaRia.Program.main.Status("CHKT:  Checked archives for " + recordset.RecordCount() + " revisions in " + lngMinutes + "m " + lngSeconds + "s");
                    }
                    FileSystem.FileClose(new int[] { 1 });


                }
                else
                {
                    // Branch for an empty recordset. It also runs when the Get query matched
                    // nothing.
                    lblProgress.Text = "";
                    cmdStop.Enabled = false;
                    cboUnit.Enabled = true;
                    MessageBox.Show("There are no tag archives in that unit.");
                    if ((DorlaRia.Program.main != null))
                    {
                        DorlaRia.Program.main.Cursor = Cursors.Default;
                    }
                }

            }
            catch (Exception ex)
            {
                // step records which operation was running when the exception was thrown: 1 is
                // opening the output file and 4 is the archive folder lookup.
                if (step == 1)
                {
                    cmdReport.Enabled = true;
                    cmdStop.Enabled = false;
                    if ((DorlaRia.Program.main != null))
                    {
                        DorlaRia.Program.main.Cursor = Cursors.Default;
                        // The text comes from Err().Description; the cursor is reset first and the
                        // status label after.
                        DorlaRia.Program.main.Status("ARCT:  Can't open output file: " + Information.Err().Description);
                        DorlaRia.Program.main.StatusLabel("Status: ");
                    }
                    MessageBox.Show("Can't open the output file.", "Output", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                else if (step == 4)
                {
                    if ((DorlaRia.Program.main != null))
                    {
                        DorlaRia.Program.main.Cursor = Cursors.Default;
                        DorlaRia.Program.main.Status("ARCT:  Can't open archive file folder: " + Information.Err().Description);
                        DorlaRia.Program.main.StatusLabel("Status: ");
                    }
                    if ((DorlaRia.Program.main != null))
                    {
                        projectServer = frmMain.strSpecsheetArchiveFilePath;

                        headerTag = null;
                        headerTag = MELRADEXDatabaseInterface.GetTag(strTagName, strProjectName);

                        if (headerTag != null)
                        {
                            // This rebuilds the folder path only for the message. It calls the
                            // two-argument overload, not the three-argument one used in the
                            // lookup.
                            projectServer = MELRADEXDatabaseInterface.getSpecsheetArchiveFilePath(headerTag, strRevNo);
                        }
                        // The folder named in the message is rebuilt from the tag and revision of
                        // the row being searched.
                        MessageBox.Show("Network error: can't open the folder " + projectServer + " containing the archive files.", "Network Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                    // The output file is opened before any search can set step to 4, so it is
                    // always open at this point.
                    FileSystem.FileClose(new int[] { 1 });
                }
                else
                {
                    // Any other failure posts the exception message, and the file is closed as in
                    // the other branches.
                    if ((DorlaRia.Program.main != null))
                    {
                        DorlaRia.Program.main.Status("Check tags - error: " + ex.Message);
                    }
                    FileSystem.FileClose(new int[] { 1 });
                }
            }

        }

        //**********************************************************************
        //Purpose: to record messages against previous results when
        //     the actual archive file is a superseded one.
        //     All the good links have been gathered so this is just
        //     for information since we cannot remove all but one zip file
        //     from the archives.
        //
        //Inputs:  None - uses an array of tag query results.
        //
        //Outputs:
        //**********************************************************************
        private void CheckForSupersededTagArchives()
        {
            // Takes each found file whose name has a space six characters from the end and
            // rebuilds the current name without that tail. Every row of the group whose found file
            // equals the rebuilt name gets a SUPERSEDED note that names the other row's project or
            // mentions an un-linked file. Each qualifying row is compared with every row, so a
            // group of 4 rows makes at most 16 comparisons.
            string tempFile1 = "";
            string tempFile2 = "";

            // Runs over the rows of the current group only.
            for (int loopCounter1 = 0; loopCounter1 <= lngNumberOfRows - 1; loopCounter1++)
            {
                // Link column 14 holds the matched file name, or "MISSING", or "" when there is no
                // link at all; blank rows are skipped because they cannot be superseded.
                if (!(this.QueryResults[loopCounter1, 14] == ""))     //  the link is not blank
                {
                    tempFile1 = QueryResults[loopCounter1, 14];

                    // look to see if this 1 record has BeginRevision.Zip - Rev, if SUPERSEDED
                    if (cls.clsGlobal.Left(cls.clsGlobal.Right(tempFile1, 6), 1) == " ")        //  the character 6 from the right is a space, i.e., there's going to be an _ then a space.  
                    {
                        // This drops the 6-character tail and keeps only the 4-character
                        // extension. For example, "X-3 R.zip" becomes "X-3" + ".zip" = "X-3.zip",
                        // which is the name the current file would have.
                        tempFile2 = cls.clsGlobal.Left(tempFile1, tempFile1.Length - 6) + cls.clsGlobal.Right(tempFile1, 4);      //  recreate the url minus Rev and replace with a space and the revision

                        // In this case this one file is superseded - Rev, so look through the list
                        // to see if there is a good link for this revision
                        // Look through for the complete link without Rev
                        for (int loopCounter2 = 0; loopCounter2 <= this.lngNumberOfRows - 1; loopCounter2++)
                        {
                            // The comparison is exact and case-sensitive.
                            if (this.QueryResults[loopCounter2, 14] == tempFile2)
                            {
                                if ((DorlaRia.Program.main != null))
                                {
                                    DorlaRia.Program.main.Status("CHKT:  Found superseded archive file for tag " + this.strPreviousTagName);
                                }
                                // Rows added by CheckForUnlinkedTagArchives have an empty project
                                // name. That is how an unlinked file is told apart from a revision
                                // that belongs to a project.
                                if (this.QueryResults[loopCounter1, 1] == "")       //  the record doesn't have a project name so insert this into the record message word and just say superseded.
                                {
                                    // The first hit appends the text. Later hits only rewrite "an
                                    // … file." into "several other … files." once, because the
                                    // "several" check stops any further rewriting.
                                    if ((this.QueryResults[loopCounter2, 17].IndexOf("SUPERSEDED") + 1) == 0)
                                        this.QueryResults[loopCounter2, 17] = this.QueryResults[loopCounter2, 17] + " SUPERSEDED by an un-linked archive file.";
                                    else if ((this.QueryResults[loopCounter2, 17].IndexOf("several") + 1) == 0)
                                    {
                                        this.QueryResults[loopCounter2, 17] = this.QueryResults[loopCounter2, 17].Replace(" an ", " several other ");
                                        this.QueryResults[loopCounter2, 17] = this.QueryResults[loopCounter2, 17].Replace("file.", "files.");
                                    }
                                }
                                else    //  the record has a project name to insert into the record message word
                                {
                                    // The first note gives "Good archive link. SUPERSEDED by a
                                    // revision in project P1.". A second project P2 turns it into
                                    // "Good archive link SUPERSEDED by revisions in projects P1
                                    // and P2.", because every full stop in the message is removed
                                    // before the new ending is added.
                                    if ((this.QueryResults[loopCounter2, 17].IndexOf("SUPERSEDED") + 1) == 0)
                                        this.QueryResults[loopCounter2, 17] = this.QueryResults[loopCounter2, 17] + " SUPERSEDED by a revision in project " + this.QueryResults[loopCounter1, 1] + ".";
                                    else
                                    {
                                        // A second project name turns the message into a list. The
                                        // "." is removed first and then added back after " and
                                        // <project>", so the sentence still ends with exactly one
                                        // full stop.
                                        this.QueryResults[loopCounter2, 17] = this.QueryResults[loopCounter2, 17].Replace("a revision", "revisions");
                                        this.QueryResults[loopCounter2, 17] = this.QueryResults[loopCounter2, 17].Replace("project ", "projects ");
                                        this.QueryResults[loopCounter2, 17] = this.QueryResults[loopCounter2, 17].Replace(".", "");
                                        this.QueryResults[loopCounter2, 17] = this.QueryResults[loopCounter2, 17] + " and " + this.QueryResults[loopCounter1, 1] + ".";
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        //**********************************************************************
        //Purpose: To check the archive link in each revision record to
        //     ensure the REV number appears in the file name.  Some archives
        //     have changed.  Typically 1 archive may prompt several
        //     more when an archive is imported with a new revision (so an
        //     archive file may have several nicknames for itself)
        //
        //Inputs:  None.
        //
        //Outputs:
        //**********************************************************************
        private void CheckForTagArchivesOnWrongRevs()
        {
            // For each row with a link, compares the text after the link's last "-" with the row's
            // rev_no and appends a note when they differ. A link with no "-" gives LastIndexOf -1,
            // so the whole link is compared: "ABC" against rev "1" gets the note.
            lngLoopCounter1 = 0;
            for (; !(lngLoopCounter1 > lngNumberOfRows - 1); lngLoopCounter1++)
            {
                // Unlinked rows have "" here and are skipped.
                if (QueryResults[lngLoopCounter1, 13] != "")
                {
                    // The revision is taken as the text after the last "-" in the archive link,
                    // cut at the first space. For example, "AB-12-3 old" gives "3", which is then
                    // compared with rev_no in column 7.
                    strTemp = QueryResults[lngLoopCounter1, 13].Substring(1 + QueryResults[lngLoopCounter1, 13].LastIndexOf("-"));
                    // IndexOf returns -1 when there is no space, so the whole text after the dash
                    // is kept.
                    if (1 + strTemp.IndexOf(" ") > 0)
                    {
                        strTemp = strTemp.Substring(0, 1 + strTemp.IndexOf(" ") - 1);
                    }
                    // Exact string comparison, so "03" and "3" count as different.
                    if (strTemp != QueryResults[lngLoopCounter1, 7])
                    {
                        if (Program.main != null)
                        {
                            Program.main.Status("CHKT:  Found an archive link that doesn't match the rev for tag " + strPreviousTagName);
                        }
                        QueryResults[lngLoopCounter1, 17] = QueryResults[lngLoopCounter1, 17] + " Archive link doesn't match the revision number.";
                    }
                }
            }
        }

        //**********************************************************************
        //Purpose: To check the good links in the record matrix for any
        //     tags that refer to any others that don't.
        //
        //Inputs:  None - uses an array of tag query results.
        //
        //Outputs:
        //**********************************************************************
        private void CheckForGoodTagLinks()
        {
            // For each row that still carries "Broken archive link." or "No archive link.", looks
            // for a row of another project in the group with the same rev number and "Good archive
            // link.". With the same rev date, project A's "No archive link." on rev 2 becomes
            // "This revision has no archive link but project B has a good archive link for this
            // rev.". With different dates, A gets the two-projects message and B's message is
            // extended.
            lngLoopCounter1 = 0;
            for (; !(lngLoopCounter1 > lngNumberOfRows - 1); lngLoopCounter1++)
            {
                // Only the plain initial messages are matched here. A row already rewritten by
                // another check keeps its text and is not looked at again.
                if (this.QueryResults[lngLoopCounter1, 17] == "Broken archive link." || this.QueryResults[lngLoopCounter1, 17] == "No archive link.")
                {
                    // The inner loop goes on after a rewrite. A later candidate with the same date
                    // finds the message already rewritten and leaves it, while one with a
                    // different date replaces it.
                    for (int loopCounter2 = 0; loopCounter2 <= this.lngNumberOfRows - 1; loopCounter2++)
                    {
                        // A row is a candidate only if it has the same rev number (column 7), a
                        // different project (column 1) and a good link.
                        if (this.QueryResults[loopCounter2, 7] == this.QueryResults[lngLoopCounter1, 7] && this.QueryResults[loopCounter2, 1] != this.QueryResults[lngLoopCounter1, 1] && this.QueryResults[loopCounter2, 17] == "Good archive link.")
                        {
                            // Column 9 is the rev date as a short date string, so a time-of-day
                            // difference never counts as a different date.
                            if (this.QueryResults[lngLoopCounter1, 9] == this.QueryResults[loopCounter2, 9])   //  the rev_date is the same on the entity that's missing a link as the one with a good link, i.e., they're the same revision that the tag library is interested in.
                            {
                                if (this.QueryResults[lngLoopCounter1, 17] == "Broken archive link.")
                                {
                                    this.QueryResults[lngLoopCounter1, 17] = "This revision has a BROKEN archive link but project " + this.QueryResults[loopCounter2, 1] + " has a good archive link for this rev.";
                                }
                                if (this.QueryResults[lngLoopCounter1, 17] == "No archive link.")
                                {
                                    this.QueryResults[lngLoopCounter1, 17] = "This revision has no archive link but project " + this.QueryResults[loopCounter2, 1] + " has a good archive link for this rev.";
                                }
                            }
                            else        //  the project has a revision with a rev_date on this entity that's not the same as what appears in the main database, even if the rev numbers are the same.
                            {
                                // Both rows get a message. The row with the good link keeps its
                                // "Good" prefix, so it still passes the Good filter when printing.
                                this.QueryResults[lngLoopCounter1, 17] = "This revision has no archive file and two projects have used the same revision for different purposes.";
                                this.QueryResults[loopCounter2, 17] = this.QueryResults[loopCounter2, 17] + " Two projects have used the same revision for different purposes.";
                            }

                            //  tell them what has happened
                            if ((DorlaRia.Program.main != null))
                            {
                                // strPreviousTagName already holds the next tag when this runs at
                                // a group break, so the status line names that tag.
                                DorlaRia.Program.main.Status("CHKT:  Found a GOOD archive link for tag " + this.strPreviousTagName + " in project " + this.QueryResults[loopCounter2, 1]);
                            }
                        }
                    }
                }
            }
        }

        //**********************************************************************
        //Purpose: To look for archive files which aren't linked to the
        //     tags library.
        //
        //Inputs: None.
        //
        //Outputs: None.
        //
        //Notes: Zip files are found regardless of if their particular
        //     revision is found in the library.
        //**********************************************************************
        private void CheckForUnlinkedTagArchives()
        {
            //  decide what files we have

            lngNumberOfFilesFound = 0;

            //  split the tag name into its plant, train, instrument type, loop number and suffix
            strPlant = cls.clsGlobal.Left(strTagName, 3);
            // The tag name is cut at fixed positions: 3 characters for plant, then 3 from position
            // 5, 5 from position 9, 4 from position 15, and 4 from position 20. Tag names that do
            // not follow this fixed layout produce search patterns that match nothing.
            strTrain = cls.clsGlobal.Mid(strTagName, 5, 3);
            strInstType = cls.clsGlobal.Mid(strTagName, 9, 5);
            strLoopNumber = cls.clsGlobal.Mid(strTagName, 15, 4);
            // Only the suffix is trimmed. The other parts keep their padding, and so does the
            // pattern built from them, except for the loop number, which is trimmed where it is
            // used.
            strSuffix = cls.clsGlobal.Mid(strTagName, 20, 4).Trim();

            // This is the fallback folder, used when GetTag finds no header tag for this tag and
            // project.
            string archivePath = frmMain.strSpecsheetArchiveFilePath;

            // look for the specsheet archives in the archive folder of the tag's revision
            Tag headerTag = null;

            // The lookup uses strTagName, strProjectName and strRevNo, which still hold the
            // group's last row, so the folder searched is that revision's folder.
            headerTag = MELRADEXDatabaseInterface.GetTag(this.strTagName, this.strProjectName);

            // Without a header tag, the global archive path from the main form is searched
            // instead.
            if (headerTag != null)
            {
                archivePath = MELRADEXDatabaseInterface.getSpecsheetArchiveFilePath(headerTag, this.strRevNo, true);
            }


            // A train of "0" means the tag has no train. Exactly one of the four blocks below runs
            // for each combination of train and suffix.
            if (this.strTrain.Trim() != "0" && this.strSuffix == "")     // has a train and not a suffix
            {

                // loop reads entire path
                strFileName = FileSystem.Dir(archivePath + strPlant + "-" + strTrain + "-" + strInstType + "-" + strLoopNumber.Trim() + "-*.*", FileAttribute.Normal);
                // When the first Dir call returns an empty string, the loop body is skipped and
                // the while test ends the loop at once.
                do
                {
                    // lngNumberOfFilesFound is not reset between patterns, so the files from every
                    // pattern collect in one list.
                    if (!(string.IsNullOrEmpty(strFileName)))
                    {
                        // strFilesFound holds 101 entries, and lngNumberOfFilesFound has no upper
                        // check against that size.
                        strFilesFound[lngNumberOfFilesFound] = strFileName;
                        lngNumberOfFilesFound += 1;
                        // Dir() continues the same pattern, and the loop ends when it returns an
                        // empty string.
                        strFileName = FileSystem.Dir();
                    }
                } while (!(string.IsNullOrEmpty(strFileName)));



                // a way of identifying if the file is not linked to any current tag
                strFileName = FileSystem.Dir(archivePath + strPlant + "-" + strTrain + strInstType + strLoopNumber.Trim() + "-*.*", FileAttribute.Normal);
                // The second pattern leaves out the dashes between train, type and loop. For plant
                // "P01", train "T01", type "FT001" and loop "1234", the two searches are
                // "P01-T01-FT001-1234-*.*" and "P01-T01FT0011234-*.*".
                do
                {
                    if (!(string.IsNullOrEmpty(strFileName)))
                    {
                        strFilesFound[lngNumberOfFilesFound] = strFileName;
                        lngNumberOfFilesFound += 1;
                        strFileName = FileSystem.Dir();
                    }
                } while (!(string.IsNullOrEmpty(strFileName)));
            }


            if (this.strTrain.Trim() != "0" && this.strSuffix != "")     // has a train and a suffix
            {
                // With a suffix "A", the same parts give "P01-T01-FT001-1234-A-*.*" here and
                // "P01-T01FT0011234A-*.*" below.
                strFileName = FileSystem.Dir(archivePath + strPlant + "-" + strTrain + "-" + strInstType + "-" + strLoopNumber + "-" + this.strSuffix + "-*.*", FileAttribute.Normal);
                do
                {
                    if (!(string.IsNullOrEmpty(strFileName)))
                    {
                        strFilesFound[lngNumberOfFilesFound] = strFileName;
                        lngNumberOfFilesFound += 1;
                        strFileName = FileSystem.Dir();
                    }
                } while (!(string.IsNullOrEmpty(strFileName)));

                strFileName = FileSystem.Dir(archivePath + strPlant + "-" + strTrain + strInstType + strLoopNumber + this.strSuffix + "-*.*", FileAttribute.Normal);
                do
                {
                    if (!(string.IsNullOrEmpty(strFileName)))
                    {
                        strFilesFound[lngNumberOfFilesFound] = strFileName;
                        lngNumberOfFilesFound += 1;
                        strFileName = FileSystem.Dir();
                    }
                } while (!(string.IsNullOrEmpty(strFileName)));
            }

            if (this.strTrain.Trim() == "0" && this.strSuffix == "")     // has no train and no suffix
            {
                // Without a train, the first pattern still places the train text between dashes,
                // together with any padding it has.
                strFileName = FileSystem.Dir(archivePath + strPlant + "-" + this.strTrain + "-" + strInstType + "-" + strLoopNumber.Trim() + "-*.*", FileAttribute.Normal);
                do
                {
                    if (!(string.IsNullOrEmpty(strFileName)))
                    {
                        strFilesFound[lngNumberOfFilesFound] = strFileName;
                        lngNumberOfFilesFound += 1;
                        strFileName = FileSystem.Dir();
                    }
                } while (!(string.IsNullOrEmpty(strFileName)));

                // Three spaces stand in for the missing train, for files named with a blank train
                // field.
                strFileName = FileSystem.Dir(archivePath + strPlant + "-" + "   " + strInstType + strLoopNumber.Trim() + "-*.*", FileAttribute.Normal);
                do
                {
                    if (!(string.IsNullOrEmpty(strFileName)))
                    {
                        strFilesFound[lngNumberOfFilesFound] = strFileName;
                        lngNumberOfFilesFound += 1;
                        strFileName = FileSystem.Dir();
                    }
                } while (!(string.IsNullOrEmpty(strFileName)));

                strFileName = FileSystem.Dir(archivePath + strPlant + "-" + this.strTrain + strInstType + strLoopNumber.Trim() + "-*.*", FileAttribute.Normal);
                do
                {
                    if (!(string.IsNullOrEmpty(strFileName)))
                    {
                        strFilesFound[lngNumberOfFilesFound] = strFileName;
                        lngNumberOfFilesFound += 1;
                        strFileName = FileSystem.Dir();
                    }
                } while (!(string.IsNullOrEmpty(strFileName)));
            }


            if (this.strTrain.Trim() == "0" && this.strSuffix != "")     // has no train and has a suffix
            {
                strFileName = FileSystem.Dir(archivePath + strPlant + "-" + strTrain + "-" + strInstType + "-" + strLoopNumber + "-" + strSuffix + "-*.*", FileAttribute.Normal);
                do
                {
                    if (!(string.IsNullOrEmpty(strFileName)))
                    {
                        strFilesFound[lngNumberOfFilesFound] = strFileName;
                        lngNumberOfFilesFound += 1;
                        strFileName = FileSystem.Dir();
                    }
                } while (!(string.IsNullOrEmpty(strFileName)));

                // Here the blank train is written as three spaces, with no dash between type and
                // loop but one before the suffix: "P01-   FT0011234-A-*.*".
                strFileName = FileSystem.Dir(archivePath + strPlant + "-" + "   " + strInstType + strLoopNumber + "-" + strSuffix + "-*.*", FileAttribute.Normal);
                do
                {
                    if (!(string.IsNullOrEmpty(strFileName)))
                    {
                        strFilesFound[lngNumberOfFilesFound] = strFileName;
                        lngNumberOfFilesFound += 1;
                        strFileName = FileSystem.Dir();
                    }
                } while (!(string.IsNullOrEmpty(strFileName)));
            }


            //  now take out the archives that are in the database
            for (lngLoopCounter1 = 0; lngLoopCounter1 <= lngNumberOfFilesMatched - 1; lngLoopCounter1++)
            {
                // Both lists hold bare file names from Dir, so a plain string match shows which
                // found files are already linked from a revision of this tag.
                for (int loopCounter2 = 0; loopCounter2 <= lngNumberOfFilesFound - 1; loopCounter2++)
                {
                    if (strFilesFound[loopCounter2] == this.strFilesMatched[lngLoopCounter1])
                        strFilesFound[loopCounter2] = "MATCHED";
                }
            }

            //  now have ones that are unlinked to a tag
            for (lngLoopCounter1 = 0; lngLoopCounter1 <= lngNumberOfFilesFound - 1; lngLoopCounter1++)
            {
                // Each unmatched file becomes a new row after the current one. lngRowPointer moves
                // first so the group's last revision row is kept, and QueryResults was given 101
                // extra rows for these.
                if (this.strFilesFound[lngLoopCounter1] != "MATCHED")
                {
                    //  add it to the list of results
                    this.lngRowPointer += 1;

                    this.QueryResults[lngRowPointer, 1] = "";     //  project name
                    this.QueryResults[lngRowPointer, 2] = "";                       //  project ID
                    this.QueryResults[lngRowPointer, 3] = "";       //  unit name
                    this.QueryResults[lngRowPointer, 4] = "";                       //  unit ID
                    this.QueryResults[lngRowPointer, 5] = this.strTagName;
                    this.QueryResults[lngRowPointer, 6] = this.strTagID;
                    this.QueryResults[lngRowPointer, 7] = "";                       //  revision number
                    this.QueryResults[lngRowPointer, 8] = "";                       //  revision ID
                    this.QueryResults[lngRowPointer, 9] = "";                       //  revisions date
                    this.QueryResults[lngRowPointer, 10] = "";                      //  revision description
                    this.QueryResults[lngRowPointer, 11] = "";                      //  revision created by
                    this.QueryResults[lngRowPointer, 12] = "";          //  revision job number
                    this.QueryResults[lngRowPointer, 13] = "";                      //  archive link
                    this.QueryResults[lngRowPointer, 14] = this.strFilesFound[lngLoopCounter1];  //  archive found
                    this.QueryResults[lngRowPointer, 15] = "";                      //  archived by
                    this.QueryResults[lngRowPointer, 16] = "";                      //  archive date Time
                    // The "Un-linked*" filter in PrintTagQueryResults matches this text.
                    this.QueryResults[lngRowPointer, 17] = "Un-linked archive file.";      //  message
                    this.QueryResults[lngRowPointer, 18] = cls.clsGlobal.Left(Strings.Format(DateTime.Now, "u"), 10);      //  date of query
                }
            }
        }

        //********************************************************
        //  Strip
        //********************************************************
        #region " Strips "

        //**********************************************************************
        //Purpose: To retrieve the panel strips from the database, check if there
        //     is an archive file to go with them and report on
        //     how things are working.
        //
        //Inputs:   None.
        //
        //Outputs:
        //**********************************************************************
        private void CheckStrips()
        {
            // Walks the rows loaded by GetStrips in the same way as CheckTags, but groups by panel
            // and strip name and writes PanelStripArchives.csv with 20 data columns. Each link is
            // checked as a full path, with no archive type, and only CheckForGoodPanelStripLinks
            // runs before a group is printed.
            int step = 0;
            bool fieldsIsBad;
            string fieldsErrorMessage;

            try
            {
                if (recordset.RecordCount() > 0)
                {
                    fieldsIsBad = false;
                    fieldsErrorMessage = "";
                    cmdStop.Enabled = true;

                    recordset.MoveFirst();
                    lngNumberOfFilesMatched = 0;
                    lngSortNumber = 0;
                    // Strips are grouped by panel name and strip name together. A change in either
                    // one closes the group.
                    strPreviousPanelName = recordset.Field("panel_name", ref fieldsIsBad, ref fieldsErrorMessage).ToString();
                    strPreviousStripName = recordset.Field("strip_name", ref fieldsIsBad, ref fieldsErrorMessage).ToString();
                    lngNumberOfRecords = recordset.RecordCount();
                    // Exactly one row per record, since strips add no unlinked rows.
                    QueryResults = new string[lngNumberOfRecords, 26];
                    lngRowPointer = 0;
                    lngRecordsProcessed = 0;
                    // The progress text is set to 0% before the first record.
                    this.lblProgress.Text = "0% of " + recordset.RecordCount().ToString() + " revisions.";
                    dateStartTime = DateAndTime.Now;

                    // write csv header
                    step = 1;
                    // Output mode creates or overwrites the file in the output folder.
                    FileSystem.FileOpen(1, System.IO.Path.Combine(archiveOutputFilePath, @"PanelStripArchives.csv"), OpenMode.Output, OpenAccess.Default, OpenShare.Default, -1);
                    step = 0;
                    // 21 names: Sort, then QueryResults columns 1 to 20.
                    FileSystem.PrintLine(1, "Sort,ProjectName,ProjID,UnitName,UnitID,PanelName,PanelID,StripName,StripID,RevNo,RevID,RevDate,RevDesc,RevBy,JobNumber,ArchiveLink,File,ArchiveBy,ArchiveDateTime,Message,DateOfQuery");
                    recordset.MoveFirst();
                    lngHighlightRow = 0;
                    if ((DorlaRia.Program.main != null))
                    {
                        DorlaRia.Program.main.Status("CHKS:  Checking archive links for panel " + strPreviousPanelName + " strip " + strPreviousStripName);
                    }

                    //  process each record.  One is a strip name, strip id, overview if it exists, the datagraphics if there are any
                    do
                    {
                        // Commas in the panel and strip names become "-" so they cannot split a
                        // CSV field. The group-break test below compares the raw names from the
                        // recordset with the stored previous ones.
                        strPanelName = recordset.Field("panel_name", ref fieldsIsBad, ref fieldsErrorMessage).ToString().Replace(",", "-");

                        strStripName = recordset.Field("strip_name", ref fieldsIsBad, ref fieldsErrorMessage).ToString().Replace(",", "-");

                        strPanelID = recordset.Field("panel_id", ref fieldsIsBad, ref fieldsErrorMessage).ToString();

                        strStripID = recordset.Field("strip_id", ref fieldsIsBad, ref fieldsErrorMessage).ToString();

                        //  revision description
                        if (recordset.Field("rev_desc", ref fieldsIsBad, ref fieldsErrorMessage) != null)
                        {
                            strRevDesc = recordset.Field("rev_desc", ref fieldsIsBad, ref fieldsErrorMessage).ToString().Replace(",", "-");
                        }
                        else
                            strRevDesc = "";

                        //  project name
                        if (recordset.Field("engineer_name", ref fieldsIsBad, ref fieldsErrorMessage) != null)
                        {
                            strProjectName = recordset.Field("engineer_name", ref fieldsIsBad, ref fieldsErrorMessage).ToString();
                        }
                        else
                            strProjectName = asBuiltProjectName;

                        strProjectID = recordset.Field("eng_proj_id", ref fieldsIsBad, ref fieldsErrorMessage).ToString();

                        if (recordset.Field("rev_no", ref fieldsIsBad, ref fieldsErrorMessage) != null)
                        {
                            strRevNo = recordset.Field("rev_no", ref fieldsIsBad, ref fieldsErrorMessage).ToString();
                        }
                        else
                            strRevNo = "";

                        if (recordset.Field("rev_id", ref fieldsIsBad, ref fieldsErrorMessage) != null)
                        {
                            strRevID = recordset.Field("rev_id", ref fieldsIsBad, ref fieldsErrorMessage).ToString();
                        }
                        else
                            strRevID = "";



                        if (recordset.Field("rev_udf_c01", ref fieldsIsBad, ref fieldsErrorMessage) != null)
                        {
                            strJobNumber = recordset.Field("rev_udf_c01", ref fieldsIsBad, ref fieldsErrorMessage).ToString();
                        }
                        else
                            strJobNumber = "";

                        if (recordset.Field("path_file_name", ref fieldsIsBad, ref fieldsErrorMessage) != null)
                        {
                            strArchiveLink = recordset.Field("path_file_name", ref fieldsIsBad, ref fieldsErrorMessage).ToString();
                        }
                        else
                            strArchiveLink = "";

                        if (recordset.Field("rev_date", ref fieldsIsBad, ref fieldsErrorMessage) != null)
                        {
                            try
                            {
                                strRevDate = Convert.ToDateTime(recordset.Field("rev_date", ref fieldsIsBad, ref fieldsErrorMessage)).ToShortDateString();
                            }
                            catch
                            {
                                strRevDate = "# Invalid #";
                            }

                        }
                        else
                        {
                            strRevDate = "";
                        }

                        if (recordset.Field("date_time", ref fieldsIsBad, ref fieldsErrorMessage) != null)
                        {
                            try
                            {
                                // The date_time text is kept in its ToString form; only a failing
                                // ToString gives "# Invalid #".
                                strArchiveDateTime = recordset.Field("date_time", ref fieldsIsBad, ref fieldsErrorMessage).ToString();
                            }
                            catch
                            {
                                strArchiveDateTime = "# Invalid #";
                            }

                        }
                        else
                        {
                            strArchiveDateTime = "";
                        }

                        if (recordset.Field("user_name", ref fieldsIsBad, ref fieldsErrorMessage) != null)
                        {
                            strUserName = recordset.Field("user_name", ref fieldsIsBad, ref fieldsErrorMessage).ToString();
                        }
                        else
                            strUserName = "";

                        if (recordset.Field("rev_create_by", ref fieldsIsBad, ref fieldsErrorMessage) != null)
                        {
                            strRevCreateBy = recordset.Field("rev_create_by", ref fieldsIsBad, ref fieldsErrorMessage).ToString();
                        }
                        else
                            strRevCreateBy = "";

                        // Strip row layout is shifted from the tag layout: 5 panel, 6 panel id, 7
                        // strip, 8 strip id, 9 rev no, 10 rev id, 11 rev date, 12 description, 13
                        // created by, 14 job, 15 link, 16 file, 17 archived by, 18 archive date,
                        // 19 message, 20 query date. CheckForGoodPanelStripLinks and
                        // PrintPanelStripQueryResults use these positions.
                        QueryResults[lngRowPointer, 1] = strProjectName;
                        QueryResults[lngRowPointer, 2] = strProjectID;
                        QueryResults[lngRowPointer, 3] = "Unit " + this.strUnitName;
                        QueryResults[lngRowPointer, 4] = this.strUnitID;
                        QueryResults[lngRowPointer, 5] = strPanelName;
                        QueryResults[lngRowPointer, 6] = strPanelID;
                        QueryResults[lngRowPointer, 7] = strStripName;
                        QueryResults[lngRowPointer, 8] = strStripID;
                        QueryResults[lngRowPointer, 9] = strRevNo;
                        QueryResults[lngRowPointer, 10] = strRevID;
                        QueryResults[lngRowPointer, 11] = strRevDate;
                        QueryResults[lngRowPointer, 12] = strRevDesc;
                        QueryResults[lngRowPointer, 13] = strRevCreateBy;
                        QueryResults[lngRowPointer, 14] = strJobNumber;      //  holds rev_udf_c01
                        QueryResults[lngRowPointer, 15] = strArchiveLink;      //  holds path_file_name
                        QueryResults[lngRowPointer, 17] = strUserName;
                        QueryResults[lngRowPointer, 18] = strArchiveDateTime;
                        QueryResults[lngRowPointer, 20] = cls.clsGlobal.Left(Strings.Format(DateTime.Now, "u"), 10);


                        //  get archive file name
                        if (recordset.Field("path_file_name", ref fieldsIsBad, ref fieldsErrorMessage) != null)
                        {
                            //  test for existence of the archive file
                            step = 4;
                            // path_file_name is a full path, so Dir is given it directly with no
                            // archive folder in front.
                            strMatchedFile = FileSystem.Dir(recordset.Field("path_file_name", ref fieldsIsBad, ref fieldsErrorMessage).ToString(), FileAttribute.Normal);
                            step = 0;
                            // When the file exists, Dir returns its bare name, so the file column
                            // shows only the name and not the full link.
                            if (string.IsNullOrEmpty(strMatchedFile))
                            {
                                strMatchedFile = "MISSING";
                            }
                        }
                        else
                        {
                            strMatchedFile = "";    //  no nothing, not even an archive link for the report
                        }

                        QueryResults[lngRowPointer, 16] = strMatchedFile;

                        if ((strMatchedFile == "MISSING"))
                        {
                            strMessage = "Broken archive link.";
                        }
                        else if ((strMatchedFile == ""))
                        {
                            strMessage = "No archive link.";
                        }
                        else
                        {
                            strMessage = "Good archive link.";
                        }
                        // Strip messages go in column 19 instead of 17.
                        QueryResults[lngRowPointer, 19] = strMessage;

                        //  get next record now so's we can check EOF above.
                        recordset.MoveNext();
                        if (!(recordset.EOF()))
                        {
                            //  decide if we have to print previous record's result if this is the first time through or we've read past the end
                            if ((recordset.Field("panel_name", ref fieldsIsBad, ref fieldsErrorMessage).ToString() != strPreviousPanelName |
                                recordset.Field("strip_name", ref fieldsIsBad, ref fieldsErrorMessage).ToString() != strPreviousStripName))
                            {
                                lngNumberOfRows = lngRowPointer + 1;    //  size of the result array for this strip
                                // The previous names move to the next strip before the good-link
                                // check, so its status lines and the one below name the strip that
                                // starts next.
                                strPreviousPanelName = recordset.Field("panel_name", ref fieldsIsBad, ref fieldsErrorMessage).ToString();
                                strPreviousStripName = recordset.Field("strip_name", ref fieldsIsBad, ref fieldsErrorMessage).ToString();
                                // Unlike tags, strips do no unlinked, superseded or wrong-rev
                                // checks. Only the good-link cross check runs.
                                CheckForGoodPanelStripLinks();

                                PrintPanelStripQueryResults();
                                // Reset because PrintPanelStripQueryResults left lngRowPointer at
                                // lngNumberOfRows.
                                lngRowPointer = 0;
                                if ((DorlaRia.Program.main != null))
                                {
                                    DorlaRia.Program.main.Status("CHKS:  Checking archive links for panel " + strPreviousPanelName + " strip " + strPreviousStripName);
                                }
                            }
                            else
                            {
                                lngRowPointer += 1;
                            }

                            //  make sure we don't have too many tags to show
                            lngHighlightRow += 1;
                            // Same test as in CheckTags: the branch runs only once the check has
                            // passed the rows held in the grid.
                            if ((lngHighlightRow > entitiesDataGridView.Rows.Count - 1))
                            {
                                //  format the list item string and display it


                                string tempPanelID = "000" + recordset.Field("panel_id", ref fieldsIsBad, ref fieldsErrorMessage).ToString();
                                tempPanelID = cls.clsGlobal.Right(tempPanelID, 6);

                                string tempPanelName = recordset.Field("panel_name", ref fieldsIsBad, ref fieldsErrorMessage).ToString() + "                      ";
                                tempPanelName = cls.clsGlobal.Left(tempPanelName, 24);

                                strListItem = tempPanelID + "   " + tempPanelName;

                                string tempStripID = "000" + recordset.Field("strip_id", ref fieldsIsBad, ref fieldsErrorMessage).ToString();
                                tempStripID = cls.clsGlobal.Right(tempStripID, 6);

                                string tempStripName = recordset.Field("strip_name", ref fieldsIsBad, ref fieldsErrorMessage).ToString() + "                      ";
                                tempStripName = cls.clsGlobal.Left(tempStripName, 24);

                                strListItem = tempStripID + "   " + tempStripName;

                                if (recordset.Field("rev_no", ref fieldsIsBad, ref fieldsErrorMessage) != null)
                                    strListItem = strListItem + "    ";
                                else
                                {
                                    strListItem = cls.clsGlobal.Right("    " + recordset.Field("rev_no", ref fieldsIsBad, ref fieldsErrorMessage).ToString(), 4);
                                }
                                strListItem = strListItem + "    " + cls.clsGlobal.Left(recordset.Field("engineer_name", ref fieldsIsBad, ref fieldsErrorMessage).ToString() + "                 ", 20);
                                strListItem = strListItem + "   " + recordset.Field("path_file_name", ref fieldsIsBad, ref fieldsErrorMessage).ToString();

                                    int counter = this.entitiesDataGridView.Rows.Add();
                                    this.entitiesDataGridView.Rows[counter].Cells[this.entitiesDataGridView.Columns[EntityDataGridViewColumns.LoopIdCol.ToString()].Index].Value = "1 xxx";

                                lngFirstRowDisplayed += 1;
                                lngLastRowDisplayed += 1;

                                if (lngLastRowDisplayed > 0)
                                {
                                    lblRecords.Text = "Records " + lngFirstRowDisplayed + " to " + lngLastRowDisplayed + " of " + recordset.RecordCount() + " shown.";
                                }
                            }
                        }
                        else
                        {
                            //  the last strip's results, as for the last tag
                            lngNumberOfRows = lngRowPointer + 1;
                            // The last group is closed without moving the previous names.
                            CheckForGoodPanelStripLinks();
                            PrintPanelStripQueryResults();
                        }

                        //  reset the record counter
                        lngRecordsProcessed += 1;
                        lblProgress.BringToFront();
                        // The percentage is rounded the same way as for tags.
                        int percent = Convert.ToInt16(lngRecordsProcessed / (double)lngNumberOfRecords * 100);
                        this.lblProgress.Text = percent.ToString() + "% of " + lngNumberOfRecords.ToString() + " revisions.";
                        this.progressBar.Value = percent;
                        Application.DoEvents();
                        // Stop is handled as in CheckTags, and the file is closed part-way.
                        if ((bolStopTheReport))
                        {
                            cmdStop.Enabled = false;
                            cmdReport.Enabled = true;
                            cboUnit.Enabled = true;
                            if ((DorlaRia.Program.main != null))
                            {
                                DorlaRia.Program.main.Cursor = Cursors.Default;
                            }
                            lblProgress.Text = "### Report stopped ###";

                            dateEndTime = DateAndTime.Now;
                            if ((dateEndTime - dateStartTime).TotalSeconds > 60)
                            {
                                lngMinutes = Convert.ToInt32(Convert.ToInt32((dateEndTime - dateStartTime).TotalSeconds) / 60);
                                lngSeconds = Convert.ToInt32((dateEndTime - dateStartTime).TotalSeconds) % 60;
                            }
                            else
                            {
                                lngMinutes = 0;
                                lngSeconds = Convert.ToInt32((dateEndTime - dateStartTime).TotalSeconds);
                            }
                            if ((DorlaRia.Program.main != null))
                            {
                                DorlaRia.Program.main.Status("REPT:  Report stopped by the user after " + lngMinutes + "m " + lngSeconds + "s");
                            }

                            FileSystem.FileClose(new int[] { 1 });

                            return;
                            //  the event that sets this boolean to stop looping will call the event to restore theDisplay controls...
                        }
                    } while (!(recordset.EOF()));       //  end of loop on recordset

                    if ((DorlaRia.Program.main != null))
                    {
                        DorlaRia.Program.main.Cursor = Cursors.Default;
                    }
                    cmdStop.Enabled = false;
                    cmdReport.Enabled = true;
                    cboUnit.Enabled = true;
                    dateEndTime = DateAndTime.Now;
                    if ((dateEndTime - dateStartTime).TotalSeconds > 60)
                    {
                        lngMinutes = Convert.ToInt32(Convert.ToInt32((dateEndTime - dateStartTime).TotalSeconds) / 60);
                        lngSeconds = Convert.ToInt32((dateEndTime - dateStartTime).TotalSeconds) % 60;
                    }
                    else
                    {
                        lngMinutes = 0;
                        lngSeconds = Convert.ToInt32((dateEndTime - dateStartTime).TotalSeconds);
                    }
                    if ((DorlaRia.Program.main != null))
                    {
                        DorlaRia.Program.main.Status("CHKS:  Checked archives for " + recordset.RecordCount().ToString() + " revisions in " + lngMinutes + "m " + lngSeconds + "s");
                    }
                    FileSystem.FileClose(new int[] { 1 });


                }
                else
                {
                    // Empty recordset: no file is opened.
                    lblProgress.Text = "";
                    cmdStop.Enabled = false;
                    cboUnit.Enabled = true;
                    MessageBox.Show("There are no strip archives in that unit.");
                    if ((DorlaRia.Program.main != null))
                    {
                        DorlaRia.Program.main.Cursor = Cursors.Default;
                    }
                }

            }
            catch (Exception ex)
            {
                // step 1 means the output file failed to open; step 4 means a Dir call on
                // path_file_name failed.
                if (step == 1)
                {
                    cmdReport.Enabled = true;
                    cmdStop.Enabled = false;
                    if ((DorlaRia.Program.main != null))
                    {
                        DorlaRia.Program.main.Cursor = Cursors.Default;
                        DorlaRia.Program.main.Status("ARCS:  Can't open output file: " + Information.Err().Description);
                        DorlaRia.Program.main.StatusLabel("Status: ");
                    }
                    MessageBox.Show("Can't open the output file.", "Output", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                else if (step == 4)
                {
                    fieldsIsBad = false;
                    fieldsErrorMessage = "";
                    if ((DorlaRia.Program.main != null))
                    {
                        DorlaRia.Program.main.Cursor = Cursors.Default;
                        DorlaRia.Program.main.Status("ARCT:  Can't open archive file folder: " + Information.Err().Description);
                        DorlaRia.Program.main.StatusLabel("Status: ");
                    }
                    // The message reads path_file_name from the recordset's current row, the one
                    // whose search failed.
                    MessageBox.Show("Network error: can't open the folder for " + recordset.Field("path_file_name", ref fieldsIsBad, ref fieldsErrorMessage).ToString());
                    FileSystem.FileClose(new int[] { 1 });
                }
                else
                {
                    if ((DorlaRia.Program.main != null))
                    {
                        DorlaRia.Program.main.Status("Check strips - error: " + ex.Message);
                    }
                    FileSystem.FileClose(new int[] { 1 });
                }
            }
        }

        //**********************************************************************
        //Purpose: To check the good links in the record matrix for any
        //     strips that refer to any others that don't.
        //
        //Inputs:  None - uses an array of panel strip query results.
        //
        //Outputs:
        //**********************************************************************
        private void CheckForGoodPanelStripLinks()
        {
            // Same cross-check as CheckForGoodTagLinks, using the strip column positions.
            lngLoopCounter1 = 0;
            for (; !(lngLoopCounter1 > lngNumberOfRows - 1); lngLoopCounter1++)
            {
                if (this.QueryResults[lngLoopCounter1, 19] == "Broken archive link." || this.QueryResults[lngLoopCounter1, 19] == "No archive link.")
                {
                    for (int loopCounter2 = 0; loopCounter2 <= this.lngNumberOfRows - 1; loopCounter2++)
                    {
                        // The columns are shifted for strips: 9 is rev no, 11 is rev date and 19
                        // is the message.
                        if (this.QueryResults[loopCounter2, 9] == this.QueryResults[lngLoopCounter1, 9] && this.QueryResults[loopCounter2, 1] != this.QueryResults[lngLoopCounter1, 1] && this.QueryResults[loopCounter2, 19] == "Good archive link.")
                        {
                            if (this.QueryResults[lngLoopCounter1, 11] == this.QueryResults[loopCounter2, 11])   //  the rev_date is the same on the entity that's missing a link as the one with a good link, i.e., they're the same revision that the panel strip library is interested in.
                            {
                                if (this.QueryResults[lngLoopCounter1, 19] == "Broken archive link.")
                                {
                                    this.QueryResults[lngLoopCounter1, 19] = "This revision has a BROKEN archive link but project " + this.QueryResults[loopCounter2, 1] + " has a good archive link for this rev.";
                                }
                                if (this.QueryResults[lngLoopCounter1, 19] == "No archive link.")
                                {
                                    this.QueryResults[lngLoopCounter1, 19] = "This revision has no archive link but project " + this.QueryResults[loopCounter2, 1] + " has a good archive link for this rev.";
                                }
                            }
                            else        //  the project has a revision with a rev_date on this entity that's not the same as what appears in the main database, even if the rev numbers are the same.
                            {
                                this.QueryResults[lngLoopCounter1, 19] = "This revision has no archive file and two projects have used the same revision for different purposes.";
                                this.QueryResults[loopCounter2, 19] = this.QueryResults[loopCounter2, 19] + " Two projects have used the same revision for different purposes.";
                            }

                            //  tell them what has happened
                            if ((DorlaRia.Program.main != null))
                            {
                                // When this runs at a group break, strPreviousStripName already
                                // names the next strip.
                                DorlaRia.Program.main.Status("CHKS:  Found a GOOD archive link for strip " + this.strPreviousStripName + " in project " + this.QueryResults[loopCounter2, 1]);
                            }
                        }
                    }
                }
            }
        }
        #endregion

        //********************************************************
        //  Loop
        //********************************************************
        #region " Loops "

        //**********************************************************************
        //Purpose: To retrieve the Loops from the database, check if there
        //     is an archive file to go with them and report on
        //     how things are working.
        //
        //Inputs:   None.
        //
        //Outputs:
        //**********************************************************************
        private void CheckLoops()
        {
            // Walks the rows loaded by GetLoops in the same way as CheckTags, grouped by
            // loop_name, and writes LoopArchives.csv in the tag column layout. Each link is
            // checked as a full path, and only CheckForGoodLoopLinks runs before a group is
            // printed.
            int step = 0;
            bool fieldsIsBad;
            string fieldsErrorMessage;

            try
            {
                if (recordset.RecordCount() > 0)
                {
                    fieldsIsBad = false;
                    fieldsErrorMessage = "";
                    cmdStop.Enabled = true;

                    recordset.MoveFirst();
                    lngNumberOfFilesMatched = 0;
                    lngSortNumber = 0;
                    // Loops are grouped on loop_name. The query orders by loop_name so each loop's
                    // rows come together.
                    strPreviousLoopName = recordset.Field("loop_name", ref fieldsIsBad, ref fieldsErrorMessage).ToString();
                    lngNumberOfRecords = recordset.RecordCount();
                    // One row per record, as for strips.
                    QueryResults = new string[lngNumberOfRecords, 26];
                    lngRowPointer = 0;
                    lngRecordsProcessed = 0;
                    this.lblProgress.Text = "0% of " + recordset.RecordCount().ToString() + " revisions.";
                    dateStartTime = DateAndTime.Now;

                    // write csv header
                    step = 1;
                    FileSystem.FileOpen(1, System.IO.Path.Combine(archiveOutputFilePath, @"LoopArchives.csv"), OpenMode.Output, OpenAccess.Default, OpenShare.Default, -1);
                    step = 0;
                    // 19 names, the same count as the tag header, with loop name and ID in place
                    // of tag name and ID.
                    FileSystem.PrintLine(1, "Sort,ProjectName,ProjID,UnitName,UnitID,LoopName,LoopID,RevNo,RevID,RevDate,RevDesc,RevBy,JobNumber,ArchiveLink,File,ArchiveBy,ArchiveDateTime,Message,DateOfQuery");

                    recordset.MoveFirst();
                    lngHighlightRow = 0;
                    if ((DorlaRia.Program.main != null))
                    {
                        DorlaRia.Program.main.Status("CHKL:  Checking archive links for loop " + strPreviousLoopName);
                    }

                    //  process each record.  
                    do
                    {
                        //  revision description
                        if (recordset.Field("rev_desc", ref fieldsIsBad, ref fieldsErrorMessage) != null)
                        {
                            strRevDesc = recordset.Field("rev_desc", ref fieldsIsBad, ref fieldsErrorMessage).ToString().Replace(",", "-");
                        }
                        else
                            strRevDesc = "";

                        //  project name
                        if (recordset.Field("engineer_name", ref fieldsIsBad, ref fieldsErrorMessage) != null)
                        {
                            strProjectName = recordset.Field("engineer_name", ref fieldsIsBad, ref fieldsErrorMessage).ToString();
                        }
                        else
                            strProjectName = asBuiltProjectName;

                        strProjectID = recordset.Field("eng_proj_id", ref fieldsIsBad, ref fieldsErrorMessage).ToString();

                        strLoopName = recordset.Field("loop_name", ref fieldsIsBad, ref fieldsErrorMessage).ToString();

                        strLoopID = recordset.Field("loop_id", ref fieldsIsBad, ref fieldsErrorMessage).ToString();


                        if (recordset.Field("rev_udf_c01", ref fieldsIsBad, ref fieldsErrorMessage) != null)
                        {
                            strJobNumber = recordset.Field("rev_udf_c01", ref fieldsIsBad, ref fieldsErrorMessage).ToString();
                        }
                        else
                            strJobNumber = "";

                        if (recordset.Field("rev_no", ref fieldsIsBad, ref fieldsErrorMessage) != null)
                        {
                            strRevNo = recordset.Field("rev_no", ref fieldsIsBad, ref fieldsErrorMessage).ToString();
                        }
                        else
                            strRevNo = "";

                        if (recordset.Field("rev_id", ref fieldsIsBad, ref fieldsErrorMessage) != null)
                        {
                            strRevID = recordset.Field("rev_id", ref fieldsIsBad, ref fieldsErrorMessage).ToString();
                        }
                        else
                            strRevID = "";

                        if (recordset.Field("path_file_name", ref fieldsIsBad, ref fieldsErrorMessage) != null)
                        {
                            strArchiveLink = recordset.Field("path_file_name", ref fieldsIsBad, ref fieldsErrorMessage).ToString();
                        }
                        else
                            strArchiveLink = "";

                        if (recordset.Field("user_name", ref fieldsIsBad, ref fieldsErrorMessage) != null)
                        {
                            strUserName = recordset.Field("user_name", ref fieldsIsBad, ref fieldsErrorMessage).ToString();
                        }
                        else
                            strUserName = "";

                        if (recordset.Field("rev_date", ref fieldsIsBad, ref fieldsErrorMessage) != null)
                        {
                            try
                            {
                                strRevDate = Convert.ToDateTime(recordset.Field("rev_date", ref fieldsIsBad, ref fieldsErrorMessage)).ToShortDateString();
                            }
                            catch
                            {
                                strRevDate = "# Invalid #";
                            }

                        }
                        else
                        {
                            strRevDate = "";
                        }

                        if (recordset.Field("date_time", ref fieldsIsBad, ref fieldsErrorMessage) != null)
                        {
                            try
                            {
                                strArchiveDateTime = recordset.Field("date_time", ref fieldsIsBad, ref fieldsErrorMessage).ToString();
                            }
                            catch
                            {
                                strArchiveDateTime = "# Invalid #";
                            }

                        }
                        else
                        {
                            strArchiveDateTime = "";
                        }

                        if (recordset.Field("rev_create_by", ref fieldsIsBad, ref fieldsErrorMessage) != null)
                        {
                            strRevCreateBy = recordset.Field("rev_create_by", ref fieldsIsBad, ref fieldsErrorMessage).ToString();
                        }
                        else
                            strRevCreateBy = "";

                        // The loop row layout matches the tag layout, with loop name and id in
                        // columns 5 and 6. The same 17/18 message and date positions apply.
                        QueryResults[lngRowPointer, 1] = strProjectName;
                        QueryResults[lngRowPointer, 2] = strProjectID;
                        QueryResults[lngRowPointer, 3] = "Unit " + this.strUnitName;
                        QueryResults[lngRowPointer, 4] = this.strUnitID;
                        QueryResults[lngRowPointer, 5] = strLoopName;
                        QueryResults[lngRowPointer, 6] = strLoopID;
                        QueryResults[lngRowPointer, 7] = strRevNo;
                        QueryResults[lngRowPointer, 8] = strRevID;
                        QueryResults[lngRowPointer, 9] = strRevDate;
                        QueryResults[lngRowPointer, 10] = strRevDesc;
                        QueryResults[lngRowPointer, 11] = strRevCreateBy;
                        QueryResults[lngRowPointer, 12] = strJobNumber;
                        QueryResults[lngRowPointer, 13] = strArchiveLink;
                        QueryResults[lngRowPointer, 15] = strUserName;
                        QueryResults[lngRowPointer, 16] = strArchiveDateTime;
                        QueryResults[lngRowPointer, 18] = cls.clsGlobal.Left(Strings.Format(DateTime.Now, "u"), 10);


                        //  get archive file name
                        if (recordset.Field("path_file_name", ref fieldsIsBad, ref fieldsErrorMessage) != null)
                        {
                            //  test for existence of the archive file
                            step = 4;
                            // path_file_name is a full path, so Dir gets it with no folder in
                            // front; the result is the bare name or "".
                            strMatchedFile = FileSystem.Dir(recordset.Field("path_file_name", ref fieldsIsBad, ref fieldsErrorMessage).ToString(), FileAttribute.Normal);
                            step = 0;
                            if (string.IsNullOrEmpty(strMatchedFile))
                            {
                                strMatchedFile = "MISSING";
                            }
                        }
                        else
                        {
                            strMatchedFile = "";    //  no nothing, not even an archive link for the report
                        }

                        QueryResults[lngRowPointer, 14] = strMatchedFile;

                        if ((strMatchedFile == "MISSING"))
                        {
                            strMessage = "Broken archive link.";
                        }
                        else if ((strMatchedFile == ""))
                        {
                            strMessage = "No archive link.";
                        }
                        else
                        {
                            strMessage = "Good archive link.";
                        }
                        QueryResults[lngRowPointer, 17] = strMessage;

                        //  get next record now so's we can check EOF above.
                        recordset.MoveNext();
                        if (!(recordset.EOF()))
                        {
                            //  decide if we have to print previous record's result if this is the first time through or we've read past the end
                            if ((recordset.Field("loop_name", ref fieldsIsBad, ref fieldsErrorMessage).ToString() != strPreviousLoopName))
                            {
                                lngNumberOfRows = lngRowPointer + 1;
                                // Moved before the good-link check, so its status line names the
                                // next loop.
                                strPreviousLoopName = recordset.Field("loop_name", ref fieldsIsBad, ref fieldsErrorMessage).ToString();
                                CheckForGoodLoopLinks();

                                PrintLoopQueryResults();
                                // Reset because PrintLoopQueryResults left lngRowPointer at
                                // lngNumberOfRows.
                                lngRowPointer = 0;
                                if ((DorlaRia.Program.main != null))
                                {
                                    DorlaRia.Program.main.Status("CHKL:  Checking archive links for loop " + strPreviousLoopName);
                                }
                            }
                            else
                            {
                                lngRowPointer += 1;
                            }

                            //  make sure we don't have too many tags to show
                            lngHighlightRow += 1;
                            // As in CheckTags, this runs only past the rows held in the grid.
                            if ((lngHighlightRow > entitiesDataGridView.Rows.Count - 1))
                            {
                                //  format the list item string and display it
                                strListItem = cls.clsGlobal.Right("000" + recordset.Field("loop_id", ref fieldsIsBad, ref fieldsErrorMessage).ToString(), 7) + "       " + cls.clsGlobal.Left(recordset.Field("loop_name", ref fieldsIsBad, ref fieldsErrorMessage).ToString() + "                      ", 24);
                                if (recordset.Field("rev_no", ref fieldsIsBad, ref fieldsErrorMessage) == null)
                                    strListItem = strListItem + "    ";
                                else
                                {
                                    strListItem = strListItem + cls.clsGlobal.Right("    " + recordset.Field("rev_no", ref fieldsIsBad, ref fieldsErrorMessage).ToString(), 5);
                                }
                                strListItem = strListItem + cls.clsGlobal.Left(recordset.Field("engineer_name", ref fieldsIsBad, ref fieldsErrorMessage).ToString() + "                 ", 20);
                                strListItem = strListItem + "         " + recordset.Field("path_file_name", ref fieldsIsBad, ref fieldsErrorMessage).ToString();

                                    int counter = this.entitiesDataGridView.Rows.Add();
                                    this.entitiesDataGridView.Rows[counter].Cells[this.entitiesDataGridView.Columns[EntityDataGridViewColumns.LoopIdCol.ToString()].Index].Value = "2 xxx";

                                lngFirstRowDisplayed += 1;
                                lngLastRowDisplayed += 1;

                                if (lngLastRowDisplayed > 0)
                                {
                                    lblRecords.Text = "Records " + lngFirstRowDisplayed.ToString() + " to " + lngLastRowDisplayed.ToString() + " of " + recordset.RecordCount().ToString() + " shown.";
                                }
                            }
                        }
                        else
                        {
                            //  the last loop's results, as for the last tag
                            lngNumberOfRows = lngRowPointer + 1;
                            // The final loop group is closed without moving strPreviousLoopName.
                            CheckForGoodLoopLinks();
                            PrintLoopQueryResults();
                        }

                        //  reset the record counter
                        lngRecordsProcessed += 1;
                        lblProgress.BringToFront();
                        // The percentage is rounded the same way as for tags.
                        int percent = Convert.ToInt16(lngRecordsProcessed / (double)lngNumberOfRecords * 100);
                        this.lblProgress.Text = percent + "% of " + lngNumberOfRecords + " revisions.";
                        this.progressBar.Value = percent;
                        Application.DoEvents();
                        if ((bolStopTheReport))
                        {
                            cmdStop.Enabled = false;
                            cmdReport.Enabled = true;
                            cboUnit.Enabled = true;
                            if ((DorlaRia.Program.main != null))
                            {
                                DorlaRia.Program.main.Cursor = Cursors.Default;
                            }
                            lblProgress.Text = "### Report stopped ###";

                            dateEndTime = DateAndTime.Now;
                            if ((dateEndTime - dateStartTime).TotalSeconds > 60)
                            {
                                lngMinutes = Convert.ToInt32(Convert.ToInt32((dateEndTime - dateStartTime).TotalSeconds) / 60);
                                lngSeconds = Convert.ToInt32((dateEndTime - dateStartTime).TotalSeconds) % 60;
                            }
                            else
                            {
                                lngMinutes = 0;
                                lngSeconds = Convert.ToInt32((dateEndTime - dateStartTime).TotalSeconds);
                            }
                            if ((DorlaRia.Program.main != null))
                            {
                                DorlaRia.Program.main.Status("REPT:  Report stopped by the user after " + lngMinutes.ToString() + "m " + lngSeconds + "s");
                            }

                            FileSystem.FileClose(new int[] { 1 });

                            return;
                            //  the event that sets this boolean to stop looping will call the event to restore theDisplay controls...
                        }
                    } while (!(recordset.EOF()));       //  end of loop on recordset

                    if ((DorlaRia.Program.main != null))
                    {
                        DorlaRia.Program.main.Cursor = Cursors.Default;
                    }
                    cmdStop.Enabled = false;
                    cmdReport.Enabled = true;
                    cboUnit.Enabled = true;
                    dateEndTime = DateAndTime.Now;
                    if ((dateEndTime - dateStartTime).TotalSeconds > 60)
                    {
                        lngMinutes = Convert.ToInt32(Convert.ToInt32((dateEndTime - dateStartTime).TotalSeconds) / 60);
                        lngSeconds = Convert.ToInt32((dateEndTime - dateStartTime).TotalSeconds) % 60;
                    }
                    else
                    {
                        lngMinutes = 0;
                        lngSeconds = Convert.ToInt32((dateEndTime - dateStartTime).TotalSeconds);
                    }
                    if ((DorlaRia.Program.main != null))
                    {
                        DorlaRia.Program.main.Status("CHKL:  Checked archives for " + recordset.RecordCount().ToString() + " revisions in " + lngMinutes.ToString() + "m " + lngSeconds.ToString() + "s");
                    }
                    FileSystem.FileClose(new int[] { 1 });

                }
                else
                {
                    lblProgress.Text = "";
                    cmdStop.Enabled = false;
                    cboUnit.Enabled = true;
                    MessageBox.Show("There are no loop archives in that unit.");
                    if ((DorlaRia.Program.main != null))
                    {
                        DorlaRia.Program.main.Cursor = Cursors.Default;
                    }
                }

            }
            catch (Exception ex)
            {
                // Same step codes as the other checks. The status prefixes here are "ARCL" for the
                // file and "ARCT" for the folder.
                if (step == 1)
                {
                    cmdReport.Enabled = true;
                    cmdStop.Enabled = false;
                    if ((DorlaRia.Program.main != null))
                    {
                        DorlaRia.Program.main.Cursor = Cursors.Default;
                        DorlaRia.Program.main.Status("ARCL:  Can't open output file: " + Information.Err().Description);
                        DorlaRia.Program.main.StatusLabel("Status: ");
                    }
                    MessageBox.Show("Can't open the output file.", "Output", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                else if (step == 4)
                {
                    fieldsIsBad = false;
                    fieldsErrorMessage = "";
                    if ((DorlaRia.Program.main != null))
                    {
                        DorlaRia.Program.main.Cursor = Cursors.Default;
                        DorlaRia.Program.main.Status("ARCT:  Can't open archive file folder: " + Information.Err().Description);
                        DorlaRia.Program.main.StatusLabel("Status: ");
                    }
                    MessageBox.Show("Network error: can't open the folder for " + recordset.Field("path_file_name", ref fieldsIsBad, ref fieldsErrorMessage).ToString() + ".", "Network Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    FileSystem.FileClose(new int[] { 1 });
                }
                else
                {
                    if ((DorlaRia.Program.main != null))
                    {
                        DorlaRia.Program.main.Status("Check loops - error: " + ex.Message);
                    }
                    FileSystem.FileClose(new int[] { 1 });
                }
            }
        }

        //**********************************************************************
        //Purpose: To check the good links in the record matrix for any
        //     loops that refer to any others that don't.
        //
        //Inputs:  None - uses an array of loop query results.
        //
        //Outputs:
        //**********************************************************************
        private void CheckForGoodLoopLinks()
        {
            // Same cross-check as CheckForGoodTagLinks. Loops share the tag column layout, so rev
            // no is column 7, rev date column 9 and the message column 17.
            lngLoopCounter1 = 0;
            for (; !(lngLoopCounter1 > lngNumberOfRows - 1); lngLoopCounter1++)
            {
                if (this.QueryResults[lngLoopCounter1, 17] == "Broken archive link." || this.QueryResults[lngLoopCounter1, 17] == "No archive link.")
                {
                    for (int loopCounter2 = 0; loopCounter2 <= this.lngNumberOfRows - 1; loopCounter2++)
                    {
                        if (this.QueryResults[loopCounter2, 7] == this.QueryResults[lngLoopCounter1, 7] && this.QueryResults[loopCounter2, 1] != this.QueryResults[lngLoopCounter1, 1] && this.QueryResults[loopCounter2, 17] == "Good archive link.")
                        {
                            if (this.QueryResults[lngLoopCounter1, 9] == this.QueryResults[loopCounter2, 9])   //  the rev_date is the same on the entity that's missing a link as the one with a good link, i.e., they're the same revision that the loop library is interested in.
                            {
                                if (this.QueryResults[lngLoopCounter1, 17] == "Broken archive link.")
                                {
                                    this.QueryResults[lngLoopCounter1, 17] = "This revision has a BROKEN archive link but project " + this.QueryResults[loopCounter2, 1] + " has a good archive link for this rev.";
                                }
                                if (this.QueryResults[lngLoopCounter1, 17] == "No archive link.")
                                {
                                    this.QueryResults[lngLoopCounter1, 17] = "This revision has no archive link but project " + this.QueryResults[loopCounter2, 1] + " has a good archive link for this rev.";
                                }
                            }
                            else        //  the project has a revision with a rev_date on this entity that's not the same as what appears in the main database, even if the rev numbers are the same.
                            {
                                this.QueryResults[lngLoopCounter1, 17] = "This revision has no archive file and two projects have used the same revision for different purposes.";
                                this.QueryResults[loopCounter2, 17] = this.QueryResults[loopCounter2, 17] + " Two projects have used the same revision for different purposes.";
                            }

                            //  tell them what has happened
                            if ((DorlaRia.Program.main != null))
                            {
                                // At a group break, strPreviousLoopName already names the next
                                // loop.
                                DorlaRia.Program.main.Status("CHKL:  Found a GOOD archive link for loop " + this.strPreviousLoopName + " in project " + this.QueryResults[loopCounter2, 1]);
                            }
                        }
                    }
                }
            }

        }
        #endregion

        //********************************************************
        //  GET Things  
        //********************************************************

        #region "  Get Things  "

        private void optStrips_CheckedChanged(object sender, EventArgs e)
        {
            // The handler does not test optStrips.Checked, so it also runs when Strips is
            // unchecked because another option was chosen.
            cmdGetEntities.Text = "Get Strips";
            cmdGetEntities.Visible = true;

            //  reporting archive files without links only applies to tags
            this.chkReportFilesWithoutLinks.Checked = false;
            // The unlinked-files option is turned off and locked, since only CheckTags produces
            // unlinked rows and PrintPanelStripQueryResults has no filter for them.
            this.chkReportFilesWithoutLinks.Enabled = false;


            // Rows from another entity type are cleared, and only the panel and strip columns are
            // shown next to rev, project and link.
            entitiesDataGridView.Rows.Clear();
            entitiesDataGridView.Columns[EntityDataGridViewColumns.TagIDCol.ToString()].Visible = false;
            entitiesDataGridView.Columns[EntityDataGridViewColumns.TagNameCol.ToString()].Visible = false;
            entitiesDataGridView.Columns[EntityDataGridViewColumns.LoopCol.ToString()].Visible = false;
            entitiesDataGridView.Columns[EntityDataGridViewColumns.LoopIdCol.ToString()].Visible = false;
            entitiesDataGridView.Columns[EntityDataGridViewColumns.PanelIdCol.ToString()].Visible = true;
            entitiesDataGridView.Columns[EntityDataGridViewColumns.PanelNameCol.ToString()].Visible = true;
            entitiesDataGridView.Columns[EntityDataGridViewColumns.StripIDCol.ToString()].Visible = true;
            entitiesDataGridView.Columns[EntityDataGridViewColumns.StripNameCol.ToString()].Visible = true;
            lblRecords.Text = "";
            try
            {
                // Switching entity type closes the shared recordset, so Analyze cannot run on rows
                // fetched for another entity type.
                recordset.Close();
            }
            catch
            {

            }
        }

        /// <summary>
        /// Queries strips and their revisions into the shared recordset, shows up to 30000 of them
        /// in the grid, and enables Analyze on success. The cursor is left after the last shown
        /// row; CheckStrips moves to the first row before reading.
        /// </summary>
        private void GetStrips()
        {
            entitiesDataGridView.Rows.Clear();

            int step = 0;

            try
            {
                // Earlier rows are closed first, and a Close on a recordset that is already closed
                // is ignored.
                recordset.Close();
            }
            catch
            {
            }

            // Analyze stays off unless this query succeeds.
            cmdReport.Enabled = false;
            string showMessage = "Retrieving panel strips and archive links for unit " + strUnitName + "....";

            if ((DorlaRia.Program.main != null))
            {
                DorlaRia.Program.main.Status(showMessage);
                DorlaRia.Program.main.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            }

            // "(+)" is Oracle's outer-join marker. Strips without a drawing, revision or stored
            // file are still returned, with nulls in those columns.
            strConnString = "SELECT  panel.panel_id, panel_strip.strip_id, panel.panel_name, panel_strip.strip_name, revision.rev_no," +
            " revision.rev_id, revision.rev_udf_c01, save_revision_store.path_file_name, engineer_name," +
            " revision.rev_date, revision.rev_create_by, save_revision_store.date_time, save_revision_store.user_name," +
            " panel.eng_proj_id, revision.rev_desc" +
            " FROM    panel, panel_strip, revision, drawing, save_revision_store, engineering_project" +
            " WHERE   panel.panel_id = panel_strip.panel_id" +
            " AND     panel.panel_category_id<>4" +
            " AND     panel_strip.panel_id=drawing.dwg_key1_id(+)" +
            " AND     panel_strip.strip_id=drawing.dwg_key2_id(+)" +
            " AND     drawing.dwg_id=revision.dwg_id(+)" +
            " AND     revision.dwg_id=save_revision_store.dwg_id(+)" +
            " AND     revision.rev_id=save_revision_store.rev_id(+)" +
            " AND     panel_strip.eng_proj_id=engineering_project.eng_proj_id" +
            " AND     revision.rev_no not like ' ' ";

            // The unit condition is added only when a unit name is chosen. The empty first combo
            // entry therefore means all units.
            if ((!string.IsNullOrEmpty(strUnitName)))
            {
                // strUnitID goes into the SQL as text; it comes from the unit_id values of the
                // unit query.
                strConnString = strConnString + "AND    panel_strip.unit_id = " + strUnitID + " ";
            }

            if ((!string.IsNullOrEmpty(txtFilter.Text)))
            {
                // The filter is upper-cased and used with LIKE, so the user may type % and _
                // wildcards. Single quotes are doubled to keep the SQL literal intact.
                txtFilter.Text = txtFilter.Text.ToUpper();
                strConnString = strConnString + "AND    panel_strip.strip_name like '" + txtFilter.Text.Replace("'", "''") + "' ";
            }

            // Revisions are listed newest first within each strip. The group-break logic in
            // CheckStrips depends on panel and strip being the leading sort keys.
            strConnString += "ORDER   BY panel.panel_name, panel_strip.strip_name, revision.rev_id DESC, engineer_name";

            try
            {
                step = 1;
                bool fieldsIsBad = false;
                string fieldsErrorMessage = "";
                // The shared connection is passed as a DbConnection.
                recordset.Open(strConnString, this.dbConnection, ref fieldsIsBad, ref fieldsErrorMessage);      //  Retrieve panel strips with their archives
                step = 0;

                if ((DorlaRia.Program.main != null))
                {
                    DorlaRia.Program.main.Append("retrieved " + recordset.RecordCount() + " revisions.");
                }
                lblProgress.Text = "0% of " + recordset.RecordCount() + " revisions.";

                // The displayed window starts at 1, and the loop below raises its end to the
                // number of rows added.
                lngFirstRowDisplayed = 1;
                lngLastRowDisplayed = 0;

                if (recordset.RecordCount() > 0)
                {
                    // At most 30000 rows are shown in the grid. CheckStrips still walks the whole
                    // recordset.
                    for (lngLoopCounter1 = 1; lngLoopCounter1 <= 30000; lngLoopCounter1++)      //  Safety... only 30 thousand revisions, then you're in trouble.  (or the code is).
                    {
                        int currentRow = this.entitiesDataGridView.Rows.Add();
                        this.entitiesDataGridView.Rows[currentRow].Cells[this.entitiesDataGridView.Columns[EntityDataGridViewColumns.PanelIdCol.ToString()].Index].Value = recordset.GetString("panel_id", fieldsIsBad, fieldsErrorMessage);
                        this.entitiesDataGridView.Rows[currentRow].Cells[this.entitiesDataGridView.Columns[EntityDataGridViewColumns.PanelNameCol.ToString()].Index].Value = recordset.GetString("panel_name", fieldsIsBad, fieldsErrorMessage);
                        this.entitiesDataGridView.Rows[currentRow].Cells[this.entitiesDataGridView.Columns[EntityDataGridViewColumns.StripIDCol.ToString()].Index].Value = recordset.GetString("strip_id", fieldsIsBad, fieldsErrorMessage);
                        this.entitiesDataGridView.Rows[currentRow].Cells[this.entitiesDataGridView.Columns[EntityDataGridViewColumns.StripNameCol.ToString()].Index].Value = recordset.GetString("strip_name", fieldsIsBad, fieldsErrorMessage);
                        this.entitiesDataGridView.Rows[currentRow].Cells[this.entitiesDataGridView.Columns[EntityDataGridViewColumns.RevNoCol.ToString()].Index].Value = recordset.GetString("rev_no", fieldsIsBad, fieldsErrorMessage);
                        this.entitiesDataGridView.Rows[currentRow].Cells[this.entitiesDataGridView.Columns[EntityDataGridViewColumns.ProjectCol.ToString()].Index].Value = recordset.GetString("engineer_name", fieldsIsBad, fieldsErrorMessage);
                        this.entitiesDataGridView.Rows[currentRow].Cells[this.entitiesDataGridView.Columns[EntityDataGridViewColumns.ArchiveLinkCol.ToString()].Index].Value = recordset.GetString("path_file_name", fieldsIsBad, fieldsErrorMessage);

                        lngLastRowDisplayed += 1;

                        // The cursor moves first and EOF is tested after, so each pass adds one
                        // row and the loop stops after the last one.
                        recordset.MoveNext();

                        if (recordset.EOF())     //  Stop when we reach the end of the file.
                            break;

                    }
                }

                if (lngLastRowDisplayed > 0)
                {
                    lblRecords.Text = "Records " + lngFirstRowDisplayed.ToString() + " to " + lngLastRowDisplayed.ToString() + " of " + recordset.RecordCount().ToString() + " shown.";
                }
                // lbl12 is shown for strips and lbl18 is hidden.
                lbl12.Visible = true;
                lbl18.Visible = false;
                if ((DorlaRia.Program.main != null))
                {
                    DorlaRia.Program.main.Cursor = System.Windows.Forms.Cursors.Default;
                }
                cmdReport.Enabled = true;


            }
            catch (Exception ex)
            {
                // A query failure is logged through Err().Description with its last character
                // dropped; other failures post the exception message.
                if (step == 1)
                {
                    if ((DorlaRia.Program.main != null))
                    {
                        DorlaRia.Program.main.Cursor = System.Windows.Forms.Cursors.Default;
                        string errorDescription = Information.Err().Description;
                        if (!string.IsNullOrEmpty(errorDescription))
                        {
                            DorlaRia.Program.main.Append("failed to retrieve revision info.  Oracle reports " + errorDescription.Substring(0, errorDescription.Length - 1));
                        }
                        else
                        {
                            DorlaRia.Program.main.Append("failed to retrieve revision info.");
                        }
                    }
                }
                else
                {
                    if ((DorlaRia.Program.main != null))
                    {
                        DorlaRia.Program.main.Status("Get strips - error: " + ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Tags turn the unlinked-files option back on and check it, since only CheckTags reports
        /// un-linked files. Like the other option handlers, this also runs when Tags is unchecked.
        /// </summary>
        private void optTags_CheckedChanged(object sender, EventArgs e)
        {
            cmdGetEntities.Text = "Get Tags";
            cmdGetEntities.Visible = true;

            //  report archive files without links for tags
            this.chkReportFilesWithoutLinks.Checked = true;
            this.chkReportFilesWithoutLinks.Enabled = true;

            // Only the tag ID and name columns are shown next to rev, project and link.
            entitiesDataGridView.Rows.Clear();
            entitiesDataGridView.Columns[EntityDataGridViewColumns.TagIDCol.ToString()].Visible = true;
            entitiesDataGridView.Columns[EntityDataGridViewColumns.TagNameCol.ToString()].Visible = true;
            entitiesDataGridView.Columns[EntityDataGridViewColumns.LoopCol.ToString()].Visible = false;
            entitiesDataGridView.Columns[EntityDataGridViewColumns.LoopIdCol.ToString()].Visible = false;
            entitiesDataGridView.Columns[EntityDataGridViewColumns.PanelIdCol.ToString()].Visible = false;
            entitiesDataGridView.Columns[EntityDataGridViewColumns.PanelNameCol.ToString()].Visible = false;
            entitiesDataGridView.Columns[EntityDataGridViewColumns.StripIDCol.ToString()].Visible = false;
            entitiesDataGridView.Columns[EntityDataGridViewColumns.StripNameCol.ToString()].Visible = false;
            lblRecords.Text = "";

            try
            {
                recordset.Close();
            }
            catch
            {

            }
        }

        /// <summary>
        /// Queries tags and their revisions into the shared recordset and shows up to 30000 rows in
        /// the grid, building an archive location for each row. Analyze is enabled on success.
        /// </summary>
        private void GetTags()
        {
            entitiesDataGridView.Rows.Clear();

            int step = 0;

            try
            {
                recordset.Close();
            }
            catch
            {
            }

            cmdReport.Enabled = false;
            if ((DorlaRia.Program.main != null))
            {
                DorlaRia.Program.main.Status("Retrieving tags and archive links for unit " + strUnitName + "....");
                DorlaRia.Program.main.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            }

            // The revision and spec store tables are outer-joined with "(+)", while udf_component
            // is joined without it, so a component appears only if it has a udf_component row.
            strConnString = "SELECT component.cmpnt_id, component.cmpnt_name, revision.rev_no, revision.rev_id, revision.rev_desc," +
            "        spec_file_main, engineer_name, revision.rev_date, revision.rev_create_by, revision.rev_desc," +
            "        component.eng_proj_id, revision.user_name, revision.chg_date, udf_c22, spec_file_multi,revision.dwg_id" +
            " FROM   component, spec_sheet_data, revision, spec_revision_store, engineering_project, udf_component" +
            " WHERE  component.cmpnt_id = spec_sheet_data.cmpnt_id" +
            " AND    spec_sheet_data.dwg_id=revision.dwg_id(+)" +
            " AND    revision.dwg_id=spec_revision_store.dwg_id(+)" +
            " AND    revision.rev_id=spec_revision_store.rev_id(+)" +
            " AND    revision.rev_no not like ' '" +
            " AND    revision.rev_no not like ' '" +
            " AND    component.eng_proj_id = engineering_project.eng_proj_id" +
            " AND    component.cmpnt_id = udf_component.cmpnt_id ";

            if ((!string.IsNullOrEmpty(strUnitName)))
            {
                strConnString = strConnString + "AND    component.unit_id = " + strUnitID + " ";
            }

            if ((!string.IsNullOrEmpty(this.txtFilter.Text)))
            {
                // The text box is upper-cased in place, so the user sees the exact text that was
                // searched for.
                this.txtFilter.Text = this.txtFilter.Text.ToUpper();
                strConnString = strConnString + "AND    component.cmpnt_name like '" + this.txtFilter.Text.Replace("'", "''") + "' ";
            }

            // The sort is by name and then rev_no descending. CheckTags relies on cmpnt_name being
            // the leading key.
            strConnString += "ORDER  BY cmpnt_name, revision.rev_no DESC, engineer_name";

            try
            {
                step = 1;
                bool fieldsIsBad = false;
                string fieldsErrorMessage = "";
                recordset.Open(strConnString, this.dbConnection, ref fieldsIsBad, ref fieldsErrorMessage);      //  Retrieve tags with their archives
                step = 0;

                if ((DorlaRia.Program.main != null))
                {
                    DorlaRia.Program.main.Append("retrieved " + recordset.RecordCount() + " revisions.");
                }
                this.lblProgress.Text = "0% of " + recordset.RecordCount().ToString() + " revisions.";

                lngFirstRowDisplayed = 1;
                lngLastRowDisplayed = 0;

                if (recordset.RecordCount() > 0)
                {
                    // The 30000-row limit applies to the grid only; CheckTags still reads every
                    // row.
                    for (lngLoopCounter1 = 1; lngLoopCounter1 <= 30000; lngLoopCounter1++)     //  Safety... only 30 thousand revisions, then you're in trouble.  (or the data is).
                    {
                        int currentRow = this.entitiesDataGridView.Rows.Add();
                        // Tag ID and name are read without a null test.
                        this.entitiesDataGridView.Rows[currentRow].Cells[this.entitiesDataGridView.Columns[EntityDataGridViewColumns.TagIDCol.ToString()].Index].Value = recordset.Field("cmpnt_id", ref fieldsIsBad, ref fieldsErrorMessage).ToString();
                        this.entitiesDataGridView.Rows[currentRow].Cells[this.entitiesDataGridView.Columns[EntityDataGridViewColumns.TagNameCol.ToString()].Index].Value = recordset.Field("cmpnt_name", ref fieldsIsBad, ref fieldsErrorMessage).ToString();

                        // A null rev_no or project leaves that cell empty.
                        if (recordset.Field("rev_no", ref fieldsIsBad, ref fieldsErrorMessage) != null)
                        {
                            this.entitiesDataGridView.Rows[currentRow].Cells[this.entitiesDataGridView.Columns[EntityDataGridViewColumns.RevNoCol.ToString()].Index].Value = recordset.Field("rev_no", ref fieldsIsBad, ref fieldsErrorMessage).ToString();
                        }
                        if (recordset.Field("engineer_name", ref fieldsIsBad, ref fieldsErrorMessage) != null)
                        {
                            this.entitiesDataGridView.Rows[currentRow].Cells[this.entitiesDataGridView.Columns[EntityDataGridViewColumns.ProjectCol.ToString()].Index].Value = recordset.Field("engineer_name", ref fieldsIsBad, ref fieldsErrorMessage).ToString();
                        }
                        if (recordset.Field("spec_file_multi", ref fieldsIsBad, ref fieldsErrorMessage) != null)
                        {
                            // The displayed location is the archive folder plus spec_file_multi
                            // with the type tag appended, "   ZIP", "   PSR" or "   ???", decided
                            // by the same prefix rule CheckTags uses.
                            string tempFileLocation = MELRADEXDatabaseInterface.getArchiveLocation(recordset.Field("eng_proj_id", ref fieldsIsBad, ref fieldsErrorMessage).ToString(), recordset.Field("dwg_id", ref fieldsIsBad, ref fieldsErrorMessage).ToString());
                            tempFileLocation = tempFileLocation + recordset.Field("spec_file_multi", ref fieldsIsBad, ref fieldsErrorMessage).ToString();
                            if (cls.clsGlobal.Left(recordset.Field("spec_file_multi", ref fieldsIsBad, ref fieldsErrorMessage).ToString(), 3).ToLower() == "zip")
                            {
                                tempFileLocation = tempFileLocation + "   ZIP";
                            }
                            else if (cls.clsGlobal.Left(recordset.Field("spec_file_multi", ref fieldsIsBad, ref fieldsErrorMessage).ToString(), 5).ToLower() == "list-")
                            {
                                tempFileLocation = tempFileLocation + "   PSR";
                            }
                            else
                            {
                                tempFileLocation = tempFileLocation + "   ???";
                            }
                            this.entitiesDataGridView.Rows[currentRow].Cells[this.entitiesDataGridView.Columns[EntityDataGridViewColumns.ArchiveLinkCol.ToString()].Index].Value = tempFileLocation;
                        }

                        lngLastRowDisplayed += 1;

                        recordset.MoveNext();

                        if (recordset.EOF())     //  Stop when we reach the end of the file.
                            break;

                    }

                }

                if (lngLastRowDisplayed > 0)
                {
                    lblRecords.Text = "Records " + lngFirstRowDisplayed.ToString() + " to " + lngLastRowDisplayed.ToString() + " of " + recordset.RecordCount().ToString() + " shown.";
                }
                // lbl18 is shown for tags and lbl12 is hidden.
                lbl12.Visible = false;
                lbl18.Visible = true;
                if ((DorlaRia.Program.main != null))
                {
                    DorlaRia.Program.main.Cursor = System.Windows.Forms.Cursors.Default;
                }
                cmdReport.Enabled = true;


            }
            catch (Exception ex)
            {
                if (step == 1)
                {
                    if ((DorlaRia.Program.main != null))
                    {
                        DorlaRia.Program.main.Cursor = System.Windows.Forms.Cursors.Default;
                    }
                    // Unlike in GetStrips and GetLoops, the message is built even when no main
                    // form exists; only posting it depends on one.
                    string errorDescription = Information.Err().Description;
                    string message;
                    if(!string.IsNullOrEmpty(errorDescription))
                    {
                        message = "failed to retrieve revision info.  Oracle reports " + errorDescription.Substring(0, errorDescription.Length - 1);
                    }
                    else
                    {
                        message = "failed to retrieve revision info.";
                    }
                    if ((DorlaRia.Program.main != null))
                    {
                        DorlaRia.Program.main.Append(message);
                    }
                }
                else
                {
                    if ((DorlaRia.Program.main != null))
                    {
                        DorlaRia.Program.main.Status("Get tags - error: " + ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Loops also turn off the unlinked-files option. This handler runs when Loops is checked
        /// and when it is unchecked.
        /// </summary>
        private void optLoops_CheckedChanged(object sender, EventArgs e)
        {
            cmdGetEntities.Text = "Get Loops";
            cmdGetEntities.Visible = true;

            //  reporting archive files without links only applies to tags
            this.chkReportFilesWithoutLinks.Checked = false;
            this.chkReportFilesWithoutLinks.Enabled = false;


            // Only the loop ID and name columns are shown next to rev, project and link.
            entitiesDataGridView.Rows.Clear();
            entitiesDataGridView.Columns[EntityDataGridViewColumns.TagIDCol.ToString()].Visible = false;
            entitiesDataGridView.Columns[EntityDataGridViewColumns.TagNameCol.ToString()].Visible = false;
            entitiesDataGridView.Columns[EntityDataGridViewColumns.LoopCol.ToString()].Visible = true;
            entitiesDataGridView.Columns[EntityDataGridViewColumns.LoopIdCol.ToString()].Visible = true;
            entitiesDataGridView.Columns[EntityDataGridViewColumns.PanelIdCol.ToString()].Visible = false;
            entitiesDataGridView.Columns[EntityDataGridViewColumns.PanelNameCol.ToString()].Visible = false;
            entitiesDataGridView.Columns[EntityDataGridViewColumns.StripIDCol.ToString()].Visible = false;
            entitiesDataGridView.Columns[EntityDataGridViewColumns.StripNameCol.ToString()].Visible = false;
            lblRecords.Text = "";
            try
            {
                recordset.Close();
            }
            catch
            {

            }
        }

        /// <summary>
        /// Queries loops and their revisions into the shared recordset, shows up to 30000 rows in
        /// the grid, and enables Analyze on success.
        /// </summary>
        private void GetLoops()
        {
            entitiesDataGridView.Rows.Clear();

            int step = 0;

            try
            {
                recordset.Close();
            }
            catch
            {
            }

            cmdReport.Enabled = false;
            if ((DorlaRia.Program.main != null))
            {
                DorlaRia.Program.main.Status("Retrieving loops and archive links for unit " + strUnitName + "....");
                DorlaRia.Program.main.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            }

            // loop_drawing and drawing are joined without "(+)", so only loops with at least one
            // drawing are returned; revisions and stored files are outer-joined.
            strConnString = "SELECT loop.loop_id, loop.loop_name, revision.rev_no, revision.rev_id, revision.rev_udf_c01, save_revision_store.path_file_name," +
            "        engineer_name, revision.rev_date, revision.rev_create_by, save_revision_store.date_time, save_revision_store.user_name," +
            "        loop.eng_proj_id, revision.rev_desc" +
            " FROM   loop, loop_drawing, drawing, revision, save_revision_store, engineering_project" +
            " WHERE  loop.loop_id=loop_drawing.loop_id" +
            " AND    loop_drawing.dwg_id=drawing.dwg_id" +
            " AND    drawing.dwg_id=revision.dwg_id(+)" +
            " AND    drawing.dwg_id=save_revision_store.dwg_id(+)" +
            " AND    revision.rev_id=save_revision_store.rev_id(+)" +
            " AND    revision.rev_no not like ' '" +
            " AND    loop.eng_proj_id = engineering_project.eng_proj_id ";

            if ((!string.IsNullOrEmpty(strUnitName)))
            {
                strConnString = strConnString + "AND    loop.unit_id = " + strUnitID + " ";
            }

            if ((!string.IsNullOrEmpty(txtFilter.Text)))
            {
                txtFilter.Text = txtFilter.Text.ToUpper();
                strConnString = strConnString + "AND    loop.loop_name like '" + txtFilter.Text.Replace("'", "''") + "' ";
            }

            // loop_name leads the sort, and CheckLoops groups on it.
            strConnString += "ORDER  BY loop_name, revision.rev_no DESC, engineer_name";

            try
            {
                step = 1;
                bool fieldsIsBad = false;
                string fieldsErrorMessage = "";
                recordset.Open(strConnString, this.dbConnection, ref fieldsIsBad, ref fieldsErrorMessage);      //  Retrieve loops with their archives
                step = 0;

                if ((DorlaRia.Program.main != null))
                {
                    DorlaRia.Program.main.Append("retrieved " + recordset.RecordCount() + " revisions.");
                }
                this.lblProgress.Text = "0% of " + recordset.RecordCount().ToString() + " revisions.";

                lngFirstRowDisplayed = 1;
                lngLastRowDisplayed = 0;

                if (recordset.RecordCount() > 0)
                {
                    for (lngLoopCounter1 = 1; lngLoopCounter1 <= 30000; lngLoopCounter1++)     //  Safety... only 30 thousand revisions, then you're in trouble.  (or the code is).
                    {
                        int currentRow = this.entitiesDataGridView.Rows.Add();
                        this.entitiesDataGridView.Rows[currentRow].Cells[this.entitiesDataGridView.Columns[EntityDataGridViewColumns.LoopIdCol.ToString()].Index].Value = recordset.GetString("loop_id", fieldsIsBad, fieldsErrorMessage);
                        this.entitiesDataGridView.Rows[currentRow].Cells[this.entitiesDataGridView.Columns[EntityDataGridViewColumns.LoopCol.ToString()].Index].Value = recordset.GetString("loop_name", fieldsIsBad, fieldsErrorMessage);
                        this.entitiesDataGridView.Rows[currentRow].Cells[this.entitiesDataGridView.Columns[EntityDataGridViewColumns.RevNoCol.ToString()].Index].Value = recordset.GetString("rev_no", fieldsIsBad, fieldsErrorMessage);
                        this.entitiesDataGridView.Rows[currentRow].Cells[this.entitiesDataGridView.Columns[EntityDataGridViewColumns.ProjectCol.ToString()].Index].Value = recordset.GetString("engineer_name", fieldsIsBad, fieldsErrorMessage);
                        this.entitiesDataGridView.Rows[currentRow].Cells[this.entitiesDataGridView.Columns[EntityDataGridViewColumns.ArchiveLinkCol.ToString()].Index].Value = recordset.GetString("path_file_name", fieldsIsBad, fieldsErrorMessage);

                        lngLastRowDisplayed += 1;

                        recordset.MoveNext();

                        if (recordset.EOF())     //  Stop when we reach the end of the file.
                            break;

                    }

                }

                if (lngLastRowDisplayed > 0)
                {
                    lblRecords.Text = "Records " + lngFirstRowDisplayed.ToString() + " to " + lngLastRowDisplayed.ToString() + " of " + recordset.RecordCount().ToString() + " shown.";
                }
                lbl12.Visible = false;
                lbl18.Visible = false;
                if ((DorlaRia.Program.main != null))
                {
                    DorlaRia.Program.main.Cursor = System.Windows.Forms.Cursors.Default;
                }
                cmdReport.Enabled = true;
                // The unlinked-files option is kept off for loops.
                chkReportFilesWithoutLinks.Enabled = false;

            }
            catch (Exception ex)
            {
                if (step == 1)
                {
                    if ((DorlaRia.Program.main != null))
                    {
                        DorlaRia.Program.main.Cursor = System.Windows.Forms.Cursors.Default;
                        string errorDescription = Information.Err().Description;
                        if (!string.IsNullOrEmpty(errorDescription))
                        {
                            DorlaRia.Program.main.Append("failed to retrieve revision info.  Oracle reports " + errorDescription.Substring(0, errorDescription.Length - 1));
                        }
                        else
                        {
                            DorlaRia.Program.main.Append("failed to retrieve revision info.");
                        }
                    }
                }
                else
                {
                    if ((DorlaRia.Program.main != null))
                    {
                        DorlaRia.Program.main.Status("Get loops - error: " + ex.Message);
                    }
                }
            }
        }
        #endregion

        //********************************************************
        //  PRINT RESULTS
        //********************************************************

        #region " Print query results "



        private void PrintTagQueryResults()
        {
            // Writes the current group's rows 0 to lngNumberOfRows - 1 to file 1 when the pattern
            // of a checked option matches the row's message. The loop reuses lngRowPointer and
            // leaves it at lngNumberOfRows, so callers reset it before the next group.
            this.bolPrintedSomeResults = false;

            //  print results in order that we've been capturing them (the order is by tag name, rev number descending
            for (lngRowPointer = 0; lngRowPointer <= lngNumberOfRows - 1; lngRowPointer++)
            {

                // Regex "Good*" means "Goo" followed by any number of "d" characters, found
                // anywhere in the message and case-sensitive. Messages rewritten by the good-link
                // checks begin with "This revision…" and match only if such text appears elsewhere
                // in them.
                if (((chkReportGoodLinks.Checked & System.Text.RegularExpressions.Regex.IsMatch(this.QueryResults[lngRowPointer, 17], "Good*")) |
                    (chkReportMissingFiles.Checked & System.Text.RegularExpressions.Regex.IsMatch(this.QueryResults[lngRowPointer, 17], "Broken*")) |
                    (chkReportFilesWithoutLinks.Checked & System.Text.RegularExpressions.Regex.IsMatch(this.QueryResults[lngRowPointer, 17], "Un-linked*"))))
                {
                    lngSortNumber += 1;
                    // Each line starts with the running sort number padded with spaces. The fields
                    // follow in the same order as the header written in CheckTags.
                    FileSystem.PrintLine(1, " " + lngSortNumber.ToString() + " ," + QueryResults[lngRowPointer, 1] + "," + QueryResults[lngRowPointer, 2] + "," + QueryResults[lngRowPointer, 3] + "," + QueryResults[lngRowPointer, 4] + "," + QueryResults[lngRowPointer, 5] + "," + QueryResults[lngRowPointer, 6] + "," + QueryResults[lngRowPointer, 7] + "," + QueryResults[lngRowPointer, 8] + "," + QueryResults[lngRowPointer, 9] + "," + QueryResults[lngRowPointer, 10] + "," + QueryResults[lngRowPointer, 11] + "," + QueryResults[lngRowPointer, 12] + "," + QueryResults[lngRowPointer, 13] + "," + QueryResults[lngRowPointer, 14] + "," + QueryResults[lngRowPointer, 15] + "," + QueryResults[lngRowPointer, 16] + "," + QueryResults[lngRowPointer, 17] + "," + QueryResults[lngRowPointer, 18]);
                    this.bolPrintedSomeResults = true;
                }
            }

            //  separate this result set from the next one
            if (this.bolPrintedSomeResults)
            {
                // A line holding only a sort number separates one entity's rows from the next. It
                // is written only if the group printed at least one row.
                lngSortNumber += 1;
                FileSystem.PrintLine(1, " " + lngSortNumber.ToString() + " ");
            }

        }

        /// <summary>
        /// Same as PrintTagQueryResults but for the strip layout: the message is in column 19 and
        /// each line carries 20 fields.
        /// </summary>
        private void PrintPanelStripQueryResults()
        {
            this.bolPrintedSomeResults = false;

            //  print results in order that we've been capturing them (the order is by panel name, strip rev number descending
            for (lngRowPointer = 0; lngRowPointer <= lngNumberOfRows - 1; lngRowPointer++)
            {

                // There is no "Un-linked*" test here, because strips have no unlinked rows.
                if (((chkReportGoodLinks.Checked & System.Text.RegularExpressions.Regex.IsMatch(this.QueryResults[lngRowPointer, 19], "Good*")) |
                    (chkReportMissingFiles.Checked & System.Text.RegularExpressions.Regex.IsMatch(this.QueryResults[lngRowPointer, 19], "Broken*"))))
                {
                    lngSortNumber += 1;
                    // The strip line has 20 fields plus the sort number, matching the 21-column
                    // header in CheckStrips.
                    FileSystem.PrintLine(1, " " + lngSortNumber.ToString() + " ," + QueryResults[lngRowPointer, 1] + "," + QueryResults[lngRowPointer, 2] + "," + QueryResults[lngRowPointer, 3] + "," + QueryResults[lngRowPointer, 4] + "," + QueryResults[lngRowPointer, 5] + "," + QueryResults[lngRowPointer, 6] + "," + QueryResults[lngRowPointer, 7] + "," + QueryResults[lngRowPointer, 8] + "," + QueryResults[lngRowPointer, 9] + "," + QueryResults[lngRowPointer, 10] + "," + QueryResults[lngRowPointer, 11] + "," + QueryResults[lngRowPointer, 12] + "," + QueryResults[lngRowPointer, 13] + "," + QueryResults[lngRowPointer, 14] + "," + QueryResults[lngRowPointer, 15] + "," + QueryResults[lngRowPointer, 16] + "," + QueryResults[lngRowPointer, 17] + "," + QueryResults[lngRowPointer, 18] + "," + QueryResults[lngRowPointer, 19] + "," + QueryResults[lngRowPointer, 20]);
                    this.bolPrintedSomeResults = true;
                }
            }

            //  separate this result set from the next one
            if (this.bolPrintedSomeResults)
            {
                lngSortNumber += 1;
                FileSystem.PrintLine(1, " " + lngSortNumber.ToString() + " ");
            }

        }

        /// <summary>
        /// Same as PrintTagQueryResults for the loop layout, without the unlinked filter.
        /// </summary>
        private void PrintLoopQueryResults()
        {
            this.bolPrintedSomeResults = false;

            //  print results in order that we've been capturing them (the order is by loop name, rev number descending
            for (lngRowPointer = 0; lngRowPointer <= lngNumberOfRows - 1; lngRowPointer++)
            {

                // Loops have no unlinked rows, so only the Good and Broken filters apply.
                if (((chkReportGoodLinks.Checked & System.Text.RegularExpressions.Regex.IsMatch(this.QueryResults[lngRowPointer, 17], "Good*")) |
                    (chkReportMissingFiles.Checked & System.Text.RegularExpressions.Regex.IsMatch(this.QueryResults[lngRowPointer, 17], "Broken*"))))
                {
                    lngSortNumber += 1;
                    FileSystem.PrintLine(1, " " + lngSortNumber.ToString() + " ," + QueryResults[lngRowPointer, 1] + "," + QueryResults[lngRowPointer, 2] + "," + QueryResults[lngRowPointer, 3] + "," + QueryResults[lngRowPointer, 4] + "," + QueryResults[lngRowPointer, 5] + "," + QueryResults[lngRowPointer, 6] + "," + QueryResults[lngRowPointer, 7] + "," + QueryResults[lngRowPointer, 8] + "," + QueryResults[lngRowPointer, 9] + "," + QueryResults[lngRowPointer, 10] + "," + QueryResults[lngRowPointer, 11] + "," + QueryResults[lngRowPointer, 12] + "," + QueryResults[lngRowPointer, 13] + "," + QueryResults[lngRowPointer, 14] + "," + QueryResults[lngRowPointer, 15] + "," + QueryResults[lngRowPointer, 16] + "," + QueryResults[lngRowPointer, 17] + "," + QueryResults[lngRowPointer, 18]);
                    this.bolPrintedSomeResults = true;

                }
            }

            //  separate this result set from the next one
            if (this.bolPrintedSomeResults)
            {
                lngSortNumber += 1;
                FileSystem.PrintLine(1, " " + lngSortNumber + " ");
            }
        }

        #endregion

        private void rectProgressInside_Click(object sender, EventArgs e)
        {
        }

        private void lblProgress_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Opens a folder picker at the configured output folder and saves the chosen folder to
        /// configuration.
        /// </summary>
        private void archiveOutputPathbutton_Click(object sender, EventArgs e)
        {
            // let's go pick the folder for the archive reports
            FolderBrowserDialog folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();

            try
            {
                this.archiveOutputFilePath = ConfigurationUtility.GetArchiveOutputFilePath();
                folderBrowserDialog1.SelectedPath = this.archiveOutputFilePath;
            }
            catch (Exception)
            {
                // When reading the setting throws, the picker opens with no folder preset.
                this.archiveOutputFilePath = "";
                folderBrowserDialog1.SelectedPath = this.archiveOutputFilePath;
            }


            // Cancelling leaves the setting unchanged.
            if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
            {
                // The chosen folder is saved before a trailing backslash is added. The stored
                // setting therefore has no trailing separator, while the field does.
                archiveOutputFilePath = folderBrowserDialog1.SelectedPath;

                // The folder is saved before the backslash is appended below.
                ConfigurationUtility.SetArchiveOutputFilePath(this.archiveOutputFilePath);

                // check it's not null
                if (!string.IsNullOrEmpty(archiveOutputFilePath))
                {
                    // add ending \ if not
                    if ((!archiveOutputFilePath.EndsWith(@"\")))
                    {
                        archiveOutputFilePath = archiveOutputFilePath + @"\";
                    }
                }

            }
        }

        /// <summary>
        /// Opens the directory of the configured output path in Explorer; when no path is
        /// configured, nothing happens. GetDirectoryName turns "C:\Reports" into "C:\" but
        /// "C:\Reports\" into "C:\Reports".
        /// </summary>
        private void resultsFolderButton_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(ConfigurationUtility.GetArchiveOutputFilePath()))
            {
                // GetDirectoryName drops the last path segment unless the path ends with a
                // separator, so the folder that opens may be the parent of the configured one.
                string path = System.IO.Path.GetDirectoryName(ConfigurationUtility.GetArchiveOutputFilePath());
                if (!System.IO.Directory.Exists(path))
                {
                    // When the folder does not exist, explorer is started with an empty quoted
                    // path.
                    path = string.Empty;
                }

                try
                {
                    // The command runs without waiting, and the quotes keep a path with spaces
                    // together as one argument.
                    cls.clsGlobal.RunCommandAsynchronous("explorer \"" + path + "\"");
                }
                catch (Exception ex)
                {
                    // Only a failure to start the command is reported.
                    MessageBox.Show("Error - " + ex.Message);
                }
            }
        }

        #endregion
    }
}
