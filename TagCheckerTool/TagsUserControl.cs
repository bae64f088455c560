/*
 * Compares tags between a Source and a Target project and writes the findings to Detailed.csv and
 * Summary.csv. RetrieveProjectNames fills both combo boxes and the Projects list in the same
 * order. cmdGetTags_Click loads the Source grid, cmdAdd_Click copies chosen rows to the Target
 * grid, and cmdReport_Click then walks the Target grid one tag at a time. For each tag the
 * Q-methods append rows to the shared results list as Source, other projects, then Target, and
 * record the group sizes that PrintResults indexes by. Most queries share the recordset and
 * strConnString fields, so they run strictly one after another, and OnReportCreation fires once
 * the loop ends.
 */
#region

using System;
using System.IO;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Diagnostics;

using System.Data.OracleClient;
using Microsoft.VisualBasic;

using BeaconRCM;
using ValteRen;
using clsRecordset = TagCheckerTool.clsRecordset;
using System.Data.Common;

#endregion;

namespace TagCheckerTool
{
    public partial class TagsUserControl : BaseUserControl
    {
        /// <summary>
        /// The code uses the member names, not their numbers. ToString() of each member is passed
        /// to Columns[name], so each name must equal the Name the designer gives a Source grid
        /// column (tagNameCol, RevCol, SpecCol, tagCol). If either side is renamed without the
        /// other, the lookup returns no column and the following .Index access fails.
        /// </summary>
        private enum TagSourceDataGridViewColumns
        {
            tagNameCol = 1,
            RevCol = 2,
            SpecCol = 3,
            tagCol = 4
        }

        /// <summary>
        /// Same role for the Target grid. The names must match the designer Names tagNameCol1,
        /// RevCol1, SpecCol1 and tagCol1, because cmdAdd_Click, cmdReport_Click and PrintResults
        /// find every Target cell through Columns[member.ToString()].
        /// </summary>
        private enum TagTargetDataGridViewColumns
        {
            tagNameCol1 = 1,
            RevCol1 = 2,
            SpecCol1 = 3,
            tagCol1 = 4
        }

        /// <summary>
        /// Parameterless callback type for ReportCreation. Handlers get no arguments, so they read
        /// what they need, such as the output path, from the control's own fields.
        /// </summary>
        public delegate void ReportCreationHandler();

        /// <summary>
        /// The custom accessors keep the handlers in the reportCreationHandler field, which is how
        /// OnReportCreation can test and invoke them. The Synchronized attribute makes add and
        /// remove lock on the instance, so two subscriptions made at the same time don't lose each
        /// other's delegate.
        /// </summary>
        public event ReportCreationHandler ReportCreation
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { reportCreationHandler += value; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { reportCreationHandler -= value; }
        }
        /// <summary>
        /// Raised once cmdReport_Click has finished its tag loop, including after a Stop. With no
        /// subscriber it does nothing. Initialize subscribes TagsUserControl_ReportCreation, so
        /// after construction that handler is in the chain.
        /// </summary>
        protected void OnReportCreation()
        {
            if (reportCreationHandler != null)
            {
                reportCreationHandler();
            }
        }

        #region Member variables
            private const int nReportDPWiring = 22;
            private const int nReportEXTWiring = 23;
            /// <summary>
            /// Besides its name, this value is the pad width cmdGetTags_Click uses for tag names in
            /// strTemp: a name is padded with spaces and cut to 24 characters.
            /// </summary>
            private const int nReportControlSystem = 24;
            private const int nReportGeneralSignal = 29;
            private const int nReportLineNumber = 30;
            private const int nReportEquipmentName = 31;

            private const string sReportEquipmentNameExists = "Yes";
            private const string sReportEquipmentNameNotExists = "No";

            private const string sReportLineNumberExists = "Yes";
            private const string sReportLineNumberNotExists = "No";

            private const string sReportGeneralSignalExists = "Yes";
            private const string sReportGeneralSignalNotExists = "No";

            /// <summary>
            /// Q003 and Q012 write these three strings into EXTWiring and DPWiring. PrintResults
            /// compares those cells both with these constants and with the literals "Yes" and "No".
            /// Changing a value here without changing those literals would make its wiring checks
            /// stop matching.
            /// </summary>
            private const string sReportWiringExists = "Yes";
            private const string sReportWiringNotExists = "No";
            private const string sReportWiringNotClaimed = "Not Claimed";
            /// <summary>
            /// Project ID treated as AsBuilt. RetrieveProjectNames stores the name of the project
            /// with this ID in AsBuilt. cmdGetTags_Click and cmdReport_Click turn a selected ID of
            /// "1" into this value. Q003 and Q012 never report Not Claimed wiring for rows of this
            /// project.
            /// </summary>
            private const string sAsBuiltProjectID = "0";
            /// <summary>
            /// Name of the project whose eng_proj_id equals sAsBuiltProjectID, set while
            /// RetrieveProjectNames reads the project list; it stays empty when no such row is
            /// read. cmdGetTags_Click compares both combo texts with it. An empty combo text also
            /// equals an empty AsBuilt, so that case sets a mode before the empty-selection check
            /// rejects it.
            /// </summary>
            private string AsBuilt = "";

            private const string FILE_ADD_TO_EXISTING_FILE_OPTION_YES = "yes";

            /// <summary>
            /// Connection every query runs on. Each query casts it to OracleConnection, so it must
            /// be one. Initialize, UpdateDatabaseConnection and Populate replace it, and Populate
            /// sets it to the static frmConnect.con.
            /// </summary>
            private DbConnection dbConnection;
            /// <summary>
            /// Delegate chain behind the ReportCreation event; only the event accessors change it.
            /// </summary>
            private ReportCreationHandler reportCreationHandler;
            /// <summary>
            /// Text of the most recent SQL statement. Every query method overwrites it just before
            /// opening, so its value only describes the query in progress.
            /// </summary>
            private string strConnString;
            /// <summary>
            /// Start and end stamps shared by RetrieveProjectNames, cmdGetTags_Click and
            /// cmdReport_Click. Each method sets both around its own work, so the timing one method
            /// reports is not affected by another.
            /// </summary>
            private DateTime dateStartTime;
            private DateTime dateEndTime;
            /// <summary>
            /// ID of the Source project as used in SQL. cmdGetTags_Click sets it from the selected
            /// Projects entry, turning "1" into "0". Q001, Q007 and Q008 read it, so
            /// cmdReport_Click relies on Get Tags having run for the current Source selection.
            /// </summary>
            private string strSourceProjectID;
            /// <summary>
            /// ID of the Target project. cmdReport_Click sets it at the start of every Analyze,
            /// using the same "1" to "0" rule; Q002, Q007 and Q011 read it.
            /// </summary>
            private string strTargetProjectID;
            /// <summary>
            /// AsBuilt item ID that Q008 found for the current Source tag, or empty when Q008 found
            /// none. On a Merge, cmdReport_Click copies it into both the AsBuilt ID and the Target
            /// tag ID.
            /// </summary>
            private string strAsBuiltTagID;
            /// <summary>
            /// Target project item ID that Q011 found for the AsBuilt tag, or empty. On a Claim it
            /// becomes the Target tag ID.
            /// </summary>
            private string strProjectTagID;
            /// <summary>
            /// Scratch copy of the current row's project ID. Each per-row query loop overwrites it
            /// before building its SQL.
            /// </summary>
            private string strProjectID;
            /// <summary>
            /// Current row's TagID, set by the per-row loops that filter by component ID.
            /// </summary>
            private string strTagID;
            /// <summary>
            /// Q006 holds the row's revision number here for its query. PrintResults reuses the
            /// field while it searches for Source revisions missing from the Target.
            /// </summary>
            private string strRevNo;
            /// <summary>
            /// Shared scratch string. Q013, Q014 and QGeneralSignal build their joined values in
            /// it, and cmdGetTags_Click builds its formatted text in it.
            /// </summary>
            private string strTemp;
            private string strSourceProjectName;
            private string strTargetProjectName;
            /// <summary>
            /// Project name for status messages and for the other-project rows Q009 builds. Q009
            /// calls Q010 first, so this field holds that project's name when those rows are
            /// created.
            /// </summary>
            private string strProjectName;
            /// <summary>
            /// cmdReport_Click sets this to the current tag name. Every per-row query loop then
            /// overwrites it with each row's TagName, so after the enrichment queries it holds the
            /// last row's name, and that is the name the PrintResults error message shows.
            /// </summary>
            private string strTagNo;
            /// <summary>
            /// Loop name of the row Q005 is querying.
            /// </summary>
            private string strLoopNo;
            /// <summary>
            /// Set to "Claim" when the Source looks like AsBuilt and to "Merge" when the Target
            /// does. cmdGetTags_Click tests the Target second, so Merge wins when both names match.
            /// PrintResults branches on this value for almost every finding.
            /// </summary>
            private string strMergeClaim;
            /// <summary>
            /// File name returned by Dir in Q006; empty when no file matched the pattern.
            /// </summary>
            private string strDummy;
            /// <summary>
            /// Sizes of the three groups in results for the current tag. Rows 0 to
            /// numberOfSourceRows-1 are Source, the next numberOfOtherRows are other projects, and
            /// numberOfTargetRows Target rows follow. For example, 3, 2 and 4 put the first Target
            /// row at index 5, which PrintResults uses as targetResult.
            /// </summary>
            private int numberOfSourceRows;
            private int numberOfOtherRows;
            private int numberOfTargetRows;
            /// <summary>
            /// Row counts minus one from Q001 and Q002, or 0 when they returned nothing; a Source
            /// tag with 4 revision rows gives 3. PrintResults uses them to choose among its
            /// revision cases and as loop bounds.
            /// </summary>
            private int numberOfSourceRevs;
            private int numberOfTargetRevs;
            /// <summary>
            /// Number of filled rows in strOtherProjects. cmdReport_Click resets it per tag and
            /// Q007 advances it.
            /// </summary>
            private int otherProjects;
            /// <summary>
            /// Running count of rows read. cmdGetTags_Click reports it as the number of deleted
            /// tags found.
            /// </summary>
            private int arrayPointer;
            /// <summary>
            /// Index of the Target grid row being analyzed. It is a field so that PrintResults can
            /// read the same row's Rev cell to detect a deleted tag.
            /// </summary>
            private int loopCounter;
            /// <summary>
            /// Each query method adds one per statement it issues. The total appears in the closing
            /// status of cmdReport_Click.
            /// </summary>
            private int numberQueries;
            /// <summary>
            /// Whole minutes and leftover seconds of the Analyze run, split from the rounded total
            /// seconds.
            /// </summary>
            private int lngMinutes;
            private int lngSeconds;
            /// <summary>
            /// Loop index Q013 and Q014 use while joining several values.
            /// </summary>
            private int lngTemp;
            /// <summary>
            /// Folder for Detailed.csv and Summary.csv, ending in a separator when non-empty.
            /// cmdReport_Click reloads it from configuration at every run, so a folder chosen with
            /// the button reaches the report through the configuration it was saved to.
            /// TagsUserControl_ReportCreation passes the field on afterwards.
            /// </summary>
            private string mcaOutputFilePath = "";
            /// <summary>
            /// True when PrintResults finds a revision present in both Source and Target with a
            /// different date, description, author or archive link.
            /// </summary>
            private bool bolRevRowClash = false;
            /// <summary>
            /// Set by cmdStop_Click and checked by cmdReport_Click after each tag, once
            /// Application.DoEvents has let the click through.
            /// </summary>
            private bool bolStopTheReport;
            /// <summary>
            /// Result of the PrintResults search for a non-empty Source RevNo that appears in no
            /// Target row.
            /// </summary>
            private bool bolInsert;

            private const string DETALED_DATA_TRANSFER_NAME = "Populate Detailed Table";
            private const string SUMMARY_DATA_TRANSFER_NAME = "Populate Summary Table";

            private string templateOutputFilePath = "";

            /// <summary>
            /// True from the start of cmdReport_Click until its loop ends. cmdStop_Click clears it
            /// at once, even though the current tag is still being finished.
            /// </summary>
            private bool isProcessRunning = false;

            /// <summary>
            /// Shared by nearly all queries: each one opens it, reads it and closes it before the
            /// next query. ClaimedWiring uses its own recordset, so Q003 and Q012 can call it while
            /// this one is still open.
            /// </summary>
            private clsRecordset recordset = new clsRecordset();
            public bool bOpen = true;

            /// <summary>
            /// clsEngineeringProject entries, added in the same order as the names in both combo
            /// boxes and only for non-empty names, so a combo's SelectedIndex picks the matching
            /// project.
            /// </summary>
            private ArrayList Projects = new ArrayList();

            /// <summary>
            /// Other projects that claimed the current AsBuilt tag, one per row: column 0 holds the
            /// project ID and column 1 that project's item ID. It has room for 21 rows. A further
            /// write in Q007 throws, its catch logs the error, and the rows already stored are
            /// kept.
            /// </summary>
            private string[,] strOtherProjects = new string[21, 2];

            /// <summary>
            /// Rows for the current tag, cleared at the start of each tag. After the Q-methods it
            /// holds the Source, other-project and Target rows in that order. PrintResults appends
            /// one Finding row before writing them all.
            /// </summary>
            private System.Collections.Generic.List<QueryResult> results = new System.Collections.Generic.List<QueryResult>();
            /// <summary>
            /// Maps a tag name to the distinct other-project IDs Q009 has seen for it, which gives
            /// each project its OtherProjN number. It is cleared once per Analyze, not per tag, so
            /// the numbering carries across Target rows that share a name.
            /// </summary>
            private Hashtable tabProjectCount = new Hashtable();

        #endregion

        #region Constructors and init methods

            /// <summary>
            /// Uses the static frmConnect.con in whatever state it is at construction; Populate
            /// later reopens it when needed.
            /// </summary>
            public TagsUserControl()
            {
                this.Initialize(frmConnect.con);
            }

            public TagsUserControl(DbConnection connection)
            {
                // Lets a caller supply the connection, though Populate later replaces it with
                // frmConnect.con.
                this.Initialize(connection);
            }

            /// <summary>
            /// Shared by both constructors. InitializeComponent must run first, because every
            /// following step touches controls it creates.
            /// </summary>
            private void Initialize(DbConnection connection)
            {
                InitializeComponent();
                
                // Set the read/write connection
                dbConnection = connection;

                // Add to the list of BeaconControls.  These controls
                // will all have their 'isDirty' flag updated every time
                // a change occurs.
                addSettingsControl("tagSourceDataGridView", tagSourceDataGridView);
                addSettingsControl("tagTargetDataGridView", tagTargetDataGridView);

                this.Dock = DockStyle.Fill;

                // Clears the placeholder text the designer puts in the progress label.
                lblProgress.Text = "";
                // The output-type combo must be filled before anything calls getOutputType, which
                // unboxes its selected item.
                initializeOutputTypes();
                // TagsUserControl_ReportCreation therefore runs each time OnReportCreation fires
                // at the end of an Analyze.
                ReportCreation += new ReportCreationHandler(TagsUserControl_ReportCreation);
            }

            // After Analyze: with the EXCEL output type, Detailed.csv and Summary.csv go into the workbook
            // that BeaconMCATemplate.xml (beside the program) describes, in the MCA output path.
            private void TagsUserControl_ReportCreation()
            {
                clsMasterSequencer mainMasterSequencer = new clsMasterSequencer(null);
                mainMasterSequencer.clsmastersequence.ConfigurationElement = new clsConfigurationElement[0];
                // Uses the output type selected now, after the run, and the folder cmdReport_Click
                // set, which ends in a separator when non-empty.
                clsUtility.csvOutputToTemplate(getOutputType(), mcaOutputFilePath, mainMasterSequencer);
            }

            /// <summary>
            /// Adds every value of MCA_Output_Type to the combo as a boxed enum, which lets
            /// getOutputType unbox SelectedItem directly. Selecting index 0 means a value is chosen
            /// from the start. The enum needs at least one member, or setting the index throws.
            /// </summary>
            private void initializeOutputTypes()
            {
                foreach (DatabaseUtilityConstant.MCA_Output_Type outputType in Enum.GetValues(typeof(DatabaseUtilityConstant.MCA_Output_Type)))
                {
                    outputTypeComboBox.Items.Add(outputType);
                }
                outputTypeComboBox.SelectedIndex = 0;
            }

        #endregion

        #region Getters & setters

            public Boolean getIsProcessRunning() { return isProcessRunning; }
            /// <summary>
            /// The cast works because the items are enum values, not strings. The DropDownList
            /// style keeps typed text out of the selection.
            /// </summary>
            public DatabaseUtilityConstant.MCA_Output_Type getOutputType() {
                return (DatabaseUtilityConstant.MCA_Output_Type)outputTypeComboBox.SelectedItem;
            }
            /// <summary>
            /// Reads the configured folder on every call rather than the mcaOutputFilePath field.
            /// </summary>
            public string getOutputPath() { return ConfigurationUtility.GetMCAOutputFilePath(); }

        #endregion

        #region Public methods    

            /// <summary>
            /// Only swaps the connection. The combo boxes and grids keep their contents until
            /// Populate or Reset reloads them.
            /// </summary>
            public void UpdateDatabaseConnection(DbConnection connection)
            {
                this.dbConnection = connection;
            }

            /// <summary>
            /// Readies the page: shows or hides the UDF filter by a Program flag, makes sure
            /// frmConnect.con is open, adopts it, and reloads the project list with empty grids.
            /// Failures of the connect step are swallowed by the inner catch. Later exceptions are
            /// appended to the main window.
            /// </summary>
            public void Populate()
            {
                // A Program flag decides whether the Admin M/C/R box and its label are offered.
                // cmdGetTags_Click adds the UDF condition only when that box has text.
                if (Program.forZaldavio)
                {
                    txtUDF.Visible = true;
                    Label1.Visible = true;
                }
                else
                {
                    txtUDF.Visible = false;
                    Label1.Visible = false;
                }

                int errCode = 0;
                try
                {
                    // errCode stays 1 while the connection is checked, so the outer handler
                    // ignores anything thrown in that step.
                    errCode = 1;

                    // The page reads MELRADEX through the connection the MELRADEX settings configure.
                    {
                        try
                        {
                            // Reconnects when there is no connection or it isn't Open, and records
                            // the database name from the configured connection information.
                            if (frmConnect.con == null || frmConnect.con.State != System.Data.ConnectionState.Open)
                            {
                                frmConnect.con = DatabaseUtility.ConnectToMELRADEX();

                                DatabaseConnectionInformation ConnectionInfo = ConfigurationUtility.GetMELRADEXDatabaseConnectionInfo();

                                frmConnect.strDatabaseName = ConnectionInfo.SID;
                            }

                            // Reached with a null connection only if the reconnect attempt
                            // returned null.
                            if (frmConnect.con == null) { MessageBox.Show("The connection to the MELRADEX database was closed. Please reconnect to the MELRADEX database."); }
                        }
                        catch
                        {
                        }
                    }

                    // After Populate the control works on the shared static connection, even if a
                    // different one was passed to the constructor.
                    dbConnection = frmConnect.con;

                    if (frmConnect.con != null) { int temp = (int)frmConnect.con.State; }

                    errCode = 0;

                    if (dbConnection != null)
                    {
                        int temp = (int)dbConnection.State;

                        // Both combos are emptied first because RetrieveProjectNames returns early
                        // when both already hold items.
                        cboSourceProject.Items.Clear();
                        cboTargetProject.Items.Clear();
                        tagSourceDataGridView.Rows.Clear();
                        tagTargetDataGridView.Rows.Clear();

                        // Unlocks the project combos, which cmdAdd_Click disables while the Target
                        // grid has rows.
                        cboSourceProject.Enabled = true;
                        cboTargetProject.Enabled = true;
                        RetrieveProjectNames();
                    }
                }
                catch (Exception e)
                {
                    // Case 1 covers the connect step and is silent; any other failure is reported
                    // with its message.
                    switch (errCode)
                    {
                        case 1:
                            break;
                        default:
                            if (Program.main != null) { Program.main.Append("Error: " + e.Message); }
                            break;
                    }
                }
            }

        #endregion

        #region Private methods

            /// <summary>
            /// Doubles single quotes so a value can sit inside a SQL string literal, and turns null
            /// into an empty string; for example FT'101 becomes FT''101. It is applied to names
            /// placed in LIKE and equality literals, not to the numeric IDs.
            /// </summary>
            private static string EscapeQuotes(string value)
            {
                return (value ?? "").Replace("'", "''");
            }

            /// <summary>
            /// Reports whether the tag has wiring claimed into the project. It looks for components
            /// of sProjectID whose name contains sTagNumber, joined through their wire groups to
            /// scope_item_relation rows with table_id 10001. It uses its own recordset, so the
            /// shared one stays untouched while Q003 or Q012 hold it open. The LIKE '%…%' match
            /// also counts longer names containing the tag, so FT-1 matches FT-10.
            /// </summary>
            private bool ClaimedWiring(string sTagNumber, string sProjectID)
            {
                bool blnRtn = false;
                string strConnectionError = "";
                clsRecordset rs = new clsRecordset();
                try
                {
                    string sqlCommandText = "select asbuilt_item_id1,proj_item_id1 " +
                                            "from scope_item_relation,component,wire_group " +
                                            "where component.cmpnt_name like '%" + EscapeQuotes(sTagNumber) + "%' " +
                                            "and component.eng_proj_id = " + sProjectID + " " +
                                            "and component.cmpnt_id = wire_group.cmpnt_id " +
                                            "and scope_item_relation.proj_item_id1 = wire_group.wire_group_id " +
                                            "and scope_item_relation.table_id = 10001";
                    // blnRtn comes back true when the recordset reports an error, with the text in
                    // strConnectionError. That case is turned into an exception.
                    rs.Open(sqlCommandText, (OracleConnection)dbConnection, ref blnRtn,ref strConnectionError);
                    if (blnRtn)
                    {
                        throw new Exception("Error in ClaimedWiring query - " + strConnectionError);
                    }
                }
                catch (Exception e)
                {
                    // Every failure, including the one just thrown, leaves wrapped in a second
                    // message, so a query error reads "Error in ClaimedWiring - Error in
                    // ClaimedWiring query - …". Q003 and Q012 catch it in their outer handlers,
                    // which ends their loop over the remaining rows.
                    throw new Exception("Error in ClaimedWiring - " + e.Message);
                }
                // Any row at all counts as claimed wiring.
                return (rs.RecordCount() > 0);
            }

            /// <summary>
            /// Rows in the Source grid belong to the previously selected project, so a new
            /// selection empties the grid and resets its count.
            /// </summary>
            private void cboSourceProject_SelectedIndexChanged(object sender, System.EventArgs e)
            {
                tagSourceDataGridView.Rows.Clear();
                lblSourceTagCount.Text = "0 tags in the Source list.";
            }

            /// <summary>
            /// Same for the Target grid. It also fires when code changes the selection, as
            /// RetrieveProjectNames does when it preselects a Target.
            /// </summary>
            private void cboTargetProject_TextChanged(object sender, System.EventArgs e)
            {
                tagTargetDataGridView.Rows.Clear();
                lblTargetTagCount.Text = "0 tags in the Target list.";
            }

