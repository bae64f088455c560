/*
 * Lists a source project's tags from an Oracle database, lets the user copy chosen lines into a
 * target list, and holds the query and comparison steps for a Merge or Claim check between a
 * project and As Built. Project names load into both combo boxes on Load, Get Tags fills the
 * source list, and Add and Remove move lines between the lists. Q001, Q002 and Q009 write Source,
 * Target and OtherProj rows into the shared QueryResults grid at lngQueryResultsPointer. The
 * per-row queries then fill more columns, and PrintResults adds a Finding row and appends
 * Detailed.csv and Summary.csv. All queries share strConnString, recordset and several scratch
 * fields.
 */
using BeaconRCM;
using ValteRen;
using Microsoft.VisualBasic;
using System;
using System.Collections;
using System.Data;
using System.Data.OracleClient;
using System.Drawing;
using System.Windows.Forms;

namespace TagCheckerTool
{
    public partial class frmTags : Form
    {

        /// <summary>
        /// cmdGetTags sets strMergeClaim to one of these two values. It picks Claim when the Source
        /// combo reads As Built and Merge when the Target combo does. Almost every column
        /// comparison in PrintResults first tests which of the two is in force, and on Claim most
        /// columns collapse to N/C.
        /// </summary>
        private const string sCompareClaim = "Claim";
        private const string sCompareMerge = "Merge";
        /// <summary>
        /// Column indexes into the second dimension of QueryResults. Column 22 holds device panel
        /// wiring (Q012), 23 other wiring (Q003), 24 control system tag names (Q013), 29 general
        /// signals, 30 line numbers and 31 equipment names. Changing one moves the cell that the
        /// fetchers write, PrintResults compares and Detailed.csv prints. nReportControlSystem is
        /// also the width passed to clsGlobal.Left for the tag name in source list lines.
        /// </summary>
        private const int nReportDPWiring = 22;
        private const int nReportEXTWiring = 23;
        private const int nReportControlSystem = 24;
        private const int nReportGeneralSignal = 29;
        private const int nReportLineNumber = 30;
        private const int nReportEquipmentName = 31;
        private const string sReportDelete = "D";
        private const string sReportInsert = "I";
        private const string sReportNoChange = "N/C";
        private const string sReportNotApplicable = "N/A";
        private const string sReportNotInScope = "N.I.S.";
        private const string sReportUpdate = "U";
        private const string sReportEquipmentNameExists = "Yes";
        private const string sReportEquipmentNameNotExists = "No";
        private const string sReportLineNumberExists = "Yes";
        private const string sReportLineNumberNotExists = "No";
        private const string sReportGeneralSignalExists = "Yes";
        private const string sReportGeneralSignalNotExists = "No";
        /// <summary>
        /// Q003 and Q012 store Yes, No or Not Claimed in columns 22 and 23, and PrintResults
        /// compares against these exact texts. Not Claimed replaces No when ClaimedWiring finds no
        /// claimed wiring for a project other than 0.
        /// </summary>
        private const string sReportWiringExists = "Yes";
        private const string sReportWiringNotExists = "No";
        private const string sReportWiringNotClaimed = "Not Claimed";
        private const string sAsBuiltProjectID = "0";
        private const int LastResultsColumn = 31;

        // Table/database relations:
        //  SCOPE_ITEM_RELATION.PROJ_ITEM_ID1 = COMPONENT.CMPNT_ID
        //  SCOPE_ITEM_RELATION.ASBUILT_ITEM_ID1 = COMPONENT.CMPNT_ID
        //  COMPONENT.CMPNT_ID = SPEC_SHEET_DATA.CMPNT_ID

        // SPEC_SHEET_DATA.DWG_ID = REVISION.DWG_ID
        // SPEC_SHEET_DATA.CMPNT_NO = SPEC_REVISION_STORE.SPEC_FILE_MAIN
        // SPEC_SHEET_DATA.CMPNT_ID = CONTROL_SYSTEM_TAG.CMPNT_ID(+)
        // SPEC_SHEET_DATA.LOOP_ID = LOOP.LOOP_ID
        // COMPONENT.LOOP_ID = LOOP.LOOP_ID
        // COMPONENT.CMPNT_HANDLE_ID = COMPONENT_HANDLE.CMPNT_HANDLE_ID

        // COMPONENT.CMPNT_ID = WIRE_GROUP.CMPNT_ID
        // WIRE_GROUP.WIRE_GROUP_ID = WIRE_TERMINAL.WIRE_GROUP_ID

        // WIRE_TERMINAL.PANEL_ID = PANEL.PANEL_ID
        // PANEL.PANEL_CATEGORY_ID = 4 indicates 'device panel', <> 4 is something else

        private string strConnString;
        /// <summary>
        /// PrintResults treats the tag as deleted when this text contains DELETED. That word comes
        /// from the ** TAG CLAIMED AND DELETED ** marker in the source list lines that cmdGetTags
        /// builds for claimed tags whose project component is gone.
        /// </summary>
        private string strTargetRow;
        private double dblStartTime;
        /// <summary>
        /// dateStartTime and dateEndTime bracket the timed work in RetrieveProjectNames and
        /// cmdGetTags. The elapsed seconds are formatted with three decimals, for example 1.234
        /// seconds.
        /// </summary>
        private DateTime dateStartTime;
        private double dblEndTime;
        private DateTime dateEndTime;
        /// <summary>
        /// These project IDs are spliced unquoted into SQL by cmdGetTags, Q001, Q002 and Q007, so
        /// they must hold plain numbers. cmdGetTags turns a source ID of 1 into 0 before storing
        /// it.
        /// </summary>
        private string strSourceProjectID;
        private string strTargetProjectID;
        /// <summary>
        /// Q008 sets this to the As Built component ID linked to a project component, or to empty
        /// when there is none. A failed query leaves the earlier value.
        /// </summary>
        private string strAsBuiltTagID;
        /// <summary>
        /// Q011 sets this to the project component ID linked to an As Built component in the target
        /// project, or to empty when there is none.
        /// </summary>
        private string strProjectTagID;
        /// <summary>
        /// The per-row query loops overwrite this scratch state for each QueryResults row. Q009
        /// reads strProjectName right after Q010 has set it, and the status lines of later queries
        /// show whatever the last loop left.
        /// </summary>
        private string strProjectID;
        private string strCSTag;
        /// <summary>
        /// These hold the current row's component ID, tag name, loop name and revision while the
        /// per-row loops run. strTagNo is also read for status text by Q007, Q008, Q009 and Q011,
        /// so it shows the tag the last loop handled.
        /// </summary>
        private string strTagID;
        private string strLoopID;
        private string strRevNo;
        /// <summary>
        /// Shared scratch text. It builds status lines, source list lines and the ' and '-joined
        /// values of Q013, Q014 and the line number, equipment name and general signal queries.
        /// </summary>
        private string strTemp;
        private string strUserName;
        private string strAccessRights;
        private string strSourceProjectName;
        private string strTargetProjectName;
        private string strProjectName;
        private string strTagNo;
        private string strLoopNo;
        private string strErrorText;
        /// <summary>
        /// Holds sCompareClaim, sCompareMerge or empty, as set by cmdGetTags. Q001 copies it into
        /// column 4 of Source rows, and PrintResults branches on it throughout.
        /// </summary>
        private string strMergeClaim;
        private string strDummy;
        /// <summary>
        /// Index of the next free row in QueryResults. Q001, Q002 and Q009 write one row per record
        /// there and advance it. PrintResults writes its Finding row at the index it holds when
        /// called.
        /// </summary>
        private int lngQueryResultsPointer;
        /// <summary>
        /// QueryResults holds lngNumberOfSourceRows Source rows from index 0, then
        /// lngNumberOfOtherRows OtherProj rows, then lngNumberOfTargetRows Target rows, then
        /// lngNumberOfFindingRows Finding rows. With counts 3, 2 and 1, the Target row is index 5
        /// and a Finding row would follow at 6. Every loop over the grid adds these counts, so they
        /// must match the rows actually written.
        /// </summary>
        private int lngNumberOfSourceRows;
        private int lngNumberOfOtherRows;
        private int lngNumberOfTargetRows;
        private int lngNumberOfFindingRows;
        /// <summary>
        /// Q001 and Q002 set these to one less than the number of records they read, or 0 when they
        /// read none. PrintResults picks its revision case from them: none, Source only, Target
        /// only, or both.
        /// </summary>
        private int lngNumberOfSourceRevs;
        private int lngNumberOfTargetRevs;
        /// <summary>
        /// Next free row of strOtherProjects. Q007 only increments it, so entries from an earlier
        /// tag stay unless it is zeroed before the next call.
        /// </summary>
        private int lngOtherProjects;
        /// <summary>
        /// Loop indexes kept as fields. PrintResults sets both to 1000 inside nested loops so that
        /// both loop conditions fail after the first hit.
        /// </summary>
        private int lngSourceRevRow;
        private int lngTargetRevRow;
        /// <summary>
        /// Row counter in RetrieveProjectNames and cmdGetTags. In cmdGetTags it first counts
        /// deleted-tag lines and then restarts for component rows.
        /// </summary>
        private int lngArrayPointer;
        private int lngTargetLoopCounter;
        private int lngSourceLoopCounter;
        /// <summary>
        /// The per-row query loops all use this one field as their index. Q009 builds its OtherProj
        /// label from it, so the label depends on the value the field holds when Q009 is called.
        /// </summary>
        private int lngLoopCounter;
        /// <summary>
        /// Each Q method adds one for every query it issues, including the lookups run inside Q009
        /// through Q010.
        /// </summary>
        private int lngNumberQueries;
        private int lngMinutes;
        private int lngSeconds;
        private int lngTemp;
        /// <summary>
        /// bolRevRowClash records whether a Source and a Target revision with the same key differ
        /// in date, description, creator or archive column. bolInsert records whether some Source
        /// rev_no is missing from the Target rows.
        /// </summary>
        private bool bolRevRowClash;
        private bool bolRevDateIsOlder;
        private bool bolStopTheReport;
        private bool bolInsert;
        /// <summary>
        /// One clsRecordset is shared by RetrieveProjectNames, cmdGetTags and every Q method. Each
        /// of them opens it, reads it and closes it before the next query reuses it. ClaimedWiring
        /// opens its own recordset because Q003 and Q012 call it while this one is still open on
        /// their wiring query.
        /// </summary>
        private clsRecordset recordset = new clsRecordset();
        /// <summary>
        /// Set by ShowDialog2 and cleared by Close2, so the pair can refuse a second show while the
        /// form is already open.
        /// </summary>
        public bool bOpen = false;
        /// <summary>
        /// Holds one clsEngineeringProject per row that RetrieveProjectNames reads, in the same
        /// order as the items it adds to both combo boxes. cboSourceProject.SelectedIndex therefore
        /// indexes it directly, provided both were filled from empty.
        /// </summary>
        private ArrayList Projects = new ArrayList();
        /// <summary>
        /// Holds up to 21 pairs of eng_proj_id and proj_item_id1 from Q007. A 22nd row throws
        /// IndexOutOfRangeException, which Q007's catch reports under the Q007: Error prefix
        /// because ePos is 0 by then.
        /// </summary>
        private string[,] strOtherProjects = new string[21, 2];
        /// <summary>
        /// A grid of 51 rows by 32 columns of strings. Column 0 is the row type, 1 and 2 the
        /// project ID and name, 5 and 6 the component ID and name, 7 the old name, 8 the handle
        /// description and 9 the service. Columns 10 to 14 hold revision id, number, date,
        /// description and creator, and 15 the archive link status. Columns 16 and 17 hold the spec
        /// form number and name, 18 to 21 the loop name, service, revision and description, 25
        /// document names, 26 the run date, 27 a note and 28 spec_udf_C205.
        /// </summary>
        private string[,] QueryResults = new string[51, 32];

        public frmTags()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Closes the form only when ShowDialog2 marked it open. bOpen is cleared first, so a
        /// second call does nothing.
        /// </summary>
        public void Close2()
        {
            if (bOpen)
            {
                bOpen = false;
                Close();
            }
        }

        /// <summary>
        /// Shows the form modally once. bOpen blocks a second show while the dialog is up, and
        /// ShowDialog returns only after the form closes.
        /// </summary>
        public void ShowDialog2()
        {
            if (!bOpen)
            {
                bOpen = true;
                ShowDialog();
            }
        }

