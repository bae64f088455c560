/*
 * Main window of the tag checker. The constructor shows a splash screen on its own thread and
 * checks that the config and company-profile files exist and that the database has every table,
 * trigger and sequence named in Program's enums. It then builds one tab page per module, in the
 * order of ModulePagesEnum, restores each page's saved settings and closes the splash. Most menu
 * handlers set the title, move the check mark to the chosen menu item and select a page by its
 * enum index. Other handlers open modal dialogs or write CSV exports. Closing the window saves
 * every page's settings once and exits the application.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using BeaconRCM;
using System.Configuration;
using System.Threading;
using System.Diagnostics;
using ValteRen;
using System.Data.Common;
using System.Collections.Generic;

namespace TagCheckerTool
{
    public class frmMain : System.Windows.Forms.Form
    {
        /// <summary>
        /// Both file names are relative, so File.Exists looks for them in the process's current
        /// working directory, not necessarily next to the executable.
        /// </summary>
        private const string CONFIG_FILE = "Beacon.exe.config";
        private const string COMPANY_PROFILE = "CompanyProfile.xml";
        /// <summary>
        /// Month abbreviation, two-digit day and four-digit year; this class does not read the
        /// constant itself.
        /// </summary>
        public const string userDisplayDateFormat = "MMM dd, yyyy";

        /// <summary>
        /// Shared public colors; no code in this class reads them.
        /// </summary>
        public static Color tabBrushFrom = ColorTranslator.FromHtml("#2070b3");
        public static Color tabBrushTo = Color.White;
        #region Variables

        /// <summary>
        /// Each value is the index of a tab page in BeaconModuleTabControl, so the order here must
        /// match the order SetUpModulePages adds pages (LoopReservationModule 0 through TagTypes
        /// 13). Adding, removing or reordering a page needs the same change here, or menu items
        /// will open the wrong page.
        /// </summary>
        private enum ModulePagesEnum { LoopReservationModule, LoopRevManagementModule, AuditReports, Configuration, Connect , About, Help, ReLink, Tags, Archives, EquipmentCodes, EngProjectInfo, ContactInformation, TagTypes};

        public static string systemFont = "Arial";

        /// <summary>
        /// Set from configuration by the File menu handlers. SpecsheetMenuItem_Click adds a
        /// trailing backslash to a path chosen in its dialog; paths re-read from configuration are
        /// left as stored.
        /// </summary>
        public static string strSpecsheetArchiveFilePath = "";

        public frmConnect dlgConnect = null;
        
        public frmTags dlgTags = null;

        /// <summary>
        /// Kept so that the export handlers can inspect which inner tab is selected in the
        /// revision-management page.
        /// </summary>
        private RevisionManagmentUserControl revisionManagmentUserControl=null;

        private PictureBox picStatus;
        private Label lblStatusLabel;
        private Label lblStatus;

        private MainMenu MainMenu1;
        private MenuItem FileMenuItem;
        private MenuItem ExitMenuItem;
        private MenuItem SettingsMenu;
        internal MenuItem HelpMenuItem;
        private MenuItem HelpManualMenuItem;
        private MenuItem HelpAboutMenuItem;

        private MenuItem ModulesMenuItem;
        private MenuItem ModulesMergeClaimMenuItem;
        private MenuItem ModulesArchivesMenuItem;
        private MenuItem ModulesReLinkMenuItem;
        private MenuItem ModulesLoopReservationMenuItem;
        private MenuItem ModulesRevisionManagementMenuItem;
        private MenuItem ReportsMenuItem;
        private MenuItem ReportsAuditReportsMenuItem;
        private MenuItem FileConnectMenuItem;
        /// <summary>
        /// The designer gives this control button-style tabs with a fixed item size of (0,1), so
        /// the tab headers take up almost no room and pages change only through SelectedIndex, set
        /// by the menu handlers.
        /// </summary>
        public TabControl BeaconModuleTabControl;
        private Panel MainDisplayPanel;
        private MenuItem SettingsSystemConfiguration;
        private MenuItem SettingsShowStatusMenuItem;
        private MenuItem ExportMenuItem;
        private MenuItem ExportApprovedTagsMenuItem;
        private MenuItem ExportIgnoredAuditsMenuItem;
        private SaveFileDialog exportFileDialog;
        #endregion 
        
        private MenuItem SpecsheetMenuItem;
        private FolderBrowserDialog SpecsheetArchiveDialog;
        private MenuItem EquipmentCodesMenuItem;
        private MenuItem EngProjectInfoMenuItem;
        private MenuItem ReportsRecentApprovalsMenuItem;
        private MenuItem ContactInformationMenuItem;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Kept so that the Archives menu handler can load unit names on demand.
        /// </summary>
        private ArchivesUserControl archivesUserControl;
        private System.Windows.Forms.MenuItem BeaconImportMenuItem;
        private System.Windows.Forms.MenuItem menuItemTagTypes;



        private bool bArchivesOpen=false;
        private bool bReLinkOpen=false;
        private bool bTagsOpen=false; 

        /// <summary>
        /// Ten lines of the rolling status log shown in lblStatus; strStatus01 is the oldest line
        /// and strStatus10 the newest.
        /// </summary>
        private string strStatus01;
        private string strStatus02;
        private string strStatus03;
        private string strStatus04;
        private string strStatus05;
        private string strStatus06;
        private string strStatus07;
        private string strStatus08;
        private string strStatus09;
        private string strStatus10;
        private string strTemp;



        /// <summary>
        /// Runs the whole startup sequence. The splash must exist before VerifyKeyProgramComponents
        /// and SetUpModulePages, which post progress messages to it.
        /// </summary>
        public frmMain()
        {

            try 
            {
                BeaconLogger.post("Starting splash screen...");
                // The splash runs its own modal loop on a separate thread, so it keeps painting
                // while this thread builds the form and loads the modules.
                Thread splashThread = new Thread(new ThreadStart(DoSplash));
                splashThread.Start();
                BeaconLogger.post("InitializeComponent()");
                InitializeComponent();
                // This runs before the module pages are built so that missing files or database
                // objects are reported first. Close disposes this form (it has no handle yet); its pages
                // are then not built, the splash is still closed below, and StartMain ends the program.
                VerifyKeyProgramComponents();
                BeaconLogger.post("SetUpModulePages()");
                if (!IsDisposed) SetUpModulePages();
                BeaconLogger.post("Killing splash screen");
                // Thread.Abort stops the splash thread by raising ThreadAbortException in its
                // modal loop. If an exception is thrown earlier in this block, this line is
                // skipped and the splash thread is left running.
                // Mono keeps an aborted thread's windows open, so the splash is closed on its own thread first.
                SplashForm splash = SplashForm.getSplashForm();
                if (splash.IsHandleCreated) splash.Invoke(new MethodInvoker(splash.Close));
                splashThread.Abort();


                // The Beacon Import item is already hidden by the designer; this makes sure it
                // stays hidden in the Zaldavio build.
                if (Program.forZaldavio)
                {
                    BeaconImportMenuItem.Visible = false;
                }
                
            }
            catch (Exception exc)
            {
                BeaconLogger.post("Here's whats wrong: " + exc.Message);
                BeaconLogger.post("Stacktrace: " + exc.StackTrace);
                // Logs the message and stack trace, then rethrows so the code that creates the
                // window sees the failure.
                throw exc;
            }
            
        }

        /// <summary>
        /// Entry point of the splash thread. ShowDialog blocks this thread in the splash's own
        /// message loop until the constructor closes the form and aborts the thread.
        /// </summary>
        private void DoSplash()
        {
            SplashForm spl = SplashForm.getSplashForm();
            spl.ShowDialog();
        }
        /// <summary>
        /// Standard designer dispose: the components container owns the main menu, so disposing it
        /// releases the menu.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
            this.MainMenu1 = new System.Windows.Forms.MainMenu(this.components);
            this.FileMenuItem = new System.Windows.Forms.MenuItem();
            this.FileConnectMenuItem = new System.Windows.Forms.MenuItem();
            this.SpecsheetMenuItem = new System.Windows.Forms.MenuItem();
            this.ExitMenuItem = new System.Windows.Forms.MenuItem();
            this.SettingsMenu = new System.Windows.Forms.MenuItem();
            this.SettingsSystemConfiguration = new System.Windows.Forms.MenuItem();
            this.menuItemTagTypes = new System.Windows.Forms.MenuItem();
            this.EquipmentCodesMenuItem = new System.Windows.Forms.MenuItem();
            this.EngProjectInfoMenuItem = new System.Windows.Forms.MenuItem();
            this.ContactInformationMenuItem = new System.Windows.Forms.MenuItem();
            this.ModulesMenuItem = new System.Windows.Forms.MenuItem();
            this.ModulesMergeClaimMenuItem = new System.Windows.Forms.MenuItem();
            this.ModulesArchivesMenuItem = new System.Windows.Forms.MenuItem();
            this.ModulesReLinkMenuItem = new System.Windows.Forms.MenuItem();
            this.ModulesLoopReservationMenuItem = new System.Windows.Forms.MenuItem();
            this.ModulesRevisionManagementMenuItem = new System.Windows.Forms.MenuItem();
            this.BeaconImportMenuItem = new System.Windows.Forms.MenuItem();
            this.ReportsMenuItem = new System.Windows.Forms.MenuItem();
            this.ReportsAuditReportsMenuItem = new System.Windows.Forms.MenuItem();
            this.ReportsRecentApprovalsMenuItem = new System.Windows.Forms.MenuItem();
            this.ExportMenuItem = new System.Windows.Forms.MenuItem();
            this.ExportApprovedTagsMenuItem = new System.Windows.Forms.MenuItem();
            this.ExportIgnoredAuditsMenuItem = new System.Windows.Forms.MenuItem();
            this.HelpMenuItem = new System.Windows.Forms.MenuItem();
            this.HelpManualMenuItem = new System.Windows.Forms.MenuItem();
            this.HelpAboutMenuItem = new System.Windows.Forms.MenuItem();
            this.BeaconModuleTabControl = new System.Windows.Forms.TabControl();
            this.MainDisplayPanel = new System.Windows.Forms.Panel();
            this.SettingsShowStatusMenuItem = new System.Windows.Forms.MenuItem();
            this.exportFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.SpecsheetArchiveDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.picStatus = new System.Windows.Forms.PictureBox();
            this.lblStatusLabel = new System.Windows.Forms.Label();
            this.lblStatus = new System.Windows.Forms.Label();
            this.MainDisplayPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picStatus)).BeginInit();
            this.picStatus.SuspendLayout();
            this.SuspendLayout();
            // 
            // MainMenu1
            // 
            this.MainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.FileMenuItem,
            this.SettingsMenu,
            this.ModulesMenuItem,
            this.ReportsMenuItem,
            this.ExportMenuItem,
            this.HelpMenuItem});
            // 
            // FileMenuItem
            // 
            this.FileMenuItem.Index = 0;
            this.FileMenuItem.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.FileConnectMenuItem,
            this.SpecsheetMenuItem,
            this.ExitMenuItem});
            this.FileMenuItem.Text = "File";
            // 
            // FileConnectMenuItem
            // 
            this.FileConnectMenuItem.Index = 0;
            this.FileConnectMenuItem.Text = "Connect";
            this.FileConnectMenuItem.Visible = false;
            this.FileConnectMenuItem.Click += new System.EventHandler(this.FileConnectMenuItem_Click);
            // 
            // SpecsheetMenuItem
            // 
            this.SpecsheetMenuItem.Index = 1;
            this.SpecsheetMenuItem.Text = "Specsheet Archive File Path";
            this.SpecsheetMenuItem.Visible = false;
            this.SpecsheetMenuItem.Click += new System.EventHandler(this.SpecsheetMenuItem_Click);
            // 
            // ExitMenuItem
            // 
            this.ExitMenuItem.Index = 2;
            this.ExitMenuItem.Shortcut = System.Windows.Forms.Shortcut.CtrlX;
            this.ExitMenuItem.Text = "E&xit";
            this.ExitMenuItem.Click += new System.EventHandler(this.mnuFileExit_Click);
            // 
            // SettingsMenu
            // 
            this.SettingsMenu.Index = 1;
            this.SettingsMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.SettingsSystemConfiguration,
            this.menuItemTagTypes,
            this.EquipmentCodesMenuItem,
            this.EngProjectInfoMenuItem,
            this.ContactInformationMenuItem});
            this.SettingsMenu.Text = "Settings";
            // 
            // SettingsSystemConfiguration
            // 
            this.SettingsSystemConfiguration.Index = 0;
            this.SettingsSystemConfiguration.Text = "System Configuration";
            this.SettingsSystemConfiguration.Click += new System.EventHandler(this.SettingsSystemConfiguration_Click);
            // 
            // menuItemTagTypes
            // 
            this.menuItemTagTypes.Index = 1;
            this.menuItemTagTypes.Text = "Tag Types";
            this.menuItemTagTypes.Click += new System.EventHandler(this.menuItemTagTypes_Click);
            // 
            // EquipmentCodesMenuItem
            // 
            this.EquipmentCodesMenuItem.Index = 2;
            this.EquipmentCodesMenuItem.Text = "Panel Equipment Codes";
            this.EquipmentCodesMenuItem.Visible = false;
            this.EquipmentCodesMenuItem.Click += new System.EventHandler(this.EquipmentCodesMenuItem_Click_1);
            // 
            // EngProjectInfoMenuItem
            // 
            this.EngProjectInfoMenuItem.Index = 3;
            this.EngProjectInfoMenuItem.Text = "Engineering Project Information";
            this.EngProjectInfoMenuItem.Click += new System.EventHandler(this.EngProjectInfoMenuItem_Click);
            // 
            // ContactInformationMenuItem
            // 
            this.ContactInformationMenuItem.Index = 4;
            this.ContactInformationMenuItem.Text = "Contact Information";
            this.ContactInformationMenuItem.Click += new System.EventHandler(this.ContactInformationMenuItem_Click);
            // 
            // ModulesMenuItem
            // 
            this.ModulesMenuItem.Index = 2;
            this.ModulesMenuItem.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.ModulesMergeClaimMenuItem,
            this.ModulesArchivesMenuItem,
            this.ModulesReLinkMenuItem,
            this.ModulesLoopReservationMenuItem,
            this.ModulesRevisionManagementMenuItem,
            this.BeaconImportMenuItem});
            this.ModulesMenuItem.Text = "Modules";
            // 
            // ModulesMergeClaimMenuItem
            // 
            this.ModulesMergeClaimMenuItem.Index = 0;
            this.ModulesMergeClaimMenuItem.Shortcut = System.Windows.Forms.Shortcut.CtrlM;
            this.ModulesMergeClaimMenuItem.Text = "&Merge Claim Analysis";
            this.ModulesMergeClaimMenuItem.Click += new System.EventHandler(this.ModulesMergeClaimMenuItem_Click);
            // 
            // ModulesArchivesMenuItem
            // 
            this.ModulesArchivesMenuItem.Index = 1;
            this.ModulesArchivesMenuItem.Shortcut = System.Windows.Forms.Shortcut.CtrlA;
            this.ModulesArchivesMenuItem.Text = "&Archives";
            this.ModulesArchivesMenuItem.Click += new System.EventHandler(this.ModulesArchivesMenuItem_Click);
            // 
            // ModulesReLinkMenuItem
            // 
            this.ModulesReLinkMenuItem.Index = 2;
            this.ModulesReLinkMenuItem.Shortcut = System.Windows.Forms.Shortcut.CtrlR;
            this.ModulesReLinkMenuItem.Text = "&Re-Link";
            this.ModulesReLinkMenuItem.Click += new System.EventHandler(this.ModulesReLinkMenuItem_Click);
            // 
            // ModulesLoopReservationMenuItem
            // 
            this.ModulesLoopReservationMenuItem.Index = 3;
            this.ModulesLoopReservationMenuItem.Shortcut = System.Windows.Forms.Shortcut.CtrlL;
            this.ModulesLoopReservationMenuItem.Text = "&Loop Reservation";
            this.ModulesLoopReservationMenuItem.Click += new System.EventHandler(this.ModulesLoopReservationMenuItem_Click);
            // 
            // ModulesRevisionManagementMenuItem
            // 
            this.ModulesRevisionManagementMenuItem.Index = 4;
            this.ModulesRevisionManagementMenuItem.Shortcut = System.Windows.Forms.Shortcut.CtrlE;
            this.ModulesRevisionManagementMenuItem.Text = "R&evision Management";
            this.ModulesRevisionManagementMenuItem.Click += new System.EventHandler(this.ModulesRevisionManagementMenuItem_Click);
            // 
            // BeaconImportMenuItem
            // 
            this.BeaconImportMenuItem.Index = 5;
            this.BeaconImportMenuItem.Text = "Beacon Import";
            this.BeaconImportMenuItem.Visible = false;
            this.BeaconImportMenuItem.Click += new System.EventHandler(this.BeaconImportMenuItem_Click);
            // 
            // ReportsMenuItem
            // 
            this.ReportsMenuItem.Index = 3;
            this.ReportsMenuItem.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.ReportsAuditReportsMenuItem,
            this.ReportsRecentApprovalsMenuItem});
            this.ReportsMenuItem.Shortcut = System.Windows.Forms.Shortcut.CtrlU;
            this.ReportsMenuItem.Text = "Reports";
            // 
            // ReportsAuditReportsMenuItem
            // 
            this.ReportsAuditReportsMenuItem.Index = 0;
            this.ReportsAuditReportsMenuItem.Shortcut = System.Windows.Forms.Shortcut.CtrlD;
            this.ReportsAuditReportsMenuItem.Text = "Au&dit Reports";
            this.ReportsAuditReportsMenuItem.Click += new System.EventHandler(this.ReportsAuditReportsMenuItem_Click);
            // 
            // ReportsRecentApprovalsMenuItem
            // 
            this.ReportsRecentApprovalsMenuItem.Index = 1;
            this.ReportsRecentApprovalsMenuItem.Text = "Recent Approvals";
            this.ReportsRecentApprovalsMenuItem.Click += new System.EventHandler(this.ReportsRecentApprovalsMenuItem_Click);
            // 
            // ExportMenuItem
            // 
            this.ExportMenuItem.Index = 4;
            this.ExportMenuItem.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.ExportApprovedTagsMenuItem,
            this.ExportIgnoredAuditsMenuItem});
            this.ExportMenuItem.Text = "Export";
            // 
            // ExportApprovedTagsMenuItem
            // 
            this.ExportApprovedTagsMenuItem.Index = 0;
            this.ExportApprovedTagsMenuItem.Text = "Export Approved Tags";
            this.ExportApprovedTagsMenuItem.Click += new System.EventHandler(this.ExportApprovedTagsMenuItem_Click);
            // 
            // ExportIgnoredAuditsMenuItem
            // 
            this.ExportIgnoredAuditsMenuItem.Index = 1;
            this.ExportIgnoredAuditsMenuItem.Text = "Export Ignored Audits";
            this.ExportIgnoredAuditsMenuItem.Visible = false;
            this.ExportIgnoredAuditsMenuItem.Click += new System.EventHandler(this.ExportIgnoredAuditsMenuItem_Click);
            // 
            // HelpMenuItem
            // 
            this.HelpMenuItem.Index = 5;
            this.HelpMenuItem.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.HelpManualMenuItem,
            this.HelpAboutMenuItem});
            this.HelpMenuItem.Text = "Help";
            // 
            // HelpManualMenuItem
            // 
            this.HelpManualMenuItem.Index = 0;
            this.HelpManualMenuItem.Shortcut = System.Windows.Forms.Shortcut.CtrlH;
            this.HelpManualMenuItem.Text = "&Help Manual";
            this.HelpManualMenuItem.Visible = false;
            this.HelpManualMenuItem.Click += new System.EventHandler(this.mnuHelpManual_Click);
            // 
            // HelpAboutMenuItem
            // 
            this.HelpAboutMenuItem.Index = 1;
            this.HelpAboutMenuItem.Text = "About";
            this.HelpAboutMenuItem.Click += new System.EventHandler(this.mnuHelpAbout_Click);
            // 
            // BeaconModuleTabControl
            // 
            this.BeaconModuleTabControl.Appearance = System.Windows.Forms.TabAppearance.Buttons;
            this.BeaconModuleTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.BeaconModuleTabControl.ItemSize = new System.Drawing.Size(0, 1);
            this.BeaconModuleTabControl.Location = new System.Drawing.Point(0, 0);
            this.BeaconModuleTabControl.Name = "BeaconModuleTabControl";
            this.BeaconModuleTabControl.SelectedIndex = 0;
            this.BeaconModuleTabControl.Size = new System.Drawing.Size(1016, 480);
            this.BeaconModuleTabControl.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
            this.BeaconModuleTabControl.TabIndex = 3;
            // 
            // MainDisplayPanel
            // 
            this.MainDisplayPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.MainDisplayPanel.Controls.Add(this.BeaconModuleTabControl);
            this.MainDisplayPanel.Location = new System.Drawing.Point(0, 2);
            this.MainDisplayPanel.Name = "MainDisplayPanel";
            this.MainDisplayPanel.Size = new System.Drawing.Size(1016, 480);
            this.MainDisplayPanel.TabIndex = 4;
            // 
            // SettingsShowStatusMenuItem
            // 
            this.SettingsShowStatusMenuItem.Index = -1;
            this.SettingsShowStatusMenuItem.Text = "Show Status Window";
            this.SettingsShowStatusMenuItem.Click += new System.EventHandler(this.mnuSettingsShowStatus_Click);
            // 
            // exportFileDialog
            // 
            this.exportFileDialog.Filter = "CSV (Excel) Files | *.csv";
            // 
            // picStatus
            // 
            this.picStatus.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.picStatus.BackColor = System.Drawing.SystemColors.Control;
            this.picStatus.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.picStatus.Controls.Add(this.lblStatusLabel);
            this.picStatus.Controls.Add(this.lblStatus);
            this.picStatus.Location = new System.Drawing.Point(0, 250);
            this.picStatus.Name = "picStatus";
            this.picStatus.Size = new System.Drawing.Size(1016, 223);
            this.picStatus.TabIndex = 2;
            this.picStatus.TabStop = false;
            this.picStatus.Visible = false;
            // 
            // lblStatusLabel
            // 
            this.lblStatusLabel.BackColor = System.Drawing.SystemColors.Control;
            this.lblStatusLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblStatusLabel.Location = new System.Drawing.Point(5, 5);
            this.lblStatusLabel.Name = "lblStatusLabel";
            this.lblStatusLabel.Size = new System.Drawing.Size(341, 17);
            this.lblStatusLabel.TabIndex = 4;
            this.lblStatusLabel.Text = "Status:";
            // 
            // lblStatus
            // 
            this.lblStatus.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
            this.lblStatus.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
            this.lblStatus.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblStatus.Location = new System.Drawing.Point(2, 24);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(1193, 190);
            this.lblStatus.TabIndex = 3;
            // 
            // frmMain
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.SystemColors.AppWorkspace;
            this.ClientSize = new System.Drawing.Size(1016, 482);
            this.Controls.Add(this.MainDisplayPanel);
            this.Controls.Add(this.picStatus);
            this.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Menu = this.MainMenu1;
            this.Name = "frmMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Beacon";
            this.Load += new System.EventHandler(this.frmMain_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Logout);
            this.MainDisplayPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picStatus)).EndInit();
            this.picStatus.ResumeLayout(false);
            this.ResumeLayout(false);

        }



        /// <summary>
        /// Menu item that currently shows the check mark. SetUpModulePages sets it to the Loop
        /// Reservation item, because page 0 is shown first.
        /// </summary>
        private MenuItem currSelected=null;
        /// <summary>
        /// Requires currSelected to be set, which happens only in SetUpModulePages. The old item is
        /// cleared before the new one is checked, so only the most recently chosen module item
        /// stays checked, even when sel is already currSelected.
        /// </summary>
        private void updateSelectedMenuItem(MenuItem sel)
        {
            currSelected.Checked=false;
            sel.Checked=true;
            currSelected=sel;
        }

        #region Methods
        /// <summary>
        /// Reports the shared flag kept in Program, so other forms can ask through this window
        /// whether a process is running.
        /// </summary>
        public bool getIsProcessRunning()
        {
            return Program.isProcessRunning;
        }


        /// <summary>
        /// Checks are ordered from cheapest to costliest: the two files first, then one database
        /// connection for all three name lists. A missing file closes the form and returns at once.
        /// The name lists come from the member names of Program.TableNames, TriggerNames and
        /// SequenceNames, so adding a member there adds a startup check here.
        /// </summary>
        private void VerifyKeyProgramComponents()
        {
            // Check config file
            if (!File.Exists(CONFIG_FILE))
            {
                // config file does not exist
                MessageBox.Show("Configuration file Beacon.exe.config missing from directory, closing program");
                // Close disposes this form; the checks below are not run.
                this.Close();
                return;
            }
            // Check company profile
            if (!File.Exists(COMPANY_PROFILE))
            {
                // company profile does not exist
                MessageBox.Show("Company profile file CompanyProfile.xml missing from directory, closing program");
                this.Close();
                return;
            }

            // The three validators below share this connection.
            DbConnection connection = DatabaseUtility.ConnectToRCM();

            ArrayList tables = new ArrayList();
            foreach (string table in Enum.GetNames(typeof(Program.TableNames)))
            {
                tables.Add(table);
            }

            ArrayList triggers = new ArrayList();
            foreach (string trigger in Enum.GetNames(typeof(Program.TriggerNames)))
            {
                triggers.Add(trigger);
            }

            ArrayList sequences = new ArrayList();
            foreach (string seq in Enum.GetNames(typeof(Program.SequenceNames)))
            {
                sequences.Add(seq);
            }

            // Each validator receives the full list of expected names. Its result is treated as
            // the names not found, and the count is then tested for each kind.
            ArrayList missing_tables = ValteRen.clsStartupValidation.ValidateTables(tables, connection);
            ArrayList missing_triggers = ValteRen.clsStartupValidation.ValidateTriggers(triggers, connection);
            ArrayList missing_sequences = ValteRen.clsStartupValidation.ValidateSequences(sequences, connection);

            // Builds a comma-separated list with no trailing comma and no spaces, for example
            // missing A, B, C gives "A," then "A,B," then "A,B,C", because only the last item
            // (count equal to Count) skips the comma.
            if (missing_tables.Count > 0)
            {
                string tableList = "";
                int count = 1;
                foreach (object obj in missing_tables)
                {
                    string item = (string)obj;
                    if (count < missing_tables.Count)
                    {
                        tableList = tableList + item + ",";
                    }
                    else
                    {
                        tableList = tableList + item;
                    }
                    count++;
                }

                MessageBox.Show("The following Tables are not in the Beacon database: " + tableList);
                // Close is not followed by a return here, so the trigger and sequence checks still
                // run, each may show its own message, and the project-ID check below still
                // executes.
                this.Close();
            }

            if(missing_triggers.Count>0)
            {
                string triggerList = "";
                int count = 1;
                foreach (object obj in missing_triggers)
                {
                    string item = (string)obj;
                    if (count < missing_triggers.Count)
                    {
                        triggerList = triggerList + item + ",";
                    }
                    else
                    {
                        triggerList = triggerList + item;
                    }
                    count++;
                }

                MessageBox.Show("The following Triggers are not in the REM database: " + triggerList);
                this.Close();
            }

            if (missing_sequences.Count > 0)
            {
                string sequenceList = "";
                int count = 1;
                foreach (object obj in missing_sequences)
                {
                    string item = (string)obj;
                    if (count < missing_sequences.Count)
                    {
                        sequenceList = sequenceList + item + ",";
                    }
                    else
                    {
                        sequenceList = sequenceList + item;
                    }
                    count++;
                }

                MessageBox.Show("The following Sequences are not in the REM database: " + sequenceList);
                this.Close();
            }

            // Validate Project ID type for all tables
            DatabaseUtility.CheckProjectIDs();
        }

#region MDI 

        /// <summary>
        /// Clears all ten log lines, then writes the first entry. It runs from the Load event, once
        /// the form is about to be shown.
        /// </summary>
        private void MDIForm_Load()
        {
            strStatus01 = "";
            strStatus02 = "";
            strStatus03 = "";
            strStatus04 = "";
            strStatus05 = "";
            strStatus06 = "";
            strStatus07 = "";
            strStatus08 = "";
            strStatus09 = "";
            strStatus10 = "";
            Status("Program opens.");
        }

        /// <summary>
        /// Extends the newest log line instead of adding a new one, for example "10:15:02
        /// Loading" plus "done" becomes "10:15:02   Loading  done". Then it redraws all ten lines.
        /// </summary>
        public void Append(string strText)
        {
            strStatus10 = strStatus10 + "  " + strText;
            lblStatus.Text = strStatus01 + "\r\n" + strStatus02 + "\r\n" + strStatus03 + "\r\n" + strStatus04 + "\r\n" + strStatus05 + "\r\n" + strStatus06 + "\r\n" + strStatus07 + "\r\n" + strStatus08 + "\r\n" + strStatus09 + "\r\n" + strStatus10;
        }
        
        /// <summary>
        /// Shifts every line up by one and drops strStatus01, so the label always holds the last
        /// ten entries, oldest first.
        /// </summary>
        public void Status(string strText)
        {
            strStatus01 = strStatus02;
            strStatus02 = strStatus03;
            strStatus03 = strStatus04;
            strStatus04 = strStatus05;
            strStatus05 = strStatus06;
            strStatus06 = strStatus07;
            strStatus07 = strStatus08;
            strStatus08 = strStatus09;
            strStatus09 = strStatus10;
            // "hh" is the 12-hour clock with no AM/PM marker, so 14:05:09 is written as 02:05:09.
            strStatus10 = DateTime.Now.ToString("hh:mm:ss") + "   " + strText;
            lblStatus.Text = strStatus01 + "\r\n" + strStatus02 + "\r\n" + strStatus03 + "\r\n" + strStatus04 + "\r\n" + strStatus05 + "\r\n" + strStatus06 + "\r\n" + strStatus07 + "\r\n" + strStatus08 + "\r\n" + strStatus09 + "\r\n" + strStatus10;
        }

        public void StatusLabel(string sLabel)
        {
            lblStatusLabel.Text=sLabel;
        }

        /// <summary>
        /// Gives the status panel's top edge in form coordinates. The panel is anchored to the
        /// bottom, so this value changes when the form is resized.
        /// </summary>
        public int StatusTop()
        {
            return picStatus.Top;
        }



        public bool mnuSettingsShowStatus_Checked
        {
            get
            {
                return SettingsShowStatusMenuItem.Checked;
            }
        }
#endregion
        
		/// <summary>
		/// Ends the whole application, whatever the two reference arguments hold.
		/// </summary>
		private void MDIForm_QueryUnload(ref int Cancel, ref int UnloadMode)
		{
			Application.Exit();
		}

		/// <summary>
		/// Keeps the status text 50 pixels narrower than the form, for example a width of 1016
		/// gives a label width of 966. Widths of 400 or less leave the label as it is.
		/// </summary>
		private void MDIForm_Resize()
		{
			if (this.Width > 400)
                lblStatus.Width = this.Width - 50;
		}

		private void mnuFileExit_Click(System.Object sender, System.EventArgs e)
		{
            Application.Exit();
		}

		public void mnuHelpAbout_Click(System.Object sender, System.EventArgs e)
		{
            AboutForm helpAbout = new AboutForm();
            helpAbout.ShowDialog();
		}

        /// <summary>
        /// Same pattern as the other page handlers: title, then check mark, then page index.
        /// </summary>
        public void mnuHelpManual_Click(System.Object sender, System.EventArgs e)
		{
            setMainFormTitle("Help");
            updateSelectedMenuItem((MenuItem)sender);
            SelectBeaconModulePage(ModulePagesEnum.Help);
		}

		/// <summary>
		/// Toggles the menu check and the status panel together, so the property
		/// mnuSettingsShowStatus_Checked always matches whether the panel is visible.
		/// </summary>
		public void mnuSettingsShowStatus_Click(System.Object sender, System.EventArgs e)
		{
			if (SettingsShowStatusMenuItem.Checked)
			{
                SettingsShowStatusMenuItem.Checked = false;
                picStatus.Visible = false;
			}
			else
			{
                SettingsShowStatusMenuItem.Checked = true;
                picStatus.Visible = true;
			}
		}

        #endregion

        private void frmMain_Load(object sender, EventArgs e)
        {
            MDIForm_Load();
        }

        /// <summary>
        /// Opens the settings dialog modally, then re-reads the archive path, so the static field
        /// reflects whatever the dialog saved. This handler does not change the checked menu item
        /// or the page.
        /// </summary>
        private void FileConnectMenuItem_Click(object sender, EventArgs e)
        {
            setMainFormTitle("Connect");
            DatabaseSettingsForm connectForm = new DatabaseSettingsForm();
            connectForm.ShowDialog();
            strSpecsheetArchiveFilePath = ConfigurationUtility.GetArchiveFilePath();
        }

        private void ModulesReLinkMenuItem_Click(object sender, EventArgs e)
        {
            
            setMainFormTitle("Relink");
            updateSelectedMenuItem((MenuItem)sender);
            SelectBeaconModulePage(ModulePagesEnum.ReLink);
        }

        private void ModulesMergeClaimMenuItem_Click(object sender, EventArgs e)
        {
            setMainFormTitle("Merge Claim Analysis");
            updateSelectedMenuItem((MenuItem)sender);
            // The Tags page holds the single control added in SetUpModulePages, so the last
            // control is that TagsUserControl. Populate runs before the page is shown, so the data
            // is refreshed each time.
            TabPage tagsTab = BeaconModuleTabControl.TabPages[(int)ModulePagesEnum.Tags];
            TagsUserControl tagsUCtrl = (TagsUserControl)tagsTab.Controls[tagsTab.Controls.Count - 1];
            tagsUCtrl.Populate();
            SelectBeaconModulePage(ModulePagesEnum.Tags);
        }

        private void ModulesArchivesMenuItem_Click(object sender, EventArgs e)
        {
            setMainFormTitle("Archives");
            updateSelectedMenuItem((MenuItem)sender);
            SelectBeaconModulePage(ModulePagesEnum.Archives);
            // Unit names load on first use rather than at startup. If a load returns no units, the
            // next visit tries again.
            if (archivesUserControl.getUnitCount() == 0)
            {
                archivesUserControl.RetrieveUnitNames();
            }
        }


        /// <summary>
        /// Adds exactly one control to each page, in ModulePagesEnum order. A splash message and a
        /// log entry mark each step, so a failure can be traced to the module being loaded. Any
        /// exception stops further pages from loading, shows a generic message and closes the form.
        /// </summary>
        private void SetUpModulePages()
        {
            try
            {
                BeaconLogger.post("SetUpModulePages::Start");
                SplashForm.getSplashForm().addMessage("Loading Modules");
                
                BeaconModuleTabControl.Dock = DockStyle.Fill;
                TabPage tab = null;
                BeaconLogger.post("SetUpModulePages::Loading Loop Reservation Module");
                SplashForm.getSplashForm().addMessage("Loading Loop Reservation Module");
                // The check mark, the first page added (index 0) and the title set below must all
                // name Loop Reservation, so the window opens in a consistent state.
                currSelected = ModulesLoopReservationMenuItem;
                currSelected.Checked = true;
                tab = new TabPage();
                tab.Controls.Add(new LoopReservationUserControl());
                BeaconModuleTabControl.TabPages.Add(tab);
                BeaconLogger.post("SetUpModulePages::Loading Revision Module");
                SplashForm.getSplashForm().addMessage("Loading Revision Module");
                tab = new TabPage();
                // Also stored in a field, because the export handlers need to reach its inner tab
                // control.
                revisionManagmentUserControl=new RevisionManagmentUserControl();
                tab.Controls.Add(revisionManagmentUserControl);
                BeaconModuleTabControl.TabPages.Add(tab);
                BeaconLogger.post("SetUpModulePages::Loading Audit Module");
                SplashForm.getSplashForm().addMessage("Loading Audit Module");
                tab = new TabPage();
                tab.Controls.Add(new AuditReportsUserControl());
                BeaconModuleTabControl.TabPages.Add(tab);
                BeaconLogger.post("SetUpModulePages::Loading Configuration Module");
                SplashForm.getSplashForm().addMessage("Loading Configuration Module");
                tab = new TabPage();
                tab.Controls.Add(new ConfigurationUserControl());
                BeaconModuleTabControl.TabPages.Add(tab);
                BeaconLogger.post("SetUpModulePages::Loading Connect Module");
                SplashForm.getSplashForm().addMessage("Loading Connect Module");
                tab = new TabPage();
                tab.Controls.Add(new ConnectUserControl());
                BeaconModuleTabControl.TabPages.Add(tab);
                BeaconLogger.post("SetUpModulePages::Loading About Module");
                SplashForm.getSplashForm().addMessage("Loading About Module");
                tab = new TabPage();
                tab.Controls.Add(new AboutUserControl());
                BeaconModuleTabControl.TabPages.Add(tab);
                BeaconLogger.post("SetUpModulePages::Loading Help Module");
                SplashForm.getSplashForm().addMessage("Loading Help Module");
                tab = new TabPage();
                tab.Controls.Add(new HelpUserControl());
                BeaconModuleTabControl.TabPages.Add(tab);
                BeaconLogger.post("SetUpModulePages::Loading ReLink Module");
                SplashForm.getSplashForm().addMessage("Loading ReLink Module");
                tab = new TabPage();
                tab.Controls.Add(new ReLinkUserControl());
                BeaconModuleTabControl.TabPages.Add(tab);
                BeaconLogger.post("SetUpModulePages::Loading Tags Module");
                SplashForm.getSplashForm().addMessage("Loading Tags Module");
                tab = new TabPage();
                tab.Controls.Add(new TagsUserControl());
                BeaconModuleTabControl.TabPages.Add(tab);
                BeaconLogger.post("SetUpModulePages::Loading Archives Module");
                SplashForm.getSplashForm().addMessage("Loading Archives Module");
                tab = new TabPage();

                // Stored in a field so that ModulesArchivesMenuItem_Click can check the unit count
                // and load names on demand.
                archivesUserControl = new ArchivesUserControl();

                tab.Controls.Add(archivesUserControl);
                BeaconModuleTabControl.TabPages.Add(tab);
                BeaconLogger.post("SetUpModulePages::Loading Equipment Codes Module");
                SplashForm.getSplashForm().addMessage("Loading Equipment Codes Module");
                tab = new TabPage();
                tab.Controls.Add(new PanelEquipmentsCodesUserControl());
                BeaconModuleTabControl.TabPages.Add(tab);
                BeaconLogger.post("SetUpModulePages::Eng Project Information Module");
                SplashForm.getSplashForm().addMessage("Eng Project Information Module");
                tab = new TabPage();
                tab.Controls.Add(new EngProjectInformationUserControl());
                BeaconModuleTabControl.TabPages.Add(tab);
                BeaconLogger.post("SetUpModulePages::Contact Information Module");
                SplashForm.getSplashForm().addMessage("Contact Information Module");
                tab = new TabPage();
                tab.Controls.Add(new ContactInformationUserControl());
                BeaconModuleTabControl.TabPages.Add(tab);
                BeaconLogger.post("SetUpModulePages::Loading Tag Type Codes Module");
                SplashForm.getSplashForm().addMessage("Tag Type Codes Module");
                tab = new TabPage();
                tab.Controls.Add(new PanelTagTypesUserControl());
                BeaconModuleTabControl.TabPages.Add(tab);
                
                BeaconLogger.post("SetUpModulePages::Restoring Module Settings");
                SplashForm.getSplashForm().addMessage("Restoring Module Settings");
                setMainFormTitle("Loop Reservation");
                // Runs only after every page exists, so each page control can restore its own
                // saved state.
                restoreAllBeaconScreenSettings();
                BeaconLogger.post("SetUpModulePages::Done");
                
            }
            catch (Exception exc)
            {
                BeaconLogger.post("SetUpModulePages::Error " + exc.Message);
                MessageBox.Show("Beacon has encountered an error.\nPlease contact Administrator.");
                // The message loop has not started yet: Close disposes this form (no handle yet),
                // and StartMain then ends the program instead of showing it without its pages.
                this.Close();
            }
            
        }
        /// <summary>
        /// Only controls whose direct base class is BaseUserControl are saved. A control
        /// that inherits from it through another class is skipped, because BaseType checks just one
        /// level.
        /// </summary>
        public void saveAllBeaconScreenSettings()
        {
            foreach (TabPage page in BeaconModuleTabControl.TabPages)
            {
                if (page.Controls.Count > 0)
                {
                    foreach (Control childControl in page.Controls)
                    {
                        if (childControl.GetType().BaseType.Equals(typeof(BaseUserControl)))
                        { 
                            ((BaseUserControl)childControl).saveSettings();
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Counterpart of saveAllBeaconScreenSettings, called at the end of SetUpModulePages. It
        /// uses the same one-level BaseType test, so the same set of controls is restored as is
        /// saved.
        /// </summary>
        public void restoreAllBeaconScreenSettings()
        {
            foreach (TabPage page in BeaconModuleTabControl.TabPages)
            {
                if (page.Controls.Count > 0)
                {
                    foreach (Control childControl in page.Controls)
                    {
                        if (childControl.GetType().BaseType.Equals(typeof(BaseUserControl)))
                        { 
                            ((BaseUserControl)childControl).restoreSettings();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// For example, "Archives" gives the caption "Beacon - Archives".
        /// </summary>
        private void setMainFormTitle(string title)
        {
            this.Text="Beacon - "+title;
        }
        /// <summary>
        /// Relies on the enum value being the page's position in TabPages.
        /// </summary>
        private void SelectBeaconModulePage(ModulePagesEnum module)
        {
            BeaconModuleTabControl.SelectedIndex = (int)module;
        }

        private void ModulesLoopReservationMenuItem_Click(object sender, EventArgs e)
        {
            setMainFormTitle("Loop Reservation");
            updateSelectedMenuItem((MenuItem)sender);
            SelectBeaconModulePage(ModulePagesEnum.LoopReservationModule);
        }

        private void ModulesRevisionManagementMenuItem_Click(object sender, EventArgs e)
        {
            setMainFormTitle("Revision Management");
            updateSelectedMenuItem((MenuItem)sender);
            SelectBeaconModulePage(ModulePagesEnum.LoopRevManagementModule);
        }
        /// <summary>
        /// Public entry point for other code. There is no sender, so it passes the Revision
        /// Management menu item itself to move the check mark.
        /// </summary>
        public void gotoRevisionManagement()
        {
            setMainFormTitle("Revision Management");
            updateSelectedMenuItem(ModulesRevisionManagementMenuItem);
            SelectBeaconModulePage(ModulePagesEnum.LoopRevManagementModule);
        }

        private void ReportsAuditReportsMenuItem_Click(object sender, EventArgs e)
        {
            setMainFormTitle("Audit Reports");
            updateSelectedMenuItem((MenuItem)sender);
            SelectBeaconModulePage(ModulePagesEnum.AuditReports);
        }

        private void SettingsSystemConfiguration_Click(object sender, EventArgs e)
        {
            setMainFormTitle("System Configuration");
            updateSelectedMenuItem((MenuItem)sender);
            SelectBeaconModulePage(ModulePagesEnum.Configuration);
        }

        /// <summary>
        /// Guard so that settings are saved and Exit is requested only once per shutdown.
        /// </summary>
        private bool loggingOut = false;
        /// <summary>
        /// Handles FormClosing. The close is never cancelled; settings are saved before
        /// Application.Exit, while all page controls still exist.
        /// </summary>
        private void Logout(object sender, FormClosingEventArgs e)
        {
            // Mono's Application.Exit closes this form again, which would come back here.
            if (loggingOut) return;
            loggingOut = true;
            saveAllBeaconScreenSettings();
            Application.Exit();
        }

        private void ExportApprovedTagsMenuItem_Click(object sender, EventArgs e)
        {
            // The export dialog is always shown when the build is not for Zaldavio. In the
            // Zaldavio build, it is shown only when the selected revision-management tab holds an
            // AuditReportsUserControl.
            bool showDialog = false;
            // Scans the controls on the revision-management page's currently selected inner tab to
            // decide whether the export is allowed.
            foreach (Control c in revisionManagmentUserControl.getTabControl().SelectedTab.Controls)
            {
                if (c is AuditReportsUserControl)
                    showDialog = true;
            }
            if (!Program.forZaldavio)
                showDialog = true;
            if (showDialog)
            {
                if (exportFileDialog.ShowDialog() == DialogResult.OK)
                {
                    string fileName = exportFileDialog.FileName;
                    // The chosen file is created or overwritten. Rows list the tags in
                    // AllApprovedTagsList, one per line.
                    StreamWriter sw = new StreamWriter(fileName);
                    sw.WriteLine("Date, Name, Project, Requestor");
                    foreach (Tag tag in BeaconSystemVaribales.getBeaconSystemVaribales().AllApprovedTagsList)
                    {
                        sw.Write(tag.LastEdit.ToString() + ", ");
                        sw.Write(TagUtility.GetName(tag) + ", ");
                        sw.Write(tag.MELRADEXProject + ", ");
                        // Melradex user name
                        int userid = tag.MELRADEXUserID;
                        // A failed user lookup is swallowed, and the row keeps the default
                        // requestor text, so one bad user ID does not stop the export.
                        string requestor = "Unknown";
                        try
                        {
                            User u = DatabaseUtility.GetMELRADEXUser(userid);
                            requestor = u.Username;
                        }
                        catch { }
                        sw.WriteLine(requestor);
                    }
                    sw.Flush();
                    sw.Close();
                    MessageBox.Show("Approved tags during this session have been exported.", "Export", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
        }

        /// <summary>
        /// Uses the same gate as the approved-tags export. Each invalid loop in each ignored
        /// LoopAudit becomes one CSV row.
        /// </summary>
        private void ExportIgnoredAuditsMenuItem_Click(object sender, EventArgs e)
        {
            bool showDialog = false;
            foreach (Control c in revisionManagmentUserControl.getTabControl().SelectedTab.Controls)
            {
                if (c is AuditReportsUserControl)
                    showDialog = true;
            }
            if (!Program.forZaldavio)
                showDialog = true;
            if (showDialog)
            {
                if (exportFileDialog.ShowDialog() == DialogResult.OK)
                {
                    string fileName = exportFileDialog.FileName;
                    StreamWriter sw = new StreamWriter(fileName);
                    sw.WriteLine("Date, Type, Name, Project, Error, Action, MELRADEX User Name");
                    foreach (Audit a in BeaconSystemVaribales.getBeaconSystemVaribales().IgnoredAuditObjects)
                    {
                        // Only LoopAudit entries are written. Ignored audits of any other type are
                        // skipped.
                        if (a is LoopAudit)
                        {
                            LoopAudit la = (LoopAudit)a;
                            for (int i = 0; i < la.InvalidLoops.Count; i++)
                            {
                                // Expects Recommendations to hold one entry at the same index for
                                // each entry in InvalidLoops, so row i pairs loop i with
                                // recommendation i.
                                Recommendation rec = (Recommendation)la.Recommendations[i];
                                Loop loop = (Loop)la.InvalidLoops[i];

                                sw.Write(loop.LastEdit.ToString() + ", Loop, ");
                                sw.Write(LoopUtility.GetName(loop) + ", ");
                                sw.Write(loop.Project + ", ");
                                sw.Write(rec.Problem + ", ");
                                sw.Write(rec.Action + ", ");

                                // Melradex user name
                                int userid = loop.MELRADEXUserID;
                                string requestor = "Unkown";
                                try
                                {
                                    User u = DatabaseUtility.GetMELRADEXUser(userid);
                                    requestor = u.Username;
                                }
                                catch
                                {
                                }
                                sw.WriteLine(requestor);
                            }
                        }
                    }
                    sw.Flush();
                    sw.Close();
                    MessageBox.Show("Ignored Audit data has been exported.", "Export", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
        }

        /// <summary>
        /// Starts the folder dialog at the configured path. If reading the configuration throws,
        /// the dialog starts with an empty path instead.
        /// </summary>
        private void SpecsheetMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                strSpecsheetArchiveFilePath = ConfigurationUtility.GetArchiveFilePath();
                SpecsheetArchiveDialog.SelectedPath = strSpecsheetArchiveFilePath;
            }
            catch (Exception) 
            {
                strSpecsheetArchiveFilePath = "";
                SpecsheetArchiveDialog.SelectedPath = strSpecsheetArchiveFilePath;
            }
            if (SpecsheetArchiveDialog.ShowDialog() == DialogResult.OK)
            {
                strSpecsheetArchiveFilePath = SpecsheetArchiveDialog.SelectedPath;
                // The path is saved to configuration exactly as chosen. Only the static field gets
                // the trailing backslash, so stored and in-memory values can differ by that
                // character.
                ConfigurationUtility.SetArchiveFilePath(strSpecsheetArchiveFilePath);
                if (!string.IsNullOrEmpty(strSpecsheetArchiveFilePath))
                {
                    // For example, "C:\Specs" becomes "C:\Specs\", so callers can append a file
                    // name directly. A path already ending in a backslash is left unchanged.
                    if (!strSpecsheetArchiveFilePath.EndsWith("\\"))
                    {
                        strSpecsheetArchiveFilePath = strSpecsheetArchiveFilePath + "\\";
                    }
                }
            }
        }

        private void EquipmentCodesMenuItem_Click_1(object sender, EventArgs e)
        {
            setMainFormTitle("Settings: Equipment Codes");
            updateSelectedMenuItem((MenuItem)sender);
            SelectBeaconModulePage(ModulePagesEnum.EquipmentCodes);
        }

        private void EngProjectInfoMenuItem_Click(object sender, EventArgs e)
        {
            setMainFormTitle("Engineering Project Information");
            updateSelectedMenuItem((MenuItem)sender);
            SelectBeaconModulePage(ModulePagesEnum.EngProjectInfo);
        }

        /// <summary>
        /// Opens a modal dialog only; the current page and the checked menu item stay as they are.
        /// </summary>
        private void ReportsRecentApprovalsMenuItem_Click(object sender, EventArgs e)
        {
            RecentApprovalsForm rForm = new RecentApprovalsForm();
            rForm.ShowDialog();
        }

        private void ContactInformationMenuItem_Click(object sender, EventArgs e)
        {
            setMainFormTitle("Contact Information");
            updateSelectedMenuItem((MenuItem)sender);
            SelectBeaconModulePage(ModulePagesEnum.ContactInformation);
        }

        /// <summary>
        /// Modal dialog, as with Recent Approvals; no page switch.
        /// </summary>
        private void BeaconImportMenuItem_Click(object sender, EventArgs e)
        {
            frmBeaconImport fImport = new frmBeaconImport();
            fImport.ShowDialog();
        }

        /// <summary>
        /// Exposes the form's menu to other code.
        /// </summary>
        public MainMenu getMainMenu()
        {
            return this.MainMenu1;
        }

        /// <summary>
        /// Shows the last page (TagTypes, index 13) added in SetUpModulePages.
        /// </summary>
        private void menuItemTagTypes_Click(object sender, EventArgs e)
        {
            setMainFormTitle("Tag Types");
            updateSelectedMenuItem((MenuItem)sender);
            SelectBeaconModulePage(ModulePagesEnum.TagTypes);
        }
    }




}