            /// <summary>
            /// Copies the selected Source rows into the Target grid and skips any whose four cells
            /// already appear there. Each row is keyed as name::rev::spec::id, e.g.
            /// FT-101::2::A12::5531, and checked against a list built from the Target grid. New
            /// keys join that list, so a row selected twice is added once. After an add, the
            /// project combos lock.
            /// </summary>
            private void cmdAdd_Click(object sender, System.EventArgs e)
            {
                DataGridViewRow dgr;

                // The non-short-circuit & evaluates both sides. The move is refused only when the
                // Source grid has rows and both combos show the same project name.
                if (tagSourceDataGridView.Rows.Count > 0 & cboTargetProject.Text == cboSourceProject.Text)
                {
                    MessageBox.Show("You can't move tags if the Target project is the same as the Source project.", "Source and Target match", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    // Column names come from the enum members, which must match the designer
                    // column names.
                    String tagNameCol = TagSourceDataGridViewColumns.tagNameCol.ToString();
                    String tagNameCol1 = TagTargetDataGridViewColumns.tagNameCol1.ToString();
                    String RevCol = TagSourceDataGridViewColumns.RevCol.ToString();
                    String RevCol1 = TagTargetDataGridViewColumns.RevCol1.ToString();
                    String SpecCol = TagSourceDataGridViewColumns.SpecCol.ToString();
                    String SpecCol1 = TagTargetDataGridViewColumns.SpecCol1.ToString();
                    String tagCol = TagSourceDataGridViewColumns.tagCol.ToString();
                    String tagCol1 = TagTargetDataGridViewColumns.tagCol1.ToString();

                    // Build a list of existing tags in the target list
                    System.Collections.ArrayList existingTargetTags = new ArrayList();
                    // Value.ToString() needs every cell filled. cmdGetTags_Click and this method
                    // write all four cells of each row they add.
                    foreach (DataGridViewRow dgvr in tagTargetDataGridView.Rows)
                    {
                        String s = tagTargetDataGridView.Rows[dgvr.Index].Cells[tagTargetDataGridView.Columns[tagNameCol1].Index].Value.ToString();
                        s += "::" + tagTargetDataGridView.Rows[dgvr.Index].Cells[tagTargetDataGridView.Columns[RevCol1].Index].Value.ToString();
                        s += "::" + tagTargetDataGridView.Rows[dgvr.Index].Cells[tagTargetDataGridView.Columns[SpecCol1].Index].Value.ToString();
                        s += "::" + tagTargetDataGridView.Rows[dgvr.Index].Cells[tagTargetDataGridView.Columns[tagCol1].Index].Value.ToString();
                        existingTargetTags.Add(s);
                    }

                    // Add items to target list skipping duplicates
                    foreach (object o in tagSourceDataGridView.SelectedRows)
                    {
                        dgr = (DataGridViewRow)o;
                        bool tagAdded = false;
                        String s = tagSourceDataGridView.Rows[dgr.Index].Cells[tagSourceDataGridView.Columns[tagNameCol].Index].Value.ToString();
                        s += "::" + tagSourceDataGridView.Rows[dgr.Index].Cells[tagSourceDataGridView.Columns[RevCol].Index].Value.ToString();
                        s += "::" + tagSourceDataGridView.Rows[dgr.Index].Cells[tagSourceDataGridView.Columns[SpecCol].Index].Value.ToString();
                        s += "::" + tagSourceDataGridView.Rows[dgr.Index].Cells[tagSourceDataGridView.Columns[tagCol].Index].Value.ToString();
                        // ArrayList.Contains is a linear scan, so the cost grows with the number
                        // of Target rows times the number of selected rows.
                        if (existingTargetTags.Contains(s))
                        {
                            // Don't add it to the target
                            tagAdded = true;
                        }
                        else
                        {
                            // Remembering the new key here keeps a second copy within the same
                            // selection from being added.
                            existingTargetTags.Add(s);
                        }
                        if (tagAdded)
                        {
                            // Do nothing - dupe found in target list
                        }
                        else
                        {
                            int id = tagTargetDataGridView.Rows.Add();
                            tagTargetDataGridView.Rows[id].Cells[tagTargetDataGridView.Columns[tagNameCol1].Index].Value = tagSourceDataGridView.Rows[dgr.Index].Cells[tagSourceDataGridView.Columns[tagNameCol].Index].Value;
                            tagTargetDataGridView.Rows[id].Cells[tagTargetDataGridView.Columns[RevCol1].Index].Value = tagSourceDataGridView.Rows[dgr.Index].Cells[tagSourceDataGridView.Columns[RevCol].Index].Value;
                            tagTargetDataGridView.Rows[id].Cells[tagTargetDataGridView.Columns[SpecCol1].Index].Value = tagSourceDataGridView.Rows[dgr.Index].Cells[tagSourceDataGridView.Columns[SpecCol].Index].Value;
                            tagTargetDataGridView.Rows[id].Cells[tagTargetDataGridView.Columns[tagCol1].Index].Value = tagSourceDataGridView.Rows[dgr.Index].Cells[tagSourceDataGridView.Columns[tagCol].Index].Value;
                            // Analyze becomes available once at least one tag has reached the
                            // Target grid.
                            cmdReport.Enabled = true;
                            
                            // Locking both project combos keeps the Source and Target IDs that
                            // Analyze uses consistent with the rows already copied.
                            cboSourceProject.Enabled = false;
                            cboTargetProject.Enabled = false;
                        }
                    }
                }
                    // Runs whether or not the move was refused, so the count and the order are
                    // refreshed either way.
                    lblTargetTagCount.Text = tagTargetDataGridView.Rows.Count + " tags in the Target list.";

                    // Sorting by name puts the Target rows in the order cmdReport_Click walks them
                    // by index.
                    tagTargetDataGridView.Sort(tagTargetDataGridView.Columns[TagTargetDataGridViewColumns.tagNameCol1.ToString()],
                        System.ComponentModel.ListSortDirection.Ascending);
            }

            /// <summary>
            /// Public full refresh. It empties both combos first so that RetrieveProjectNames
            /// doesn't take its early return, clears both grids, reloads the names and clears the
            /// name filter.
            /// </summary>
            public void Reset()
            {
                cboSourceProject.Items.Clear();
                cboSourceProject.Enabled = true;
                cboTargetProject.Items.Clear();
                cboTargetProject.Enabled = true;
                tagSourceDataGridView.Rows.Clear();
                tagTargetDataGridView.Rows.Clear();
                this.RetrieveProjectNames();
                txtFilter.Text = "";
            }

            /// <summary>
            /// Loads the projects not flagged deleted, ordered by name, into both combo boxes and
            /// into Projects, and preselects the project with ID 1 as Target. It does nothing
            /// unless dbConnection is an OracleConnection, and nothing when both combos already
            /// hold items, so callers that want a reload clear them first. Failures are logged or
            /// appended to the main window rather than thrown.
            /// </summary>
            private void RetrieveProjectNames()
            {
                Exception ex;
                try
                {
                    if (!(dbConnection is OracleConnection))
                    {
                        return;
                    }
                    // Both combos already filled means the list is taken as current; only a caller
                    // that cleared them gets a reload.
                    if (cboSourceProject.Items.Count > 0 && cboTargetProject.Items.Count > 0)
                    {
                        return;
                    }

                    // The filters and grids are cleared together with the combos because grid rows
                    // refer to the previous project selections.
                    cboSourceProject.Items.Clear();
                    cboTargetProject.Items.Clear();
                    txtFilter.Text = "";
                    txtUDF.Text = "";
                    tagSourceDataGridView.Rows.Clear();
                    tagTargetDataGridView.Rows.Clear();
                }
                catch (Exception finalException)
                {
                    ex = finalException;
                    BeaconLogger.post("POST 1\n" + ex.Message + "\n" + ex.StackTrace);
                }

                int errCode = 0;
                // The ORDER BY here becomes the order of both combos and of Projects, which stay
                // aligned because the combos aren't sorted.
                strConnString = "SELECT engineer_name, eng_proj_id FROM   engineering_project WHERE proj_del_flg = 'N' ORDER  BY engineer_name ";
                try
                {
                    // errCode 1 marks the window in which the outer handler treats an exception as
                    // an Oracle failure.
                    errCode = 1;
                    bool blnRtn = false;
                    string strConnectionError = "";
                    dateStartTime = System.DateTime.Now;
                    try
                    {
                        // If the first attempt throws, the catch reopens the connection and tries
                        // once more, logging a second failure instead of throwing it.
                        // DbConnection.Open throws on a connection that is already open, and that
                        // failure also lands in the log.
                        recordset.Open(strConnString, (OracleConnection)dbConnection, ref blnRtn, ref strConnectionError);
                    }
                    catch (Exception finalException)
                    {
                        ex = finalException;
                        try
                        {
                            //Attempt 1 failure may be related to Client timeout setting, so reopen connection:
                            dbConnection.Open();
                            recordset.Open(strConnString, (OracleConnection)dbConnection, ref blnRtn, ref strConnectionError);
                        }
                        catch (Exception finalException2)
                        {
                            ex = finalException2;
                            BeaconLogger.post("POST 2\n" + ex.Message + "\n" + ex.StackTrace);
                        }
                    }
                    dateEndTime = System.DateTime.Now;
                    errCode = 0;

                    //update the combo boxes
                    try
                    {
                        // A query with no rows leaves both combos empty. Projects then keeps its
                        // earlier entries, because it is cleared only inside this branch.
                        if (recordset.RecordCount() > 0)
                        {
                            // Counts the rows read; nothing else here depends on it.
                            arrayPointer = 0;
                            recordset.MoveFirst();
                            // Clear and set the projects list.
                            Projects.Clear();

                            // Name of the project with ID 1, used as the default Target after the
                            // loop. It stays empty when there is no such project.
                            string AsBuiltProjectName = string.Empty;

                            do
                            {
                                clsEngineeringProject Project = new clsEngineeringProject();
                                // Only rows with a non-null name are examined here; the project ID
                                // is still read after this block.
                                if (recordset.Field("engineer_name", ref blnRtn, ref strConnectionError) != null)
                                {
                                    // The name of project 0 is kept in AsBuilt for the Merge/Claim
                                    // test in cmdGetTags_Click.
                                    if (recordset.GetString("eng_proj_id", blnRtn, strConnectionError) == sAsBuiltProjectID)
                                    {
                                        AsBuilt = recordset.GetString("engineer_name", blnRtn, strConnectionError);
                                    }
                                    // The name of project 1 is kept so it can be preselected as
                                    // Target.
                                    if (recordset.GetString("eng_proj_id", blnRtn, strConnectionError) == "1")
                                    {
                                        AsBuiltProjectName = recordset.GetString("engineer_name", blnRtn, strConnectionError);
                                    }
                                    Project.sEngineerName = recordset.GetString("engineer_name", blnRtn, strConnectionError);
                                    // An empty name is offered in neither combo.
                                    if (Project.sEngineerName.Length > 0)
                                    {
                                        cboSourceProject.Items.Add(Project.sEngineerName);
                                        cboTargetProject.Items.Add(Project.sEngineerName);
                                    }
                                }
                                else
                                {
                                    //If we're here, we have null engineering_project.engineer_name. Entry 1 ('AsBuilt') is often NULL. Skip it.
                                }
                                Project.sProjectID = recordset.GetString("eng_proj_id", blnRtn, strConnectionError);
                                // Only named projects are in the combo boxes, whose indexes select from this list.
                                if (Project.sEngineerName.Length > 0) { Projects.Add(Project); }
                                // The do-while reads a first row without testing EOF, which works
                                // because RecordCount() > 0 was checked first.
                                recordset.MoveNext();
                                arrayPointer = arrayPointer + 1;
                            } while (recordset.EOF() == false);
                            // Preselects the project with ID 1 as Target;
                            // cboTargetProject_TextChanged clears the Target grid as a result.
                            cboTargetProject.SelectedItem = AsBuiltProjectName;
                        }
                    }
                    catch (Exception finalException)
                    {
                        ex = finalException;
                        BeaconLogger.post("POST 3\n" + ex.Message + "\n" + ex.StackTrace);
                    }

                    // The shared recordset is closed here whether or not reading failed, so the
                    // next query can open it.
                    recordset.Close();
                }
                catch (Exception ex2)
                {
                    ex = ex2;
                    switch (errCode)
                    {
                        case 1:
                            // Uses the VB Err().Description without its last character when it has
                            // text, and the exception message otherwise.
                            if (Program.main != null) { Program.main.Append("Failed to retrieve project names.  Oracle reports " + (Microsoft.VisualBasic.Information.Err().Description.Length > 0 ? Microsoft.VisualBasic.Information.Err().Description.Substring(0, Microsoft.VisualBasic.Information.Err().Description.Length - 1) : ex2.Message)); }
                            return;
                        default:
                            if (Program.main != null) { Program.main.Append("Error while retrieving project names: " + ex.Message); }
                            return;
                    }
                }
            }

            /// <summary>
            /// Fills the Source grid for the selected Source project. It first decides Claim or
            /// Merge from the project names, refuses if neither is AsBuilt-like or a project is
            /// missing, and checks that the filtered count is at most 10000. It then adds one row
            /// per claimed-and-deleted tag, then one row per component spec sheet, and finally
            /// sorts by name. errCode tells the handler whether a failure means no connection (1),
            /// a failed query (2) or something else.
            /// </summary>
            private void cmdGetTags_Click(object sender, System.EventArgs e)
            {
                int errCode = 0;
                try
                {
                    bool blnRtn = false;
                    string strConnectionError = "";

                    strMergeClaim = "";
                    // A name counts as AsBuilt when it equals the AsBuilt project name or contains
                    // asbuilt, as-built or as built in any letter case. For example, a Source
                    // named "Unit 3 As Built" selects Claim.
                    if (cboSourceProject.Text == AsBuilt || cboSourceProject.Text.ToLower().Contains("asbuilt") || cboSourceProject.Text.ToLower().Contains("as-built") || cboSourceProject.Text.ToLower().Contains("as built"))
                    {
                        strMergeClaim = "Claim";
                    }
                    // Tested after the Source, so a Target that also looks like AsBuilt overrides
                    // Claim with Merge.
                    if (cboTargetProject.Text == AsBuilt || cboTargetProject.Text.ToLower().Contains("asbuilt") || cboTargetProject.Text.ToLower().Contains("as-built") || cboTargetProject.Text.ToLower().Contains("as built"))
                    {
                        strMergeClaim = "Merge";
                    }
                    if (strMergeClaim != "Merge" && strMergeClaim != "Claim")
                    {
                        MessageBox.Show("In this version of the program, either the Source or Target project must be AsBuilt", "Can't Proceed", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }

                    errCode = 1;
                    // Reading State throws when dbConnection is null, and with errCode 1 that
                    // becomes the not-connected message.
                    int i = (int)dbConnection.State;

                    errCode = 0;
                    // Empty selections are highlighted yellow and chosen ones reset to white
                    // before the check below.
                    if (cboSourceProject.Text == "") cboSourceProject.BackColor = Color.Yellow; else cboSourceProject.BackColor = Color.White;
                    if (cboTargetProject.Text == "") cboTargetProject.BackColor = Color.Yellow; else cboTargetProject.BackColor = Color.White;

                    if (cboSourceProject.Text == "" || cboTargetProject.Text == "")
                    {
                        MessageBox.Show("You must select Source and Target projects before you can GetTags", "Select Source and Target Projects", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        if (Program.main != null) { Program.main.Append("Can't GetTags; Source or Target project isn't selected yet."); }
                        return;
                    }

                    // Update the project IDs and names from the selected project.
                    clsEngineeringProject Project = ((clsEngineeringProject)this.Projects[cboSourceProject.SelectedIndex]);
                    // Element(0) is used as the project ID and Element(1) as the name. The index
                    // lookup works because Projects follows the combo order.
                    strSourceProjectID = Project.Element(0);

                    // Project 1 is queried under ID 0, the same mapping cmdReport_Click applies to
                    // the Target.
                    if (strSourceProjectID == "1") strSourceProjectID = "0";

                    strSourceProjectName = Project.Element(1);
                    // Quotes are removed rather than escaped because both texts go straight into
                    // LIKE literals, and the cleaned, uppercased text is written back to the
                    // boxes. No % is added, so the user supplies wildcards: FT% matches FT-101,
                    // while FT-101 alone matches only that name.
                    txtFilter.Text = txtFilter.Text.Replace("'", "").ToUpper().Trim();
                    txtUDF.Text = txtUDF.Text.Replace("'", "").ToUpper().Trim();

                    //Check the tag count first
                    if (Program.main != null) { Program.main.Append("Checking the tag count..."); }
                    strConnString = "SELECT count(component.cmpnt_id) FROM component";
                    // UDF_component is joined only when the Admin box has text, together with the
                    // matching join condition added below.
                    if (txtUDF.Text != "") strConnString += ", UDF_component "; else strConnString += " ";
                    // Abs() lets the count include components stored under the negative of the
                    // project ID too; for project 5 it also counts rows with eng_proj_id -5.
                    strConnString = strConnString + "WHERE Abs(component.eng_proj_id) = " + strSourceProjectID;
                    if (txtFilter.Text != "")
                    {
                        strConnString = strConnString + " AND component.cmpnt_name like '" + txtFilter.Text + "'";
                    }
                    if (txtUDF.Text != "")
                    {
                        strConnString = strConnString + " AND UDF_component.UDF_C131 like '" + txtUDF.Text
                            + "' AND component.cmpnt_id = UDF_component.cmpnt_id";
                    }
                    // Refresh repaints the control before the blocking query runs.
                    this.Refresh();
                    errCode = 2;

                    if (Program.main != null) { Program.main.Cursor = Cursors.WaitCursor; }

                    dateStartTime = System.DateTime.Now;
                    OracleCommand cmd = new OracleCommand(strConnString, (OracleConnection)dbConnection);
                    // A COUNT query without grouping returns one row, so dr[0] is read after a
                    // single Read().
                    OracleDataReader dr = cmd.ExecuteReader();
                    bool retval = dr.Read();
                    errCode = 0;

                    // More than 10000 matches stops here with the cursor restored, so the filter
                    // has to be narrowed first.
                    if (Convert.ToInt64(dr[0]) > 10000)
                    {
                        if (Program.main != null) { Program.main.Append("too many tags (" + Convert.ToInt64(dr[0]).ToString() + ") returned; maximum is 10000.  Change your filter setting."); }
                        MessageBox.Show("More than 10000 tags returned; change your filter settings.", "Get Tags", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        if (Program.main != null) { Program.main.Cursor = Cursors.Default; }
                        return;
                    }

                    if (Program.main != null) { Program.main.Append("less than 10000, okay"); }

                    this.Refresh();

                    //Check for deleted tags
                    if (Program.main != null) { Program.main.Status("GT:    Checking for deleted tags in the project...."); }
                    // Finds tags of the Source project whose project-side component no longer
                    // exists. The outer join (+) keeps scope_item_relation rows without a c1
                    // match, and c1.cmpnt_name is null selects exactly those. c2 supplies the
                    // AsBuilt name, and dummy_flg 'N' leaves out the dummy relations.
                    strConnString = "SELECT asbuilt_item_id1, c2.cmpnt_name FROM   scope_item_relation, component c1, component c2 ";
                    strConnString = strConnString + "WHERE  scope_item_relation.proj_item_id1=c1.cmpnt_id(+) AND    ";
                    strConnString = strConnString + "scope_item_relation.asbuilt_item_id1=c2.cmpnt_id AND    ";
                    strConnString = strConnString + "scope_item_relation.eng_proj_id  = " + strSourceProjectID + "AND    ";
                    strConnString = strConnString + "scope_item_relation.dummy_flg = 'N' AND    c1.cmpnt_name is null ";
                    strConnString = strConnString + "ORDER  by c2.cmpnt_name";
                    errCode = 2;
                    if (Program.main != null) { Program.main.Cursor = Cursors.WaitCursor; }

                    OracleCommand cmd2 = new OracleCommand(strConnString, (OracleConnection)dbConnection);
                    OracleDataReader rst = cmd2.ExecuteReader();
                    errCode = 0;

                    // The grid is cleared once here, so the deleted rows come first and the real
                    // tags are appended after them.
                    tagSourceDataGridView.Rows.Clear();
                    string id; string TagName;
                    if (rst.HasRows)
                    {
                        arrayPointer = 0;
                        while (rst.Read())
                        {
                            // Null columns become empty strings before they go into the grid.
                            if (!rst.IsDBNull(0)) id = rst["asbuilt_item_id1"].ToString(); else id = "";
                            if (!rst.IsDBNull(1)) TagName = rst["cmpnt_name"].ToString(); else TagName = "";

                            strTemp = clsGlobal.Left(TagName + "                      ", nReportControlSystem) + "** TAG CLAIMED AND DELETED **  " + clsGlobal.Right("         " + id, 8);
                            int rowIndex = tagSourceDataGridView.Rows.Add();
                            tagSourceDataGridView.Rows[rowIndex].Cells[tagSourceDataGridView.Columns[TagSourceDataGridViewColumns.tagNameCol.ToString()].Index].Value = TagName;
                            // This marker text in the Rev column is how cmdReport_Click and
                            // PrintResults later recognise a deleted tag, through
                            // Contains("DELETED").
                            tagSourceDataGridView.Rows[rowIndex].Cells[tagSourceDataGridView.Columns[TagSourceDataGridViewColumns.RevCol.ToString()].Index].Value = "** TAG CLAIMED AND DELETED **  ";
                            tagSourceDataGridView.Rows[rowIndex].Cells[tagSourceDataGridView.Columns[TagSourceDataGridViewColumns.SpecCol.ToString()].Index].Value = "";
                            // For a deleted tag the ID column holds the AsBuilt item ID, which
                            // cmdReport_Click then uses as both the AsBuilt and the Target ID.
                            tagSourceDataGridView.Rows[rowIndex].Cells[tagSourceDataGridView.Columns[TagSourceDataGridViewColumns.tagCol.ToString()].Index].Value = id; ;
                            
                            arrayPointer = arrayPointer + 1;
                        }
                        if (Program.main != null) { Program.main.Cursor = Cursors.Default; Program.main.Append(arrayPointer.ToString() + " deleted tags found."); }
                    }
                    else
                    {
                        if (Program.main != null) { Program.main.Cursor = Cursors.Default; Program.main.Append("no deleted tags found."); }
                    }

                    //Now check for real tags
                    if (Program.main != null) { Program.main.Status("GT:    Checking for real tags in the project...."); }
                    // Lists the Source components that have spec sheet data on a drawing with a
                    // spec form. Revision is outer-joined, so a drawing without a revision still
                    // gives a row with an empty rev_no. A component appears once per spec sheet
                    // row, and one without spec sheet data doesn't appear at all.
                    strConnString = "SELECT component.cmpnt_id, component.cmpnt_name, component.eng_proj_id, revision.rev_no, spec_form.spec_form_cnum " +
                                 "FROM component, spec_sheet_data, drawing, Revision, spec_form";
                    if (txtUDF.Text != "") strConnString += ", UDF_component "; else strConnString += " ";
                    strConnString = strConnString + "WHERE component.cmpnt_id = spec_sheet_data.cmpnt_id " +
                                 "AND spec_sheet_data.dwg_id=drawing.dwg_id " +
                                 "AND spec_sheet_data.spec_form_id=spec_form.spec_form_id " +
                                 "AND drawing.rev_id=revision.rev_id(+) " +
                                 "AND drawing.dwg_id=revision.dwg_id(+) " +
                                 "AND component.eng_proj_id=" + strSourceProjectID;

                    if (txtFilter.Text != "")
                    {
                        strConnString = strConnString + " AND component.cmpnt_name like '" + txtFilter.Text + "'";
                    }
                    if (txtUDF.Text != "")
                    {
                        strConnString = strConnString + " AND UDF_component.UDF_C131 like '" + txtUDF.Text
                            + "' AND component.cmpnt_id = UDF_component.cmpnt_id";
                    }
                    strConnString += " ORDER BY component.cmpnt_name";
                    errCode = 2;

                    if (Program.main != null) { Program.main.Cursor = Cursors.WaitCursor; }

                    // errCode 2 brackets the open so that an Oracle failure is reported with its
                    // text.
                    recordset.Open(strConnString, (OracleConnection)dbConnection, ref blnRtn, ref strConnectionError);
                    errCode = 0;
                    //-----------
                    string TagNo, TagRev, TagForm;
                    // With no rows only a message is shown, and the deleted-tag rows already added
                    // remain in the grid.
                    if (recordset.RecordCount() > 0)
                    {
                        arrayPointer = 0;
                        recordset.MoveFirst();
                        do
                        {
                            TagNo = recordset.GetString("cmpnt_id", blnRtn, strConnectionError);
                            TagName = recordset.GetString("cmpnt_name", blnRtn, strConnectionError);
                            TagRev = recordset.GetString("rev_no", blnRtn, strConnectionError);
                            TagForm = recordset.GetString("spec_form_cnum", blnRtn, strConnectionError);

                            strTemp = clsGlobal.Left(TagName + "                      ", nReportControlSystem) + "        " +
                                      clsGlobal.Left(TagRev + "   ", 3) + "     " + clsGlobal.Left(TagForm + "    ", 3) +
                                      "            " + clsGlobal.Right("       " + TagNo, 8);

                            int rowIndex = tagSourceDataGridView.Rows.Add();
                            tagSourceDataGridView.Rows[rowIndex].Cells[tagSourceDataGridView.Columns[TagSourceDataGridViewColumns.tagNameCol.ToString()].Index].Value = TagName;
                            tagSourceDataGridView.Rows[rowIndex].Cells[tagSourceDataGridView.Columns[TagSourceDataGridViewColumns.RevCol.ToString()].Index].Value = TagRev;
                            tagSourceDataGridView.Rows[rowIndex].Cells[tagSourceDataGridView.Columns[TagSourceDataGridViewColumns.SpecCol.ToString()].Index].Value = TagForm;
                            tagSourceDataGridView.Rows[rowIndex].Cells[tagSourceDataGridView.Columns[TagSourceDataGridViewColumns.tagCol.ToString()].Index].Value = TagNo;

                            recordset.MoveNext();
                            arrayPointer = arrayPointer + 1;
                        } while (recordset.EOF() == false);
                        if (Program.main != null) { Program.main.Cursor = Cursors.Default; }
                        dateEndTime = System.DateTime.Now;
                        lblSourceTagCount.Text = tagSourceDataGridView.Rows.Count + " tags in the Source list.";
                        if (Program.main != null) { Program.main.Append("retrieved " + recordset.RecordCount().ToString() +
                            " tags from " + strSourceProjectName.ToUpper() + " in " +
                            (dateEndTime - dateStartTime).TotalSeconds.ToString("0.000") + " seconds."); }
                    }
                    else
                    {
                        if (Program.main != null) { Program.main.Cursor = Cursors.Default; Program.main.Append("no tags returned; check your project and filter settings."); }
                    }

                    lblSourceTagCount.Text = tagSourceDataGridView.Rows.Count + " tags in the Source list.";

                    recordset.Close();

                    // Sorting by name interleaves the deleted and real rows that were added in two
                    // passes.
                    tagSourceDataGridView.Sort(tagSourceDataGridView.Columns[TagSourceDataGridViewColumns.tagNameCol.ToString()], System.ComponentModel.ListSortDirection.Ascending);

                }
                catch (Exception e2)
                {
                    switch (errCode)
                    {
                        case 1:
                            MessageBox.Show("You aren't connected to a database yet", "No Database Connection", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            if (Program.main != null) { Program.main.Append("can't GetTags; not connected to a database."); }
                            break;
                        case 2:
                            // Prefers the VB Err().Description without its last character and
                            // falls back to the exception message.
                            if (Program.main != null) { Program.main.Cursor = Cursors.Default; Program.main.Append("failed to GetTags.  Oracle reports " + (Microsoft.VisualBasic.Information.Err().Description.Length > 0 ? Microsoft.VisualBasic.Information.Err().Description.Substring(0, Microsoft.VisualBasic.Information.Err().Description.Length - 1) : e2.Message)); }
                            break;
                        default:
                            if (Program.main != null) { Program.main.Append("Error (Get Tags): " + e2.Message); }
                            break;
                    }
                }
            }

            /// <summary>
            /// Removes the selected Target rows. When the grid becomes empty, the project combos
            /// unlock and Analyze is disabled, undoing what cmdAdd_Click set.
            /// </summary>
            private void cmdRemove_Click(object sender, System.EventArgs e)
            {
                foreach (DataGridViewRow dgr in tagTargetDataGridView.SelectedRows)
                {
                    tagTargetDataGridView.Rows.RemoveAt(dgr.Index);
                }

                if (tagTargetDataGridView.Rows.Count == 0)
                {
                    cboSourceProject.Enabled = true;
                    cboTargetProject.Enabled = true;
                    cmdReport.Enabled = false;
                }

                lblTargetTagCount.Text = tagTargetDataGridView.Rows.Count + " tags in the Target list.";
            }

            private void cmdRemoveAll_Click(object sender, System.EventArgs e)
            {
                // The count is taken before the loop and index 0 is removed each time, so the grid
                // empties completely while the remaining rows shift up.
                int rowCnt = tagTargetDataGridView.Rows.Count;
                for (int intCnt = 0; intCnt < rowCnt; intCnt++)
                {
                    tagTargetDataGridView.Rows.RemoveAt(0);
                }
                lblTargetTagCount.Text = "0 tags in the Target list.";

                cboSourceProject.Enabled = true;
                cboTargetProject.Enabled = true;

                cmdReport.Enabled = false;
            }

            // The Analyze button. For every tag in the Target list the rows of the Source project come
            // first in 'results', then those of the other projects that claimed the AsBuilt tag, then
            // those of the Target project; the checks fill in the columns and PrintResults adds the
            // 'Finding' row and appends to Detailed.csv and Summary.csv in the MCA output path.
            private void cmdReport_Click(object sender, System.EventArgs e)
            {
                // Analyze is disabled and Stop enabled for the duration of the loop; both are
                // restored after it.
                isProcessRunning = true;
                bolStopTheReport = false;
                cmdReport.Enabled = false;
                cmdStop.Enabled = true;

                // Update the Target project ID and name from the selected project.
                clsEngineeringProject Project = ((clsEngineeringProject)this.Projects[cboTargetProject.SelectedIndex]);
                // The Target ID comes from the Projects entry at the Target combo's index, with
                // the same 1-to-0 mapping as the Source.
                strTargetProjectID = Project.Element(0);
                if (strTargetProjectID == "1") strTargetProjectID = "0";
                strTargetProjectName = Project.Element(1);

                // The folder is reloaded from configuration and given a trailing separator, so a
                // folder Out becomes Out\. An empty value stays empty, and the files then go to
                // the current directory.
                mcaOutputFilePath = getOutputPath();
                if (mcaOutputFilePath != "" && !mcaOutputFilePath.EndsWith("\\") && !mcaOutputFilePath.EndsWith("/"))
                {
                    mcaOutputFilePath += Path.DirectorySeparatorChar;
                }

                // New result files with their column headers; PrintResults appends to them.
                Microsoft.VisualBasic.FileSystem.FileOpen(1, mcaOutputFilePath + @"Detailed.csv", Microsoft.VisualBasic.OpenMode.Output, Microsoft.VisualBasic.OpenAccess.Default, Microsoft.VisualBasic.OpenShare.Default, -1);
                Microsoft.VisualBasic.FileSystem.PrintLine(1, "SourceTarget,ProjectID,ProjectName,DeletedFlag,MergeClaim,TagID,TagName,OldTagName,Status,TagService,RevID,RevNo,RevDate,RevDescription,RevBy,ArchiveLink,FormNumber,FormName,LoopName,LoopProjID,LoopService,LoopRevision,LoopDescription,DPWiring,EXTWiring,ControlSystem,AssociatedDocuments,Date,Conclusion,SpecUdfC205,GeneralSignal,LineNumber,LineProjID,EquipmentName,EquipmentProjID");
                Microsoft.VisualBasic.FileSystem.FileClose(1);
                // Summary.csv gets its three-column header. AddComment formats each message as
                // description,type to fill the last two columns.
                Microsoft.VisualBasic.FileSystem.FileOpen(1, mcaOutputFilePath + @"Summary.csv", Microsoft.VisualBasic.OpenMode.Output, Microsoft.VisualBasic.OpenAccess.Default, Microsoft.VisualBasic.OpenShare.Default, -1);
                Microsoft.VisualBasic.FileSystem.PrintLine(1, "TagName,Message,MessageType");
                Microsoft.VisualBasic.FileSystem.FileClose(1);

                dateStartTime = System.DateTime.Now;
                // The query counter and the OtherProjN numbering are reset per run, not per tag.
                numberQueries = 0;
                tabProjectCount.Clear();
                // The tag count is fixed here, and progress is reported against it.
                int numberOfTags = tagTargetDataGridView.Rows.Count;
                for (loopCounter = 0; loopCounter < numberOfTags; loopCounter++)
                {
                    DataGridViewRow row = tagTargetDataGridView.Rows[loopCounter];
                    // The ID cell of a Target row holds the project's component ID for a normal
                    // row and the AsBuilt ID for a deleted one.
                    string strTagIDNumber = row.Cells[tagTargetDataGridView.Columns[TagTargetDataGridViewColumns.tagCol1.ToString()].Index].Value.ToString();
                    strTagNo = row.Cells[tagTargetDataGridView.Columns[TagTargetDataGridViewColumns.tagNameCol1.ToString()].Index].Value.ToString();
                    // A deleted row is recognised by the marker cmdGetTags_Click wrote into its
                    // Rev cell.
                    bool deleted = row.Cells[tagTargetDataGridView.Columns[TagTargetDataGridViewColumns.RevCol1.ToString()].Index].Value.ToString().Contains("DELETED");
                    setProgressBarText((loopCounter + 1) + " of " + numberOfTags);

                    // results is reused across tags, so it is cleared before Q001 adds the Source
                    // rows.
                    results.Clear();
                    otherProjects = 0;

                    // The Source rows; a tag the Source no longer has keeps one row with its name.
                    Q001(ref strTagIDNumber, ref strTagNo);
                    // When Q001 finds nothing, one Source row holding just the ID and name is
                    // added, so results[0] exists for PrintResults.
                    if (results.Count == 0)
                    {
                        QueryResult result = new QueryResult();
                        result.ProjectType = "Source";
                        result.ProjectID = strSourceProjectID;
                        result.ProjectName = strSourceProjectName;
                        result.MergeClaim = strMergeClaim;
                        result.TagID = strTagIDNumber;
                        result.TagName = strTagNo;
                        result.Date = System.DateTime.Now.ToString("yyyy-MM-dd");
                        results.Add(result);
                    }
                    // Every row in results at this point is a Source row, either from Q001 or the
                    // fallback.
                    numberOfSourceRows = results.Count;

                    // The AsBuilt tag and the Target project's tag: a Merge goes into AsBuilt, a Claim
                    // comes from it.
                    string strAsBuiltID;
                    string strTargetTagID;
                    // For a deleted tag the grid's ID is already the AsBuilt ID, so it serves both
                    // purposes without a lookup.
                    if (deleted)
                    {
                        strAsBuiltID = strTagIDNumber;
                        strTargetTagID = strTagIDNumber;
                    }
                    else if (strMergeClaim == "Merge")
                    {
                        // On a Merge the Target is AsBuilt, so Q008 maps the Source item to its
                        // AsBuilt item, and that one ID is both the AsBuilt and the Target tag. An
                        // empty result means the Source tag has no AsBuilt counterpart.
                        Q008(ref strTagIDNumber, ref strSourceProjectID);
                        strAsBuiltID = strAsBuiltTagID;
                        strTargetTagID = strAsBuiltTagID;
                    }
                    else
                    {
                        // On a Claim the Source is AsBuilt, so the grid ID is the AsBuilt ID, and
                        // Q011 looks up the item the Target project holds for it.
                        strAsBuiltID = strTagIDNumber;
                        Q011(ref strTagIDNumber, ref strTargetProjectID);
                        strTargetTagID = strProjectTagID;
                    }

                    // Other projects that claimed the same AsBuilt tag
                    if (strAsBuiltID != "")
                    {
                        // Other claiming projects are looked up only when an AsBuilt ID is known.
                        // Q007 leaves out the Source and Target projects and IDs not above zero.
                        Q007(ref strAsBuiltID, ref strSourceProjectID);
                    }
                    // Q009 appends each other project's rows directly after the Source rows,
                    // before any Target row exists.
                    for (int i = 0; i < otherProjects; i++)
                    {
                        string strOtherProjectID = strOtherProjects[i, 0];
                        string strOtherTagID = strOtherProjects[i, 1];
                        Q009(ref strOtherProjectID, ref strOtherTagID);
                    }
                    // Group sizes are measured by the growth of results, which is why Source,
                    // other and Target rows must be added in this order.
                    numberOfOtherRows = results.Count - numberOfSourceRows;

                    // The Target rows; Q002 adds an empty one when the tag isn't there.
                    if (strTargetTagID != "")
                    {
                        // Q002 adds an empty Target row when it finds nothing, as the else branch
                        // does, so the Target group has a row even when the tag is absent.
                        Q002(ref strTargetTagID, ref strTagNo);
                    }
                    else
                    {
                        // Without a Target tag ID there are no Target revisions, so the count is
                        // set to 0 directly.
                        numberOfTargetRevs = 0;
                        QueryResult result = new QueryResult();
                        result.ProjectType = "Target";
                        result.ProjectID = strTargetProjectID;
                        result.ProjectName = strTargetProjectName;
                        result.MergeClaim = "N/A";
                        result.DeletedFlag = "N/A";
                        results.Add(result);
                    }
                    numberOfTargetRows = results.Count - numberOfSourceRows - numberOfOtherRows;

                    // Each of these walks every row in results, other projects included, and fills
                    // one more set of columns per row from that row's project and tag. They must
                    // run after all rows exist and before RemoveDuplicatesFromTheArray, which
                    // blanks repeated names and IDs they query by.
                    Q003();
                    Q012();
                    Q004();
                    Q005();
                    Q006();
                    Q013();
                    Q014();
                    QLineNumber();
                    QEquipmentName();
                    QGeneralSignal();

                    if (clearDuplicatesCheckBox.Checked)
                    {
                        // Blanking happens after all queries and before PrintResults. It leaves
                        // the first row of each group intact, so sourceResult and targetResult
                        // keep their values.
                        RemoveDuplicatesFromTheArray();
                    }
                    // bTargetExists tells PrintResults whether a Target tag ID was found, which
                    // only changes some of the FYI texts.
                    PrintResults(strTargetTagID != "");

                    // Integer percent of tags done; the 3rd of 7 gives 300 / 7 = 42.
                    setProgressBarValue((loopCounter + 1) * 100 / numberOfTags);
                    // DoEvents lets a Stop click run between tags. The loop checks the flag only
                    // after the current tag has been written.
                    Application.DoEvents();
                    if (bolStopTheReport)
                    {
                        if (Program.main != null) { Program.main.Status("REPT:  Report stopped by the user after " + (loopCounter + 1) + " tags."); }
                        break;
                    }
                }

                dateEndTime = System.DateTime.Now;
                // Convert.ToInt32 rounds the seconds to the nearest whole number, with ties going
                // to even, before splitting; 125.4 s gives 2m 5s.
                lngMinutes = Convert.ToInt32((dateEndTime - dateStartTime).TotalSeconds) / 60;
                lngSeconds = Convert.ToInt32((dateEndTime - dateStartTime).TotalSeconds) % 60;
                if (Program.main != null) { Program.main.Status("REPT:  Analyzed " + loopCounter + " tags with " + numberQueries + " queries in " + lngMinutes + "m " + lngSeconds + "s; results in " + mcaOutputFilePath + "Detailed.csv and Summary.csv"); }

                cmdReport.Enabled = true;
                cmdStop.Enabled = false;
                isProcessRunning = false;
                // Fires after a Stop as well, so the ReportCreation handler gets whatever rows
                // were written.
                OnReportCreation();
            }

            /// <summary>
            /// Only sets flags. The running loop sees bolStopTheReport after finishing the current
            /// tag, so that tag's output is complete.
            /// </summary>
            private void cmdStop_Click(object sender, System.EventArgs e)
            {
                bolStopTheReport = true;
                isProcessRunning = false;
            }

            /// <summary>
            /// Blanks values repeated down consecutive rows of the same ProjectType, so
            /// Detailed.csv shows each value once per group. Each listed field is tracked on its
            /// own: a row keeps a value that differs from the last one shown for that field and
            /// blanks one that equals it. Within one group, ProjectName P, P, P becomes P, "", "",
            /// and Status A, A, B, B becomes A, "", B, "". Fields not listed, such as the revision
            /// and wiring columns, are left as they are.
            /// </summary>
            private void RemoveDuplicatesFromTheArray()
            {
                string BlankProjectID = "";
                string BlankProjectName = "";
                string BlankDeletedFlag = "";
                string BlankMergeClaim = "";
                string BlankTagID = "";
                string BlankTagName = "";
                string BlankOldTagName = "";
                string BlankStatus = "";
                string BlankTagService = "";
                string BlankFormNumber = "";
                string BlankFormName = "";
                string BlankLoopName = "";
                string BlankLoopService = "";
                string BlankDate = "";

                // Starts empty, so the first row, whose ProjectType is set by the Q-methods,
                // always opens a group.
                string ProjectType = "";

                string BlankGeneralSignal = "";
                string BlankLineNumber = "";
                string BlankEquipmentName = "";

                foreach (QueryResult r in results)
                {
                    // A row with the same type as the previous one is blanked against the values
                    // remembered for that group.
                    if (r.ProjectType == ProjectType)
                    {
                        if (r.ProjectID == BlankProjectID) { r.ProjectID = ""; } else { BlankProjectID = r.ProjectID; }
                        if (r.ProjectName == BlankProjectName) { r.ProjectName = ""; } else { BlankProjectName = r.ProjectName; }
                        if (r.DeletedFlag == BlankDeletedFlag) { r.DeletedFlag = ""; } else { BlankDeletedFlag = r.DeletedFlag; }
                        if (r.MergeClaim == BlankMergeClaim) { r.MergeClaim = ""; } else { BlankMergeClaim = r.MergeClaim; }
                        if (r.TagID == BlankTagID) { r.TagID = ""; } else { BlankTagID = r.TagID; }
                        if (r.TagName == BlankTagName) { r.TagName = ""; } else { BlankTagName = r.TagName; }
                        if (r.OldTagName == BlankOldTagName) { r.OldTagName = ""; } else { BlankOldTagName = r.OldTagName; }
                        if (r.Status == BlankStatus) { r.Status = ""; } else { BlankStatus = r.Status; }
                        if (r.TagService == BlankTagService) { r.TagService = ""; } else { BlankTagService = r.TagService; }
                        if (r.FormNumber == BlankFormNumber) { r.FormNumber = ""; } else { BlankFormNumber = r.FormNumber; }
                        if (r.FormName == BlankFormName) { r.FormName = ""; } else { BlankFormName = r.FormName; }
                        if (r.LoopName == BlankLoopName) { r.LoopName = ""; } else { BlankLoopName = r.LoopName; }
                        if (r.LoopService == BlankLoopService) { r.LoopService = ""; } else { BlankLoopService = r.LoopService; }
                        if (r.GeneralSignal == BlankGeneralSignal) { r.GeneralSignal = ""; } else { BlankGeneralSignal = r.GeneralSignal; }
                        if (r.LineNumber == BlankLineNumber) { r.LineNumber = ""; } else { BlankLineNumber = r.LineNumber; }
                        if (r.EquipmentName == BlankEquipmentName) { r.EquipmentName = ""; } else { BlankEquipmentName = r.EquipmentName; }
                    }
                    else
                    {
                        // A new ProjectType starts a group. Its first row is printed in full and
                        // seeds the values later rows compare against, so the first Source and
                        // first Target rows are never blanked.
                        BlankProjectID = r.ProjectID;
                        BlankProjectName = r.ProjectName;
                        BlankDeletedFlag = r.DeletedFlag;
                        BlankMergeClaim = r.MergeClaim;
                        BlankTagID = r.TagID;
                        BlankTagName = r.TagName;
                        BlankOldTagName = r.OldTagName;
                        BlankStatus = r.Status;
                        BlankTagService = r.TagService;
                        BlankFormNumber = r.FormNumber;
                        BlankFormName = r.FormName;
                        BlankLoopName = r.LoopName;
                        BlankLoopService = r.LoopService;
                        BlankDate = r.Date;
                        ProjectType = r.ProjectType;
                        BlankGeneralSignal = r.GeneralSignal;
                        BlankLineNumber = r.LineNumber;
                        BlankEquipmentName = r.EquipmentName;
                    }
                }
            }

            private void PrintResults(bool bTargetExists)
            {
                int errCode = 0;
                try
                {
                    // Each entry is "description,type", which becomes the Message and MessageType
                    // columns of Summary.csv. Nothing quotes it, so a description has to stay free
                    // of commas or it spreads into further columns.
                    System.Collections.Generic.List<string> comments = new System.Collections.Generic.List<string>();
                    // strMergeClaim holds one mode, so at most one of merge and claim is true and
                    // the two sets of checks never mix.
                    bool merge = (strMergeClaim == "Merge");
                    bool claim = (strMergeClaim == "Claim");


                    // Direct object references to source and target query results
                    QueryResult sourceResult = results[0];
                    // Index of the first Target row, after the Source and other-project rows.
                    // sourceResult is the row Q001 returned first, sorted by rev_id descending,
                    // and targetResult is the first row from Q002 or the empty row cmdReport_Click
                    // added.
                    QueryResult targetResult = results[numberOfSourceRows + numberOfOtherRows];

                    // Create the 'Finding' query result row
                    QueryResult findingResult = new QueryResult();
                    findingResult.ProjectType = "Finding";
                    findingResult.ProjectID = "N/A";
                    findingResult.ProjectName = "N/A";
                    findingResult.DeletedFlag = "N/A";
                    findingResult.MergeClaim = "N/A";
                    findingResult.TagID = "N/A";
                    findingResult.Date = System.DateTime.Now.ToString("yyyy-MM-dd");

                    string sourceRevNoValue = "";
                    string targetRevNoValue = "";

                    // Reads the Rev cell of the Target grid row at loopCounter, the same row
                    // cmdReport_Click is processing, to repeat its deleted-tag test.
                    if (tagTargetDataGridView.Rows[loopCounter].Cells[tagTargetDataGridView.Columns[TagTargetDataGridViewColumns.RevCol1.ToString()].Index].Value.ToString().Contains("DELETED"))
                    {
                        findingResult.TagID = "D";
                        findingResult.TagName = "D";
                        findingResult.OldTagName = "D";
                        findingResult.Status = "D";
                        findingResult.TagService = "D";

                        findingResult.RevID = "D";
                        findingResult.RevNo = "D";
                        findingResult.RevDate = "D";
                        findingResult.RevDescription = "D";
                        findingResult.RevBy = "D";
                        findingResult.ArchiveLink = "D";

                        findingResult.FormNumber = "D";
                        findingResult.FormName = "D";

                        findingResult.DPWiring = "D";
                        findingResult.EXTWiring = "D";
                        // For a deleted tag every compared column reads D and the comparisons in
                        // the else branch are skipped. The control-system and later checks that
                        // follow the branch still run.
                        findingResult.Conclusion = "Claimed tag is DELETED in the Source project";
                        findingResult.SpecUdfC205 = "D";
                        AddWarning(comments, "Tag is DELETED in the Source project and the Merge will result in a deletion in AsBuilt.");
                    }
                    else
                    {
                        // Name check on a Merge: equal names give N/C, a different non-empty
                        // Target name gives U with a warning, and an empty Target name, meaning no
                        // Target tag, gives I. A Claim always gives N/C.
                        if (merge && sourceResult.TagName == targetResult.TagName)
                        {
                            findingResult.TagName = "N/C";
                        }
                        if (merge && sourceResult.TagName != targetResult.TagName && targetResult.TagName != "")
                        {
                            findingResult.TagName = "U";
                            AddWarning(comments, "Tag exists in the Target project but with a different NAME.  This will get updated.");
                        }
                        if (merge && sourceResult.TagName != targetResult.TagName && targetResult.TagName == "")
                        {
                            findingResult.TagName = "I";
                        }
                        if (claim)
                        {
                            findingResult.TagName = "N/C";
                        }

                        if (merge && sourceResult.OldTagName == targetResult.OldTagName)
                        {
                            findingResult.OldTagName = "N/C";
                        }
                        if (merge && sourceResult.OldTagName != targetResult.OldTagName && targetResult.OldTagName != "")
                        {
                            findingResult.OldTagName = "U";
                            AddFYI(comments, "The tag's OLD_TAG_NAME in the Target project will be updated to match the Source project.");
                        }
                        if (merge && sourceResult.OldTagName != "" && targetResult.OldTagName == "")
                        {
                            findingResult.OldTagName = "I";
                        }
                        if (claim)
                        {
                            findingResult.OldTagName = "N/C";
                        }

                        if (merge && sourceResult.Status == targetResult.Status)
                        {
                            findingResult.Status = "N/C";
                        }
                        if (merge && sourceResult.Status != targetResult.Status && targetResult.Status != "")
                        {
                            findingResult.Status = "U";
                            AddFYI(comments, "Tag exists in the Target project but with a different STATUS.  This will get updated.");
                        }
                        if (merge && sourceResult.Status != targetResult.Status && targetResult.Status == "")
                        {
                            findingResult.Status = "I";
                        }
                        if (claim)
                        {
                            findingResult.Status = "N/C";
                        }

                        // Service text is compared after Q001 and Q002 turned CR LF pairs into
                        // spaces, so line breaks alone don't count as a difference.
                        if (merge && sourceResult.TagService == targetResult.TagService)
                        {
                            findingResult.TagService = "N/C";
                        }
                        if (merge && sourceResult.TagService != targetResult.TagService && targetResult.TagService != "")
                        {
                            findingResult.TagService = "U";
                            AddFYI(comments, "Tag exists in the Target project but with a different SERVICE.  This will get updated.");
                        }
                        if (merge && sourceResult.TagService != targetResult.TagService && targetResult.TagService == "")
                        {
                            findingResult.TagService = "I";
                        }
                        if (claim)
                        {
                            findingResult.TagService = "N/C";
                        }

                        // The revision case is chosen from the two row counts minus one, so a tag
                        // with a single Source row counts 0 here. Both 0 gives N/C. Source 0 with
                        // Target above 0 gives N/C with a note. Source above 0 with Target 0 gives
                        // I. Both above 0 runs the clash test.
                        if ((numberOfSourceRevs == 0 & numberOfTargetRevs == 0) && merge)
                        {
                            findingResult.RevID = "N/C";
                            findingResult.RevNo = "N/C";
                            findingResult.RevDate = "N/C";
                            findingResult.RevDescription = "N/C";
                            findingResult.RevBy = "N/C";
                            findingResult.ArchiveLink = "N/C";
                        }
                        else if (numberOfSourceRevs == 0 & numberOfTargetRevs > 0 & merge)
                        {
                            findingResult.RevID = "N/C";
                            findingResult.RevNo = "N/C";
                            findingResult.RevDate = "N/C";
                            findingResult.RevDescription = "N/C";
                            findingResult.RevBy = "N/C";
                            findingResult.ArchiveLink = "N/C";
                            findingResult.Conclusion = "The Source has no revisions.";
                            AddFYI(comments, findingResult.Conclusion);
                        }
                        else if (numberOfSourceRevs > 0 & numberOfTargetRevs == 0 & merge)
                        {
                            findingResult.RevID = "I";
                            findingResult.RevNo = "I";
                            findingResult.RevDate = "I";
                            findingResult.RevDescription = "I";
                            findingResult.RevBy = "I";
                            findingResult.ArchiveLink = "I";
                            findingResult.Conclusion = "Revision(s) will merge without over-writing data.";
                            AddFYI(comments, findingResult.Conclusion);
                        }
                        else if (numberOfSourceRevs > 0 & numberOfTargetRevs > 0 & merge)
                        {
                            // Each of the first numberOfSourceRevs Source rows is compared with
                            // every Target row. A pair that matches by RevID (when that box is
                            // checked) or by RevNo (when that box is checked) but differs in date,
                            // description, author or archive link marks a clash. break only leaves
                            // the inner loop, but the flag stays set.
                            bolRevRowClash = false;
                            // If there are any clashes where duplicate revisions identified by either the Rev ID or the Rev No
                            // exist in both source and target but have different descriptions, dates, first issuers, or archive files
                            // it will invalidate a merge due to loss of data.
                            for (int intCnt = 0; intCnt <= numberOfSourceRevs - 1; intCnt++)
                            {
                                for (int intCnt2 = numberOfSourceRows + numberOfOtherRows; intCnt2 <= numberOfSourceRows + numberOfOtherRows + numberOfTargetRows - 1; intCnt2++)
                                {
                                    if (MergeByRevIDcheckBox.Checked)
                                    {
                                        if (results[intCnt].RevID == results[intCnt2].RevID)
                                        {
                                            if (results[intCnt].RevDate != results[intCnt2].RevDate || results[intCnt].RevDescription != results[intCnt2].RevDescription || results[intCnt].RevBy != results[intCnt2].RevBy || results[intCnt].ArchiveLink != results[intCnt2].ArchiveLink)
                                            {
                                                bolRevRowClash = true;
                                                break;
                                            }
                                        }
                                    }
                                    if (MergebyRevNoCheckbox.Checked)
                                    {
                                        if (results[intCnt].RevNo == results[intCnt2].RevNo)
                                        {
                                            if (results[intCnt].RevDate != results[intCnt2].RevDate || results[intCnt].RevDescription != results[intCnt2].RevDescription || results[intCnt].RevBy != results[intCnt2].RevBy || results[intCnt].ArchiveLink != results[intCnt2].ArchiveLink)
                                            {
                                                bolRevRowClash = true;
                                                break;
                                            }
                                        }
                                    }
                                }
                            }

                            // A clash makes every revision column except RevID read U and adds
                            // three warnings.
                            if (bolRevRowClash)
                            {
                                findingResult.RevID = "N/A";
                                findingResult.RevNo = "U";
                                findingResult.RevDate = "U";
                                findingResult.RevDescription = "U";
                                findingResult.RevBy = "U";
                                findingResult.ArchiveLink = "U";
                                findingResult.Conclusion = "Revision issues - see the Summary report";
                                AddWarning(comments, "Updates or clashes are identified in either the revision information or the archive link."); ;
                                AddWarning(comments, "Check the revision and archive information cells in the Detailed report.");
                                AddWarning(comments, "You may need to adjust the revisions before or after the merge.");
                            }
                            else if (!bolRevRowClash)
                            {
                                //How many Source revs does this tag have that don't already exist by RevNo in AsBuilt?
                                if (merge && MergebyRevNoCheckbox.Checked)
                                {
                                    // bolInsert ends true when one of the first numberOfSourceRevs
                                    // Source rows has a non-empty RevNo that no Target row has.
                                    // With Source 3, 2 against Target 2, 1, the 3 is missing, so
                                    // the result is I. Empty RevNos are skipped, and the search
                                    // stops at the first missing one.
                                    bolInsert = false;
                                    for (int intCnt = 0; intCnt <= numberOfSourceRevs - 1; intCnt++)
                                    {
                                        strRevNo = results[intCnt].RevNo;
                                        if (strRevNo != "")
                                        {
                                            bolInsert = true;
                                            for (int intCnt2 = numberOfSourceRows + numberOfOtherRows; intCnt2 <= numberOfSourceRows + numberOfOtherRows + numberOfTargetRows - 1; intCnt2++)
                                            {
                                                if (strRevNo == results[intCnt2].RevNo)
                                                {
                                                    bolInsert = false;
                                                    break;
                                                }
                                            }
                                            if (bolInsert)
                                            {
                                                break;
                                            }
                                        }
                                    }

                                    if (bolInsert)
                                    {
                                        findingResult.RevID = "N/A";
                                        findingResult.RevNo = "I";
                                        findingResult.RevDate = "I";
                                        findingResult.RevDescription = "I";
                                        findingResult.RevBy = "I";
                                        findingResult.ArchiveLink = "I";
                                        findingResult.Conclusion = "One or more revision(s) will insert without over-writing data.";
                                        AddFYI(comments, findingResult.Conclusion);
                                    }
                                    else
                                    {
                                        findingResult.RevID = "N/A";
                                        findingResult.RevNo = "N/C";
                                        findingResult.RevDate = "N/C";
                                        findingResult.RevDescription = "N/C";
                                        findingResult.RevBy = "N/C";
                                        findingResult.ArchiveLink = "N/C";
                                        findingResult.Conclusion = "Revision(s) will merge without over-writing data.";
                                        AddFYI(comments, findingResult.Conclusion);
                                    }
                                }
                                else
                                {
                                    // With RevNo matching off, no insert search is made and the
                                    // result is N/C.
                                    findingResult.RevID = "N/A";
                                    findingResult.RevNo = "N/C";
                                    findingResult.RevDate = "N/C";
                                    findingResult.RevDescription = "N/C";
                                    findingResult.RevBy = "N/C";
                                    findingResult.ArchiveLink = "N/C";
                                    findingResult.Conclusion = "Revision(s) will merge without over-writing data.";
                                    AddFYI(comments, findingResult.Conclusion);
                                }
                            }
                        }
                        else if (claim && targetResult.TagName == "")
                        {
                            // On a Claim, an empty Target name means the Target project doesn't
                            // hold the tag yet, so the revisions come in as I. A named Target row
                            // means the tag is already claimed there.
                            findingResult.RevID = "N/A";
                            findingResult.RevNo = "I";
                            findingResult.RevDate = "I";
                            findingResult.RevDescription = "I";
                            findingResult.RevBy = "I";
                            findingResult.ArchiveLink = "I";
                            findingResult.Conclusion = "No issues. Proceed ahead.";
                            AddFYI(comments, findingResult.Conclusion);
                        }
                        else if (claim && targetResult.TagName != "")
                        {
                            findingResult.RevID = "N/A";
                            findingResult.RevNo = "N/C";
                            findingResult.RevDate = "N/C";
                            findingResult.RevDescription = "N/C";
                            findingResult.RevBy = "N/C";
                            findingResult.ArchiveLink = "N/C";
                            findingResult.Conclusion = "Tag is already in Target - can't re-claim.";
                            AddFYI(comments, findingResult.Conclusion);
                        }

                        // Looks for the same archive file under different revision numbers in
                        // Source and Target, which points to an edited revision number. Setting
                        // both counters to 1000 ends both loops after the warning, so it is added
                        // once while the counts stay below 1000.
                        if (merge && MergebyRevNoCheckbox.Checked)
                        {
                            for (int intCnt = 0; intCnt <= numberOfSourceRevs - 1; intCnt++)
                            {
                                for (int intCnt2 = numberOfSourceRows + numberOfOtherRows; intCnt2 <= numberOfSourceRevs + numberOfOtherRows + numberOfTargetRows - 1; intCnt2++)
                                {
                                    // The literal must match the text Q006 writes when no archive
                                    // is recorded; otherwise rows without an archive would be
                                    // compared as if they had one.
                                    if (results[intCnt].ArchiveLink != "No archive link recorded." && results[intCnt2].ArchiveLink != "No archive link recorded.")
                                    {
                                        if (results[intCnt].ArchiveLink == results[intCnt2].ArchiveLink)
                                        {
                                            if (results[intCnt].RevNo != results[intCnt2].RevNo)
                                            {
                                                AddWarning(comments, "It appears that a revision number has been edited on this claimed tag. An archive file"); ;
                                                AddWarning(comments, "in the Project matches an Archive file in AsBuilt - but for a DIFFERENT revision.");
                                                AddWarning(comments, "If you proceed with the merge then the edited revision in the project will create a");
                                                AddWarning(comments, "new revision in AsBuilt. TWO unique revision names will point to ONE archive.");
                                                intCnt2 = 1000;
                                                intCnt = 1000;
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        // Same RevNo on both sides, with an archive only on the AsBuilt side: a
                        // merge would leave that revision without its link.
                        if (merge && MergebyRevNoCheckbox.Checked)
                        {
                            for (int intCnt = 0; intCnt <= numberOfSourceRevs - 1; intCnt++)
                            {
                                for (int intCnt2 = numberOfSourceRows + numberOfOtherRows; intCnt2 <= numberOfSourceRows + numberOfOtherRows + numberOfTargetRevs - 1; intCnt2++)
                                {
                                    if (results[intCnt].RevNo == results[intCnt2].RevNo)
                                    {
                                        if (results[intCnt].ArchiveLink == "No archive link recorded." && results[intCnt2].ArchiveLink != "No archive link recorded.")
                                        {
                                            AddWarning(comments, "One or more revisions in AsBuilt have archive links where they don't exist in the Source project.");
                                            AddWarning(comments, "Therefore a broken archive link will result with a merge into AsBuilt.");
                                            intCnt2 = 1000;
                                            intCnt = 1000;
                                        }
                                    }
                                }
                            }
                        }

                        // Same RevNo on both sides, with an archive only on the Source side.
                        if (merge && MergebyRevNoCheckbox.Checked)
                        {
                            for (int intCnt = 0; intCnt <= numberOfSourceRevs - 1; intCnt++)
                            {
                                for (int intCnt2 = numberOfSourceRows + numberOfOtherRows; intCnt2 <= numberOfSourceRows + numberOfOtherRows + numberOfTargetRows - 1; intCnt2++)
                                {
                                    if (results[intCnt].RevNo == results[intCnt2].RevNo)
                                    {
                                        if (results[intCnt].ArchiveLink != "No archive link recorded." && results[intCnt2].ArchiveLink == "No archive link recorded.")
                                        {
                                            AddWarning(comments, "One or more revisions in the Source have archives where they don't exist in AsBuilt.");
                                            intCnt2 = 1000;
                                            intCnt = 1000;
                                        }
                                    }
                                }
                            }
                        }

                        // Checks the first numberOfSourceRevs Source rows for the BROKEN prefix
                        // Q006 writes when neither file pattern finds a file.
                        for (int intCnt = 0; intCnt < numberOfSourceRevs; intCnt++)
                        {
                            if (clsGlobal.Left(results[intCnt].ArchiveLink, 6) == "BROKEN")
                            {
                                AddWarning(comments, "One or more archive links in the Source project are BROKEN.");
                                break;
                            }
                        }

                        // Form number on a Merge: equal gives N/C. Both present but different
                        // gives U with a warning whose wording depends on the case below.
                        if (merge && sourceResult.FormNumber == targetResult.FormNumber)
                        {
                            findingResult.FormNumber = "N/C";
                        }
                        if (merge && sourceResult.FormNumber != targetResult.FormNumber && sourceResult.FormNumber != "" && targetResult.FormNumber != "")
                        {
                            // && binds tighter than ||, so a Target form 902 takes this branch
                            // whatever the Program flag is, and 901 takes it only when the flag is
                            // set.
                            if (Program.forZaldavio && targetResult.FormNumber == "901" || targetResult.FormNumber == "902")
                            {
                                findingResult.FormNumber = "U";
                                AddWarning(comments, "A spec form 901 or 902 in AsBuilt is going to be changed out with another spec form.");

                            }
                            else if (sourceResult.RevNo == "")
                            {
                                // A Source row without a RevNo gets the stronger warning against
                                // merging the form.
                                findingResult.FormNumber = "U";
                                AddWarning(comments, "Do not merge this tag's spec form because it has no revisions - whereas the.");
                                AddWarning(comments, "the tag does have revisions in AsBuilt.  Merging will result in a form change.");
                                AddWarning(comments, "with data fields mapped to different headers.");
                            }
                            else
                            {
                                findingResult.FormNumber = "U";
                                AddFYI(comments, "The spec form in the Source project has been changed.");
                            }
                        }
                        // A form only in the Source gives I, and a form only in the Target gives D
                        // with a warning. A Claim overrides all of these with N/C.
                        if (merge && sourceResult.FormNumber != "" && targetResult.FormNumber == "")
                        {
                            findingResult.FormNumber = "I";
                        }
                        if (merge && sourceResult.FormNumber == "" && targetResult.FormNumber != "")
                        {
                            findingResult.FormNumber = "D";
                            AddWarning(comments, "The tag doesn't have a spec form in the Source project but there is one in AsBuilt.");
                            AddWarning(comments, "Merging will result in a delete of the form in AsBuilt along with any rev history.");
                        }
                        if (claim)
                        {
                            findingResult.FormNumber = "N/C";
                        }

                        // Form name uses an if/else chain, so exactly one outcome applies, and two
                        // empty names count as equal and give N/C.
                        if (claim)
                        {
                            findingResult.FormName = "N/C";
                        }
                        else if (sourceResult.FormName == targetResult.FormName)
                        {
                            findingResult.FormName = "N/C";
                        }
                        else if (sourceResult.FormName != "" && targetResult.FormName != "")
                        {
                            findingResult.FormName = "U";
                        }
                        else if (sourceResult.FormName != "" && targetResult.FormName == "")
                        {
                            findingResult.FormName = "I";
                        }
                        else if (sourceResult.FormName == "" && targetResult.FormName != "")
                        {
                            findingResult.FormName = "D";
                        }

                        // Loop name follows the same chain. U or D also sets LoopFlag, which adds
                        // a single warning after the chain.
                        bool LoopFlag = false;
                        if (claim)
                        {
                            findingResult.LoopName = "N/C";
                        }
                        else if (sourceResult.LoopName == targetResult.LoopName)
                        {
                            findingResult.LoopName = "N/C";
                        }
                        else if (sourceResult.LoopName != "" && targetResult.LoopName != "")
                        {
                            findingResult.LoopName = "U";
                            LoopFlag = true;
                        }
                        else if (sourceResult.LoopName != "" && targetResult.LoopName == "")
                        {
                            findingResult.LoopName = "I";
                        }
                        else if (sourceResult.LoopName == "" && targetResult.LoopName != "")
                        {
                            findingResult.LoopName = "D";
                            LoopFlag = true;
                        }
                        if (LoopFlag) { AddWarning(comments, "The LOOP relationship is DIFFERENT between Source and Target."); }
                        // DummyLoop is set by Q001 and Q002 when the loop's project ID is
                        // negative; Q009 rows never set it.
                        if (sourceResult.DummyLoop) { AddFYI(comments, "The Source LOOP record is a Dummy record."); }
                        if (targetResult.DummyLoop) { AddFYI(comments, "The Target LOOP record is a Dummy record."); }

                        // These three loop columns get fixed text rather than a comparison.
                        findingResult.LoopService = "N.I.S.";
                        findingResult.LoopRevision = "N.I.S.";
                        findingResult.LoopDescription = "N.I.S.";

                        //DP WIRING / EXT WIRING
                        if (sourceResult.DPWiring == sReportWiringNotClaimed && sourceResult.EXTWiring == sReportWiringNotClaimed && merge)
                        {
                            // The Not Claimed case applies only when both Source wiring cells
                            // carry that value, whatever the Target holds.
                            findingResult.DPWiring = "N/C";
                            findingResult.EXTWiring = "N/C";
                            AddFYI(comments, "No tag-related wiring impact.");
                        }
                        // Each following block is a separate if for one combination of Source and
                        // Target DP/EXT values, as Q003 and Q012 set them to Yes or No. A
                        // combination no block names, such as Source DP Yes/EXT No against Target
                        // DP No/EXT Yes, leaves both finding cells unset.
                        if (sourceResult.DPWiring == "No" && sourceResult.EXTWiring == "No" && targetResult.DPWiring == "No" && targetResult.EXTWiring == "No" && merge)
                        {
                            findingResult.DPWiring = "N/C";
                            findingResult.EXTWiring = "N/C";
                            AddFYI(comments, "No tag-related wiring impact.");
                        }
                        // Source with device panel wiring only and a Target with none: DP reads I,
                        // and the user is advised to delete the device panel before merging.
                        if (sourceResult.DPWiring == "Yes" && sourceResult.EXTWiring == "No" && targetResult.DPWiring == "No" && targetResult.EXTWiring == "No" && merge)
                        {
                            findingResult.DPWiring = "I";
                            findingResult.EXTWiring = "N/C";
                            AddFYI(comments, "If wiring is selected to be merged then device panel wiring will be inserted.");
                            AddWarning(comments, "Tag has wiring in the source project.  A dummy Index tag will result if the");
                            AddWarning(comments, "wiring is not merged.");
                            AddRecommendation(comments, "Recommend to delete the device panel prior to initiating the merge.");
                        }
                        if (sourceResult.DPWiring == "No" && sourceResult.EXTWiring == "No" && targetResult.DPWiring == "Yes" && targetResult.EXTWiring == "No" && merge)
                        {
                            findingResult.DPWiring = "D";
                            findingResult.EXTWiring = "N/C";
                            AddFYI(comments, "If wiring is selected to be merged then device panel wiring will be deleted.");
                        }
                        if (sourceResult.DPWiring == "Yes" && sourceResult.EXTWiring == "No" && targetResult.DPWiring == "Yes" && targetResult.EXTWiring == "No" && merge)
                        {
                            findingResult.DPWiring = "I";
                            findingResult.EXTWiring = "N/C";
                            AddFYI(comments, "Device panel exists in both Source and Target.  If wiring is selected.");
                            AddFYI(comments, "to be merged then wiring data may get updated.");
                            AddWarning(comments, "Tag has wiring in the Source project.  A dummy Index tag will result if");
                            AddWarning(comments, "wiring is not merged.");
                        }
                        if (sourceResult.DPWiring == "No" && sourceResult.EXTWiring == "Yes" && targetResult.DPWiring == "No" && targetResult.EXTWiring == "Yes" && merge)
                        {
                            findingResult.DPWiring = "N/C";
                            findingResult.EXTWiring = "U";
                            AddFYI(comments, "Wiring related to the tag signal exists in both the Source and Target projects.");
                            AddFYI(comments, "If wiring is selected to be merged then wiring may get updated.");
                            AddWarning(comments, "A dummy Index tag will result if wiring is not merged.");
                        }
                        if (sourceResult.DPWiring == "Yes" && sourceResult.EXTWiring == "Yes" && targetResult.DPWiring == "No" && targetResult.EXTWiring == "Yes" && merge)
                        {
                            findingResult.DPWiring = "U";
                            findingResult.EXTWiring = "U";
                            AddFYI(comments, "If wiring is selected to be merged then device panel wiring will be inserted.");
                            AddFYI(comments, "Wiring related to the tag signal exists in both the Source and Target projects.");
                            AddFYI(comments, "If wiring is selected to be merged then wiring may get updated.");
                            AddWarning(comments, "A dummy Index tag will result if wiring is not merged.");
                        }
                        if (sourceResult.DPWiring == "No" && sourceResult.EXTWiring == "Yes" && targetResult.DPWiring == "Yes" && targetResult.EXTWiring == "Yes" && merge)
                        {
                            findingResult.DPWiring = "U";
                            findingResult.EXTWiring = "U";
                            AddWarning(comments, "If wiring is selected to be merged then device panel wiring will be deleted.");
                            AddFYI(comments, "Wiring related to the tag signal exists in both the Source and Target projects.");
                            AddFYI(comments, "If wiring is selected to be merged then wiring may get updated.");
                            AddWarning(comments, "A dummy Index tag will result if wiring is not merged.");
                        }
                        if (sourceResult.DPWiring == "Yes" && sourceResult.EXTWiring == "Yes" && targetResult.DPWiring == "Yes" && targetResult.EXTWiring == "Yes" && merge)
                        {
                            findingResult.DPWiring = "N/C";
                            findingResult.EXTWiring = "N/C";
                            AddFYI(comments, "Device panel exists in both Source and Target.  If wiring is selected to be merged");
                            AddFYI(comments, "then wiring may get updated. Wiring related to the tag signal exists in both the");
                            AddFYI(comments, "Source and Target projects. A dummy Index tag will result if wiring is not merged.");
                        }
                        if (sourceResult.DPWiring == "No" && sourceResult.EXTWiring == "Yes" && targetResult.DPWiring == "No" && targetResult.EXTWiring == "No" && merge)
                        {
                            findingResult.DPWiring = "N/C";
                            findingResult.EXTWiring = "U";
                            AddFYI(comments, "If wiring is selected to be merged then wiring related to the Tag will be inserted.");
                            AddWarning(comments, "A dummy Index tag will result if wiring is not merged.");
                        }
                        if (sourceResult.DPWiring == "No" && sourceResult.EXTWiring == "No" && targetResult.DPWiring == "No" && targetResult.EXTWiring == "Yes" && merge)
                        {
                            findingResult.DPWiring = "N/C";
                            findingResult.EXTWiring = "D";
                            AddWarning(comments, "If wiring is selected to be merged then wiring related to the Tag will be deleted.");
                        }
                        if (sourceResult.DPWiring == "No" && sourceResult.EXTWiring == "Yes" && targetResult.DPWiring == "No" && targetResult.EXTWiring == "Yes" && merge)
                        {
                            findingResult.DPWiring = "N/C";
                            findingResult.EXTWiring = "U";
                            AddFYI(comments, "Wiring related to the tag signal exists in both the Source and Target projects.");
                            AddFYI(comments, "If wiring is selected to be merged then wiring related to the Tag may get updated.");
                            AddWarning(comments, "A dummy Index tag will result if wiring is not merged.");
                        }
                        if (sourceResult.DPWiring == "Yes" && sourceResult.EXTWiring == "Yes" && targetResult.DPWiring == "Yes" && targetResult.EXTWiring == "No" && merge)
                        {
                            findingResult.DPWiring = "U";
                            findingResult.EXTWiring = "U";
                            AddFYI(comments, "Device panel exists in both Source and Target.  If wiring is selected");
                            AddFYI(comments, "to be merged then wiring data may get updated.");
                            AddWarning(comments, "A dummy Index tag will result if wiring is not merged.");
                        }
                        // Source with only device panel wiring against a Target that has both
                        // kinds: both cells read U, with a warning that wiring will be lost.
                        if (sourceResult.DPWiring == "Yes" && sourceResult.EXTWiring == "No" && targetResult.DPWiring == "Yes" && targetResult.EXTWiring == "Yes" && merge)
                        {
                            findingResult.DPWiring = "U";
                            findingResult.EXTWiring = "U";
                            AddWarning(comments, "The Source project has only device panel wiring while AsBuilt has extensive");
                            AddWarning(comments, "wiring.  Some wiring information will be lost or disconnected in the merge.");
                        }
                        if (sourceResult.DPWiring == "Yes" && sourceResult.EXTWiring == "Yes" && targetResult.DPWiring == "No" && targetResult.EXTWiring == "No" && merge)
                        {
                            findingResult.DPWiring = "I";
                            findingResult.EXTWiring = "I";
                            AddFYI(comments, "If wiring is selected to be merged then device panel wiring and beyond will be inserted.");
                            AddWarning(comments, "A dummy Index tag will result if wiring is not merged.");
                        }
                        // Source without wiring against a Target with both kinds: both cells read
                        // D.
                        if (sourceResult.DPWiring == "No" && sourceResult.EXTWiring == "No" && targetResult.DPWiring == "Yes" && targetResult.EXTWiring == "Yes" && merge)
                        {
                            findingResult.DPWiring = "D";
                            findingResult.EXTWiring = "D";
                            AddWarning(comments, "Wiring information in AsBuilt will be lost or disconnected.");
                        }
                        if (sourceResult.DPWiring == "No" && sourceResult.EXTWiring == "Yes" && targetResult.DPWiring == "Yes" && targetResult.EXTWiring == "No" && merge)
                        {
                            findingResult.DPWiring = "D";
                            findingResult.EXTWiring = "D";
                            AddWarning(comments, "If wiring is selected to be merged then device panel wiring will be deleted.");
                            AddWarning(comments, "If wiring is selected to be merged then wiring related to the Tag signal will be deleted.");
                            AddWarning(comments, "A dummy Index tag will result if wiring is not merged.");
                        }
                        // Iterate the tag revisions to find the highest revisions and the oldest revision dates
                        if (merge)
                        {
                            // Runs on a Merge only, and only outside the deleted-tag case.
                            if (Program.main != null) { Program.main.Status("RSLT:  Checking AsBuilt for Higher or Older revs for tag " + sourceResult.TagName + " than Source has...."); }
                            // 2100-01-01 stands for "no valid date found", and the date warning
                            // below ignores a side that kept it.
                            DateTime oldestRevDate = new DateTime(2100, 1, 1);
                            DateTime latestRevDate = new DateTime(2100, 1, 1);
                            // sourceRevNoValue ends as the greatest Source RevNo by
                            // string.Compare, a culture-aware text comparison, so "9" beats "10".
                            // oldestRevDate becomes the earliest Source date that IsDate accepts,
                            // which skips INVALID.
                            for (int i = 0; i < numberOfSourceRows; ++i)
                            {
                                if (string.Compare(results[i].RevNo, sourceRevNoValue) > 0)
                                {
                                    sourceRevNoValue = results[i].RevNo;
                                }
                                if (Microsoft.VisualBasic.Information.IsDate(results[i].RevDate))
                                {
                                    if (Convert.ToDateTime(results[i].RevDate) < oldestRevDate)
                                    {
                                        oldestRevDate = Convert.ToDateTime(results[i].RevDate);
                                    }
                                }
                            }

                            // Same over the Target rows. latestRevDate, despite its name, keeps
                            // the earliest Target date.
                            for (int i = numberOfSourceRows + numberOfOtherRows; i < numberOfSourceRows + numberOfOtherRows + numberOfTargetRows; ++i)
                            {
                                if (string.Compare(results[i].RevNo, targetRevNoValue) > 0)
                                {
                                    targetRevNoValue = results[i].RevNo;
                                }
                                if (Microsoft.VisualBasic.Information.IsDate(results[i].RevDate))
                                {
                                    if (Convert.ToDateTime(results[i].RevDate) < latestRevDate)
                                    {
                                        latestRevDate = Convert.ToDateTime(results[i].RevDate);
                                    }
                                }
                            }

                            // Warns when the highest Target RevNo sorts after the highest Source
                            // one; blank and single-space values are ignored.
                            if (sourceRevNoValue != "" && sourceRevNoValue != " " && targetRevNoValue != "" && targetRevNoValue != " " && string.Compare(targetRevNoValue, sourceRevNoValue) > 0)
                            {
                                AddWarning(comments, "More recent AsBuilt revisions in the As-Built project exist versus what exists in the Source.");
                                AddWarning(comments, "See Procedure #1 to handle this situation");
                            }
                            // Warns when the Target's earliest date is before the Source's
                            // earliest, when both sides have a date.
                            if (latestRevDate != new DateTime(2100, 1, 1) && oldestRevDate != new DateTime(2100, 1, 1) && latestRevDate < oldestRevDate)
                            {
                                AddWarning(comments, "The AsBuilt project has older revision(s) than the Source project. This suggests"); ;
                                AddWarning(comments, "that one or more revisions have been DELETED in the Source project.");
                            }

                        }
                    }

                    // These checks run for deleted tags too, because they follow the deleted/else
                    // split. Control-system values are Q013's " and "-joined lists, compared as
                    // whole strings.
                    if (merge && targetResult.ControlSystem == "" && sourceResult.ControlSystem == "")
                    { findingResult.ControlSystem = "N/C"; }
                    if (merge && targetResult.ControlSystem != "" && sourceResult.ControlSystem != "" && targetResult.ControlSystem == sourceResult.ControlSystem)
                    { findingResult.ControlSystem = "N/C"; }
                    if (merge && targetResult.ControlSystem != "" && sourceResult.ControlSystem == "")
                    {
                        findingResult.ControlSystem = "D";
                        // If the Source has no wiring, losing the CS tag is only an FYI; with
                        // wiring it is a warning.
                        if (sourceResult.DPWiring == "No" && sourceResult.EXTWiring == "No")
                        {
                            AddFYI(comments, "Source Tag does not have a CS_TAG_NAME.  Target Tag does have a CS_TAG_NAME.");
                            AddFYI(comments, "The CS_Tag_Name will be deleted from the Target Tag when associated wiring is merged.");
                        }
                        else
                        {
                            AddWarning(comments, "The tag has a CS_Tag in AsBuilt but not in the Source project.  The CS_Tag association will be lost.");
                        }
                    }
                    if (merge && targetResult.ControlSystem != "" && sourceResult.ControlSystem != "" && targetResult.ControlSystem != sourceResult.ControlSystem)
                    {
                        findingResult.ControlSystem = "U";
                        if (sourceResult.DPWiring == "No" && sourceResult.EXTWiring == "No")
                        {
                            AddFYI(comments, "Source Tag has a CS_TAG_NAME but has no wiring.");
                            AddFYI(comments, "Target Tag has a different CS_TAG_NAME.  The CS_Tag_Name will be updated.");
                            AddRecommendation(comments, "Merge Source Tag CS_TAG_NAME or Dummy Index Tag will result.");
                        }
                        else
                        {
                            AddWarning(comments, "The tag has different CS_Tags in AsBuilt and the Source project.  The CS_Tag association will be updated.");
                        }
                    }
                    if (merge && targetResult.ControlSystem == "" && sourceResult.ControlSystem != "")
                    {
                        findingResult.ControlSystem = "I";
                        if (sourceResult.DPWiring == "No" && sourceResult.EXTWiring == "No")
                        {
                            AddFYI(comments, "Source Tag has a CS_TAG_NAME but has no wiring.");
                            // The Target-side remark is added only when a Target tag ID was found.
                            if (bTargetExists)
                            {
                                AddFYI(comments, "Target Tag does not have a CS_TAG_NAME.");
                                AddRecommendation(comments, "Delete Source Tag CS_TAG_NAME prior to merging.");
                            }
                        }
                    }

                    // Q014 sorts the document names before joining them, so equal sets compare
                    // equal as joined strings.
                    if (merge && targetResult.AssociatedDocuments == "" && sourceResult.AssociatedDocuments == "")
                    {
                        findingResult.AssociatedDocuments = "N/C";
                    }
                    if (merge && targetResult.AssociatedDocuments != "" && sourceResult.AssociatedDocuments != "" && targetResult.AssociatedDocuments == sourceResult.AssociatedDocuments)
                    {
                        findingResult.AssociatedDocuments = "N/C";
                    }
                    if (merge && targetResult.AssociatedDocuments != "" && sourceResult.AssociatedDocuments == "")
                    {
                        findingResult.AssociatedDocuments = "D";
                        AddWarning(comments, "The tag has associated documents in AsBuilt but not but in the Source project.  The associations will be lost.");
                    }
                    if (merge && targetResult.AssociatedDocuments != "" && sourceResult.AssociatedDocuments != "" && targetResult.AssociatedDocuments != sourceResult.AssociatedDocuments)
                    {
                        findingResult.AssociatedDocuments = "U";
                        AddWarning(comments, "The tag has different associated document(s) in AsBuilt than in the Source project.  The associations will be updated.");
                    }
                    if (merge && targetResult.AssociatedDocuments == "" && sourceResult.AssociatedDocuments != "")
                    {
                        findingResult.AssociatedDocuments = "I";
                    }

                    // SPEC_UDF_C205 of the first Source row: "N" gets one warning, and any other
                    // value except empty or a single space gets the other.
                    if (sourceResult.SpecUdfC205 == "N") AddWarning(comments, "Tag was claimed for Wiring only and should only be RETURNED to AsBuilt");
                    if (sourceResult.SpecUdfC205 != "N" && sourceResult.SpecUdfC205 != "" && sourceResult.SpecUdfC205 != " ")
                    {
                        AddWarning(comments, "Tag has garbage data in SPEC_UDF_C205 that should be cleared.");
                    }

                    // General signal, line number and equipment name share one pattern on a Merge.
                    // Equal values, including both empty, give N/C; a value only in the Target
                    // gives D; different values on both sides give U; a value only in the Source
                    // gives I.
                    if (merge && ((sourceResult.GeneralSignal == "" && targetResult.GeneralSignal == "") || sourceResult.GeneralSignal == targetResult.GeneralSignal))
                    {
                        findingResult.GeneralSignal = "N/C";
                    }
                    if (merge && targetResult.GeneralSignal != "" && sourceResult.GeneralSignal == "")
                    {
                        findingResult.GeneralSignal = "D";
                        AddFYI(comments, "Source Tag does not have a GENERAL_SIGNAL associated to it.");
                        AddFYI(comments, "Target Tag does have a GENERAL_SIGNAL associated to it.");
                        AddFYI(comments, "The GENERAL_SIGNAL will be removed from the Target Tag when associated Tag wiring is merged.");
                    }
                    if (merge && sourceResult.GeneralSignal != "" && targetResult.GeneralSignal != "" && sourceResult.GeneralSignal != targetResult.GeneralSignal)
                    {
                        findingResult.GeneralSignal = "U";
                        AddFYI(comments, "Source Tag has a GENERAL_SIGNAL associated to it.");
                        AddFYI(comments, "Target Tag has a different GENERAL_SIGNAL associated to it.");
                        AddRecommendation(comments, "If Tag wiring is selected the GENERAL_SIGNAL should be selected as well.");
                        AddRecommendation(comments, "All Tags/Wiring associated with GENERAL_SIGNAL should be selected as well.");
                        AddFYI(comments, "The General Signal association will be updated.");
                    }
                    if (merge && sourceResult.GeneralSignal != "" && targetResult.GeneralSignal == "")
                    {
                        findingResult.GeneralSignal = "I";
                        AddFYI(comments, "Source Tag has a GENERAL_SIGNAL associated to it.");
                        if (bTargetExists)
                        {
                            AddFYI(comments, "Target Tag does not have a GENERAL_SIGNAL associated to it.");
                        }
                        AddRecommendation(comments, "If Tag wiring is selected the GENERAL_SIGNAL should be selected as well.");
                        AddRecommendation(comments, "All Tags/Wiring associated with GENERAL_SIGNAL should be selected as well.");
                        AddFYI(comments, "Source Tag GENERAL_SIGNAL will be inserted.");
                    }

                    if (merge && ((sourceResult.LineNumber == "" && targetResult.LineNumber == "") || sourceResult.LineNumber == targetResult.LineNumber))
                    {
                        findingResult.LineNumber = "N/C";
                    }
                    if (merge && targetResult.LineNumber != "" && sourceResult.LineNumber == "")
                    {
                        findingResult.LineNumber = "D";
                        AddFYI(comments, "Source Tag does not have a LINE NUMBER.");
                        AddFYI(comments, "Target Tag does have a LINE NUMBER.  The Line Number will be removed from the Tag.");
                    }
                    if (merge && sourceResult.LineNumber != "" && targetResult.LineNumber != "" && sourceResult.LineNumber != targetResult.LineNumber)
                    {
                        findingResult.LineNumber = "U";
                        AddFYI(comments, "Source Tag has an LINE NUMBER.");
                        AddFYI(comments, "Target Tag has a different LINE NUMBER.  If merged the Line Number will be updated.");
                    }
                    if (merge && sourceResult.LineNumber != "" && targetResult.LineNumber == "")
                    {
                        findingResult.LineNumber = "I";
                        AddFYI(comments, "Source Tag has an LINE NUMBER.");
                        if (bTargetExists == true && targetResult.LineNumber == "")
                        {
                            AddFYI(comments, "Target Tag does not have a LINE NUMBER.");
                        }
                        AddRecommendation(comments, "Merge source LINE NUMBER with Tag.");
                        AddFYI(comments, "Source Tag LINE NUMBER will be inserted.");
                    }
                    // DummyLine and DummyEquipment are set by QLineNumber and QEquipmentName when
                    // any matching record has a negative project ID.
                    if (sourceResult.DummyLine) { AddFYI(comments, "The Source has a Dummy LINE record."); }
                    if (targetResult.DummyLine) { AddFYI(comments, "The Target has a Dummy LINE record."); }

                    if (merge && ((sourceResult.EquipmentName == "" && targetResult.EquipmentName == "") || sourceResult.EquipmentName == targetResult.EquipmentName))
                    {
                        findingResult.EquipmentName = "N/C";
                    }
                    if (merge && targetResult.EquipmentName != "" && sourceResult.EquipmentName == "")
                    {
                        findingResult.EquipmentName = "D";
                        AddFYI(comments, "Source Tag does not have an EQUIPMENT NAME.");
                        AddFYI(comments, "Target Tag has an EQUIPMENT NAME. Associated Equipment Name will be removed from the Tag.");
                    }
                    if (merge && sourceResult.EquipmentName != "" && targetResult.EquipmentName != "" && sourceResult.EquipmentName != targetResult.EquipmentName)
                    {
                        findingResult.EquipmentName = "U";
                        AddFYI(comments, "Source Tag has an EQUIPMENT NAME.");
                        AddFYI(comments, "Target Tag has a different EQUIPMENT NAME. If merged the Equipment Name will be updated.");
                    }
                    if (merge && sourceResult.EquipmentName != "" && targetResult.EquipmentName == "")
                    {
                        findingResult.EquipmentName = "I";
                        AddFYI(comments, "Source Tag has an EQUIPMENT NAME.");
                        if (bTargetExists == true && targetResult.EquipmentName == "")
                        {
                            AddFYI(comments, "Target Tag does not have an EQUIPMENT NAME.");
                        }
                        AddRecommendation(comments, "Merge source EQUIPMENT NAME with Tag.");
                        AddFYI(comments, "Source Tag Equipment Name will be inserted.");
                    }
                    if (sourceResult.DummyEquipment) { AddFYI(comments, "The Source has a Dummy EQUIPMENT record."); }
                    if (targetResult.DummyEquipment) { AddFYI(comments, "The Target has a Dummy EQUIPMENT record."); }

                    // The Finding row goes after the Target rows, so it is the last line of the
                    // tag's block in Detailed.csv.
                    results.Add(findingResult);

                    //OKAY - the array now has 'Source' values followed by Target values
                    //Write the data to a csv file.

                    //Write the 'Detailed' file
                    if (Program.main != null) { Program.main.Status("RSLT:  Write Detailed findings to file for tag " + sourceResult.TagName); }
                    errCode = 1;
                    // Append mode keeps the header and the blocks of earlier tags. File number 1
                    // is closed again before Summary.csv uses it.
                    Microsoft.VisualBasic.FileSystem.FileOpen(1, mcaOutputFilePath + @"Detailed.csv", Microsoft.VisualBasic.OpenMode.Append, Microsoft.VisualBasic.OpenAccess.Default, Microsoft.VisualBasic.OpenShare.Default, -1);
                    //Loop through appending each column in turn
                    foreach (var result in results)
                    {
                        QueryResult r = result;
                        int pass = 1;
                        // Every field goes through DatabaseUtility.escapeDoubleQoutes and is
                        // wrapped in double quotes, so commas in values stay inside one column.
                        // The order must match the header written in cmdReport_Click. pass is the
                        // file number 1 opened above.
                        Microsoft.VisualBasic.FileSystem.PrintLine(pass,
                            "\"" + DatabaseUtility.escapeDoubleQoutes(r.ProjectType) + "\"," +
                            "\"" + DatabaseUtility.escapeDoubleQoutes(r.ProjectID) + "\"," +
                            "\"" + DatabaseUtility.escapeDoubleQoutes(r.ProjectName) + "\"," +
                            "\"" + DatabaseUtility.escapeDoubleQoutes(r.DeletedFlag) + "\"," +
                            "\"" + DatabaseUtility.escapeDoubleQoutes(r.MergeClaim) + "\"," +
                            "\"" + DatabaseUtility.escapeDoubleQoutes(r.TagID) + "\"," +
                            "\"" + DatabaseUtility.escapeDoubleQoutes(r.TagName) + "\"," +
                            "\"" + DatabaseUtility.escapeDoubleQoutes(r.OldTagName) + "\"," +
                            "\"" + DatabaseUtility.escapeDoubleQoutes(r.Status) + "\"," +
                            "\"" + DatabaseUtility.escapeDoubleQoutes(r.TagService) + "\"," +
                            "\"" + DatabaseUtility.escapeDoubleQoutes(r.RevID) + "\"," +
                            "\"" + DatabaseUtility.escapeDoubleQoutes(r.RevNo) + "\"," +
                            "\"" + DatabaseUtility.escapeDoubleQoutes(r.RevDate) + "\"," +
                            "\"" + DatabaseUtility.escapeDoubleQoutes(r.RevDescription) + "\"," +
                            "\"" + DatabaseUtility.escapeDoubleQoutes(r.RevBy) + "\"," +
                            "\"" + DatabaseUtility.escapeDoubleQoutes(r.ArchiveLink) + "\"," +
                            "\"" + DatabaseUtility.escapeDoubleQoutes(r.FormNumber) + "\"," +
                            "\"" + DatabaseUtility.escapeDoubleQoutes(r.FormName) + "\"," +
                            "\"" + DatabaseUtility.escapeDoubleQoutes(r.LoopName) + "\"," +
                            "\"" + DatabaseUtility.escapeDoubleQoutes(r.LoopProjID) + "\"," +
                            "\"" + DatabaseUtility.escapeDoubleQoutes(r.LoopService) + "\"," +
                            "\"" + DatabaseUtility.escapeDoubleQoutes(r.LoopRevision) + "\"," +
                            "\"" + DatabaseUtility.escapeDoubleQoutes(r.LoopDescription) + "\"," +
                            "\"" + DatabaseUtility.escapeDoubleQoutes(r.DPWiring) + "\"," +
                            "\"" + DatabaseUtility.escapeDoubleQoutes(r.EXTWiring) + "\"," +
                            "\"" + DatabaseUtility.escapeDoubleQoutes(r.ControlSystem) + "\"," +
                            "\"" + DatabaseUtility.escapeDoubleQoutes(r.AssociatedDocuments) + "\"," +
                            "\"" + DatabaseUtility.escapeDoubleQoutes(r.Date) + "\"," +
                            "\"" + DatabaseUtility.escapeDoubleQoutes(r.Conclusion) + "\"," +
                            "\"" + DatabaseUtility.escapeDoubleQoutes(r.SpecUdfC205) + "\"," +
                            "\"" + DatabaseUtility.escapeDoubleQoutes(r.GeneralSignal) + "\"," +
                            "\"" + DatabaseUtility.escapeDoubleQoutes(r.LineNumber) + "\"," +
                            "\"" + DatabaseUtility.escapeDoubleQoutes(r.LineProjID) + "\"," +
                            "\"" + DatabaseUtility.escapeDoubleQoutes(r.EquipmentName) + "\"," +
                            "\"" + DatabaseUtility.escapeDoubleQoutes(r.EquipmentProjID) + "\"");
                    }
                    // Two empty lines separate one tag's block from the next.
                    Microsoft.VisualBasic.FileSystem.PrintLine(1, "");
                    Microsoft.VisualBasic.FileSystem.PrintLine(1, "");
                    Microsoft.VisualBasic.FileSystem.FileClose(1);
                    errCode = 0;


                    //Analyze the revision history
                    if (merge && numberOfTargetRows > 0)
                    {
                        if (Program.main != null) { Program.main.Status("RSLT:  Checking to see whether Source rev exceeds AsBuilt rev by 2 or more for " + sourceResult.TagName + "..."); }


                        // Parse out the revision numerics from the Rev No values.
                        foreach (QueryResult r in results)
                        {
                            // This pass runs after Detailed.csv is written, so the RevID values it
                            // overwrites only affect the checks below. RevID becomes the leading
                            // digits of RevNo: 12A gives 12, A1 gives empty, and the Finding row's
                            // letter codes give empty.
                            if (r.RevNo.Trim() != "")
                            {
                                string resultRevIDValue = "";
                                string resultRevNo = r.RevNo;
                                for (int i = 0; i < resultRevNo.Length; ++i)
                                {
                                    if (Microsoft.VisualBasic.Information.IsNumeric(resultRevNo[i]))
                                    {
                                        resultRevIDValue += resultRevNo[i];
                                    }
                                    else break;
                                }
                                r.RevID = resultRevIDValue;
                            }
                            else
                            {
                                r.RevID = "";
                            }
                        }

                        // Retrieve the greatest revision numbers in the source and target projects
                        sourceRevNoValue = "";
                        targetRevNoValue = "";
                        for (int i = 0; i < numberOfSourceRows; ++i)
                        {
                            // Greatest numeric RevID per side. Source covers its own rows; Target
                            // runs from the first Target row to the end of results, which includes
                            // the Finding row, whose RevID is now empty.
                            if (results[i].RevID != "" && (sourceRevNoValue == "" || Convert.ToInt64(results[i].RevID) > Convert.ToInt64(sourceRevNoValue))) sourceRevNoValue = results[i].RevID;
                        }
                        for (int i = numberOfSourceRows + numberOfOtherRows; i < results.Count; ++i)
                        {
                            if (results[i].RevID != "" && (targetRevNoValue == "" || Convert.ToInt64(results[i].RevID) > Convert.ToInt64(targetRevNoValue))) targetRevNoValue = results[i].RevID;
                        }

                        if (targetRevNoValue != "" && sourceRevNoValue != "")
                        {
                            // Convert.ToInt16 accepts values up to 32767. With Source 5 and Target
                            // 2 the difference is 3, so revisions 3 and 4 must appear among the
                            // Source rows.
                            int revDifference = Convert.ToInt16(sourceRevNoValue) - Convert.ToInt16(targetRevNoValue);
                            if (revDifference >= 2)
                            {
                                if (Program.main != null) { Program.main.Append("it does."); }
                                AddFYI(comments, "The highest revision in the Source project is higher than the highest revision in AsBuilt by " + revDifference + ".");
                                bool doAllIntRevExist = false;
                                // Walks the revisions strictly between the two highs and stops at
                                // the first one the Source rows lack. RevNo must equal the
                                // number's plain text, so 03 does not count as 3.
                                for (int intRevCounter = Convert.ToInt16(targetRevNoValue) + 1; intRevCounter <= Convert.ToInt16(sourceRevNoValue) - 1; intRevCounter++)
                                {
                                    doAllIntRevExist = false;
                                    for (int j = 0; j < numberOfSourceRows; j++)
                                    {
                                        if (results[j].RevNo == intRevCounter.ToString()) doAllIntRevExist = true;
                                    }
                                    if (!doAllIntRevExist) break;
                                }

                                if (!doAllIntRevExist)
                                {
                                    AddWarning(comments, "The intermediate revision(s) don't exist in the Source project");

                                    // The same search over the other-project rows decides which of
                                    // the two explanations follows.
                                    if (numberOfOtherRows > 0)
                                    {
                                        doAllIntRevExist = false;
                                        for (int intRevCounter = Convert.ToInt16(targetRevNoValue) + 1; intRevCounter <= Convert.ToInt16(sourceRevNoValue) - 1; intRevCounter++)
                                        {
                                            doAllIntRevExist = false;
                                            for (int j = numberOfSourceRows; j < numberOfSourceRows + numberOfOtherRows; j++)
                                            {
                                                if (results[j].RevNo == intRevCounter.ToString()) doAllIntRevExist = true;
                                            }
                                            if (!doAllIntRevExist) break;
                                        }
                                        if (!doAllIntRevExist)
                                        {
                                            AddWarning(comments, "and the other projects with that tag don't have the missing AsBuilt revisions.");
                                            AddWarning(comments, "It appears the Source project may have used incorrect AsBuilt revision(s).");
                                        }
                                        else
                                        {
                                            AddWarning(comments, "but they do exist in one or more other projects.  You may want to consider merging the tag");
                                            AddWarning(comments, " from other project(s) first.  See the Detailed findings report.");
                                            AddWarning(comments, "It appears the Source project used incorrect AsBuilt revision(s).");
                                        }
                                    }
                                    else
                                    {
                                        AddWarning(comments, "and there are no other projects with that tag in which to look for revisions.");
                                    }
                                }
                                else
                                {
                                    AddWarning(comments, "The intermediate revision(s) exist in the Source project.");
                                }
                            }
                            else
                            {
                                if (Program.main != null) { Program.main.Append("it doesn't."); }
                            }
                        }
                    }


                    //Write the summary to file.
                    if (Program.main != null) { Program.main.Status("RSLT:  Write Summary findings to file for tag " + sourceResult.TagName); }
                    errCode = 1;
                    Microsoft.VisualBasic.FileSystem.FileOpen(1, mcaOutputFilePath + @"Summary.csv", Microsoft.VisualBasic.OpenMode.Append, Microsoft.VisualBasic.OpenAccess.Default, Microsoft.VisualBasic.OpenShare.Default, -1);
                    errCode = 0;

                    // A tag without messages gets a single line. Otherwise the first message line
                    // carries the tag name.
                    if (comments.Count == 0)
                    {
                        Microsoft.VisualBasic.FileSystem.PrintLine(1, sourceResult.TagName + ",No issues.  Proceed ahead.");
                        Microsoft.VisualBasic.FileSystem.PrintLine(1, "");
                    }
                    else
                    {
                        //here is Row #1, column 1
                        Microsoft.VisualBasic.FileSystem.PrintLine(1, sourceResult.TagName + "," + comments[0]);

                        //with the IF block, we only print the tagname on a row if it's a first line for the tag. Additional lines have blank tagnames
                        if (comments.Count > 1)
                        {
                            for (int i = 1; i < comments.Count; i++)
                            {
                                // With Clear Duplicates checked, follow-on lines leave the TagName
                                // column empty, as Detailed.csv does with repeated values.
                                if (clearDuplicatesCheckBox.Checked)
                                {
                                    Microsoft.VisualBasic.FileSystem.PrintLine(1, "," + comments[i]);
                                }
                                else
                                {
                                    Microsoft.VisualBasic.FileSystem.PrintLine(1, sourceResult.TagName + "," + comments[i]);
                                }
                            }
                        }
                        Microsoft.VisualBasic.FileSystem.PrintLine(1, "");
                    }
                    Microsoft.VisualBasic.FileSystem.FileClose(1);
                }
                catch (Exception e)
                {
                    // The tag's rows are missing from Detailed.csv or Summary.csv: say so, and free
                    // channel 1 for the next tag.
                    Microsoft.VisualBasic.FileSystem.FileClose(1);
                    // strTagNo here holds the name the last query loop stored, not necessarily the
                    // name of the tag being written.
                    if (Program.main != null) { Program.main.Status("RSLT:  Failed to write the findings for tag " + strTagNo + ": " + e.Message); }
                    switch (errCode)
                    {
                        case 0:
                            break;
                        case 1:
                            return;
                        default:
                            return;
                    }
                    return;
                }
            }

            /// <summary>
            /// The three wrappers fix the MessageType text that ends every Summary line.
            /// </summary>
            private void AddFYI(System.Collections.Generic.List<string> comments, string description)
            {
                AddComment(comments, "FYI", description);
            }

            private void AddRecommendation(System.Collections.Generic.List<string> comments, string description)
            {
                AddComment(comments, "Recommendation", description);
            }

            private void AddWarning(System.Collections.Generic.List<string> comments, string description)
            {
                AddComment(comments, "Warning", description);
            }

            /// <summary>
            /// Description first, then the type, joined by a comma: "No tag-related wiring
            /// impact.,FYI". Written after the tag name, this fills the three Summary.csv columns.
            /// </summary>
            private void AddComment(System.Collections.Generic.List<string> comments, string type, string description)
            {
                comments.Add(description + "," + type);
            }

            #region Query methods

            /// <summary>
            /// Loads the Source project's revision history for one component into results as Source
            /// rows. Spec sheets and revisions are outer-joined, so a component without them still
            /// yields one row with empty revision fields. The loop join is inner, so a component
            /// whose loop_id has no loop row yields none. Rows come by descending rev_id; Oracle
            /// puts NULL first in a descending sort, so a row without a revision leads.
            /// </summary>
            private void Q001(ref string strTagIDNumber, ref string strTagName)
            {
                int errCode = 0;
                try
                {
                    bool blnRtn = false;
                    string strConnectionError = "";

                    if (Program.main != null) { Program.main.Status("Q001:  Retrieving revision history for tag " + strTagName + " from project: " + strSourceProjectName); }
                    // Counted before the query, so a failed query still adds to the total.
                    numberQueries = numberQueries + 1;
                    strConnString = "SELECT component.cmpnt_id AS tag_id, cmpnt_name, revision.rev_id," +
                                 " revision.rev_no, revision.rev_desc, revision.rev_date, revision.rev_create_by," +
                                 " loop.loop_name, loop.eng_proj_id AS loop_proj_id, loop_serv, old_cmpnt_name," +
                                 " cmpnt_serv, cmpnt_handle_desc, spec_udf_C205" +
                                 " FROM component, spec_sheet_data, revision, loop, component_handle, add_spec1" +
                                 " WHERE component.cmpnt_id = spec_sheet_data.cmpnt_id(+)" +
                                 " AND spec_sheet_data.dwg_id = revision.dwg_id(+)" +
                                 " AND component.cmpnt_id = " + strTagIDNumber +
                                 " AND component.eng_proj_id = " + strSourceProjectID +
                                 " AND component.loop_id = loop.loop_id" +
                                 " AND component.cmpnt_handle_id = component_handle.cmpnt_handle_id(+)" +
                                 " AND component.cmpnt_id = add_spec1.cmpnt_id(+)" +
                                 " AND add_spec1.eng_proj_id = " + strSourceProjectID +
                                 " ORDER BY revision.rev_id DESC";
                    // errCode 1 marks the open, so the handler reports the VB Err description as
                    // an Oracle failure.
                    errCode = 1;
                    recordset.Open(strConnString, (OracleConnection)dbConnection, ref blnRtn, ref strConnectionError);
                    errCode = 0;
                    //-----------
                    if (recordset.RecordCount() > 0)
                    {
                        if (Program.main != null) { Program.main.Append(recordset.RecordCount() + " records"); }
                        recordset.MoveFirst();
                        do
                        {
                            QueryResult result = new QueryResult();
                            result.ProjectType = "Source";
                            result.ProjectID = strSourceProjectID;
                            result.ProjectName = strSourceProjectName;
                            result.MergeClaim = strMergeClaim;
                            result.Date = System.DateTime.Now.ToString("yyyy-MM-dd");
                            result.TagID = recordset.GetString("tag_id", blnRtn, strConnectionError);
                            result.TagName = recordset.GetString("cmpnt_name", blnRtn, strConnectionError);
                            result.RevID = recordset.GetString("rev_id", blnRtn, strConnectionError);
                            result.RevNo = recordset.GetString("rev_no", blnRtn, strConnectionError);
                            result.RevDescription = recordset.GetString("rev_desc", blnRtn, strConnectionError);
                            result.RevDate = recordset.GetString("rev_date", blnRtn, strConnectionError);

                            // A non-empty date is reformatted as a short date in the current
                            // culture. Text that won't convert becomes INVALID, which the IsDate
                            // checks in PrintResults skip.
                            if(result.RevDate != "")
                            {
                                try
                                {
                                    result.RevDate = Convert.ToDateTime(result.RevDate).ToShortDateString();
                                }
                                catch { result.RevDate = "INVALID"; }
                            }

                            result.RevBy = recordset.GetString("rev_create_by", blnRtn, strConnectionError);
                            result.LoopName = recordset.GetString("loop_name", blnRtn, strConnectionError);
                            result.LoopProjID = recordset.GetString("loop_proj_id", blnRtn, strConnectionError);
                            result.LoopService = recordset.GetString("loop_serv", blnRtn, strConnectionError);
                            result.OldTagName = recordset.GetString("old_cmpnt_name", blnRtn, strConnectionError);
                            result.TagService = recordset.GetString("cmpnt_serv", blnRtn, strConnectionError);
                            result.Status = recordset.GetString("cmpnt_handle_desc", blnRtn, strConnectionError);
                            result.SpecUdfC205 = recordset.GetString("spec_udf_C205", blnRtn, strConnectionError);
                            // A negative loop project ID marks the loop as a dummy record.
                            if (recordset.GetInt("loop_proj_id", blnRtn, strConnectionError) < 0) { result.DummyLoop = true; }
                            // Only CR LF pairs become spaces, which keeps multi-line service text
                            // on one CSV line.
                            result.TagService = result.TagService.Replace("\r\n", " ");
                            result.LoopService = result.LoopService.Replace("\r\n", " ");

                            results.Add(result);
                            recordset.MoveNext();
                        } while (recordset.EOF() == false);
                        // Row count minus one: 4 rows give 3. PrintResults compares it with 0 to
                        // choose its revision case.
                        numberOfSourceRevs = recordset.RecordCount() - 1;
                    }
                    else
                    {
                        if (Program.main != null) { Program.main.Append("No records"); }
                        numberOfSourceRevs = 0;
                    }
                    recordset.Close();
                }
                catch (Exception e)
                {
                    string message = e.ToString();
                    switch (errCode)
                    {
                        case 1:
                            if (Program.main != null) { Program.main.Status("Q001:  Failed.  Oracle reports: " + Microsoft.VisualBasic.Information.Err().Description); }
                            break;
                        default:
                            if (Program.main != null) { Program.main.Status("Q001:  Error: " + e.Message); }
                            break;
                    }
                    // Rows added before a failure stay in results. cmdReport_Click adds its
                    // fallback Source row only when none were added.
                    return;
                }
            }

            /// <summary>
            /// Target counterpart of Q001, using the Target project ID, with MergeClaim N/A on its
            /// rows. When the query returns nothing it still adds one empty Target row, so
            /// PrintResults has a targetResult.
            /// </summary>
            private void Q002(ref string strTagIDNumber, ref string strTagName)
            {
                int errCode = 0;
                try
                {
                    bool blnRtn = false;
                    string strConnectionError = "";

                    if (Program.main != null) { Program.main.Status("Q002:  Retrieving revision history for tag " + strTagName + " from project: " + strTargetProjectName); }
                    numberQueries = numberQueries + 1;
                    strConnString = "SELECT component.cmpnt_id AS tag_id, cmpnt_name, revision.rev_id," +
                                 " revision.rev_no, revision.rev_desc, revision.rev_date, revision.rev_create_by," +
                                 " loop.loop_name, loop.eng_proj_id AS loop_proj_id, loop_serv, old_cmpnt_name," +
                                 " cmpnt_serv, cmpnt_handle_desc, spec_udf_C205" +
                                 " FROM component, spec_sheet_data, revision, loop, component_handle, add_spec1" +
                                 " WHERE component.cmpnt_id = spec_sheet_data.cmpnt_id(+)" +
                                 " AND spec_sheet_data.dwg_id = revision.dwg_id(+)" +
                                 " AND component.cmpnt_id = " + strTagIDNumber +
                                 " AND component.eng_proj_id = " + strTargetProjectID +
                                 " AND component.loop_id = loop.loop_id" +
                                 " AND component.cmpnt_handle_id = component_handle.cmpnt_handle_id(+)" +
                                 " AND component.cmpnt_id = add_spec1.cmpnt_id(+)" +
                                 " AND add_spec1.eng_proj_id = " + strTargetProjectID +
                                 " ORDER BY revision.rev_id DESC";
                    errCode = 1;
                    recordset.Open(strConnString, (OracleConnection)dbConnection, ref blnRtn, ref strConnectionError);
                    errCode = 0;
                    //-----------
                    if (recordset.RecordCount() > 0)
                    {
                        if (Program.main != null) { Program.main.Append(recordset.RecordCount() + " records"); }
                        recordset.MoveFirst();
                        do
                        {
                            QueryResult result = new QueryResult();
                            result.ProjectType = "Target";
                            result.ProjectID = strTargetProjectID;
                            result.ProjectName = strTargetProjectName;
                            result.MergeClaim = "N/A";
                            result.Date = System.DateTime.Now.ToString("yyyy-MM-dd");
                            result.TagID = recordset.GetString("tag_id", blnRtn, strConnectionError);
                            result.TagName = recordset.GetString("cmpnt_name", blnRtn, strConnectionError);
                            result.RevID = recordset.GetString("rev_id", blnRtn, strConnectionError);
                            result.RevNo = recordset.GetString("rev_no", blnRtn, strConnectionError);
                            result.RevDescription = recordset.GetString("rev_desc", blnRtn, strConnectionError);
                            result.RevDate = recordset.GetString("rev_date", blnRtn, strConnectionError);

                            if (result.RevDate != "")
                            {
                                try
                                {
                                    result.RevDate = Convert.ToDateTime(result.RevDate).ToShortDateString();
                                }
                                catch { result.RevDate = "INVALID"; }
                            }
                            
                            result.RevBy = recordset.GetString("rev_create_by", blnRtn, strConnectionError);
                            result.LoopName = recordset.GetString("loop_name", blnRtn, strConnectionError);
                            result.LoopProjID = recordset.GetString("loop_proj_id", blnRtn, strConnectionError);
                            result.LoopService = recordset.GetString("loop_serv", blnRtn, strConnectionError);
                            result.OldTagName = recordset.GetString("old_cmpnt_name", blnRtn, strConnectionError);
                            result.TagService = recordset.GetString("cmpnt_serv", blnRtn, strConnectionError);
                            result.Status = recordset.GetString("cmpnt_handle_desc", blnRtn, strConnectionError);
                            result.SpecUdfC205 = recordset.GetString("spec_udf_C205", blnRtn, strConnectionError);
                            if (recordset.GetInt("loop_proj_id", blnRtn, strConnectionError) < 0) { result.DummyLoop = true; }

                            result.TagService = result.TagService.Replace("\r\n", " ");
                            result.LoopService = result.LoopService.Replace("\r\n", " ");

                            results.Add(result);
                            recordset.MoveNext();
                        } while (recordset.EOF() == false);
                        // Row count minus one, the same rule as for the Source.
                        numberOfTargetRevs = recordset.RecordCount() - 1;
                    }
                    else
                    {
                        if (Program.main != null) { Program.main.Append("No records"); }
                        numberOfTargetRevs = 0;
                        // The empty row has no TagName, which the later queries treat as nothing
                        // to look up and PrintResults reads as no Target tag.
                        QueryResult result = new QueryResult();
                        result.ProjectType = "Target";
                        result.ProjectID = strTargetProjectID;
                        result.ProjectName = strTargetProjectName;
                        result.MergeClaim = "N/A";
                        result.DeletedFlag = "N/A";
                        results.Add(result);
                    }
                    recordset.Close();
                }
                catch (Exception e)
                {
                    switch (errCode)
                    {
                        case 1:
                            if (Program.main != null) { Program.main.Status("Q002:  Failed.  Oracle reports: " + Microsoft.VisualBasic.Information.Err().Description); }
                            break;
                        default:
                            if (Program.main != null) { Program.main.Status("Q002:  Error: " + e.Message); }
                            break;
                    }
                    return;
                }
            }

            /// <summary>
            /// Fills EXTWiring for every row in results. It is Yes when a component of the row's
            /// project whose name contains the tag name has a wire group on a panel whose category
            /// isn't 4. Otherwise it is Not Claimed or No, depending on ClaimedWiring and on
            /// whether the project is the AsBuilt ID. Rows without a name get No. An exception ends
            /// the loop, so later rows get no value from this pass.
            /// </summary>
            private void Q003()
            {
                int errCode = 0;
                try
                {
                    bool blnRtn = false;
                    string strConnectionError = "";

                    foreach (QueryResult result in results)
                    {
                        strTagNo = result.TagName;
                        strProjectID = result.ProjectID;
                        strProjectName = result.ProjectName;
                        // No name means there is nothing to search for.
                        if (strTagNo == "")
                        {
                            result.EXTWiring = "No";
                        }
                        else
                        {
                            if (Program.main != null) { Program.main.Status("Q003:  Check for wiring on tag " + strTagNo + " in project: " + strProjectName + "..."); }
                            numberQueries = numberQueries + 1;
                            strConnString = "SELECT UNIQUE component.cmpnt_name " +
                                         "FROM component, wire_group, wire_terminal, panel WHERE " +
                                         "component.cmpnt_id = wire_group.cmpnt_id " +
                                         "AND wire_group.wire_group_id=wire_terminal.wire_group_id " +
                                         "AND wire_terminal.panel_id=panel.panel_id " +
                                         "AND component.eng_proj_id=" + strProjectID + " " +
                                         "AND panel.panel_category_id<>4 " +
                                         "AND component.cmpnt_name like '%" + EscapeQuotes(strTagNo) + "%'";
                            errCode = 1;
                            recordset.Open(strConnString, (OracleConnection)dbConnection, ref blnRtn, ref strConnectionError);
                            errCode = 0;
                            //-----------
                            if (recordset.RecordCount() > 0)
                            {
                                if (Program.main != null) { Program.main.Append("Tag has wiring."); }
                                result.EXTWiring = sReportWiringExists;
                            }
                            else
                            {
                                //Tag might have claimed wiring.
                                if (ClaimedWiring(strTagNo, strProjectID) == false && strProjectID != sAsBuiltProjectID)
                                {
                                    if (Program.main != null) { Program.main.Append("Tag has no claimed wiring."); }
                                    // ClaimedWiring runs first in the condition, so it is queried
                                    // even for project 0, where the result is always No.
                                    result.EXTWiring = sReportWiringNotClaimed;
                                }
                                else
                                {
                                    if (Program.main != null) { Program.main.Append("Tag has no EXT wiring."); }
                                    result.EXTWiring = sReportWiringNotExists;
                                }
                            }
                            // Closed after ClaimedWiring, which used its own recordset while this
                            // one stayed open.
                            recordset.Close();
                        }
                    }
                }
                catch (Exception e)
                {
                    switch (errCode)
                    {
                        case 1:
                            if (Program.main != null) { Program.main.Status("Q003:  Failed.  Oracle reports: " + Microsoft.VisualBasic.Information.Err().Description); }
                            break;
                        default:
                            if (Program.main != null) { Program.main.Status("Q003:  Error: " + e.Message); }
                            break;
                    }
                }
            }

            /// <summary>
            /// Fills FormNumber and FormName from the first spec form row for each row's component
            /// in its project. Revision is inner-joined here, so a drawing without a matching
            /// revision row gives no form. Rows without a TagID get empty values.
            /// </summary>
            private void Q004()
            {
                int errCode = 0;
                try
                {
                    bool blnRtn = false;
                    string strConnectionError = "";

                    foreach (QueryResult result in results)
                    {
                        strTagID = result.TagID;
                        strTagNo = result.TagName;
                        strProjectID = result.ProjectID;
                        strProjectName = result.ProjectName;
                        if (strTagID == "")
                        {
                            result.FormNumber = "";
                            result.FormName = "";
                        }
                        else
                        {
                            if (Program.main != null) { Program.main.Status("Q004:  Check spec_form for tag " + strTagNo + " in project: " + strProjectName + "..."); }

                            numberQueries = numberQueries + 1;
                            //find form ID
                            strConnString = "SELECT spec_form_cnum, spec_name " +
                                         "FROM component, spec_sheet_data, drawing, Revision, spec_form " +
                                         "WHERE component.cmpnt_id = spec_sheet_data.cmpnt_id " +
                                         "AND spec_sheet_data.dwg_id=drawing.dwg_id " +
                                         "AND spec_sheet_data.spec_form_id=spec_form.spec_form_id " +
                                         "AND revision.rev_id=drawing.rev_id " +
                                         "AND revision.dwg_id=drawing.dwg_id " +
                                         "AND component.eng_proj_id=" + strProjectID + " " +
                                         "AND component.cmpnt_id=" + strTagID;

                            errCode = 1;
                            recordset.Open(strConnString, (OracleConnection)dbConnection, ref blnRtn, ref strConnectionError);
                            errCode = 0;
                            //-----------

                            if (recordset.RecordCount() > 0)
                            {
                                result.FormNumber = recordset.GetString("spec_form_cnum", blnRtn, strConnectionError);
                                result.FormName = recordset.GetString("spec_name", blnRtn, strConnectionError);
                                if (Program.main != null) { Program.main.Append("form " + result.FormNumber + ", " + result.FormName); }
                            }
                            else
                            {
                                if (Program.main != null) { Program.main.Append("no spec form attached."); }
                                result.FormNumber = "";
                                result.FormName = "";
                            }
                            recordset.Close();
                        }
                    }
                }
                catch (Exception e)
                {
                    switch (errCode)
                    {
                        case 1:
                            if (Program.main != null) { Program.main.Status("Q004:  Failed.  Oracle reports: " + Microsoft.VisualBasic.Information.Err().Description); }
                            break;
                        default:
                            if (Program.main != null) { Program.main.Status("Q004:  Error: " + e.Message); }
                            break;
                    }
                }
            }

            /// <summary>
            /// Fills LoopRevision and LoopDescription for each row that has a loop name, from the
            /// first row of the loop drawings' revisions sorted by rev_no descending as text. The
            /// query filters only by loop name, not by project, so a name present in several
            /// projects returns their revisions together. Rows whose loop has no revision keep
            /// their previous values.
            /// </summary>
            private void Q005()
            {
                int errCode = 0;
                try
                {
                    bool blnRtn = false;
                    string strConnectionError = "";

                    foreach (QueryResult result in results)
                    {
                        strLoopNo = result.LoopName;
                        strProjectID = result.ProjectID;
                        strProjectName = result.ProjectName;
                        if (strLoopNo == "")
                        {
                            result.LoopRevision = "";
                            result.LoopDescription = "";
                        }
                        else
                        {
                            if (Program.main != null) { Program.main.Status("Q005:  Retrieve loop_rev info for loop " + strLoopNo + " in project: " + strProjectName + "..."); }
                            numberQueries = numberQueries + 1;
                            strConnString = "SELECT rev_no, rev_desc " +
                                         "FROM loop, loop_drawing, drawing, revision " +
                                         "WHERE loop.loop_id = loop_drawing.loop_id " +
                                         "AND drawing.dwg_id=loop_drawing.dwg_id " +
                                         "AND revision.dwg_id=drawing.dwg_id " +
                                         "AND loop_drawing.dwg_id>0 " +
                                         "AND loop.loop_name = '" + EscapeQuotes(strLoopNo) + "' " +
                                         "ORDER BY revision.rev_no DESC";

                            errCode = 1;
                            recordset.Open(strConnString, (OracleConnection)dbConnection, ref blnRtn, ref strConnectionError);
                            errCode = 0;
                            //-----------
                            if (recordset.RecordCount() > 0)
                            {
                                result.LoopRevision = recordset.GetString("rev_no", blnRtn, strConnectionError);
                                result.LoopDescription = recordset.GetString("rev_desc", blnRtn, strConnectionError);
                                if (Program.main != null) { Program.main.Append("rev " + result.LoopRevision + ", " + result.RevDescription); }
                            }
                            else
                            {
                                if (Program.main != null) { Program.main.Append("no rev history."); }
                            }
                            recordset.Close();
                        }
                    }
                }
                catch (Exception e)
                {
                    switch (errCode)
                    {
                        case 1:
                            if (Program.main != null) { Program.main.Status("Q005:  Failed.  Oracle reports: " + Microsoft.VisualBasic.Information.Err().Description); }
                            break;
                        default:
                            if (Program.main != null) { Program.main.Status("Q005:  Error: " + e.Message); }
                            break;
                    }
                }
            }

            /// <summary>
            /// Sets ArchiveLink for each row with a RevNo. It starts from
            /// frmMain.strSpecsheetArchiveFilePath and takes the tag's revision-specific path when
            /// the GetTag lookup finds the tag. It then checks spec_revision_store for a file
            /// recorded for that tag name and revision, and looks on disk for path.* and
            /// path-Page*. The outer catch ignores every error, so later rows keep no archive text.
            /// </summary>
            private void Q006()
            {
                int errCode = 0;
                try
                {
                    bool blnRtn = false;
                    string strConnectionError = "";

                    foreach (QueryResult result in results)
                    {
                        strTagNo = result.TagName;
                        strRevNo = result.RevNo;
                        strProjectID = result.ProjectID;
                        strProjectName = result.ProjectName;

                        string specsheetArchiveFilePath = frmMain.strSpecsheetArchiveFilePath;
                        if (result.TagName.Length > 0)
                        {

                            BeaconRCM.Tag tag = BeaconRCM.MELRADEXDatabaseInterface.GetTag(result.TagName, result.ProjectName, (OracleConnection)dbConnection);
                            if (tag != null)
                            {
                                // The revision-specific path replaces the default only when the
                                // tag is found.
                                specsheetArchiveFilePath = BeaconRCM.MELRADEXDatabaseInterface.getSpecsheetArchiveFilePath(tag, strRevNo, (OracleConnection)dbConnection);
                            }
                            // Reopens the connection if it is closed at this point, since the
                            // following query and all later ones use it.
                            if (dbConnection.State.Equals(System.Data.ConnectionState.Closed))
                                dbConnection.Open();
                        }

                        //If there's no revision, then there's no archive...
                        if (strRevNo == "")
                        {
                            result.ArchiveLink = "";
                        }
                        else
                        {
                            //Retrieve an archive file
                            if (Program.main != null) { Program.main.Status("Q006:  Retrieve archive file for tag " + strTagNo + " in project: " + strProjectName + "..."); }
                            numberQueries = numberQueries + 1;
                            strConnString = "SELECT spec_file_main " +
                                         "FROM component, spec_sheet_data, spec_revision_store " +
                                         "WHERE " +
                                         " component.cmpnt_id = spec_sheet_data.cmpnt_id " +
                                         "AND    spec_sheet_data.dwg_id=spec_revision_store.dwg_id " +
                                         "AND    component.eng_proj_id = " + strProjectID + " " +
                                         "AND    component.cmpnt_name = '" + EscapeQuotes(strTagNo) + "' " +
                                         "AND    spec_revision_store.rev_no = '" + EscapeQuotes(strRevNo) + "'";

                            //Run the first query to see if there's a file that came with the revision
                            blnRtn = false;
                            // A failed query is caught locally, so this row gets a failure note
                            // and the loop goes on with the next row.
                            try
                            {
                                recordset.Open(strConnString, (OracleConnection)dbConnection, ref blnRtn, ref strConnectionError);
                            }
                            catch
                            {
                                blnRtn = true;
                                if (Program.main != null) { Program.main.Status("Q006:  Failed.  Oracle reports: " + Microsoft.VisualBasic.Information.Err().Description); }
                                result.ArchiveLink = "Archive not checked: Oracle call failed.";
                            }

                            if (blnRtn)
                            {
                                //Error. Do nothing.
                                blnRtn = false;
                            }
                            else if (recordset.RecordCount() > 0)
                            {
                                // Only a non-null stored file counts as recorded; a null one
                                // leaves ArchiveLink as it was.
                                if (recordset.Field(0, ref blnRtn, ref strConnectionError) != null)
                                {
                                    //File found in database
                                    blnRtn = false;
                                    try
                                    {
                                        //if desired file does exist on disk
                                        string tempFileName = specsheetArchiveFilePath + ".*";
                                        // VB Dir returns the name of the first file matching the
                                        // pattern, or an empty string. A path it can't use throws,
                                        // which is handled just below.
                                        strDummy = Microsoft.VisualBasic.FileSystem.Dir(tempFileName, Microsoft.VisualBasic.FileAttribute.Normal);
                                    }
                                    catch
                                    {
                                        blnRtn = true;
                                        string temp = specsheetArchiveFilePath + ".*";
                                        result.ArchiveLink = "Bad File Path: " + temp;
                                        recordset.Close();
                                    }
                                    if (blnRtn)
                                    {
                                        blnRtn = false;
                                    }
                                    else if (strDummy == "")
                                    {
                                        // Files saved as separate pages are tried next, with a
                                        // -Page* suffix.
                                        string temp = specsheetArchiveFilePath + "-Page*";
                                        strDummy = Microsoft.VisualBasic.FileSystem.Dir(temp, Microsoft.VisualBasic.FileAttribute.Normal);
                                        if (strDummy == "")
                                        {
                                            result.ArchiveLink = "BROKEN: " + specsheetArchiveFilePath + ".*";
                                        }
                                        else
                                        {
                                            // Dir gives a bare file name, which is appended
                                            // directly to the base path in the text.
                                            result.ArchiveLink = "GOOD: " + specsheetArchiveFilePath + strDummy;
                                        }
                                    }
                                    else
                                    {
                                        result.ArchiveLink = "GOOD: " + specsheetArchiveFilePath + strDummy;
                                    }
                                }
                            }
                            else
                            {
                                if (Program.main != null) { Program.main.Append("no spec archive recorded."); }
                                result.ArchiveLink = "No archive link recorded.";
                            }
                            
                            recordset.Close();
                        }
                    }
                }
                catch (Exception)
                {
                }
            }

            /// <summary>
            /// Lists the other projects that hold the AsBuilt tag: scope_item_relation rows
            /// pointing at strTagIDNumber whose project ID is above 0 and is neither the Source nor
            /// the Target. Each row's project and item ID go to strOtherProjects[otherProjects],
            /// and otherProjects advances, so the caller resets it first, as cmdReport_Click does
            /// per tag.
            /// </summary>
            private void Q007(ref string strTagIDNumber, ref string strProjID)
            {
                int errCode = 0;
                if (Program.main != null) { Program.main.Status("Q007:  Check to see if " + strTagNo + " is in other projects..."); }
                numberQueries = numberQueries + 1;
                strConnString = "SELECT eng_proj_id, proj_item_id1 " +
                             "FROM scope_item_relation " +
                             "WHERE asbuilt_item_id1=" + strTagIDNumber + " " +
                             "AND eng_proj_id >0 " +
                             "AND eng_proj_id <> " + strSourceProjectID + " " +
                             "AND eng_proj_id <> " + strTargetProjectID;

                try
                {

                    errCode = 1;
                    bool blnRtn = false;
                    string strConnectionError = "";
                    recordset.Open(strConnString, (OracleConnection)dbConnection, ref blnRtn, ref strConnectionError);
                    errCode = 0;
                    //-----------
                    if (recordset.RecordCount() > 0)
                    {
                        if (Program.main != null) { Program.main.Append(recordset.RecordCount() + " other projects"); }
                        recordset.MoveFirst();
                        do
                        {
                            strOtherProjects[otherProjects, 0] = recordset.GetString("eng_proj_id", blnRtn, strConnectionError);
                            strOtherProjects[otherProjects, 1] = recordset.GetString("proj_item_id1", blnRtn, strConnectionError);
                            otherProjects = otherProjects + 1;
                            recordset.MoveNext();
                        } while (recordset.EOF() == false);
                    }
                    else
                    {
                        if (Program.main != null) { Program.main.Append("no other projects."); }
                    }
                    recordset.Close();
                }
                catch (Exception e)
                {
                    switch (errCode)
                    {
                        case 1:
                            if (Program.main != null) { Program.main.Status("Q007:  Failed.  Oracle reports: " + Microsoft.VisualBasic.Information.Err().Description); }
                            break;
                        default:
                            if (Program.main != null) { Program.main.Status("Q007:  Error: " + e.Message); }
                            break;
                    }
                }
            }

            /// <summary>
            /// Merge lookup from a Source item to its AsBuilt item through scope_item_relation. The
            /// first row's asbuilt_item_id1 is kept, or an empty string when there is none.
            /// </summary>
            private void Q008(ref string strTagIDNumber, ref string strProjID)
            {
                int errCode = 0;
                if (Program.main != null) { Program.main.Status("Q008:  Check to see if " + strTagNo + " exists in AsBuilt..."); }
                numberQueries = numberQueries + 1;
                strConnString = "SELECT asbuilt_item_id1 " +
                             "FROM scope_item_relation " +
                             "WHERE proj_item_id1 = " + strTagIDNumber + " " +
                             "AND eng_proj_id = " + strProjID;

                try
                {
                    errCode = 1;
                    bool blnRtn = false;
                    string strConnectionError = "";
                    recordset.Open(strConnString, (OracleConnection)dbConnection, ref blnRtn, ref strConnectionError);
                    errCode = 0;
                    //-----------
                    if (recordset.RecordCount() > 0)
                    {
                        if (Program.main != null) { Program.main.Append("it does."); }
                        strAsBuiltTagID = recordset.GetString("asbuilt_item_id1", blnRtn, strConnectionError);
                    }
                    else
                    {
                        strAsBuiltTagID = "";
                    }
                    recordset.Close();
                }
                catch (Exception e)
                {
                    string message = e.ToString();
                    switch (errCode)
                    {
                        case 1:
                            if (Program.main != null) { Program.main.Status("Q008:  Failed.  Oracle reports: " + Microsoft.VisualBasic.Information.Err().Description); }
                            break;
                        default:
                            if (Program.main != null) { Program.main.Status("Q008:  Error: " + e.Message); }
                            break;
                    }
                }
            }

            /// <summary>
            /// Reads one other project's revision rows for its item in the same layout as Q001 and
            /// tags each row as OtherProjN. It calls Q010 first so strProjectName holds that
            /// project's name when the rows are built. Q010 uses and closes the shared recordset,
            /// so it must finish before this query opens it.
            /// </summary>
            private void Q009(ref string strProjIDNumber, ref string strTagIDNumber)
            {
                //Retrieve similar information from other projects
                int errCode = 0;
                try
                {
                    bool blnRtn = false;
                    string strConnectionError = "";

                    Q010(ref strProjIDNumber);
                    if (Program.main != null) { Program.main.Status("Q009:  Retrieve revision history for tag " + strTagNo + " from project: " + strProjectName); }
                    numberQueries = numberQueries + 1;
                    strConnString = "SELECT component.cmpnt_id AS tag_id, cmpnt_name, revision.rev_id," +
                                 " revision.rev_no, revision.rev_desc, revision.rev_date, revision.rev_create_by," +
                                 " loop.loop_name, loop.eng_proj_id AS loop_proj_id, loop_serv, old_cmpnt_name," +
                                 " cmpnt_serv, cmpnt_handle_desc, spec_udf_C205" +
                                 " FROM component, spec_sheet_data, revision, loop, component_handle, add_spec1" +
                                 " WHERE component.cmpnt_id = spec_sheet_data.cmpnt_id(+)" +
                                 " AND spec_sheet_data.dwg_id = revision.dwg_id(+)" +
                                 " AND component.cmpnt_id = " + strTagIDNumber +
                                 " AND component.eng_proj_id = " + strProjIDNumber +
                                 " AND component.loop_id = loop.loop_id" +
                                 " AND component.cmpnt_handle_id = component_handle.cmpnt_handle_id(+)" +
                                 " AND component.cmpnt_id = add_spec1.cmpnt_id(+)" +
                                 " AND add_spec1.eng_proj_id = " + strProjIDNumber +
                                 " ORDER BY revision.rev_id DESC";
                    errCode = 1;
                    recordset.Open(strConnString, (OracleConnection)dbConnection, ref blnRtn, ref strConnectionError);
                    errCode = 0;
                    //-----------
                    if (recordset.RecordCount() > 0)
                    {
                        if (Program.main != null) { Program.main.Append(recordset.RecordCount() + " records"); }
                        recordset.MoveFirst();
                        do
                        {
                            QueryResult result = new QueryResult();
                            result.ProjectID = strProjIDNumber;
                            result.ProjectName = strProjectName;
                            result.MergeClaim = "N/A";
                            result.Date = System.DateTime.Now.ToString("yyyy-MM-dd");
                            result.TagID = recordset.GetString("tag_id", blnRtn, strConnectionError);
                            result.TagName = recordset.GetString("cmpnt_name", blnRtn, strConnectionError);
                            result.RevID = recordset.GetString("rev_id", blnRtn, strConnectionError);
                            result.RevNo = recordset.GetString("rev_no", blnRtn, strConnectionError);
                            result.RevDescription = recordset.GetString("rev_desc", blnRtn, strConnectionError);
                            result.RevDate = recordset.GetString("rev_date", blnRtn, strConnectionError);

                            //Possible revision number clash support added here 
                            int tempCounter = 0;
                            // N counts the distinct projects recorded for this tag name so far in
                            // the run. Rows from project 12 and then from project 15 become
                            // OtherProj1 and OtherProj2, and all rows of one call share a number
                            // because the project is added once.
                            if (!tabProjectCount.ContainsKey(result.TagName))
                            {
                                System.Collections.ArrayList a = new ArrayList();
                                a.Add(result.ProjectID);
                                tabProjectCount.Add(result.TagName, a);
                                tempCounter = a.Count;
                            }
                            else
                            {
                                System.Collections.ArrayList a = (System.Collections.ArrayList)tabProjectCount[result.TagName];
                                // Remove followed by Add puts the same list back under the same
                                // key.
                                tabProjectCount.Remove(result.TagName);
                                if (!a.Contains(result.ProjectID))
                                {
                                    a.Add(result.ProjectID);
                                }
                                tabProjectCount.Add(result.TagName, a);
                                tempCounter = a.Count;
                            }
                            result.ProjectType = "OtherProj" + tempCounter.ToString();

                            if (result.RevDate != "")
                            {
                                try
                                {
                                    result.RevDate = Convert.ToDateTime(result.RevDate).ToShortDateString();
                                }
                                catch { result.RevDate = "INVALID"; }
                            }
                            result.RevBy = recordset.GetString("rev_create_by", blnRtn, strConnectionError);
                            result.LoopName = recordset.GetString("loop_name", blnRtn, strConnectionError);
                            result.LoopProjID = recordset.GetString("loop_proj_id", blnRtn, strConnectionError);
                            result.LoopService = recordset.GetString("loop_serv", blnRtn, strConnectionError);
                            result.OldTagName = recordset.GetString("old_cmpnt_name", blnRtn, strConnectionError);
                            result.TagService = recordset.GetString("cmpnt_serv", blnRtn, strConnectionError);
                            result.Status = recordset.GetString("cmpnt_handle_desc", blnRtn, strConnectionError);
                            result.SpecUdfC205 = recordset.GetString("spec_udf_C205", blnRtn, strConnectionError);

                            result.TagService = result.TagService.Replace("\r\n", " ");
                            result.LoopService = result.LoopService.Replace("\r\n", " ");

                            results.Add(result);
                            recordset.MoveNext();
                        } while (recordset.EOF() == false);
                    }
                    else
                    {
                        if (Program.main != null) { Program.main.Append("No records"); }
                    }
                    recordset.Close();
                }
                catch
                {
                    switch (errCode)
                    {
                        case 1:
                            if (Program.main != null) { Program.main.Status("Q009:  Failed.  Oracle reports: " + Microsoft.VisualBasic.Information.Err().Description); }
                            break;
                    }
                    // Only a query failure is reported; any other error is dropped.
                    return;
                }
            }

            /// <summary>
            /// Looks up a project name by ID into strProjectName and replaces commas with hyphens.
            /// When no row is found, the field keeps whatever an earlier query left in it.
            /// </summary>
            private void Q010(ref string strProjIDNumber)
            {
                int errCode = 0;
                if (Program.main != null) { Program.main.Status("Q010:  Retrieving ProjectName for eng_proj_ID " + strProjIDNumber + ":"); }
                numberQueries = numberQueries + 1;
                strConnString = "SELECT engineer_name FROM engineering_project WHERE eng_proj_id=" + strProjIDNumber;

                try
                {
                    errCode = 1;
                    bool blnRtn = false;
                    string strConnectionError = "";
                    recordset.Open(strConnString, (OracleConnection)dbConnection, ref blnRtn, ref strConnectionError);
                    errCode = 0;
                    //-----------
                    if (recordset.RecordCount() > 0)
                    {
                        strProjectName = recordset.GetString("engineer_name", blnRtn, strConnectionError).Replace(",", "-");
                        if (Program.main != null) { Program.main.Append("project is " + strProjectName); }
                    }
                    else
                    {
                        if (Program.main != null) { Program.main.Append("no project name?"); }
                    }
                    recordset.Close();
                }
                catch (Exception e)
                {
                    switch (errCode)
                    {
                        case 1:
                            if (Program.main != null) { Program.main.Status("Q010:  Failed.  Oracle reports: " + Microsoft.VisualBasic.Information.Err().Description); }
                            break;
                        default:
                            if (Program.main != null) { Program.main.Status("Q010:  Error: " + e.Message); }
                            break;
                    }
                }
            }

            /// <summary>
            /// Claim lookup from the AsBuilt item to the item the Target project holds for it. The
            /// first row's proj_item_id1 goes to strProjectTagID, which is empty when there is
            /// none.
            /// </summary>
            private void Q011(ref string strTagIDNumber, ref string strProjID)
            {
                int errCode = 0;
                if (Program.main != null) { Program.main.Status("Q011:  Checking to see if " + strTagNo + " exists in project " + strTargetProjectName + ":"); }
                numberQueries = numberQueries + 1;
                strConnString = "SELECT proj_item_id1 FROM scope_item_relation" +
                             " WHERE asbuilt_item_id1 = " + strTagIDNumber +
                             " AND eng_proj_id = " + strProjID;

                try
                {
                    errCode = 1;
                    bool blnRtn = false;
                    string strConnectionError = "";
                    recordset.Open(strConnString, (OracleConnection)dbConnection, ref blnRtn, ref strConnectionError);
                    errCode = 0;
                    //-----------
                    if (recordset.RecordCount() > 0)
                    {
                        strProjectTagID = recordset.GetString("proj_item_id1", blnRtn, strConnectionError);
                        if (Program.main != null) { Program.main.Append("exists, project tag ID is " + strProjectTagID); }
                    }
                    else
                    {
                        strProjectTagID = "";
                        if (Program.main != null) { Program.main.Append("doesn't exist in " + strTargetProjectName); }
                    }
                    recordset.Close();
                }
                catch (Exception e)
                {
                    switch (errCode)
                    {
                        case 1:
                            if (Program.main != null) { Program.main.Status("Q011:  Failed.  Oracle reports: " + Microsoft.VisualBasic.Information.Err().Description); }
                            break;
                        default:
                            if (Program.main != null) { Program.main.Status("Q011:  Error: " + e.Message); }
                            break;
                    }
                }
            }

            /// <summary>
            /// DP counterpart of Q003: the same search restricted to panels of category 4, writing
            /// DPWiring with the same Yes, Not Claimed and No rules.
            /// </summary>
            private void Q012()
            {
                int errCode = 0;
                try
                {
                    bool blnRtn = false;
                    string strConnectionError = "";

                    foreach (QueryResult result in results)
                    {
                        strTagNo = result.TagName;
                        strProjectID = result.ProjectID;
                        strProjectName = result.ProjectName;
                        if (strTagNo == "")
                        {
                            result.DPWiring = sReportWiringNotExists;
                        }
                        else
                        {
                            if(Program.main != null) { Program.main.Status("Q012:  Check for wiring on tag " + strTagNo + " in project: " + strProjectName + "..."); }

                            numberQueries = numberQueries + 1;
                            strConnString = "SELECT UNIQUE component.cmpnt_name " +
                                         "FROM component, wire_group, wire_terminal, panel WHERE " +
                                         "component.cmpnt_id = wire_group.cmpnt_id " +
                                         "AND wire_group.wire_group_id=wire_terminal.wire_group_id " +
                                         "AND wire_terminal.panel_id=panel.panel_id " +
                                         "AND component.eng_proj_id=" + strProjectID + " " +
                                         "AND panel.panel_category_id=4 " +
                                         "AND component.cmpnt_name like '%" + EscapeQuotes(strTagNo) + "%'";

                            errCode = 1;
                            recordset.Open(strConnString, (OracleConnection)dbConnection, ref blnRtn, ref strConnectionError);
                            errCode = 0;
                            //-----------
                            if (recordset.RecordCount() > 0)
                            {
                                if (Program.main != null) { Program.main.Append("Tag has wiring."); }
                                result.DPWiring = sReportWiringExists;
                            }
                            else
                            {
                                //Tag might have claimed wiring.
                                if (ClaimedWiring(strTagNo, strProjectID) == false && strProjectID != sAsBuiltProjectID)
                                {
                                    if (Program.main != null) { Program.main.Append("Tag has no claimed wiring."); }
                                    result.DPWiring = sReportWiringNotClaimed;
                                }
                                else
                                {
                                    if (Program.main != null) { Program.main.Append("Tag has no DP wiring."); }
                                    result.DPWiring = sReportWiringNotExists;
                                }
                            }
                            recordset.Close();
                        }
                    }
                }
                catch (Exception e)
                {
                    switch (errCode)
                    {
                        case 1:
                            if (Program.main != null) { Program.main.Status("Q012:  Failed.  Oracle reports: " + Microsoft.VisualBasic.Information.Err().Description);  }
                            break;
                        default:
                            if (Program.main != null) { Program.main.Status("Q012:  Error: " + e.Message); }
                            break;
                    }
                }
            }

            /// <summary>
            /// Fills ControlSystem with the row's control-system tag names, joined with " and "
            /// when there are several, so A, B and C become "A and B and C". The query has no ORDER
            /// BY, so the order is whatever the database returns.
            /// </summary>
            private void Q013()
            {
                int errCode = 0;
                try
                {
                    bool blnRtn = false;
                    string strConnectionError = "";

                    foreach (QueryResult result in results)
                    {
                        strTagID = result.TagID;
                        strTagNo = result.TagName;
                        strProjectID = result.ProjectID;
                        strProjectName = result.ProjectName;
                        if (strTagNo == "")
                        {
                            result.ControlSystem = "";
                        }
                        else
                        {
                            if(Program.main != null) { Program.main.Status("Q013:  Check for control system tag for " + strTagNo + " in project: " + strProjectName + "..."); }
                            numberQueries = numberQueries + 1;
                            strConnString = "SELECT control_system_tag.cs_tag_name " +
                                         "FROM component, control_system_tag " +
                                         "WHERE component.cmpnt_id = control_system_tag.cmpnt_id " +
                                         "AND component.eng_proj_id=" + strProjectID + " " +
                                         "AND component.cmpnt_id = " + strTagID;

                            errCode = 1;
                            recordset.Open(strConnString, (OracleConnection)dbConnection, ref blnRtn, ref strConnectionError);
                            errCode = 0;
                            //-----------
                            if (recordset.RecordCount() > 1)
                            {
                                if (Program.main != null) { Program.main.Append("several cs_tags."); }
                                recordset.MoveFirst();
                                strTemp = recordset.GetString("cs_tag_name", blnRtn, strConnectionError);
                                recordset.MoveNext();
                                // The first name was read before the loop, so the loop runs
                                // RecordCount-1 more times to read the remaining rows.
                                for (lngTemp = 1; lngTemp <= recordset.RecordCount() - 1; lngTemp++)
                                {
                                    strTemp = strTemp + " and " + recordset.GetString("cs_tag_name", blnRtn, strConnectionError);
                                    recordset.MoveNext();
                                }
                                result.ControlSystem = strTemp;
                            }
                            else if (recordset.RecordCount() == 1)
                            {
                                result.ControlSystem = recordset.GetString("cs_tag_name", blnRtn, strConnectionError);
                                if (Program.main != null) { Program.main.Append("cs_tag is " + result.ControlSystem); }
                            }
                            else 
                            {
                                result.ControlSystem = "";
                                if (Program.main != null) { Program.main.Append("no cs_tag"); }
                            }
                            recordset.Close();
                        }
                    }
                }
                catch (Exception e)
                {
                    switch (errCode)
                    {
                        case 1:
                            if (Program.main != null) { Program.main.Status("Q013:  Failed.  Oracle reports: " + Microsoft.VisualBasic.Information.Err().Description); }
                            break;
                        default:
                            if (Program.main != null) { Program.main.Status("Q013:  Error: " + e.Message); }
                            break;
                    }
                }
            }

            /// <summary>
            /// Fills AssociatedDocuments with the row's document names, sorted by name and joined
            /// with " and ", so identical sets give identical strings for PrintResults to compare.
            /// </summary>
            private void Q014()
            {
                int errCode = 0;
                try
                {
                    bool blnRtn = false;
                    string strConnectionError = "";

                    foreach (QueryResult result in results)
                    {
                        strTagID = result.TagID;
                        strTagNo = result.TagName;
                        strProjectID = result.ProjectID;
                        strProjectName = result.ProjectName;
                        if (strTagNo == "")
                        {
                            result.AssociatedDocuments = "";
                        }
                        else
                        {
                            if (Program.main != null) { Program.main.Status("Q014:  Check for associated documents for " + strTagNo + " in project: " + strProjectName + "..."); }
                            numberQueries = numberQueries + 1;
                            strConnString = "SELECT component_document.document_name " +
                                         "FROM component_document, component " +
                                         "WHERE " +
                                         " component.cmpnt_id = component_document.cmpnt_id " +
                                         "AND    component.eng_proj_id=" + strProjectID + " " +
                                         "AND    component.cmpnt_id = " + strTagID + " ORDER BY component_document.document_name";

                            errCode = 1;
                            recordset.Open(strConnString, (OracleConnection)dbConnection, ref blnRtn, ref strConnectionError);
                            errCode = 0;
                            //-----------
                            if (recordset.RecordCount() > 1)
                            {
                                if (Program.main != null) { Program.main.Append("several documents are attached."); }
                                recordset.MoveFirst();
                                strTemp = recordset.GetString("document_name", blnRtn, strConnectionError);
                                recordset.MoveNext();
                                for (lngTemp = 1; lngTemp <= recordset.RecordCount() - 1; lngTemp++)
                                {
                                    strTemp = strTemp + " and " + recordset.GetString("document_name", blnRtn, strConnectionError);
                                    recordset.MoveNext();
                                }
                                result.AssociatedDocuments = strTemp;
                            }
                            else if (recordset.RecordCount() == 1)
                            {
                                if (Program.main != null) { Program.main.Append("1 document attached."); }
                                result.AssociatedDocuments = recordset.GetString("document_name", blnRtn, strConnectionError);
                            }
                            else
                            {
                                if (Program.main != null) { Program.main.Append("no documents attached."); }
                                result.AssociatedDocuments = "";
                            }
                            recordset.Close();
                        }
                    }
                }
                catch (Exception e)
                {
                    switch (errCode)
                    {
                        case 1:
                            if (Program.main != null) { Program.main.Status("Q014:  Failed.  Oracle reports: " + Microsoft.VisualBasic.Information.Err().Description); }
                            break;
                        default:
                            if (Program.main != null) { Program.main.Status("Q014:  Error: " + e.Message); }
                            break;
                    }
                }
            }

            /// <summary>
            /// Fills LineNumber, LineProjID and DummyLine for each named row from its component's
            /// line. Null lines are skipped, as are names equal to a single space or starting with
            /// two spaces. Several lines are joined with " and " and their project IDs with ", ",
            /// and DummyLine is true if any has a negative project ID. bQueryRunning lets the
            /// handler tell a query failure from another error.
            /// </summary>
            private void QLineNumber()
            {
                bool bQueryRunning = false;
                try
                {
                    bool blnRtn = false;
                    string strConnectionError = "";
                    foreach (QueryResult result in results)
                    {
                        strTagID = result.TagID;
                        strTagNo = result.TagName;
                        strProjectID = result.ProjectID;
                        strProjectName = result.ProjectName;
                        // Rows without a name are skipped and keep whatever these three fields
                        // held.
                        if (strTagNo != "")
                        {
                            if (Program.main != null) { Program.main.Status("QLN:  Check for line number for " + strTagNo + " in project " + strProjectName + "..."); }
                            numberQueries = numberQueries + 1;
                            strConnString = "select line.line_num, line.eng_proj_id from component,line" +
                                " where component.line_id = line.line_id and" +
                                " component.eng_proj_id = " + strProjectID +
                                " and component.cmpnt_id = " + strTagID +
                                " and (not line.line_num is null) and (not line.line_num like '  %') and (not line.line_num like ' ')";

                            bQueryRunning = true;
                            recordset.Open(strConnString, (OracleConnection)dbConnection, ref blnRtn, ref strConnectionError);
                            bQueryRunning = false;

                            bool dum = false;
                            string strLineNum = string.Empty;
                            string strLineProj = string.Empty;
                            if (recordset.RecordCount() > 1)
                            {
                                if (Program.main != null) { Program.main.Append("several line numbers"); }
                                recordset.MoveFirst();
                                for (int i = 0; i < recordset.RecordCount(); ++i)
                                {
                                    if (i > 0) { strLineNum += " and "; strLineProj += ", "; }
                                    strLineNum += recordset.GetString("line_num", blnRtn, strConnectionError);
                                    strLineProj += recordset.GetString("eng_proj_id", blnRtn, strConnectionError);
                                    if (recordset.GetInt("eng_proj_id", blnRtn, strConnectionError) < 0) { dum = true; }
                                    recordset.MoveNext();
                                }
                            }
                            else if (recordset.RecordCount() == 1)
                            {
                                strLineNum = recordset.GetString("line_num", blnRtn, strConnectionError);
                                strLineProj = recordset.GetString("eng_proj_id", blnRtn, strConnectionError);

                                if (Program.main != null) { Program.main.Append("line number is " + strLineNum); }
                                if (recordset.GetInt("eng_proj_id", blnRtn, strConnectionError) < 0) { dum = true; }
                            }
                            else
                            {
                                if (Program.main != null) { Program.main.Append("no line number"); }
                            }

                            result.LineNumber = strLineNum;
                            result.LineProjID = strLineProj;
                            result.DummyLine = dum;

                            recordset.Close();
                        }
                    }
                }
                catch (Exception e)
                {
                    if (bQueryRunning)
                    {
                        if (Program.main != null) { Program.main.Status("QLN:  Failed.  Oracle reports: " + Microsoft.VisualBasic.Information.Err().Description); }
                    }
                    else
                    {
                        if (Program.main != null) { Program.main.Status("QLN:  Error: " + e.Message); }
                    }
                }
            }

            /// <summary>
            /// Same pattern as QLineNumber for the component's equipment, with one more condition:
            /// only names that compare greater than the string '0' are kept.
            /// </summary>
            private void QEquipmentName()
            {
                bool bQueryRunning = false;
                try
                {
                    bool blnRtn = false;
                    string strConnectionError = "";
                    foreach (QueryResult result in results)
                    {
                        strTagID = result.TagID;
                        strTagNo = result.TagName;
                        strProjectID = result.ProjectID;
                        strProjectName = result.ProjectName;
                        if (strTagNo != "")
                        {
                            if (Program.main != null) { Program.main.Status("QEN:  Check for equipment name for " + strTagNo + " in project " + strProjectName + "..."); }
                            numberQueries = numberQueries + 1;
                            strConnString = "select equipment.equip_name, equipment.eng_proj_id from component,equipment" +
                                " where component.equip_id = equipment.equip_id and" +
                                " component.eng_proj_id = " + strProjectID +
                                " and component.cmpnt_id = " + strTagID +
                                " and (not equipment.equip_name is null) and (not equipment.equip_name like '  %') and (not equipment.equip_name like ' ') and equipment.equip_name > '0'";

                            bQueryRunning = true;
                            recordset.Open(strConnString, (OracleConnection)dbConnection, ref blnRtn, ref strConnectionError);
                            bQueryRunning = false;

                            bool dum = false;
                            string strEquipment = string.Empty;
                            string strEquipmentProj = string.Empty;
                            if (recordset.RecordCount() > 1)
                            {
                                if (Program.main != null) { Program.main.Append("several equipment names"); }
                                recordset.MoveFirst();
                                for (int i = 0; i < recordset.RecordCount(); ++i)
                                {
                                    if (i > 0) { strEquipment += " and "; strEquipmentProj += ", "; }
                                    strEquipment += recordset.GetString("equip_name", blnRtn, strConnectionError);
                                    strEquipmentProj += recordset.GetString("eng_proj_id", blnRtn, strConnectionError);
                                    if (recordset.GetInt("eng_proj_id", blnRtn, strConnectionError) < 0) { dum = true; }
                                    recordset.MoveNext();
                                }
                            }
                            else if (recordset.RecordCount() == 1)
                            {
                                strEquipment = recordset.GetString("equip_name", blnRtn, strConnectionError);
                                strEquipmentProj = recordset.GetString("eng_proj_id", blnRtn, strConnectionError);

                                if (Program.main != null) { Program.main.Append("equipment name is " + strEquipment); }
                                if (recordset.GetInt("eng_proj_id", blnRtn, strConnectionError) < 0) { dum = true; }
                            }
                            else
                            {
                                if (Program.main != null) { Program.main.Append("no equipment name"); }
                            }

                            result.EquipmentName = strEquipment;
                            result.EquipmentProjID = strEquipmentProj;
                            result.DummyEquipment = dum;

                            recordset.Close();
                        }
                    }
                }
                catch (Exception e)
                {
                    if (bQueryRunning)
                    {
                        if (Program.main != null) { Program.main.Status("QEN:  Failed.  Oracle reports: " + Microsoft.VisualBasic.Information.Err().Description); }
                    }
                    else
                    {
                        if (Program.main != null) { Program.main.Status("QEN:  Error: " + e.Message); }
                    }
                }
            }

            /// <summary>
            /// Fills GeneralSignal from the component's general signal prefixes, joined with " and
            /// ". Unlike the line and equipment queries, rows without a name are set to empty
            /// rather than skipped.
            /// </summary>
            private void QGeneralSignal()
            {
                bool bQueryRunning = false;
                try
                {
                    bool blnRtn = false;
                    string strConnectionError = "";
                    foreach (QueryResult result in results)
                    {
                        strTagID = result.TagID;
                        strTagNo = result.TagName;
                        strProjectID = result.ProjectID;
                        strProjectName = result.ProjectName;
                        if (strTagNo != "")
                        {
                            if (Program.main != null) { Program.main.Status("QGS:  Check for general signal for " + strTagNo + " in project " + strProjectName + "..."); }
                            numberQueries = numberQueries + 1;
                            strConnString = "select general_signal.wire_group_prefix from component,general_signal" +
                                " where component.cmpnt_id = general_signal.cmpnt_id and" +
                                " component.eng_proj_id = " + strProjectID +
                                " and component.cmpnt_id = " + strTagID +
                                " and (not general_signal.wire_group_prefix is null) and (not general_signal.wire_group_prefix like '  %') and (not general_signal.wire_group_prefix like ' ')";

                            bQueryRunning = true;
                            recordset.Open(strConnString, (OracleConnection)dbConnection, ref blnRtn, ref strConnectionError);
                            bQueryRunning = false;

                            if (recordset.RecordCount() > 1)
                            {
                                if (Program.main != null) { Program.main.Append("several general signals"); }
                                recordset.MoveFirst();
                                strTemp = string.Empty;
                                for (int i = 0; i < recordset.RecordCount(); ++i)
                                {
                                    if (i > 0) { strTemp += " and "; }
                                    strTemp += recordset.GetString("wire_group_prefix", blnRtn, strConnectionError);
                                    recordset.MoveNext();
                                }
                            }
                            else if (recordset.RecordCount() == 1)
                            {
                                strTemp = recordset.GetString("wire_group_prefix", blnRtn, strConnectionError);
                                if (Program.main != null) { Program.main.Append("general signal is " + strTemp); }
                            }
                            else
                            {
                                if (Program.main != null) { Program.main.Append("no general signal"); }
                                strTemp = "";
                            }
                            result.GeneralSignal = strTemp;
                            recordset.Close();
                        }
                        else
                        {
                            result.GeneralSignal = "";
                        }
                    }
                }
                catch (Exception e)
                {
                    if (bQueryRunning)
                    {
                        if (Program.main != null) { Program.main.Status("QGS:  Failed.  Oracle reports: " + Microsoft.VisualBasic.Information.Err().Description); }
                    }
                    else
                    {
                        if (Program.main != null) { Program.main.Status("QGS:  Error: " + e.Message); }
                    }
                }
            }

            #endregion

        #endregion

        #region Controls events
            private void clearDuplicatesCheckBox_CheckedChanged(object sender, EventArgs e)
            {
                
            }

            private void MergebyRevNoCheckbox_CheckedChanged(object sender, EventArgs e)
            {
                
            }

            private void MergeByRevIDcheckBox_CheckedChanged(object sender, EventArgs e)
            {
                
            }

            /// <summary>
            /// Clicking the RevNo box leaves it checked, so it can't be turned off by hand; only
            /// the RevID click clears it.
            /// </summary>
            private void MergebyRevNoCheckbox_Click(object sender, EventArgs e)
            {
                MergebyRevNoCheckbox.Checked = true;
            }

            /// <summary>
            /// Choosing RevID turns RevNo matching off. Nothing here clears RevID again, so once it
            /// is checked it stays checked, and RevNo can be checked beside it. The box starts
            /// disabled in the designer.
            /// </summary>
            private void MergeByRevIDcheckBox_Click(object sender, EventArgs e)
            {
                MergebyRevNoCheckbox.Checked = false;
                MergeByRevIDcheckBox.Checked = true;
            }
        #endregion

        #region Generic Interface methods

            /// <summary>
            /// Refresh repaints at once, since the analysis loop blocks the message loop between
            /// DoEvents calls.
            /// </summary>
            public void setProgressBarText(string text)
            {
                lblProgress.Text = text;
                this.Refresh();
            }

            /// <summary>
            /// cmdReport_Click passes values from 0 to 100, the bar's default range, as the
            /// designer sets no Maximum.
            /// </summary>
            public void setProgressBarValue(int progress)
            {
                progressBar.Value = progress;
            }

            /// <summary>
            /// Lets the user pick the results folder, starting from the configured one, or from
            /// nothing if reading it throws. The choice gets a trailing separator and is saved to
            /// configuration, which cmdReport_Click and resultsFolderButton_Click read.
            /// </summary>
            private void mcaOutputPathbutton_Click(object sender, EventArgs e)
            {
                FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
                try
                {
                    mcaOutputFilePath = ConfigurationUtility.GetMCAOutputFilePath();
                    folderBrowserDialog.SelectedPath = mcaOutputFilePath;
                }
                catch { 
                    mcaOutputFilePath = "";
                    folderBrowserDialog.SelectedPath = mcaOutputFilePath;
                }

                if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
                {
                    if (!folderBrowserDialog.SelectedPath.Trim().EndsWith(Path.DirectorySeparatorChar.ToString()))
                    {
                        folderBrowserDialog.SelectedPath = folderBrowserDialog.SelectedPath + Path.DirectorySeparatorChar;
                    }
                    mcaOutputFilePath = folderBrowserDialog.SelectedPath;
                    ConfigurationUtility.SetMCAOutputFilePath(mcaOutputFilePath);

                    if (!string.IsNullOrEmpty(mcaOutputFilePath) && !mcaOutputFilePath.EndsWith(Path.DirectorySeparatorChar.ToString()))
                    {							
                        mcaOutputFilePath += Path.DirectorySeparatorChar;
                    }
                }
            }

            private void resultsFolderButton_Click(object sender, EventArgs e)
            {
                // Path.GetDirectoryName on a folder ending in a separator returns that folder
                // without the separator; without the separator it returns the parent. A folder
                // that doesn't exist is replaced by an empty string before Explorer is started.
                if (!string.IsNullOrEmpty(ConfigurationUtility.GetMCAOutputFilePath()))
                {
                    string directoryPath = Path.GetDirectoryName(ConfigurationUtility.GetMCAOutputFilePath());
                    if (!Directory.Exists(directoryPath))
                    {
                        directoryPath = string.Empty;
                    }
                    try { clsGlobal.RunCommandAsynchronous("explorer \"" + directoryPath + "\""); }
                    catch (Exception ex) { MessageBox.Show("Error - " + ex.Message); }
                }
            }

            /// <summary>
            /// Loads the project list on a click when the Source combo is empty; errors are only
            /// logged.
            /// </summary>
            private void cboSourceProject_MouseClick(object sender, MouseEventArgs e)
            {
                try
                {
                    if (cboSourceProject.Items.Count == 0)
                    {
                        this.RetrieveProjectNames();
                    }
                }catch(Exception ex){
                    BeaconLogger.post(ex.Message + "\n" + ex.StackTrace);
                }
            }
        #endregion

    }
}
