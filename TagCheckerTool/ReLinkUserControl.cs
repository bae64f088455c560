/*
 * Audits the links between archive files on disk and the database records that should point at
 * them, for tags, panel strips or loops, and writes the findings to numbered CSV reports. The
 * Analyze click reads the options and calls CheckTags, CheckStrips or CheckLoops. Each of these
 * gathers the distinct archive folders from the database interface, lists every folder's files
 * with the Visual Basic Dir function, and runs the Q methods for each file. The Q methods append
 * rows to the shared QueryResults table at lngQueryResultsPointer. The caller then gives each row
 * a message and prints the file's whole group of rows when any message matches a selected report
 * option. All three report kinds write through Visual Basic file channel 1, which the Open*File
 * methods open and the check methods close. The run stays on the UI thread and calls
 * Application.DoEvents after each file so the Stop button can set the flag the loop polls.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.IO;
using System.Data.Common;
using System.Data.OleDb;
using System.Data.OracleClient;
using System.Drawing;
using System.Data.SqlClient;
using Microsoft.Win32;
using Microsoft.VisualBasic;
using BeaconRCM;
using ValteRen;
using System.Collections;

namespace TagCheckerTool
{
   /// <summary>
   /// Holds the audit's options and progress labels inside one docked panel and keeps all per-run
   /// state in fields. The check, query and analysis methods pass data to each other through those
   /// fields, not through parameters and return values, so a second run must not start while one is
   /// active; cmdReport_Click disables the Analyze button for the whole run for that reason.
   /// </summary>
   public class ReLinkUserControl : BaseUserControl
    {

        #region VariableList



        #region Declarations

        private System.ComponentModel.IContainer components = null;


        /// <summary>
        /// Releases the designer container only on an explicit dispose, then lets the base control
        /// dispose itself and its child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        System.Windows.Forms.Panel ConfigurationAuditMessagesPanel;
        System.Windows.Forms.Label shpSourceRectangle;
        System.Windows.Forms.Label Label4;
        System.Windows.Forms.Label lblFilename;
        System.Windows.Forms.Label lblRecordsWritten;
        System.Windows.Forms.Label lblFilesProcessed;
        System.Windows.Forms.Label Label2;
        System.Windows.Forms.Label Label1;
        /// <summary>
        /// Its eleven radio buttons share this group box, so checking one unchecks the others;
        /// OptionAll starts checked, and cmdReport_Click turns the choice into strFileFilter.
        /// </summary>
        System.Windows.Forms.GroupBox fraFileStartingCharacter;
        System.Windows.Forms.RadioButton OptionAll;
        System.Windows.Forms.RadioButton Option9;
        System.Windows.Forms.RadioButton Option0;
        System.Windows.Forms.RadioButton Option8;
        System.Windows.Forms.RadioButton Option7;
        System.Windows.Forms.RadioButton Option6;
        System.Windows.Forms.RadioButton Option5;
        System.Windows.Forms.RadioButton Option4;
        System.Windows.Forms.RadioButton Option3;
        System.Windows.Forms.RadioButton Option2;
        System.Windows.Forms.RadioButton Option1;
        /// <summary>
        /// Chooses which of the three checks runs; optTags starts checked, so a tag audit runs
        /// unless another entity is picked.
        /// </summary>
        System.Windows.Forms.GroupBox fraEntity;
        System.Windows.Forms.RadioButton optTags;
        System.Windows.Forms.RadioButton optStrips;
        System.Windows.Forms.RadioButton optLoops;
        /// <summary>
        /// The three check boxes choose which message kinds get printed, and the two radio buttons
        /// choose between one report file and a new file after every 10000 written rows; both are
        /// read again for each file during a run.
        /// </summary>
        System.Windows.Forms.GroupBox fraOutput;
        System.Windows.Forms.CheckBox chkReportFixableLinks;
        System.Windows.Forms.CheckBox chkReportBadLinks;
        System.Windows.Forms.CheckBox chkReportGoodLinks;
        System.Windows.Forms.RadioButton optOneFile;
        System.Windows.Forms.RadioButton optSplitFiles;
        System.Windows.Forms.Button cmdReport;
        System.Windows.Forms.Button cmdStop;
        System.Windows.Forms.Button resultsFolderButton;
        /// <summary>
        /// Connection passed to clsRecordset.Open by every query method. It is null after the
        /// parameterless constructor until UpdateDatabaseConnection or the panel's Enter handler
        /// sets it.
        /// </summary>
        System.Data.Common.DbConnection dbConnection;
        #region Parameters
        String strConnString;
        String strProjectName;
        String strProjectID;
        /// <summary>
        /// Bare name of the archive file being checked. Dir returns names without a folder, so
        /// every query matches records by file name alone.
        /// </summary>
        String strFileName;
        /// <summary>
        /// File name cut at its last dot, used by Q001 and Q002 to compare with spec_file_main.
        /// </summary>
        String strFileNameTrimmed;
        String strPreviousTagName;
        String strPreviousLoopName;
        String strPreviousPanelName;
        String strPreviousStripName;
        String strFile;
        /// <summary>
        /// Prefix placed in front of the *.* wildcard when each folder is listed: "3" lists only
        /// names starting with 3, and the empty string from All Files lists every file.
        /// </summary>
        String strFileFilter;
        String strTagName;
        String strLoopName;
        String strPanelName;
        String strStripName;
        String strTagID;
        String strPanelID;
        String strStripID;
        String strLoopID;
        String strRevNo;
        String strArchiveRev;
        String strRevID;
        String strRevDesc;
        String strArchiveLink;
        String strMessage;
        String strListItem;
        String strTemp;
        String strRevDate;
        String strRevCreateBy;
        String strArchiveDateTime;
        String strArchiveUserName;
        String strJobNumber;
        String strUserName;
        String strColumnHeaders;
        String strOutFile;
        /// <summary>
        /// Written by CheckWhetherFileIsRelinkable and read by CheckTags. Nothing resets it between
        /// files or runs, so a value stays until the next rename proposal replaces it.
        /// </summary>
        String strProposedFilename;
        String[] strFilesFound = new string[101];
        String[] strFilesMatched = new string[101];
        String strPlant;
        String strTrain;
        String strInstType;
        String strLoopNumber;
        String strSuffix;
        #endregion
        #region Parameters.ints
        /// <summary>
        /// Next free row of QueryResults. Each check sets it to 0 per file, and every query method
        /// writes at it and moves it on by one per row, so after the queries it equals the number
        /// of rows in the file's group.
        /// </summary>
        int lngQueryResultsPointer;
        /// <summary>
        /// Counts every listed file across all folders in one run; shown in lblFilesProcessed and
        /// in the finished message.
        /// </summary>
        int lngNumberOfFilesProcessed;
        /// <summary>
        /// Counts data rows written to the current output file, not separator lines; it is reset
        /// when a split opens a new file.
        /// </summary>
        int lngNumberOfRecordsWritten;
        int lngMinutes;
        int lngSeconds;
        int lngRowPointer;
        /// <summary>
        /// Index of the last valid row, the pointer minus one. Every per-row loop uses it as an
        /// inclusive upper bound, including the loops in CheckWhetherFileIsRelinkable, which reads
        /// it from this field.
        /// </summary>
        int lngNumberOfRows;
        int lngHighlightRow;
        int lngFirstRowDisplayed;
        int lngLastRowDisplayed;
        int lngEndOfLoopNumber;
        int lngNumberOfHyphens;
        /// <summary>
        /// Shared loop counters. CheckTags's analysis loops use lngLoopCounter1, and its print loop
        /// and BuildTagName use lngLoopCounter2. CheckWhetherFileIsRelinkable declares locals with
        /// the same names, so it leaves these fields alone.
        /// </summary>
        int lngLoopCounter1;
        int lngLoopCounter2;
        int lngNumberOfRecords;
        int lngRecordsProcessed;
        /// <summary>
        /// Running number written at the start of every printed row and on every group separator
        /// line. It is reset only when a check starts, so numbering continues across split output
        /// files.
        /// </summary>
        int lngSortNumber;
        /// <summary>
        /// Suffix of the current output file name, starting at 1 for each run and going up by one
        /// at each split.
        /// </summary>
        int lngFileNumber;
        #endregion
        #region Parameters.doubles
        double dblStartTime;
        double dblEndTime;
        #endregion
        bool loading = true;
        #region Parameters.StringArrays
        String[] strProjects;
        String[] strUnits;
        #endregion
        #region Parameters.Booleans
        /// <summary>
        /// Set by cmdStop_Click and read once per file after DoEvents; cmdReport_Click clears it
        /// before and after each run.
        /// </summary>
        bool bolStopTheReport;
        /// <summary>
        /// True once the current file's group has printed at least one row, so that the separator
        /// line is written only after printed groups.
        /// </summary>
        bool bolPrintedSomeResults;
        #endregion
        /// <summary>
        /// One recordset object reused by all six query methods. Each method opens it with its own
        /// SQL, reads every row and closes it before returning.
        /// </summary>
        clsRecordset recordset = new clsRecordset();
        /// <summary>
        /// Per-file result table with rows 0 to 50 and columns 0 to 25. Column 0 is never written,
        /// column 1 holds the query name, and the rest follow the CSV layout of the entity being
        /// checked. A file's combined query rows have to fit in 51 rows. Rows past the current
        /// pointer keep values from earlier files and are left out by the lngNumberOfRows bound.
        /// </summary>
        Object[,] QueryResults = new Object[51, 26];

        /// <summary>
        /// True from the Analyze click until the run ends; the Stop click sets it to false at once.
        /// </summary>
        private bool isProcessRunning = false;

        #endregion
        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Designer-generated layout. It builds the three option groups, the Analyze, Stop and
        /// results-folder buttons and the progress labels inside one panel docked to fill the
        /// control, and it wires the three Click handlers and the panel's Enter handler. Stop
        /// starts disabled until a run begins.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReLinkUserControl));
            this.ConfigurationAuditMessagesPanel = new System.Windows.Forms.Panel();
            this.resultsFolderButton = new System.Windows.Forms.Button();
            this.cmdReport = new System.Windows.Forms.Button();
            this.cmdStop = new System.Windows.Forms.Button();
            this.fraOutput = new System.Windows.Forms.GroupBox();
            this.chkReportFixableLinks = new System.Windows.Forms.CheckBox();
            this.chkReportBadLinks = new System.Windows.Forms.CheckBox();
            this.chkReportGoodLinks = new System.Windows.Forms.CheckBox();
            this.optOneFile = new System.Windows.Forms.RadioButton();
            this.optSplitFiles = new System.Windows.Forms.RadioButton();
            this.fraEntity = new System.Windows.Forms.GroupBox();
            this.optTags = new System.Windows.Forms.RadioButton();
            this.optStrips = new System.Windows.Forms.RadioButton();
            this.optLoops = new System.Windows.Forms.RadioButton();
            this.fraFileStartingCharacter = new System.Windows.Forms.GroupBox();
            this.OptionAll = new System.Windows.Forms.RadioButton();
            this.Option9 = new System.Windows.Forms.RadioButton();
            this.Option0 = new System.Windows.Forms.RadioButton();
            this.Option8 = new System.Windows.Forms.RadioButton();
            this.Option7 = new System.Windows.Forms.RadioButton();
            this.Option6 = new System.Windows.Forms.RadioButton();
            this.Option5 = new System.Windows.Forms.RadioButton();
            this.Option4 = new System.Windows.Forms.RadioButton();
            this.Option3 = new System.Windows.Forms.RadioButton();
            this.Option2 = new System.Windows.Forms.RadioButton();
            this.Option1 = new System.Windows.Forms.RadioButton();
            this.Label4 = new System.Windows.Forms.Label();
            this.lblFilename = new System.Windows.Forms.Label();
            this.lblRecordsWritten = new System.Windows.Forms.Label();
            this.lblFilesProcessed = new System.Windows.Forms.Label();
            this.Label2 = new System.Windows.Forms.Label();
            this.Label1 = new System.Windows.Forms.Label();
            this.shpSourceRectangle = new System.Windows.Forms.Label();
            this.ConfigurationAuditMessagesPanel.SuspendLayout();
            this.fraOutput.SuspendLayout();
            this.fraEntity.SuspendLayout();
            this.fraFileStartingCharacter.SuspendLayout();
            this.SuspendLayout();
            // 
            // ConfigurationAuditMessagesPanel
            // 
            this.ConfigurationAuditMessagesPanel.Controls.Add(this.resultsFolderButton);
            this.ConfigurationAuditMessagesPanel.Controls.Add(this.cmdReport);
            this.ConfigurationAuditMessagesPanel.Controls.Add(this.cmdStop);
            this.ConfigurationAuditMessagesPanel.Controls.Add(this.fraOutput);
            this.ConfigurationAuditMessagesPanel.Controls.Add(this.fraEntity);
            this.ConfigurationAuditMessagesPanel.Controls.Add(this.fraFileStartingCharacter);
            this.ConfigurationAuditMessagesPanel.Controls.Add(this.Label4);
            this.ConfigurationAuditMessagesPanel.Controls.Add(this.lblFilename);
            this.ConfigurationAuditMessagesPanel.Controls.Add(this.lblRecordsWritten);
            this.ConfigurationAuditMessagesPanel.Controls.Add(this.lblFilesProcessed);
            this.ConfigurationAuditMessagesPanel.Controls.Add(this.Label2);
            this.ConfigurationAuditMessagesPanel.Controls.Add(this.Label1);
            this.ConfigurationAuditMessagesPanel.Controls.Add(this.shpSourceRectangle);
            this.ConfigurationAuditMessagesPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ConfigurationAuditMessagesPanel.Location = new System.Drawing.Point(0, 0);
            this.ConfigurationAuditMessagesPanel.Name = "ConfigurationAuditMessagesPanel";
            this.ConfigurationAuditMessagesPanel.Size = new System.Drawing.Size(632, 483);
            this.ConfigurationAuditMessagesPanel.TabIndex = 0;
            this.ConfigurationAuditMessagesPanel.Enter += new System.EventHandler(this.ConfigurationAuditMessagesPanel_Enter);
            // 
            // resultsFolderButton
            // 
            this.resultsFolderButton.Location = new System.Drawing.Point(401, 324);
            this.resultsFolderButton.Name = "resultsFolderButton";
            this.resultsFolderButton.Size = new System.Drawing.Size(113, 25);
            this.resultsFolderButton.TabIndex = 81;
            this.resultsFolderButton.Text = "Open Results Folder";
            this.resultsFolderButton.UseVisualStyleBackColor = true;
            this.resultsFolderButton.Click += new System.EventHandler(this.resultsFolderButton_Click);
            // 
            // cmdReport
            // 
            this.cmdReport.BackColor = System.Drawing.SystemColors.Control;
            this.cmdReport.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmdReport.Location = new System.Drawing.Point(297, 324);
            this.cmdReport.Name = "cmdReport";
            this.cmdReport.Size = new System.Drawing.Size(98, 25);
            this.cmdReport.TabIndex = 35;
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
            this.cmdStop.Location = new System.Drawing.Point(520, 324);
            this.cmdStop.Name = "cmdStop";
            this.cmdStop.Size = new System.Drawing.Size(98, 25);
            this.cmdStop.TabIndex = 36;
            this.cmdStop.UseVisualStyleBackColor = false;
            this.cmdStop.Click += new System.EventHandler(this.cmdStop_Click);
            // 
            // fraOutput
            // 
            this.fraOutput.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.fraOutput.BackColor = System.Drawing.SystemColors.Control;
            this.fraOutput.Controls.Add(this.chkReportFixableLinks);
            this.fraOutput.Controls.Add(this.chkReportBadLinks);
            this.fraOutput.Controls.Add(this.chkReportGoodLinks);
            this.fraOutput.Controls.Add(this.optOneFile);
            this.fraOutput.Controls.Add(this.optSplitFiles);
            this.fraOutput.ForeColor = System.Drawing.SystemColors.ControlText;
            this.fraOutput.Location = new System.Drawing.Point(6, 163);
            this.fraOutput.Name = "fraOutput";
            this.fraOutput.Size = new System.Drawing.Size(612, 155);
            this.fraOutput.TabIndex = 34;
            this.fraOutput.TabStop = false;
            this.fraOutput.Text = "Output";
            // 
            // chkReportFixableLinks
            // 
            this.chkReportFixableLinks.BackColor = System.Drawing.SystemColors.Control;
            this.chkReportFixableLinks.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chkReportFixableLinks.Location = new System.Drawing.Point(32, 73);
            this.chkReportFixableLinks.Name = "chkReportFixableLinks";
            this.chkReportFixableLinks.Size = new System.Drawing.Size(211, 17);
            this.chkReportFixableLinks.TabIndex = 29;
            this.chkReportFixableLinks.Text = "Report bad links that can be fixed";
            this.chkReportFixableLinks.UseVisualStyleBackColor = false;
            // 
            // chkReportBadLinks
            // 
            this.chkReportBadLinks.BackColor = System.Drawing.SystemColors.Control;
            this.chkReportBadLinks.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chkReportBadLinks.Location = new System.Drawing.Point(32, 97);
            this.chkReportBadLinks.Name = "chkReportBadLinks";
            this.chkReportBadLinks.Size = new System.Drawing.Size(211, 17);
            this.chkReportBadLinks.TabIndex = 28;
            this.chkReportBadLinks.Text = "Report all bad links";
            this.chkReportBadLinks.UseVisualStyleBackColor = false;
            // 
            // chkReportGoodLinks
            // 
            this.chkReportGoodLinks.BackColor = System.Drawing.SystemColors.Control;
            this.chkReportGoodLinks.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chkReportGoodLinks.Location = new System.Drawing.Point(32, 121);
            this.chkReportGoodLinks.Name = "chkReportGoodLinks";
            this.chkReportGoodLinks.Size = new System.Drawing.Size(211, 17);
            this.chkReportGoodLinks.TabIndex = 27;
            this.chkReportGoodLinks.Text = "Report good links";
            this.chkReportGoodLinks.UseVisualStyleBackColor = false;
            // 
            // optOneFile
            // 
            this.optOneFile.BackColor = System.Drawing.SystemColors.Control;
            this.optOneFile.Checked = true;
            this.optOneFile.ForeColor = System.Drawing.SystemColors.ControlText;
            this.optOneFile.Location = new System.Drawing.Point(32, 44);
            this.optOneFile.Name = "optOneFile";
            this.optOneFile.Size = new System.Drawing.Size(252, 17);
            this.optOneFile.TabIndex = 21;
            this.optOneFile.TabStop = true;
            this.optOneFile.Text = "Write all the results to one file";
            this.optOneFile.UseVisualStyleBackColor = false;
            // 
            // optSplitFiles
            // 
            this.optSplitFiles.BackColor = System.Drawing.SystemColors.Control;
            this.optSplitFiles.ForeColor = System.Drawing.SystemColors.ControlText;
            this.optSplitFiles.Location = new System.Drawing.Point(32, 24);
            this.optSplitFiles.Name = "optSplitFiles";
            this.optSplitFiles.Size = new System.Drawing.Size(300, 17);
            this.optSplitFiles.TabIndex = 20;
            this.optSplitFiles.Text = "Open a new output file for every 10000 archive filenames";
            this.optSplitFiles.UseVisualStyleBackColor = false;
            // 
            // fraEntity
            // 
            this.fraEntity.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.fraEntity.BackColor = System.Drawing.SystemColors.Control;
            this.fraEntity.Controls.Add(this.optTags);
            this.fraEntity.Controls.Add(this.optStrips);
            this.fraEntity.Controls.Add(this.optLoops);
            this.fraEntity.ForeColor = System.Drawing.SystemColors.ControlText;
            this.fraEntity.Location = new System.Drawing.Point(6, 75);
            this.fraEntity.Name = "fraEntity";
            this.fraEntity.Size = new System.Drawing.Size(612, 82);
            this.fraEntity.TabIndex = 33;
            this.fraEntity.TabStop = false;
            this.fraEntity.Text = "Entity";
            // 
            // optTags
            // 
            this.optTags.BackColor = System.Drawing.SystemColors.Control;
            this.optTags.Checked = true;
            this.optTags.ForeColor = System.Drawing.SystemColors.ControlText;
            this.optTags.Location = new System.Drawing.Point(32, 16);
            this.optTags.Name = "optTags";
            this.optTags.Size = new System.Drawing.Size(58, 17);
            this.optTags.TabIndex = 26;
            this.optTags.TabStop = true;
            this.optTags.Text = "Tags";
            this.optTags.UseVisualStyleBackColor = false;
            // 
            // optStrips
            // 
            this.optStrips.BackColor = System.Drawing.SystemColors.Control;
            this.optStrips.ForeColor = System.Drawing.SystemColors.ControlText;
            this.optStrips.Location = new System.Drawing.Point(32, 36);
            this.optStrips.Name = "optStrips";
            this.optStrips.Size = new System.Drawing.Size(58, 17);
            this.optStrips.TabIndex = 25;
            this.optStrips.Text = "Strips";
            this.optStrips.UseVisualStyleBackColor = false;
            // 
            // optLoops
            // 
            this.optLoops.BackColor = System.Drawing.SystemColors.Control;
            this.optLoops.ForeColor = System.Drawing.SystemColors.ControlText;
            this.optLoops.Location = new System.Drawing.Point(32, 57);
            this.optLoops.Name = "optLoops";
            this.optLoops.Size = new System.Drawing.Size(58, 17);
            this.optLoops.TabIndex = 24;
            this.optLoops.Text = "Loops";
            this.optLoops.UseVisualStyleBackColor = false;
            // 
            // fraFileStartingCharacter
            // 
            this.fraFileStartingCharacter.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.fraFileStartingCharacter.BackColor = System.Drawing.SystemColors.Control;
            this.fraFileStartingCharacter.Controls.Add(this.OptionAll);
            this.fraFileStartingCharacter.Controls.Add(this.Option9);
            this.fraFileStartingCharacter.Controls.Add(this.Option0);
            this.fraFileStartingCharacter.Controls.Add(this.Option8);
            this.fraFileStartingCharacter.Controls.Add(this.Option7);
            this.fraFileStartingCharacter.Controls.Add(this.Option6);
            this.fraFileStartingCharacter.Controls.Add(this.Option5);
            this.fraFileStartingCharacter.Controls.Add(this.Option4);
            this.fraFileStartingCharacter.Controls.Add(this.Option3);
            this.fraFileStartingCharacter.Controls.Add(this.Option2);
            this.fraFileStartingCharacter.Controls.Add(this.Option1);
            this.fraFileStartingCharacter.ForeColor = System.Drawing.SystemColors.ControlText;
            this.fraFileStartingCharacter.Location = new System.Drawing.Point(6, 19);
            this.fraFileStartingCharacter.Name = "fraFileStartingCharacter";
            this.fraFileStartingCharacter.Size = new System.Drawing.Size(612, 50);
            this.fraFileStartingCharacter.TabIndex = 32;
            this.fraFileStartingCharacter.TabStop = false;
            this.fraFileStartingCharacter.Text = "Filenames Starting Character";
            // 
            // OptionAll
            // 
            this.OptionAll.BackColor = System.Drawing.SystemColors.Control;
            this.OptionAll.Checked = true;
            this.OptionAll.ForeColor = System.Drawing.SystemColors.ControlText;
            this.OptionAll.Location = new System.Drawing.Point(437, 24);
            this.OptionAll.Name = "OptionAll";
            this.OptionAll.Size = new System.Drawing.Size(58, 17);
            this.OptionAll.TabIndex = 22;
            this.OptionAll.TabStop = true;
            this.OptionAll.Text = "All Files";
            this.OptionAll.UseVisualStyleBackColor = false;
            // 
            // Option9
            // 
            this.Option9.BackColor = System.Drawing.SystemColors.Control;
            this.Option9.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Option9.Location = new System.Drawing.Point(380, 24);
            this.Option9.Name = "Option9";
            this.Option9.Size = new System.Drawing.Size(25, 17);
            this.Option9.TabIndex = 18;
            this.Option9.Text = "9";
            this.Option9.UseVisualStyleBackColor = false;
            // 
            // Option0
            // 
            this.Option0.BackColor = System.Drawing.SystemColors.Control;
            this.Option0.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Option0.Location = new System.Drawing.Point(16, 24);
            this.Option0.Name = "Option0";
            this.Option0.Size = new System.Drawing.Size(25, 17);
            this.Option0.TabIndex = 17;
            this.Option0.Text = "0";
            this.Option0.UseVisualStyleBackColor = false;
            // 
            // Option8
            // 
            this.Option8.BackColor = System.Drawing.SystemColors.Control;
            this.Option8.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Option8.Location = new System.Drawing.Point(340, 24);
            this.Option8.Name = "Option8";
            this.Option8.Size = new System.Drawing.Size(25, 17);
            this.Option8.TabIndex = 16;
            this.Option8.Text = "8";
            this.Option8.UseVisualStyleBackColor = false;
            // 
            // Option7
            // 
            this.Option7.BackColor = System.Drawing.SystemColors.Control;
            this.Option7.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Option7.Location = new System.Drawing.Point(299, 24);
            this.Option7.Name = "Option7";
            this.Option7.Size = new System.Drawing.Size(25, 17);
            this.Option7.TabIndex = 15;
            this.Option7.Text = "7";
            this.Option7.UseVisualStyleBackColor = false;
            // 
            // Option6
            // 
            this.Option6.BackColor = System.Drawing.SystemColors.Control;
            this.Option6.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Option6.Location = new System.Drawing.Point(259, 24);
            this.Option6.Name = "Option6";
            this.Option6.Size = new System.Drawing.Size(33, 17);
            this.Option6.TabIndex = 14;
            this.Option6.Text = "6";
            this.Option6.UseVisualStyleBackColor = false;
            // 
            // Option5
            // 
            this.Option5.BackColor = System.Drawing.SystemColors.Control;
            this.Option5.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Option5.Location = new System.Drawing.Point(218, 24);
            this.Option5.Name = "Option5";
            this.Option5.Size = new System.Drawing.Size(33, 17);
            this.Option5.TabIndex = 13;
            this.Option5.Text = "5";
            this.Option5.UseVisualStyleBackColor = false;
            // 
            // Option4
            // 
            this.Option4.BackColor = System.Drawing.SystemColors.Control;
            this.Option4.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Option4.Location = new System.Drawing.Point(178, 24);
            this.Option4.Name = "Option4";
            this.Option4.Size = new System.Drawing.Size(33, 17);
            this.Option4.TabIndex = 12;
            this.Option4.Text = "4";
            this.Option4.UseVisualStyleBackColor = false;
            // 
            // Option3
            // 
            this.Option3.BackColor = System.Drawing.SystemColors.Control;
            this.Option3.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Option3.Location = new System.Drawing.Point(138, 24);
            this.Option3.Name = "Option3";
            this.Option3.Size = new System.Drawing.Size(33, 17);
            this.Option3.TabIndex = 11;
            this.Option3.Text = "3";
            this.Option3.UseVisualStyleBackColor = false;
            // 
            // Option2
            // 
            this.Option2.BackColor = System.Drawing.SystemColors.Control;
            this.Option2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Option2.Location = new System.Drawing.Point(97, 24);
            this.Option2.Name = "Option2";
            this.Option2.Size = new System.Drawing.Size(33, 17);
            this.Option2.TabIndex = 10;
            this.Option2.Text = "2";
            this.Option2.UseVisualStyleBackColor = false;
            // 
            // Option1
            // 
            this.Option1.BackColor = System.Drawing.SystemColors.Control;
            this.Option1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Option1.Location = new System.Drawing.Point(57, 24);
            this.Option1.Name = "Option1";
            this.Option1.Size = new System.Drawing.Size(33, 17);
            this.Option1.TabIndex = 9;
            this.Option1.Text = "1";
            this.Option1.UseVisualStyleBackColor = false;
            // 
            // Label4
            // 
            this.Label4.BackColor = System.Drawing.SystemColors.Control;
            this.Label4.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Label4.Location = new System.Drawing.Point(3, 452);
            this.Label4.Name = "Label4";
            this.Label4.Size = new System.Drawing.Size(179, 17);
            this.Label4.TabIndex = 31;
            this.Label4.Text = "Writing to output file:";
            this.Label4.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblFilename
            // 
            this.lblFilename.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.lblFilename.BackColor = System.Drawing.SystemColors.Control;
            this.lblFilename.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblFilename.Location = new System.Drawing.Point(188, 452);
            this.lblFilename.Name = "lblFilename";
            this.lblFilename.Size = new System.Drawing.Size(441, 17);
            this.lblFilename.TabIndex = 30;
            this.lblFilename.Text = "(Filename)";
            // 
            // lblRecordsWritten
            // 
            this.lblRecordsWritten.BackColor = System.Drawing.SystemColors.Control;
            this.lblRecordsWritten.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblRecordsWritten.Location = new System.Drawing.Point(188, 426);
            this.lblRecordsWritten.Name = "lblRecordsWritten";
            this.lblRecordsWritten.Size = new System.Drawing.Size(130, 17);
            this.lblRecordsWritten.TabIndex = 29;
            this.lblRecordsWritten.Text = "0";
            // 
            // lblFilesProcessed
            // 
            this.lblFilesProcessed.BackColor = System.Drawing.SystemColors.Control;
            this.lblFilesProcessed.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblFilesProcessed.Location = new System.Drawing.Point(188, 400);
            this.lblFilesProcessed.Name = "lblFilesProcessed";
            this.lblFilesProcessed.Size = new System.Drawing.Size(130, 17);
            this.lblFilesProcessed.TabIndex = 28;
            this.lblFilesProcessed.Text = "0";
            // 
            // Label2
            // 
            this.Label2.BackColor = System.Drawing.SystemColors.Control;
            this.Label2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Label2.Location = new System.Drawing.Point(3, 426);
            this.Label2.Name = "Label2";
            this.Label2.Size = new System.Drawing.Size(179, 17);
            this.Label2.TabIndex = 27;
            this.Label2.Text = "Records written to the output file:";
            this.Label2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // Label1
            // 
            this.Label1.BackColor = System.Drawing.SystemColors.Control;
            this.Label1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Label1.Location = new System.Drawing.Point(3, 400);
            this.Label1.Name = "Label1";
            this.Label1.Size = new System.Drawing.Size(179, 17);
            this.Label1.TabIndex = 26;
            this.Label1.Text = "Files processed:";
            this.Label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // shpSourceRectangle
            // 
            this.shpSourceRectangle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.shpSourceRectangle.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.shpSourceRectangle.Location = new System.Drawing.Point(3, 9);
            this.shpSourceRectangle.Name = "shpSourceRectangle";
            this.shpSourceRectangle.Size = new System.Drawing.Size(626, 358);
            this.shpSourceRectangle.TabIndex = 25;
            // 
            // ReLinkUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ConfigurationAuditMessagesPanel);
            this.Name = "ReLinkUserControl";
            this.Size = new System.Drawing.Size(632, 483);
            this.ConfigurationAuditMessagesPanel.ResumeLayout(false);
            this.fraOutput.ResumeLayout(false);
            this.fraEntity.ResumeLayout(false);
            this.fraFileStartingCharacter.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// Used when no connection exists yet; dbConnection stays null until it is supplied later.
        /// Both constructors call Populate, whose body is empty.
        /// </summary>
        public ReLinkUserControl()
        {
            InitializeComponent();
            dbConnection = null;
            this.Dock = DockStyle.Fill;

            Populate(); 
        }

        /// <summary>
        /// Starts with the caller's connection, which every query then uses until it is replaced.
        /// </summary>
        public ReLinkUserControl(DbConnection connection)
        {
            InitializeComponent();
            dbConnection = connection;
            this.Dock = DockStyle.Fill;

            Populate(); 
        }

        /// <summary>
        /// Lets the host ask whether an audit is under way. After a Stop click it returns false
        /// even while the loop is still finishing the current file.
        /// </summary>
        public bool getIsProcessRunning()
        {
            return isProcessRunning;
        }


        /// <summary>
        /// Replaces the connection for later queries. Each Q method reads the field when it opens
        /// the recordset, so a run under way uses the new connection from its next query.
        /// </summary>
        public void UpdateDatabaseConnection(DbConnection connection)
        {
            dbConnection = connection;
        }

    
        /// <summary>
        /// Called by both constructors; its body is empty.
        /// </summary>
        public void Populate()
        {
        }

        #region cmdReport_Click
        /// <summary>
        /// Drives one audit run. It refuses to start with no report option set, locks the inputs,
        /// turns the starting-character choice into strFileFilter, runs the check chosen under
        /// Entity and unlocks the inputs afterwards. The entity options are radio buttons in one
        /// group, so one check runs per click.
        /// </summary>
        private void cmdReport_Click(System.Object sender, System.EventArgs e)
        {
            isProcessRunning = true;
            // With no category selected every message would be filtered out and the report would
            // hold only headers, so the run is refused and the running flag is cleared again.
            if ((!chkReportBadLinks.Checked) && (!chkReportGoodLinks.Checked) && (!chkReportFixableLinks.Checked))
            {
                MessageBox.Show("You haven't checked any of the 3 report options.", null, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                isProcessRunning = false;
                return;
            }

            // Cleared before the loop starts so a Stop left over from an earlier run cannot end
            // this one at its first file.
            bolStopTheReport = false;
            // The run stays on the UI thread and pumps messages with DoEvents. These controls are
            // locked so Analyze cannot start a second run on channel 1, and so the options, which
            // the checks read again for every file, cannot change during the run.
            cmdStop.Enabled = true;
            cmdReport.Enabled = false;
            fraEntity.Enabled = false;
            fraOutput.Enabled = false;
            fraFileStartingCharacter.Enabled = false;
            // Only one of these radio buttons is checked, so one assignment takes effect. For
            // example, Option3 gives "3" and each folder is then listed with "3*.*".
            if (Option0.Checked) strFileFilter = "0";
            if (Option1.Checked) strFileFilter = "1";
            if (Option2.Checked) strFileFilter = "2";
            if (Option3.Checked) strFileFilter = "3";
            if (Option4.Checked) strFileFilter = "4";
            if (Option5.Checked) strFileFilter = "5";
            if (Option6.Checked) strFileFilter = "6";
            if (Option7.Checked) strFileFilter = "7";
            if (Option8.Checked) strFileFilter = "8";
            if (Option9.Checked) strFileFilter = "9";
            // All Files leaves the prefix empty, giving the plain *.* wildcard.
            if (OptionAll.Checked) strFileFilter = "";
            try
            {
                // Only the chosen entity runs. Errors from the query methods are caught inside
                // those methods. What reaches the catch below comes from gathering folders or from
                // opening or writing the output file.
                if (optTags.Checked) CheckTags();
                if (optStrips.Checked) CheckStrips();
                if (optLoops.Checked) CheckLoops();
            }
            catch (Exception ex)
            {
                // A check that fails (its output file can't be opened, a database error) may leave
                // channel 1 open; it is closed so the next report can open it.
                FileSystem.FileClose(1);
                // Without a main form the error is shown nowhere, and the inputs are unlocked
                // below either way.
                if (Program.main != null)
                {
                    Program.main.Status("Report - error: " + ex.Message);
                }
            }

            // Re-enables the inputs whichever check ran and however it ended, whether it finished,
            // was stopped, failed or hit an empty folder list.
            bolStopTheReport = false;
            cmdStop.Enabled = false;
            cmdReport.Enabled = true;
            fraEntity.Enabled = true;
            fraOutput.Enabled = true;
            fraFileStartingCharacter.Enabled = true;
            isProcessRunning = false;
        }
        #endregion

        #region cmdStop_Click
        /// <summary>
        /// Only sets flags. The running check notices bolStopTheReport after DoEvents returns at
        /// the end of the current file. CheckTags then closes its output and returns, while
        /// CheckStrips and CheckLoops leave the file loop of the current folder.
        /// </summary>
        private void cmdStop_Click(System.Object sender, System.EventArgs e)
        {
            bolStopTheReport = true;
            isProcessRunning = false;
        }
        #endregion

        #region Create output files
        #region OpenTagsFile
        /// <summary>
        /// Opens the next tag report on channel 1 and writes its two header rows. The name takes
        /// the last three characters of "000" plus the file number, so 1 gives ReLinkTags001.csv,
        /// 12 gives ReLinkTags012.csv and 1000 would give ReLinkTags000.csv. The name has no
        /// folder, so the file goes to the process's current directory, and OpenMode.Output
        /// replaces any file with that name.
        /// </summary>
        private void OpenTagsFile()
        {
            strOutFile = "ReLinkTags" + clsGlobal.Right("000" + lngFileNumber.ToString(), 3) + ".csv";
            FileSystem.FileOpen(1, strOutFile, OpenMode.Output, OpenAccess.Default, OpenShare.Default, -1);
            // First header row names the table each column comes from. Field k of every row holds
            // QueryResults column k, counting SortNo as field 0, so spec_file_main in field 17 is
            // column 17 and the archive file and message are columns 18 and 19.
            strColumnHeaders = "SortNo,Query,Project,COMPONENT,COMPONENT,SPEC_SHEET_DATA,SPEC_SHEET_DATA,REVISION,REVISION,REVISION,REVISION,REVISION,REVISION,DRAWING,DRAWING,SPEC_REVISION_STORE,SPEC_REVISION_STORE,SPEC_REVISION_STORE,ARCHIVE_FOLDER,MESSAGE";
            FileSystem.PrintLine(1, strColumnHeaders);
            // Second header row gives the column names. The leading 0 sits in the SortNo column,
            // so the numbered rows that follow start at 1.
            strColumnHeaders = "0,,,cmpnt_name,cmpnt_id,cmpnt_id,dwg_id,dwg_id,rev_id,rev_no,rev_desc,rev_date,rev_create_by,dwg_id,rev_id,rev_id,dwg_id,spec_file_main,FileName,Message";
            FileSystem.PrintLine(1, strColumnHeaders);
            // Shows which output file is being written; the label changes again at each split.
            lblFilename.Text = strOutFile;
        }
        #endregion
        #region OpenLoopsFile
        /// <summary>
        /// Same pattern as OpenTagsFile for loop reports. Field k after SortNo holds QueryResults
        /// column k, ending with the stored path in 16, the archive file in 17 and the message in
        /// 18.
        /// </summary>
        private void OpenLoopsFile()
        {
            strOutFile = "ReLinkLoops" + clsGlobal.Right("000" + lngFileNumber.ToString(), 3) + ".csv";
            FileSystem.FileOpen(1, strOutFile, OpenMode.Output, OpenAccess.Default, OpenShare.Default, -1);
            strColumnHeaders = "SortNo,Query,Project,LOOP,LOOP,LOOP_DRAWING,LOOP_DRAWING,DRAWING,REVISION,REVISION,REVISION,REVISION,REVISION,REVISION,SAVE_REVISION_STORE,SAVE_REVISION_STORE,SAVE_REVISION_STORE,ARCHIVE_FOLDER,MESSAGE";
            FileSystem.PrintLine(1, strColumnHeaders);
            strColumnHeaders = "0,,,loop_name,loop_id,loop_id,dwg_id,dwg_id,dwg_id,rev_id,rev_no,rev_desc,rev_date,rev_create_by,dwg_id,rev_id,path_file_name,FileName,Message";
            FileSystem.PrintLine(1, strColumnHeaders);
            lblFilename.Text = strOutFile;
        }
        #endregion
        #region OpenStripsFile
        /// <summary>
        /// Same pattern as OpenTagsFile for strip reports. Field k after SortNo holds QueryResults
        /// column k, ending with the stored path in 18, the archive file in 19 and the message in
        /// 20.
        /// </summary>
        private void OpenStripsFile()
        {
            strOutFile = "ReLinkStrips" + clsGlobal.Right("000" + lngFileNumber.ToString(), 3) + ".csv";
            FileSystem.FileOpen(1, strOutFile, OpenMode.Output, OpenAccess.Default, OpenShare.Default, -1);
            strColumnHeaders = "SortNo,Query,Project,PANEL,PANEL,STRIP,STRIP,DRAWING,DRAWING,DRAWING,REVISION,REVISION,REVISION,REVISION,REVISION,REVISION,SAVE_REVISION_STORE,SAVE_REVISION_STORE,SAVE_REVISION_STORE,ARCHIVE_FOLDER,MESSAGE";
            FileSystem.PrintLine(1, strColumnHeaders);
            strColumnHeaders = "0,,,panel_name,panel_id,strip_name,strip_id,dwg_key1_id,dwg_key2_id,dwg_id,dwg_id,rev_id,rev_no,rev_desc,rev_date,rev_create_by,dwg_id,rev_id,path_file_name,FileName,Message";
            FileSystem.PrintLine(1, strColumnHeaders);
            lblFilename.Text = strOutFile;
        }
        #endregion
        #endregion

        #region CheckTags
        /// <summary>
        /// Tag audit. It first turns every tag revision into an archive folder path and keeps each
        /// distinct path once. For each file in those folders it runs Q001 and Q002 to find records
        /// that point at the file. If no row names a component, it derives a tag name with
        /// BuildTagName and adds Q003 and Q004 rows for that tag. It then writes a message on each
        /// row, lets CheckWhetherFileIsRelinkable propose fixes, and prints the group when any
        /// message matches a selected option.
        /// </summary>
        private void CheckTags()
        {
            // Distinct folder paths in first-seen order. ArrayList.Contains compares strings by
            // value, so two revisions that map to the same folder add it only once.
            ArrayList archiveFiles = new ArrayList();

            //Get all tags
            ArrayList tags = MELRADEXDatabaseInterface.GetAllTags();
            foreach (Tag t in tags)
            {
                // Null entries and tags with MELRADEX ID 0 are skipped before their revisions are fetched.
                if (t == null || t.MELRADEXTagID == 0)
                    continue;

                //Get all tag revisions and calculate the filepath given the rev_id
                ArrayList revs = MELRADEXDatabaseInterface.GetTagRevisions(t.MELRADEXTagID);

                // Each revision of the tag can map to a different folder, so every revision is
                // turned into a path.
                foreach (TagRevision tr in revs)
                {
                    String file = MELRADEXDatabaseInterface.getSpecsheetArchiveFilePath(t, tr.RevisionNumber, true);
                    // An empty path is dropped and a repeated one is kept once; the linear
                    // Contains search grows with the number of folders already collected.
                    if (file.Length > 0 && !archiveFiles.Contains(file))
                        archiveFiles.Add(file);
                }
            }


       
            #region Main file loop
            // The filter and the wildcard name files inside the returned folder (the loop and strip
            // folders come without a trailing separator).
            // Counters, file number and sort number start here, and one report (numbered from 001)
            // covers every folder.
            lngNumberOfFilesProcessed = 0;
            lngNumberOfRecordsWritten = 0;
            lngFileNumber = 1;
            // The headers are written before any folder is listed, so a run that collects no
            // folders still leaves ReLinkTags001.csv holding only the two header rows.
            OpenTagsFile();
            lngSortNumber = 0;
            // Each folder is listed on its own, so a file name present in two folders is checked
            // twice and gets two groups in the report.
            foreach(string folder in archiveFiles)
            {
                //Pass the file to Q001
                strFileName = FileSystem.Dir(Path.Combine(folder, strFileFilter + "*.*"), FileAttribute.Normal);

                // Dir returns the first name that matches the pattern. Called without arguments at
                // the bottom of the loop, it returns the next name, and it returns an empty string
                // when the listing ends. Its position is kept between calls, so nothing inside the
                // loop may start another Dir listing. FileAttribute.Normal leaves folders out of
                // the listing.
                while(!String.IsNullOrEmpty(strFileName))
                {
                    {
                        // The records label is refreshed before this file's rows are written, so
                        // it shows the total up to the previous file.
                        lngNumberOfFilesProcessed++;
                        lblFilesProcessed.Text = lngNumberOfFilesProcessed.ToString();
                        lblRecordsWritten.Text = lngNumberOfRecordsWritten.ToString();
                        // Each file starts a new group at row 0. Old rows past the new pointer
                        // stay in the table but fall outside lngNumberOfRows.
                        lngQueryResultsPointer = 0;
                        if (Program.main != null)
                        {
                            Program.main.Status("RLNK:  Checking links for file " + strFileName + "...  ");
                        }
                        // Q001 adds revision-based rows for the file, and Q002 then appends
                        // drawing-based rows after them. A query that finds nothing still adds one
                        // placeholder row, so a file both queries miss ends up with two rows.
                        Q001(ref strFileName);
                        
                        // Get all the tags linked to the archive file
                        Q002(ref strFileName);

                        // For example, two Q001 rows and one placeholder Q002 row leave the
                        // pointer at 3, so rows 0 to 2 are analysed.
                        lngNumberOfRows = lngQueryResultsPointer - 1;
                        strTagName = "";
                        // Takes the component name from the first row that has one, in the order
                        // the two queries returned their rows.
                        for (lngLoopCounter1 = 0; lngLoopCounter1 <= lngNumberOfRows; lngLoopCounter1++)
                        {
                            if (QueryResults[lngLoopCounter1, 3].ToString() != "")
                            {
                                strTagName = QueryResults[lngLoopCounter1, 3].ToString();
                                break;
                            }
                        }


                        // Didn't find any Tags but there is a file link...Try ti find Tags
                        if (strTagName == "")
                        {
                            if (Program.main != null)
                            {
                                Program.main.Append("not linked to a tag.");
                            }
                            // BuildTagName reads fixed positions of the file name; for
                            // "ABC-D12-XY123-45-B.pdf" it yields "ABC-D12-XY123-45". The result
                            // only has to match component.cmpnt_name in Q003 and Q004.
                            strTagName = BuildTagName(ref strFileName).ToString();   // BUILD A TAG NAME FROM THE FILENAME
                            if (Program.main != null)
                            {
                                Program.main.Status("RLNK:  Checking links for tag " + strTagName + "...  ");
                            }
                            // Q003 and Q004 append their rows after the Q001 and Q002 rows, so the
                            // group now mixes file-based and tag-based rows and lngNumberOfRows is
                            // recomputed to cover all of them.
                            Q003(ref strTagName);
                            Q004(ref strTagName);
                            lngNumberOfRows = lngQueryResultsPointer - 1;
                            if (QueryResults[lngQueryResultsPointer - 1, 18].ToString() != "")
                            {
                                if (Program.main != null)
                                {
                                    Program.main.Append("linked to file " + QueryResults[lngQueryResultsPointer - 1, 18]);
                                }
                            }
                            else
                            {
                                if (Program.main != null)
                                {
                                    Program.main.Append("not linked to a file.");
                                }
                            }
                        }
                        else
                        {
                            if (Program.main != null)
                            {
                                Program.main.Append("linked to tag " + strTagName);
                            }
                        }
                        // Analyze Results
                        for (lngLoopCounter1 = 0; lngLoopCounter1 <= lngNumberOfRows; lngLoopCounter1++)
                        {
                            // Column 18 is the file on disk and column 17 the spec_file_main
                            // stored for the record. A file whose row has no stored name is
                            // Un-linked, and a row with both is Good. Q003 and Q004 rows have an
                            // empty column 18, so they get no message here.
                            if ((QueryResults[lngLoopCounter1, 18].ToString() != "") && (QueryResults[lngLoopCounter1, 17].ToString() == ""))
                            {
                                QueryResults[lngLoopCounter1, 19] = "Un-linked archive file.";
                            }
                            if ((QueryResults[lngLoopCounter1, 17].ToString() != "") && (QueryResults[lngLoopCounter1, 18].ToString() != ""))
                            {
                                QueryResults[lngLoopCounter1, 19] = "Good archive link.";
                            }

                            // Replaces the message when this row's file equals the latest proposed
                            // rename target. strProposedFilename keeps its value from earlier rows
                            // and files, and the non-empty test stops an empty value from matching
                            // rows.
                            if (QueryResults[lngLoopCounter1, 18].ToString() == strProposedFilename & strProposedFilename != "")
                            {
                                QueryResults[lngLoopCounter1, 19] = "This linked archive file has been SUPERCEDED.";
                            }

                            // Called once per row even though it scans every row itself, so it
                            // runs lngNumberOfRows + 1 times. The last call comes after every row
                            // has its first message, so the Link and Rename messages it writes win
                            // on the rows it touches.
                            CheckWhetherFileIsRelinkable();
                        }



                        // Print out all results
                        bolPrintedSomeResults = false;
                        for (lngLoopCounter1 = 0; lngLoopCounter1 <= lngNumberOfRows; lngLoopCounter1++)
                        {
                            // One matching row is enough: the inner loop writes every row of the
                            // file and break ends the search. Regex.IsMatch is unanchored and
                            // case-sensitive. "Rename.*" catches both rename messages, and
                            // "Link.*" catches "Link this file to rev" but not the lower-case
                            // "linked" inside "Un-linked" or "should be linked".
                            if ((chkReportBadLinks.Checked & Regex.IsMatch(QueryResults[lngLoopCounter1, 19].ToString(), "Un-linked.*"))
                                || (chkReportGoodLinks.Checked & Regex.IsMatch(QueryResults[lngLoopCounter1, 19].ToString(), "Good.*"))
                                || (chkReportFixableLinks.Checked & Regex.IsMatch(QueryResults[lngLoopCounter1, 19].ToString(), ".*SUPERCEDED.*"))
                                || (chkReportFixableLinks.Checked & Regex.IsMatch(QueryResults[lngLoopCounter1, 19].ToString(), "Rename.*"))
                                || (chkReportFixableLinks.Checked & Regex.IsMatch(QueryResults[lngLoopCounter1, 19].ToString(), ".*should be.*"))
                                || (chkReportFixableLinks.Checked & Regex.IsMatch(QueryResults[lngLoopCounter1, 19].ToString(), "Link.*")))
                            {
                                for (lngLoopCounter2 = 0; lngLoopCounter2 <= lngNumberOfRows; lngLoopCounter2++)   // TO PRINT OUT ALL RESULTS
                                {
                                    lngSortNumber++;
                                    // Fields 4 to 8, 13 and 14 go through VBNumberSpacing; the
                                    // other fields are written as they are. Fields are joined with
                                    // bare commas and no quoting, which is why the query methods
                                    // turn commas in revision descriptions into hyphens.
                                    FileSystem.PrintLine(1, " " + lngSortNumber.ToString() + " ," + QueryResults[lngLoopCounter2, 1].ToString() + "," + QueryResults[lngLoopCounter2, 2].ToString() + "," + QueryResults[lngLoopCounter2, 3].ToString() + "," + clsGlobal.VBNumberSpacing(QueryResults[lngLoopCounter2, 4].ToString()) + "," + clsGlobal.VBNumberSpacing(QueryResults[lngLoopCounter2, 5].ToString()) + "," + clsGlobal.VBNumberSpacing(QueryResults[lngLoopCounter2, 6].ToString()) + "," + clsGlobal.VBNumberSpacing(QueryResults[lngLoopCounter2, 7].ToString()) + "," + clsGlobal.VBNumberSpacing(QueryResults[lngLoopCounter2, 8].ToString()) + "," + QueryResults[lngLoopCounter2, 9].ToString() + "," + QueryResults[lngLoopCounter2, 10].ToString() + "," + QueryResults[lngLoopCounter2, 11].ToString() + "," + QueryResults[lngLoopCounter2, 12].ToString() + "," + clsGlobal.VBNumberSpacing(QueryResults[lngLoopCounter2, 13].ToString()) + "," + clsGlobal.VBNumberSpacing(QueryResults[lngLoopCounter2, 14].ToString()) + "," + QueryResults[lngLoopCounter2, 15].ToString() + "," + QueryResults[lngLoopCounter2, 16].ToString() + "," + QueryResults[lngLoopCounter2, 17].ToString() + "," + QueryResults[lngLoopCounter2, 18].ToString() + "," + QueryResults[lngLoopCounter2, 19].ToString());
                                    // Counts data rows only; the separator line written below is
                                    // not counted.
                                    lngNumberOfRecordsWritten++;
                                    bolPrintedSomeResults = true;
                                }
                                break;
                            }
                        }
                        // After a printed group, a line holding only the next sort number
                        // separates it from the next group. For example, a first group of 3 rows
                        // is numbered 1 to 3 and its separator is 4, so the next group starts at
                        // 5.
                        if (bolPrintedSomeResults)
                        {
                            lngSortNumber++;
                            FileSystem.PrintLine(1, lngSortNumber);
                        }
                        // Fetched before the stop check so the next pass already has its name;
                        // this continues the listing started for the current folder.
                        strFileName = FileSystem.Dir();

                        #region Breaking out of search loop
                        // Processes pending window messages once per file, including a Stop click
                        // and label repaints.
                        Application.DoEvents();
                        if ((bolStopTheReport))
                        {
                            if (Program.main != null)
                            {
                                Program.main.Status("Report stopped by the user after " + lngNumberOfFilesProcessed.ToString() + " files.");
                            }
                            // A stopped tag run closes its output and returns at once, which skips
                            // the remaining folders and the finished message; cmdReport_Click then
                            // unlocks the inputs.
                            FileSystem.FileClose(1);

                            return;
                        }
                        // Moves to the next numbered file once more than 10000 data rows have been
                        // written. The test runs only between files, so a group can go past the
                        // limit: at 9998 rows, a group of 5 reaches 10003 and then the next file
                        // opens. Exactly 10000 does not trigger the split.
                        if ((optSplitFiles.Checked) & (lngNumberOfRecordsWritten > 10000))
                        {
                            // The new file gets fresh headers and a zeroed row count, but
                            // lngSortNumber carries on from the previous file.
                            FileSystem.FileClose(1);
                            lngFileNumber++;
                            lngNumberOfRecordsWritten = 0;
                            OpenTagsFile();
                        }
                        #endregion


                    }
                }
            }

            // Closes the last report after every folder has been listed; the count in the message
            // covers files from all folders.
            FileSystem.FileClose(1);
            if (Program.main != null)
            {
                Program.main.Status("Finished processing " + lngNumberOfFilesProcessed + " files.");
            }

            #endregion
                
        }

        #endregion


        #region CheckLoops
        /// <summary>
        /// Loop audit with the same shape as CheckTags but fewer steps. Each file is looked up only
        /// through Q006, which finds saved-revision paths ending in the file's name. Rows are
        /// marked only as Un-linked or Good, so the fixable-links option has no effect here.
        /// </summary>
        private void CheckLoops()
        {
            ArrayList archiveFiles = new ArrayList();

            //Get all loops
            ArrayList loops = MELRADEXDatabaseInterface.GetAllLoops();
            foreach (Loop l in loops)
            {
                // Only loops whose LoopID is 0 go on to have their revisions fetched, and those
                // are fetched by MELRADEXLoopID.
                if (l.LoopID != 0)
                    continue;

                //Get all loop revisions and calculate the filepath given the rev_id
                ArrayList revs = MELRADEXDatabaseInterface.GetLoopRevisions(l.MELRADEXLoopID);

                foreach (LoopRevision lr in revs)
                {
                    // The loop object is passed to the same path method that tags and strips use,
                    // and the same empty and duplicate filtering follows.
                    String file = MELRADEXDatabaseInterface.getSpecsheetArchiveFilePath(l, lr.RevisionNumber, true);
                    if (file.Length > 0 && !archiveFiles.Contains(file))
                        archiveFiles.Add(file);
                }
            }

            #region Main file Loop
            // As in CheckTags, one report covers every collected folder.
            lngNumberOfFilesProcessed = 0;
            lngNumberOfRecordsWritten = 0;
            lngFileNumber = 1;
            // As in CheckTags, the headers are written before any folder is listed, and one report
            // sequence covers all folders.
            OpenLoopsFile();
            lngSortNumber = 0;
            foreach (string folder in archiveFiles)
            {
                //Pass the file to Q006
                strFileName = FileSystem.Dir(Path.Combine(folder, strFileFilter + "*.*"), FileAttribute.Normal);

                while (!String.IsNullOrEmpty(strFileName))
                {
                    {
                        lngNumberOfFilesProcessed++;
                        lblFilesProcessed.Text = lngNumberOfFilesProcessed.ToString();
                        lblRecordsWritten.Text = lngNumberOfRecordsWritten.ToString();
                        lngQueryResultsPointer = 0;
                        if (Program.main != null)
                        {
                            Program.main.Status("PINL:  Checking links for file " + strFileName + "...  ");
                        }
                        Q006(ref strFileName);


                        // Reads row 0, which is the first row Q006 returned or its placeholder row
                        // with an empty loop name.
                        if (QueryResults[0, 3].ToString() != "")
                        {
                            if (Program.main != null)
                            {
                                Program.main.Append("linked to loop " + QueryResults[0, 3]);
                            }
                        }
                        else
                        {
                            if (Program.main != null)
                            {
                                Program.main.Append("not linked to a loop.");
                            }
                        }
                        lngNumberOfRows = lngQueryResultsPointer - 1;
                        for (lngLoopCounter1 = 0; lngLoopCounter1 <= lngNumberOfRows; lngLoopCounter1++)
                        {
                            // Loop layout: column 17 is the file on disk and column 16 the stored
                            // path_file_name. A row with a stored path is Good. The placeholder
                            // row has an empty column 16 and is Un-linked.
                            if ((QueryResults[lngLoopCounter1, 17].ToString() != "") && (QueryResults[lngLoopCounter1, 16].ToString() == ""))
                            {
                                QueryResults[lngLoopCounter1, 18] = "Un-linked archive file.";
                            }
                            if ((QueryResults[lngLoopCounter1, 16].ToString() != "") && (QueryResults[lngLoopCounter1, 17].ToString() != ""))
                            {
                                QueryResults[lngLoopCounter1, 18] = "Good archive link.";
                            }
                        }


                        // PRINT OUT ALL RESULTS
                        bolPrintedSomeResults = false;
                        for (lngLoopCounter1 = 0; lngLoopCounter1 <= lngNumberOfRows; lngLoopCounter1++)
                        {
                            // Only the bad and good options are tested, and one matching row
                            // prints the whole group, as in CheckTags.
                            if ((chkReportBadLinks.Checked & Regex.IsMatch(QueryResults[lngLoopCounter1, 18].ToString(), "Un-linked.*")) || (chkReportGoodLinks.Checked & Regex.IsMatch(QueryResults[lngLoopCounter1, 18].ToString(), "Good.*")))
                            {
                                for (lngLoopCounter2 = 0; lngLoopCounter2 <= lngNumberOfRows; lngLoopCounter2++)
                                {
                                    lngSortNumber++;
                                    // Fields 4 to 9, 14 and 15 go through VBNumberSpacing, and the
                                    // revision date in field 12 goes through RemoveMidnight.
                                    FileSystem.PrintLine(1, " " + lngSortNumber.ToString() + " ," + QueryResults[lngLoopCounter2, 1].ToString() + "," + QueryResults[lngLoopCounter2, 2].ToString() + "," + QueryResults[lngLoopCounter2, 3].ToString() + "," + clsGlobal.VBNumberSpacing(QueryResults[lngLoopCounter2, 4].ToString()) + "," + clsGlobal.VBNumberSpacing(QueryResults[lngLoopCounter2, 5].ToString()) + "," + clsGlobal.VBNumberSpacing(QueryResults[lngLoopCounter2, 6].ToString()) + "," + clsGlobal.VBNumberSpacing(QueryResults[lngLoopCounter2, 7].ToString()) + "," + clsGlobal.VBNumberSpacing(QueryResults[lngLoopCounter2, 8].ToString()) + "," + clsGlobal.VBNumberSpacing(QueryResults[lngLoopCounter2, 9].ToString()) + "," + QueryResults[lngLoopCounter2, 10].ToString() + "," + QueryResults[lngLoopCounter2, 11].ToString() + "," + clsGlobal.RemoveMidnight(QueryResults[lngLoopCounter2, 12].ToString()) + "," + QueryResults[lngLoopCounter2, 13].ToString() + "," + clsGlobal.VBNumberSpacing(QueryResults[lngLoopCounter2, 14].ToString()) + "," + clsGlobal.VBNumberSpacing(QueryResults[lngLoopCounter2, 15].ToString()) + "," + QueryResults[lngLoopCounter2, 16].ToString() + "," + QueryResults[lngLoopCounter2, 17].ToString() + "," + QueryResults[lngLoopCounter2, 18].ToString());
                                    lngNumberOfRecordsWritten++;
                                    bolPrintedSomeResults = true;
                                }
                                break;
                            }
                        }
                        if (bolPrintedSomeResults)
                        {
                            lngSortNumber++;
                            FileSystem.PrintLine(1, lngSortNumber);
                        }
                        strFileName = FileSystem.Dir();

                        #region Breaking out of search loop
                        Application.DoEvents();
                        if ((bolStopTheReport))
                        {
                            // Leaves only the file loop. The outer loop then carries on to the next
                            // folder, and the channel is closed after the last one.
                            break;
                        }
                        // Same split rule as CheckTags: more than 10000 data rows, tested between
                        // files, with the sort number carried into the next file.
                        if ((optSplitFiles.Checked) & (lngNumberOfRecordsWritten > 10000))
                        {
                            FileSystem.FileClose(1);
                            lngFileNumber++;
                            lngNumberOfRecordsWritten = 0;
                            OpenLoopsFile();
                        }
                        #endregion

                    }
                }
            }

            // Reached after every folder, including after a stop, so the channel is closed and the
            // finished message is shown in both cases.
            FileSystem.FileClose(1);
            if (Program.main != null)
            {
                Program.main.Status("Finished processing " + lngNumberOfFilesProcessed + " files.");
            }
            #endregion
            
        }
        #endregion


        #region CheckStrips
        /// <summary>
        /// Panel strip audit with the same structure as CheckLoops. It uses Q005 and the strip
        /// layout, where the stored path is column 18, the file on disk column 19 and the message
        /// column 20.
        /// </summary>
        private void CheckStrips()
        {
            ArrayList archiveFiles = new ArrayList();

            //Get all strips
            ArrayList strips = MELRADEXDatabaseInterface.GetAllStrips();
            foreach (Strip s in strips)
            {
                // Only strips whose StripID is 0 go on to have their revisions fetched, and those
                // are fetched by MELRADEXStripID.
                if (s.StripID != 0)
                    continue;

                //Get all strip revisions and calculate the filepath given the rev_id
                ArrayList revs = MELRADEXDatabaseInterface.GetStripRevisions(s.MELRADEXStripID);

                foreach (StripRevision sr in revs)
                {
                    // Same path method and the same empty and duplicate filtering as for tags and
                    // loops.
                    String file = MELRADEXDatabaseInterface.getSpecsheetArchiveFilePath(s, sr.RevisionNumber, true);
                    if (file.Length > 0 && !archiveFiles.Contains(file))
                        archiveFiles.Add(file);
                }
            }

            #region Main File loop
            lngNumberOfFilesProcessed = 0;
            lngNumberOfRecordsWritten = 0;
            lngFileNumber = 1;
            // Headers are written before any folder is listed, so an empty folder list still
            // leaves a header-only ReLinkStrips001.csv.
            OpenStripsFile();
            lngSortNumber = 0;
            foreach (string folder in archiveFiles)
            {
                //Pass the file to Q005
                strFileName = FileSystem.Dir(Path.Combine(folder, strFileFilter + "*.*"), FileAttribute.Normal);

                while (!String.IsNullOrEmpty(strFileName))
                { {
                        lngNumberOfFilesProcessed++;
                        lblFilesProcessed.Text = lngNumberOfFilesProcessed.ToString();
                        lblRecordsWritten.Text = lngNumberOfRecordsWritten.ToString();
                        lngQueryResultsPointer = 0;
                        if (Program.main != null)
                        {
                            Program.main.Status("PINS:  Checking links for file " + strFileName + "...  ");
                        }
                        Q005(ref strFileName);
                        
                        // Reads the strip name from row 0, the first row Q005 returned or its
                        // placeholder; the message names the panel and strip from that same row.
                        if (QueryResults[0, 5].ToString() != "")
                        {
                            if (Program.main != null)
                            {
                                Program.main.Append("linked to panel " + QueryResults[0, 3].ToString() + " strip " + QueryResults[0, 5].ToString());
                            }
                        }
                        else
                        {
                            if (Program.main != null)
                            {
                                Program.main.Append("not linked to a panel strip.");
                            }
                        }
                        lngNumberOfRows = lngQueryResultsPointer-1;

                        // Analyze Results
                        for (lngLoopCounter1 = 0; lngLoopCounter1 <= lngNumberOfRows; lngLoopCounter1++)
                        {
                            // Strip layout: column 19 is the file on disk and column 18 the stored
                            // path. A row with a stored path is Good, and the placeholder row,
                            // whose path is empty, is Un-linked.
                            if ((QueryResults[lngLoopCounter1, 19].ToString() != "") && (QueryResults[lngLoopCounter1, 18].ToString() == ""))
                            {
                                QueryResults[lngLoopCounter1, 20] = "Un-linked archive file.";
                            }
                            if ((QueryResults[lngLoopCounter1, 18].ToString() != "") && (QueryResults[lngLoopCounter1, 19].ToString() != ""))
                            {
                                QueryResults[lngLoopCounter1, 20] = "Good archive link.";
                            }
                        }
                        // PRINT OUT ALL RESULTS
                        bolPrintedSomeResults = false;
                        for (lngLoopCounter1 = 0; lngLoopCounter1 <= lngNumberOfRows; lngLoopCounter1++)
                        {
                            if ((chkReportBadLinks.Checked & Regex.IsMatch(QueryResults[lngLoopCounter1, 20].ToString(), "Un-linked.*")) || (chkReportGoodLinks.Checked & Regex.IsMatch(QueryResults[lngLoopCounter1, 20].ToString(), "Good.*")))
                            {
                                for (lngLoopCounter2 = 0; lngLoopCounter2 <= lngNumberOfRows; lngLoopCounter2++)   // TO PRINT OUT ALL RESULTS
                                {
                                    lngSortNumber++;
                                    // Fields 4, 6 to 11, 16 and 17 go through VBNumberSpacing, and
                                    // the revision date in field 14 goes through RemoveMidnight.
                                    // The panel and strip names in fields 3 and 5 are written as
                                    // they are.
                                    FileSystem.PrintLine(1, " " + lngSortNumber.ToString() + " ," + QueryResults[lngLoopCounter2, 1].ToString() + "," + QueryResults[lngLoopCounter2, 2].ToString() + "," + QueryResults[lngLoopCounter2, 3].ToString() + "," + clsGlobal.VBNumberSpacing(QueryResults[lngLoopCounter2, 4].ToString()) + "," + QueryResults[lngLoopCounter2, 5].ToString() + "," + clsGlobal.VBNumberSpacing(QueryResults[lngLoopCounter2, 6].ToString()) + "," + clsGlobal.VBNumberSpacing(QueryResults[lngLoopCounter2, 7].ToString()) + "," + clsGlobal.VBNumberSpacing(QueryResults[lngLoopCounter2, 8].ToString()) + "," + clsGlobal.VBNumberSpacing(QueryResults[lngLoopCounter2, 9].ToString()) + "," + clsGlobal.VBNumberSpacing(QueryResults[lngLoopCounter2, 10].ToString()) + "," + clsGlobal.VBNumberSpacing(QueryResults[lngLoopCounter2, 11].ToString()) + "," + QueryResults[lngLoopCounter2, 12].ToString() + "," + QueryResults[lngLoopCounter2, 13].ToString() + "," + clsGlobal.RemoveMidnight(QueryResults[lngLoopCounter2, 14].ToString()) + "," + QueryResults[lngLoopCounter2, 15].ToString() + "," + clsGlobal.VBNumberSpacing(QueryResults[lngLoopCounter2, 16].ToString()) + "," + clsGlobal.VBNumberSpacing(QueryResults[lngLoopCounter2, 17].ToString()) + "," + QueryResults[lngLoopCounter2, 18].ToString() + "," + QueryResults[lngLoopCounter2, 19].ToString() + "," + QueryResults[lngLoopCounter2, 20].ToString());
                                    lngNumberOfRecordsWritten++;
                                    bolPrintedSomeResults = true;
                                }
                                break;
                            }
                        }
                        if (bolPrintedSomeResults)
                        {
                            lngSortNumber++;
                            FileSystem.PrintLine(1, lngSortNumber);
                        }

                        strFileName = FileSystem.Dir();

                        #region Breaking out of search loop
                        Application.DoEvents();
                        // As in CheckLoops, a stop leaves only this folder's file loop. The flag
                        // stays set, so each later folder has its first file checked and written
                        // before the loop breaks again, and the output is closed after the last
                        // folder.
                        if ((bolStopTheReport))
                        {
                            break;
                        }
                        if ((optSplitFiles.Checked) & (lngNumberOfRecordsWritten > 10000))
                        {
                            FileSystem.FileClose(1);
                            lngFileNumber++;
                            lngNumberOfRecordsWritten = 0;
                            OpenStripsFile();
                        }
                        #endregion


                    }
                }

            }

            FileSystem.FileClose(1);
            if (Program.main != null)
            {
                Program.main.Status("Finished processing " + lngNumberOfFilesProcessed + " files.");
            }
            #endregion
          
        }
        #endregion


        #region BuildTagName
        /// <summary>
        /// Derives a tag name from an archive file name by reading fixed 1-based positions. The
        /// plant comes from positions 1 to 3 and the train from 5 to 7. The instrument type comes
        /// from 9 to 13 when position 8 is a hyphen, and from 8 to 12 otherwise. Then comes a loop
        /// number of one to four characters and an optional suffix. The parts pass through the
        /// strPlant, strTrain, strInstType, strLoopNumber and strSuffix fields, and position 4 is
        /// never read.
        /// </summary>
        private Object BuildTagName(ref string strFileName)
        {
            Object functionReturnValue = null;
            strPlant = clsGlobal.Left(strFileName, 3);
            // A space in position 5 is replaced by "0" followed by two spaces, so the train part
            // still has three characters.
            if (clsGlobal.Mid(strFileName, 5, 1) == " ")
            {
                strTrain = "0  ";
            }
            else
            {
                strTrain = clsGlobal.Mid(strFileName, 5, 3);
            }
            // A hyphen in position 8 moves the type one place later. For "ABC-D12-XY123-45-B.pdf",
            // positions 9 to 13 give "XY123".
            if (clsGlobal.Mid(strFileName, 8, 1) == "-")
            {
                strInstType = clsGlobal.Mid(strFileName, 9, 5);
            }
            else
            {
                strInstType = clsGlobal.Mid(strFileName, 8, 5);
            }
            if (clsGlobal.Mid(strFileName, 8, 1) == "-")
            {
                // The character at position 15 is taken whatever it is, and up to three more are
                // added while they are digits; lngEndOfLoopNumber records the last position used.
                // In the example, positions 15 and 16 give "45", position 17 is a hyphen, and the
                // end is 16.
                strLoopNumber = clsGlobal.Mid(strFileName, 15, 1);
                lngEndOfLoopNumber = 15;
                if (Regex.IsMatch(clsGlobal.Mid(strFileName, 16, 1), "[0123456789]"))
                {
                    strLoopNumber = strLoopNumber + clsGlobal.Mid(strFileName, 16, 1);
                    lngEndOfLoopNumber = 16;
                    if (Regex.IsMatch(clsGlobal.Mid(strFileName, 17, 1), "[0123456789]"))
                    {
                        strLoopNumber = strLoopNumber + clsGlobal.Mid(strFileName, 17, 1);
                        lngEndOfLoopNumber = 17;
                        if (Regex.IsMatch(clsGlobal.Mid(strFileName, 18, 1), "[0123456789]"))
                        {
                            strLoopNumber = strLoopNumber + clsGlobal.Mid(strFileName, 18, 1);
                            lngEndOfLoopNumber = 18;
                        }
                    }
                }
            }
            else
            {
                // Without the position-8 hyphen, the loop number starts right after the
                // five-character type, at position 13. Again one character is taken and then up to
                // three more digits.
                strLoopNumber = clsGlobal.Mid(strFileName, 13, 1);
                lngEndOfLoopNumber = 13;
                if (Regex.IsMatch(clsGlobal.Mid(strFileName, 14, 1), "[0123456789]"))
                {
                    strLoopNumber = strLoopNumber + clsGlobal.Mid(strFileName, 14, 1);
                    lngEndOfLoopNumber = 14;
                    if (Regex.IsMatch(clsGlobal.Mid(strFileName, 15, 1), "[0123456789]"))
                    {
                        strLoopNumber = strLoopNumber + clsGlobal.Mid(strFileName, 15, 1);
                        lngEndOfLoopNumber = 15;
                        if (Regex.IsMatch(clsGlobal.Mid(strFileName, 16, 1), "[0123456789]"))
                        {
                            strLoopNumber = strLoopNumber + clsGlobal.Mid(strFileName, 16, 1);
                            lngEndOfLoopNumber = 16;
                        }
                    }
                }
            }
            if (clsGlobal.Mid(strFileName, 8, 1) == "-")
            {
                // Counts the hyphens after the loop number up to the end of the name. Exactly one
                // means there is no suffix: "...-45-B.pdf" has only the hyphen at 17, so the
                // suffix is empty.
                lngNumberOfHyphens = 0;
                for (lngLoopCounter2 = lngEndOfLoopNumber + 1; lngLoopCounter2 <= strFileName.Length; lngLoopCounter2++)
                {
                    if (clsGlobal.Mid(strFileName, lngLoopCounter2, 1) == "-")
                    {
                        lngNumberOfHyphens++;
                    }
                }
                if (lngNumberOfHyphens == 1)
                {
                    strSuffix = "";
                }
                else
                {
                    // Otherwise finds the first hyphen after the loop number, looking no further
                    // than position 100, and takes up to four characters after it, stopping before
                    // the next hyphen. For "ABC-D12-XY123-45-B-2.pdf" the hyphen at 17 leads to
                    // "B", because position 19 is a hyphen.
                    for (lngLoopCounter2 = lngEndOfLoopNumber + 1; lngLoopCounter2 <= 100; lngLoopCounter2++)
                    {
                        if (clsGlobal.Mid(strFileName, lngLoopCounter2, 1) == "-")
                        {
                            break;
                        }
                    }
                    // Steps past the hyphen to the first suffix character.
                    lngLoopCounter2 = lngLoopCounter2 + 1;
                    strSuffix = clsGlobal.Mid(strFileName, lngLoopCounter2, 1);
                    if (clsGlobal.Mid(strFileName, lngLoopCounter2 + 1, 1) != "-")
                    {
                        strSuffix = strSuffix + clsGlobal.Mid(strFileName, lngLoopCounter2 + 1, 1);
                        if (clsGlobal.Mid(strFileName, lngLoopCounter2 + 2, 1) != "-")
                        {
                            strSuffix = strSuffix + clsGlobal.Mid(strFileName, lngLoopCounter2 + 2, 1);
                            if (clsGlobal.Mid(strFileName, lngLoopCounter2 + 3, 1) != "-")
                            {
                                strSuffix = strSuffix + clsGlobal.Mid(strFileName, lngLoopCounter2 + 3, 1);
                            }
                        }
                    }
                }
            }
            else
            {
                // Without the position-8 hyphen, a hyphen right after the loop number means there
                // is no suffix.
                if (clsGlobal.Mid(strFileName, lngEndOfLoopNumber + 1, 1) == "-")
                {
                    strSuffix = "";
                }
                else
                {
                    // Otherwise spaces after the loop number are skipped, up to position 100, and
                    // up to four characters are taken from the first non-space one, stopping
                    // before a hyphen.
                    for (lngLoopCounter2 = lngEndOfLoopNumber + 1; lngLoopCounter2 <= 100; lngLoopCounter2++)
                    {
                        if (clsGlobal.Mid(strFileName, lngLoopCounter2, 1) != " ")
                        {
                            break;
                        }
                    }
                    strSuffix = clsGlobal.Mid(strFileName, lngLoopCounter2, 1);
                    if (clsGlobal.Mid(strFileName, lngLoopCounter2 + 1, 1) != "-")
                    {
                        strSuffix = strSuffix + clsGlobal.Mid(strFileName, lngLoopCounter2 + 1, 1);
                        if (clsGlobal.Mid(strFileName, lngLoopCounter2 + 2, 1) != "-")
                        {
                            strSuffix = strSuffix + clsGlobal.Mid(strFileName, lngLoopCounter2 + 2, 1);
                            if (clsGlobal.Mid(strFileName, lngLoopCounter2 + 3, 1) != "-")
                            {
                                strSuffix = strSuffix + clsGlobal.Mid(strFileName, lngLoopCounter2 + 3, 1);
                            }
                        }
                    }
                }
            }
            // For example, plant "ABC", train "D12" and type "XY123" give "ABC-D12-XY123".
            functionReturnValue = strPlant + "-" + strTrain + "-" + strInstType;
            if (strSuffix == "")
            {
                functionReturnValue = functionReturnValue + "-" + strLoopNumber;
            }
            else
            {
                // With a suffix, the loop number is padded with spaces to four characters, so "45"
                // and "B" give "ABC-D12-XY123-45  -B".
                strLoopNumber = clsGlobal.Left(strLoopNumber + "    ", 4);
                functionReturnValue = functionReturnValue + "-" + strLoopNumber + "-" + strSuffix;
            }
            return functionReturnValue;
        }
        #endregion

        #region Database queries
        #region Q001
        /// <summary>
        /// Finds spec revision store entries whose spec_file_main equals the file name without its
        /// extension. It joins them through revision and spec sheet data to the component and its
        /// project, ordered by revision rev_id descending. Each row is written in the tag layout,
        /// with the file name in column 18 and an empty message in column 19. When nothing matches,
        /// one placeholder row holds only the query name and the file name.
        /// </summary>
        private void Q001(ref string strFileName)
        {
            // Set to 1 only around recordset.Open, so the catch can tell a failing statement from
            // a failure while reading rows. The first case reports Information.Err().Description
            // and the second the exception message.
            int constraintfailure;
            constraintfailure = 0;
            try
            {
                bool BOF = false;
                String status = "";
                // Keeps the name up to its last dot, so "AB-1.pdf" gives "AB-1", as spec_file_main is
                // stored (the archive pages add the extension to it). A name with no dot gives "".
                strFileNameTrimmed = clsGlobal.Left(strFileName, strFileName.LastIndexOf("."));
                // The name is compared with LIKE and no wildcard, so it works as an equality test,
                // except that % or _ in a file name match any characters. Single quotes are
                // doubled so a quote in the name stays inside the literal. The (+) outer-join
                // markers are on revision, spec_sheet_data and component.
                strConnString = "SELECT " +
" spec_revision_store.spec_file_main, " +
" spec_revision_store.rev_id, spec_revision_store.dwg_id, " +
" revision.dwg_id," +
" revision.rev_id, revision.rev_no, revision.rev_desc, revision.rev_date, revision.rev_create_by, " +
" spec_sheet_data.dwg_id , spec_sheet_data.cmpnt_id, component.cmpnt_id, component.cmpnt_name," +
" engineering_project.engineer_name" +
" FROM" +
" spec_revision_store, Revision, spec_sheet_data, component, engineering_project" +
" WHERE " +
" spec_revision_store.dwg_id=revision.dwg_id(+) AND" +
" component.eng_proj_id=engineering_project.eng_proj_id AND" +
" spec_revision_store.rev_id=revision.rev_id(+) AND" +
" revision.dwg_id=spec_sheet_data.dwg_id(+) AND" +
" spec_sheet_data.cmpnt_id=component.cmpnt_id(+) AND" +
" spec_revision_store.spec_file_main like '" + strFileNameTrimmed.Replace("'", "''") + "'" +
"ORDER" +
" by revision.rev_id DESC";
                
                constraintfailure = 1;
                recordset.Open(strConnString, dbConnection, ref BOF, ref status);
                constraintfailure = 0;
                // Rows are read from the first one until EOF. The do-while reads at least one row,
                // which the RecordCount test makes sure exists.
                if (recordset.RecordCount() > 0)
                {
                    recordset.MoveFirst();
                    do
                    {

                        // Each field is read twice, once for the null test and once for the value.
                        // A null becomes an empty string so that the later ToString calls and
                        // comparisons work on every cell.
                        if (recordset.Field(0, ref BOF, ref status) != null)
                            QueryResults[lngQueryResultsPointer, 17] = recordset.Field(0, ref BOF, ref status);  // Spec File Main
                        else
                            QueryResults[lngQueryResultsPointer, 17] = "";
                        

                        if (recordset.Field(1, ref BOF, ref status) != null)
                            QueryResults[lngQueryResultsPointer, 15] = recordset.Field(1, ref BOF, ref status);  // SSR Rev ID
                        else
                            QueryResults[lngQueryResultsPointer, 15] = "";
                        

                        if (recordset.Field(2, ref BOF, ref status) != null)
                            QueryResults[lngQueryResultsPointer, 16] = recordset.Field(2, ref BOF, ref status);  // SSR Dwg ID
                        else
                            QueryResults[lngQueryResultsPointer, 16] = "";
                        

                        if (recordset.Field(3, ref BOF, ref status) != null)
                            QueryResults[lngQueryResultsPointer, 7] = recordset.Field(3, ref BOF, ref status);  // Revision Dwg ID
                        else
                            QueryResults[lngQueryResultsPointer, 7] = "";
                        

                        if (recordset.Field(4, ref BOF, ref status) != null)
                            QueryResults[lngQueryResultsPointer, 8] = recordset.Field(4, ref BOF, ref status);  // Rev Rev ID
                        else
                            QueryResults[lngQueryResultsPointer, 8] = "";
                        

                        if (recordset.Field(5, ref BOF, ref status) != null)
                            QueryResults[lngQueryResultsPointer, 9] = recordset.Field(5, ref BOF, ref status);  // Rev Number
                        else
                            QueryResults[lngQueryResultsPointer, 9] = "";
                        

                        // Commas in the description become hyphens because the report joins fields
                        // with bare commas, so "Issued, for review" is written as "Issued- for
                        // review". Only the description is cleaned this way.
                        if (recordset.Field(6, ref BOF, ref status) != null)
                            QueryResults[lngQueryResultsPointer, 10] = recordset.Field(6, ref BOF, ref status).ToString().Replace(",", "-");  // Rev Description
                        else
                            QueryResults[lngQueryResultsPointer, 10] = "";
                        

                        // A null date gives an empty cell, but a date whose text is empty gives "#
                        // Invalid #". The inner try turns a failing read into the same marker.
                        if (recordset.Field(7, ref BOF, ref status) != null)
                            if (!String.IsNullOrEmpty(recordset.Field(7, ref BOF, ref status).ToString()))
                            {
                                try
                                {
                                    QueryResults[lngQueryResultsPointer, 11] = recordset.Field(7, ref BOF, ref status); // Rev Date
                                }
                                catch
                                {
                                    QueryResults[lngQueryResultsPointer, 11] = "# Invalid #";
                                }
                            }
                            else
                            {
                                QueryResults[lngQueryResultsPointer, 11] = "# Invalid #";
                            }
                        else
                            QueryResults[lngQueryResultsPointer, 11] = "";
                        

                        if (recordset.Field(8, ref BOF, ref status) != null)
                            QueryResults[lngQueryResultsPointer, 12] = recordset.Field(8, ref BOF, ref status); // Rev Created By
                        else
                            QueryResults[lngQueryResultsPointer, 12] = "";
                        

                        if (recordset.Field(9, ref BOF, ref status) != null)
                            QueryResults[lngQueryResultsPointer, 6] = recordset.Field(9, ref BOF, ref status); // SSD Dwg ID
                        else
                            QueryResults[lngQueryResultsPointer, 6] = "";
                        

                        if (recordset.Field(10, ref BOF, ref status) != null)
                            QueryResults[lngQueryResultsPointer, 5] = recordset.Field(10, ref BOF, ref status); // SSD Component ID
                        else
                            QueryResults[lngQueryResultsPointer, 5] = "";
                        

                        // The component ID is handled like the date: null gives an empty cell, and
                        // empty text or a failing read gives "# Invalid #".
                        if (recordset.Field(11, ref BOF, ref status) != null)
                            if (!String.IsNullOrEmpty(recordset.Field(11, ref BOF, ref status).ToString()))
                            {
                                try
                                {
                                    QueryResults[lngQueryResultsPointer, 4] = recordset.Field(11, ref BOF, ref status); // Component ID
                                }
                                catch
                                {
                                    QueryResults[lngQueryResultsPointer, 4] = "# Invalid #";
                                }
                            }
                            else
                            {
                                QueryResults[lngQueryResultsPointer, 4] = "# Invalid #";
                            }
                        else
                            QueryResults[lngQueryResultsPointer, 4] = "";
                        

                        if (recordset.Field(12, ref BOF, ref status) != null)
                            QueryResults[lngQueryResultsPointer, 3] = recordset.Field(12, ref BOF, ref status); // Component Name
                        else
                            QueryResults[lngQueryResultsPointer, 3] = "";
                        

                        if (recordset.Field(13, ref BOF, ref status) != null)
                            QueryResults[lngQueryResultsPointer, 2] = recordset.Field(13, ref BOF, ref status); // Project Name
                        else
                            QueryResults[lngQueryResultsPointer, 2] = "";
                        
                        // Q001 reads no drawing columns, so columns 13 and 14, which the tag
                        // header labels as DRAWING dwg_id and rev_id, are filled with N/A.
                        QueryResults[lngQueryResultsPointer, 1] = "Q001";
                        QueryResults[lngQueryResultsPointer, 13] = "N/A"; // Panel Name
                        QueryResults[lngQueryResultsPointer, 14] = "N/A"; // Strip Name
                        QueryResults[lngQueryResultsPointer, 18] = strFileName;
                        QueryResults[lngQueryResultsPointer, 19] = "";
                        // An empty project name is shown as AS BUILT. This applies only to matched
                        // rows; the placeholder row keeps an empty project.
                        if (QueryResults[lngQueryResultsPointer, 2].ToString() == "") QueryResults[lngQueryResultsPointer, 2] = "AS BUILT";
                        recordset.MoveNext();
                        lngQueryResultsPointer++;
                    } while (!recordset.EOF());
                }
                else
                {
                    // With no match, one placeholder row still goes in, carrying the query name
                    // and the file on disk. The analysis in CheckTags then marks it Un-linked,
                    // because column 17 is empty.
                    QueryResults[lngQueryResultsPointer, 1] = "Q001";
                    QueryResults[lngQueryResultsPointer, 2] = "";
                    QueryResults[lngQueryResultsPointer, 3] = "";
                    QueryResults[lngQueryResultsPointer, 4] = "";
                    QueryResults[lngQueryResultsPointer, 5] = "";
                    QueryResults[lngQueryResultsPointer, 6] = "";
                    QueryResults[lngQueryResultsPointer, 7] = "";
                    QueryResults[lngQueryResultsPointer, 8] = "";
                    QueryResults[lngQueryResultsPointer, 9] = "";
                    QueryResults[lngQueryResultsPointer, 10] = "";
                    QueryResults[lngQueryResultsPointer, 11] = "";
                    QueryResults[lngQueryResultsPointer, 12] = "";
                    QueryResults[lngQueryResultsPointer, 13] = "";
                    QueryResults[lngQueryResultsPointer, 14] = "";
                    QueryResults[lngQueryResultsPointer, 15] = "";
                    QueryResults[lngQueryResultsPointer, 16] = "";
                    QueryResults[lngQueryResultsPointer, 17] = "";
                    QueryResults[lngQueryResultsPointer, 18] = strFileName;
                    QueryResults[lngQueryResultsPointer, 19] = "";
                    lngQueryResultsPointer++;
                }
                recordset.Close();
            }
            catch (Exception ex)
            {
                // A failure leaves the pointer where the last completed row put it, so rows
                // finished before the failure stay in the group. The error is reported only
                // through the main form's status.
                if (constraintfailure == 1)
                {
                    if (Program.main != null)
                    {
                        Program.main.Status("Q001:  Failed.  Oracle reports: " + Information.Err().Description);
                    }
                }
                else
                {
                    if (Program.main != null)
                    {
                        Program.main.Status("Q001:  Error: " + ex.Message);
                    }
                }
            }
        }
        #endregion
        #region Q002
        /// <summary>
        /// Same file lookup as Q001, but joined through drawing instead of revision. It fills the
        /// drawing's dwg_id and rev_id in columns 13 and 14 and puts N/A in the revision columns 7
        /// to 12. Unlike Q001, it builds the SQL before the try block.
        /// </summary>
        private void Q002(ref string strFileName)

        {
            int constraintfailure;
            constraintfailure = 0;
            // Trimmed the same way as in Q001, keeping the name up to its last dot.
            strFileNameTrimmed = clsGlobal.Left(strFileName, strFileName.LastIndexOf("."));
            
            // The same LIKE comparison, quote doubling and outer-join markers as Q001, with
            // drawing as the first optional table.
            strConnString = "SELECT" +
" spec_revision_store.spec_file_main, spec_revision_store.rev_id, spec_revision_store.dwg_id," +
" drawing.dwg_id, drawing.rev_id, " +
" spec_sheet_data.dwg_id , spec_sheet_data.cmpnt_id, component.cmpnt_id, component.cmpnt_name, " +
" engineering_project.engineer_name" +
" FROM" +
" spec_revision_store, drawing, spec_sheet_data, component, engineering_project" +
" WHERE" +
" spec_revision_store.dwg_id=drawing.dwg_id(+) AND" +
" component.eng_proj_id=engineering_project.eng_proj_id AND" +
" drawing.dwg_id=spec_sheet_data.dwg_id(+) AND" +
" spec_sheet_data.cmpnt_id=component.cmpnt_id(+) AND" +
" spec_revision_store.spec_file_main like '" + strFileNameTrimmed.Replace("'", "''") + "'" +
"ORDER" +
" by drawing.rev_id DESC";

            try
            {
                constraintfailure = 1;
                bool BOF = false;
                String status = "";
                recordset.Open(strConnString, dbConnection, ref BOF, ref status);
                constraintfailure = 0;
                if (recordset.RecordCount() > 0)
                {
                    recordset.MoveFirst();
                    do
                    {

                        if (recordset.Field(0, ref BOF, ref status) != null)
                            QueryResults[lngQueryResultsPointer, 17] = recordset.Field(0, ref BOF, ref status);  // Spec File Main
                        else
                            QueryResults[lngQueryResultsPointer, 17] = "";


                        if (recordset.Field(1, ref BOF, ref status) != null)
                            QueryResults[lngQueryResultsPointer, 15] = recordset.Field(1, ref BOF, ref status);  // SSR Rev ID
                        else
                            QueryResults[lngQueryResultsPointer, 15] = "";


                        if (recordset.Field(2, ref BOF, ref status) != null)
                            QueryResults[lngQueryResultsPointer, 16] = recordset.Field(2, ref BOF, ref status);  // SSR Dwg ID
                        else
                            QueryResults[lngQueryResultsPointer, 16] = "";


                        // In the tag layout, columns 13 and 14 are the DRAWING dwg_id and rev_id,
                        // which only Q002 and Q003 fill from the database.
                        if (recordset.Field(3, ref BOF, ref status) != null)
                            QueryResults[lngQueryResultsPointer, 13] = recordset.Field(3, ref BOF, ref status);  // Drawing Dwg ID
                        else
                            QueryResults[lngQueryResultsPointer, 13] = "";


                        if (recordset.Field(4, ref BOF, ref status) != null)
                            QueryResults[lngQueryResultsPointer, 14] = recordset.Field(4, ref BOF, ref status);  // Drawing Rev ID
                        else
                            QueryResults[lngQueryResultsPointer, 14] = "";


                        if (recordset.Field(5, ref BOF, ref status) != null)
                            QueryResults[lngQueryResultsPointer, 6] = recordset.Field(5, ref BOF, ref status); // SSD Dwg ID
                        else
                            QueryResults[lngQueryResultsPointer, 6] = "";


                        if (recordset.Field(6, ref BOF, ref status) != null)
                            QueryResults[lngQueryResultsPointer, 5] = recordset.Field(6, ref BOF, ref status); // SSD Component ID
                        else
                            QueryResults[lngQueryResultsPointer, 5] = "";


                        if (recordset.Field(7, ref BOF, ref status) != null)
                            QueryResults[lngQueryResultsPointer, 4] = recordset.Field(7, ref BOF, ref status); // Component ID
                        else
                            QueryResults[lngQueryResultsPointer, 4] = "";


                        if (recordset.Field(8, ref BOF, ref status) != null)
                            QueryResults[lngQueryResultsPointer, 3] = recordset.Field(8, ref BOF, ref status); // Component Name
                        else
                            QueryResults[lngQueryResultsPointer, 3] = "";


                        if (recordset.Field(9, ref BOF, ref status) != null)
                            QueryResults[lngQueryResultsPointer, 2] = recordset.Field(9, ref BOF, ref status); // Project Name
                        else
                            QueryResults[lngQueryResultsPointer, 2] = "";


                        // N/A in the revision columns marks that this query reads none of them.
                        // Q002 rows therefore never match a revision number in
                        // CheckWhetherFileIsRelinkable.
                        QueryResults[lngQueryResultsPointer, 1] = "Q002";
                        QueryResults[lngQueryResultsPointer, 7] = "N/A"; // Rev Dwg ID
                        QueryResults[lngQueryResultsPointer, 8] = "N/A"; // Rev Rev ID
                        QueryResults[lngQueryResultsPointer, 9] = "N/A"; // Rev Number
                        QueryResults[lngQueryResultsPointer, 10] = "N/A"; // Rev Description
                        QueryResults[lngQueryResultsPointer, 11] = "N/A"; // Rev Date
                        QueryResults[lngQueryResultsPointer, 12] = "N/A"; // Rev Created By
                        QueryResults[lngQueryResultsPointer, 18] = strFileName;
                        QueryResults[lngQueryResultsPointer, 19] = "";
                        if (QueryResults[lngQueryResultsPointer, 2].ToString() == "") QueryResults[lngQueryResultsPointer, 2] = "AS BUILT";
                        recordset.MoveNext();
                        lngQueryResultsPointer++;
                    } while (!recordset.EOF());
                }
                else
                {
                    // Placeholder row with the file on disk and no stored name, so CheckTags marks
                    // it Un-linked.
                    QueryResults[lngQueryResultsPointer, 1] = "Q002";
                    QueryResults[lngQueryResultsPointer, 2] = "";
                    QueryResults[lngQueryResultsPointer, 3] = "";
                    QueryResults[lngQueryResultsPointer, 4] = "";
                    QueryResults[lngQueryResultsPointer, 5] = "";
                    QueryResults[lngQueryResultsPointer, 6] = "";
                    QueryResults[lngQueryResultsPointer, 7] = "";
                    QueryResults[lngQueryResultsPointer, 8] = "";
                    QueryResults[lngQueryResultsPointer, 9] = "";
                    QueryResults[lngQueryResultsPointer, 10] = "";
                    QueryResults[lngQueryResultsPointer, 11] = "";
                    QueryResults[lngQueryResultsPointer, 12] = "";
                    QueryResults[lngQueryResultsPointer, 13] = "";
                    QueryResults[lngQueryResultsPointer, 14] = "";
                    QueryResults[lngQueryResultsPointer, 15] = "";
                    QueryResults[lngQueryResultsPointer, 16] = "";
                    QueryResults[lngQueryResultsPointer, 17] = "";
                    QueryResults[lngQueryResultsPointer, 18] = strFileName;
                    QueryResults[lngQueryResultsPointer, 19] = "";
                    lngQueryResultsPointer++;
                }

                recordset.Close();
            }
            catch (Exception ex)
            {
                if (constraintfailure == 1)
                {
                    if (Program.main != null)
                    {
                        Program.main.Status("Q002:  Failed.  Oracle reports: " + Information.Err().Description);
                    }
                }
                else
                {
                    if (Program.main != null)
                    {
                        Program.main.Status("Q002:  Error: " + ex.Message);
                    }
                }
            }
        }
        #endregion
        #region Q003
        /// <summary>
        /// Looks up a derived tag name in component, then outward through spec sheet data, drawing
        /// and the spec revision store, ordered by drawing rev_id descending. Column 18 is left
        /// empty on every row, so these rows carry no file on disk. The placeholder row puts the
        /// tag name in column 3.
        /// </summary>
        private void Q003(ref string strTagName)

        {
            int constraintfailure;
            constraintfailure = 0;

            // cmpnt_name is matched with LIKE, so % or _ in the derived name act as wildcards. The
            // join to spec_sheet_data has no (+) marker, so a component needs spec sheet data to
            // return a row.
            strConnString = "SELECT" +
" component.cmpnt_name,component.cmpnt_id, " +
" spec_sheet_data.cmpnt_id,spec_sheet_data.dwg_id, " +
" drawing.dwg_id, drawing.rev_id, " +
" spec_revision_store.rev_id , spec_revision_store.dwg_id, " +
" spec_revision_store.spec_file_main, " +
" engineer_name" +
" FROM" +
" component, spec_sheet_data, drawing, spec_revision_store, engineering_project" +
" WHERE" +
" component.cmpnt_id = spec_sheet_data.cmpnt_id AND" +
" spec_sheet_data.dwg_id=drawing.dwg_id(+) AND" +
" drawing.dwg_id=spec_revision_store.dwg_id(+) AND" +
" component.cmpnt_name like '" + strTagName.Replace("'", "''") + "'" +
"AND component.eng_proj_id=engineering_project.eng_proj_id" +
" ORDER" +
" by drawing.rev_id DESC";
            try
            {
                constraintfailure = 1;
                bool BOF = false;
                String status = "";
                recordset.Open(strConnString, dbConnection, ref BOF, ref status);
                constraintfailure = 0;
                if (recordset.RecordCount() > 0)
                {
                    recordset.MoveFirst();
                    do
                    {

                        if (recordset.Field(0, ref BOF, ref status) != null)
                            QueryResults[lngQueryResultsPointer, 3] = recordset.Field(0, ref BOF, ref status);  // Tag
                        else
                            QueryResults[lngQueryResultsPointer, 3] = "";


                        if (recordset.Field(1, ref BOF, ref status) != null)
                            QueryResults[lngQueryResultsPointer, 4] = recordset.Field(1, ref BOF, ref status);  // Tag.ID
                        else
                            QueryResults[lngQueryResultsPointer, 4] = "";


                        if (recordset.Field(2, ref BOF, ref status) != null)
                            QueryResults[lngQueryResultsPointer, 5] = recordset.Field(2, ref BOF, ref status);  // SpecSheetData.ID
                        else
                            QueryResults[lngQueryResultsPointer, 5] = "";


                        if (recordset.Field(3, ref BOF, ref status) != null)
                            QueryResults[lngQueryResultsPointer, 6] = recordset.Field(3, ref BOF, ref status);  // SpecSheetData.DwgID (ID of the DrawingLoop for this Drawing (same as DWG Dwg ID), used to query AssociatedLoops)
                        else
                            QueryResults[lngQueryResultsPointer, 6] = "";


                        if (recordset.Field(4, ref BOF, ref status) != null)
                            QueryResults[lngQueryResultsPointer, 13] = recordset.Field(4, ref BOF, ref status);  // Drawing Dwg ID
                        else
                            QueryResults[lngQueryResultsPointer, 13] = "";


                        if (recordset.Field(5, ref BOF, ref status) != null)
                            QueryResults[lngQueryResultsPointer, 14] = recordset.Field(5, ref BOF, ref status);  // Drawing Rev ID
                        else
                            QueryResults[lngQueryResultsPointer, 14] = "";


                        if (recordset.Field(6, ref BOF, ref status) != null)
                            QueryResults[lngQueryResultsPointer, 15] = recordset.Field(6, ref BOF, ref status); // SpecRevisionStore.RevID
                        else
                            QueryResults[lngQueryResultsPointer, 15] = "";


                        if (recordset.Field(7, ref BOF, ref status) != null)
                            QueryResults[lngQueryResultsPointer, 16] = recordset.Field(7, ref BOF, ref status); // SpecRevisionStore.JobNo
                        else
                            QueryResults[lngQueryResultsPointer, 16] = "";



                        if (recordset.Field(8, ref BOF, ref status) != null)
                            QueryResults[lngQueryResultsPointer, 17] = recordset.Field(8, ref BOF, ref status); // Spec File Main
                        else
                            QueryResults[lngQueryResultsPointer, 17] = "";



                        if (recordset.Field(9, ref BOF, ref status) != null)
                            QueryResults[lngQueryResultsPointer, 2] = recordset.Field(9, ref BOF, ref status); // Engineering Project
                        else
                            QueryResults[lngQueryResultsPointer, 2] = "";


                        // As in Q002, the revision columns get N/A because this query reads only
                        // drawing-level data.
                        QueryResults[lngQueryResultsPointer, 1] = "Q003";

                        QueryResults[lngQueryResultsPointer, 7] = "N/A"; // Revision Dwg ID
                        QueryResults[lngQueryResultsPointer, 8] = "N/A"; // Rev Rev ID
                        QueryResults[lngQueryResultsPointer, 9] = "N/A"; // Rev Number
                        QueryResults[lngQueryResultsPointer, 10] = "N/A"; // Rev Description
                        QueryResults[lngQueryResultsPointer, 11] = "N/A"; // Rev Date
                        QueryResults[lngQueryResultsPointer, 12] = "N/A"; // Rev Created By
                        QueryResults[lngQueryResultsPointer, 18] = ""; //TO Match Q004
                        QueryResults[lngQueryResultsPointer, 19] = "";
                        if (QueryResults[lngQueryResultsPointer, 2] == (object)"") QueryResults[lngQueryResultsPointer, 2] = "AS BUILT";
                        recordset.MoveNext();
                        lngQueryResultsPointer++;
                    } while (!recordset.EOF());
                }
                else
                {
                    // With no matching component, the derived tag name still appears in column 3
                    // of the placeholder row.
                    QueryResults[lngQueryResultsPointer, 1] = "Q003";
                    QueryResults[lngQueryResultsPointer, 2] = "";
                    QueryResults[lngQueryResultsPointer, 3] = strTagName;
                    QueryResults[lngQueryResultsPointer, 4] = "";
                    QueryResults[lngQueryResultsPointer, 5] = "";
                    QueryResults[lngQueryResultsPointer, 6] = "";
                    QueryResults[lngQueryResultsPointer, 7] = "";
                    QueryResults[lngQueryResultsPointer, 8] = "";
                    QueryResults[lngQueryResultsPointer, 9] = "";
                    QueryResults[lngQueryResultsPointer, 10] = "";
                    QueryResults[lngQueryResultsPointer, 11] = "";
                    QueryResults[lngQueryResultsPointer, 12] = "";
                    QueryResults[lngQueryResultsPointer, 13] = "";
                    QueryResults[lngQueryResultsPointer, 14] = "";
                    QueryResults[lngQueryResultsPointer, 15] = "";
                    QueryResults[lngQueryResultsPointer, 16] = "";
                    QueryResults[lngQueryResultsPointer, 17] = "";
                    QueryResults[lngQueryResultsPointer, 18] = "";
                    QueryResults[lngQueryResultsPointer, 19] = "";
                    lngQueryResultsPointer++;
                }

                recordset.Close();


            }
            catch (Exception ex)
            {
                if (constraintfailure == 1)
                {
                    if (Program.main != null)
                    {
                        Program.main.Status("Q003:  Failed.  Oracle reports: " + Information.Err().Description);
                    }
                }
                else
                {
                    if (Program.main != null)
                    {
                        Program.main.Status("Q003:  Error: " + ex.Message);
                    }
                }
            }
        }
        #endregion
        #region Q004
        /// <summary>
        /// Revision-level counterpart of Q003. The same tag lookup is joined through revision
        /// instead of drawing, which fills revision number, description, date and creator in
        /// columns 7 to 12 and puts N/A in the drawing columns 13 and 14. Its rows, like Q001's,
        /// carry real revision numbers for CheckWhetherFileIsRelinkable to match.
        /// </summary>
        private void Q004(ref string strTagName)
        {
            int constraintfailure;
            constraintfailure = 0;
            try
            {
                bool BOF = false;
                String status = "";
                // The spec revision store is joined on both dwg_id and rev_id, so each revision
                // row gets the stored file of that exact revision, or empty cells when there is
                // none.
                strConnString = "SELECT" +
" component.cmpnt_name,component.cmpnt_id," +
" spec_sheet_data.cmpnt_id,spec_sheet_data.dwg_id, " +
" revision.dwg_id, revision.rev_id, revision.rev_no, revision.rev_desc, revision.rev_date, revision.rev_create_by," +
" spec_revision_store.rev_id, spec_revision_store.dwg_id , " +
" spec_revision_store.spec_file_main, " +
" engineer_name" +
" FROM" +
" component, spec_sheet_data, revision, spec_revision_store, engineering_project" +
" WHERE" +
" component.cmpnt_id = spec_sheet_data.cmpnt_id AND" +
" spec_sheet_data.dwg_id=revision.dwg_id(+) AND" +
" revision.dwg_id=spec_revision_store.dwg_id(+) AND" +
" revision.rev_id=spec_revision_store.rev_id(+) AND" +
" component.cmpnt_name like '" + strTagName.Replace("'", "''") + "' AND" +
" component.eng_proj_id=engineering_project.eng_proj_id" +
" ORDER" +
" by revision.rev_id DESC";

                constraintfailure = 1;
                recordset.Open(strConnString, dbConnection, ref BOF, ref status);
                constraintfailure = 0;
                if (recordset.RecordCount() > 0)
                {
                    recordset.MoveFirst();
                    do
                    {

                        if (recordset.Field(0, ref BOF, ref status) != null)
                            QueryResults[lngQueryResultsPointer, 3] = recordset.Field(0, ref BOF, ref status);  // Tag
                        else
                            QueryResults[lngQueryResultsPointer, 3] = "";


                        if (recordset.Field(1, ref BOF, ref status) != null)
                            QueryResults[lngQueryResultsPointer, 4] = recordset.Field(1, ref BOF, ref status);  // Tag.ID
                        else
                            QueryResults[lngQueryResultsPointer, 4] = "";


                        if (recordset.Field(2, ref BOF, ref status) != null)
                            QueryResults[lngQueryResultsPointer, 5] = recordset.Field(2, ref BOF, ref status);  // SpecSheetData.ID
                        else
                            QueryResults[lngQueryResultsPointer, 5] = "";


                        if (recordset.Field(3, ref BOF, ref status) != null)
                            QueryResults[lngQueryResultsPointer, 6] = recordset.Field(3, ref BOF, ref status);  // SpecSheetData.DwgID (ID of the DrawingLoop for this Drawing (same as DWG Dwg ID), used to query AssociatedLoops)
                        else
                            QueryResults[lngQueryResultsPointer, 6] = "";


                        if (recordset.Field(4, ref BOF, ref status) != null)
                            QueryResults[lngQueryResultsPointer, 7] = recordset.Field(4, ref BOF, ref status);  // Revision Dwg ID
                        else
                            QueryResults[lngQueryResultsPointer, 7] = "";


                        if (recordset.Field(5, ref BOF, ref status) != null)
                            QueryResults[lngQueryResultsPointer, 8] = recordset.Field(5, ref BOF, ref status);  // Rev Rev ID
                        else
                            QueryResults[lngQueryResultsPointer, 8] = "";


                        if (recordset.Field(6, ref BOF, ref status) != null)
                            QueryResults[lngQueryResultsPointer, 9] = recordset.Field(6, ref BOF, ref status); // Rev Number
                        else
                            QueryResults[lngQueryResultsPointer, 9] = "";


                        if (recordset.Field(7, ref BOF, ref status) != null)
                            QueryResults[lngQueryResultsPointer, 10] = recordset.Field(7, ref BOF, ref status).ToString().Replace(",", "-"); // Rev Description
                        else
                            QueryResults[lngQueryResultsPointer, 10] = "";


                        if (recordset.Field(8, ref BOF, ref status) != null)
                            if (!String.IsNullOrEmpty(recordset.Field(8, ref BOF, ref status).ToString()))
                            {
                                try
                                {
                                    QueryResults[lngQueryResultsPointer, 11] = recordset.Field(8, ref BOF, ref status); // Rev Date
                                }
                                catch
                                {
                                    QueryResults[lngQueryResultsPointer, 11] = "# Invalid #";
                                }
                            }
                            else
                            {
                                QueryResults[lngQueryResultsPointer, 11] = "# Invalid #";
                            }
                        else
                            QueryResults[lngQueryResultsPointer, 11] = "";


                        if (recordset.Field(9, ref BOF, ref status) != null)
                            QueryResults[lngQueryResultsPointer, 12] = recordset.Field(9, ref BOF, ref status); // Rev Created By
                        else
                            QueryResults[lngQueryResultsPointer, 12] = "";


                        if (recordset.Field(10, ref BOF, ref status) != null)
                            QueryResults[lngQueryResultsPointer, 15] = recordset.Field(10, ref BOF, ref status); // SpecRevisionStore.RevID
                        else
                            QueryResults[lngQueryResultsPointer, 15] = "";


                        if (recordset.Field(11, ref BOF, ref status) != null)
                            QueryResults[lngQueryResultsPointer, 16] = recordset.Field(11, ref BOF, ref status); // SpecRevisionStore.JobNo
                        else
                            QueryResults[lngQueryResultsPointer, 16] = "";


                        if (recordset.Field(12, ref BOF, ref status) != null)
                            QueryResults[lngQueryResultsPointer, 17] = recordset.Field(12, ref BOF, ref status); // Spec File Main
                        else
                            QueryResults[lngQueryResultsPointer, 17] = "";


                        if (recordset.Field(13, ref BOF, ref status) != null)
                            QueryResults[lngQueryResultsPointer, 2] = recordset.Field(13, ref BOF, ref status); // Engineering Project
                        else
                            QueryResults[lngQueryResultsPointer, 2] = "";
                        

                        // Column 18 is left empty as in Q003, so these rows have no file on disk.
                        QueryResults[lngQueryResultsPointer, 1] = "Q004";
                        QueryResults[lngQueryResultsPointer, 13] = "N/A"; // Panel Name
                        QueryResults[lngQueryResultsPointer, 14] = "N/A"; // Strip Name
                        QueryResults[lngQueryResultsPointer, 18] = "";
                        QueryResults[lngQueryResultsPointer, 19] = "";
                        if (QueryResults[lngQueryResultsPointer, 2].ToString() == "") QueryResults[lngQueryResultsPointer, 2] = "AS BUILT";
                        recordset.MoveNext();
                        lngQueryResultsPointer++;
                    } while (!recordset.EOF());
                }
                else
                {
                    // Placeholder with the derived tag name in column 3 and every other cell
                    // empty.
                    QueryResults[lngQueryResultsPointer, 1] = "Q004";
                    QueryResults[lngQueryResultsPointer, 2] = "";
                    QueryResults[lngQueryResultsPointer, 3] = strTagName;
                    QueryResults[lngQueryResultsPointer, 4] = "";
                    QueryResults[lngQueryResultsPointer, 5] = "";
                    QueryResults[lngQueryResultsPointer, 6] = "";
                    QueryResults[lngQueryResultsPointer, 7] = "";
                    QueryResults[lngQueryResultsPointer, 8] = "";
                    QueryResults[lngQueryResultsPointer, 9] = "";
                    QueryResults[lngQueryResultsPointer, 10] = "";
                    QueryResults[lngQueryResultsPointer, 11] = "";
                    QueryResults[lngQueryResultsPointer, 12] = "";
                    QueryResults[lngQueryResultsPointer, 13] = "";
                    QueryResults[lngQueryResultsPointer, 14] = "";
                    QueryResults[lngQueryResultsPointer, 15] = "";
                    QueryResults[lngQueryResultsPointer, 16] = "";
                    QueryResults[lngQueryResultsPointer, 17] = "";
                    QueryResults[lngQueryResultsPointer, 18] = "";
                    QueryResults[lngQueryResultsPointer, 19] = "";
                    lngQueryResultsPointer++;
                }
                recordset.Close();
            }
            catch (Exception ex)
            {
                if (constraintfailure == 1)
                {
                    if (Program.main != null)
                    {
                        Program.main.Status("Q004:  Failed.  Oracle reports: " + Information.Err().Description);
                    }
                }
                else
                {
                    if (Program.main != null)
                    {
                        Program.main.Status("Q004:  Error: " + ex.Message);
                    }
                }
            }
            
        }
        #endregion
        #region Q005
        /// <summary>
        /// Finds panel strip drawings whose saved path ends in a path separator followed by this file
        /// name. The leading % lets the path have any folder in front. Results use the strip
        /// layout, with the file on disk in column 19 and the message in column 20.
        /// </summary>
        private void Q005(ref string strFileName)
        {
            int constraintfailure;
            constraintfailure = 0;
            try
            {
                bool BOF = false;
                String status = "";
                // The pattern is % followed by the path separator and the file name, so only a
                // whole final path component matches, whatever folders come before it. Quotes are
                // doubled, and % or _ in the name still act as wildcards.
                strConnString = "SELECT" +
" engineering_project.engineer_name, panel.panel_name, panel.panel_id, panel_strip.strip_name, panel_strip.strip_id, " +
" drawing.dwg_key1_id, drawing.dwg_key2_id, drawing.dwg_id, " +
" revision.dwg_id, revision.rev_id, revision.rev_no, revision.rev_desc, revision.rev_date, revision.rev_create_by," +
" save_revision_store.dwg_id , save_revision_store.rev_id," +
" save_revision_store.path_file_name" +
" FROM save_revision_store, Revision, drawing, panel, panel_strip, engineering_project" +
" WHERE" +
" save_revision_store.rev_id=revision.rev_id(+) AND" +
" save_revision_store.dwg_id=revision.dwg_id(+) AND" +
" revision.dwg_id=drawing.dwg_id(+) AND" +
" drawing.dwg_key1_id=panel.panel_id(+) AND" +
" drawing.dwg_key2_id=panel_strip.strip_id(+) AND" +
" panel.eng_proj_id=engineering_project.eng_proj_id AND" +
" save_revision_store.path_file_name like '%" + Path.DirectorySeparatorChar + strFileName.Replace("'", "''") + "' ORDER" +
" by revision.rev_id DESC";

                constraintfailure = 1;
                recordset.Open(strConnString, dbConnection, ref BOF, ref status);
                constraintfailure = 0;
                if (recordset.RecordCount() > 0)
                {
                    recordset.MoveFirst();
                    do
                    {

                        if (recordset.Field(0, ref BOF, ref status) != null)
                            QueryResults[lngQueryResultsPointer, 2] = recordset.Field(0, ref BOF, ref status);  // Eng Project
                        else
                            QueryResults[lngQueryResultsPointer, 2] = "";


                        if (recordset.Field(1, ref BOF, ref status) != null)
                            QueryResults[lngQueryResultsPointer, 3] = recordset.Field(1, ref BOF, ref status);  // Panel Name
                        else
                            QueryResults[lngQueryResultsPointer, 3] = "";


                        if (recordset.Field(2, ref BOF, ref status) != null)
                            QueryResults[lngQueryResultsPointer, 4] = recordset.Field(2, ref BOF, ref status);  // Panel ID
                        else
                            QueryResults[lngQueryResultsPointer, 4] = "";


                        if (recordset.Field(3, ref BOF, ref status) != null)
                            QueryResults[lngQueryResultsPointer, 5] = recordset.Field(3, ref BOF, ref status);  // Strip Name
                        else
                            QueryResults[lngQueryResultsPointer, 5] = "";



                        if (recordset.Field(4, ref BOF, ref status) != null)
                            QueryResults[lngQueryResultsPointer, 6] = recordset.Field(4, ref BOF, ref status);  // Strip ID
                        else
                            QueryResults[lngQueryResultsPointer, 6] = "";


                        // dwg_key1_id and dwg_key2_id are the drawing columns the joins link to
                        // panel_id and strip_id.
                        if (recordset.Field(5, ref BOF, ref status) != null)
                            QueryResults[lngQueryResultsPointer, 7] = recordset.Field(5, ref BOF, ref status); // Drawing Key 1 ID
                        else
                            QueryResults[lngQueryResultsPointer, 7] = "";



                        if (recordset.Field(6, ref BOF, ref status) != null)
                            QueryResults[lngQueryResultsPointer, 8] = recordset.Field(6, ref BOF, ref status); // Drawing Key 2 ID
                        else
                            QueryResults[lngQueryResultsPointer, 8] = "";




                        if (recordset.Field(7, ref BOF, ref status) != null)
                            QueryResults[lngQueryResultsPointer, 9] = recordset.Field(7, ref BOF, ref status); // Drawing Dwg ID
                        else
                            QueryResults[lngQueryResultsPointer, 9] = "";


                        if (recordset.Field(8, ref BOF, ref status) != null)
                            QueryResults[lngQueryResultsPointer, 10] = recordset.Field(8, ref BOF, ref status); // Revision Dwg ID
                        else
                            QueryResults[lngQueryResultsPointer, 10] = "";


                        if (recordset.Field(9, ref BOF, ref status) != null)
                            QueryResults[lngQueryResultsPointer, 11] = recordset.Field(9, ref BOF, ref status); // Rev ID
                        else
                            QueryResults[lngQueryResultsPointer, 11] = "";


                        if (recordset.Field(10, ref BOF, ref status) != null)
                            QueryResults[lngQueryResultsPointer, 12] = recordset.Field(10, ref BOF, ref status); // Rev Number
                        else
                            QueryResults[lngQueryResultsPointer, 12] = "";


                        // Commas become hyphens for the same CSV reason as in Q001.
                        if (recordset.Field(11, ref BOF, ref status) != null)
                            QueryResults[lngQueryResultsPointer, 13] = recordset.Field(11, ref BOF, ref status).ToString().Replace(",", "-"); // Rev Description
                        else
                            QueryResults[lngQueryResultsPointer, 13] = "";


                        // Same date handling as Q001: null gives an empty cell, and empty text or
                        // a failing read gives "# Invalid #".
                        if (recordset.Field(12, ref BOF, ref status) != null)
                            if (!String.IsNullOrEmpty(recordset.Field(12, ref BOF, ref status).ToString()))
                            {
                                try
                                {
                                    QueryResults[lngQueryResultsPointer, 14] = recordset.Field(12, ref BOF, ref status); // Rev Date
                                }
                                catch
                                {
                                    QueryResults[lngQueryResultsPointer, 14] = "# Invalid #";
                                }
                            }
                            else
                            {
                                QueryResults[lngQueryResultsPointer, 14] = "# Invalid #";
                            }
                        else
                            QueryResults[lngQueryResultsPointer, 14] = "";


                        if (recordset.Field(13, ref BOF, ref status) != null)
                            QueryResults[lngQueryResultsPointer, 15] = recordset.Field(13, ref BOF, ref status); // Rev Created By
                        else
                            QueryResults[lngQueryResultsPointer, 15] = "";


                        if (recordset.Field(14, ref BOF, ref status) != null)
                            QueryResults[lngQueryResultsPointer, 16] = recordset.Field(14, ref BOF, ref status); // Save Rev Dwg ID
                        else
                            QueryResults[lngQueryResultsPointer, 16] = "";


                        if (recordset.Field(15, ref BOF, ref status) != null)
                            QueryResults[lngQueryResultsPointer, 17] = recordset.Field(15, ref BOF, ref status); // Save Rev Rev ID
                        else
                            QueryResults[lngQueryResultsPointer, 17] = "";


                        // The stored path goes in column 18 and the bare file name from disk in
                        // column 19; CheckStrips compares these two.
                        if (recordset.Field(16, ref BOF, ref status) != null)
                            QueryResults[lngQueryResultsPointer, 18] = recordset.Field(16, ref BOF, ref status); // SaveRevisionStore.PathFileName
                        else
                            QueryResults[lngQueryResultsPointer, 18] = "";

                        QueryResults[lngQueryResultsPointer, 1] = "Q005";
                        QueryResults[lngQueryResultsPointer, 19] = strFileName;
                        QueryResults[lngQueryResultsPointer, 20] = "";
                        if (QueryResults[lngQueryResultsPointer, 2].ToString() == "") QueryResults[lngQueryResultsPointer, 2] = "AS BUILT";
                        recordset.MoveNext();
                        lngQueryResultsPointer++;
                    } while (!recordset.EOF());
                }
                else
                {
                    // The placeholder puts the file in column 19 and leaves the stored path empty,
                    // so CheckStrips marks it Un-linked.
                    QueryResults[lngQueryResultsPointer, 1] = "Q005";
                    QueryResults[lngQueryResultsPointer, 2] = "";
                    QueryResults[lngQueryResultsPointer, 3] = "";
                    QueryResults[lngQueryResultsPointer, 4] = "";
                    QueryResults[lngQueryResultsPointer, 5] = "";
                    QueryResults[lngQueryResultsPointer, 6] = "";
                    QueryResults[lngQueryResultsPointer, 7] = "";
                    QueryResults[lngQueryResultsPointer, 8] = "";
                    QueryResults[lngQueryResultsPointer, 9] = "";
                    QueryResults[lngQueryResultsPointer, 10] = "";
                    QueryResults[lngQueryResultsPointer, 11] = "";
                    QueryResults[lngQueryResultsPointer, 12] = "";
                    QueryResults[lngQueryResultsPointer, 13] = "";
                    QueryResults[lngQueryResultsPointer, 14] = "";
                    QueryResults[lngQueryResultsPointer, 15] = "";
                    QueryResults[lngQueryResultsPointer, 16] = "";
                    QueryResults[lngQueryResultsPointer, 17] = "";
                    QueryResults[lngQueryResultsPointer, 18] = "";
                    QueryResults[lngQueryResultsPointer, 19] = strFileName;
                    QueryResults[lngQueryResultsPointer, 20] = "";
                    lngQueryResultsPointer++;
                }
                recordset.Close();
            }
            catch (Exception ex)
            {
                if (constraintfailure == 1)
                {
                    if (Program.main != null)
                    {
                        Program.main.Status("Q005:  Failed.  Oracle reports: " + Information.Err().Description);
                    }
                }
                else
                {
                    if (Program.main != null)
                    {
                        Program.main.Status("Q005:  Error: " + ex.Message);
                    }
                }
            }
        }
        #endregion
        #region Q006
        /// <summary>
        /// Finds loop drawings whose saved path ends in a path separator followed by this file name,
        /// joined outward all the way to the project. Results use the loop layout, with the file on
        /// disk in column 17 and the message in column 18.
        /// </summary>
        private void Q006(ref string strFileName)
        {
            int constraintfailure;
            constraintfailure = 0;
            try
            {
                bool BOF = false;
                String status = "";
                // Every join here, including the one to engineering_project, has a (+) marker, so
                // a stored path with no revision, drawing, loop or project still gives a row with
                // those cells empty. A drawing listed for several loops gives one row per loop.
                strConnString = "SELECT" +
" engineering_project.engineer_name, loop.loop_name, loop.loop_id, loop_drawing.loop_id, loop_drawing.dwg_id," +
" drawing.dwg_id, revision.dwg_id, revision.rev_id, revision.rev_no, revision.rev_desc, revision.rev_date, revision.rev_create_by," +
" save_revision_store.dwg_id , save_revision_store.rev_id, save_revision_store.path_file_name" +
" FROM save_revision_store, revision, drawing, loop_drawing, loop, engineering_project" +
" WHERE" +
" save_revision_store.rev_id=revision.rev_id(+) AND" +
" save_revision_store.dwg_id=revision.dwg_id(+) AND" +
" revision.dwg_id=drawing.dwg_id(+) AND" +
" drawing.dwg_id=loop_drawing.dwg_id(+) AND" +
" loop_drawing.loop_id=loop.loop_id(+) AND" +
" loop.eng_proj_id=engineering_project.eng_proj_id(+) AND" +
" save_revision_store.path_file_name like '%" + Path.DirectorySeparatorChar + strFileName.Replace("'", "''") + "' ORDER" +
" by revision.rev_id DESC";

                constraintfailure = 1;
                recordset.Open(strConnString, dbConnection, ref BOF, ref status);
                constraintfailure = 0;
                if (recordset.RecordCount() > 0)
                {
                    recordset.MoveFirst();
                    do
                    {

                        if (recordset.Field(0, ref BOF, ref status) != null)
                            QueryResults[lngQueryResultsPointer, 2] = recordset.Field(0, ref BOF, ref status);  // Eng Project
                        else
                            QueryResults[lngQueryResultsPointer, 2] = "";


                        if (recordset.Field(1, ref BOF, ref status) != null)
                            QueryResults[lngQueryResultsPointer, 3] = recordset.Field(1, ref BOF, ref status);  // Loop Name
                        else
                            QueryResults[lngQueryResultsPointer, 3] = "";


                        if (recordset.Field(2, ref BOF, ref status) != null)
                            QueryResults[lngQueryResultsPointer, 4] = recordset.Field(2, ref BOF, ref status);  // Loop ID
                        else
                            QueryResults[lngQueryResultsPointer, 4] = "";


                        if (recordset.Field(3, ref BOF, ref status) != null)
                            QueryResults[lngQueryResultsPointer, 5] = recordset.Field(3, ref BOF, ref status);  // Loop Drawing Loop ID
                        else
                            QueryResults[lngQueryResultsPointer, 5] = "";



                        if (recordset.Field(4, ref BOF, ref status) != null)
                            QueryResults[lngQueryResultsPointer, 6] = recordset.Field(4, ref BOF, ref status);  // Loop Drawing Dwg ID
                        else
                            QueryResults[lngQueryResultsPointer, 6] = "";


                        if (recordset.Field(5, ref BOF, ref status) != null)
                            QueryResults[lngQueryResultsPointer, 7] = recordset.Field(5, ref BOF, ref status); // Drawing Dwg ID
                        else
                            QueryResults[lngQueryResultsPointer, 7] = "";



                        if (recordset.Field(6, ref BOF, ref status) != null)
                            QueryResults[lngQueryResultsPointer, 8] = recordset.Field(6, ref BOF, ref status); // Drawing Rev Dwg ID
                        else
                            QueryResults[lngQueryResultsPointer, 8] = "";




                        if (recordset.Field(7, ref BOF, ref status) != null)
                            QueryResults[lngQueryResultsPointer, 9] = recordset.Field(7, ref BOF, ref status); // Drawing Rev ID
                        else
                            QueryResults[lngQueryResultsPointer, 9] = "";


                        if (recordset.Field(8, ref BOF, ref status) != null)
                            QueryResults[lngQueryResultsPointer, 10] = recordset.Field(8, ref BOF, ref status); // Rev  Number
                        else
                            QueryResults[lngQueryResultsPointer, 10] = "";


                        // Commas become hyphens for the same CSV reason as in Q001.
                        if (recordset.Field(9, ref BOF, ref status) != null)
                            QueryResults[lngQueryResultsPointer, 11] = recordset.Field(9, ref BOF, ref status).ToString().Replace(",", "-"); // Rev Description
                        else
                            QueryResults[lngQueryResultsPointer, 11] = "";


                        // Same date handling as Q001: null gives an empty cell, and empty text or
                        // a failing read gives "# Invalid #".
                        if (recordset.Field(10, ref BOF, ref status) != null)
                            if (!String.IsNullOrEmpty(recordset.Field(10, ref BOF, ref status).ToString()))
                            {
                                try
                                {
                                    QueryResults[lngQueryResultsPointer, 12] = recordset.Field(10, ref BOF, ref status); // Rev Date
                                }
                                catch
                                {
                                    QueryResults[lngQueryResultsPointer, 12] = "# Invalid #";
                                }
                            }
                            else
                            {
                                QueryResults[lngQueryResultsPointer, 12] = "# Invalid #";
                            }
                        else
                            QueryResults[lngQueryResultsPointer, 12] = "";


                        if (recordset.Field(11, ref BOF, ref status) != null)
                            QueryResults[lngQueryResultsPointer, 13] = recordset.Field(11, ref BOF, ref status); // Rev Create By
                        else
                            QueryResults[lngQueryResultsPointer, 13] = "";


                        if (recordset.Field(12, ref BOF, ref status) != null)
                            QueryResults[lngQueryResultsPointer, 14] = recordset.Field(12, ref BOF, ref status); // Save Rev Dwg ID
                        else
                            QueryResults[lngQueryResultsPointer, 14] = "";


                        if (recordset.Field(13, ref BOF, ref status) != null)
                            QueryResults[lngQueryResultsPointer, 15] = recordset.Field(13, ref BOF, ref status); // Save Rev Rev ID
                        else
                            QueryResults[lngQueryResultsPointer, 15] = "";


                        // The stored path goes in column 16 and the bare file name from disk in
                        // column 17; CheckLoops compares these two.
                        if (recordset.Field(14, ref BOF, ref status) != null)
                            QueryResults[lngQueryResultsPointer, 16] = recordset.Field(14, ref BOF, ref status); // SaveRevisionStore.PathFileName
                        else
                            QueryResults[lngQueryResultsPointer, 16] = "";


                        QueryResults[lngQueryResultsPointer, 1] = "Q006";
                        QueryResults[lngQueryResultsPointer, 17] = strFileName;
                        QueryResults[lngQueryResultsPointer, 18] = "";
                        // Because the project join is optional, a row whose loop has no project
                        // also shows AS BUILT.
                        if (QueryResults[lngQueryResultsPointer, 2].ToString() == "") QueryResults[lngQueryResultsPointer, 2] = "AS BUILT";
                        recordset.MoveNext();
                        lngQueryResultsPointer++;
                    } while (!recordset.EOF());
                }
                else
                {
                    // The placeholder puts the file in column 17 and leaves the stored path empty,
                    // so CheckLoops marks it Un-linked.
                    QueryResults[lngQueryResultsPointer, 1] = "Q006";
                    QueryResults[lngQueryResultsPointer, 2] = "";
                    QueryResults[lngQueryResultsPointer, 3] = "";
                    QueryResults[lngQueryResultsPointer, 4] = "";
                    QueryResults[lngQueryResultsPointer, 5] = "";
                    QueryResults[lngQueryResultsPointer, 6] = "";
                    QueryResults[lngQueryResultsPointer, 7] = "";
                    QueryResults[lngQueryResultsPointer, 8] = "";
                    QueryResults[lngQueryResultsPointer, 9] = "";
                    QueryResults[lngQueryResultsPointer, 10] = "";
                    QueryResults[lngQueryResultsPointer, 11] = "";
                    QueryResults[lngQueryResultsPointer, 12] = "";
                    QueryResults[lngQueryResultsPointer, 13] = "";
                    QueryResults[lngQueryResultsPointer, 14] = "";
                    QueryResults[lngQueryResultsPointer, 15] = "";
                    QueryResults[lngQueryResultsPointer, 16] = "";
                    QueryResults[lngQueryResultsPointer, 17] = strFileName;
                    QueryResults[lngQueryResultsPointer, 18] = "";
                    lngQueryResultsPointer++;
                }
                recordset.Close();
            }
            catch (Exception ex)
            {
                if (constraintfailure == 1)
                {
                    if (Program.main != null)
                    {
                        Program.main.Status("Q006:  Failed.  Oracle reports: " + Information.Err().Description);
                    }
                }
                else
                {
                    if (Program.main != null)
                    {
                        Program.main.Status("Q006:  Error: " + ex.Message);
                    }
                }
            }
        }
        #endregion
        #endregion

        #region CheckWhetherFileIsRelinkable

        /// <summary>
        /// Proposes fixes for tag rows that lack either a file on disk or a stored name. For such a
        /// row it reads a revision from the file name, taking the text between the last hyphen and
        /// the first dot. It then looks for rows whose revision number in column 9 equals it. A
        /// matching row with no stored name gets a Link message pair, and one with a stored name
        /// gets a Rename pair and sets strProposedFilename. It assumes the tag layout.
        /// </summary>
        private void CheckWhetherFileIsRelinkable()
        {
            // These locals hide the fields of the same names, so the caller's loop over the
            // lngLoopCounter1 field keeps its position.
            int lngLoopCounter1, lngLoopCounter2, lngCharPos, lngLookBack, lngLength;
            String record_folder = "";
            for (lngLoopCounter1 = 0; lngLoopCounter1 <= lngNumberOfRows; lngLoopCounter1++)
            {
                // Rows with both a file on disk and a stored name are skipped. Rows with an empty
                // column 18, such as those from Q003 and Q004, have no dot and drop out at the
                // test below.
                if (QueryResults[lngLoopCounter1, 18].ToString() != "" && QueryResults[lngLoopCounter1, 17].ToString() != "")
                {
                    continue;
                }
                else
                {
                    // Both positions are converted to 1-based, and the -1 for a missing character
                    // becomes 0. For "ABC-123-B.pdf", the first dot gives 10 and the last hyphen
                    // gives 8.
                    lngCharPos = 1 + QueryResults[lngLoopCounter1, 18].ToString().IndexOf(".");
                    lngLookBack = 1 + QueryResults[lngLoopCounter1, 18].ToString().LastIndexOf("-");
                    // Requires a dot that is not the last character of the name.
                    if (lngCharPos > 0 & lngCharPos < QueryResults[lngLoopCounter1, 18].ToString().Length)
                    {
                        // The text from the dot on, up to 99 characters, is the extension used to
                        // build a rename target: ".pdf" in the example.
                        record_folder = clsGlobal.Mid(QueryResults[lngLoopCounter1, 18].ToString(), lngCharPos, 99);
                        if (lngLookBack > 0 & lngCharPos > 0)
                        {
                            // At least one character must lie between the hyphen and the dot. A
                            // last hyphen that comes after the first dot makes the difference
                            // negative, and the row is skipped.
                            if ((lngCharPos - lngLookBack) > 1)
                            {
                                lngLength = lngCharPos - lngLookBack;
                                // The revision starts just after the hyphen and is one character
                                // shorter than the difference: from position 9, 2 - 1 = 1
                                // character, giving "B".
                                strArchiveRev = clsGlobal.Mid(QueryResults[lngLoopCounter1, 18].ToString(), lngLookBack + 1, lngLength - 1);
                                // Anything from the first space on is dropped, so "B 2" becomes
                                // "B".
                                if (!(strArchiveRev.IndexOf(" ") < 0))
                                {
                                    lngCharPos = 1 + strArchiveRev.IndexOf(" ");
                                    strArchiveRev = clsGlobal.Left(strArchiveRev, lngCharPos - 1);
                                }
                                // Every row whose revision number equals the archive revision gets
                                // a message, including the examined row itself when it matches. A
                                // later match overwrites an earlier match's message on the
                                // examined row.
                                for (lngLoopCounter2 = 0; lngLoopCounter2 <= lngNumberOfRows; lngLoopCounter2++)
                                {
                                    // The revision exists but has no stored file, so the file is
                                    // offered for linking to it and the revision row names the
                                    // file.
                                    if (QueryResults[lngLoopCounter2, 9].ToString() == strArchiveRev && QueryResults[lngLoopCounter2, 17].ToString() == "")
                                    {
                                        QueryResults[lngLoopCounter1, 19] = "Link this file to rev " + QueryResults[lngLoopCounter2, 9].ToString();
                                        QueryResults[lngLoopCounter2, 19] = "This revision should be linked to " + QueryResults[lngLoopCounter1, 18].ToString();
                                    }
                                    else if (QueryResults[lngLoopCounter2, 9].ToString() == strArchiveRev && QueryResults[lngLoopCounter2, 17].ToString() != "")
                                    {
                                        // The proposed name is the stored spec_file_main plus the
                                        // extension, "AB-1" and ".pdf" join to "AB-1.pdf". The
                                        // value stays in the field and is compared again in
                                        // CheckTags.
                                        strProposedFilename = QueryResults[lngLoopCounter2, 17] + record_folder;
                                        QueryResults[lngLoopCounter1, 19] = "Rename this file to " + strProposedFilename;
                                        QueryResults[lngLoopCounter2, 19] = "Rename the existing file and this link will work.";
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        #endregion

        #region Check__Click
        /// <summary>
        /// Loop and strip runs never produce Link or Rename messages, so the fixable option is
        /// cleared and disabled for them.
        /// </summary>
        private void optLoops_Click(System.Object sender, System.EventArgs e)
        {
            chkReportFixableLinks.Enabled = false;
            chkReportFixableLinks.Checked = false;
        }


        /// <summary>
        /// Same as for loops: the fixable option is cleared and disabled.
        /// </summary>
        private void optStrips_Click(System.Object sender, System.EventArgs e)
        {
            chkReportFixableLinks.Enabled = false;
            chkReportFixableLinks.Checked = false;
        }

        /// <summary>
        /// Re-enables the fixable option but leaves it unchecked.
        /// </summary>
        private void optTags_Click(System.Object sender, System.EventArgs e)
        {
            chkReportFixableLinks.Enabled = true;
        }


        #endregion

        #region Form
        /// <summary>
        /// Copies the main form's position and width, and sets the height to the main form's status
        /// top plus 100; does nothing when there is no main form.
        /// </summary>
        private void frmReLink_Activated(System.Object sender, System.EventArgs e)
        {
            if (Program.main != null)
            {
                this.Left = Program.main.Left;
                this.Top = Program.main.Top;
                this.Width = Program.main.Width;
                this.Height = Program.main.StatusTop() + 100;
            }
        }

        /// <summary>
        /// When this panel gains focus, connects to the MELRADEX database on first use (or when the
        /// connection was closed) and shares the connection through ConnectUserControl. Reading State throws when
        /// dbConnection is null. The empty catch swallows that and any connection error, so nothing
        /// is shown beyond the message below.
        /// </summary>
        private void ConfigurationAuditMessagesPanel_Enter(object sender, EventArgs e)
        {
            try
            {
                {
                    // Reconnects when there is no shared connection or it is not open, and records
                    // the configured SID as the shared database name.
                    if (ConnectUserControl.con == null || ConnectUserControl.con.State != ConnectionState.Open)
                    {
                        ConnectUserControl.con = DatabaseUtility.ConnectToMELRADEX();
                        DatabaseConnectionInformation dbInfo = ConfigurationUtility.GetMELRADEXDatabaseConnectionInfo();
                        ConnectUserControl.strDatabaseName = dbInfo.SID; 
                    }
                    // After that check the control takes the shared connection, so its queries use
                    // whatever ConnectUserControl holds.
                    dbConnection = ConnectUserControl.con;
                    // Reached when ConnectToMELRADEX returned null.
                    if (ConnectUserControl.con == null)
                    {
                        MessageBox.Show("The connection to the MELRADEX database was closed. Please reconnect to the MELRADEX database.");
                    }
                }
                int connState = (int)dbConnection.State;
            }
            catch (Exception)
            {

            }
        }
        #endregion

        /// <summary>
        /// Opens Explorer on the folder one level above the executable's folder; for an executable
        /// in a bin folder under App, it opens App.
        /// </summary>
        private void resultsFolderButton_Click(object sender, EventArgs e)
        {
            // The executable's folder is the first of two GetDirectoryName steps.
            if (!String.IsNullOrEmpty(Path.GetDirectoryName(Application.ExecutablePath)))
            {
                // When the folder above does not exist, or there is none because the executable
                // sits in a drive root (GetDirectoryName then returns null and Directory.Exists
                // fails), the path is emptied and explorer is started with empty quotes.
                String path = Path.GetDirectoryName(Path.GetDirectoryName(Application.ExecutablePath));
                if (!Directory.Exists(path))
                    path = String.Empty;

                try
                {
                    // Any exception thrown while starting the command is shown in a message box.
                    clsGlobal.RunCommandAsynchronous("explorer \"" + path + "\"");
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Error - " + ex.Message);
                }
                
            }
        }


    }
}