        /// <summary>
        /// Returns true when at least one scope_item_relation row with table_id 10001 links a wire
        /// group of a component in sProjectID whose name contains sTagNumber. It opens its own
        /// clsRecordset so that Q003 and Q012 can call it while the shared recordset is open. A
        /// query error reported through withPrevYearData, or any exception, is rethrown with an
        /// Error in ClaimedWiring prefix, so the caller's catch sees it as a general error.
        /// </summary>
        private bool ClaimedWiring(string sTagNumber, string sProjectID)
        {
            // rs2.Open returns its error flag in this variable, and sqlerr receives the error
            // text. This method treats a true value as a failed query.
            var withPrevYearData = default(bool);
            string sqlerr = "";

            var rs2 = new clsRecordset();
            try
            {

                // The tag name goes through EscapeSqlLiteral and sits inside a %...% LIKE pattern,
                // so any component name containing it matches. sProjectID is spliced in unquoted
                // and must be numeric.
                string strStatement = "select asbuilt_item_id1,proj_item_id1 from scope_item_relation,component,wire_group where component.cmpnt_name like '%" + EscapeSqlLiteral(sTagNumber) + "%' and component.eng_proj_id = " + sProjectID + " and component.cmpnt_id = wire_group.cmpnt_id and scope_item_relation.proj_item_id1 = wire_group.wire_group_id and scope_item_relation.table_id = 10001";
                rs2.Open(strStatement, frmConnect.con, ref withPrevYearData, ref sqlerr);
                // The throw inside the try lands in the catch below. The final message therefore
                // reads Error in ClaimedWiring - Error in ClaimedWiring query - followed by the
                // sqlerr text.
                if (withPrevYearData)
                {
                    throw new Exception("Error in ClaimedWiring query - " + sqlerr);
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Error in ClaimedWiring - " + ex.Message);
            }

            // If records exist, claimed wiring exists
            return rs2.RecordCount() > 0;
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal, so A'B
        /// becomes A''B. A null value yields an empty string, so the caller never concatenates null
        /// into a statement.
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        /// <summary>
        /// Decides whether candidate outranks current while PrintResults searches for the highest
        /// revision digits. An empty candidate never wins and an empty current always loses, so the
        /// first non-empty value seeds the search. When both values parse as long they compare
        /// numerically, so 12 beats 9. Otherwise string.Compare decides, so B beats A.
        /// </summary>
        private static bool IsHigherRevision(string candidate, string current)
        {
            if (string.IsNullOrEmpty(candidate)) return false;
            if (string.IsNullOrEmpty(current)) return true;
            long a, b;
            // Comparing numerically avoids text order, in which 9 would sort above 12.
            if (long.TryParse(candidate, out a) && long.TryParse(current, out b)) return a > b;
            return string.Compare(candidate, current) > 0;
        }

        /// <summary>
        /// Any change of source project empties the source list and resets its count label. Lines
        /// from the earlier project therefore disappear before Get Tags fills the list again.
        /// </summary>
        private void cboSourceProject_SelectedIndexChanged(object sender, EventArgs e)
        {
            lstSource.Items.Clear();
            lblSourceTagCount.Text = "0 tags in the Source list.";
        }

        /// <summary>
        /// Any change of the target combo's text empties the target list and resets its count.
        /// Because cmdAdd disables this combo once lines are copied, the user must Remove All
        /// before the target can change.
        /// </summary>
        private void cboTargetProject_TextChanged(object sender, EventArgs e)
        {
            lstTarget.Items.Clear();
            lblTargetTagCount.Text = "0 tags in the Target list.";
        }

        /// <summary>
        /// Copies each selected source line into the target list unless an identical line is
        /// already there, so repeated clicks add nothing twice. Copying is refused when both combos
        /// name the same project. After any copy attempt with a non-empty source list, both combos
        /// are disabled, which ties both lists to the chosen projects until Remove All, or removing
        /// the last target line, re-enables them.
        /// </summary>
        private void cmdAdd_Click(object sender, EventArgs e)
        {
            // The message appears only when the source list has lines to move and both combo texts
            // are equal. With an empty source list the else branch runs and only refreshes the
            // target count.
            if (lstSource.Items.Count > 0 & cboTargetProject.Text == cboSourceProject.Text)
            {
                MessageBox.Show("You can't move tags if the Target project is the same as the Source project.", "Source and Target match", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            else
            {
                if (lstSource.Items.Count > 0)
                {
                    Program.main.Cursor = Cursors.WaitCursor;
                    // The loop walks every source index and acts only on the selected ones.
                    // lstSource allows extended multi-selection, so any number of lines can be
                    // copied in one click.
                    var loopTo = lstSource.Items.Count - 1;
                    for (int i = 0; i <= loopTo; i++)
                    {
                        if (lstSource.GetSelected(i))
                        {
                            int j;
                            var boolExists = default(bool);
                            boolExists = false;
                            var loopTo1 = lstTarget.Items.Count - 1;
                            for (j = 0; j <= loopTo1; j++)
                            {
                                // Lines are compared as whole strings. The same tag with a
                                // different revision or spec form column therefore counts as a
                                // different line and is copied.
                                if (lstTarget.Items[j].ToString() == lstSource.Items[i].ToString())
                                    boolExists = true;
                            }

                            if (!boolExists)
                            {
                                // lstTarget is created with Sorted set, so each new line lands in
                                // alphabetical position rather than at the end.
                                lstTarget.Items.Add(lstSource.Items[i].ToString());
                                // Report is enabled only when at least one line was actually
                                // added, not merely when one was selected.
                                cmdReport.Enabled = true;
                            }
                        }
                    }

                    // The combos are locked even when every selected line already existed or
                    // nothing was selected, as long as the source list was not empty.
                    cboSourceProject.Enabled = false;
                    cboTargetProject.Enabled = false;
                    Program.main.Cursor = Cursors.Default;
                }

                // This runs even when nothing was added, which keeps the label in step with the
                // list in every branch.
                lblTargetTagCount.Text = lstTarget.Items.Count + " tags in the Target list.";
            }
        }

        /// <summary>
        /// Empties both combo boxes and both lists and re-enables the combos. Projects is left as
        /// it is, but RetrieveProjectNames clears it before refilling, so Reset followed by
        /// RetrieveProjectNames leaves the combos and Projects in the same order.
        /// </summary>
        public void Reset()
        {
            cboSourceProject.Items.Clear();
            cboSourceProject.Enabled = true;
            cboTargetProject.Items.Clear();
            cboTargetProject.Enabled = true;
            lstSource.Items.Clear();
            lstTarget.Items.Clear();
            txtFilter.Text = "";
        }

        /// <summary>
        /// Loads every undeleted engineering project with eng_proj_id above 0, sorted by
        /// engineer_name. Each row adds a name to both combo boxes and a clsEngineeringProject to
        /// Projects in the same order. A null name still adds an empty combo item, which keeps
        /// positions aligned. The row count and elapsed time go to Program.main.Append, and errors
        /// are caught and reported rather than thrown.
        /// </summary>
        private void RetrieveProjectNames()
        {
            int ePos = 0;
            string proc = "RPN: ";
            Program.main.Status(proc);

            // Only projects whose proj_del_flg is 'N' and whose ID is positive are listed, ordered
            // by engineer_name so both combos show the same alphabetical list.
            strConnString = "SELECT engineer_name, eng_proj_id " + "FROM   engineering_project " + "WHERE  eng_proj_id > 0 " + "AND    proj_del_flg = 'N' " + "ORDER  BY engineer_name ";
            try
            {

                // ePos is set to 1 only around Open, so the catch can tell a database failure from
                // an error in the reading loop.
                ePos = 1;

                var withPrevYearData = default(bool);
                string sqlerr = "";

                // Only the Open call is timed. The message is built afterwards from dateEndTime -
                // dateStartTime.
                dateStartTime = DateTime.Now;
                recordset.Open(strConnString, frmConnect.con, ref withPrevYearData, ref sqlerr);
                dateEndTime = DateTime.Now;

                ePos = 0;

                // For example, 42 rows from a database whose name contains NTLD produce: Retrieved
                // 42 project names from NTLD in 0.250 seconds.
                strTemp = "Retrieved " + recordset.RecordCount() + " project names from ";

                // 1 + IndexOf(...) > 0 is true exactly when the text occurs, because IndexOf
                // returns -1 when it is absent. The NTLV test runs first, so a name containing
                // both texts is reported as NTLV.
                if (1 + frmConnect.strDatabaseName.IndexOf("NTLV") > 0)
                {
                    strTemp = strTemp + "NTLV";
                }
                else if (1 + frmConnect.strDatabaseName.IndexOf("NTLD") > 0)
                {
                    strTemp = strTemp + "NTLD";
                }
                else
                {
                    // Any other database name is shown in full and upper-cased.
                    strTemp = strTemp + frmConnect.strDatabaseName.ToUpper();
                }

                strTemp = strTemp + " in " + (dateEndTime - dateStartTime).TotalSeconds.ToString("0.000") + " seconds.";
                Program.main.Append(strTemp);

                clsEngineeringProject ep;
                // The do/while body runs before EOF is tested, so this RecordCount check keeps it
                // from reading an empty recordset.
                if (recordset.RecordCount() > 0)
                {
                    lngArrayPointer = 0;
                    recordset.MoveFirst();
                    // Projects starts empty here while the combo boxes keep any earlier items. The
                    // index alignment used by cmdGetTags therefore holds only when the combos were
                    // empty beforehand, as they are after Reset or on a fresh form.
                    Projects.Clear();

                    // Load the ArrayList with data.
                    do
                    {
                        ep = new clsEngineeringProject();
                        // Each field is fetched once for the null test and again for its value. A
                        // null field falls back to an empty string in the else branch.
                        if (recordset.Field("engineer_name", ref withPrevYearData, ref sqlerr) != null)
                        {
                            ep.sEngineerName = recordset.Field("engineer_name", ref withPrevYearData, ref sqlerr).ToString();
                            cboSourceProject.Items.Add(ep.sEngineerName);
                            cboTargetProject.Items.Add(ep.sEngineerName);
                        }
                        else
                        {
                            // Adding an empty item when the name is null keeps every combo
                            // position matched to the same index in Projects.
                            cboSourceProject.Items.Add("");
                            cboTargetProject.Items.Add("");
                        }

                        if (recordset.Field("eng_proj_id", ref withPrevYearData, ref sqlerr) != null)
                        {
                            ep.sProjectID = recordset.Field("eng_proj_id", ref withPrevYearData, ref sqlerr).ToString();
                        }
                        else
                        {
                            // An empty ID is stored when eng_proj_id is null. cmdGetTags would
                            // then splice an empty value into its SQL.
                            ep.sProjectID = "";
                        }

                        Projects.Add(ep);
                        recordset.MoveNext();
                        lngArrayPointer += 1;
                    }
                    while (!recordset.EOF());
                }
                recordset.Close();
            }
            catch (Exception e)
            {
                switch (ePos)
                {
                    case 1:
                    {
                        // Substring drops the last character of the Err description. Math.Max
                        // keeps the length at zero for an empty description, so Substring does not
                        // throw inside the catch.
                        Program.main.Append("Failed to retrieve project names.  Oracle reports " + Information.Err().Description.Substring(0, Math.Max(0, Information.Err().Description.Length - 1)));
                        break;
                    }

                    default:
                    {
                        // Errors raised after Open, such as a failed field read, are reported with
                        // the exception's own message.
                        Program.main.Append("Error while retrieving project names: " + e.Message);
                        break;
                    }
                }
            }
        }


        /// <summary>
        /// Fills the source list for the chosen source project through three queries. The first is
        /// a count that refuses more than 10000 matching components. The second lists tags claimed
        /// from As Built whose project component no longer exists. The third lists the project's
        /// components with revision number and spec form. txtFilter and txtUDF become LIKE patterns
        /// on the component name and on UDF_component.UDF_C131, and ePos records which database
        /// step was running so the catch can pick its message.
        /// </summary>
        private void cmdGetTags_Click(object sender, EventArgs e)
        {
            int ePos = 0;
            try
            {
                var withPrevYearData = default(bool);
                string sqlerr = "";

                // strMergeClaim is worked out before the blank check. A Source of As Built gives
                // Claim and a Target of As Built gives Merge. If both read As Built, the later
                // test wins and gives Merge.
                strMergeClaim = "";
                if (cboSourceProject.Text == "As Built")
                    strMergeClaim = sCompareClaim;
                if (cboTargetProject.Text == "As Built")
                    strMergeClaim = sCompareMerge;

                // Because this test runs first, two blank combos are reported here as neither a
                // Merge nor a Claim. The blank check below can only fire when one combo reads As
                // Built and the other is empty.
                if (strMergeClaim != sCompareMerge && strMergeClaim != sCompareClaim)
                {
                    Program.main.Status("REPT:  Can't proceed:  action is neither a Merge nor a Claim.");
                    MessageBox.Show("In this version of the program, either the Source or Target project must be AsBuilt", "Can't Proceed", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }

                Program.main.Status("GT:  ");
                ePos = 1;
                // Reading State throws when frmConnect.con is null. ePos 1 makes the catch tell
                // the user that no database is connected.
                var opendb = frmConnect.con.State;
                ePos = 0;

                // Check for a blank project designation
                if (cboSourceProject.Text == "")
                    cboSourceProject.BackColor = Color.Yellow;
                else
                    cboSourceProject.BackColor = Color.White;
                // Blank combos are painted yellow and filled ones white on every click, so a
                // corrected choice loses its highlight on the next attempt.
                if (cboTargetProject.Text == "")
                    cboTargetProject.BackColor = Color.Yellow;
                else
                    cboTargetProject.BackColor = Color.White;
                if (cboSourceProject.Text == "" || cboTargetProject.Text == "")
                {
                    MessageBox.Show("You must select Source and Target projects before you can GetTags", "Select Source and Target Projects", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    Program.main.Append("Can't GetTags; Source or Target project isn't selected yet.");
                    return;
                }
                // Projects was filled in the same order as the combo items, so SelectedIndex picks
                // the matching project object.
                clsEngineeringProject ep = (clsEngineeringProject)Projects[cboSourceProject.SelectedIndex];
                strSourceProjectID = ep.Element(0);
                // A project ID of 1 is queried as 0 in every source query below. The name from
                // Element(1) is kept unchanged for messages.
                if (strSourceProjectID == "1") strSourceProjectID = "0";
                strSourceProjectName = ep.Element(1);

                // Re-filter the Tag name filter
                txtFilter.Text = txtFilter.Text.Replace("'", "").ToUpper().Trim();
                // Both boxes have single quotes stripped and are upper-cased and trimmed, and the
                // cleaned text is written back so the user sees what is searched. The text is used
                // as a LIKE pattern as typed, so the user supplies any % or _ wildcards. For
                // example, FT-1% matches names starting with FT-1, and FT-1 alone matches only
                // that exact name.
                txtUDF.Text = txtUDF.Text.Replace("'", "").ToUpper().Trim();

                // Check to see if the tag count exceeds 10,000; if it does, issue a warning and return.
                Program.main.Append("Checking the tag count...");
                // The count query applies the same name and UDF filters as the main query below
                // but compares Abs(component.eng_proj_id). Adding UDF_component to FROM goes
                // together with the join condition appended further down, and without that
                // condition the count would multiply rows.
                strConnString = "SELECT count(component.cmpnt_id) FROM component";
                if (txtUDF.Text != "")
                    strConnString += ", UDF_component ";
                else
                    strConnString += " ";
                strConnString += "WHERE Abs(component.eng_proj_id) = " + strSourceProjectID;
                if (txtFilter.Text != "")
                {
                    strConnString = strConnString + " AND component.cmpnt_name like '" + txtFilter.Text + "'";
                }
                if (txtUDF.Text != "")
                {
                    strConnString = strConnString + " AND UDF_component.UDF_C131 like '" + txtUDF.Text + "' AND component.cmpnt_id = UDF_component.cmpnt_id";
                }

                // Refresh repaints the form, including the new combo colours, before the blocking
                // database calls start.
                this.Refresh();

                // Change the cursor to indicate we're doing work
                ePos = 2;
                Program.main.Cursor = Cursors.WaitCursor;
                dateStartTime = DateTime.Now;

                // Use Oracle data access here since we are receiving potentially large record sets

                var ora_com = new OracleCommand(strConnString);
                // The count and deleted-tag queries run through an OracleCommand and its data
                // reader on the shared frmConnect.con, not through clsRecordset.
                ora_com.Connection = frmConnect.con;
                var ora_read = ora_com.ExecuteReader();
                // A count query returns exactly one row, so one Read positions the reader on it,
                // and ora_read[0] is the count.
                var rRow = ora_read.Read();

                ePos = 0;
                // Exactly 10000 passes and 10001 stops here. The cursor is reset before the return
                // because the return skips every later reset.
                if (Convert.ToInt64(ora_read[0]) > 10000L)
                {
                    Program.main.Append("too many tags (" + Convert.ToInt64(ora_read[0]) + ") returned; maximum is 10000.  Change your filter setting.");
                    MessageBox.Show("More than 10000 tags returned; change your filter settings.", "Get Tags", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    Program.main.Cursor = Cursors.Default;
                    return;
                }
                else
                {
                    Program.main.Append("less than 10000, okay");
                    this.Refresh();
                }

                // Retrieve the tags of the source project that were claimed and then deleted
                Program.main.Status("GT:    Checking for deleted tags in the project....");
                // Finds tags claimed from As Built for this project whose project component is
                // gone. scope_item_relation is outer-joined to c1 on proj_item_id1, so
                // c1.cmpnt_name is null when no project component matches, and c2 supplies the As
                // Built name. Only dummy_flg 'N' rows count, and neither the name filter nor the
                // UDF filter applies, so every such tag of the project is listed.
                strConnString = "SELECT asbuilt_item_id1, c2.cmpnt_name ";
                strConnString = strConnString + "FROM   scope_item_relation, component c1, component c2 ";
                strConnString = strConnString + "WHERE  scope_item_relation.proj_item_id1=c1.cmpnt_id(+) ";
                strConnString = strConnString + "AND    scope_item_relation.asbuilt_item_id1=c2.cmpnt_id ";
                strConnString = strConnString + "AND    scope_item_relation.eng_proj_id  = " + strSourceProjectID;
                strConnString = strConnString + "AND    scope_item_relation.dummy_flg = 'N' ";
                strConnString = strConnString + "AND    c1.cmpnt_name is null ";
                strConnString = strConnString + "ORDER  by c2.cmpnt_name";

                // Change the cursor to indicate we're doing work
                ePos = 2;
                Program.main.Cursor = Cursors.WaitCursor;

                // Use Oracle data access here since we are receiving potentially large record sets

                var ora_com1 = new OracleCommand(strConnString);
                ora_com1.Connection = frmConnect.con;
                var ora_read1 = ora_com1.ExecuteReader();

                ePos = 0;
                // The list is cleared only now, after the count check passed, so a refused request
                // leaves the earlier list on screen.
                lstSource.Items.Clear();
                string projID, tagName;

                // HasRows only chooses which message is logged. The while loop would simply not
                // run for an empty reader.
                if (ora_read1.HasRows)
                {
                    lngArrayPointer = 0;
                    while (ora_read1.Read())
                    {
                        // Columns are read by ordinal and tested with IsDBNull first, so a NULL ID
                        // or name becomes an empty string in the line.
                        if (!ora_read1.IsDBNull(0))
                        {
                            projID = ora_read1["asbuilt_item_id1"].ToString();
                        }
                        else
                        {
                            projID = "";
                        }

                        if (!ora_read1.IsDBNull(1))
                        {
                            tagName = ora_read1["cmpnt_name"].ToString();
                        }
                        else
                        {
                            tagName = "";
                        }

                        // The line holds the tag name padded with spaces and passed to
                        // clsGlobal.Left with width 24 (nReportControlSystem), then the marker
                        // text, then the As Built component ID padded in front and passed to
                        // clsGlobal.Right with width 8. The DELETED in the marker is what
                        // PrintResults looks for in strTargetRow.
                        strTemp = clsGlobal.Left(tagName + "                      ", nReportControlSystem) + "** TAG CLAIMED AND DELETED **  " + clsGlobal.Right("         " + projID, 8);
                        lstSource.Items.Add(strTemp);
                        lngArrayPointer += 1;
                    }


                    Program.main.Cursor = Cursors.Default;
                    // lngArrayPointer now counts the deleted-tag lines. It is reset before the
                    // component rows are counted.
                    Program.main.Append(lngArrayPointer + " deleted tags found.");
                }
                else
                {
                    Program.main.Cursor = Cursors.Default;
                    Program.main.Append("no deleted tags found.");
                }

                // Now retrieve the rest of the tags from the project component table
                Program.main.Status("GT:    Checking for real tags in the project....");
                // The main query returns one row per component joined to spec_sheet_data, drawing
                // and spec_form. Revision is outer-joined on the drawing's rev_id and dwg_id, so a
                // drawing without a matching revision still gives a row with an empty rev_no.
                // Unlike the count query, eng_proj_id is compared directly rather than through
                // Abs.
                strConnString = "SELECT component.cmpnt_id, component.cmpnt_name, component.eng_proj_id, revision.rev_no, spec_form.spec_form_cnum";
                strConnString += " FROM component, spec_sheet_data, drawing, Revision, spec_form";
                if (txtUDF.Text != "")
                    strConnString += ", UDF_component ";
                else
                    strConnString += " ";

                strConnString = strConnString + "WHERE component.cmpnt_id = spec_sheet_data.cmpnt_id " + "AND spec_sheet_data.dwg_id=drawing.dwg_id " + "AND spec_sheet_data.spec_form_id=spec_form.spec_form_id " + "AND drawing.rev_id=revision.rev_id(+) " + "AND drawing.dwg_id=revision.dwg_id(+) " + "AND component.eng_proj_id=" + strSourceProjectID;
                if (txtFilter.Text != "")
                {
                    strConnString = strConnString + " AND component.cmpnt_name like '" + txtFilter.Text + "'";
                }

                if (txtUDF.Text != "")
                {
                    strConnString = strConnString + " AND UDF_component.UDF_C131 like '" + txtUDF.Text + "' AND component.cmpnt_id = UDF_component.cmpnt_id";
                }

                // Ordering by cmpnt_name puts component lines in name order after the deleted-tag
                // lines, which were ordered the same way.
                strConnString += " ORDER BY component.cmpnt_name";

                // Change the cursor to indicate we're doing work, then open the recordset
                ePos = 2;
                Program.main.Cursor = Cursors.WaitCursor;
                // This third query uses the shared clsRecordset. ePos 2 around Open sends an
                // Oracle failure to the cursor-resetting branch of the catch.
                recordset.Open(strConnString, frmConnect.con, ref withPrevYearData, ref sqlerr);
                ePos = 0;
                string revNo, specForm;
                // The do/while reads before it tests EOF, so this RecordCount guard keeps it off
                // an empty recordset.
                if (recordset.RecordCount() > 0)
                {
                    lngArrayPointer = 0;
                    recordset.MoveFirst();
                    do
                    {
                        // The NULL checks prevent runtime errors
                        if (recordset.Field("cmpnt_id", ref withPrevYearData, ref sqlerr) != null)
                        {
                            projID = recordset.Field("cmpnt_id", ref withPrevYearData, ref sqlerr).ToString();
                        }
                        else
                        {
                            projID = "";
                        }
                        if (recordset.Field("cmpnt_name", ref withPrevYearData, ref sqlerr) != null)
                        {
                            tagName = recordset.Field("cmpnt_name", ref withPrevYearData, ref sqlerr).ToString();
                        }
                        else
                        {
                            tagName = "";
                        }

                        if (recordset.Field("rev_no", ref withPrevYearData, ref sqlerr) != null)
                        {
                            revNo = recordset.Field("rev_no", ref withPrevYearData, ref sqlerr).ToString();
                        }
                        else
                        {
                            revNo = "";
                        }

                        if (recordset.Field("spec_form_cnum", ref withPrevYearData, ref sqlerr) != null)
                        {
                            specForm = recordset.Field("spec_form_cnum", ref withPrevYearData, ref sqlerr).ToString();
                        }
                        else
                        {
                            specForm = "";
                        }

                        // The component line is built from the tag name at width 24, 8 spaces,
                        // rev_no at width 3, 5 spaces, the spec form number at width 3 and 12
                        // spaces, with the component ID right-aligned at width 8. cmdAdd and
                        // cmdRemove compare whole lines, so changing this layout changes which
                        // lines count as equal.
                        strTemp = clsGlobal.Left(tagName + "                      ", nReportControlSystem) + "        " + clsGlobal.Left(revNo + "   ", 3) + "     " + clsGlobal.Left(specForm + "    ", 3) + "            " + clsGlobal.Right("       " + projID, 8);

                        lstSource.Items.Add(strTemp);
                        recordset.MoveNext();
                        lngArrayPointer += 1;
                    }
                    while (!recordset.EOF());

                    Program.main.Cursor = Cursors.Default;
                    dateEndTime = DateTime.Now;
                    // This label covers component rows only and is overwritten a few lines below
                    // with the full list count.
                    lblSourceTagCount.Text = lngArrayPointer + " tags in the Source list.";
                    // The elapsed time runs from before the count query to here, so it covers all
                    // three queries.
                    Program.main.Append("retrieved " + recordset.RecordCount() + " tags from " + strSourceProjectName.ToUpper() + " in " + (dateEndTime - dateStartTime).TotalSeconds.ToString("0.000") + " seconds.");
                }
                else
                {
                    Program.main.Cursor = Cursors.Default;
                    Program.main.Append("no tags returned; check your project and filter settings.");
                }

                // This counts every list line, deleted-tag lines included, so it can exceed the
                // row count logged above.
                lblSourceTagCount.Text = lstSource.Items.Count + " tags in the Source list.";
                // The recordset is closed here even when no rows came back. A failure before this
                // point leaves it to the next Open to replace.
                recordset.Close();
            }
            catch (Exception e1)
            {
                // ePos 1 means the connection's State could not be read. ePos 2 means one of the
                // query calls failed, so the wait cursor is restored and the trimmed Err
                // description is logged. Any other value logs the exception message.
                switch (ePos)
                {
                    case 1:
                    {
                        MessageBox.Show("You aren't connected to a database yet", "No Database Connection", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        Program.main.Append("can't GetTags; not connected to a database.");
                        break;
                    }

                    case 2:
                    {
                        Program.main.Cursor = Cursors.Default;
                        Program.main.Append("failed to GetTags.  Oracle reports " + Information.Err().Description.Substring(0, Math.Max(0, Information.Err().Description.Length - 1)));
                        break;
                    }

                    default:
                    {
                        Program.main.Append("Error (Get Tags): " + e1.Message);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Scans the target list from the top and removes only the first selected line, then
        /// returns. When that empties the list, the project combos are re-enabled and Report is
        /// disabled, undoing the lock that cmdAdd set.
        /// </summary>
        private void cmdRemove_Click(object sender, EventArgs e)
        {
            if (lstTarget.Items.Count > 0)
            {
                var loopTo1 = lstTarget.Items.Count - 1;
                for (lngTargetLoopCounter = 0; lngTargetLoopCounter <= loopTo1; lngTargetLoopCounter++)
                {
                    if (lstTarget.GetSelected(lngTargetLoopCounter))
                    {
                        var loopTo = lstSource.Items.Count - 1;
                        for (lngSourceLoopCounter = 0; lngSourceLoopCounter <= loopTo; lngSourceLoopCounter++)
                        {
                            if (lstSource.Items[lngSourceLoopCounter].ToString() == lstTarget.Items[lngTargetLoopCounter].ToString())
                            {
                                break;
                            }
                        }

                        lstTarget.Items.RemoveAt(lngTargetLoopCounter);
                        // The count label is refreshed right after removal so it matches the
                        // shorter list.
                        lblTargetTagCount.Text = lstTarget.Items.Count + " tags in the Target list.";
                        if (lstTarget.Items.Count == 0)
                        {
                            cboSourceProject.Enabled = true;
                            cboTargetProject.Enabled = true;
                            cmdReport.Enabled = false;
                        }

                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Empties the target list and restores the state from before any Add: both project combos
        /// enabled and Report disabled. The source list is left untouched.
        /// </summary>
        private void cmdRemoveAll_Click(object sender, EventArgs e)
        {
            lstTarget.Items.Clear();
            lblTargetTagCount.Text = "0 tags in the Target list.";
            cboSourceProject.Enabled = true;
            cboTargetProject.Enabled = true;
            cmdReport.Enabled = false;
        }

        // The Analyze button. The analysis runs on the Tags page (TagsUserControl); this form
        // is not opened by the program, so the button only says so.
        private void cmdReport_Click(object sender, EventArgs e)
        {
            MessageBox.Show("Merge Claim Analysis runs on the Tags page.", "Merge Claim Analysis", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private void cmdStop_Click(object sender, EventArgs e)
        {
            // This only sets bolStopTheReport, and the designer creates the Stop button disabled.
            bolStopTheReport = true;
        }

        /// <summary>
        /// Opens the connection through DatabaseUtility.ConnectToMELRADEX when frmConnect.con is
        /// still null and records the configured SID as the database name, then loads project
        /// names. If no connection results, the user is told and Close is called. Execution still
        /// reaches the State read, which throws while ePos is 1, and the catch passes over that
        /// case without a message, so RetrieveProjectNames does not run.
        /// </summary>
        public void frmTags_Load(object sender, EventArgs e)
        {
            int ePos = 0;

            try
            {
                ePos = 1;
                if (frmConnect.con == null)
                {
                    frmConnect.con = DatabaseUtility.ConnectToMELRADEX();

                    // frmConnect.strDatabaseName is taken from the SID. RetrieveProjectNames
                    // searches this name for NTLV or NTLD, and Q006 compares it with NTLT.
                    DatabaseConnectionInformation databaseInfo = ConfigurationUtility.GetRCMDatabaseConnectionInfo();
                    frmConnect.strDatabaseName = databaseInfo.SID;
                }

                if (frmConnect.con == null)
                {
                    MessageBox.Show("The connection to the MELRADEX database was closed. Please reconnect to the MELRADEX database.");
                    this.Close();
                }

                // Reading State is the step that fails when the connection is null, which is why
                // ePos stays 1 until after it.
                var opendb = frmConnect.con.State;
                ePos = 0;
                // The project combos are filled only after a usable connection object exists.
                RetrieveProjectNames();
            }
            catch (Exception e1)
            {
                switch (ePos)
                {
                    case 1:
                    {
                        break;
                    }

                    default:
                    {
                        // Failures other than the connection step are passed to
                        // Program.main.Append with an Error prefix.
                        Program.main.Append("Error: " + e1.Message);
                        break;
                    }
                }
            }
        }

        private void Form_QueryUnload(ref int Cancel, ref int UnloadMode)
        {
            Program.main.Status("Tags module closes.");
        }

        /// <summary>
        /// Sizes the two lists and their boxes in proportion to the form. Heights change only when
        /// the form is over 400 pixels tall; widths and left edges always change. For example, at
        /// 1200 by 800 each list becomes 800 - 32 - 155 - 100 = 513 high and 529 wide, the target
        /// list starts at 663, and the buttons sit at 552.
        /// </summary>
        private void frmTags_Resize(object sender, EventArgs e)
        {
            if (this.Height > 400)
                lstSource.Height = this.Height - shpSourceRectangle.Top - shpSourceRectangle.Height - 100;

            if (this.Height > 400)
                lstTarget.Height = this.Height - shpTargetRectangle.Top - shpTargetRectangle.Height - 100;

            // The count labels sit 4 pixels under their lists, so they follow every height change.
            lblSourceTagCount.Top = lstSource.Top + lstSource.Height + 4;
            lblTargetTagCount.Top = lstTarget.Top + lstTarget.Height + 4;

            // Each list takes 44.166 percent of the form width, so the two lists together use
            // about 88 percent and leave a gap for the buttons.
            lstSource.Width = (int)(this.Width * 0.44166);
            // Each bordered box takes its list's width, so the box spans the same columns as the
            // list.
            shpSourceRectangle.Width = lstSource.Width;


            lstTarget.Width = (int)(this.Width * 0.44166);
            shpTargetRectangle.Width = lstTarget.Width;

            // The target list, its box and its count label start just past 55 percent of the
            // width, leaving the column of buttons at 46 percent between the lists.
            lstTarget.Left = (int)(this.Width * 0.55333);
            lblTargetTagCount.Left = (int)(this.Width * 0.56);
            shpTargetRectangle.Left = (int)(this.Width * 0.55333);

            cmdAdd.Left = (int)(this.Width * 0.46);
            cmdRemove.Left = (int)(this.Width * 0.46);
            cmdRemoveAll.Left = (int)(this.Width * 0.46);
            cmdReport.Left = (int)(this.Width * 0.46);
            cmdStop.Left = (int)(this.Width * 0.46);

            // Only the target-side combo and labels move. The source side keeps its designer
            // positions because lstSource stays at left 8.
            cboTargetProject.Left = (int)(this.Width * 0.68666);

            // The target column headers sit at fixed offsets from the target list's left edge,
            // which keeps them over the same character columns as the list moves.
            lblTargetTagNo.Left = lstTarget.Left + 40;
            lblTargetRevNo.Left = lstTarget.Left + 248;
            lblTargetSpecForm.Left = lstTarget.Left + 304;
            lblTargetTagID.Left = lstTarget.Left + 464;

            lblTargetProject.Left = (int)(this.Width * 0.62);
            lblTarget.Left = (int)(this.Width * 0.72);
        }

        private void mnuAbout_Click()
        {
        }

        /// <summary>
        /// Toggles the check mark. PrintResults reads it when writing Summary.csv to decide whether
        /// follow-on message lines repeat the tag name.
        /// </summary>
        private void mnuSettingsClearDuplicates_Click(object sender, EventArgs e)
        {
            if (mnuSettingsClearDuplicates.Checked)
            {
                mnuSettingsClearDuplicates.Checked = false;
            }
            else
            {
                mnuSettingsClearDuplicates.Checked = true;
            }
        }

        private void mnuFileClose_Click(object sender, EventArgs e)
        {
            // This closes the form directly, without Close2, so bOpen keeps its value.
            Close();
        }

        private void mnuHelpAbout_Click(object sender, EventArgs e)
        {
            // The click is forwarded so this form's Help menu opens the same About and manual
            // handling as the main window.
            Program.main.mnuHelpAbout_Click(sender, e);
        }

        private void mnuHelpManual_Click(object sender, EventArgs e)
        {
            Program.main.mnuHelpManual_Click(sender, e);
        }

        /// <summary>
        /// These two handlers make the merge modes mutually exclusive. PrintResults matches
        /// revisions by rev_id (column 10) when RevID is checked and by rev_no (column 11) when
        /// RevNo is checked. The designer creates RevNo checked and RevID disabled.
        /// </summary>
        private void mnuMergeRevID_Click(object sender, EventArgs e)
        {
            mnuMergeRevID.Checked = true;
            mnuMergeRevNo.Checked = false;
        }

        private void mnuMergeRevNo_Click(object sender, EventArgs e)
        {
            mnuMergeRevNo.Checked = true;
            mnuMergeRevID.Checked = false;
        }

        /// <summary>
        /// The local check mark is set to the inverse of the main window's flag as it stood before
        /// the click, and the click is then forwarded to the main window's handler.
        /// </summary>
        private void mnuSettingsShowStatus_Click(object sender, EventArgs e)
        {
            if (Program.main.mnuSettingsShowStatus_Checked)
            {
                mnuSettingsShowStatus.Checked = false;
            }
            else
            {
                mnuSettingsShowStatus.Checked = true;
            }

            Program.main.mnuSettingsShowStatus_Click(sender, e);
        }

        /// <summary>
        /// Blanks repeated values down the grid so that, within each run of rows with the same row
        /// type, a value shows only where it changes. For each row whose column 0 equals the
        /// previous row's, columns 1 to 9, 16 to 19 and 29 to 31 are compared with the last value
        /// kept for that column. An equal cell is emptied and a different one becomes the new kept
        /// value, so column 1 values 7, 7, 7, 9 in one Source run become 7, blank, blank, 9.
        /// </summary>
        private void RemoveDuplicatesFromTheArray()
        {
            // For easier coding, we need an empty comparison cell
            string strC1 = "";
            string strC2 = "";
            string strC3 = "";
            string strC4 = "";
            string strC5 = "";
            string strC6 = "";
            string strC7 = "";
            string strC8 = "";
            string strC9 = "";
            string strC10 = "";
            string strC11 = "";
            string strC12 = "";
            string strC13 = "";
            string strC14 = "";
            // strC20 holds the previous row's type and starts empty, so row 0 always takes the
            // reset branch and seeds every kept value.
            string strC20 = "";
            string strC29 = "";
            string strC30 = "";
            string strC31 = "";

            // Okay, now loop through the array
            var loopTo = lngNumberOfSourceRows + lngNumberOfOtherRows + lngNumberOfTargetRows - 1;
            // Only Source, OtherProj and Target rows are covered. Finding rows past these counts
            // are left untouched.
            for (lngLoopCounter = 0; lngLoopCounter <= loopTo; lngLoopCounter++)
            {
                // Same row type as the previous row
                if (QueryResults[lngLoopCounter, 0] == strC20)
                {
                    if (QueryResults[lngLoopCounter, 1] == strC1)
                    {
                        // The kept value is not updated when a cell is blanked. A third identical
                        // row therefore still matches and is blanked too.
                        QueryResults[lngLoopCounter, 1] = "";
                    }
                    else
                    {
                        strC1 = QueryResults[lngLoopCounter, 1];
                    }

                    if (QueryResults[lngLoopCounter, 2] == strC2)
                    {
                        QueryResults[lngLoopCounter, 2] = "";
                    }
                    else
                    {
                        strC2 = QueryResults[lngLoopCounter, 2];
                    }

                    if (QueryResults[lngLoopCounter, 3] == strC3)
                    {
                        QueryResults[lngLoopCounter, 3] = "";
                    }
                    else
                    {
                        strC3 = QueryResults[lngLoopCounter, 3];
                    }

                    if (QueryResults[lngLoopCounter, 4] == strC4)
                    {
                        QueryResults[lngLoopCounter, 4] = "";
                    }
                    else
                    {
                        strC4 = QueryResults[lngLoopCounter, 4];
                    }

                    if (QueryResults[lngLoopCounter, 5] == strC5)
                    {
                        QueryResults[lngLoopCounter, 5] = "";
                    }
                    else
                    {
                        strC5 = QueryResults[lngLoopCounter, 5];
                    }

                    if (QueryResults[lngLoopCounter, 6] == strC6)
                    {
                        QueryResults[lngLoopCounter, 6] = "";
                    }
                    else
                    {
                        strC6 = QueryResults[lngLoopCounter, 6];
                    }

                    if (QueryResults[lngLoopCounter, 7] == strC7)
                    {
                        QueryResults[lngLoopCounter, 7] = "";
                    }
                    else
                    {
                        strC7 = QueryResults[lngLoopCounter, 7];
                    }

                    if (QueryResults[lngLoopCounter, 8] == strC8)
                    {
                        QueryResults[lngLoopCounter, 8] = "";
                    }
                    else
                    {
                        strC8 = QueryResults[lngLoopCounter, 8];
                    }

                    if (QueryResults[lngLoopCounter, 9] == strC9)
                    {
                        QueryResults[lngLoopCounter, 9] = "";
                    }
                    else
                    {
                        strC9 = QueryResults[lngLoopCounter, 9];
                    }

                    // Columns 10 to 15 hold revision data and are skipped, so each revision row
                    // keeps its own values. strC10 to strC13 track columns 16 to 19 despite their
                    // numbers.
                    if (QueryResults[lngLoopCounter, 16] == strC10)
                    {
                        QueryResults[lngLoopCounter, 16] = "";
                    }
                    else
                    {
                        strC10 = QueryResults[lngLoopCounter, 16];
                    }

                    if (QueryResults[lngLoopCounter, 17] == strC11)
                    {
                        QueryResults[lngLoopCounter, 17] = "";
                    }
                    else
                    {
                        strC11 = QueryResults[lngLoopCounter, 17];
                    }

                    if (QueryResults[lngLoopCounter, 18] == strC12)
                    {
                        QueryResults[lngLoopCounter, 18] = "";
                    }
                    else
                    {
                        strC12 = QueryResults[lngLoopCounter, 18];
                    }

                    if (QueryResults[lngLoopCounter, 19] == strC13)
                    {
                        QueryResults[lngLoopCounter, 19] = "";
                    }
                    else
                    {
                        strC13 = QueryResults[lngLoopCounter, 19];
                    }

                    // The constants nReportGeneralSignal and nReportLineNumber are 29 and 30, so
                    // these checks cover the same columns as strC29 and strC30.
                    if (QueryResults[lngLoopCounter, nReportGeneralSignal] == strC29)
                    {
                        QueryResults[lngLoopCounter, nReportGeneralSignal] = "";
                    }
                    else
                    {
                        strC29 = QueryResults[lngLoopCounter, nReportGeneralSignal];
                    }

                    if (QueryResults[lngLoopCounter, nReportLineNumber] == strC30)
                    {
                        QueryResults[lngLoopCounter, nReportLineNumber] = "";
                    }
                    else
                    {
                        strC30 = QueryResults[lngLoopCounter, nReportLineNumber];
                    }

                    if (QueryResults[lngLoopCounter, 31] == strC31)
                    {
                        QueryResults[lngLoopCounter, 31] = "";
                    }
                    else
                    {
                        strC31 = QueryResults[lngLoopCounter, 31];
                    }
                }
                // A new row type starts
                else
                {
                    // Set the comparison variables
                    strC1 = QueryResults[lngLoopCounter, 1];
                    strC2 = QueryResults[lngLoopCounter, 2];
                    strC3 = QueryResults[lngLoopCounter, 3];
                    strC4 = QueryResults[lngLoopCounter, 4];
                    strC5 = QueryResults[lngLoopCounter, 5];
                    strC6 = QueryResults[lngLoopCounter, 6];
                    strC7 = QueryResults[lngLoopCounter, 7];
                    strC8 = QueryResults[lngLoopCounter, 8];
                    strC9 = QueryResults[lngLoopCounter, 9];
                    strC10 = QueryResults[lngLoopCounter, 16];
                    strC11 = QueryResults[lngLoopCounter, 17];
                    strC12 = QueryResults[lngLoopCounter, 18];
                    strC13 = QueryResults[lngLoopCounter, 19];
                    strC14 = QueryResults[lngLoopCounter, 26];
                    strC20 = QueryResults[lngLoopCounter, 0];
                    strC29 = QueryResults[lngLoopCounter, nReportGeneralSignal];
                    strC30 = QueryResults[lngLoopCounter, nReportLineNumber];
                    strC31 = QueryResults[lngLoopCounter, 31];
                }
            }
        }

        /// <summary>
        /// Builds the Finding row at lngQueryResultsPointer by comparing the first Source row,
        /// index 0, with the first Target row, index lngNumberOfSourceRows + lngNumberOfOtherRows.
        /// It collects messages in text,severity form, then appends the whole grid to Detailed.csv
        /// and the messages to Summary.csv. It relies on the fetchers and per-row queries having
        /// filled the grid and the row counts. bTargetExists only adds some extra FYI lines, and
        /// any exception ends the method through the empty catch at its end.
        /// </summary>
        private void PrintResults(bool bTargetExists)
        {
            try
            {
                int sn, tn;
                // Each message is stored as text,severity, so once written after the tag name it
                // fills two CSV columns. The array holds 51 messages, indexes 0 to 50.
                var strReportMessage = new string[51];
                int intReportMessages = 0;

                // Source rows start at 0, Target rows follow the Source and Other project rows
                sn = 0;
                // For example, 2 Source rows and 1 OtherProj row put the first Target row at index
                // 3. With no Source rows, sn = 0 would point at an OtherProj or Target row
                // instead.
                tn = lngNumberOfSourceRows + lngNumberOfOtherRows;
                // Columns 1 to 5 of the Finding row default to N/A, and column 26 gets today's
                // date in yyyy-MM-dd form, the same form the fetchers use.
                QueryResults[lngQueryResultsPointer, 0] = "Finding";
                QueryResults[lngQueryResultsPointer, 1] = sReportNotApplicable;
                QueryResults[lngQueryResultsPointer, 2] = sReportNotApplicable;
                QueryResults[lngQueryResultsPointer, 3] = sReportNotApplicable;
                QueryResults[lngQueryResultsPointer, 4] = sReportNotApplicable;
                QueryResults[lngQueryResultsPointer, 5] = sReportNotApplicable;
                QueryResults[lngQueryResultsPointer, 26] = DateTime.Now.ToString("yyyy-MM-dd");

                // Is the tag deleted in the source project?
                if (1 + strTargetRow.IndexOf("DELETED") > 0)
                {
                    // For a deleted tag every data column becomes D or blank, and the per-column
                    // comparisons in the else branch are skipped. Column 5 is changed here from
                    // N/A to D.
                    QueryResults[lngQueryResultsPointer, 5] = sReportDelete;
                    QueryResults[lngQueryResultsPointer, 6] = sReportDelete;
                    QueryResults[lngQueryResultsPointer, 7] = sReportDelete;
                    QueryResults[lngQueryResultsPointer, 8] = sReportDelete;
                    QueryResults[lngQueryResultsPointer, 9] = sReportDelete;
                    QueryResults[lngQueryResultsPointer, 10] = sReportDelete;
                    QueryResults[lngQueryResultsPointer, 11] = sReportDelete;
                    QueryResults[lngQueryResultsPointer, 12] = sReportDelete;
                    QueryResults[lngQueryResultsPointer, 13] = sReportDelete;
                    QueryResults[lngQueryResultsPointer, 14] = sReportDelete;
                    QueryResults[lngQueryResultsPointer, 15] = sReportDelete;
                    QueryResults[lngQueryResultsPointer, 16] = sReportDelete;
                    QueryResults[lngQueryResultsPointer, 17] = sReportDelete;
                    QueryResults[lngQueryResultsPointer, 18] = "";
                    QueryResults[lngQueryResultsPointer, 19] = "";
                    QueryResults[lngQueryResultsPointer, 20] = "";
                    QueryResults[lngQueryResultsPointer, 21] = "";
                    QueryResults[lngQueryResultsPointer, nReportDPWiring] = sReportDelete;
                    QueryResults[lngQueryResultsPointer, nReportEXTWiring] = sReportDelete;
                    QueryResults[lngQueryResultsPointer, nReportControlSystem] = "";
                    QueryResults[lngQueryResultsPointer, 25] = "";
                    QueryResults[lngQueryResultsPointer, 27] = "Claimed tag is DELETED in the Source project";
                    QueryResults[lngQueryResultsPointer, 28] = sReportDelete;
                    QueryResults[lngQueryResultsPointer, nReportGeneralSignal] = "";
                    QueryResults[lngQueryResultsPointer, nReportLineNumber] = "";
                    QueryResults[lngQueryResultsPointer, 31] = "";
                    // The severity follows the last comma: Warning, FYI or Recommendation. That
                    // comma becomes the column break in Summary.csv.
                    strReportMessage[intReportMessages] = "Tag is DELETED in the Source project and the Merge will result in a deletion in AsBuilt.,Warning";
                    intReportMessages += 1;
                }
                else
                {
                    // ====================================================== 6
                    // Tag Name (cmpnt_name)
                    if (strMergeClaim == sCompareMerge && QueryResults[sn, 6] == QueryResults[tn, 6])
                    {
                        // Column 6 pattern, repeated for columns 8 and 9. On Merge, equal values
                        // give N/C, a different non-empty Target value gives U, and an empty
                        // Target value gives I. On Claim the cell is always N/C. Equal empty
                        // values also count as N/C.
                        QueryResults[lngQueryResultsPointer, 6] = sReportNoChange;
                    }

                    if (strMergeClaim == sCompareMerge && QueryResults[sn, 6] != QueryResults[tn, 6] && QueryResults[tn, 6] != "")
                    {
                        QueryResults[lngQueryResultsPointer, 6] = sReportUpdate;
                        // A name change adds a Warning, while the status and service changes below
                        // add only an FYI.
                        strReportMessage[intReportMessages] = "Tag exists in the Target project but with a different NAME.  This will get updated.,Warning";
                        intReportMessages += 1;
                    }

                    if (strMergeClaim == sCompareMerge && QueryResults[sn, 6] != QueryResults[tn, 6] && QueryResults[tn, 6] == "")
                    {
                        QueryResults[lngQueryResultsPointer, 6] = sReportInsert;
                    }

                    if (strMergeClaim == sCompareClaim)
                    {
                        // On Claim the tag is copied from As Built unchanged, so the name is
                        // reported as N/C whatever the Target row holds.
                        QueryResults[lngQueryResultsPointer, 6] = sReportNoChange;
                    }

                    // ====================================================== 7
                    // Old tag name (old_cmpnt_name)
                    if (strMergeClaim == sCompareMerge && QueryResults[sn, 7] == QueryResults[tn, 7])
                    {
                        QueryResults[lngQueryResultsPointer, 7] = sReportNoChange;
                    }

                    if (strMergeClaim == sCompareMerge && QueryResults[sn, 7] != QueryResults[tn, 7] && QueryResults[tn, 7] != "")
                    {
                        QueryResults[lngQueryResultsPointer, 7] = sReportUpdate;
                        strReportMessage[intReportMessages] = "The tag's OLD_TAG_NAME in the Target project will be updated to match the Source project.,FYI";
                        intReportMessages += 1;
                    }

                    // For column 7 an insert needs a non-empty Source value, which the other
                    // columns do not require. An empty Source value with an empty Target value is
                    // already N/C from the first test.
                    if (strMergeClaim == sCompareMerge && QueryResults[sn, 7] != "" && QueryResults[tn, 7] == "")
                    {
                        QueryResults[lngQueryResultsPointer, 7] = sReportInsert;
                    }

                    if (strMergeClaim == sCompareClaim)
                    {
                        QueryResults[lngQueryResultsPointer, 7] = sReportNoChange;
                    }


                    // ====================================================== 8
                    // Tag Status
                    if (strMergeClaim == sCompareMerge && QueryResults[sn, 8] == QueryResults[tn, 8])
                    {
                        QueryResults[lngQueryResultsPointer, 8] = sReportNoChange;
                    }

                    if (strMergeClaim == sCompareMerge && QueryResults[sn, 8] != QueryResults[tn, 8] && QueryResults[tn, 8] != "")
                    {
                        QueryResults[lngQueryResultsPointer, 8] = sReportUpdate;
                        strReportMessage[intReportMessages] = "Tag exists in the Target project but with a different STATUS.  This will get updated.,FYI";
                        intReportMessages += 1;
                    }

                    if (strMergeClaim == sCompareMerge && QueryResults[sn, 8] != QueryResults[tn, 8] && QueryResults[tn, 8] == "")
                    {
                        QueryResults[lngQueryResultsPointer, 8] = sReportInsert;
                    }

                    if (strMergeClaim == sCompareClaim)
                    {
                        QueryResults[lngQueryResultsPointer, 8] = sReportNoChange;
                    }


                    // ====================================================== 9
                    // Service
                    if (strMergeClaim == sCompareMerge && QueryResults[sn, 9] == QueryResults[tn, 9])
                    {
                        QueryResults[lngQueryResultsPointer, 9] = sReportNoChange;
                    }

                    if (strMergeClaim == sCompareMerge && QueryResults[sn, 9] != QueryResults[tn, 9] && QueryResults[tn, 9] != "")
                    {
                        QueryResults[lngQueryResultsPointer, 9] = sReportUpdate;
                        strReportMessage[intReportMessages] = "Tag exists in the Target project but with a different SERVICE.  This will get updated.,FYI";
                        intReportMessages += 1;
                    }

                    if (strMergeClaim == sCompareMerge && QueryResults[sn, 9] != QueryResults[tn, 9] && QueryResults[tn, 9] == "")
                    {
                        QueryResults[lngQueryResultsPointer, 9] = sReportInsert;
                    }

                    if (strMergeClaim == sCompareClaim)
                    {
                        QueryResults[lngQueryResultsPointer, 9] = sReportNoChange;
                    }

                    // ====================================================== 10, 11, 12, 13, 14, 15
                    // rev_id, rev_no, rev_date, rev_desc, rev_create_by, archive link
                    if (lngNumberOfSourceRevs == 0 & lngNumberOfTargetRevs == 0 && strMergeClaim == sCompareMerge)
                    {
                        // The revision columns 10 to 15 follow four Merge cases chosen by
                        // lngNumberOfSourceRevs and lngNumberOfTargetRevs: none on either side
                        // gives N/C; none in Source gives N/C with a note; none in Target makes
                        // all six I; both present are compared row by row. The Claim branches
                        // continue the same else-if chain below.
                        QueryResults[lngQueryResultsPointer, 10] = sReportNoChange;
                        QueryResults[lngQueryResultsPointer, 11] = sReportNoChange;
                        QueryResults[lngQueryResultsPointer, 12] = sReportNoChange;
                        QueryResults[lngQueryResultsPointer, 13] = sReportNoChange;
                        QueryResults[lngQueryResultsPointer, 14] = sReportNoChange;
                        QueryResults[lngQueryResultsPointer, 15] = sReportNoChange;
                    }
                    else if (lngNumberOfSourceRevs == 0 & lngNumberOfTargetRevs > 0 & strMergeClaim == sCompareMerge)
                    {
                        QueryResults[lngQueryResultsPointer, 10] = sReportNoChange;
                        QueryResults[lngQueryResultsPointer, 11] = sReportNoChange;
                        QueryResults[lngQueryResultsPointer, 12] = sReportNoChange;
                        QueryResults[lngQueryResultsPointer, 13] = sReportNoChange;
                        QueryResults[lngQueryResultsPointer, 14] = sReportNoChange;
                        QueryResults[lngQueryResultsPointer, 15] = sReportNoChange;
                        // Column 27 holds a one-line note for Detailed.csv, and the matching
                        // message goes to Summary.csv.
                        QueryResults[lngQueryResultsPointer, 27] = "The Source has no revisions.";
                        strReportMessage[intReportMessages] = "The Source has no revisions.,FYI";
                        intReportMessages += 1;
                    }
                    else if (lngNumberOfSourceRevs > 0 & lngNumberOfTargetRevs == 0 & strMergeClaim == sCompareMerge)
                    {
                        QueryResults[lngQueryResultsPointer, 10] = sReportInsert;
                        QueryResults[lngQueryResultsPointer, 11] = sReportInsert;
                        QueryResults[lngQueryResultsPointer, 12] = sReportInsert;
                        QueryResults[lngQueryResultsPointer, 13] = sReportInsert;
                        QueryResults[lngQueryResultsPointer, 14] = sReportInsert;
                        QueryResults[lngQueryResultsPointer, 15] = sReportInsert;
                        QueryResults[lngQueryResultsPointer, 27] = "Revision(s) will merge without over-writing data.";
                        strReportMessage[intReportMessages] = "Revision(s) will merge without over-writing data.,FYI";
                        intReportMessages += 1;
                    }
                    else if (lngNumberOfSourceRevs > 0 & lngNumberOfTargetRevs > 0 & strMergeClaim == sCompareMerge)
                    {
                        // Each Source revision row is compared with every Target row. Rows sharing
                        // a rev_id in RevID mode, or a rev_no in RevNo mode, but differing in
                        // date, description, creator or archive column mark a clash. The break
                        // leaves only the inner loop, and later Source rows are still scanned
                        // while the flag stays true.
                        bolRevRowClash = false;
                        var loopTo1 = lngNumberOfSourceRevs - 1;
                        for (lngSourceRevRow = 0; lngSourceRevRow <= loopTo1; lngSourceRevRow++)
                        {
                            var loopTo = lngNumberOfSourceRows + lngNumberOfOtherRows + lngNumberOfTargetRows - 1;
                            for (lngTargetRevRow = lngNumberOfSourceRows + lngNumberOfOtherRows; lngTargetRevRow <= loopTo; lngTargetRevRow++)
                            {
                                if (mnuMergeRevID.Checked)
                                {
                                    // For example, in RevNo mode a Source rev 2 described A and a
                                    // Target rev 2 described B clash. A Source rev 3 with no
                                    // Target rev 3 is not a clash; it is handled as an insert
                                    // further down.
                                    if (QueryResults[lngSourceRevRow, 10] == QueryResults[lngTargetRevRow, 10])
                                    {
                                        if (QueryResults[lngSourceRevRow, 12] != QueryResults[lngTargetRevRow, 12] || QueryResults[lngSourceRevRow, 13] != QueryResults[lngTargetRevRow, 13] || QueryResults[lngSourceRevRow, 14] != QueryResults[lngTargetRevRow, 14] || QueryResults[lngSourceRevRow, 15] != QueryResults[lngTargetRevRow, 15])
                                        {
                                            bolRevRowClash = true;
                                            break;
                                        }
                                    }
                                }

                                if (mnuMergeRevNo.Checked)
                                {
                                    if (QueryResults[lngSourceRevRow, 11] == QueryResults[lngTargetRevRow, 11])
                                    {
                                        if (QueryResults[lngSourceRevRow, 12] != QueryResults[lngTargetRevRow, 12] || QueryResults[lngSourceRevRow, 13] != QueryResults[lngTargetRevRow, 13] || QueryResults[lngSourceRevRow, 14] != QueryResults[lngTargetRevRow, 14] || QueryResults[lngSourceRevRow, 15] != QueryResults[lngTargetRevRow, 15])
                                        {
                                            bolRevRowClash = true;
                                            break;
                                        }
                                    }
                                }
                            }
                        }

                        if (bolRevRowClash)
                        {
                            // A clash marks columns 11 to 15 as U, sets column 10 to N/A and adds
                            // three warnings pointing the user to the detailed report.
                            QueryResults[lngQueryResultsPointer, 10] = sReportNotApplicable;
                            QueryResults[lngQueryResultsPointer, 11] = sReportUpdate;
                            QueryResults[lngQueryResultsPointer, 12] = sReportUpdate;
                            QueryResults[lngQueryResultsPointer, 13] = sReportUpdate;
                            QueryResults[lngQueryResultsPointer, 14] = sReportUpdate;
                            QueryResults[lngQueryResultsPointer, 15] = sReportUpdate;
                            QueryResults[lngQueryResultsPointer, 27] = "Revision issues - see the Summary report";
                            strReportMessage[intReportMessages] = "Updates or clashes are identified in either the revision information or the archive link.,Warning";
                            intReportMessages += 1;
                            strReportMessage[intReportMessages] = "Check the revision and archive information cells in the Detailed report.,Warning";
                            intReportMessages += 1;
                            strReportMessage[intReportMessages] = "You may need to adjust the revisions before or after the merge.,Warning";
                            intReportMessages += 1;
                        }
                        else if (!bolRevRowClash)
                        {
                            // Without a clash, RevNo mode looks for a Source rev_no that no Target
                            // row has. For example, Source revs 3 and 2 against Target revs 2 and
                            // 1 find 3 missing, so bolInsert stays true and the revision columns
                            // become I. An empty rev_no is skipped.
                            if (strMergeClaim == sCompareMerge && mnuMergeRevNo.Checked)
                            {
                                bolInsert = false;
                                var loopTo2 = lngNumberOfSourceRevs - 1;
                                for (lngSourceRevRow = 0; lngSourceRevRow <= loopTo2; lngSourceRevRow++)
                                {
                                    strRevNo = QueryResults[lngSourceRevRow, 11];
                                    if (strRevNo != "")
                                    {
                                        bolInsert = true;
                                        var loopTo = lngNumberOfSourceRows + lngNumberOfOtherRows + lngNumberOfTargetRows - 1;
                                        for (lngTargetRevRow = lngNumberOfSourceRows + lngNumberOfOtherRows; lngTargetRevRow <= loopTo; lngTargetRevRow++)
                                        {
                                            if (strRevNo == QueryResults[lngTargetRevRow, 11])
                                            {
                                                bolInsert = false;
                                                break;
                                            }
                                        }

                                        // The outer loop stops at the first Source revision
                                        // missing from the Target rows. Otherwise the next Source
                                        // revision that is found resets bolInsert to false.
                                        if (bolInsert)
                                        {
                                            break;
                                        }
                                    }
                                }

                                if (bolInsert)
                                {
                                    QueryResults[lngQueryResultsPointer, 10] = sReportNotApplicable;
                                    QueryResults[lngQueryResultsPointer, 11] = sReportInsert;
                                    QueryResults[lngQueryResultsPointer, 12] = sReportInsert;
                                    QueryResults[lngQueryResultsPointer, 13] = sReportInsert;
                                    QueryResults[lngQueryResultsPointer, 14] = sReportInsert;
                                    QueryResults[lngQueryResultsPointer, 15] = sReportInsert;
                                    QueryResults[lngQueryResultsPointer, 27] = "One or more revision(s) will insert.";
                                    strReportMessage[intReportMessages] = "One or more revisions will insert without over-writing data.,FYI";
                                    intReportMessages += 1;
                                }
                                else
                                {
                                    QueryResults[lngQueryResultsPointer, 10] = sReportNotApplicable;
                                    QueryResults[lngQueryResultsPointer, 11] = sReportNoChange;
                                    QueryResults[lngQueryResultsPointer, 12] = sReportNoChange;
                                    QueryResults[lngQueryResultsPointer, 13] = sReportNoChange;
                                    QueryResults[lngQueryResultsPointer, 14] = sReportNoChange;
                                    QueryResults[lngQueryResultsPointer, 15] = sReportNoChange;
                                    QueryResults[lngQueryResultsPointer, 27] = "Revision(s) will merge without over-writing data.";
                                    strReportMessage[intReportMessages] = "Revision(s) will merge without over-writing data.,FYI";
                                    intReportMessages += 1;
                                }
                            }
                            else
                            {
                                // RevID mode without a clash reports a merge without overwriting
                                // and does not look for missing revisions.
                                QueryResults[lngQueryResultsPointer, 10] = sReportNotApplicable;
                                QueryResults[lngQueryResultsPointer, 11] = sReportNoChange;
                                QueryResults[lngQueryResultsPointer, 12] = sReportNoChange;
                                QueryResults[lngQueryResultsPointer, 13] = sReportNoChange;
                                QueryResults[lngQueryResultsPointer, 14] = sReportNoChange;
                                QueryResults[lngQueryResultsPointer, 15] = sReportNoChange;
                                QueryResults[lngQueryResultsPointer, 27] = "Revision(s) will merge without over-writing data.";
                                strReportMessage[intReportMessages] = "Revision(s) will merge without over-writing data.,FYI";
                                intReportMessages += 1;
                            }
                        }
                    }

                    // If all above is false then this is a CLAIM.
                    // If the Target tag does not exist, a CLAIM is likely; otherwise warn that the tag is already in the target.
                    else if (strMergeClaim == sCompareClaim && QueryResults[tn, 6] == "")
                    {
                        // On Claim, an empty tag name in the first Target row means the tag is not
                        // yet in the target project, which is the case for the blank placeholder
                        // row Q002 writes when it finds no records. The revision columns then
                        // become I.
                        QueryResults[lngQueryResultsPointer, 10] = sReportNotApplicable;
                        QueryResults[lngQueryResultsPointer, 11] = sReportInsert;
                        QueryResults[lngQueryResultsPointer, 12] = sReportInsert;
                        QueryResults[lngQueryResultsPointer, 13] = sReportInsert;
                        QueryResults[lngQueryResultsPointer, 14] = sReportInsert;
                        QueryResults[lngQueryResultsPointer, 15] = sReportInsert;
                        QueryResults[lngQueryResultsPointer, 27] = "No issues. Proceed ahead.";
                        strReportMessage[intReportMessages] = "No issues. Proceed ahead.,FYI";
                        intReportMessages += 1;
                    }
                    else if (strMergeClaim == sCompareClaim && QueryResults[tn, 6] != "")
                    {
                        // A Target row with a tag name means the tag is already claimed, so the
                        // revision columns stay N/C and a re-claim is reported as not possible.
                        QueryResults[lngQueryResultsPointer, 10] = sReportNotApplicable;
                        QueryResults[lngQueryResultsPointer, 11] = sReportNoChange;
                        QueryResults[lngQueryResultsPointer, 12] = sReportNoChange;
                        QueryResults[lngQueryResultsPointer, 13] = sReportNoChange;
                        QueryResults[lngQueryResultsPointer, 14] = sReportNoChange;
                        QueryResults[lngQueryResultsPointer, 15] = sReportNoChange;
                        QueryResults[lngQueryResultsPointer, 27] = "Tag is already in Target - can't re-claim.";
                        strReportMessage[intReportMessages] = "Tag is already in Target - can't re-claim.,FYI";
                        intReportMessages += 1;
                    }

                    // Once more to find incorrect archive links in source revisions
                    if (strMergeClaim == sCompareMerge && mnuMergeRevNo.Checked)
                    {
                        // Looks for a Source and a Target revision that share the same archive
                        // link but differ in rev_no, which the messages describe as an edited
                        // revision number. Setting both loop counters to 1000 ends both loops
                        // after the first hit, so the four warning lines are written once.
                        var loopTo3 = lngNumberOfSourceRevs - 1;
                        for (lngSourceRevRow = 0; lngSourceRevRow <= loopTo3; lngSourceRevRow++)
                        {
                            var loopTo4 = lngNumberOfSourceRevs + lngNumberOfOtherRows + lngNumberOfTargetRows - 1;
                            for (lngTargetRevRow = lngNumberOfSourceRows + lngNumberOfOtherRows; lngTargetRevRow <= loopTo4; lngTargetRevRow++)
                            {
                                // Revisions without a recorded link are excluded, so two No
                                // archive link recorded. texts never count as a shared archive.
                                if (QueryResults[lngSourceRevRow, 15] != "No archive link recorded." && QueryResults[lngTargetRevRow, 15] != "No archive link recorded." && QueryResults[lngSourceRevRow, 15] == QueryResults[lngTargetRevRow, 15])
                                {
                                    if (QueryResults[lngSourceRevRow, 11] != QueryResults[lngTargetRevRow, 11])
                                    {
                                        strReportMessage[intReportMessages] = "It appears that a revision number has been edited on this claimed tag. An archive file,Warning";
                                        intReportMessages += 1;
                                        strReportMessage[intReportMessages] = "in the Project matches an Archive file in AsBuilt - but for a DIFFERENT revision.,Warning";
                                        intReportMessages += 1;
                                        strReportMessage[intReportMessages] = "If you proceed with the merge then the edited revision in the project will create a,Warning";
                                        intReportMessages += 1;
                                        strReportMessage[intReportMessages] = "new revision in AsBuilt. TWO unique revision names will point to ONE archive. ,Warning";
                                        intReportMessages += 1;
                                        lngTargetRevRow = 1000;
                                        lngSourceRevRow = 1000;
                                    }
                                }
                            }
                        }
                    }

                    // Merge process (NOT a CLAIM process):
                    // Check to see if there is an archive file recorded in the Target tag, but not in the Source
                    if (strMergeClaim == sCompareMerge && mnuMergeRevNo.Checked)
                    {
                        // In RevNo mode, a revision number present on both sides with no archive
                        // in Source but one in Target adds the broken-link warning pair, at most
                        // once.
                        var loopTo5 = lngNumberOfSourceRevs - 1;
                        for (lngSourceRevRow = 0; lngSourceRevRow <= loopTo5; lngSourceRevRow++)
                        {
                            var loopTo6 = lngNumberOfSourceRows + lngNumberOfOtherRows + lngNumberOfTargetRevs - 1;
                            for (lngTargetRevRow = lngNumberOfSourceRows + lngNumberOfOtherRows; lngTargetRevRow <= loopTo6; lngTargetRevRow++)
                            {
                                if (QueryResults[lngSourceRevRow, 11] == QueryResults[lngTargetRevRow, 11])
                                {
                                    if (QueryResults[lngSourceRevRow, 15] == "No archive link recorded." && QueryResults[lngTargetRevRow, 15] != "No archive link recorded.")
                                    {
                                        strReportMessage[intReportMessages] = "One or more revisions in AsBuilt have archive links where they don't exist in the Source project.,Warning";
                                        intReportMessages += 1;
                                        strReportMessage[intReportMessages] = "Therefore a broken archive link will result with a merge into AsBuilt.,Warning";
                                        intReportMessages += 1;
                                        lngTargetRevRow = 1000;
                                        lngSourceRevRow = 1000;
                                    }
                                }
                            }
                        }
                    }


                    // Try again.. if there is an archive file recorded in the Source tag, not in Target.
                    if (strMergeClaim == sCompareMerge && mnuMergeRevNo.Checked)
                    {
                        // This is the reverse case: an archive in Source but none in Target for
                        // the same rev_no adds one warning, at most once.
                        var loopTo7 = lngNumberOfSourceRevs - 1;
                        for (lngSourceRevRow = 0; lngSourceRevRow <= loopTo7; lngSourceRevRow++)
                        {
                            var loopTo8 = lngNumberOfSourceRows + lngNumberOfOtherRows + lngNumberOfTargetRows - 1;
                            for (lngTargetRevRow = lngNumberOfSourceRows + lngNumberOfOtherRows; lngTargetRevRow <= loopTo8; lngTargetRevRow++)
                            {
                                if (QueryResults[lngSourceRevRow, 11] == QueryResults[lngTargetRevRow, 11])
                                {
                                    if (QueryResults[lngSourceRevRow, 15] != "No archive link recorded." && QueryResults[lngTargetRevRow, 15] == "No archive link recorded.")
                                    {
                                        strReportMessage[intReportMessages] = "One or more revisions in the Source have archives where they don't exist in AsBuilt.,Warning";
                                        intReportMessages += 1;
                                        lngTargetRevRow = 1000;
                                        lngSourceRevRow = 1000;
                                    }
                                }
                            }
                        }
                    }

                    // Make sure the archive link is valid even if the revision doesn't already exist...
                    var loopTo9 = lngNumberOfSourceRevs - 1;
                    // This runs for both Merge and Claim. Any Source revision whose column 15
                    // starts with BROKEN, the prefix Q006 writes when no file is found, adds one
                    // warning, and the break keeps it to one.
                    for (lngSourceRevRow = 0; lngSourceRevRow <= loopTo9; lngSourceRevRow++)
                    {
                        if (clsGlobal.Left(QueryResults[lngSourceRevRow, 15], 6) == "BROKEN")
                        {
                            strReportMessage[intReportMessages] = "One or more archive links in the Source project are BROKEN.,Warning";
                            intReportMessages += 1;
                            break;
                        }
                    }

                    // ====================================================== 16
                    // Spec Form id
                    if (strMergeClaim == sCompareMerge && QueryResults[sn, 16] == QueryResults[tn, 16])
                    {
                        QueryResults[lngQueryResultsPointer, 16] = sReportNoChange;
                    }

                    // Spec form number, column 16, on Merge. Equal values give N/C. Both present
                    // and different gives U, with a message chosen by the Target form and by
                    // whether the first Source row has a rev_no. Source only gives I, and Target
                    // only gives D with two warnings. A Target form of 901 or 902 always gets the
                    // change-out warning.
                    if (strMergeClaim == sCompareMerge && QueryResults[sn, 16] != QueryResults[tn, 16] && QueryResults[sn, 16] != "" && QueryResults[tn, 16] != "")
                    {
                        if (QueryResults[tn, 16] == "901" || QueryResults[tn, 16] == "902")
                        {
                            // Always change out the spec form if we detect as built as a 901 or 902 spec form
                            QueryResults[lngQueryResultsPointer, 16] = sReportUpdate;
                            strReportMessage[intReportMessages] = "A spec form 901 or 902 in AsBuilt is going to be changed out with another spec form.,Warning";
                            intReportMessages += 1;
                        }
                        else
                        {

                            // Report if there are no revisions and the spec form may be different
                            if (QueryResults[sn, 11] == "")
                            {
                                QueryResults[lngQueryResultsPointer, 16] = sReportUpdate;
                                strReportMessage[intReportMessages] = "Do not merge this tag's spec form because it has no revisions - whereas the.,Warning";
                                intReportMessages += 1;
                                strReportMessage[intReportMessages] = "the tag does have revisions in AsBuilt.  Merging will result in a form change.,Warning";
                                intReportMessages += 1;
                                strReportMessage[intReportMessages] = "with data fields mapped to different headers.,Warning";
                                intReportMessages += 1;
                            }
                            else
                            {
                                QueryResults[lngQueryResultsPointer, 16] = sReportUpdate;
                                strReportMessage[intReportMessages] = "The spec form in the Source project has been changed.,FYI";
                                intReportMessages += 1;
                            }
                        }
                    }

                    // A spec form in Source with none in Target is an insert and adds no message.
                    if (strMergeClaim == sCompareMerge && QueryResults[sn, 16] != "" && QueryResults[tn, 16] == "")
                    {
                        QueryResults[lngQueryResultsPointer, 16] = sReportInsert;
                    }

                    // Alert if the source tag has no spec form but the target tag had one; user will have to delete the spec form.
                    if (strMergeClaim == sCompareMerge && QueryResults[sn, 16] == "" && QueryResults[tn, 16] != "")
                    {
                        // A spec form only in the Target row is marked D, and the warnings say the
                        // merge would remove the form and its revision history.
                        QueryResults[lngQueryResultsPointer, 16] = sReportDelete;
                        strReportMessage[intReportMessages] = "The tag doesn't have a spec form in the Source project but there is one in AsBuilt.,Warning";
                        intReportMessages += 1;
                        strReportMessage[intReportMessages] = "Merging will result in a delete of the form in AsBuilt along with any rev history.,Warning";
                        intReportMessages += 1;
                    }

                    if (strMergeClaim == sCompareClaim)
                    {
                        // On Claim the spec form is reported as N/C whatever the two rows hold.
                        QueryResults[lngQueryResultsPointer, 16] = sReportNoChange;
                    }

                    // ====================================================== 17
                    // Spec Form name (spec_name)
                    if (strMergeClaim == sCompareMerge && QueryResults[sn, 17] == QueryResults[tn, 17])
                    {
                        QueryResults[lngQueryResultsPointer, 17] = sReportNoChange;
                    }

                    // The spec name in column 17 follows the same four Merge outcomes as column 16
                    // but adds no messages, since column 16 already explains the change.
                    if (strMergeClaim == sCompareMerge && QueryResults[sn, 17] != QueryResults[tn, 17] && QueryResults[sn, 17] != "" && QueryResults[tn, 17] != "")
                    {
                        QueryResults[lngQueryResultsPointer, 17] = sReportUpdate;
                    }

                    if (strMergeClaim == sCompareMerge && QueryResults[sn, 17] != "" && QueryResults[tn, 17] == "")
                    {
                        QueryResults[lngQueryResultsPointer, 17] = sReportInsert;
                    }

                    if (strMergeClaim == sCompareMerge && QueryResults[sn, 17] == "" && QueryResults[tn, 17] != "")
                    {
                        QueryResults[lngQueryResultsPointer, 17] = sReportDelete;
                    }

                    if (strMergeClaim == sCompareClaim)
                    {
                        QueryResults[lngQueryResultsPointer, 17] = sReportNoChange;
                    }

                    // ====================================================== 18, 19, 20, 21
                    QueryResults[lngQueryResultsPointer, 18] = sReportNotInScope;
                    QueryResults[lngQueryResultsPointer, 19] = sReportNotInScope;
                    QueryResults[lngQueryResultsPointer, 20] = sReportNotInScope;
                    QueryResults[lngQueryResultsPointer, 21] = sReportNotInScope;

                    // No wiring whatsoever
                    if (QueryResults[sn, nReportDPWiring] == sReportWiringNotClaimed && QueryResults[sn, nReportEXTWiring] == sReportWiringNotClaimed && strMergeClaim == sCompareMerge)
                    {
                        // Both Source wiring cells Not Claimed means the project has no claimed
                        // wiring for the tag, so both Finding cells become N/C with a single FYI.
                        QueryResults[lngQueryResultsPointer, nReportDPWiring] = sReportNoChange;
                        QueryResults[lngQueryResultsPointer, nReportEXTWiring] = sReportNoChange;
                        strReportMessage[intReportMessages] = "No tag-related wiring impact.,FYI";
                        intReportMessages += 1;
                    }

                    // Wiring checks, Merge only. Each block tests one combination of Source DP
                    // (column 22), Source EXT (23), Target DP and Target EXT, each Yes or No, then
                    // sets the two Finding cells and adds messages. The blocks are separate ifs
                    // rather than a chain, so each matching block adds its lines. This one is the
                    // case of no wiring on either side.
                    if (QueryResults[sn, nReportDPWiring] == sReportWiringNotExists && QueryResults[sn, nReportEXTWiring] == sReportWiringNotExists && QueryResults[tn, nReportDPWiring] == sReportWiringNotExists && QueryResults[tn, nReportEXTWiring] == sReportWiringNotExists && strMergeClaim == sCompareMerge)
                    {
                        QueryResults[lngQueryResultsPointer, nReportDPWiring] = sReportNoChange;
                        QueryResults[lngQueryResultsPointer, nReportEXTWiring] = sReportNoChange;
                        strReportMessage[intReportMessages] = "No tag-related wiring impact.,FYI";
                        intReportMessages += 1;
                    }

                    // Had DP wiring in source, but AsBuilt does not (standard Merge case)
                    if (QueryResults[sn, nReportDPWiring] == sReportWiringExists && QueryResults[sn, nReportEXTWiring] == sReportWiringNotExists && QueryResults[tn, nReportDPWiring] == sReportWiringNotExists && QueryResults[tn, nReportEXTWiring] == sReportWiringNotExists && strMergeClaim == sCompareMerge)
                    {
                        QueryResults[lngQueryResultsPointer, nReportDPWiring] = sReportInsert;
                        QueryResults[lngQueryResultsPointer, nReportEXTWiring] = sReportNoChange;
                        strReportMessage[intReportMessages] = "If wiring is selected to be merged then device panel wiring will be inserted.,FYI";
                        intReportMessages += 1;
                        strReportMessage[intReportMessages] = "Tag has wiring in the source project.  A dummy Index tag will result if the,Warning";
                        intReportMessages += 1;
                        strReportMessage[intReportMessages] = "wiring is not merged.,Warning";
                        intReportMessages += 1;
                        strReportMessage[intReportMessages] = "Recommend to delete the device panel prior to initiating the merge.,Recommendation";
                        intReportMessages += 1;
                    }

                    // Lost DP wiring in AsBuilt... (could happen with a deliberate disconnect)
                    if (QueryResults[sn, nReportDPWiring] == sReportWiringNotExists && QueryResults[sn, nReportEXTWiring] == sReportWiringNotExists && QueryResults[tn, nReportDPWiring] == sReportWiringExists && QueryResults[tn, nReportEXTWiring] == sReportWiringNotExists && strMergeClaim == sCompareMerge)
                    {
                        QueryResults[lngQueryResultsPointer, nReportDPWiring] = sReportDelete;
                        QueryResults[lngQueryResultsPointer, nReportEXTWiring] = sReportNoChange;
                        strReportMessage[intReportMessages] = "If wiring is selected to be merged then device panel wiring will be deleted.,FYI";
                        intReportMessages += 1;
                    }

                    // Exists in both...
                    if (QueryResults[sn, nReportDPWiring] == sReportWiringExists && QueryResults[sn, nReportEXTWiring] == sReportWiringNotExists && QueryResults[tn, nReportDPWiring] == sReportWiringExists && QueryResults[tn, nReportEXTWiring] == sReportWiringNotExists && strMergeClaim == sCompareMerge)
                    {
                        QueryResults[lngQueryResultsPointer, nReportDPWiring] = sReportInsert;
                        QueryResults[lngQueryResultsPointer, nReportEXTWiring] = sReportNoChange;
                        strReportMessage[intReportMessages] = "Device panel exists in both Source and Target.  If wiring is selected.,FYI";
                        intReportMessages += 1;
                        strReportMessage[intReportMessages] = "to be merged then wiring data may get updated.,FYI";
                        intReportMessages += 1;
                        strReportMessage[intReportMessages] = "Tag has wiring in the Source project.  A dummy Index tag will result if,Warning";
                        intReportMessages += 1;
                        strReportMessage[intReportMessages] = "wiring is not merged.,Warning";
                        intReportMessages += 1;
                    }

                    // Source and Target both have only EXT wiring. DP stays N/C, EXT becomes U,
                    // and a dummy Index tag warning is added.
                    if (QueryResults[sn, nReportDPWiring] == sReportWiringNotExists && QueryResults[sn, nReportEXTWiring] == sReportWiringExists && QueryResults[tn, nReportDPWiring] == sReportWiringNotExists && QueryResults[tn, nReportEXTWiring] == sReportWiringExists && strMergeClaim == sCompareMerge)
                    {
                        QueryResults[lngQueryResultsPointer, nReportDPWiring] = sReportNoChange;
                        QueryResults[lngQueryResultsPointer, nReportEXTWiring] = sReportUpdate;
                        strReportMessage[intReportMessages] = "Wiring related to the tag signal exists in both the Source and Target projects.,FYI";
                        intReportMessages += 1;
                        strReportMessage[intReportMessages] = "If wiring is selected to be merged then wiring may get updated.,FYI";
                        intReportMessages += 1;
                        strReportMessage[intReportMessages] = "A dummy Index tag will result if wiring is not merged.,Warning";
                        intReportMessages += 1;
                    }

                    // Source has both kinds while Target has only EXT wiring, so both cells become
                    // U.
                    if (QueryResults[sn, nReportDPWiring] == sReportWiringExists && QueryResults[sn, nReportEXTWiring] == sReportWiringExists && QueryResults[tn, nReportDPWiring] == sReportWiringNotExists && QueryResults[tn, nReportEXTWiring] == sReportWiringExists && strMergeClaim == sCompareMerge)
                    {
                        QueryResults[lngQueryResultsPointer, nReportDPWiring] = sReportUpdate;
                        QueryResults[lngQueryResultsPointer, nReportEXTWiring] = sReportUpdate;
                        strReportMessage[intReportMessages] = "If wiring is selected to be merged then device panel wiring will be inserted.,FYI";
                        intReportMessages += 1;
                        strReportMessage[intReportMessages] = "Wiring related to the tag signal exists in both the Source and Target projects.,FYI";
                        intReportMessages += 1;
                        strReportMessage[intReportMessages] = "If wiring is selected to be merged then wiring may get updated.,FYI";
                        intReportMessages += 1;
                        strReportMessage[intReportMessages] = "A dummy Index tag will result if wiring is not merged.,Warning";
                        intReportMessages += 1;
                    }

                    // Source has only EXT wiring while Target has both kinds, so merging would
                    // remove the DP wiring and both cells become U.
                    if (QueryResults[sn, nReportDPWiring] == sReportWiringNotExists && QueryResults[sn, nReportEXTWiring] == sReportWiringExists && QueryResults[tn, nReportDPWiring] == sReportWiringExists && QueryResults[tn, nReportEXTWiring] == sReportWiringExists && strMergeClaim == sCompareMerge)
                    {
                        QueryResults[lngQueryResultsPointer, nReportDPWiring] = sReportUpdate;
                        QueryResults[lngQueryResultsPointer, nReportEXTWiring] = sReportUpdate;
                        strReportMessage[intReportMessages] = "If wiring is selected to be merged then device panel wiring will be deleted.,Warning";
                        intReportMessages += 1;
                        strReportMessage[intReportMessages] = "Wiring related to the tag signal exists in both the Source and Target projects.,FYI";
                        intReportMessages += 1;
                        strReportMessage[intReportMessages] = "If wiring is selected to be merged then wiring may get updated.,FYI";
                        intReportMessages += 1;
                        strReportMessage[intReportMessages] = "A dummy Index tag will result if wiring is not merged.,Warning";
                        intReportMessages += 1;
                    }

                    // Both kinds are present on both sides. Both cells become N/C, and three FYI
                    // lines explain that wiring may still be updated.
                    if (QueryResults[sn, nReportDPWiring] == sReportWiringExists && QueryResults[sn, nReportEXTWiring] == sReportWiringExists && QueryResults[tn, nReportDPWiring] == sReportWiringExists && QueryResults[tn, nReportEXTWiring] == sReportWiringExists && strMergeClaim == sCompareMerge)
                    {
                        QueryResults[lngQueryResultsPointer, nReportDPWiring] = sReportNoChange;
                        QueryResults[lngQueryResultsPointer, nReportEXTWiring] = sReportNoChange;
                        strReportMessage[intReportMessages] = "Device panel exists in both Source and Target.  If wiring is selected to be merged,FYI";
                        intReportMessages += 1;
                        strReportMessage[intReportMessages] = "then wiring may get updated. Wiring related to the tag signal exists in both the,FYI";
                        intReportMessages += 1;
                        strReportMessage[intReportMessages] = "Source and Target projects. A dummy Index tag will result if wiring is not merged.,FYI";
                        intReportMessages += 1;
                    }

                    // Source has only EXT wiring and Target has none, so EXT becomes U and DP
                    // stays N/C.
                    if (QueryResults[sn, nReportDPWiring] == sReportWiringNotExists && QueryResults[sn, nReportEXTWiring] == sReportWiringExists && QueryResults[tn, nReportDPWiring] == sReportWiringNotExists && QueryResults[tn, nReportEXTWiring] == sReportWiringNotExists && strMergeClaim == sCompareMerge)
                    {
                        QueryResults[lngQueryResultsPointer, nReportDPWiring] = sReportNoChange;
                        QueryResults[lngQueryResultsPointer, nReportEXTWiring] = sReportUpdate;
                        strReportMessage[intReportMessages] = "If wiring is selected to be merged then wiring related to the Tag will be inserted.,FYI";
                        intReportMessages += 1;
                        strReportMessage[intReportMessages] = "A dummy Index tag will result if wiring is not merged.,Warning";
                        intReportMessages += 1;
                    }

                    // Target has only EXT wiring and Source has none, so EXT becomes D with a
                    // single warning.
                    if (QueryResults[sn, nReportDPWiring] == sReportWiringNotExists && QueryResults[sn, nReportEXTWiring] == sReportWiringNotExists && QueryResults[tn, nReportDPWiring] == sReportWiringNotExists && QueryResults[tn, nReportEXTWiring] == sReportWiringExists && strMergeClaim == sCompareMerge)
                    {
                        QueryResults[lngQueryResultsPointer, nReportDPWiring] = sReportNoChange;
                        QueryResults[lngQueryResultsPointer, nReportEXTWiring] = sReportDelete;
                        strReportMessage[intReportMessages] = "If wiring is selected to be merged then wiring related to the Tag will be deleted.,Warning";
                        intReportMessages += 1;
                    }

                    if (QueryResults[sn, nReportDPWiring] == sReportWiringNotExists && QueryResults[sn, nReportEXTWiring] == sReportWiringExists && QueryResults[tn, nReportDPWiring] == sReportWiringNotExists && QueryResults[tn, nReportEXTWiring] == sReportWiringExists && strMergeClaim == sCompareMerge)
                    {
                        QueryResults[lngQueryResultsPointer, nReportDPWiring] = sReportNoChange;
                        QueryResults[lngQueryResultsPointer, nReportEXTWiring] = sReportUpdate;
                        strReportMessage[intReportMessages] = "Wiring related to the tag signal exists in both the Source and Target projects.,FYI";
                        intReportMessages += 1;
                        strReportMessage[intReportMessages] = "If wiring is selected to be merged then wiring related to the Tag may get updated.,FYI";
                        intReportMessages += 1;
                        strReportMessage[intReportMessages] = "A dummy Index tag will result if wiring is not merged.,Warning";
                        intReportMessages += 1;
                    }

                    // Source has both kinds while Target has only DP wiring, so both cells become
                    // U.
                    if (QueryResults[sn, nReportDPWiring] == sReportWiringExists && QueryResults[sn, nReportEXTWiring] == sReportWiringExists && QueryResults[tn, nReportDPWiring] == sReportWiringExists && QueryResults[tn, nReportEXTWiring] == sReportWiringNotExists && strMergeClaim == sCompareMerge)
                    {
                        QueryResults[lngQueryResultsPointer, nReportDPWiring] = sReportUpdate;
                        QueryResults[lngQueryResultsPointer, nReportEXTWiring] = sReportUpdate;
                        strReportMessage[intReportMessages] = "Device panel exists in both Source and Target.  If wiring is selected,FYI";
                        intReportMessages += 1;
                        strReportMessage[intReportMessages] = "to be merged then wiring data may get updated.,FYI";
                        intReportMessages += 1;
                        strReportMessage[intReportMessages] = "A dummy Index tag will result if wiring is not merged.,Warning";
                        intReportMessages += 1;
                    }

                    // Source has only DP wiring while Target has both kinds, and the warnings say
                    // some wiring would be lost or disconnected.
                    if (QueryResults[sn, nReportDPWiring] == sReportWiringExists && QueryResults[sn, nReportEXTWiring] == sReportWiringNotExists && QueryResults[tn, nReportDPWiring] == sReportWiringExists && QueryResults[tn, nReportEXTWiring] == sReportWiringExists && strMergeClaim == sCompareMerge)
                    {
                        QueryResults[lngQueryResultsPointer, nReportDPWiring] = sReportUpdate;
                        QueryResults[lngQueryResultsPointer, nReportEXTWiring] = sReportUpdate;
                        strReportMessage[intReportMessages] = "The Source project has only device panel wiring while AsBuilt has extensive,Warning";
                        intReportMessages += 1;
                        strReportMessage[intReportMessages] = "wiring.  Some wiring information will be lost or disconnected in the merge.,Warning";
                        intReportMessages += 1;
                    }

                    // Source has both kinds and Target none, so both cells become I.
                    if (QueryResults[sn, nReportDPWiring] == sReportWiringExists && QueryResults[sn, nReportEXTWiring] == sReportWiringExists && QueryResults[tn, nReportDPWiring] == sReportWiringNotExists && QueryResults[tn, nReportEXTWiring] == sReportWiringNotExists && strMergeClaim == sCompareMerge)
                    {
                        QueryResults[lngQueryResultsPointer, nReportDPWiring] = sReportInsert;
                        QueryResults[lngQueryResultsPointer, nReportEXTWiring] = sReportInsert;
                        strReportMessage[intReportMessages] = "If wiring is selected to be merged then device panel wiring and beyond will be inserted.,FYI";
                        intReportMessages += 1;
                        strReportMessage[intReportMessages] = "A dummy Index tag will result if wiring is not merged.,Warning";
                        intReportMessages += 1;
                    }

                    // Target has both kinds and Source none, so both cells become D with one
                    // warning.
                    if (QueryResults[sn, nReportDPWiring] == sReportWiringNotExists && QueryResults[sn, nReportEXTWiring] == sReportWiringNotExists && QueryResults[tn, nReportDPWiring] == sReportWiringExists && QueryResults[tn, nReportEXTWiring] == sReportWiringExists && strMergeClaim == sCompareMerge)
                    {
                        QueryResults[lngQueryResultsPointer, nReportDPWiring] = sReportDelete;
                        QueryResults[lngQueryResultsPointer, nReportEXTWiring] = sReportDelete;
                        strReportMessage[intReportMessages] = "Wiring information in AsBuilt will be lost or disconnected.,Warning";
                        intReportMessages += 1;
                    }

                    // Source has only EXT wiring, AsBuilt has only DP wiring
                    if (QueryResults[sn, nReportDPWiring] == sReportWiringNotExists && QueryResults[sn, nReportEXTWiring] == sReportWiringExists && QueryResults[tn, nReportDPWiring] == sReportWiringExists && QueryResults[tn, nReportEXTWiring] == sReportWiringNotExists && strMergeClaim == sCompareMerge)
                    {
                        QueryResults[lngQueryResultsPointer, nReportDPWiring] = sReportDelete;
                        QueryResults[lngQueryResultsPointer, nReportEXTWiring] = sReportDelete;
                        strReportMessage[intReportMessages] = "If wiring is selected to be merged then device panel wiring will be deleted.,Warning";
                        intReportMessages += 1;
                        strReportMessage[intReportMessages] = "If wiring is selected to be merged then wiring related to the Tag signal will be deleted.,Warning";
                        intReportMessages += 1;
                        strReportMessage[intReportMessages] = "A dummy Index tag will result if wiring is not merged.,Warning";
                        intReportMessages += 1;
                    }

                    // ================================================================ Revision Mismatch Checker (against 'archive ready' source projects)
                    string v1;
                    string v2;
                    v1 = "";
                    v2 = "";
                    // This check runs on Merge only. v1 and v2 take the largest rev_no text among
                    // the Source rows and among the Target rows using string.Compare. Starting
                    // from empty lets any non-empty value win. The date loops keep the earliest
                    // parseable rev_date on each side, and the DateTime(2100, 1, 1) start value
                    // means no date was found.
                    if (strMergeClaim == sCompareMerge)
                    {
                        // Check to see if the AsBuilt high revision is higher than the
                        // source project high revision
                        Program.main.Status("RSLT:  Checking AsBuilt for Higher or Older revs for tag " + QueryResults[sn, 6] + " than Source has....");

                        // Load all revision dates
                        var dateNewestDate = new DateTime(2100, 1, 1);
                        var dateOldestDate = new DateTime(2100, 1, 1);

                        // Load source rev nos and dates
                        int i;
                        var loopTo10 = lngNumberOfSourceRows - 1;
                        for (i = 0; i <= loopTo10; i++)
                        {
                            if (string.Compare(QueryResults[i, 11], v1) > 0)
                                v1 = QueryResults[i, 11];
                            if (Information.IsDate(QueryResults[i, 12]))
                            {
                                // Information.IsDate skips empty and INVALID cells. dateNewestDate
                                // keeps the earliest Source date seen.
                                if (Convert.ToDateTime(QueryResults[i, 12]) < dateNewestDate)
                                {
                                    dateNewestDate = Convert.ToDateTime(QueryResults[i, 12]);
                                }
                            }
                        }

                        var loopTo11 = lngNumberOfSourceRows + lngNumberOfOtherRows + lngNumberOfTargetRows - 1;
                        // The Target rows start after the Source and OtherProj rows. OtherProj
                        // rows take no part in this check.
                        for (i = lngNumberOfSourceRows + lngNumberOfOtherRows; i <= loopTo11; i++)
                        {
                            if (string.Compare(QueryResults[i, 11], v2) > 0)
                                v2 = QueryResults[i, 11];
                            if (Information.IsDate(QueryResults[i, 12]))
                            {
                                if (Convert.ToDateTime(QueryResults[i, 12]) < dateOldestDate)
                                {
                                    dateOldestDate = Convert.ToDateTime(QueryResults[i, 12]);
                                }
                            }
                        }

                        // Both must be valid
                        if (v1 != "" && v1 != " " && v2 != "" && v2 != " " && string.Compare(v2, v1) > 0)
                        {
                            // This warning is reached when both highest revisions are non-blank
                            // and the Target one sorts after the Source one as text, for example C
                            // against B.
                            strReportMessage[intReportMessages] = "More recent AsBuilt revisions in the As-Built project exist versus what exists in the Source.,Warning";
                            intReportMessages += 1;
                            strReportMessage[intReportMessages] = "See Procedure #1 to handle this situation,Warning";
                            intReportMessages += 1;
                        }

                        // Old revisions check
                        if (dateOldestDate != new DateTime(2100, 1, 1) && dateNewestDate != new DateTime(2100, 1, 1) && dateOldestDate < dateNewestDate)
                        {
                            // This warning is reached when both sides had a date and the earliest
                            // Target date comes before the earliest Source date.
                            strReportMessage[intReportMessages] = "The AsBuilt project has older revision(s) than the Source project. This suggests,Warning";
                            intReportMessages += 1;
                            strReportMessage[intReportMessages] = "that one or more revisions have been DELETED in the Source project.,Warning";
                            intReportMessages += 1;
                        }
                    }
                }

                // ================================================================ 24
                // ControlSystem_ID (CS_Tag_Name)
                if (strMergeClaim == sCompareMerge && QueryResults[tn, nReportControlSystem] == "" && QueryResults[sn, nReportControlSystem] == "")
                {
                    QueryResults[lngQueryResultsPointer, nReportControlSystem] = sReportNoChange;
                }

                // From column 24 on, the checks sit outside the deleted and not-deleted branches.
                // For a deleted tag on Merge they can therefore replace the blanks written there.
                // Column 24 compares the whole ' and '-joined text from Q013.
                if (strMergeClaim == sCompareMerge && QueryResults[tn, nReportControlSystem] != "" && QueryResults[sn, nReportControlSystem] != "" && QueryResults[tn, nReportControlSystem] == QueryResults[sn, nReportControlSystem])
                {
                    QueryResults[lngQueryResultsPointer, nReportControlSystem] = sReportNoChange;
                }

                // Source has no CS tag, Target has CS tag, remove CS tag
                if (strMergeClaim == sCompareMerge && QueryResults[tn, nReportControlSystem] != "" && QueryResults[sn, nReportControlSystem] == "")
                {
                    // A control system tag only in the Target row becomes D. The message depends
                    // on whether the Source row has neither kind of wiring, meaning both cells are
                    // No.
                    QueryResults[lngQueryResultsPointer, nReportControlSystem] = sReportDelete;
                    if (QueryResults[sn, nReportDPWiring] == sReportWiringNotExists && QueryResults[sn, nReportEXTWiring] == sReportWiringNotExists)
                    {
                        strReportMessage[intReportMessages] = "Source Tag does not have a CS_TAG_NAME.  Target Tag does have a CS_TAG_NAME.,FYI";
                        intReportMessages += 1;
                        strReportMessage[intReportMessages] = "The CS_Tag_Name will be deleted from the Target Tag when associated wiring is merged.,FYI";
                        intReportMessages += 1;
                    }
                    else
                    {
                        strReportMessage[intReportMessages] = "The tag has a CS_Tag in AsBuilt but not in the Source project.  The CS_Tag association will be lost., Warning";
                        intReportMessages += 1;
                    }
                }

                // Source has CS tag, Target has CS tag, not equal, update CS tag
                if (strMergeClaim == sCompareMerge && QueryResults[tn, nReportControlSystem] != "" && QueryResults[sn, nReportControlSystem] != "" && QueryResults[tn, nReportControlSystem] != QueryResults[sn, nReportControlSystem])
                {
                    // Different non-empty control system texts become U. The Source row's wiring
                    // again picks between the FYI-and-Recommendation set and a single warning.
                    QueryResults[lngQueryResultsPointer, nReportControlSystem] = sReportUpdate;
                    if (QueryResults[sn, nReportDPWiring] == sReportWiringNotExists && QueryResults[sn, nReportEXTWiring] == sReportWiringNotExists)
                    {
                        strReportMessage[intReportMessages] = "Source Tag has a CS_TAG_NAME but has no wiring.,FYI";
                        intReportMessages += 1;
                        strReportMessage[intReportMessages] = "Target Tag has a different CS_TAG_NAME.  The CS_Tag_Name will be updated.,FYI";
                        intReportMessages += 1;
                        strReportMessage[intReportMessages] = "Merge Source Tag CS_TAG_NAME or Dummy Index Tag will result.,Recommendation";
                        intReportMessages += 1;
                    }
                    else
                    {
                        strReportMessage[intReportMessages] = "The tag has different CS_Tags in AsBuilt and the Source project.  The CS_Tag association will be updated., Warning";
                        intReportMessages += 1;
                    }
                }

                // Source has CS tag, Target has no CS tag, add CS tag
                if (strMergeClaim == sCompareMerge && QueryResults[tn, nReportControlSystem] == "" && QueryResults[sn, nReportControlSystem] != "")
                {
                    // A control system tag only in the Source row becomes I. Extra lines are added
                    // only when the Source row has no wiring, and the Target lines also need
                    // bTargetExists.
                    QueryResults[lngQueryResultsPointer, nReportControlSystem] = sReportInsert;
                    if (QueryResults[sn, nReportDPWiring] == sReportWiringNotExists && QueryResults[sn, nReportEXTWiring] == sReportWiringNotExists)
                    {
                        strReportMessage[intReportMessages] = "Source Tag has a CS_TAG_NAME but has no wiring.,FYI";
                        intReportMessages += 1;
                        if (bTargetExists)
                        {
                            strReportMessage[intReportMessages] = "Target Tag does not have a CS_TAG_NAME.,FYI";
                            intReportMessages += 1;
                            strReportMessage[intReportMessages] = "Delete Source Tag CS_TAG_NAME prior to merging.,Recommendation";
                            intReportMessages += 1;
                        }
                    }
                }

                // ============================================= 25
                // Relative Document (document_name)
                if (strMergeClaim == sCompareMerge && QueryResults[tn, 25] == "" && QueryResults[sn, 25] == "")
                {
                    QueryResults[lngQueryResultsPointer, 25] = sReportNoChange;
                }

                // Column 25 compares the whole joined text that Q014 builds in document-name
                // order, so one extra document on either side makes the texts differ.
                if (strMergeClaim == sCompareMerge && QueryResults[tn, 25] != "" && QueryResults[sn, 25] != "" && QueryResults[tn, 25] == QueryResults[sn, 25])
                {
                    QueryResults[lngQueryResultsPointer, 25] = sReportNoChange;
                }

                if (strMergeClaim == sCompareMerge && QueryResults[tn, 25] != "" && QueryResults[sn, 25] == "")
                {
                    // Documents only in the Target row become D with a warning that the
                    // associations would be lost.
                    QueryResults[lngQueryResultsPointer, 25] = sReportDelete;
                    strReportMessage[intReportMessages] = "The tag has associated documents in AsBuilt but not but in the Source project.  The associations will be lost., Warning";
                    intReportMessages += 1;
                }

                if (strMergeClaim == sCompareMerge && QueryResults[tn, 25] != "" && QueryResults[sn, 25] != "" && QueryResults[tn, 25] != QueryResults[sn, 25])
                {
                    // Different document sets become U with a warning that the associations would
                    // be replaced.
                    QueryResults[lngQueryResultsPointer, 25] = sReportUpdate;
                    strReportMessage[intReportMessages] = "The tag has different associated document(s) in AsBuilt than in the Source project.  The associations will be updated., Warning";
                    intReportMessages += 1;
                }

                if (strMergeClaim == sCompareMerge && QueryResults[tn, 25] == "" && QueryResults[sn, 25] != "")
                {
                    // Documents only in the Source row become I, with no message added.
                    QueryResults[lngQueryResultsPointer, 25] = sReportInsert;
                }

                // Column 28 holds spec_udf_C205 from the first Source row. The value N adds the
                // wiring-only warning, any other non-blank value adds the garbage-data warning,
                // and empty or a single space adds nothing. These two checks run for Claim as well
                // as Merge.
                if (QueryResults[sn, 28] == "N")
                {
                    strReportMessage[intReportMessages] = "Tag was claimed for Wiring only and should only be RETURNED to AsBuilt,Warning";
                    intReportMessages += 1;
                }

                if (QueryResults[sn, 28] != "N" && QueryResults[sn, 28] != "" && QueryResults[sn, 28] != " ")
                {
                    strReportMessage[intReportMessages] = "Tag has garbage data in SPEC_UDF_C205 that should be cleared.,Warning";
                    intReportMessages += 1;
                }


                // General Signal check
                if (strMergeClaim == sCompareMerge && (QueryResults[sn, nReportGeneralSignal] == "" && QueryResults[tn, nReportGeneralSignal] == "" || QueryResults[sn, nReportGeneralSignal] == QueryResults[tn, nReportGeneralSignal]))
                {
                    // General signal, line number and equipment name follow the same Merge rules:
                    // both empty or equal gives N/C, Target only gives D, both present and
                    // different gives U, and Source only gives I, each with FYI or Recommendation
                    // lines.
                    QueryResults[lngQueryResultsPointer, nReportGeneralSignal] = sReportNoChange;
                }

                if (strMergeClaim == sCompareMerge && QueryResults[tn, nReportGeneralSignal] != "" && QueryResults[sn, nReportGeneralSignal] == "")
                {
                    // A general signal only in the Target row becomes D with three FYI lines.
                    QueryResults[lngQueryResultsPointer, nReportGeneralSignal] = sReportDelete;
                    strReportMessage[intReportMessages] = "Source Tag does not have a GENERAL_SIGNAL associated to it.,FYI";
                    intReportMessages += 1;
                    strReportMessage[intReportMessages] = "Target Tag does have a GENERAL_SIGNAL associated to it.,FYI";
                    intReportMessages += 1;
                    strReportMessage[intReportMessages] = "The GENERAL_SIGNAL will be removed from the Target Tag when associated Tag wiring is merged.,FYI";
                    intReportMessages += 1;
                }

                if (strMergeClaim == sCompareMerge && QueryResults[sn, nReportGeneralSignal] != "" && QueryResults[tn, nReportGeneralSignal] != "" && QueryResults[sn, nReportGeneralSignal] != QueryResults[tn, nReportGeneralSignal])
                {
                    // Different general signals become U, with two Recommendations to select the
                    // signal and every tag wired to it together.
                    QueryResults[lngQueryResultsPointer, nReportGeneralSignal] = sReportUpdate;
                    strReportMessage[intReportMessages] = "Source Tag has a GENERAL_SIGNAL associated to it.,FYI";
                    intReportMessages += 1;
                    strReportMessage[intReportMessages] = "Target Tag has a different GENERAL_SIGNAL associated to it.,FYI";
                    intReportMessages += 1;
                    strReportMessage[intReportMessages] = "If Tag wiring is selected the GENERAL_SIGNAL should be selected as well.,Recommendation";
                    intReportMessages += 1;
                    strReportMessage[intReportMessages] = "All Tags/Wiring associated with GENERAL_SIGNAL should be selected as well.,Recommendation";
                    intReportMessages += 1;
                    strReportMessage[intReportMessages] = "The General Signal association will be updated.,FYI";
                    intReportMessages += 1;
                }

                if (strMergeClaim == sCompareMerge && QueryResults[sn, nReportGeneralSignal] != "" && QueryResults[tn, nReportGeneralSignal] == "")
                {
                    // A general signal only in the Source row becomes I. The line about the Target
                    // having none is added only when bTargetExists is set.
                    QueryResults[lngQueryResultsPointer, nReportGeneralSignal] = sReportInsert;
                    strReportMessage[intReportMessages] = "Source Tag has a GENERAL_SIGNAL associated to it.,FYI";
                    intReportMessages += 1;
                    if (bTargetExists)
                    {
                        strReportMessage[intReportMessages] = "Target Tag does not have a GENERAL_SIGNAL associated to it.,FYI";
                        intReportMessages += 1;
                    }

                    strReportMessage[intReportMessages] = "If Tag wiring is selected the GENERAL_SIGNAL should be selected as well.,Recommendation";
                    intReportMessages += 1;
                    strReportMessage[intReportMessages] = "All Tags/Wiring associated with GENERAL_SIGNAL should be selected as well.,Recommendation";
                    intReportMessages += 1;
                    strReportMessage[intReportMessages] = "Source Tag GENERAL_SIGNAL will be inserted.,FYI";
                    intReportMessages += 1;
                }



                // LINE NUMBER CHECK
                if (strMergeClaim == sCompareMerge && (QueryResults[sn, nReportLineNumber] == "" && QueryResults[tn, nReportLineNumber] == "" || QueryResults[sn, nReportLineNumber] == QueryResults[tn, nReportLineNumber]))
                {
                    QueryResults[lngQueryResultsPointer, nReportLineNumber] = sReportNoChange;
                }

                if (strMergeClaim == sCompareMerge && QueryResults[tn, nReportLineNumber] != "" && QueryResults[sn, nReportLineNumber] == "")
                {
                    // A line number only in the Target row becomes D with two FYI lines.
                    QueryResults[lngQueryResultsPointer, nReportLineNumber] = sReportDelete;
                    strReportMessage[intReportMessages] = "Source Tag does not have a LINE NUMBER.,FYI";
                    intReportMessages += 1;
                    strReportMessage[intReportMessages] = "Target Tag does have a LINE NUMBER.  The Line Number will be removed from the Tag.,FYI";
                    intReportMessages += 1;
                }

                if (strMergeClaim == sCompareMerge && QueryResults[sn, nReportLineNumber] != "" && QueryResults[tn, nReportLineNumber] != "" && QueryResults[sn, nReportLineNumber] != QueryResults[tn, nReportLineNumber])
                {
                    // Different line numbers become U with two FYI lines.
                    QueryResults[lngQueryResultsPointer, nReportLineNumber] = sReportUpdate;
                    strReportMessage[intReportMessages] = "Source Tag has an LINE NUMBER.,FYI";
                    intReportMessages += 1;
                    strReportMessage[intReportMessages] = "Target Tag has a different LINE NUMBER.  If merged the Line Number will be updated.,FYI";
                    intReportMessages += 1;
                }

                if (strMergeClaim == sCompareMerge && QueryResults[sn, nReportLineNumber] != "" && QueryResults[tn, nReportLineNumber] == "")
                {
                    QueryResults[lngQueryResultsPointer, nReportLineNumber] = sReportInsert;
                    strReportMessage[intReportMessages] = "Source Tag has an LINE NUMBER.,FYI";
                    intReportMessages += 1;
                    // Inside this block the Target cell is already known to be empty, so only
                    // bTargetExists decides whether the extra line is added.
                    if (bTargetExists && QueryResults[tn, nReportLineNumber] == "")
                    {

                        // If target tag exists and has no line number...
                        strReportMessage[intReportMessages] = "Target Tag does not have a LINE NUMBER.,FYI";
                        intReportMessages += 1;
                    }

                    strReportMessage[intReportMessages] = "Merge source LINE NUMBER with Tag.,Recommendation";
                    intReportMessages += 1;
                    strReportMessage[intReportMessages] = "Source Tag LINE NUMBER will be inserted.,FYI";
                    intReportMessages += 1;
                }



                // EQUIPMENT NAME CHECK
                if (strMergeClaim == sCompareMerge && (QueryResults[sn, nReportEquipmentName] == "" && QueryResults[tn, nReportEquipmentName] == "" || QueryResults[sn, nReportEquipmentName] == QueryResults[tn, nReportEquipmentName]))
                {
                    QueryResults[lngQueryResultsPointer, nReportEquipmentName] = sReportNoChange;
                }

                if (strMergeClaim == sCompareMerge && QueryResults[tn, nReportEquipmentName] != "" && QueryResults[sn, nReportEquipmentName] == "")
                {
                    // An equipment name only in the Target row becomes D with two FYI lines.
                    QueryResults[lngQueryResultsPointer, nReportEquipmentName] = sReportDelete;
                    strReportMessage[intReportMessages] = "Source Tag does not have an EQUIPMENT NAME.,FYI";
                    intReportMessages += 1;
                    strReportMessage[intReportMessages] = "Target Tag has an EQUIPMENT NAME. Associated Equipment Name will be removed from the Tag.,FYI";
                    intReportMessages += 1;
                }

                if (strMergeClaim == sCompareMerge && QueryResults[sn, nReportEquipmentName] != "" && QueryResults[tn, nReportEquipmentName] != "" && QueryResults[sn, nReportEquipmentName] != QueryResults[tn, nReportEquipmentName])
                {
                    // Different equipment names become U with two FYI lines.
                    QueryResults[lngQueryResultsPointer, nReportEquipmentName] = sReportUpdate;
                    strReportMessage[intReportMessages] = "Source Tag has an EQUIPMENT NAME.,FYI";
                    intReportMessages += 1;
                    strReportMessage[intReportMessages] = "Target Tag has a different EQUIPMENT NAME. If merged the Equipment Name will be updated.,FYI";
                    intReportMessages += 1;
                }

                if (strMergeClaim == sCompareMerge && QueryResults[sn, nReportEquipmentName] != "" && QueryResults[tn, nReportEquipmentName] == "")
                {
                    QueryResults[lngQueryResultsPointer, nReportEquipmentName] = sReportInsert;
                    strReportMessage[intReportMessages] = "Source Tag has an EQUIPMENT NAME.,FYI";
                    intReportMessages += 1;
                    // As with line numbers, the Target cell is already empty here, and
                    // bTargetExists alone decides the extra line.
                    if (bTargetExists && QueryResults[tn, nReportEquipmentName] == "")
                    {

                        // If target tag exists and has no name...
                        strReportMessage[intReportMessages] = "Target Tag does not have an EQUIPMENT NAME.,FYI";
                        intReportMessages += 1;
                    }

                    strReportMessage[intReportMessages] = "Merge source EQUIPMENT NAME with Tag.,Recommendation";
                    intReportMessages += 1;
                    strReportMessage[intReportMessages] = "Source Tag Equipment Name will be inserted.,FYI";
                    intReportMessages += 1;
                }

                //  ---------------------------------- Write Detailed to disk ---------------------------------
                Program.main.Status("RSLT:  Write Detailed findings to file for tag " + QueryResults[sn, 6]);
                // FileOpen with file number 1 appends to Detailed.csv in the current working
                // directory and creates the file if it is missing. Every row is written as one
                // comma-joined line of columns 0 to 31. This is why the fetchers turn commas into
                // dashes and CRLF pairs into spaces in text columns.
                FileSystem.FileOpen(1, "Detailed.csv", OpenMode.Append, OpenAccess.Default, OpenShare.Default, -1);
                // The rows written are Source, OtherProj, Target and Finding. The Finding row at
                // lngQueryResultsPointer is written only when it falls inside this count.
                var loopTo12 = lngNumberOfSourceRows + lngNumberOfOtherRows + lngNumberOfTargetRows + lngNumberOfFindingRows - 1;
                for (lngLoopCounter = 0; lngLoopCounter <= loopTo12; lngLoopCounter++)
                {
                    FileSystem.PrintLine(1, QueryResults[lngLoopCounter, 0] + "," + 
                                            QueryResults[lngLoopCounter, 1] + "," + 
                                            QueryResults[lngLoopCounter, 2] + "," + 
                                            QueryResults[lngLoopCounter, 3] + "," + 
                                            QueryResults[lngLoopCounter, 4] + "," + 
                                            QueryResults[lngLoopCounter, 5] + "," + 
                                            QueryResults[lngLoopCounter, 6] + "," + 
                                            QueryResults[lngLoopCounter, 7] + "," + 
                                            QueryResults[lngLoopCounter, 8] + "," + 
                                            QueryResults[lngLoopCounter, 9] + "," + 
                                            QueryResults[lngLoopCounter, 10] + "," + 
                                            QueryResults[lngLoopCounter, 11] + "," + 
                                            QueryResults[lngLoopCounter, 12] + "," + 
                                            QueryResults[lngLoopCounter, 13] + "," + 
                                            QueryResults[lngLoopCounter, 14] + "," + 
                                            QueryResults[lngLoopCounter, 15] + "," + 
                                            QueryResults[lngLoopCounter, 16] + "," + 
                                            QueryResults[lngLoopCounter, 17] + "," + 
                                            QueryResults[lngLoopCounter, 18] + "," + 
                                            QueryResults[lngLoopCounter, 19] + "," + 
                                            QueryResults[lngLoopCounter, 20] + "," + 
                                            QueryResults[lngLoopCounter, 21] + "," + 
                                            QueryResults[lngLoopCounter, nReportDPWiring] + "," + 
                                            QueryResults[lngLoopCounter, nReportEXTWiring] + "," + 
                                            QueryResults[lngLoopCounter, nReportControlSystem] + "," + 
                                            QueryResults[lngLoopCounter, 25] + "," + 
                                            QueryResults[lngLoopCounter, 26] + "," + 
                                            QueryResults[lngLoopCounter, 27] + "," + 
                                            QueryResults[lngLoopCounter, 28] + "," + 
                                            QueryResults[lngLoopCounter, nReportGeneralSignal] + "," + 
                                            QueryResults[lngLoopCounter, nReportLineNumber] + "," + 
                                            QueryResults[lngLoopCounter, nReportEquipmentName]);
                }

                // Two blank lines separate one tag's block from the next in the appended file.
                FileSystem.PrintLine(1, "");
                FileSystem.PrintLine(1, "");
                FileSystem.FileClose(1);

                // ------------------------------------------------------
                // Revision Mismatch Checker
                // If the source rev exceeds the as built rev by 2 or more, ALERT
                if (strMergeClaim == sCompareMerge && lngNumberOfTargetRows > 0)
                {

                    // Do the Revision Mismatch test
                    Program.main.Status("RSLT:  Checking to see whether Source rev exceeds AsBuilt rev by 2 or more for " + QueryResults[sn, 6] + "...");
                    // vTemp and vTemp2 end up holding the highest revision digits found in the
                    // Source rows and in the Target rows.
                    string vTemp;
                    vTemp = "";
                    string vTemp2;
                    vTemp2 = "";
                    int i;
                    int j;

                    // First, convert the "title blocks" to straight numbers
                    var loopTo13 = lngNumberOfSourceRows + lngNumberOfOtherRows + lngNumberOfTargetRows;
                    // Column 10 of every row is replaced by the leading digits of its rev_no. For
                    // example, 12A gives 12, and A2 gives empty because the scan stops at the
                    // first character that is not a digit. The bound is inclusive, so the row just
                    // after the Target rows is rewritten too.
                    for (i = 0; i <= loopTo13; i++)
                    {
                        if (QueryResults[i, 11] != "" && QueryResults[i, 11] != " ")
                        {
                            vTemp2 = "";
                            vTemp = QueryResults[i, 11];
                            var loopTo14 = vTemp.Length;
                            for (j = 1; j <= loopTo14; j++)
                            {
                                // Information.IsNumeric is applied to each single character taken
                                // with clsGlobal.Mid, starting at position 1.
                                if (Information.IsNumeric(clsGlobal.Mid(vTemp, j, 1)))
                                {
                                    vTemp2 = vTemp2 + clsGlobal.Mid(vTemp, j, 1);
                                }
                                else
                                {
                                    break;
                                }
                            }

                            QueryResults[i, 10] = vTemp2;
                        }
                        else
                        {
                            // A row without a rev_no gets an empty column 10, which
                            // IsHigherRevision never chooses as the highest.
                            QueryResults[i, 10] = "";
                        }
                    }

                    // Find the highest source and target revision numbers
                    vTemp = "";
                    vTemp2 = "";
                    var loopTo15 = lngNumberOfSourceRows - 1;
                    for (i = 0; i <= loopTo15; i++)
                    {
                        // IsHigherRevision compares numerically, so Source digits 3, 12 and 9 give
                        // 12 rather than the text maximum 9.
                        if (IsHigherRevision(QueryResults[i, 10], vTemp))
                            vTemp = QueryResults[i, 10];
                    }

                    var loopTo16 = lngNumberOfSourceRows + lngNumberOfOtherRows + lngNumberOfTargetRows - 1;
                    for (i = lngNumberOfSourceRows + lngNumberOfOtherRows; i <= loopTo16; i++)
                    {
                        if (IsHigherRevision(QueryResults[i, 10], vTemp2))
                            vTemp2 = QueryResults[i, 10];
                    }

                    // Both must be valid
                    if (vTemp2 != "" && vTemp != "")
                    {

                        // The highest revision number in source
                        int revDifference = Convert.ToInt16(vTemp) - Convert.ToInt16(vTemp2);
                        // For example, a highest Source revision of 5 and a highest Target
                        // revision of 2 give 3. That is at least 2, so the intermediate revisions
                        // 3 and 4 are looked for. Convert.ToInt16 throws for values above 32767,
                        // and the empty catch then ends the method.
                        if (revDifference >= 2)
                        {
                            // it does. is appended to the status line set above, completing its
                            // question for the log.
                            Program.main.Append("it does.");
                            strReportMessage[intReportMessages] = "The highest revision in the Source project is higher than the highest revision in AsBuilt by " + revDifference + ".,FYI";
                            intReportMessages += 1;

                            // Now check to see which intermediate revs exist.
                            // Look in the Source project first.  If they exist there the user can
                            // fix it during merge (tag may have been over-revved in both cases)
                            bool bolMissingRevExists;
                            bolMissingRevExists = false;
                            var loopTo17 = Convert.ToInt16(vTemp) - 1;
                            // Each intermediate number j from Target + 1 to Source - 1 is looked
                            // for as exact rev_no text in the Source rows. The first number not
                            // found stops the search with bolMissingRevExists false, and it stays
                            // true only when every intermediate number was found. The inner bound
                            // is inclusive, so the first row after the Source rows is read too.
                            for (j = Convert.ToInt16(vTemp2) + 1; j <= loopTo17; j++)
                            {
                                bolMissingRevExists = false;
                                var loopTo18 = lngNumberOfSourceRows;
                                for (i = 0; i <= loopTo18; i++)
                                {
                                    if (QueryResults[i, 11] == j.ToString())
                                        bolMissingRevExists = true;
                                }

                                if (!bolMissingRevExists)
                                {
                                    // stop at the first missing revision
                                    break;
                                }
                            }

                            // When an intermediate revision is missing from Source, the OtherProj
                            // rows are searched next to decide which warnings follow.
                            if (!bolMissingRevExists)
                            {
                                strReportMessage[intReportMessages] = "The intermediate revision(s) don't exist in the Source project,Warning";
                                intReportMessages += 1;

                                // Check to see if the missing revisions exist in *other* projects.  If they don't it could
                                // indicate that someone used the wrong revision number (or had
                                // neglected to claim the tag prior)
                                if (lngNumberOfOtherRows > 0)
                                {
                                    // This repeats the same search over the OtherProj rows only,
                                    // from index lngNumberOfSourceRows to lngNumberOfSourceRows +
                                    // lngNumberOfOtherRows - 1.
                                    bolMissingRevExists = false;
                                    var loopTo19 = Convert.ToInt16(vTemp) - 1;
                                    for (j = Convert.ToInt16(vTemp2) + 1; j <= loopTo19; j++)
                                    {
                                        bolMissingRevExists = false;
                                        var loopTo20 = lngNumberOfSourceRows + lngNumberOfOtherRows - 1;
                                        for (i = lngNumberOfSourceRows; i <= loopTo20; i++)
                                        {
                                            if (QueryResults[i, 11] == j.ToString())
                                                bolMissingRevExists = true;
                                        }

                                        if (!bolMissingRevExists)
                                        {
                                            // stop at the first missing revision
                                            break;
                                        }
                                    }

                                    if (!bolMissingRevExists)
                                    {
                                        strReportMessage[intReportMessages] = "and the other projects with that tag don't have the missing AsBuilt revisions.,Warning";
                                        intReportMessages += 1;
                                        strReportMessage[intReportMessages] = "It appears the Source project may have used incorrect AsBuilt revision(s).,Warning";
                                        intReportMessages += 1;
                                    }
                                    else
                                    {
                                        // These three lines follow when every intermediate
                                        // revision was found in some other project's rows.
                                        strReportMessage[intReportMessages] = "but they do exist in one or more other projects.  You may want to consider merging the tag,Warning";
                                        intReportMessages += 1;
                                        strReportMessage[intReportMessages] = " from other project(s) first.  See the Detailed findings report.,Warning";
                                        intReportMessages += 1;
                                        strReportMessage[intReportMessages] = "It appears the Source project used incorrect AsBuilt revision(s).,Warning";
                                        intReportMessages += 1;
                                    }
                                }
                                else
                                {
                                    // With no OtherProj rows there is nowhere else to look, so a
                                    // single warning ends the check.
                                    strReportMessage[intReportMessages] = "and there are no other projects with that tag in which to look for revisions.,Warning";
                                    intReportMessages += 1;
                                }
                            }
                            else
                            {
                                strReportMessage[intReportMessages] = "The intermediate revision(s) exist in the Source project.,Warning";
                                intReportMessages += 1;
                            }
                        }
                        // No problem shows up in the revs
                        else
                        {
                            Program.main.Append("it doesn't.");
                        }
                    }
                }

                // --------------------  Write Summary to disk
                Program.main.Status("RSLT:  Write Summary findings to file for tag " + QueryResults[sn, 6]);
                // Summary.csv receives the tag name from row 0 followed by each message. Because
                // every message already holds text,severity, every line has three columns.
                FileSystem.FileOpen(1, "Summary.csv", OpenMode.Append, OpenAccess.Default, OpenShare.Default, -1);
                if (intReportMessages == 0)
                {
                    // With no messages the tag still gets a No issues line, so every tag that
                    // reaches this point appears in the summary.
                    FileSystem.PrintLine(1, QueryResults[0, 6] + ",No issues.  Proceed ahead.");
                    FileSystem.PrintLine(1, "");
                }

                if (intReportMessages == 1)
                {
                    FileSystem.PrintLine(1, QueryResults[0, 6] + "," + strReportMessage[0]);
                    FileSystem.PrintLine(1, "");
                }

                if (intReportMessages > 1)
                {
                    // The first message always carries the tag name, so each block starts with an
                    // identifiable line.
                    FileSystem.PrintLine(1, QueryResults[0, 6] + "," + strReportMessage[0]);
                    var loopTo21 = intReportMessages - 1;
                    for (lngLoopCounter = 1; lngLoopCounter <= loopTo21; lngLoopCounter++)
                    {
                        // With ClearDuplicates checked, follow-on lines start with a comma and
                        // leave the tag column empty, so the tag name appears once per block.
                        if (mnuSettingsClearDuplicates.Checked)
                        {
                            // Have it on, print blank spaces
                            FileSystem.PrintLine(1, "," + strReportMessage[lngLoopCounter]);
                        }
                        else
                        {
                            FileSystem.PrintLine(1, QueryResults[0, 6] + "," + strReportMessage[lngLoopCounter]);
                        }
                    }

                    FileSystem.PrintLine(1, "");
                }

                FileSystem.FileClose(1);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Fetches the revision history of one component in the source project and appends one
        /// Source row per record at lngQueryResultsPointer, highest rev_id first. Text columns have
        /// commas turned into dashes, and service and loop service lose CRLF pairs, so each row
        /// stays one CSV line. Afterwards lngNumberOfSourceRevs is one less than the number of
        /// records, or 0 when there are none. No row is written when the query returns nothing.
        /// </summary>
        private void Q001(ref string strTagIDNumber, ref string strTagName)
        {
            int ePos = 0;
            try
            {
                bool withPrevYearData;
                withPrevYearData = false;
                string sqlerr;
                sqlerr = "";
                // The status line names the tag and the source project before the query runs, so a
                // slow query shows what it is waiting on.
                Program.main.Status("Q001:  Retrieving revision history for tag " + strTagName + " from project: " + strSourceProjectName);
                lngNumberQueries += 1;
                // strTagIDNumber and strSourceProjectID are spliced in as numbers. Spec sheet data
                // and revision are outer-joined, and rows come ordered by rev_id descending, so
                // the first row written holds the highest rev_id.
                strConnString = "SELECT component.cmpnt_id, " + "cmpnt_name, " + "revision.rev_id, " + "revision.rev_no, " + "revision.rev_desc, " + "revision.rev_date, " + "revision.rev_create_by, " + "loop.loop_name, " + "loop_serv, " + "old_cmpnt_name, " + "cmpnt_serv, " + "cmpnt_handle_desc, spec_udf_C205 " + "FROM component, spec_sheet_data, revision, loop, component_handle, add_spec1 " + "WHERE component.cmpnt_id = spec_sheet_data.cmpnt_id(+) " + "AND spec_sheet_data.dwg_id=revision.dwg_id(+) " + "AND component.cmpnt_id = " + strTagIDNumber + "AND component.eng_proj_id = " + strSourceProjectID + " " + "AND component.loop_id=loop.loop_id " + "AND component.cmpnt_handle_id = component_handle.cmpnt_handle_id(+) " + "AND component.cmpnt_id = add_spec1.cmpnt_id(+) " + "AND add_spec1.eng_proj_id = " + strSourceProjectID + " " + "ORDER BY revision.rev_id DESC";
                ePos = 1;
                // ePos 1 around Open makes a failure report through the Oracle branch of the
                // catch.
                recordset.Open(strConnString, frmConnect.con, ref withPrevYearData, ref sqlerr);
                ePos = 0;
                if (recordset.RecordCount() > 0)
                {
                    Program.main.Append(recordset.RecordCount() + " records");
                    recordset.MoveFirst();
                    do
                    {
                        // Columns 5 and 6 are read without a null check. The other fields fall
                        // back to an empty string when null.
                        QueryResults[lngQueryResultsPointer, 5] = recordset.Field(0, ref withPrevYearData, ref sqlerr).ToString();
                        QueryResults[lngQueryResultsPointer, 6] = recordset.Field(1, ref withPrevYearData, ref sqlerr).ToString();
                        if (recordset.Field(2, ref withPrevYearData, ref sqlerr) != null)
                            QueryResults[lngQueryResultsPointer, 10] = recordset.Field(2, ref withPrevYearData, ref sqlerr).ToString();
                        else
                            QueryResults[lngQueryResultsPointer, 10] = "";
                        // rev_no is trimmed so later comparisons and digit extraction do not see
                        // padding spaces.
                        if (recordset.Field(3, ref withPrevYearData, ref sqlerr) != null)
                            QueryResults[lngQueryResultsPointer, 11] = recordset.Field(3, ref withPrevYearData, ref sqlerr).ToString().Trim();
                        else
                            QueryResults[lngQueryResultsPointer, 11] = "";
                        // Only Source rows carry strMergeClaim in column 4. Target and OtherProj
                        // rows get N/A there.
                        QueryResults[lngQueryResultsPointer, 4] = strMergeClaim;
                        if (recordset.Field(4, ref withPrevYearData, ref sqlerr) != null)
                            QueryResults[lngQueryResultsPointer, 13] = recordset.Field(4, ref withPrevYearData, ref sqlerr).ToString().Replace(",", "-");
                        else
                            QueryResults[lngQueryResultsPointer, 13] = "";
                        // A present date that parses becomes a short date string, a blank or
                        // unparseable one becomes INVALID, and a missing field becomes empty.
                        // Information.IsDate in PrintResults treats INVALID as no date.
                        if (recordset.Field(5, ref withPrevYearData, ref sqlerr) != null)
                        {
                            if (!string.IsNullOrEmpty(recordset.Field(5, ref withPrevYearData, ref sqlerr).ToString()))
                            {
                                try
                                {
                                    QueryResults[lngQueryResultsPointer, 12] = Convert.ToDateTime(recordset.Field(5, ref withPrevYearData, ref sqlerr)).ToShortDateString();
                                }
                                catch
                                {
                                    QueryResults[lngQueryResultsPointer, 12] = "INVALID";
                                }
                            }
                            else
                                QueryResults[lngQueryResultsPointer, 12] = "INVALID";
                        }
                        else
                            QueryResults[lngQueryResultsPointer, 12] = "";
                        if (recordset.Field(6, ref withPrevYearData, ref sqlerr) != null)
                            QueryResults[lngQueryResultsPointer, 14] = recordset.Field(6, ref withPrevYearData, ref sqlerr).ToString();
                        else
                            QueryResults[lngQueryResultsPointer, 14] = "";
                        if (recordset.Field(7, ref withPrevYearData, ref sqlerr) != null)
                            QueryResults[lngQueryResultsPointer, 18] = recordset.Field(7, ref withPrevYearData, ref sqlerr).ToString();
                        else
                            QueryResults[lngQueryResultsPointer, 18] = "";
                        if (recordset.Field(8, ref withPrevYearData, ref sqlerr) != null)
                            QueryResults[lngQueryResultsPointer, 19] = recordset.Field(8, ref withPrevYearData, ref sqlerr).ToString().Replace(",", "-");
                        else
                            QueryResults[lngQueryResultsPointer, 19] = "";
                        // Old tag name is trimmed so the comparison with the Target row ignores
                        // trailing spaces.
                        if (recordset.Field(9, ref withPrevYearData, ref sqlerr) != null)
                            QueryResults[lngQueryResultsPointer, 7] = recordset.Field(9, ref withPrevYearData, ref sqlerr).ToString().Trim();
                        else
                            QueryResults[lngQueryResultsPointer, 7] = "";
                        if (recordset.Field(10, ref withPrevYearData, ref sqlerr) != null)
                            QueryResults[lngQueryResultsPointer, 9] = recordset.Field(10, ref withPrevYearData, ref sqlerr).ToString().Replace(",", "-");
                        else
                            QueryResults[lngQueryResultsPointer, 9] = "";
                        if (recordset.Field(11, ref withPrevYearData, ref sqlerr) != null)
                            QueryResults[lngQueryResultsPointer, 8] = recordset.Field(11, ref withPrevYearData, ref sqlerr).ToString().Replace(",", "-");
                        else
                            QueryResults[lngQueryResultsPointer, 8] = "";
                        // Column 28 is spec_udf_C205, which PrintResults reads only from the first
                        // Source row.
                        if (recordset.Field(12, ref withPrevYearData, ref sqlerr) != null)
                            QueryResults[lngQueryResultsPointer, 28] = recordset.Field(12, ref withPrevYearData, ref sqlerr).ToString().Replace(",", "-");
                        else
                            QueryResults[lngQueryResultsPointer, 28] = "";
                        // Source is always SOURCE
                        QueryResults[lngQueryResultsPointer, 0] = "Source";
                        // Each row repeats the project name and ID. RemoveDuplicatesFromTheArray
                        // can later blank the repeats within one run.
                        QueryResults[lngQueryResultsPointer, 2] = strSourceProjectName;
                        QueryResults[lngQueryResultsPointer, 1] = strSourceProjectID;
                        QueryResults[lngQueryResultsPointer, 3] = "";

                        // The run date goes in column 26 in yyyy-MM-dd form, which keeps it
                        // sortable as text in the CSV.
                        QueryResults[lngQueryResultsPointer, 26] = DateTime.Now.ToString("yyyy-MM-dd");
                        QueryResults[lngQueryResultsPointer, 27] = "";

                        // Get rid of line break chars
                        QueryResults[lngQueryResultsPointer, 9] = QueryResults[lngQueryResultsPointer, 9].Replace("\r\n", " ");
                        QueryResults[lngQueryResultsPointer, 19] = QueryResults[lngQueryResultsPointer, 19].Replace("\r\n", " ");

                        // Advance to the next row
                        lngQueryResultsPointer += 1;
                        recordset.MoveNext();
                    }
                    while (!recordset.EOF());
                    // For example, four records give lngNumberOfSourceRevs 3.
                    lngNumberOfSourceRevs = recordset.RecordCount() - 1;
                }
                else
                {
                    Program.main.Append("No records");
                    lngNumberOfSourceRevs = 0;
                }

                recordset.Close();
            }
            catch (Exception e)
            {
                // ePos 1 means Open failed, and the trimmed Err text goes to Status. A failure
                // while reading leaves the rows already written in place, with the pointer
                // advanced past them.
                switch (ePos)
                {
                    case 1:
                    {
                        Program.main.Status("Q001:  Failed.  Oracle reports: " + Information.Err().Description);
                        break;
                    }

                    default:
                    {
                        Program.main.Status("Q001:  Error: " + e.Message);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Runs the same fetch as Q001 for the target project and writes Target rows with N/A in
        /// column 4. When no records come back it still writes one placeholder Target row with
        /// columns 5 to 31 empty and advances the pointer. PrintResults then finds a Target row at
        /// lngNumberOfSourceRows + lngNumberOfOtherRows and reads its empty tag name as the tag
        /// being absent from the target.
        /// </summary>
        private void Q002(ref string strTagIDNumber, ref string strTagName)
        {
            int ePos = 0;
            try
            {
                var withPrevYearData = default(bool);
                string sqlerr = "";

                Program.main.Status("Q002:  Retrieving revision history for tag " + strTagName + " from project: " + strTargetProjectName);
                lngNumberQueries += 1;
                // The statement matches Q001 except that the target project ID replaces the source
                // one in both the component and add_spec1 conditions.
                strConnString = "SELECT component.cmpnt_id, " + "cmpnt_name, " + "revision.rev_id, " + "revision.rev_no, " + "revision.rev_desc, " + "revision.rev_date, " + "revision.rev_create_by, " + "loop.loop_name, " + "loop_serv, " + "old_cmpnt_name, " + "cmpnt_serv, " + "cmpnt_handle_desc, spec_udf_C205 " + "FROM component, spec_sheet_data, revision, loop, component_handle, add_spec1 " + "WHERE component.cmpnt_id = spec_sheet_data.cmpnt_id(+) " + "AND spec_sheet_data.dwg_id=revision.dwg_id(+) " + "AND component.cmpnt_id = " + strTagIDNumber + " " + "AND component.eng_proj_id = " + strTargetProjectID + " " + "AND component.loop_id=loop.loop_id " + "AND component.cmpnt_handle_id = component_handle.cmpnt_handle_id(+) " + "AND component.cmpnt_id = add_spec1.cmpnt_id(+) " + "AND add_spec1.eng_proj_id = " + strTargetProjectID + " " + "ORDER BY revision.rev_id DESC";
                ePos = 1;
                recordset.Open(strConnString, frmConnect.con, ref withPrevYearData, ref sqlerr);
                ePos = 0;
                if (recordset.RecordCount() > 0)
                {
                    Program.main.Append(recordset.RecordCount() + " records");
                    recordset.MoveFirst();
                    do
                    {
                        // As in Q001, columns 5 and 6 are read without a null check, and every
                        // later field falls back to an empty string.
                        QueryResults[lngQueryResultsPointer, 5] = recordset.Field(0, ref withPrevYearData, ref sqlerr).ToString();
                        QueryResults[lngQueryResultsPointer, 6] = recordset.Field(1, ref withPrevYearData, ref sqlerr).ToString();
                        if (recordset.Field(2, ref withPrevYearData, ref sqlerr) != null)
                            QueryResults[lngQueryResultsPointer, 10] = recordset.Field(2, ref withPrevYearData, ref sqlerr).ToString();
                        else
                            QueryResults[lngQueryResultsPointer, 10] = "";
                        if (recordset.Field(3, ref withPrevYearData, ref sqlerr) != null)
                            QueryResults[lngQueryResultsPointer, 11] = recordset.Field(3, ref withPrevYearData, ref sqlerr).ToString().Trim();
                        else
                            QueryResults[lngQueryResultsPointer, 11] = "";
                        if (recordset.Field(4, ref withPrevYearData, ref sqlerr) != null)
                            QueryResults[lngQueryResultsPointer, 13] = recordset.Field(4, ref withPrevYearData, ref sqlerr).ToString().Replace(",", "-");
                        else
                            QueryResults[lngQueryResultsPointer, 13] = "";
                        if (recordset.Field(5, ref withPrevYearData, ref sqlerr) != null)
                        {
                            if (!string.IsNullOrEmpty(recordset.Field(5, ref withPrevYearData, ref sqlerr).ToString()))
                            {
                                try
                                {
                                    QueryResults[lngQueryResultsPointer, 12] = Convert.ToDateTime(recordset.Field(5, ref withPrevYearData, ref sqlerr)).ToShortDateString();
                                }
                                catch
                                {
                                    QueryResults[lngQueryResultsPointer, 12] = "INVALID";
                                }
                            }
                            else
                                QueryResults[lngQueryResultsPointer, 12] = "INVALID";
                        }
                        else
                            QueryResults[lngQueryResultsPointer, 12] = "";

                        ePos = 0;
                        if (recordset.Field(6, ref withPrevYearData, ref sqlerr) != null)
                            QueryResults[lngQueryResultsPointer, 14] = recordset.Field(6, ref withPrevYearData, ref sqlerr).ToString();
                        else
                            QueryResults[lngQueryResultsPointer, 14] = "";
                        if (recordset.Field(7, ref withPrevYearData, ref sqlerr) != null)
                            QueryResults[lngQueryResultsPointer, 18] = recordset.Field(7, ref withPrevYearData, ref sqlerr).ToString();
                        else
                            QueryResults[lngQueryResultsPointer, 18] = "";
                        if (recordset.Field(8, ref withPrevYearData, ref sqlerr) != null)
                            QueryResults[lngQueryResultsPointer, 19] = recordset.Field(8, ref withPrevYearData, ref sqlerr).ToString().Replace(",", "-");
                        else
                            QueryResults[lngQueryResultsPointer, 19] = "";
                        if (recordset.Field(9, ref withPrevYearData, ref sqlerr) != null)
                            QueryResults[lngQueryResultsPointer, 7] = recordset.Field(9, ref withPrevYearData, ref sqlerr).ToString().Trim();
                        else
                            QueryResults[lngQueryResultsPointer, 7] = "";
                        if (recordset.Field(10, ref withPrevYearData, ref sqlerr) != null)
                            QueryResults[lngQueryResultsPointer, 9] = recordset.Field(10, ref withPrevYearData, ref sqlerr).ToString().Replace(",", "-");
                        else
                            QueryResults[lngQueryResultsPointer, 9] = "";
                        if (recordset.Field(11, ref withPrevYearData, ref sqlerr) != null)
                            QueryResults[lngQueryResultsPointer, 8] = recordset.Field(11, ref withPrevYearData, ref sqlerr).ToString().Replace(",", "-");
                        else
                            QueryResults[lngQueryResultsPointer, 8] = "";
                        if (recordset.Field(12, ref withPrevYearData, ref sqlerr) != null)
                            QueryResults[lngQueryResultsPointer, 28] = recordset.Field(12, ref withPrevYearData, ref sqlerr).ToString().Replace(",", "-");
                        else
                            QueryResults[lngQueryResultsPointer, 28] = "";
                        // Target rows take the target project's ID and name, and their column 4 is
                        // N/A instead of the merge mode.
                        QueryResults[lngQueryResultsPointer, 0] = "Target";
                        QueryResults[lngQueryResultsPointer, 2] = strTargetProjectName;
                        QueryResults[lngQueryResultsPointer, 1] = strTargetProjectID;
                        QueryResults[lngQueryResultsPointer, 3] = "";
                        QueryResults[lngQueryResultsPointer, 4] = sReportNotApplicable;

                        QueryResults[lngQueryResultsPointer, 26] = DateTime.Now.ToString("yyyy-MM-dd");
                        QueryResults[lngQueryResultsPointer, 27] = "";

                        // Get rid of line break chars
                        QueryResults[lngQueryResultsPointer, 9] = QueryResults[lngQueryResultsPointer, 9].Replace("\r\n", " ");
                        QueryResults[lngQueryResultsPointer, 19] = QueryResults[lngQueryResultsPointer, 19].Replace("\r\n", " ");
                        lngQueryResultsPointer += 1;
                        recordset.MoveNext();
                    }
                    while (!recordset.EOF());
                    // As in Q001, the revision count is one less than the number of records read.
                    lngNumberOfTargetRevs = recordset.RecordCount() - 1;
                }
                else
                {
                    Program.main.Append("No records");
                    lngNumberOfTargetRevs = 0;
                    // The placeholder row carries the target project's ID and name, so
                    // Detailed.csv still shows which project was searched.
                    QueryResults[lngQueryResultsPointer, 0] = "Target";
                    QueryResults[lngQueryResultsPointer, 1] = strTargetProjectID;
                    QueryResults[lngQueryResultsPointer, 2] = strTargetProjectName;
                    QueryResults[lngQueryResultsPointer, 3] = sReportNotApplicable;
                    QueryResults[lngQueryResultsPointer, 4] = sReportNotApplicable;
                    // Columns 5 to 31 are blanked one by one so that no cell stays null. The == ""
                    // tests in PrintResults would treat a null cell as non-empty.
                    for (lngLoopCounter = 5; lngLoopCounter <= 31; lngLoopCounter++)
                        QueryResults[lngQueryResultsPointer, lngLoopCounter] = "";
                    lngQueryResultsPointer += 1;
                }

                recordset.Close();
            }
            catch (Exception e)
            {
                switch (ePos)
                {
                    case 1:
                    {
                        // As in Q001, only a failure inside Open reports the Oracle text. Rows
                        // already written stay in place.
                        Program.main.Status("Q002:  Failed.  Oracle reports: " + Information.Err().Description);
                        break;
                    }

                    default:
                    {
                        Program.main.Status("Q002:  Error: " + e.Message);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// For every Source, OtherProj and Target row, sets column 23 to Yes when the row's project
        /// has wiring through a panel whose panel_category_id is not 4 on a component whose name
        /// contains the tag name. Otherwise ClaimedWiring decides between No and Not Claimed. Rows
        /// without a tag name get No without a query.
        /// </summary>
        private void Q003()
        {
            // Check to see if the tag has wiring beyond the device panel
            int ePos = 0;
            try
            {
                var withPrevYearData = default(bool);
                string sqlerr = "";

                var loopTo = lngNumberOfSourceRows + lngNumberOfOtherRows + lngNumberOfTargetRows - 1;
                for (lngLoopCounter = 0; lngLoopCounter <= loopTo; lngLoopCounter++)
                {
                    // The tag name is trimmed before it goes into the LIKE pattern, so padding
                    // does not stop a match.
                    strTagNo = QueryResults[lngLoopCounter, 6].Trim();
                    strProjectID = QueryResults[lngLoopCounter, 1];
                    strProjectName = QueryResults[lngLoopCounter, 2];
                    // No tag name, no wiring
                    if (strTagNo == "")
                    {
                        QueryResults[lngLoopCounter, nReportEXTWiring] = sReportWiringNotExists;
                    }
                    else
                    {
                        Program.main.Status("Q003:  Check for wiring on tag " + strTagNo + " in project: " + strProjectName + "...");
                        lngNumberQueries += 1;
                        // SELECT UNIQUE returns each matching component name once. Only whether
                        // any row exists is used.
                        strConnString = "SELECT UNIQUE component.cmpnt_name " + "FROM component, wire_group, wire_terminal, panel " + "WHERE component.cmpnt_id = wire_group.cmpnt_id " + "AND wire_group.wire_group_id=wire_terminal.wire_group_id " + "AND wire_terminal.panel_id=panel.panel_id " + "AND component.eng_proj_id=" + strProjectID + " " + "AND panel.panel_category_id<>4 " + "AND component.cmpnt_name like '%" + EscapeSqlLiteral(strTagNo) + "%'";
                        ePos = 1;
                        recordset.Open(strConnString, frmConnect.con, ref withPrevYearData, ref sqlerr);
                        ePos = 0;
                        if (recordset.RecordCount() > 0)
                        {
                            Program.main.Append("Tag has wiring.");
                            QueryResults[lngLoopCounter, nReportEXTWiring] = sReportWiringExists;
                        }
                        else
                        {
                            // Check for claimed wiring
                            if (!ClaimedWiring(strTagNo, strProjectID) && strProjectID != "0")
                            {
                                Program.main.Append("Tag has no claimed wiring.");
                                QueryResults[lngLoopCounter, nReportEXTWiring] = sReportWiringNotClaimed;
                            }
                            else
                            {
                                Program.main.Append("Tag has no EXT wiring.");
                                QueryResults[lngLoopCounter, nReportEXTWiring] = sReportWiringNotExists;
                            }
                        }

                        // The shared recordset is closed only after ClaimedWiring has run on its
                        // own recordset.
                        recordset.Close();
                    }
                }
            }
            catch (Exception e)
            {
                // A failure stops the loop at the current row and leaves column 23 of later rows
                // as it was.
                switch (ePos)
                {
                    case 1:
                    {
                        Program.main.Status("Q003:  Failed.  Oracle reports: " + Information.Err().Description);
                        break;
                    }

                    default:
                    {
                        Program.main.Status("Q003:  Error: " + e.Message);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// For each row with a component ID, reads spec_form_cnum and spec_name from the first
        /// record of a join through spec_sheet_data, drawing and the revision matching the
        /// drawing's rev_id. The values go in columns 16 and 17, and both are empty when nothing
        /// matches. Unlike cmdGetTags, revision is joined without (+), so a drawing with no
        /// matching revision gives no form.
        /// </summary>
        private void Q004()
        {
            // Retrieve the spec_form
            int ePos = 0;
            try
            {
                var withPrevYearData = default(bool);
                string sqlerr = "";

                var loopTo = lngNumberOfSourceRows + lngNumberOfOtherRows + lngNumberOfTargetRows - 1;
                for (lngLoopCounter = 0; lngLoopCounter <= loopTo; lngLoopCounter++)
                {
                    // The component ID drives this query. Rows with an empty column 5, such as the
                    // placeholder Target row, get empty form cells without a query.
                    strTagID = QueryResults[lngLoopCounter, 5].Trim();
                    strTagNo = QueryResults[lngLoopCounter, 6].Trim();
                    strProjectID = QueryResults[lngLoopCounter, 1];
                    strProjectName = QueryResults[lngLoopCounter, 2];
                    // No tag ID, no spec form
                    if (strTagID == "")
                    {
                        QueryResults[lngLoopCounter, 16] = "";
                        QueryResults[lngLoopCounter, 17] = "";
                    }
                    else
                    {
                        Program.main.Status("Q004:  Check spec_form for tag " + strTagNo + " in project: " + strProjectName + "...");
                        lngNumberQueries += 1;
                        strConnString = "SELECT spec_form.spec_form_cnum, " + "spec_form.spec_name " + "FROM component, spec_sheet_data, drawing, Revision, spec_form " + "WHERE component.cmpnt_id = spec_sheet_data.cmpnt_id " + "AND spec_sheet_data.dwg_id=drawing.dwg_id " + "AND spec_sheet_data.spec_form_id=spec_form.spec_form_id " + "AND revision.rev_id=drawing.rev_id " + "AND revision.dwg_id=drawing.dwg_id " + "AND component.eng_proj_id=" + strProjectID + " " + "AND component.cmpnt_id=" + strTagID;
                        ePos = 1;
                        recordset.Open(strConnString, frmConnect.con, ref withPrevYearData, ref sqlerr);
                        ePos = 0;
                        if (recordset.RecordCount() > 0)
                        {
                            string dummy;
                            if (recordset.Field(0, ref withPrevYearData, ref sqlerr) != null)
                            {
                                dummy = recordset.Field(0, ref withPrevYearData, ref sqlerr).ToString();
                            }
                            else
                                dummy = "";
                            string dummy2;
                            if (recordset.Field(1, ref withPrevYearData, ref sqlerr) != null)
                            {
                                dummy2 = recordset.Field(0, ref withPrevYearData, ref sqlerr).ToString();
                            }
                            else
                                dummy2 = "";
                            Program.main.Append("form " + dummy + ", " + dummy2);

                            // Column 16 keeps the trimmed form number, which is empty when the
                            // field held only spaces. PrintResults compares it with values such as
                            // 901 and 902.
                            if (recordset.Field(0, ref withPrevYearData, ref sqlerr) != null)
                            {
                                strDummy = recordset.Field(0, ref withPrevYearData, ref sqlerr).ToString().Trim();
                                if (strDummy != "")
                                {
                                    QueryResults[lngLoopCounter, 16] = strDummy;
                                }
                                else
                                {
                                    QueryResults[lngLoopCounter, 16] = "";
                                }
                            }
                            else
                            {
                                QueryResults[lngLoopCounter, 16] = "";
                            }

                            // Commas in the spec name become dashes so the name stays one CSV
                            // field.
                            if (recordset.Field(1, ref withPrevYearData, ref sqlerr) != null)
                                QueryResults[lngLoopCounter, 17] = recordset.Field(1, ref withPrevYearData, ref sqlerr).ToString().Replace(",", "-");
                            else
                                QueryResults[lngLoopCounter, 17] = "";
                        }
                        else
                        {
                            Program.main.Append("no spec form attached.");
                            QueryResults[lngLoopCounter, 16] = "";
                            QueryResults[lngLoopCounter, 17] = "";
                        }

                        recordset.Close();
                    }
                }
            }
            catch (Exception e)
            {
                switch (ePos)
                {
                    case 1:
                    {
                        Program.main.Status("Q004:  Failed.  Oracle reports: " + Information.Err().Description);
                        break;
                    }

                    default:
                    {
                        Program.main.Status("Q004:  Error: " + e.Message);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// For each row with a loop name in column 18, reads revisions of that loop's drawings
        /// ordered by rev_no descending and keeps the first record's rev_no and description in
        /// columns 20 and 21. The loop is matched by name only, with no project condition, so every
        /// project's loop with that name contributes.
        /// </summary>
        private void Q005()
        {
            // Retrieve the loop revision
            int ePos = 0;
            try
            {
                var withPrevYearData = default(bool);
                string sqlerr = "";

                var loopTo = lngNumberOfSourceRows + lngNumberOfOtherRows + lngNumberOfTargetRows - 1;
                for (lngLoopCounter = 0; lngLoopCounter <= loopTo; lngLoopCounter++)
                {
                    // The loop name is trimmed before use, so a name of only spaces counts as no
                    // loop.
                    strLoopNo = QueryResults[lngLoopCounter, 18].Trim();
                    strProjectID = QueryResults[lngLoopCounter, 1];
                    strProjectName = QueryResults[lngLoopCounter, 2];
                    // No loop, no loop revision
                    if (strLoopNo == "")
                    {
                        QueryResults[lngLoopCounter, 20] = "";
                        QueryResults[lngLoopCounter, 21] = "";
                    }
                    else
                    {
                        Program.main.Status("Q005:  Retrieve loop_rev info for loop " + strLoopNo + " in project: " + strProjectName + "...");
                        lngNumberQueries += 1;
                        // Only drawings with dwg_id above 0 in loop_drawing are considered. The
                        // name goes through EscapeSqlLiteral because it sits inside quotes.
                        strConnString = "SELECT revision.rev_no, revision.rev_desc FROM loop, loop_drawing, drawing, revision WHERE loop.loop_id = loop_drawing.loop_id AND drawing.dwg_id=loop_drawing.dwg_id AND revision.dwg_id=drawing.dwg_id AND loop_drawing.dwg_id>0 AND loop.loop_name = '" + EscapeSqlLiteral(strLoopNo) + "' ORDER BY revision.rev_no DESC";
                        ePos = 1;
                        recordset.Open(strConnString, frmConnect.con, ref withPrevYearData, ref sqlerr);
                        ePos = 0;
                        if (recordset.RecordCount() > 0)
                        {
                            // Only the first record is read, which the ORDER BY makes the highest
                            // rev_no.
                            if (recordset.Field(0, ref withPrevYearData, ref sqlerr) != null)
                                QueryResults[lngLoopCounter, 20] = recordset.Field(0, ref withPrevYearData, ref sqlerr).ToString();
                            else
                                QueryResults[lngLoopCounter, 20] = "";
                            string dummyLoopRevDesc;
                            if (recordset.Field(1, ref withPrevYearData, ref sqlerr) != null)
                            {
                                QueryResults[lngLoopCounter, 21] = recordset.Field(1, ref withPrevYearData, ref sqlerr).ToString().Replace(",", "-");
                                dummyLoopRevDesc = recordset.Field(1, ref withPrevYearData, ref sqlerr).ToString();
                            }
                            else
                            {
                                QueryResults[lngLoopCounter, 21] = "";
                                dummyLoopRevDesc = "";
                            }

                            Program.main.Append("rev " + QueryResults[lngLoopCounter, 20] + ", " + dummyLoopRevDesc);
                        }
                        else
                        {
                            Program.main.Append("no rev history.");
                            QueryResults[lngLoopCounter, 18] = "";
                            QueryResults[lngLoopCounter, 19] = "";
                        }

                        recordset.Close();
                    }
                }
            }
            catch (Exception e)
            {
                switch (ePos)
                {
                    case 1:
                    {
                        Program.main.Status("Q005:  Failed.  Oracle reports: " + Information.Err().Description);
                        break;
                    }

                    default:
                    {
                        Program.main.Status("Q005:  Error: " + e.Message);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// For each row with a rev_no, looks up spec_file_main for the tag name and revision in the
        /// row's project, then looks for that file under
        /// Program.main.dlgConnect.strSpecsheetArchiveFilePath. Column 15 ends as GOOD with the
        /// file found, BROKEN with the pattern tried, No archive link recorded., Bad File Path,
        /// Archive not checked, N/A for the NTLT database, or empty without a revision.
        /// PrintResults matches the BROKEN prefix and the No archive link recorded. text exactly,
        /// so these strings must stay in step.
        /// </summary>
        private void Q006()
        {
            // Retrieve the spec archive file name
            try
            {
                var withPrevYearData = default(bool);
                string sqlerr = "";

                var loopTo = lngNumberOfSourceRows + lngNumberOfOtherRows + lngNumberOfTargetRows - 1;
                for (lngLoopCounter = 0; lngLoopCounter <= loopTo; lngLoopCounter++)
                {
                    strTagNo = QueryResults[lngLoopCounter, 6].Trim();
                    // strRevNo is taken untrimmed for the query, and only the emptiness test below
                    // trims it.
                    strRevNo = QueryResults[lngLoopCounter, 11];
                    strProjectID = QueryResults[lngLoopCounter, 1];
                    strProjectName = QueryResults[lngLoopCounter, 2];
                    // No revision, no archive
                    if (strRevNo.Trim() == "")
                    {
                        QueryResults[lngLoopCounter, 15] = "";
                    }
                    else if (frmConnect.strDatabaseName == "NTLT")
                    {
                        // When connected to NTLT the archive is not checked, and column 15 becomes
                        // N/A without a query.
                        QueryResults[lngLoopCounter, 15] = sReportNotApplicable;
                    }
                    else
                    {
                        Program.main.Status("Q006:  Retrieve archive file for tag " + strTagNo + " in project: " + strProjectName + "...");
                        lngNumberQueries += 1;
                        // The tag name and revision are matched exactly and go through
                        // EscapeSqlLiteral since both sit inside quotes.
                        strConnString = "SELECT spec_revision_store.spec_file_main " + "FROM   component, spec_sheet_data, spec_revision_store " + "WHERE  component.cmpnt_id = spec_sheet_data.cmpnt_id " + "AND    spec_sheet_data.dwg_id=spec_revision_store.dwg_id " + "AND    component.eng_proj_id = " + strProjectID + " " + "AND    component.cmpnt_name = '" + EscapeSqlLiteral(strTagNo) + "' " + "AND    spec_revision_store.rev_no = '" + EscapeSqlLiteral(strRevNo) + "'";
                        // withPrevYearData doubles as a local failure flag in this loop. A true
                        // value after Open, whether set by the catch or left by Open, skips the
                        // row and resets the flag for the next one.
                        withPrevYearData = false;
                        try
                        {
                            recordset.Open(strConnString, frmConnect.con, ref withPrevYearData, ref sqlerr);
                        }
                        catch (Exception)
                        {
                            // An exception from Open is handled per row, so one failing query does
                            // not stop the rows after it.
                            withPrevYearData = true;
                            Program.main.Status("Q006:  Failed.  Oracle reports: " + Information.Err().Description);
                            QueryResults[lngLoopCounter, 15] = "Archive not checked: Oracle call failed.";
                        }

                        if (withPrevYearData)
                        {
                            withPrevYearData = false;
                        }
                        else
                        {
                            if (recordset.RecordCount() > 0)
                            {
                                Program.main.Append("filename: " + Convert.ToString(recordset.Field(0, ref withPrevYearData, ref sqlerr)));

                                // Check system for file existence
                                if (recordset.Field(0, ref withPrevYearData, ref sqlerr) != null)
                                {
                                    withPrevYearData = false;
                                    try
                                    {
                                        // FileSystem.Dir returns the first file matching name.* or
                                        // an empty string when nothing matches. A path that makes
                                        // Dir throw is caught, recorded as Bad File Path, and the
                                        // recordset is closed there; continue then skips the Close
                                        // at the end of the iteration.
                                        strDummy = FileSystem.Dir(Program.main.dlgConnect.strSpecsheetArchiveFilePath + recordset.Field(0, ref withPrevYearData, ref sqlerr).ToString() + ".*", FileAttribute.Normal);
                                    }
                                    catch
                                    {
                                        withPrevYearData = true;
                                        QueryResults[lngLoopCounter, 15] = "Bad File Path: " + Program.main.dlgConnect.strSpecsheetArchiveFilePath + recordset.Field(0, ref withPrevYearData, ref sqlerr).ToString() + "*";
                                        recordset.Close();
                                    }

                                    if (withPrevYearData)
                                    {
                                        withPrevYearData = false;
                                        continue;
                                    }

                                    // If no found file or file not archived
                                    if (strDummy == "")
                                    {

                                        // Is it a multi-page?
                                        strDummy = FileSystem.Dir(Program.main.dlgConnect.strSpecsheetArchiveFilePath + recordset.Field(0, ref withPrevYearData, ref sqlerr).ToString() + "-Page*", FileAttribute.Normal);

                                        // If it's a single document, it's broken
                                        if (strDummy == "")
                                        {
                                            Program.main.Append("link is BROKEN.");
                                            // The BROKEN text keeps the full pattern tried, so
                                            // Detailed.csv shows which path was searched.
                                            QueryResults[lngLoopCounter, 15] = "BROKEN: " + Program.main.dlgConnect.strSpecsheetArchiveFilePath + recordset.Field(0, ref withPrevYearData, ref sqlerr).ToString() + ".*";
                                        }
                                        // If it's a multipage, you're okay
                                        else
                                        {
                                            Program.main.Append("link is GOOD.");
                                            QueryResults[lngLoopCounter, 15] = "GOOD: " + Program.main.dlgConnect.strSpecsheetArchiveFilePath + strDummy;
                                        }
                                    }
                                    else
                                    {
                                        Program.main.Append("link is GOOD.");
                                        QueryResults[lngLoopCounter, 15] = "GOOD: " + Program.main.dlgConnect.strSpecsheetArchiveFilePath + strDummy;
                                    }
                                }
                                else
                                {
                                    Program.main.Append("no spec archive recorded.");
                                    // A record whose file name field is null is reported the same
                                    // way as no record at all.
                                    QueryResults[lngLoopCounter, 15] = "No archive link recorded.";
                                }
                            }
                            else
                            {
                                Program.main.Append("no spec archive recorded.");
                                QueryResults[lngLoopCounter, 15] = "No archive link recorded.";
                            }

                            recordset.Close();
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Adds to strOtherProjects every project, other than the source, the target and any with
        /// eng_proj_id of 0 or less, that has a scope_item_relation row pointing at the given As
        /// Built component. Each entry records that project's ID and its project item ID.
        /// lngOtherProjects is only incremented here, so entries from earlier calls stay unless it
        /// is reset.
        /// </summary>
        private void Q007(ref string strTagIDNumber, ref string strProjID)
        {
            int ePos = 0;

            Program.main.Status("Q007:  Check to see if " + strTagNo + " is in other projects...");
            lngNumberQueries += 1;
            // strTagIDNumber is an As Built component ID matched against asbuilt_item_id1. The
            // source and target IDs are spliced in unquoted.
            strConnString = "SELECT eng_proj_id, proj_item_id1 " + "FROM scope_item_relation " + "WHERE asbuilt_item_id1=" + strTagIDNumber + " " + "AND eng_proj_id >0 " + "AND eng_proj_id <> " + strSourceProjectID + " " + "AND eng_proj_id <> " + strTargetProjectID;
            try
            {
                ePos = 1;
                var withPrevYearData = default(bool);
                string sqlerr = "";

                recordset.Open(strConnString, frmConnect.con, ref withPrevYearData, ref sqlerr);
                ePos = 0;
                if (recordset.RecordCount() > 0)
                {
                    Program.main.Append(recordset.RecordCount() + " other projects");
                    recordset.MoveFirst();
                    do
                    {
                        // These fields are read without null checks, and the ordinals follow the
                        // SELECT order.
                        strOtherProjects[lngOtherProjects, 0] = recordset.Field(0, ref withPrevYearData, ref sqlerr).ToString();
                        strOtherProjects[lngOtherProjects, 1] = recordset.Field(1, ref withPrevYearData, ref sqlerr).ToString();
                        lngOtherProjects += 1;
                        recordset.MoveNext();
                    }
                    while (!recordset.EOF());
                }
                else
                {
                    Program.main.Append("no other projects.");
                }

                recordset.Close();
            }
            catch (Exception e)
            {
                switch (ePos)
                {
                    case 1:
                    {
                        Program.main.Status("Q007:  Failed.  Oracle reports: " + Information.Err().Description);
                        break;
                    }

                    default:
                    {
                        Program.main.Status("Q007:  Error: " + e.Message);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Looks up the As Built component linked to a project component. The first
        /// asbuilt_item_id1 found for proj_item_id1 in the given project goes into strAsBuiltTagID,
        /// which is empty when none matches. After a failed query strAsBuiltTagID keeps its
        /// previous value.
        /// </summary>
        private void Q008(ref string strTagIDNumber, ref string strProjID)
        {
            int ePos = 0;

            Program.main.Status("Q008:  Check to see if " + strTagNo + " exists in AsBuilt...");
            lngNumberQueries += 1;
            strConnString = "SELECT asbuilt_item_id1 " + "FROM scope_item_relation " + "WHERE proj_item_id1 = " + strTagIDNumber + " " + "AND eng_proj_id = " + strProjID;
            try
            {
                ePos = 1;
                var withPrevYearData = default(bool);
                string sqlerr = "";

                recordset.Open(strConnString, frmConnect.con, ref withPrevYearData, ref sqlerr);
                ePos = 0;
                if (recordset.RecordCount() > 0)
                {
                    Program.main.Append("it does.");
                    strAsBuiltTagID = recordset.Field(0, ref withPrevYearData, ref sqlerr).ToString();
                }
                else
                {
                    strAsBuiltTagID = "";
                }

                recordset.Close();
            }
            catch (Exception e)
            {
                switch (ePos)
                {
                    case 1:
                    {
                        Program.main.Status("Q008:  Failed.  Oracle reports: " + Information.Err().Description);
                        break;
                    }

                    default:
                    {
                        Program.main.Status("Q008:  Error: " + e.Message);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Fetches one component's revision history from another project, as Q001 does for the
        /// source. It first calls Q010 so that strProjectName holds that project's name for the
        /// status text and column 2. Rows are labelled OtherProj plus lngLoopCounter + 1, so the
        /// loop index current at the call numbers them, with 0 giving OtherProj1. Only an Open
        /// failure is reported; any other exception ends the method without a message.
        /// </summary>
        private void Q009(ref string strProjIDNumber, ref string strTagIDNumber)
        {

            // Retrieve the tag's data from another project
            int ePos = 0;
            try
            {
                var withPrevYearData = default(bool);
                string sqlerr = "";

                // Q010 uses the shared recordset and closes it before this method opens its own
                // query, so the two calls do not overlap.
                Q010(ref strProjIDNumber);
                Program.main.Status("Q009:  Retrieve revision history for tag " + strTagNo + " from project: " + strProjectName);
                lngNumberQueries += 1;
                // The statement has the same shape as Q001 and Q002, with the other project's ID
                // in both the component and add_spec1 conditions.
                strConnString = "SELECT component.cmpnt_id, " + "cmpnt_name, " + "revision.rev_id, " + "revision.rev_no, " + "revision.rev_desc, " + "revision.rev_date, " + "revision.rev_create_by, " + "loop.loop_name, " + "loop_serv, " + "old_cmpnt_name, " + "cmpnt_serv, " + "cmpnt_handle_desc, spec_UDF_C205 " + "FROM component, spec_sheet_data, revision, loop, component_handle, add_spec1 " + "WHERE component.cmpnt_id = spec_sheet_data.cmpnt_id(+) " + "AND spec_sheet_data.dwg_id = revision.dwg_id(+) " + "AND component.cmpnt_id = " + strTagIDNumber + "AND component.eng_proj_id=" + strProjIDNumber + " " + "AND component.loop_id = loop.loop_id " + "AND component.cmpnt_handle_id = component_handle.cmpnt_handle_id(+) " + "AND component.cmpnt_id = add_spec1.cmpnt_id(+) " + "AND add_spec1.eng_proj_id = " + strProjIDNumber + " " + "ORDER BY revision.rev_id DESC";
                ePos = 1;
                recordset.Open(strConnString, frmConnect.con, ref withPrevYearData, ref sqlerr);
                ePos = 0;
                if (recordset.RecordCount() > 0)
                {
                    Program.main.Append(recordset.RecordCount() + " records");
                    recordset.MoveFirst();
                    do
                    {
                        QueryResults[lngQueryResultsPointer, 5] = recordset.Field(0, ref withPrevYearData, ref sqlerr).ToString();
                        QueryResults[lngQueryResultsPointer, 6] = recordset.Field(1, ref withPrevYearData, ref sqlerr).ToString();
                        if (recordset.Field(2, ref withPrevYearData, ref sqlerr) != null)
                            QueryResults[lngQueryResultsPointer, 10] = recordset.Field(2, ref withPrevYearData, ref sqlerr).ToString();
                        else
                            QueryResults[lngQueryResultsPointer, 10] = "";
                        if (recordset.Field(3, ref withPrevYearData, ref sqlerr) != null)
                            QueryResults[lngQueryResultsPointer, 11] = recordset.Field(3, ref withPrevYearData, ref sqlerr).ToString();
                        else
                            QueryResults[lngQueryResultsPointer, 11] = "";
                        QueryResults[lngQueryResultsPointer, 4] = sReportNotApplicable;
                        if (recordset.Field(4, ref withPrevYearData, ref sqlerr) != null)
                            QueryResults[lngQueryResultsPointer, 13] = recordset.Field(4, ref withPrevYearData, ref sqlerr).ToString().Replace(",", "-");
                        else
                            QueryResults[lngQueryResultsPointer, 13] = "";
                        if (recordset.Field(5, ref withPrevYearData, ref sqlerr) != null)
                        {
                            if (!string.IsNullOrEmpty(recordset.Field(5, ref withPrevYearData, ref sqlerr).ToString()))
                            {
                                try
                                {
                                    QueryResults[lngQueryResultsPointer, 12] = Convert.ToDateTime(recordset.Field(5, ref withPrevYearData, ref sqlerr)).ToShortDateString();
                                }
                                catch
                                {
                                    QueryResults[lngQueryResultsPointer, 12] = "INVALID";
                                }
                            }
                            else
                                QueryResults[lngQueryResultsPointer, 12] = "INVALID";
                        }
                        else
                            QueryResults[lngQueryResultsPointer, 12] = "";
                        if (recordset.Field(6, ref withPrevYearData, ref sqlerr) != null)
                            QueryResults[lngQueryResultsPointer, 14] = recordset.Field(6, ref withPrevYearData, ref sqlerr).ToString();
                        else
                            QueryResults[lngQueryResultsPointer, 14] = "";
                        if (recordset.Field(7, ref withPrevYearData, ref sqlerr) != null)
                            QueryResults[lngQueryResultsPointer, 18] = recordset.Field(7, ref withPrevYearData, ref sqlerr).ToString();
                        else
                            QueryResults[lngQueryResultsPointer, 18] = "";
                        if (recordset.Field(8, ref withPrevYearData, ref sqlerr) != null)
                            QueryResults[lngQueryResultsPointer, 19] = recordset.Field(8, ref withPrevYearData, ref sqlerr).ToString().Replace(",", "-");
                        else
                            QueryResults[lngQueryResultsPointer, 19] = "";
                        if (recordset.Field(9, ref withPrevYearData, ref sqlerr) != null)
                            QueryResults[lngQueryResultsPointer, 7] = recordset.Field(9, ref withPrevYearData, ref sqlerr).ToString();
                        else
                            QueryResults[lngQueryResultsPointer, 7] = "";
                        if (recordset.Field(10, ref withPrevYearData, ref sqlerr) != null)
                            QueryResults[lngQueryResultsPointer, 9] = recordset.Field(10, ref withPrevYearData, ref sqlerr).ToString().Replace(",", "-");
                        else
                            QueryResults[lngQueryResultsPointer, 9] = "";
                        if (recordset.Field(11, ref withPrevYearData, ref sqlerr) != null)
                            QueryResults[lngQueryResultsPointer, 8] = recordset.Field(11, ref withPrevYearData, ref sqlerr).ToString().Replace(",", "-");
                        else
                            QueryResults[lngQueryResultsPointer, 8] = "";
                        if (recordset.Field(12, ref withPrevYearData, ref sqlerr) != null)
                            QueryResults[lngQueryResultsPointer, 28] = recordset.Field(12, ref withPrevYearData, ref sqlerr).ToString().Replace(",", "-");
                        else
                            QueryResults[lngQueryResultsPointer, 28] = "";
                        // Column 28 of OtherProj rows ends empty, so only the Source row's
                        // spec_udf_C205 can raise the column 28 warnings in PrintResults.
                        QueryResults[lngQueryResultsPointer, 28] = "";
                        // The label gives each other project's rows a distinct type, so
                        // RemoveDuplicatesFromTheArray treats each project as its own run.
                        QueryResults[lngQueryResultsPointer, 0] = "OtherProj" + (lngLoopCounter + 1).ToString();
                        QueryResults[lngQueryResultsPointer, 2] = strProjectName;
                        QueryResults[lngQueryResultsPointer, 1] = strProjIDNumber;
                        QueryResults[lngQueryResultsPointer, 3] = "";

                        QueryResults[lngQueryResultsPointer, 26] = DateTime.Now.ToString("yyyy-MM-dd");
                        QueryResults[lngQueryResultsPointer, 27] = "";

                        // Get rid of line break chars
                        QueryResults[lngQueryResultsPointer, 9] = QueryResults[lngQueryResultsPointer, 9].Replace("\r\n", " ");
                        QueryResults[lngQueryResultsPointer, 19] = QueryResults[lngQueryResultsPointer, 19].Replace("\r\n", " ");

                        // Advance to the next row
                        lngQueryResultsPointer += 1;
                        recordset.MoveNext();
                    }
                    while (!recordset.EOF());
                }
                else
                {
                    Program.main.Append("No records");
                }

                recordset.Close();
            }
            catch
            {
                switch (ePos)
                {
                    case 1:
                    {
                        Program.main.Status("Q009:  Failed.  Oracle reports: " + Information.Err().Description);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Sets strProjectName to the engineer_name of the given project ID, with commas turned
        /// into dashes for the CSV output. When no row matches, or the query fails, strProjectName
        /// keeps whatever the previous query loop left in it.
        /// </summary>
        private void Q010(ref string strProjIDNumber)
        {
            // Retrieve the project name (engineer_name) based upon the project ID
            int ePos = 0;

            Program.main.Status("Q010:  Retrieving ProjectName for eng_proj_ID " + strProjIDNumber + ":");
            lngNumberQueries += 1;
            strConnString = "SELECT engineer_name FROM engineering_project WHERE eng_proj_id=" + strProjIDNumber;
            try
            {
                ePos = 1;
                var withPrevYearData = default(bool);
                string sqlerr = "";

                recordset.Open(strConnString, frmConnect.con, ref withPrevYearData, ref sqlerr);
                ePos = 0;
                if (recordset.RecordCount() > 0)
                {
                    strProjectName = recordset.Field(0, ref withPrevYearData, ref sqlerr).ToString().Replace(",", "-");
                    Program.main.Append("project is " + strProjectName);
                }
                else
                {
                    Program.main.Append("no project name?");
                }

                recordset.Close();
            }
            catch (Exception e)
            {
                switch (ePos)
                {
                    case 1:
                    {
                        Program.main.Status("Q010:  Failed.  Oracle reports: " + Information.Err().Description);
                        break;
                    }

                    default:
                    {
                        Program.main.Status("Q010:  Error: " + e.Message);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Sets strProjectTagID to the project component linked to the given As Built component in
        /// project strProjID, or to empty when none matches. A failed query leaves the earlier
        /// value. The status text names strTargetProjectName whatever strProjID holds.
        /// </summary>
        private void Q011(ref string strTagIDNumber, ref string strProjID)
        {

            // Check to see if the tag is in the target project
            int ePos = 0;
            Program.main.Status("Q011:  Checking to see if " + strTagNo + " exists in project " + strTargetProjectName + ":");
            lngNumberQueries += 1;
            strConnString = "SELECT proj_item_id1 " + "FROM scope_item_relation " + "WHERE asbuilt_item_id1 = " + strTagIDNumber + " " + "AND eng_proj_id = " + strProjID;
            try
            {
                ePos = 1;
                var withPrevYearData = default(bool);
                string sqlerr = "";

                recordset.Open(strConnString, frmConnect.con, ref withPrevYearData, ref sqlerr);
                ePos = 0;
                if (recordset.RecordCount() > 0)
                {
                    strProjectTagID = recordset.Field(0, ref withPrevYearData, ref sqlerr).ToString();
                    Program.main.Append("exists, project tag ID is " + strProjectTagID);
                }
                else
                {
                    strProjectTagID = "";
                    Program.main.Append("doesn't exist in " + strTargetProjectName);
                }

                recordset.Close();
            }
            catch (Exception e)
            {
                switch (ePos)
                {
                    case 1:
                    {
                        Program.main.Status("Q011:  Failed.  Oracle reports: " + Information.Err().Description);
                        break;
                    }

                    default:
                    {
                        Program.main.Status("Q011:  Error: " + e.Message);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Works like Q003 for device panel wiring. Column 22 becomes Yes when the row's project
        /// has wiring through a panel whose panel_category_id is 4 on a component whose name
        /// contains the tag name. Otherwise ClaimedWiring decides between No and Not Claimed, and
        /// rows without a tag name get No without a query.
        /// </summary>
        private void Q012()
        {
            // Check to see if the tag has device panel wiring
            int ePos = 0;
            try
            {
                var withPrevYearData = default(bool);
                string sqlerr = "";

                var loopTo = lngNumberOfSourceRows + lngNumberOfOtherRows + lngNumberOfTargetRows - 1;
                for (lngLoopCounter = 0; lngLoopCounter <= loopTo; lngLoopCounter++)
                {
                    strTagNo = QueryResults[lngLoopCounter, 6].Trim();
                    strProjectID = QueryResults[lngLoopCounter, 1];
                    strProjectName = QueryResults[lngLoopCounter, 2];
                    // No tag name, no wiring
                    if (strTagNo == "")
                    {
                        QueryResults[lngLoopCounter, nReportDPWiring] = sReportWiringNotExists;
                    }
                    else
                    {
                        Program.main.Status("Q012:  Check for wiring on tag " + strTagNo + " in project: " + strProjectName + "...");
                        lngNumberQueries += 1;
                        strConnString = "SELECT UNIQUE component.cmpnt_name " + "FROM component, wire_group, wire_terminal, panel " + "WHERE component.cmpnt_id = wire_group.cmpnt_id " + "AND wire_group.wire_group_id=wire_terminal.wire_group_id " + "AND wire_terminal.panel_id=panel.panel_id " + "AND component.eng_proj_id=" + strProjectID + " " + "AND panel.panel_category_id=4 " + "AND component.cmpnt_name like '%" + EscapeSqlLiteral(strTagNo) + "%'";
                        ePos = 1;
                        recordset.Open(strConnString, frmConnect.con, ref withPrevYearData, ref sqlerr);
                        ePos = 0;
                        if (recordset.RecordCount() > 0)
                        {
                            Program.main.Append("Tag has wiring.");
                            QueryResults[lngLoopCounter, nReportDPWiring] = sReportWiringExists;
                        }
                        else
                        {
                            // As in Q003, ClaimedWiring runs before the project 0 test, so only
                            // non-zero projects can be marked Not Claimed.
                            if (!ClaimedWiring(strTagNo, strProjectID) && strProjectID != "0")
                            {
                                Program.main.Append("Tag has no claimed wiring.");
                                QueryResults[lngLoopCounter, nReportDPWiring] = sReportWiringNotClaimed;
                            }
                            else
                            {
                                Program.main.Append("Tag has no DP wiring.");
                                QueryResults[lngLoopCounter, nReportDPWiring] = sReportWiringNotExists;
                            }
                        }

                        recordset.Close();
                    }
                }
            }
            catch (Exception e)
            {
                switch (ePos)
                {
                    case 1:
                    {
                        Program.main.Status("Q012:  Failed.  Oracle reports: " + Information.Err().Description);
                        break;
                    }

                    default:
                    {
                        Program.main.Status("Q012:  Error: " + e.Message);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// For each row with a tag name, collects the control_system_tag.cs_tag_name values of the
        /// row's component and project into column 24. Several values are joined with ' and ', so
        /// A, B and C give A and B and C, and no value gives empty. PrintResults compares the whole
        /// joined text.
        /// </summary>
        private void Q013()
        {

            // Check to see if the control system tag exists
            int ePos = 0;
            try
            {
                var withPrevYearData = default(bool);
                string sqlerr = "";

                var loopTo = lngNumberOfSourceRows + lngNumberOfOtherRows + lngNumberOfTargetRows - 1;
                for (lngLoopCounter = 0; lngLoopCounter <= loopTo; lngLoopCounter++)
                {
                    strTagNo = QueryResults[lngLoopCounter, 6].Trim();
                    strProjectID = QueryResults[lngLoopCounter, 1];
                    strProjectName = QueryResults[lngLoopCounter, 2];
                    strTagID = QueryResults[lngLoopCounter, 5];
                    // No tag name, no control system tag
                    if (strTagNo == "")
                    {
                        QueryResults[lngLoopCounter, nReportControlSystem] = "";
                    }
                    else
                    {
                        Program.main.Status("Q013:  Check for control system tag for " + strTagNo + " in project: " + strProjectName + "...");
                        lngNumberQueries += 1;
                        // The match is on the component ID from column 5 and the project ID, both
                        // spliced in unquoted.
                        strConnString = "SELECT control_system_tag.cs_tag_name " + "FROM component, control_system_tag " + "WHERE component.cmpnt_id = control_system_tag.cmpnt_id " + "AND component.eng_proj_id=" + strProjectID + " " + "AND component.cmpnt_id = " + strTagID;
                        ePos = 1;
                        recordset.Open(strConnString, frmConnect.con, ref withPrevYearData, ref sqlerr);
                        ePos = 0;
                        if (recordset.RecordCount() > 1)
                        {
                            Program.main.Append("several cs_tags.");

                            recordset.MoveFirst();
                            strTemp = recordset.Field("cs_tag_name", ref withPrevYearData, ref sqlerr).ToString();
                            recordset.MoveNext();
                            lngTemp = 1;
                            var loopTo1 = recordset.RecordCount() - 1;
                            // The first value is read before the loop, so the loop starts at 1 and
                            // runs RecordCount - 1 more times.
                            for (lngTemp = 1; lngTemp <= loopTo1; lngTemp++)
                            {
                                strTemp = strTemp + " and " + recordset.Field("cs_tag_name", ref withPrevYearData, ref sqlerr).ToString();
                                recordset.MoveNext();
                            }

                            QueryResults[lngLoopCounter, nReportControlSystem] = strTemp;
                        }
                        else if (recordset.RecordCount() == 1)
                        {
                            Program.main.Append("cs_tag is " + recordset.Field("cs_tag_name", ref withPrevYearData, ref sqlerr).ToString());

                            // A single cs_tag_name is stored as is, with no separator.
                            QueryResults[lngLoopCounter, nReportControlSystem] = recordset.Field("cs_tag_name", ref withPrevYearData, ref sqlerr).ToString();
                        }
                        else
                        {
                            Program.main.Append("no cs_tag");
                            QueryResults[lngLoopCounter, nReportControlSystem] = "";
                        }

                        recordset.Close();
                    }
                }
            }
            catch (Exception e)
            {
                switch (ePos)
                {
                    case 1:
                    {
                        Program.main.Status("Q013:  Failed.  Oracle reports: " + Information.Err().Description);
                        break;
                    }

                    default:
                    {
                        Program.main.Status("Q013:  Error: " + e.Message);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// For each row with a tag name, collects component_document.document_name values for the
        /// row's component and project into column 25, ordered by name and joined with ' and '. No
        /// documents give empty. The ordering keeps equal sets of documents producing equal text
        /// for PrintResults to compare.
        /// </summary>
        private void Q014()
        {

            // Check for associated documents
            int ePos = 0;
            try
            {
                var withPrevYearData = default(bool);
                string sqlerr = "";

                var loopTo = lngNumberOfSourceRows + lngNumberOfOtherRows + lngNumberOfTargetRows - 1;
                for (lngLoopCounter = 0; lngLoopCounter <= loopTo; lngLoopCounter++)
                {
                    strTagNo = QueryResults[lngLoopCounter, 6].Trim();
                    strProjectID = QueryResults[lngLoopCounter, 1];
                    strProjectName = QueryResults[lngLoopCounter, 2];
                    strTagID = QueryResults[lngLoopCounter, 5];
                    // No tag name, no documents
                    if (strTagNo == "")
                    {
                        QueryResults[lngLoopCounter, 25] = "";
                    }
                    else
                    {
                        // Relative document name
                        Program.main.Status("Q014:  Check for associated documents for " + strTagNo + " in project: " + strProjectName + "...");
                        lngNumberQueries += 1;
                        strConnString = "SELECT component_document.document_name " + "FROM   component_document, component " + "WHERE  component.cmpnt_id = component_document.cmpnt_id " + "AND    component.eng_proj_id=" + strProjectID + " " + "AND    component.cmpnt_id = " + strTagID + " " + "ORDER BY component_document.document_name";
                        ePos = 1;
                        recordset.Open(strConnString, frmConnect.con, ref withPrevYearData, ref sqlerr);
                        ePos = 0;
                        if (recordset.RecordCount() > 1)
                        {
                            Program.main.Append("several documents are attached.");

                            recordset.MoveFirst();
                            strTemp = recordset.Field("document_name", ref withPrevYearData, ref sqlerr).ToString();
                            recordset.MoveNext();
                            lngTemp = 1;
                            // As in Q013, the first name is read before the loop, which then
                            // appends the remaining RecordCount - 1 names.
                            var loopTo1 = recordset.RecordCount() - 1;
                            for (lngTemp = 1; lngTemp <= loopTo1; lngTemp++)
                            {
                                strTemp = strTemp + " and " + recordset.Field("document_name", ref withPrevYearData, ref sqlerr).ToString();
                                recordset.MoveNext();
                            }

                            QueryResults[lngLoopCounter, 25] = strTemp;
                        }
                        else if (recordset.RecordCount() == 1)
                        {
                            Program.main.Append("1 document attached.");

                            QueryResults[lngLoopCounter, 25] = recordset.Field("document_name", ref withPrevYearData, ref sqlerr).ToString();
                        }
                        else
                        {
                            Program.main.Append("no documents attached.");
                            QueryResults[lngLoopCounter, 25] = "";
                        }

                        recordset.Close();
                    }
                }
            }
            catch (Exception e)
            {
                switch (ePos)
                {
                    case 1:
                    {
                        Program.main.Status("Q014:  Failed.  Oracle reports: " + Information.Err().Description);
                        break;
                    }

                    default:
                    {
                        Program.main.Status("Q014:  Error: " + e.Message);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Column 30 receives the component's line numbers, joined with ' and ' when there are
        /// several. The query drops null values, values starting with two spaces and a value of
        /// exactly one space. withErrors is true only around Open, so the catch can tell a query
        /// failure from other errors. Rows without a tag name get empty, and a failure stops the
        /// loop at the current row.
        /// </summary>
        private void QLineNumber()
        {
            bool withErrors = false;
            try
            {
                var withPrevYearData = default(bool);
                string sqlerr = "";
                var loopTo = lngNumberOfSourceRows + lngNumberOfOtherRows + lngNumberOfTargetRows - 1;
                for (lngLoopCounter = 0; lngLoopCounter <= loopTo; lngLoopCounter++)
                {
                    strTagNo = QueryResults[lngLoopCounter, 6].Trim();
                    strProjectID = QueryResults[lngLoopCounter, 1];
                    strProjectName = QueryResults[lngLoopCounter, 2];
                    strTagID = QueryResults[lngLoopCounter, 5];

                    if (strTagNo != "")
                    {
                        Program.main.Status("QLN:  Check for line number for " + strTagNo + " in project " + strProjectName + "...");

                        lngNumberQueries += 1;
                        // Line numbers come through component.line_id, limited to the row's
                        // project and component ID.
                        strConnString = "select line.line_num from component,line where component.line_id = line.line_id and component.eng_proj_id = " + strProjectID + " and component.cmpnt_id = " + strTagID + " and (not line.line_num is null) and (not line.line_num like '  %') and (not line.line_num like ' ')";

                        withErrors = true;
                        recordset.Open(strConnString, frmConnect.con, ref withPrevYearData, ref sqlerr);
                        withErrors = false;

                        if (recordset.RecordCount() > 1)
                        {
                            Program.main.Append("several line numbers");

                            recordset.MoveFirst();
                            strTemp = "";
                            // This loop starts at 0 and adds the separator only before the second
                            // and later values. Q013 and Q014 read the first value before their
                            // loops instead.
                            for (lngTemp = 0; lngTemp < recordset.RecordCount(); lngTemp++)
                            {
                                if (lngTemp > 0)
                                {
                                    strTemp = strTemp + " and ";
                                }

                                strTemp = strTemp + recordset.Field("line_num", ref withPrevYearData, ref sqlerr).ToString();
                                recordset.MoveNext();
                            }
                        }
                        else if (recordset.RecordCount() == 1)
                        {
                            strTemp = recordset.Field("line_num", ref withPrevYearData, ref sqlerr).ToString();
                            Program.main.Append("line number is " + strTemp);
                        }
                        else
                        {
                            Program.main.Append("no line number");
                            strTemp = "";
                        }

                        // Every branch sets strTemp first, so this write always stores the current
                        // row's result and never an earlier row's.
                        QueryResults[lngLoopCounter, nReportLineNumber] = strTemp;
                        recordset.Close();
                    }
                    else
                    {
                        QueryResults[lngLoopCounter, nReportLineNumber] = "";
                    }
                }
            }
            catch (Exception e)
            {
                if (withErrors)
                {
                    Program.main.Status("QLN:  Failed.  Oracle reports: " + Information.Err().Description);
                }
                else
                {
                    Program.main.Status("QLN:  Error: " + e.Message);
                }
            }
        }

        /// <summary>
        /// Column 31 receives the component's equipment names, joined with ' and ' when there are
        /// several, using the same filters and error flag as QLineNumber. Rows without a tag name
        /// get empty.
        /// </summary>
        private void QEquipmentName()
        {
            bool withErrors = false;
            try
            {
                var withPrevYearData = default(bool);
                string sqlerr = "";
                var loopTo = lngNumberOfSourceRows + lngNumberOfOtherRows + lngNumberOfTargetRows - 1;
                for (lngLoopCounter = 0; lngLoopCounter <= loopTo; lngLoopCounter++)
                {
                    strTagNo = QueryResults[lngLoopCounter, 6].Trim();
                    strProjectID = QueryResults[lngLoopCounter, 1];
                    strProjectName = QueryResults[lngLoopCounter, 2];
                    strTagID = QueryResults[lngLoopCounter, 5];

                    if (strTagNo != "")
                    {
                        Program.main.Status("QEN:  Check for equipment name for " + strTagNo + " in project " + strProjectName + "...");

                        lngNumberQueries += 1;
                        // The added equip_name > '0' condition also drops names that sort at or
                        // below the text 0 in the database's string order.
                        strConnString = "select equipment.equip_name from component,equipment where component.equip_id = equipment.equip_id and component.eng_proj_id = " + strProjectID + " and component.cmpnt_id = " + strTagID + " and (not equipment.equip_name is null) and (not equipment.equip_name like '  %') and (not equipment.equip_name like ' ') and equipment.equip_name > '0'";

                        withErrors = true;
                        recordset.Open(strConnString, frmConnect.con, ref withPrevYearData, ref sqlerr);
                        withErrors = false;

                        if (recordset.RecordCount() > 1)
                        {
                            Program.main.Append("several equipment names");

                            recordset.MoveFirst();
                            strTemp = "";
                            for (lngTemp = 0; lngTemp < recordset.RecordCount(); lngTemp++)
                            {
                                if (lngTemp > 0)
                                {
                                    strTemp = strTemp + " and ";
                                }

                                strTemp = strTemp + recordset.Field("equip_name", ref withPrevYearData, ref sqlerr).ToString();
                                recordset.MoveNext();
                            }
                        }
                        else if (recordset.RecordCount() == 1)
                        {
                            strTemp = recordset.Field("equip_name", ref withPrevYearData, ref sqlerr).ToString();
                            Program.main.Append("equipment name is " + strTemp);
                        }
                        else
                        {
                            Program.main.Append("no equipment name");
                            strTemp = "";
                        }

                        QueryResults[lngLoopCounter, nReportEquipmentName] = strTemp;
                        recordset.Close();
                    }
                    else
                    {
                        QueryResults[lngLoopCounter, nReportEquipmentName] = "";
                    }
                }
            }
            catch (Exception e)
            {
                if (withErrors)
                {
                    Program.main.Status("QEN:  Failed.  Oracle reports: " + Information.Err().Description);
                }
                else
                {
                    Program.main.Status("QEN:  Error: " + e.Message);
                }
            }
        }

        /// <summary>
        /// Column 29 receives the component's general_signal.wire_group_prefix values, joined with
        /// ' and ' when there are several, with the same blank filters and error flag as
        /// QLineNumber. Rows without a tag name get empty.
        /// </summary>
        private void QGeneralSignal()
        {
            bool withErrors = false;
            try
            {
                var withPrevYearData = default(bool);
                string sqlerr = "";
                var loopTo = lngNumberOfSourceRows + lngNumberOfOtherRows + lngNumberOfTargetRows - 1;
                for (lngLoopCounter = 0; lngLoopCounter <= loopTo; lngLoopCounter++)
                {
                    strTagNo = QueryResults[lngLoopCounter, 6].Trim();
                    strProjectID = QueryResults[lngLoopCounter, 1];
                    strProjectName = QueryResults[lngLoopCounter, 2];
                    strTagID = QueryResults[lngLoopCounter, 5];

                    if (strTagNo != "")
                    {
                        Program.main.Status("QGS:  Check for general signal for " + strTagNo + " in project " + strProjectName + "...");

                        lngNumberQueries += 1;
                        // General signals are matched on cmpnt_id directly, without a join through
                        // wire groups.
                        strConnString = "select general_signal.wire_group_prefix from component,general_signal where component.cmpnt_id = general_signal.cmpnt_id and component.eng_proj_id = " + strProjectID + " and component.cmpnt_id = " + strTagID + " and (not general_signal.wire_group_prefix is null) and (not general_signal.wire_group_prefix like '  %') and (not general_signal.wire_group_prefix like ' ')";
                        withErrors = true;
                        recordset.Open(strConnString, frmConnect.con, ref withPrevYearData, ref sqlerr);
                        withErrors = false;

                        if (recordset.RecordCount() > 1)
                        {
                            Program.main.Append("several general signals");

                            recordset.MoveFirst();
                            strTemp = "";
                            for (lngTemp = 0; lngTemp < recordset.RecordCount(); lngTemp++)
                            {
                                if (lngTemp > 0)
                                {
                                    strTemp = strTemp + " and ";
                                }

                                strTemp = strTemp + recordset.Field("wire_group_prefix", ref withPrevYearData, ref sqlerr).ToString();
                                recordset.MoveNext();
                            }
                        }
                        else if (recordset.RecordCount() == 1)
                        {
                            strTemp = recordset.Field("wire_group_prefix", ref withPrevYearData, ref sqlerr).ToString();
                            Program.main.Append("general signal is " + strTemp);
                        }
                        else
                        {
                            Program.main.Append("no general signal");
                            strTemp = "";
                        }

                        QueryResults[lngLoopCounter, nReportGeneralSignal] = strTemp;
                        recordset.Close();
                    }
                    else
                    {
                        QueryResults[lngLoopCounter, nReportGeneralSignal] = "";
                    }
                }
            }
            catch (Exception e)
            {
                if (withErrors)
                {
                    Program.main.Status("QGS:  Failed.  Oracle reports: " + Information.Err().Description);
                }
                else
                {
                    Program.main.Status("QGS:  Error: " + e.Message);
                }
            }
        }

        /// <summary>
        /// Each activation moves the form to the main window's left, top and width, with a height
        /// reaching 100 pixels past the main window's StatusTop value. It then reruns the Resize
        /// layout so the lists and headers fit the new size.
        /// </summary>
        private void frmTags_Activated(object sender, EventArgs e)
        {
            this.Left = Program.main.Left;
            this.Top = Program.main.Top;
            this.Width = Program.main.Width;
            this.Height = Program.main.StatusTop() + 100;
            // Make sure the label and project box are in front...
            lblSourceProject.BringToFront();
            // These labels were added to Controls after the bordered rectangle labels drawn around
            // them, which puts them behind those rectangles in z-order. BringToFront raises them
            // so their text is not hidden.
            lblTargetProject.BringToFront();
            lblFilter.BringToFront();
            // The Resize handler is called directly so the layout applies even when the bounds set
            // above are unchanged.
            frmTags_Resize(sender, e);
        }

        private void txtFilter_MouseClick(object sender, MouseEventArgs e)
        {
        }

        private void txtFilter_Click(object sender, EventArgs e)
        {
        }
    }
}
