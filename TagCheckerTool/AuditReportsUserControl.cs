/*
 * Lets a user pick audit types and a date range, runs those audits on a background thread, lists
 * each finding in a grid, and lets the user mark findings as ignored, open their details or export
 * them as comma-separated text. runAudit turns the check boxes into auditList and starts
 * AuditWorker, which keeps the AuditUtility.AuditResult of each finished audit in auditResults.
 * AuditProgressTimer_Tick polls progress on the UI thread and, once the thread has ended, adds one
 * row per finding and unlocks the controls. Rows record their finding's position in auditResults,
 * which the save handler uses to reach the same object.
 */
using System;
using System.Text;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Threading;
using BeaconRCM;


namespace TagCheckerTool
{
    /// <summary>
    /// Work is split between the UI thread and one worker thread. The worker reads auditList and
    /// the two range dates and writes currentAudit and auditResults. The UI side reads those back
    /// from the progress timer, and the hand-over happens only when worker.IsAlive turns false.
    /// </summary>
    public class AuditReportsUserControl : BaseUserControl
    {
        private const string NOT_APPLICABLE = "n/a";
        /// <summary>
        /// Appended to a project name or user name that came from MELRADEX data, both in grid rows
        /// and in exported user names. For example, a project "P1" found through the MELRADEX
        /// lookup shows as "P1 (MELRADEX)".
        /// </summary>
        private const string MELRADEX_USER_IDENTIFICATION = " (MELRADEX)";
        /// <summary>
        /// Export's starting user name and its last fallback. It is written when no user lookup
        /// succeeds and the object's MELRADEX user name is null or empty.
        /// </summary>
        private const string UNKNOWN_USER = "Unknown";

        /// <summary>
        /// Rebuilt by every runAudit call, even when a run is already in progress and no new thread
        /// starts. It holds boxed AuditTypes values, which AuditWorker unboxes in its foreach.
        /// </summary>
        ArrayList auditList;
        /// <summary>
        /// Replaced by a new list each time AuditWorker starts. The grid, the save handler and the
        /// export all read this list.
        /// </summary>
        ArrayList auditResults = new ArrayList();
        /// <summary>
        /// Set by runAudit just before the worker starts. When the run ends it is subtracted from
        /// DateTime.Now to give the elapsed time shown in the progress label.
        /// </summary>
        DateTime auditStartTime;

        /// <summary>
        /// Start and end of the audited range. The worker thread reads both for every audit in the
        /// run.
        /// </summary>
        DateTime auditStartDate;
        DateTime auditEndDate;

        /// <summary>
        /// Null until the first run. AuditProgressTimer_Tick dereferences it without a null check,
        /// which works because runAudit assigns the thread before it enables the timer.
        /// </summary>
        public Thread worker = null;

        /// <summary>
        /// True while at least one typed row holds the Ignore column's TrueValue.
        /// setAuditHasChanges recomputes it after each grid content click, and it is cleared after
        /// a save.
        /// </summary>
        private bool hasAuditChanges = false;

        string currentAudit = "";

        private bool autoRunAudit = true;

        public AuditReportsUserControl()
        {
            // The controls must exist before setUpToolTips and addSettingsControl refer to them,
            // so InitializeComponent runs first.
            InitializeComponent();
            setUpToolTips();
            // Fill docking makes the control take the whole client area of its parent container.
            this.Dock = DockStyle.Fill;

            //Add the audit results data grid to the settings controls with
            //it's header string so that it can have all the column and row
            //information saved
            this.addSettingsControl("AuditResults", this.AuditResultsDataGridView);
        }

        private void setUpToolTips()
        {
            // One ToolTip instance serves every control on the screen.
            ToolTip ttip = new ToolTip();
            // All four delays are in milliseconds. A tip appears after 1 second of hovering, stays
            // up for 5 seconds, and takes 0.5 seconds to appear when the pointer moves to another
            // control. ShowAlways keeps tips working when the parent form is not active.
            ttip.AutoPopDelay = 5000;
            ttip.InitialDelay = 1000;
            ttip.ReshowDelay = 500;
            ttip.ShowAlways = true;

            // The group boxes get tips of their own. The check boxes inside them have none.
            ttip.SetToolTip(this.AuditTypesGroupBox, "Specific audits to run");
            ttip.SetToolTip(this.AuditSettingsGroupBox, "Specific audit settings");
            ttip.SetToolTip(this.DateRangeGroupBox, "The date range of data to audit");
            ttip.SetToolTip(this.RunAuditButton, "Run the audit with the selected settings");
            ttip.SetToolTip(this.AuditProgressBar, "Current running audit progress");
            ttip.SetToolTip(this.SelectAllButton, "Select all audit results to ignore");
            ttip.SetToolTip(this.UnSelectAllButton, "Unselect all audit results to ignore");
            ttip.SetToolTip(this.SaveIgnoredErrrosButton, "Save all selected audit results thathave been marked to ignore");
            ttip.SetToolTip(this.ExportAuditResultsButton, "Export all audit results");
        }


        /// <summary>
        /// This function will run the configured audits.
        /// This is the function which is called when a 
        /// scheduled audit is to run.
        /// </summary>
        private void runAudit()
        {
            // Disable the AutoRun checkbox
            AutoRunCheckBox.Enabled = false;
            // The schedule inputs stay locked until the progress timer sees the worker finish.
            RunAudit_Date_DateTimePicker.Enabled = false;
            RunAudit_time_DateTimePicker.Enabled = false;

            //Log the audit start time
            auditStartTime = DateTime.Now;

            // The range is copied into fields before the worker starts, so the worker reads fixed
            // values instead of the pickers.
            auditStartDate = this.StartDateTimePicker.Value;
            // DateTimePicker.Value carries a time of day as well as the date, so the bounds handed
            // to the audits include whatever time the pickers hold.
            auditEndDate = this.EndDateTimePicker.Value;

            // Audits run in the order the checks below add them, and that order fixes the index of
            // each audit in auditResults.
            this.auditList = new ArrayList();

            // Seven independent checks map each ticked box to one AuditTypes member. For example,
            // with Tag and Panel ticked, auditList becomes [Tag, Panel], and if both audits
            // succeed, auditResults holds the tag audit at 0 and the panel audit at 1. An empty
            // list is allowed: the worker loops zero times and the next timer tick ends the run
            // with an error count of 0.
            if (this.AuditTypeLoop.Checked == true)
            {
                // The value created by new is the enum's default and is replaced at once, so only
                // the named member reaches auditList. The same pattern repeats in each block
                // below.
                BeaconRCM.AuditUtility.AuditTypes type = new BeaconRCM.AuditUtility.AuditTypes();
                type = BeaconRCM.AuditUtility.AuditTypes.Loop;

                auditList.Add(type);
            }

            if (this.AuditTypeLoopRevision.Checked == true)
            {
                BeaconRCM.AuditUtility.AuditTypes type = new BeaconRCM.AuditUtility.AuditTypes();
                type = BeaconRCM.AuditUtility.AuditTypes.LoopRevision;

                auditList.Add(type);
            }

            if (this.AuditTypeTag.Checked == true)
            {
                BeaconRCM.AuditUtility.AuditTypes type = new BeaconRCM.AuditUtility.AuditTypes();
                type = BeaconRCM.AuditUtility.AuditTypes.Tag;

                auditList.Add(type);
            }

            if (this.AuditTypeTagRevision.Checked == true)
            {
                BeaconRCM.AuditUtility.AuditTypes type = new BeaconRCM.AuditUtility.AuditTypes();
                type = BeaconRCM.AuditUtility.AuditTypes.TagRevision;

                auditList.Add(type);
            }

            if (this.AuditTypePanel.Checked == true)
            {
                BeaconRCM.AuditUtility.AuditTypes type = new BeaconRCM.AuditUtility.AuditTypes();
                type = BeaconRCM.AuditUtility.AuditTypes.Panel;

                auditList.Add(type);
            }

            if (this.AuditTypeStrip.Checked == true)
            {
                BeaconRCM.AuditUtility.AuditTypes type = new BeaconRCM.AuditUtility.AuditTypes();
                type = BeaconRCM.AuditUtility.AuditTypes.Strip;

                auditList.Add(type);
            }

            // This box is labelled "Panel/Strip Revision Audit". Its audit reads the hidden strip
            // revision setting box in AuditWorker.
            if (this.AuditTypePanelStripRevision.Checked == true)
            {
                BeaconRCM.AuditUtility.AuditTypes type = new BeaconRCM.AuditUtility.AuditTypes();
                type = BeaconRCM.AuditUtility.AuditTypes.PanelStripRevision;

                auditList.Add(type);
            }

            // The button text works as the busy flag. It reads "Processing..." while a worker runs
            // and is set back to "Run Audit" only when the progress timer sees the worker finish.
            if (this.RunAuditButton.Text == "Run Audit")
            {
                // Old rows are cleared only when a new run actually starts.
                this.AuditResultsDataGridView.Rows.Clear();
                // Only this branch starts a thread. If the text is anything else, the list and
                // dates above have still been replaced, but the controls stay locked until the
                // current run ends.
                RunAuditButton.Text = "Processing...";
                // The Run button stays disabled until the end-of-run branch of
                // AuditProgressTimer_Tick turns it back on and restores its text.
                RunAuditButton.Enabled = false;
                // The audit runs on its own thread so the UI stays responsive. AuditProgressTimer
                // polls currentAudit and AuditUtility progress every 250 ms and builds the grid
                // once the thread ends.
                worker = new Thread(AuditWorker);
                // The name only labels the thread in debuggers and thread listings. A thread
                // created this way is a foreground thread by default, so the process stays alive
                // until the audits finish, even if the window closes.
                worker.Name = "Audit Worker Thread";
                // The progress timer must start together with the worker, because its tick is what
                // restores the button and pickers afterward.
                AuditProgressTimer.Enabled = true;
                // Starting at 0 clears the full bar left by the previous run before the first tick
                // sets the real progress.
                AuditProgressBar.Value = 0;
                //Start the worker to run the audit.
                worker.Start();
            }
        }

        /// <summary>
        /// Button event to start the audit
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RunAuditButton_Click(object sender, EventArgs e)
        {
            //Clear the current audit
            CurrentAuditLabel.Text = "Current Audit: ";

            // The current-audit label is reset before the run so the label from the previous run
            // does not linger.
            runAudit();
        }

        

        /// <summary>
        /// This worker is used to manage all the audits which are 
        /// able to be run within the tool.
        /// </summary>
        private void AuditWorker()
        {
            // currentAudit is written here and read by the progress timer on the UI thread to
            // label the running audit.
            currentAudit = "";

            //Start Audits
            auditResults = new ArrayList();

            // Each iteration handles one audit inside its own try, so a failing audit is logged
            // and reported but the loop goes on to the next one. For example, with auditList
            // [Loop, Tag, Panel] and the tag audit throwing, auditResults ends as [loop audit,
            // panel audit], so the panel audit sits at index 1, not 2.
            foreach (BeaconRCM.AuditUtility.AuditTypes type
                in this.auditList)
            {
                try
                {
                    // Each case sets currentAudit before its call, so the progress label names the
                    // audit while it runs. The result is read afterwards from the static
                    // AuditUtility.AuditResult, after the switch.
                    switch (type)
                    {
                        case AuditUtility.AuditTypes.Loop:
                            //Do the loop audit
                            currentAudit = "Loops";
                            // The call blocks this worker thread until the loop audit finishes.
                            // Progress reaches the UI only through AuditUtility's AuditProgress
                            // and AuditProgressMessage, which the timer reads.
                            BeaconRCM.AuditUtility.AuditLoops(auditStartDate, auditEndDate);
                            break;
                        case AuditUtility.AuditTypes.LoopRevision:
                            //Do the loop Rev audit
                            currentAudit = "Loop Revisions";
                            BeaconRCM.AuditUtility.AuditLoopRevisionsEN(auditStartDate, auditEndDate);
                            break;
                        case AuditUtility.AuditTypes.Tag:
                            //Do the tag audit
                            currentAudit = "Tags";
                            BeaconRCM.AuditUtility.AuditTags(auditStartDate, auditEndDate);
                            break;
                        case AuditUtility.AuditTypes.TagRevision:
                            //Do the tag Rev audit
                            currentAudit = "Tag Revisions";
                            BeaconRCM.AuditUtility.AuditTagRevisionsEN(auditStartDate, auditEndDate);
                            break;
                        case AuditUtility.AuditTypes.Panel:
                            //Do the panel audit
                            currentAudit = "Panel";
                            // The third argument is the inverse of the check box: ticking "Do not
                            // skip ignored panels" passes false, and leaving it clear passes true.
                            // The box's Checked value is read at this moment, not when the run
                            // started.
                            BeaconRCM.AuditUtility.AuditPanel(auditStartDate,
                                auditEndDate,
                                !AuditSettingsDoNotSkipIgnoredPanelsCheckBox.Checked);
                            break;
                        case AuditUtility.AuditTypes.Strip:
                            //Do the strip audit
                            currentAudit = "Strip";
                            BeaconRCM.AuditUtility.AuditStrip(auditStartDate,
                                auditEndDate,
                                !AuditSettingsDoNotSkipIgnoredStripsCheckBox.Checked);
                            break;
                        case AuditUtility.AuditTypes.PanelStripRevision:
                            //Do the panel/strip revision audit
                            currentAudit = "Panel/Strip Revisions";
                            // The designer hides this setting box and leaves Checked at its
                            // default of false, so the third argument is true unless Checked is
                            // set at run time.
                            BeaconRCM.AuditUtility.AuditPanelStripRevisions(auditStartDate,
                                auditEndDate,
                                !AuditSettingsDoNotSkipIgnoredStripRevisionsCheckBox.Checked);
                            break;
                        // Unknown types add the previous AuditResult again, because the Add below
                        // still runs.
                        default:
                            break;
                    }
                }
                catch (Exception ex)
                {

                    // Only the exception's message is logged, not its type or stack trace.
                    BeaconLogger.post(ex.Message);
                    // MessageBox.Show is modal and blocks this worker thread until the user closes
                    // it. Later audits wait, and the elapsed time shown at the end includes that
                    // wait.
                    MessageBox.Show("An error has occured during the audit.\r\nPlease refer to the log file for details.",
                                    "Error",
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Error);
                    // Skipping the Add below keeps a failed audit's stale AuditResult out of
                    // auditResults.
                    continue;
                }

                // An audit is added only when it finishes without an exception. A failed audit
                // leaves no slot, so auditResults indexes do not line up with auditList when any
                // audit fails.
                auditResults.Add(BeaconRCM.AuditUtility.AuditResult);
            }
        }

        /// <summary>
        /// Thread worker to run the loop audit
        /// </summary>
        private void LoopAuditWorker()
        {
            try
            {
                BeaconRCM.AuditUtility.AuditLoops();
            }
            catch (Exception ex)
            {
                BeaconLogger.post(ex.Message);
            }

        }

        /// <summary>
        /// Adds a row to the data grid view which displays the audit results.
        /// </summary>
        /// <param name="obj"></param>
        private void AddRowToAuditResult(object obj, BeaconRCM.Recommendation rec,
                                        int index1, int index2)
        {
            // The row layout follows the grid columns: 0 Ignore, 1 Details, 2 Type, 3 Name, 4
            // Project, 5 Error, 6 Action, 7 LoopID, 8 TagID, 9 RevID, 10 and 11 audit indexes, 12
            // the object itself.
            object[] row = new object[13];

            // The Ignore cell starts as a bool, not as the column's "0" or "1" strings. Handlers
            // compare cell values with TrueValue by reference, so false reads as unticked, and the
            // first click replaces it with TrueValue.
            row[0] = false;
            row[1] = "";

            // Underscores become spaces for display only. The save handler reverses this to
            // recover the enum key, so a key that already holds a real space would not round-trip.
            row[5] = rec.Problem.Replace('_',' ');
            // The action text is shown as given. Only the problem text gets the underscore
            // replacement.
            row[6] = rec.Action;

            // Ids default to 0. Handlers treat 0 as "not available" and refuse to ignore or open
            // such rows.
            row[7] = 0; //loop id
            row[8] = 0; //tag id
            row[9] = 0; //revision id

            // Cells 10 and 11 carry the position of the finding: the index into auditResults and
            // the index into that audit's invalid list. The save handler uses them to find the
            // same object again, so auditResults must not change between display and save.
            row[10] = index1;
            row[11] = index2;
            // The object is kept in a hidden cell so Details can open panels, strips and strip
            // revisions without a database lookup.
            row[12] = obj;

            // The checks run in this order and the first matching type wins. An object of none of
            // these types still gets a row, with null type, name and project cells. The save
            // handler, the click handler and setAuditHasChanges all pass over rows whose cell 2 is
            // null.
            if (obj is BeaconRCM.Loop)
            {
                // The cast cannot fail, because the is test has already confirmed the type.
                BeaconRCM.Loop loop = (BeaconRCM.Loop)obj;
                // A null project is replaced with an empty string on the shared object, so the
                // grid and later uses see "" rather than null.
                if (loop.Project == null)
                {
                    loop.Project = "";
                }

                row[2] = "Loop";
                // The display name comes from LoopUtility.GetName. The export builds loop names
                // with the same helper, so the grid and the file show matching names.
                row[3] = BeaconRCM.LoopUtility.GetName(loop);
                row[4] = loop.Project;
                // A positive loop id enables the Details button and lets the row be ticked and
                // saved as ignored.
                row[7] = loop.LoopID;
            }
            else if (obj is BeaconRCM.Tag)
            {
                BeaconRCM.Tag tag = (BeaconRCM.Tag)obj;

                // This is the same null-to-empty step as for loops, applied to MELRADEXProject,
                // which is the value shown as the tag's project.
                if (tag.MELRADEXProject == null)
                {
                    tag.MELRADEXProject = "";
                }

                row[2] = "Tag";
                row[3] = BeaconRCM.TagUtility.GetName(tag);
                row[4] = tag.MELRADEXProject;
                // Cell 8 holds the tag id. The save handler passes it to DatabaseUtility.GetTag,
                // and the Details button passes it to TagDetailsForm.Populate.
                row[8] = tag.TagID;
            }
            else if (obj is BeaconRCM.LoopRevision)
            {
                // Loop revision rows are named after their loop, so the loop is fetched first:
                // locally by LoopID and, when that gives nothing, through the MELRADEX revision
                // and drawing ids.
                BeaconRCM.LoopRevision loopRev = (BeaconRCM.LoopRevision)obj;
                BeaconRCM.Loop loop = null;

                // A failed local lookup is silenced here so that it falls through to the MELRADEX path
                // below.
                try
                {
                    // Any exception from the local lookup is dropped and leaves loop null.
                    loop = BeaconRCM.DatabaseUtility.GetLoop(loopRev.LoopID);
                }
                catch
                {
                }

                // The loop was not found locally, so the revision is treated as coming from MELRADEX
                // and looked up by its MELRADEX revision and drawing ids.
                if (loop != null)
                {
                    if (loop.Project == null)
                    {
                        loop.Project = "";
                    }

                    row[2] = "Loop Revision";
                    row[3] = BeaconRCM.LoopUtility.GetName(loop) + 
                            " rev: " + loopRev.RevisionNumber;

                    // The project shown is the revision's own project, not the loop's, even though
                    // the loop's project was normalised just above.
                    row[4] = loopRev.Project;
                    row[7] = loop.LoopID;
                    // With cell 7 holding the loop id and cell 9 the revision id, this row can be
                    // ticked, saved through GetLoopRevision with cell 9, and opened in
                    // LoopRevisionDetailsForm.
                    row[9] = loopRev.RevisionID;
                }
                else
                {
                    // This line is logged for every revision that has no local loop, whether or
                    // not the MELRADEX lookup then finds one.
                    BeaconLogger.post(
                        "This is an MELRADEX revision problem.... "
                        + "Gonna search for the MELRADEX Loop revision...");

                    // The lookup takes the revision's MELRADEXRevisionID and TEMPORARY_DWG_ID. A
                    // null result means no single loop matched.
                    BeaconRCM.Loop melradexLoop = BeaconRCM.MELRADEXDatabaseInterface.GetLoopForRevision(loopRev.MELRADEXRevisionID, 
                                                                                                loopRev.TEMPORARY_DWG_ID);

                    // No single MELRADEX loop matched. The row keeps ids of 0, so it cannot be ignored
                    // or opened.
                    if (melradexLoop == null)
                    {
                        row[2] = "Loop Revision";
                        row[3] = "No unique loop was found rev: " + loopRev.RevisionNumber;
                        row[4] = "No unique loop was found (MELRADEX)";
                    }
                    else
                    {
                        // Even when a MELRADEX loop is found, cells 7 to 9 stay 0. The row's
                        // Details button is disabled and the row cannot be saved as ignored.
                        row[2] = "Loop Revision";
                        row[3] = BeaconRCM.LoopUtility.GetName(melradexLoop) + 
                                " rev: " + loopRev.RevisionNumber;
                        // The " (MELRADEX)" suffix marks a project that came from the MELRADEX lookup path.
                        row[4] = loopRev.Project + MELRADEX_USER_IDENTIFICATION;
                    }
                }
            }
            else if (obj is BeaconRCM.TagRevision)
            {
                BeaconRCM.TagRevision tagRev = (BeaconRCM.TagRevision)obj;

                BeaconLogger.post("Found a tag revision audit error: RCM Tag ID = " + tagRev.TagID);

                // Tag revision rows resolve their tag the way loop revisions resolve their loop:
                // the local tag by TagID first, then MELRADEX by the revision and drawing ids.
                BeaconRCM.Tag tag = null;
                try
                {
                    tag = BeaconRCM.DatabaseUtility.GetTag(tagRev.TagID);
                }
                catch
                {
                }

                if (tag != null)
                {
                    // The name is computed once here and used for both the log line and the Name
                    // cell.
                    string tagName = BeaconRCM.TagUtility.GetName(tag);

                    BeaconLogger.post("Found tag for tag ID: " + 
                                        tagRev.TagID + " ("
                                        + tagName + ")");

                    // A loop id of 0 means the tag has no loop. The loop id cell is filled only
                    // when one exists.
                    if(tag.LoopID != 0)
                    {
                        //Get the tag loop.
                        BeaconRCM.Loop loop = BeaconRCM.DatabaseUtility.GetLoop(tag.LoopID);

                        if (loop.Project == null)
                        {
                            loop.Project = "";
                        }

                        // Both branches set the same project text. They differ only in whether
                        // cell 7 gets a loop id.
                        row[4] = tagRev.Project;
                        row[7] = loop.LoopID;
                    }
                    else
                    {
                        row[4] = tagRev.Project;
                    }

                    // Example: a tag named "T1" with revision number 3 gives the Name cell "T1
                    // rev: 3".
                    row[2] = "Tag Revision";
                    row[3] = tagName + " rev: " + tagRev.RevisionNumber;
                    // Cell 8 gets the tag id and cell 9 the revision id. The save handler tests
                    // cell 8 for a positive value and fetches the revision through cell 9.
                    row[8] = tag.TagID;
                    row[9] = tagRev.RevisionID;
                }
                else
                {
                    BeaconLogger.post("This is an MELRADEX revision problem... gonna search for MELRADEX revision ID:" +
                        tagRev.MELRADEXRevisionID + " and MELRADEX Drawing ID: " + tagRev.TEMPORARY_DWG_ID);

                    BeaconRCM.Tag melradexTag = BeaconRCM.MELRADEXDatabaseInterface.GetTagForRevision(tagRev.MELRADEXRevisionID,
                                                                                            tagRev.TEMPORARY_DWG_ID);

                    // A null here leaves cells 7 to 9 at 0, so the row is shown but cannot be
                    // ticked or opened.
                    if (melradexTag == null)
                    {
                        row[2] = "Tag Revision";
                        row[3] = "No unique tag was found rev: " + tagRev.RevisionNumber;
                        row[4] = "No unique tag was found (MELRADEX)";
                    }
                    else
                    {
                        row[2] = "Tag Revision";
                        row[3] = BeaconRCM.TagUtility.GetName(melradexTag) + " rev: " + tagRev.RevisionNumber;
                        row[4] = tagRev.Project + MELRADEX_USER_IDENTIFICATION;
                    }
                }
            }
            else if (obj is BeaconRCM.WiringPanel)
            {
                // Panel rows put nothing in cells 7 or 9.
                BeaconRCM.WiringPanel panel = (BeaconRCM.WiringPanel)obj;

                // Panels already ignored for this error start out ticked, so the save handler can
                // tell a kept ignore apart from one the user cleared.
                if (BeaconRCM.AuditUtility.IsAuditIgnored(panel.IgnoreAudit, rec.ErrorMessageKey))
                {
                    row[0] = true;
                }
                else
                {
                    row[0] = false;
                }

                row[2] = "Panel";
                row[3] = panel.PanelName;
                row[4] = panel.Project;
                // Cell 8, named TagID in the grid, holds the MELRADEX panel id for panel rows. A
                // nonzero value passes the Ignore click guard and enables the Details button,
                // since both look at cell 8.
                row[8] = panel.MELRADEXPanelID;
            }
            else if (obj is BeaconRCM.Strip)
            {
                // Strip rows show "panel::strip" when the owning panel can be found, for example
                // "PNL::S1" for strip "S1" in panel "PNL", and just the strip name otherwise.
                BeaconRCM.Strip strip = (BeaconRCM.Strip)obj;
                BeaconRCM.WiringPanel panel = null;

                // The panel is resolved by trying the local database first and then MELRADEX. When both
                // fail, the name shows without a panel prefix.
                if (strip != null)
                {
                    try
                    {
                        // The MELRADEX lookup runs only when the local one throws. A local call
                        // that returns null without throwing leaves panel null and skips MELRADEX.
                        panel = BeaconRCM.DatabaseUtility.GetPanel(strip.PanelID);
                    }
                    catch
                    {
                        try
                        {
                            panel = BeaconRCM.MELRADEXDatabaseInterface.GetPanel(strip.PanelID);
                        }
                        catch
                        {
                        }
                    }

                }

                row[2] = "Strip";
                if (panel == null)
                {
                    row[3] = strip.StripName;
                }
                else
                {
                    row[3] = panel.PanelName + "::" + strip.StripName;
                }
                row[4] = strip.Project;
                // As with panels, cell 8 carries the MELRADEX strip id. The save handler passes it
                // to ContainsStrip and GetStripByMELRADEXStripID.
                row[8] = strip.MELRADEXStripID;
                // As with panels, strips already ignored for this error start out ticked.
                row[0] = BeaconRCM.AuditUtility.IsAuditIgnored(strip.IgnoreAudit, rec.ErrorMessageKey);
            }
            else if (obj is BeaconRCM.StripRevision)
            {
                // Strip revisions resolve the strip first and then its panel, and the row name
                // gets a " rev: " suffix, for example "PNL::S1 rev: 2".
                BeaconRCM.StripRevision stripRev = (BeaconRCM.StripRevision)obj;
                BeaconRCM.Strip strip = null;

                // A non-zero MELRADEX strip id means the revision points at an MELRADEX strip. Otherwise the
                // local strip id is used.
                if (stripRev.MELRADEXStripID != 0)
                {
                    try
                    {
                        strip = BeaconRCM.MELRADEXDatabaseInterface.GetStrip(stripRev.MELRADEXStripID);
                    }
                    catch
                    {
                    }
                }
                else
                {
                    try
                    {
                        strip = BeaconRCM.DatabaseUtility.GetStrip(stripRev.StripID);
                    }
                    catch
                    {
                    }
                }

                // When no strip can be found, only the error, action and zeroed ids are filled and
                // the name and type cells stay empty.
                if (strip != null)
                {
                    // This is the same two-step panel lookup as in the Strip branch above.
                    BeaconRCM.WiringPanel panel = null;
                    try
                    {
                        panel = BeaconRCM.DatabaseUtility.GetPanel(strip.PanelID);
                    }
                    catch
                    {
                        try
                        {
                            panel = BeaconRCM.MELRADEXDatabaseInterface.GetPanel(strip.PanelID);
                        }
                        catch
                        {
                        }
                    }

                    row[2] = "Strip Revision";
                    if (panel == null)
                    {
                        row[3] = strip.StripName + " rev: " + stripRev.RevisionNumber;
                    }
                    else
                    {
                        row[3] = panel.PanelName + "::" + strip.StripName + " rev: " + stripRev.RevisionNumber;
                    }
                    row[4] = stripRev.Project;
                    // The local strip id goes into cell 7, the loop id cell. When it is positive,
                    // this enables the Details button and the Ignore click for the row.
                    row[7] = strip.StripID;
                    row[8] = strip.MELRADEXStripID;
                    // The save handler checks this revision id with ContainsStripRevision and
                    // fetches it with GetStripRevision.
                    row[9] = stripRev.RevisionID;
                }
            }

            // The RowsAdded handler is passed along with the values. That handler reads cells 7
            // and 8 of the new row to decide whether its Details button is enabled.
            GUIUtility.AddRow(this.AuditResultsDataGridView, row, AuditResultsDataGridView_RowsAdded);
        }

        /// <summary>
        /// Neither Select All nor Deselect All updates hasAuditChanges or the save button. The
        /// button's state changes only at the next grid content click, which recounts the ticked
        /// rows.
        /// </summary>
        private void SelectAllButton_Click(object sender, EventArgs e)
        {
            DataGridViewCheckBoxCell cb;

            //Select all the rows
            foreach (DataGridViewRow row in this.AuditResultsDataGridView.Rows)
            {
                // Cell 0 is always the Ignore check box. Select All writes the "1" TrueValue to
                // every row, including rows that cannot be ticked by clicking.
                cb = (DataGridViewCheckBoxCell)row.Cells[0];
                cb.Value = cb.TrueValue;
            }

        }

        /// <summary>
        /// Writing FalseValue also clears the bool true that AddRowToAuditResult gives panels and
        /// strips that are already ignored. On the next save, such a panel or strip row falls
        /// through to the last branch and its stored ignore flag is removed.
        /// </summary>
        private void UnSelectAllButton_Click(object sender, EventArgs e)
        {
            DataGridViewCheckBoxCell cb;

            //Unselect all the rows
            foreach (DataGridViewRow row in this.AuditResultsDataGridView.Rows)
            {
                cb = (DataGridViewCheckBoxCell)row.Cells[0];
                // Deselect All writes the "0" FalseValue to every row.
                cb.Value = cb.FalseValue;
            }
        }


        /// <summary>
        /// Walks a copy of the rows once. For each typed row it turns the Error text back into an
        /// enum key of that row's type, and for rows holding TrueValue it stores the ignore through
        /// AuditUtility.SetIgnoreAudit. Loops, loop revisions, tag revisions and strip revisions
        /// are also added to the shared ignored list. Ticked rows leave the grid, except panels.
        /// Unticked panel and strip rows can instead lose an earlier ignore.
        /// </summary>
        private void SaveIgnoredErrrosButton_Click(object sender, EventArgs e)
        {
            //Confirm the removal of the selected errors
            DialogResult result = MessageBox.Show("Are you sure you want to ignore the selected audit results ?",
                                                    "Warning",
                                                    MessageBoxButtons.YesNo);

            // Answering No skips only the loop. The save-button reset and the success message
            // after it still run.
            if (result == DialogResult.Yes)
            {
                // This shared list receives each newly ignored object, so the ignore takes effect
                // across the application as well as in the database.
                ArrayList ignoredObjects = BeaconSystemVaribales.getBeaconSystemVaribales().IgnoredAuditObjects;

                //Copy the rows so that removing a row does not skip the next one
                ArrayList gridRows = new ArrayList();
                foreach (DataGridViewRow gridRow in this.AuditResultsDataGridView.Rows)
                {
                    gridRows.Add(gridRow);
                }

                // The loop walks the copied list, so Rows.Remove inside it does not shift the
                // enumeration.
                foreach (DataGridViewRow row in gridRows)
                {
                    // The cast holds for every row because column 0 is the check box column.
                    DataGridViewCheckBoxCell chk = (DataGridViewCheckBoxCell)row.Cells[0];

                    string type = (string)row.Cells[2].Value;
                    // Cells 10 and 11 hold boxed ints, so these unboxing casts need the exact int
                    // type that AddRowToAuditResult stored.
                    int index1 = (int)row.Cells[10].Value;
                    int index2 = (int)row.Cells[11].Value;

                    if (type != null)
                    {
                        string errorMsg = (string)row.Cells[5].Value;
                        // The grid shows error keys with spaces in place of underscores, so they
                        // are put back here before matching an enum name. For example, a displayed
                        // "A B" becomes "A_B" again, and Enum.IsDefined then looks for a member of
                        // exactly that name.
                        errorMsg = errorMsg.Replace(' ', '_');

                        // CompareTo returns 0 only for equal text, so each branch matches the
                        // exact type string that AddRowToAuditResult wrote into cell 2.
                        if (type.CompareTo("Loop") == 0)
                        {
                            //Loop type
                            int loopId = (int)row.Cells[7].Value;
                            // Loop revisions that exist only in MELRADEX keep loop id 0 and are skipped
                            // here, so they cannot be ignored from this screen.
                            if (loopId > 0)
                            {
                                BeaconRCM.ConfigurationUtility.LoopAuditErrorMessageKeys key;
                                // Enum.IsDefined with a string is case-sensitive, so only an exact
                                // member name passes. The ignoreCase flag given to Enum.Parse
                                // below therefore never changes the result.
                                if (Enum.IsDefined(typeof(BeaconRCM.ConfigurationUtility.LoopAuditErrorMessageKeys), errorMsg))
                                {
                                    key = (BeaconRCM.ConfigurationUtility.LoopAuditErrorMessageKeys)Enum.Parse(typeof(BeaconRCM.ConfigurationUtility.LoopAuditErrorMessageKeys), errorMsg, true);
                                }
                                else
                                {
                                    // An error text with no matching enum key stops the whole save
                                    // and leaves the remaining rows unprocessed.
                                    throw new Exception("Unknown Loop audit error type");
                                }

                                // The loop is fetched before the tick test, so the lookup also
                                // runs for rows that are not ticked.
                                BeaconRCM.Loop loop = BeaconRCM.DatabaseUtility.GetLoop(loopId);
                                // The Ignore column uses "1" and "0" as its true and false values.
                                // Rows that are not ticked are left untouched.
                                if (chk.Value == chk.TrueValue)
                                {
                                    BeaconRCM.AuditUtility.SetIgnoreAudit(loop, (int)key);

                                    //Save it to the list of ignored objects
                                    BeaconRCM.LoopAudit audit = (BeaconRCM.LoopAudit)auditResults[index1];
                                    // Cells 10 and 11 lead back to the object the row was built
                                    // from. For example, cells holding 1 and 3 add element 3 of
                                    // InvalidLoops from the LoopAudit at auditResults[1].
                                    ignoredObjects.Add(audit.InvalidLoops[index2]);

                                    //Remove it from the display list
                                    this.AuditResultsDataGridView.Rows.Remove(row);

                                }
                            }
                        }
                        else if (type.CompareTo("Loop Revision") == 0)
                        {
                            //Loop revision
                            int loopId = (int)row.Cells[7].Value;
                            int loopRevId = (int)row.Cells[9].Value;
                            // As in the Loop branch, a MELRADEX-only revision has loop id 0 and is
                            // passed over.
                            if (loopId > 0)
                            {
                                BeaconRCM.ConfigurationUtility.LoopRevisionAuditErrorMessageKeys key;
                                if (Enum.IsDefined(typeof(BeaconRCM.ConfigurationUtility.LoopRevisionAuditErrorMessageKeys), errorMsg))
                                {
                                    key = (BeaconRCM.ConfigurationUtility.LoopRevisionAuditErrorMessageKeys)Enum.Parse(typeof(BeaconRCM.ConfigurationUtility.LoopRevisionAuditErrorMessageKeys), errorMsg, true);
                                }
                                else
                                {
                                    throw new Exception("Unknown Loop Revision audit error type");
                                }

                                // The revision is fetched by the local revision id from cell 9,
                                // and, as in the Loop branch, before the tick test.
                                BeaconRCM.LoopRevision rev = BeaconRCM.DatabaseUtility.GetLoopRevision(loopRevId);
                                if (chk.Value == chk.TrueValue)
                                {
                                    BeaconRCM.AuditUtility.SetIgnoreAudit(rev, (int)key);

                                    string auditDebug;
                                    // DebugMessage is read until it returns null, which drains any
                                    // messages queued by SetIgnoreAudit into the log.
                                    while ((auditDebug = BeaconRCM.AuditUtility.DebugMessage) != null)
                                    {
                                        BeaconLogger.post(auditDebug);
                                    }

                                    //Save it to the list of ignored objects
                                    BeaconRCM.LoopRevisionAudit audit = (BeaconRCM.LoopRevisionAudit)auditResults[index1];
                                    ignoredObjects.Add(audit.InvalidLoopRevisions[index2]);

                                    //Remove it from the display list
                                    this.AuditResultsDataGridView.Rows.Remove(row);
                                }
                            }
                        }
                        else if (type.CompareTo("Tag") == 0)
                        {
                            //Tag type
                            int tagId = (int)row.Cells[8].Value;
                            if (tagId > 0)
                            {
                                BeaconRCM.ConfigurationUtility.TagAuditErrorMessageKeys key;
                                if (Enum.IsDefined(typeof(BeaconRCM.ConfigurationUtility.TagAuditErrorMessageKeys), errorMsg))
                                {
                                    key = (BeaconRCM.ConfigurationUtility.TagAuditErrorMessageKeys)Enum.Parse(typeof(BeaconRCM.ConfigurationUtility.TagAuditErrorMessageKeys), errorMsg, true);
                                }
                                else
                                {
                                    throw new Exception("Unknown Tag audit error type");
                                }

                                BeaconRCM.Tag tag = BeaconRCM.DatabaseUtility.GetTag(tagId);
                                if (chk.Value == chk.TrueValue)
                                {
                                    // Tags differ from the other ticked types here: the flag is
                                    // stored and the row removed, but nothing is added to the
                                    // shared ignored list.
                                    BeaconRCM.AuditUtility.SetIgnoreAudit(tag, (int)key);

                                    //Remove from displayed list
                                    this.AuditResultsDataGridView.Rows.Remove(row);
                                }
                            }
                        }
                        else if (type.CompareTo("Tag Revision") == 0)
                        {
                            //Tag revision type
                            int tagId = (int)row.Cells[8].Value;
                            // Cell 9 holds the tag revision id, which GetTagRevision uses below.
                            int tagRevId = (int)row.Cells[9].Value;
                            if (tagId > 0)
                            {
                                BeaconRCM.ConfigurationUtility.TagRevisionAuditErrorMessageKeys key;
                                if (Enum.IsDefined(typeof(BeaconRCM.ConfigurationUtility.TagRevisionAuditErrorMessageKeys), errorMsg))
                                {
                                    key = (BeaconRCM.ConfigurationUtility.TagRevisionAuditErrorMessageKeys)Enum.Parse(typeof(BeaconRCM.ConfigurationUtility.TagRevisionAuditErrorMessageKeys), errorMsg, true);
                                }
                                else
                                {
                                    throw new Exception("Unknown Tag Revision audit error type");
                                }

                                BeaconRCM.TagRevision rev = BeaconRCM.DatabaseUtility.GetTagRevision(tagRevId);
                                if (chk.Value == chk.TrueValue)
                                {
                                    BeaconRCM.AuditUtility.SetIgnoreAudit(rev, (int)key);

                                    //Save it to the list of ignored objects
                                    BeaconRCM.TagRevisionAudit audit = (BeaconRCM.TagRevisionAudit)auditResults[index1];
                                    ignoredObjects.Add(audit.InvalidTagRevisions[index2]);

                                    //Remove it from the display list
                                    this.AuditResultsDataGridView.Rows.Remove(row);

                                }
                            }
                        }
                        else if (type.CompareTo("Panel") == 0)
                        {
                            //Panel type
                            int panelId = (int)row.Cells[8].Value;
                            // Panel rows store the MELRADEX panel id in cell 8, so the lookup and fetch
                            // here use the MELRADEX id rather than a local one.
                            if (BeaconRCM.DatabaseUtility.ContainsPanel(panelId))
                            {
                                BeaconRCM.ConfigurationUtility.PanelAuditErrorMessageKeys key;
                                if (Enum.IsDefined(typeof(BeaconRCM.ConfigurationUtility.PanelAuditErrorMessageKeys), errorMsg))
                                {
                                    key = (BeaconRCM.ConfigurationUtility.PanelAuditErrorMessageKeys)Enum.Parse(typeof(BeaconRCM.ConfigurationUtility.PanelAuditErrorMessageKeys), errorMsg, true);
                                }
                                else
                                {
                                    throw new Exception("Unknown Panel audit error type");
                                }
                                // Rows built for panels that are already ignored hold bool true,
                                // which is not TrueValue by reference, so they miss this branch.
                                // Their ToString gives "True", which lowers to "true", and the
                                // next branch leaves them as they are. A row ticked by a click
                                // holds "1" and enters this branch.
                                if (chk.Value == chk.TrueValue)
                                {
                                    // The panel is looked up by the MELRADEX id from cell 8.
                                    BeaconRCM.WiringPanel panel = BeaconRCM.DatabaseUtility.GetPanelByMELRADEXPanelID(panelId);
                                    // Panel rows are not removed from the grid after being
                                    // ignored, unlike the other types.
                                    BeaconRCM.AuditUtility.SetIgnoreAudit(panel, (int)key);
                                }
                                else if(chk.Value.ToString().ToLower().Equals("true"))
                                {
                                    //If the visible check box is still ticked, do not un-supress the error
                                    continue;
                                }
                                else if (BeaconRCM.DatabaseUtility.ContainsPanel(panelId))
                                {
                                    //If there is a panel and the error message was previously suppressed.
                                    //Then remove the previosly suppressed flag.
                                    BeaconRCM.WiringPanel panel = BeaconRCM.DatabaseUtility.GetPanelByMELRADEXPanelID(panelId);

                                    // The flag is unset only when it is actually set for this key,
                                    // so an unticked panel that was never ignored is left
                                    // untouched.
                                    if (AuditUtility.IsAuditIgnored(panel.IgnoreAudit, (int)key))
                                    {
                                        BeaconRCM.AuditUtility.UnsetIgnoreAudit(panel, (int)key);
                                    }
                                }
                            }
                        }
                        else if (type.CompareTo("Strip") == 0)
                        {
                            //Strip type
                            int stripId = (int)row.Cells[8].Value;
                            // Strip rows follow the same three-way pattern as panels, but a ticked
                            // strip is also removed from the grid.
                            if (BeaconRCM.DatabaseUtility.ContainsStrip(stripId))
                            {
                                BeaconRCM.ConfigurationUtility.StripAuditErrorMessageKeys key;
                                if (Enum.IsDefined(typeof(BeaconRCM.ConfigurationUtility.StripAuditErrorMessageKeys), errorMsg))
                                {
                                    key = (BeaconRCM.ConfigurationUtility.StripAuditErrorMessageKeys)Enum.Parse(typeof(BeaconRCM.ConfigurationUtility.StripAuditErrorMessageKeys), errorMsg, true);
                                }
                                else
                                {
                                    throw new Exception("Unknown Strip audit error type");
                                }
                                if (chk.Value == chk.TrueValue)
                                {
                                    BeaconRCM.Strip strip = BeaconRCM.DatabaseUtility.GetStripByMELRADEXStripID(stripId);
                                    BeaconRCM.AuditUtility.SetIgnoreAudit(strip, (int)key);

                                    //Remove it from the display list
                                    this.AuditResultsDataGridView.Rows.Remove(row);
                                }
                                else if (chk.Value.ToString().ToLower().Equals("true"))
                                {
                                    //If the visible check box is still ticked, do not un-supress the error
                                    continue;
                                }
                                else if (BeaconRCM.DatabaseUtility.ContainsStrip(stripId))
                                {
                                    //If there is a strip and the error message was previously suppressed.
                                    //Then remove the previosly suppressed flag.
                                    BeaconRCM.Strip strip = BeaconRCM.DatabaseUtility.GetStripByMELRADEXStripID(stripId);

                                    if (AuditUtility.IsAuditIgnored(strip.IgnoreAudit, (int)key))
                                    {
                                        BeaconRCM.AuditUtility.UnsetIgnoreAudit(strip, (int)key);
                                    }
                                }
                            }
                        }
                        else if (type.CompareTo("Strip Revision") == 0)
                        {
                            //Strip revision type
                            int stripId = (int)row.Cells[8].Value;
                            int stripRevisionId = (int)row.Cells[9].Value;
                            // Strip revision rows are checked by revision id, because cell 8 here
                            // holds the strip's MELRADEX id.
                            if (BeaconRCM.DatabaseUtility.ContainsStripRevision(stripRevisionId))
                            {
                                BeaconRCM.ConfigurationUtility.StripRevisionAuditErrorMessageKeys key;
                                if (Enum.IsDefined(typeof(BeaconRCM.ConfigurationUtility.StripRevisionAuditErrorMessageKeys), errorMsg))
                                {
                                    key = (BeaconRCM.ConfigurationUtility.StripRevisionAuditErrorMessageKeys)Enum.Parse(typeof(BeaconRCM.ConfigurationUtility.StripRevisionAuditErrorMessageKeys), errorMsg, true);
                                }
                                else
                                {
                                    throw new Exception("Unknown Strip Revision audit error type");
                                }
                                // A strip revision ticked by a click is stored, added to the
                                // shared ignored list and removed from the grid.
                                if (chk.Value == chk.TrueValue)
                                {
                                    BeaconRCM.StripRevision stripRev = BeaconRCM.DatabaseUtility.GetStripRevision(stripRevisionId);
                                    BeaconRCM.AuditUtility.SetIgnoreAudit(stripRev, (int)key);

                                    //Save it to the list of ignored objects
                                    BeaconRCM.StripRevisionAudit audit = (BeaconRCM.StripRevisionAudit)auditResults[index1];
                                    ignoredObjects.Add(audit.InvalidStripRevisions[index2]);

                                    //Remove it from the display list
                                    this.AuditResultsDataGridView.Rows.Remove(row);

                                }
                                else if (chk.Value.ToString().ToLower().Equals("true"))
                                {
                                    //If the visible check box is still ticked, do not un-supress the error
                                    continue;
                                }
                                else if (BeaconRCM.DatabaseUtility.ContainsStripRevision(stripRevisionId))
                                {
                                    BeaconRCM.StripRevision stripRev = BeaconRCM.DatabaseUtility.GetStripRevision(stripRevisionId);
                                }
                            }
                        }
                    }
                }//End foreach
            }//endif

            // The save button is disabled until a click on the grid ticks a row again.
            hasAuditChanges = false;
            SaveIgnoredErrrosButton.Enabled = false;

            //Display ignored audit success message.
            MessageBox.Show("Ignored audit information has been saved to the Beacon database.");
        }

        private BeaconRCM.WiringPanel addPanelToRCM(int melradexPanelID)
        {
            // The MELRADEX panel is copied into the local store with its approval and edit times set to
            // now.
            BeaconRCM.WiringPanel panel = InformationUtility. getPanelByMelradexID(melradexPanelID);

            //Save the correct approval date
            panel.ApprovedDate = DateTime.Now;
            panel.LastEdit = DateTime.Now;

            BeaconRCM.DatabaseUtility.AddPanelQuery(panel);

            return panel;
        }

        private BeaconRCM.Strip addStripToRCM(int melradexStripID)
        {
            // Same as for panels: the MELRADEX strip is added locally, stamped with the current time.
            BeaconRCM.Strip strip = InformationUtility.getStripByMelradexID(melradexStripID);

            //Save the correct approval date
            strip.ApprovedDate = DateTime.Now;
            strip.LastEdit = DateTime.Now;

            BeaconRCM.DatabaseUtility.AddStripQuery(strip);

            return strip;
        }

        private BeaconRCM.StripRevision addStripRevisionToRCM(int melradexStripRevisionID)
        {
            // The MELRADEX strip revision is added locally with approval and edit times set to now.
            BeaconRCM.StripRevision strip = BeaconRCM.MELRADEXDatabaseInterface.GetStripRevision(melradexStripRevisionID);

            //Save the correct approval date
            strip.ApprovedDate = DateTime.Now;
            strip.LastEdit = DateTime.Now;

            BeaconRCM.DatabaseUtility.AddStripRevisionQuery(strip);

            return strip;
        }

        /// <summary>
        /// Writes every finding of the latest run. The data comes from auditResults rather than
        /// from the grid, so rows already ignored and removed from the grid are still written. Each
        /// record has eight fields: Date, Type, Name, Revision, Project, Error, Action and user.
        /// Strip records add a Panel field, and strip revision records add a blank Panel field and
        /// the strip name.
        /// </summary>
        private void ExportAuditResultsButton_Click(object sender, EventArgs e)
        {
            //Make sure we have been given somewhere to save the file to
            if (exportFileDialog.ShowDialog() == DialogResult.OK)
            {
                // The chosen path is opened with a StreamWriter, which creates the file or
                // overwrites an existing one and writes UTF-8 text.
                string fileName = exportFileDialog.FileName;
                //Open the file for writting the result to
                StreamWriter printFile = new StreamWriter(fileName);

                //Write header
                printFile.WriteLine("Date, Type, Name, Revision, Project, Error, Action, MELRADEX User Name, Panel, Strip");

                // Each element is cast to BeaconRCM.Audit and then tested against the seven audit
                // classes. An element of any other class writes nothing.
                foreach (BeaconRCM.Audit audit in this.auditResults)
                {
                    if (audit is BeaconRCM.LoopAudit)
                    {
                        BeaconRCM.LoopAudit loopAudit = (BeaconRCM.LoopAudit)audit;

                        // Recommendations is indexed in step with the invalid list, so entry i
                        // describes object i.
                        for (int i = 0; i < loopAudit.InvalidLoops.Count; i++)
                        {
                            BeaconRCM.Recommendation rec = (BeaconRCM.Recommendation)loopAudit.Recommendations[i];

                            Loop loop = (BeaconRCM.Loop)loopAudit.InvalidLoops[i];

                            // Fields are joined with ", " and written without quotes. A comma
                            // inside a name, project, problem or action moves the later values
                            // into other columns.
                            printFile.Write(loop.LastEdit.ToString() + ", Loop, ");
                            printFile.Write(BeaconRCM.LoopUtility.GetName(loop) + ", ");
                            // The Revision column holds "n/a" for loops, tags, panels and strips,
                            // which have no revision number.
                            printFile.Write("n/a, ");
                            printFile.Write(loop.Project + ", ");
                            printFile.Write(rec.Problem + ", ");
                            printFile.Write(rec.Action + ", ");

                            // For loops, userId comes from MELRADEXUserID and is what the local
                            // GetUser lookup below receives. The other types read UserID.
                            int userId = loop.MELRADEXUserID;
                            string username = UNKNOWN_USER;

                            try
                            {
                                // MELRADEX User
                                try
                                {
                                    // Any failure of the conversion, the lookup or the InUserName
                                    // read is dropped by the empty catch, which leaves username
                                    // unchanged.
                                    int inNumber = Convert.ToInt32(loop.MELRADEXUserID);
                                    BeaconRCM.User melradexUser = BeaconRCM.DatabaseUtility.GetMELRADEXUser(inNumber);
                                    username = melradexUser.InUserName;
                                }
                                catch { }

                                // Whatever the GetMELRADEXUser lookup found is replaced here. An MELRADEX
                                // user name wins and gets the " (MELRADEX)" suffix, otherwise the local
                                // user is used.
                                username = loop.MELRADEXUserName;
                                // Example: a MELRADEXUserName of "ops1" writes "ops1 (MELRADEX)".
                                // A null or empty name leads to the local user by userId. If that
                                // lookup or its Username read throws, the outer catch writes
                                // "Unknown" for an empty name.
                                if (username != null && username.Length > 0)
                                    username = username + MELRADEX_USER_IDENTIFICATION;
                                else
                                {
                                    BeaconRCM.User user = BeaconRCM.DatabaseUtility.GetUser(userId);
                                    username = user.Username;
                                }
                            }
                            catch
                            {
                                // The catch repeats the same name test, so a throwing local lookup
                                // still ends with a MELRADEX name or "Unknown".
                                username = loop.MELRADEXUserName;

                                if (username != null && username.Length > 0)
                                {
                                    username = username + MELRADEX_USER_IDENTIFICATION;
                                }
                                else
                                {
                                    username = UNKNOWN_USER;
                                }
                            }

                            // WriteLine ends the record after the user field, so the Panel and
                            // Strip columns stay empty for loops.
                            printFile.WriteLine(username);
                        }
                    }
                    else if (audit is BeaconRCM.LoopRevisionAudit)
                    {
                        BeaconRCM.LoopRevisionAudit loopAudit = (BeaconRCM.LoopRevisionAudit)audit;

                        for (int i = 0; i < loopAudit.InvalidLoopRevisions.Count; i++)
                        {
                            BeaconRCM.Recommendation rec = (BeaconRCM.Recommendation)loopAudit.Recommendations[i];

                            LoopRevision loopRevison = (BeaconRCM.LoopRevision)loopAudit.InvalidLoopRevisions[i];
                            Loop loop = null;
                            // A local loop is preferred. A null local result and an exception both
                            // fall back to the MELRADEX lookup, and a null from that lookup writes
                            // "No unique loop found".
                            try
                            {
                                // GetLoop returns null for a revision that only MELRADEX has (LoopID 0).
                                loop = BeaconRCM.DatabaseUtility.GetLoop(loopRevison.LoopID)
                                    ?? BeaconRCM.MELRADEXDatabaseInterface.GetLoopForRevision(loopRevison.MELRADEXRevisionID, loopRevison.TEMPORARY_DWG_ID);
                            }
                            catch
                            {
                                loop = BeaconRCM.MELRADEXDatabaseInterface.GetLoopForRevision(loopRevison.MELRADEXRevisionID, loopRevison.TEMPORARY_DWG_ID);
                            }

                            printFile.Write(loopRevison.LastEdit.ToString() + ", Loop Revision, ");
                            if (loop == null)
                            {
                                printFile.Write("No unique loop found, ");
                            }
                            else
                            {
                                printFile.Write(BeaconRCM.LoopUtility.GetName(loop) + ", ");
                            }
                            // Revision records put the revision number in the Revision column
                            // instead of "n/a".
                            printFile.Write(loopRevison.RevisionNumber + ", ");
                            printFile.Write(loopRevison.Project + ", ");
                            printFile.Write(rec.Problem + ", ");
                            printFile.Write(rec.Action + ", ");

                            // Revision records use UserID as the local user id.
                            int userId = loopRevison.UserID;
                            string username = UNKNOWN_USER;

                            try
                            {
                                // MELRADEX User
                                try
                                {
                                    int inNumber = Convert.ToInt32(loopRevison.MELRADEXUserID);
                                    BeaconRCM.User melradexUser = BeaconRCM.DatabaseUtility.GetMELRADEXUser(inNumber);
                                    username = melradexUser.InUserName;
                                }
                                catch { }

                                username = loopRevison.MELRADEXUserName;
                                if (username != null && username.Length > 0)
                                    username = username + MELRADEX_USER_IDENTIFICATION;
                                else
                                {
                                    BeaconRCM.User user = BeaconRCM.DatabaseUtility.GetUser(userId);
                                    username = user.Username;
                                }
                            }
                            catch
                            {
                                username = loopRevison.MELRADEXUserName;

                                if (username != null && username.Length > 0)
                                {
                                    username = username + MELRADEX_USER_IDENTIFICATION;
                                }
                                else
                                {
                                    username = UNKNOWN_USER;
                                }
                            }

                            printFile.WriteLine(username);
                        }
                    }
                    else if (audit is BeaconRCM.TagAudit)
                    {
                        BeaconRCM.TagAudit tagAudit = (BeaconRCM.TagAudit)audit;

                        for (int i = 0; i < tagAudit.InvalidTags.Count; i++)
                        {
                            BeaconRCM.Recommendation rec = (BeaconRCM.Recommendation)tagAudit.Recommendations[i];

                            Tag tag = (BeaconRCM.Tag)tagAudit.InvalidTags[i];

                            printFile.Write(tag.LastEdit.ToString() + ", Tag, ");
                            printFile.Write(BeaconRCM.TagUtility.GetName(tag) + ", ");
                            printFile.Write("n/a, ");
                            // Tags write MELRADEXProject as the project, matching the grid.
                            printFile.Write(tag.MELRADEXProject + ", ");
                            printFile.Write(rec.Problem + ", ");
                            printFile.Write(rec.Action + ", ");

                            int userId = tag.UserID;
                            string username = UNKNOWN_USER;

                            try
                            {
                                // MELRADEX User
                                try
                                {
                                    int inNumber = Convert.ToInt32(tag.MELRADEXUserID);
                                    BeaconRCM.User melradexUser = BeaconRCM.DatabaseUtility.GetMELRADEXUser(inNumber);
                                    username = melradexUser.InUserName;
                                }
                                catch { }

                                username = tag.MELRADEXUserName;
                                if (username != null && username.Length > 0)
                                    username = username + MELRADEX_USER_IDENTIFICATION;
                                else
                                {
                                    BeaconRCM.User user = BeaconRCM.DatabaseUtility.GetUser(userId);
                                    username = user.Username;
                                }
                            }
                            catch
                            {
                                username = tag.MELRADEXUserName;

                                if (username != null && username.Length > 0)
                                {
                                    username = username + MELRADEX_USER_IDENTIFICATION;
                                }
                                else
                                {
                                    username = UNKNOWN_USER;
                                }
                            }

                            printFile.WriteLine(username);
                        }
                    }
                    else if (audit is BeaconRCM.TagRevisionAudit)
                    {
                        BeaconRCM.TagRevisionAudit tagAudit = (BeaconRCM.TagRevisionAudit)audit;

                        for (int i = 0; i < tagAudit.InvalidTagRevisions.Count; i++)
                        {
                            BeaconRCM.Recommendation rec = (BeaconRCM.Recommendation)tagAudit.Recommendations[i];

                            TagRevision tagRevison = (BeaconRCM.TagRevision)tagAudit.InvalidTagRevisions[i];
                            Tag tag = null;
                            try
                            {
                                // Unlike loop revisions, only an exception here leads to the
                                // MELRADEX lookup. A local null result is written as "No unique
                                // tag found".
                                tag = BeaconRCM.DatabaseUtility.GetTag(tagRevison.TagID);
                            }
                            catch
                            {
                                tag = BeaconRCM.MELRADEXDatabaseInterface.GetTagForRevision(tagRevison.MELRADEXRevisionID, tagRevison.TEMPORARY_DWG_ID);
                            }

                            printFile.Write(tagRevison.LastEdit.ToString() + ", Tag Revision, ");
                            printFile.Write((tag != null ? BeaconRCM.TagUtility.GetName(tag) : "No unique tag found") + ", ");
                            printFile.Write(tagRevison.RevisionNumber + ", ");
                            printFile.Write(tagRevison.Project + ", ");
                            printFile.Write(rec.Problem + ", ");
                            printFile.Write(rec.Action + ", ");

                            int userId = tagRevison.UserID;
                            string username = UNKNOWN_USER;

                            try
                            {
                                // MELRADEX User
                                try
                                {
                                    int inNumber = Convert.ToInt32(tagRevison.MELRADEXUserID);
                                    BeaconRCM.User melradexUser = BeaconRCM.DatabaseUtility.GetMELRADEXUser(inNumber);
                                    username = melradexUser.InUserName;
                                }
                                catch { }

                                // Unlike the other types, this branch keeps the name from
                                // GetMELRADEXUser when the lookup succeeds.
                                if (username != null && username.Length > 0)
                                    username = username + MELRADEX_USER_IDENTIFICATION;
                                else
                                {
                                    BeaconRCM.User user = BeaconRCM.DatabaseUtility.GetUser(userId);
                                    username = user.Username;
                                }
                            }
                            catch
                            {
                                // When the local user lookup throws, only the revision's
                                // MELRADEXUserName is tried. This branch has no MELRADEX user
                                // lookup by id.
                                username = tagRevison.MELRADEXUserName;

                                if (username != null && username.Length > 0)
                                    username = username + MELRADEX_USER_IDENTIFICATION;
                                else
                                    username = UNKNOWN_USER;
                            }

                            printFile.WriteLine(username);
                        }
                    }
                    else if (audit is BeaconRCM.WiringPanelAudit)
                    {
                        BeaconRCM.WiringPanelAudit panelAudit = (BeaconRCM.WiringPanelAudit)audit;

                        for (int i = 0; i < panelAudit.InvalidPanels.Count; i++)
                        {
                            BeaconRCM.Recommendation rec = (BeaconRCM.Recommendation)panelAudit.Recommendations[i];

                            WiringPanel panel = (BeaconRCM.WiringPanel)panelAudit.InvalidPanels[i];

                            printFile.Write(panel.LastEdit.ToString() + ", Panel, ");
                            printFile.Write(panel.PanelName + ", ");
                            printFile.Write("n/a, ");
                            printFile.Write(panel.Project + ", ");
                            printFile.Write(rec.Problem + ", ");
                            printFile.Write(rec.Action + ", ");

                            // Panels skip the GetMELRADEXUser step. The order is MELRADEXUserName,
                            // then the local user by UserID, then the MELRADEX user by UserID, and
                            // finally "Unknown" when the name is empty.
                            int userId = panel.UserID;
                            string username = UNKNOWN_USER;

                            try
                            {
                                username = panel.MELRADEXUserName;
                                if (username != null && username.Length > 0)
                                    username = username + MELRADEX_USER_IDENTIFICATION;
                                else
                                {
                                    BeaconRCM.User user = BeaconRCM.DatabaseUtility.GetUser(userId);
                                    username = user.Username;
                                }
                            }
                            catch
                            {
                                // For panels, a failed local user lookup is retried against MELRADEX
                                // before the name fields are used.
                                try
                                {
                                    BeaconRCM.User user = BeaconRCM.MELRADEXDatabaseInterface.GetUser(userId);
                                    username = user.Username;
                                }
                                catch
                                {
                                    username = panel.MELRADEXUserName;

                                    if (username != null && username.Length > 0)
                                        username = username + MELRADEX_USER_IDENTIFICATION;
                                    else
                                        username = UNKNOWN_USER;
                                }
                            }

                            // Panel records end after the user field, like loops.
                            printFile.WriteLine(username);

                            // Exporting also stamps LastAudit and saves panels that exist locally,
                            // so an export changes the database.
                            if (BeaconRCM.DatabaseUtility.ContainsPanel(panel.PanelID))
                            {
                                // ContainsPanel receives the panel's own PanelID here, whereas the
                                // save handler passes it the MELRADEX id held in grid cell 8.
                                panel.LastAudit = DateTime.Now;
                                BeaconRCM.DatabaseUtility.UpdatePanel(panel);
                            }
                        }
                    }
                    else if (audit is BeaconRCM.StripAudit)
                    {
                        BeaconRCM.StripAudit panelAudit = (BeaconRCM.StripAudit)audit;

                        for (int i = 0; i < panelAudit.InvalidStrips.Count; i++)
                        {
                            BeaconRCM.Recommendation rec = (BeaconRCM.Recommendation)panelAudit.Recommendations[i];

                            Strip strip = (BeaconRCM.Strip)panelAudit.InvalidStrips[i];
                            // The owning panel is looked up as in the grid: local first, MELRADEX
                            // only after an exception, and null when both fail.
                            WiringPanel panel = null;

                            try
                            {
                                panel = BeaconRCM.DatabaseUtility.GetPanel(strip.PanelID);
                            }
                            catch
                            {
                                try
                                {
                                    panel = BeaconRCM.MELRADEXDatabaseInterface.GetPanel(strip.PanelID);
                                }
                                catch
                                {
                                }
                            }

                            // The strip name is written alone here, without the "panel::" prefix
                            // used in the grid. The panel goes in the ninth field instead.
                            printFile.Write(strip.LastEdit.ToString() + ", Strip, ");
                            printFile.Write(strip.StripName + ", ");
                            printFile.Write("n/a, ");
                            printFile.Write(strip.Project + ", ");
                            printFile.Write(rec.Problem + ", ");
                            printFile.Write(rec.Action + ", ");

                            int userId = strip.UserID;
                            string username = UNKNOWN_USER;

                            try
                            {
                                username = strip.MELRADEXUserName;
                                if (username != null && username.Length > 0)
                                    username = username + MELRADEX_USER_IDENTIFICATION;
                                else
                                {
                                    BeaconRCM.User user = BeaconRCM.DatabaseUtility.GetUser(userId);
                                    username = user.Username;
                                }
                            }
                            catch
                            {
                                try
                                {
                                    BeaconRCM.User user = BeaconRCM.MELRADEXDatabaseInterface.GetUser(userId);
                                    username = user.Username;
                                }
                                catch
                                {
                                    username = strip.MELRADEXUserName;

                                    if (username != null && username.Length > 0)
                                        username = username + MELRADEX_USER_IDENTIFICATION;
                                    else
                                        username = UNKNOWN_USER;
                                }
                            }

                            // The user field ends with a separator here, so the panel name lands
                            // in the Panel column.
                            printFile.Write(username + ", ");

                            // "Panel not found" is written when neither lookup produced a panel.
                            if (panel != null)
                                printFile.WriteLine(panel.PanelName);
                            else
                                printFile.WriteLine("Panel not found");

                            // As with panels, export updates LastAudit on local strips.
                            if (BeaconRCM.DatabaseUtility.ContainsStrip(strip.StripID))
                            {
                                // As with panels, only strips whose local StripID exists are
                                // stamped and saved.
                                strip.LastAudit = DateTime.Now;
                                BeaconRCM.DatabaseUtility.UpdateStrip(strip);
                            }
                        }
                    }
                    else if (audit is BeaconRCM.StripRevisionAudit)
                    {
                        BeaconRCM.StripRevisionAudit stripAudit = (BeaconRCM.StripRevisionAudit)audit;

                        for (int i = 0; i < stripAudit.InvalidStripRevisions.Count; i++)
                        {
                            BeaconRCM.Recommendation rec = (BeaconRCM.Recommendation)stripAudit.Recommendations[i];

                            StripRevision stripRevison = (BeaconRCM.StripRevision)stripAudit.InvalidStripRevisions[i];
                            Strip strip = null;
                            try
                            {
                                // The strip is looked up by local StripID first and by
                                // MELRADEXStripID only when that throws. The grid instead picks
                                // one lookup based on whether MELRADEXStripID is nonzero.
                                strip = BeaconRCM.DatabaseUtility.GetStrip(stripRevison.StripID);
                            }
                            catch
                            {
                                try
                                {
                                    strip = BeaconRCM.MELRADEXDatabaseInterface.GetStrip(stripRevison.MELRADEXStripID);
                                }
                                catch
                                {
                                }
                            }

                            printFile.Write(stripRevison.LastEdit.ToString() + ", Strip Revision, ");
                            printFile.Write((strip != null ? strip.StripName : "No strip found") + ", ");
                            printFile.Write(stripRevison.RevisionNumber + ", ");
                            printFile.Write(stripRevison.Project + ", ");
                            printFile.Write(rec.Problem + ", ");
                            printFile.Write(rec.Action + ", ");

                            int userId = stripRevison.UserID;
                            string username = UNKNOWN_USER;

                            try
                            {
                                // MELRADEX User
                                try
                                {
                                    int inNumber = Convert.ToInt32(stripRevison.MELRADEXUserID);
                                    BeaconRCM.User melradexUser = BeaconRCM.DatabaseUtility.GetMELRADEXUser(inNumber);
                                    username = melradexUser.InUserName;
                                }
                                catch { }

                                username = stripRevison.MELRADEXUserName;
                                if (username != null && username.Length > 0)
                                    username = username + MELRADEX_USER_IDENTIFICATION;
                                else
                                {
                                    BeaconRCM.User user = BeaconRCM.DatabaseUtility.GetUser(userId);
                                    username = user.Username;
                                }
                            }
                            catch
                            {
                                // Like panels and strips, strip revisions try the MELRADEX user by
                                // UserID before falling back to the name.
                                try
                                {
                                    BeaconRCM.User user = BeaconRCM.MELRADEXDatabaseInterface.GetUser(userId);
                                    username = user.Username;
                                }
                                catch
                                {
                                    username = stripRevison.MELRADEXUserName;

                                    if (username != null && username.Length > 0)
                                        username = username + MELRADEX_USER_IDENTIFICATION;
                                    else
                                        username = UNKNOWN_USER;
                                }
                            }

                            printFile.Write(username + ", ");
                            // An empty field is written before the strip name, so the strip lands
                            // in the Strip column and the Panel column stays blank.
                            printFile.Write(", ");
                            // Example record end: user "ops1 (MELRADEX)" and strip "S1" write
                            // "ops1 (MELRADEX), , S1, ". The trailing separator leaves an empty
                            // eleventh field.
                            if (strip != null)
                                printFile.WriteLine(strip.StripName + ", ");
                            else
                                printFile.WriteLine("No strip found, ");
                        }
                    }
                }//end foreach

                //Clean up
                printFile.Flush();
                // The file is closed only after every record is written. An exception partway
                // leaves the writer open.
                printFile.Close();


                // The message appears after the writer is closed, so the file is complete by the
                // time the user sees it.
                MessageBox.Show("Audit data has been exported.",
                    "Export", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Sets and returns hasAuditChanges, which is true when any typed row is ticked. It stops
        /// at the first match.
        /// </summary>
        private bool setAuditHasChanges()
        {
            // Resetting first means a grid with no ticked rows ends with false.
            hasAuditChanges = false;
            foreach (DataGridViewRow row in this.AuditResultsDataGridView.Rows)
            {
                // Rows with no type, such as unresolved strip revisions, are ignored.
                string type = (string)row.Cells[2].Value;

                if (type != null)
                {
                    DataGridViewCheckBoxCell chk = (DataGridViewCheckBoxCell)row.Cells[0];

                    // This is a reference comparison. Cells set from TrueValue by a click or by
                    // Select All match, but the bool true given to already ignored panels and
                    // strips does not, so those rows alone never enable the save button.
                    if (chk.Value == chk.TrueValue)
                    {
                        hasAuditChanges = true;
                        break;
                    }
                }
            }

            return hasAuditChanges;
        }

        /// <summary>
        /// Fires for clicks on a cell's content, such as the Ignore check box, the Details button
        /// or the text of a text cell. Clicks on text cells reach neither branch and only refresh
        /// the save button.
        /// </summary>
        private void AuditResultsDataGridView_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex == -1)
            {
                // Header clicks arrive with row index -1.
                return;
            }

            DataGridViewRow row = AuditResultsDataGridView.Rows[e.RowIndex];

            if (e.ColumnIndex == 0)
            {
                // The casts need the ints that AddRowToAuditResult stored in cells 7 and 8.
                int loopId = (int)AuditResultsDataGridView.Rows[e.RowIndex].Cells[7].Value;
                // Cell 8 holds a tag id for tag and tag revision rows, but a MELRADEX panel or
                // strip id for panel, strip and strip revision rows. Those rows pass this guard
                // whenever that id is nonzero.
                int tagId = (int)AuditResultsDataGridView.Rows[e.RowIndex].Cells[8].Value;

                // Both ids are 0 for panels, strips and MELRADEX-only revisions, so ticking is blocked
                // for them. Strip revision rows do carry the strip id in cell 7, so they still
                // pass this check.
                if (loopId == 0 && tagId == 0)
                {
                    //Disable check boxes for panels and strips
                    return;
                }

                string type = (string)row.Cells[2].Value;

                if (type != null)
                {
                    // Example: a new row holds bool false, so the first click sets "1", the next
                    // "0" and the next "1". A panel row that starts as bool true also gets "1" on
                    // its first click, so it takes two clicks to untick.
                    DataGridViewCheckBoxCell cb = (DataGridViewCheckBoxCell)row.Cells[0];

                    // The Ignore column is read-only, so ticking is done here by swapping between
                    // the column's true and false values.
                    if (cb.Value == cb.TrueValue)
                    {
                        cb.Value = cb.FalseValue;
                    }
                    else
                    {
                        cb.Value = cb.TrueValue;
                    }
                }
            }
            else if (e.ColumnIndex == 1)
            {
                // Details opens a modal form chosen by the type text. The loop, loop revision, tag
                // and tag revision forms load by id, while the panel and strip forms receive the
                // objects directly.
                string type = (string)row.Cells[2].Value;

                if (type != null)
                {
                    bool invalidEntry = false;
                    if (type.CompareTo("Loop") == 0)
                    {
                        //Go to details form
                        int loopId = (int)AuditResultsDataGridView.Rows[e.RowIndex].Cells[7].Value;
                        // The loop form is given the shared list of approved tags from
                        // BeaconSystemVaribales before it is populated.
                        if (loopId > 0)
                        {
                            //Go to loop details form
                            LoopDetailsForm form =
                                new LoopDetailsForm(BeaconSystemVaribales.getBeaconSystemVaribales().AllApprovedTagsList);
                            form.Populate(loopId);
                            form.ShowDialog();
                        }
                        else
                        {
                            invalidEntry = true;
                        }
                    }
                    else if (type.CompareTo("Loop Revision") == 0)
                    {
                        int loopRevId = (int)AuditResultsDataGridView.Rows[e.RowIndex].Cells[9].Value;
                        // Loop revisions are gated on the revision id in cell 9, not on the loop
                        // id that the Ignore guard uses.
                        if (loopRevId > 0)
                        {
                            //Go to loop rev details form
                            LoopRevisionDetailsForm form = new LoopRevisionDetailsForm();
                            form.Populate(loopRevId);
                            form.ShowDialog();
                        }
                        else
                        {
                            invalidEntry = true;
                        }
                    }
                    else if (type.CompareTo("Tag") == 0)
                    {
                        int tagId = (int)AuditResultsDataGridView.Rows[e.RowIndex].Cells[8].Value;
                        if (tagId > 0)
                        {
                            //Go to tag details form
                            TagDetailsForm form = new TagDetailsForm();
                            form.Populate(tagId);
                            form.ShowDialog();
                        }
                        else
                        {
                            invalidEntry = true;
                        }
                    }
                    else if (type.CompareTo("Tag Revision") == 0)
                    {
                        int tagRevId = (int)AuditResultsDataGridView.Rows[e.RowIndex].Cells[9].Value;
                        if (tagRevId > 0)
                        {
                            //Go to tag rev details form
                            TagRevisionDetailsForm form = new TagRevisionDetailsForm();
                            form.Populate(tagRevId);
                            form.ShowDialog();
                        }
                        else
                        {
                            invalidEntry = true;
                        }
                    }
                    else if (type.CompareTo("Panel") == 0)
                    {
                        //Go to panel details form
                        BeaconRCM.WiringPanel panel = (BeaconRCM.WiringPanel)row.Cells[12].Value;

                        // The panel object was stored in cell 12 when the row was built, so no
                        // lookup is needed here.
                        PanelStripDetailsForm form = new PanelStripDetailsForm();
                        // Panels open with no strip and no revision.
                        form.Populate(panel, null, null);
                        form.ShowDialog();

                    }
                    else if (type.CompareTo("Strip") == 0)
                    {
                        //Go to strip details form
                        BeaconRCM.Strip strip = (BeaconRCM.Strip)row.Cells[12].Value;

                        BeaconRCM.WiringPanel panel = null;

                        try
                        {
                            // A local lookup that returns null without throwing leaves panel null,
                            // and the form is populated with that null.
                            panel = BeaconRCM.DatabaseUtility.GetPanel(strip.PanelID);
                        }
                        catch (Exception ex)
                        {
                            // The local lookup failing is taken to mean the panel lives in MELRADEX.
                            panel = BeaconRCM.MELRADEXDatabaseInterface.GetPanel(strip.PanelID);
                        }

                        PanelStripDetailsForm form = new PanelStripDetailsForm();
                        form.Populate(panel, strip, null);
                        form.ShowDialog();
                    }
                    else if (type.CompareTo("Strip Revision") == 0)
                    {
                        // The strip and panel are resolved again here rather than taken from the
                        // row.
                        BeaconRCM.StripRevision stripRevision = (BeaconRCM.StripRevision)row.Cells[12].Value;

                        BeaconRCM.Strip strip = null;
                        BeaconRCM.WiringPanel panel = null;

                        try
                        {
                            strip = BeaconRCM.DatabaseUtility.GetStrip(stripRevision.StripID);
                        }
                        catch (Exception ex)
                        {
                            // The fallback passes the MELRADEX strip id to the MELRADEX lookup.
                            strip = BeaconRCM.MELRADEXDatabaseInterface.GetStrip(stripRevision.MELRADEXStripID);
                        }

                        try
                        {
                            panel = BeaconRCM.DatabaseUtility.GetPanel(strip.PanelID);
                        }
                        catch (Exception ex)
                        {
                            panel = BeaconRCM.MELRADEXDatabaseInterface.GetPanel(strip.PanelID);
                        }

                        PanelStripDetailsForm form = new PanelStripDetailsForm();
                        form.Populate(panel, strip, stripRevision);
                        form.ShowDialog();
                    }
                }
            }

            // The save button is enabled only while at least one row holds the column's TrueValue.
            setAuditHasChanges();
            // This runs after every content click, Details included, so closing a details form
            // also refreshes the save button.
            if (hasAuditChanges == true)
                SaveIgnoredErrrosButton.Enabled = true;
            else
                SaveIgnoredErrrosButton.Enabled = false;
        }

        /// <summary>
        /// Runs on the UI thread every 250 ms while enabled. Each tick copies the worker's status
        /// into the labels and the bar. The branch below runs once the worker has ended.
        /// </summary>
        private void AuditProgressTimer_Tick(object sender, EventArgs e)
        {
            // currentAudit is read without locking, so the label can lag the worker by up to one
            // interval.
            this.CurrentAuditLabel.Text = "Current Audit: " + currentAudit;

            this.AuditProgressLabel.Text = "Audit Progress: " + BeaconRCM.AuditUtility.AuditProgressMessage;
            // Adding 0.5 before the int cast rounds to the nearest whole percent. For example,
            // 99.6 becomes 100 and 42.4 becomes 42.
            int progress = (int)(BeaconRCM.AuditUtility.AuditProgress + 0.5);
            //Clip progress to a maximum of 100
            if (progress > 100)
            {
                // The ProgressBar throws if Value goes above its Maximum, which is 100 by default
                // here.
                progress = 100;
            }
            this.AuditProgressBar.Value = progress;
            // The worker has ended, so this tick is the only place where results are copied into
            // the grid and the controls are unlocked. It runs once, because the timer is disabled
            // further down.
            if (worker.IsAlive == false)
            {
                int errorCount = 0;

                // i becomes cell 10 and j becomes cell 11 of each row. i follows the order in
                // which AuditWorker added the audits.
                for (int i = 0; i < auditResults.Count; i++)
                {
                    BeaconRCM.Audit audit = (BeaconRCM.Audit)auditResults[i];

                    // The error count is the total of all recommendations, which matches the
                    // number of rows added below.
                    errorCount += audit.Recommendations.Count;

                    // Each branch walks the invalid-object list, reads the Recommendation at the
                    // same index and passes the pair to AddRowToAuditResult.
                    if (audit is BeaconRCM.LoopAudit)
                    {
                        BeaconRCM.LoopAudit loopAudit = (BeaconRCM.LoopAudit)audit;

                        for (int j = 0; j < loopAudit.InvalidLoops.Count; j++)
                        {
                            BeaconRCM.Recommendation rec = (BeaconRCM.Recommendation)loopAudit.Recommendations[j];

                            // i and j are stored in the row so the save handler can locate this
                            // same object again.
                            AddRowToAuditResult(loopAudit.InvalidLoops[j], rec, i, j);
                        }
                    }
                    else if (audit is BeaconRCM.LoopRevisionAudit)
                    {
                        BeaconRCM.LoopRevisionAudit loopAudit = (BeaconRCM.LoopRevisionAudit)audit;

                        for (int j = 0; j < loopAudit.InvalidLoopRevisions.Count; j++)
                        {
                            BeaconRCM.Recommendation rec = (BeaconRCM.Recommendation)loopAudit.Recommendations[j];

                            AddRowToAuditResult(loopAudit.InvalidLoopRevisions[j], rec, i, j);
                        }
                    }
                    else if (audit is BeaconRCM.TagRevisionAudit)
                    {
                        BeaconRCM.TagRevisionAudit tagRevAudit = (BeaconRCM.TagRevisionAudit)audit;

                        for (int j = 0; j < tagRevAudit.InvalidTagRevisions.Count; j++)
                        {
                            BeaconRCM.Recommendation rec = (BeaconRCM.Recommendation)tagRevAudit.Recommendations[j];

                            AddRowToAuditResult(tagRevAudit.InvalidTagRevisions[j], rec, i, j);
                        }
                    }
                    else if (audit is BeaconRCM.TagAudit)
                    {
                        BeaconRCM.TagAudit tagAudit = (BeaconRCM.TagAudit)audit;

                        for (int j = 0; j < tagAudit.InvalidTags.Count; j++)
                        {
                            BeaconRCM.Recommendation rec = (BeaconRCM.Recommendation)tagAudit.Recommendations[j];

                            AddRowToAuditResult(tagAudit.InvalidTags[j], rec, i, j);
                        }
                    }
                    else if (audit is BeaconRCM.WiringPanelAudit)
                    {
                        BeaconRCM.WiringPanelAudit panelAudit = (BeaconRCM.WiringPanelAudit)audit;

                        for (int j = 0; j < panelAudit.InvalidPanels.Count; j++)
                        {
                            BeaconRCM.Recommendation rec = (BeaconRCM.Recommendation)panelAudit.Recommendations[j];

                            AddRowToAuditResult(panelAudit.InvalidPanels[j], rec, i, j);
                        }
                    }
                    else if (audit is BeaconRCM.StripAudit)
                    {
                        BeaconRCM.StripAudit stripAudit = (BeaconRCM.StripAudit)audit;

                        for (int j = 0; j < stripAudit.InvalidStrips.Count; j++)
                        {
                            BeaconRCM.Recommendation rec = (BeaconRCM.Recommendation)stripAudit.Recommendations[j];

                            AddRowToAuditResult(stripAudit.InvalidStrips[j], rec, i, j);
                        }
                    }
                    else if (audit is BeaconRCM.StripRevisionAudit)
                    {
                        BeaconRCM.StripRevisionAudit stripRevAudit = (BeaconRCM.StripRevisionAudit)audit;

                        for (int j = 0; j < stripRevAudit.InvalidStripRevisions.Count; j++)
                        {
                            BeaconRCM.Recommendation rec = (BeaconRCM.Recommendation)stripRevAudit.Recommendations[j];

                            AddRowToAuditResult(stripRevAudit.InvalidStripRevisions[j], rec, i, j);
                        }
                    }
                }

                // Example: a loop audit with 3 recommendations and a panel audit with 2 show "5".
                AuditResultsErrorCountDataLabel.Text = errorCount.ToString();

                // The elapsed time runs from auditStartTime in runAudit to this tick. It includes
                // up to one timer interval after the worker ended and any time the worker waited
                // on an error message box.
                TimeSpan elapedTime = DateTime.Now - auditStartTime;


                // For example, an elapsed time of 1 minute 5.250 seconds builds "Audit Progress:
                // Audits complete ( 1 Minutes  5.250 Seconds)". A run shorter than one second
                // leaves only "()".
                StringBuilder builder = new StringBuilder("Audit Progress: Audits complete (");

                // zero stays true until a nonzero unit is written, and each later unit then puts a
                // space before itself. The minutes and seconds blocks add one more space of their
                // own, which gives the doubled space before the seconds.
                bool zero = true;

                // Example: exactly 2 days and 3 hours gives "(2 Days 3 Hours)", and exactly 2
                // hours gives "(2 Hours)".
                if (elapedTime.Days != 0)
                {
                    zero = false;
                    builder.Append(elapedTime.Days.ToString());
                    builder.Append(" Days");
                }	
                if (elapedTime.Hours != 0)
                {
                    if(!zero){ builder.Append(" ");}
                    zero = false;
                    builder.Append(elapedTime.Hours.ToString());
                    builder.Append(" Hours");
                }
                if (elapedTime.Minutes != 0)
                {
                    if(!zero){ builder.Append(" ");}
                    zero = false;
                    builder.Append(" ");
                    builder.Append(elapedTime.Minutes.ToString());
                    builder.Append(" Minutes");
                }
                // Example: 5 seconds and 45 milliseconds print as "5.45 Seconds".
                if (elapedTime.Seconds != 0)
                {
                    if(!zero){ builder.Append(" ");}
                    builder.Append(" ");
                    builder.Append(elapedTime.Seconds.ToString());
                    builder.Append(".");
                    // Milliseconds are printed as a plain integer after the dot, with no zero
                    // padding.
                    builder.Append(elapedTime.Milliseconds.ToString());
                    builder.Append(" Seconds");
                }
                builder.Append(")");

                this.AuditProgressLabel.Text = builder.ToString();

                // The button text goes back to "Run Audit" only here, and that text is what lets
                // runAudit start the next run.
                RunAuditButton.Text = "Run Audit";
				RunAuditButton.Enabled = true;
                // Disabling the timer stops further ticks, so the rows above are added once per
                // run.
                AuditProgressTimer.Enabled = false;
                // Setting the bar to Maximum shows it full even if the last rounded progress was
                // below 100.
                AuditProgressBar.Value = AuditProgressBar.Maximum;

                // AutoRun and both schedule pickers come back on together, undoing the lock set in
                // runAudit.
                AutoRunCheckBox.Enabled = true;
                RunAudit_Date_DateTimePicker.Enabled = true;
                RunAudit_time_DateTimePicker.Enabled = true;
                // Only the label is reset here. currentAudit keeps the last audit's name until the
                // next worker run clears it.
                this.CurrentAuditLabel.Text = "Current Audit: ";
            }
        }

        private void AuditResultsPanel_Paint(object sender, PaintEventArgs e)
        {

        }

        private void UpdatePreauditStatistics(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Polls every 500 ms. A run starts on the first tick on the set date at or after the set
        /// time of day. A date already past never triggers, and a same-day time already past
        /// triggers at the first tick after the box is ticked.
        /// </summary>
        private void AutoRunAuditTimer_Tick(object sender, EventArgs e)
        {
            // currentTime is read once, so the date test and the time difference use the same
            // instant.
            DateTime currentTime = DateTime.Now;
            // Only the date part of one picker and the time-of-day part of the other are used
            // together.
            DateTime autoRunDate = RunAudit_Date_DateTimePicker.Value.Date;
            TimeSpan autoRunTime = RunAudit_time_DateTimePicker.Value.TimeOfDay;
            bool autoRunNow;

            if (AutoRunCheckBox.Checked && (autoRunDate.CompareTo(currentTime.Date) == 0))
            {
                // Example: with 14:30 set, a tick at 14:29:59.8 gives -0.2 s, a negative Ticks
                // value, so it waits. A tick at 14:30:00.3 gives +0.3 s and starts the run. A
                // difference of exactly zero also starts it.
                TimeSpan timeDifference = currentTime.TimeOfDay;
                timeDifference = timeDifference.Subtract(autoRunTime);
                // autoRunNow is true while the current time is still before the set time, so it
                // means "wait" rather than "run". The audit starts only on the first tick where it
                // becomes false.
                autoRunNow = timeDifference.Ticks < 0;
            }
            else
            {
                // When auto run is off or the date is not today, the flag stays true and nothing
                // runs on this tick.
                autoRunNow = true;
            }

            if (autoRunNow == false)
            {
                // Unchecking first stops the timer through CheckedChanged and re-enables the Run
                // button, which lets runAudit pass its "Run Audit" text check. It also keeps the
                // next 500 ms tick from starting a second run.
                AutoRunCheckBox.Checked = false;
                AutoRunAuditTimer.Enabled = false;
                // The AutoRun box is disabled during a run, and the Run button is disabled while
                // the box is ticked, so no run is active here and runAudit's "Run Audit" text
                // check passes.
                runAudit();
            }
        }

        private void RunAuditDateTimePicker_ValueChanged(object sender, EventArgs e)
        {
            // This only sets a flag. Scheduling depends on AutoRunCheckBox and AutoRunAuditTimer.
            autoRunAudit = true;
        }

        private void AutoRunCheckBox_CheckedChanged(object sender, EventArgs e)
        {


            // Auto run and manual run are mutually exclusive. While the schedule is armed the Run
            // button is disabled.
            if (AutoRunCheckBox.Checked == false)
            {
                // Unticking stops the schedule at once. The date and time stay in the pickers but
                // are not acted on until the box is ticked again.
                AutoRunAuditTimer.Enabled = false;
                RunAuditButton.Enabled = true;
            }
            else
            {
                AutoRunAuditTimer.Enabled = true;
                RunAuditButton.Enabled = false;
            }
        }

        /// <summary>
        /// Enables or disables the Details button through the button cell's Enabled property. A row
        /// needs a positive cell 7 or cell 8 to keep the button enabled, so unresolved loop and tag
        /// revisions lose it.
        /// </summary>
        private void AuditResultsDataGridView_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            // These unboxing casts need the ints stored by AddRowToAuditResult.
            int loopId = (int)AuditResultsDataGridView.Rows[e.RowIndex].Cells[7].Value;
            int tagId = (int)AuditResultsDataGridView.Rows[e.RowIndex].Cells[8].Value;

            // Rows are added as a full value array, so ids 7 and 8 are already set when this event
            // fires.
            DataGridViewDisableButtonCell buttonCell = (DataGridViewDisableButtonCell)AuditResultsDataGridView.Rows[e.RowIndex].Cells["DetailButtons"];
            // The Details button is usable only for rows with a positive loop or tag id. Strip
            // revision rows qualify through the strip id placed in cell 7.
            if (loopId > 0 || tagId > 0)
            {
                buttonCell.Enabled = true;
            }
            else
            {
                // Example: a loop revision found only through MELRADEX has 0 in both cells, so its
                // button is disabled. A panel with MELRADEX id 42 has 42 in cell 8, so its button
                // stays enabled.
                buttonCell.Enabled = false;
            }

            // Invalidate makes the grid repaint so the disabled button style shows at once.
            AuditResultsDataGridView.Invalidate();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components owns both timers, so disposing it stops them.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // base.Dispose runs in both cases, after components, so the base control releases its
            // own resources even when disposing is false.
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Builds the controls and wires the event handlers. The order of the columns in the grid's
        /// AddRange fixes the cell indexes 0 to 12 that AddRowToAuditResult and the handlers use,
        /// so reordering them there breaks those indexes. The Ignore column is read-only and uses
        /// "1" and "0" as TrueValue and FalseValue. The progress timer ticks every 250 ms and the
        /// auto-run timer every 500 ms.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.AuditReportSettingsPanel = new System.Windows.Forms.Panel();
            this.CurrentAuditLabel = new System.Windows.Forms.Label();
            this.RunAuditLabel = new System.Windows.Forms.Label();
            this.AutoRunCheckBox = new System.Windows.Forms.CheckBox();
            this.RunAuditButton = new System.Windows.Forms.Button();
            this.RunAudit_time_DateTimePicker = new System.Windows.Forms.DateTimePicker();
            this.DateRangeGroupBox = new System.Windows.Forms.GroupBox();
            this.DateRangeEndLabel = new System.Windows.Forms.Label();
            this.EndDateTimePicker = new System.Windows.Forms.DateTimePicker();
            this.DateRangeStartLabel = new System.Windows.Forms.Label();
            this.StartDateTimePicker = new System.Windows.Forms.DateTimePicker();
            this.AuditSettingsGroupBox = new System.Windows.Forms.GroupBox();
            this.AuditSettingsDoNotSkipIgnoredStripRevisionsCheckBox = new System.Windows.Forms.CheckBox();
            this.AuditSettingsDoNotSkipIgnoredStripsCheckBox = new System.Windows.Forms.CheckBox();
            this.AuditSettingsDoNotSkipIgnoredPanelsCheckBox = new System.Windows.Forms.CheckBox();
            this.AuditSettingsDoNotSkipIgnoredTagsCheckBox = new System.Windows.Forms.CheckBox();
            this.AuditSettingsDoNotSkipIgnoredLoopsCheckBox = new System.Windows.Forms.CheckBox();
            this.AuditTypesGroupBox = new System.Windows.Forms.GroupBox();
            this.AuditTypePanelStripRevision = new System.Windows.Forms.CheckBox();
            this.AuditTypePanel = new System.Windows.Forms.CheckBox();
            this.AuditTypeStrip = new System.Windows.Forms.CheckBox();
            this.AuditTypeTagRevision = new System.Windows.Forms.CheckBox();
            this.AuditTypeLoopRevision = new System.Windows.Forms.CheckBox();
            this.AuditTypeTag = new System.Windows.Forms.CheckBox();
            this.AuditTypeLoop = new System.Windows.Forms.CheckBox();
            this.RunAudit_Date_DateTimePicker = new System.Windows.Forms.DateTimePicker();
            this.AuditResultsPanel = new System.Windows.Forms.Panel();
            this.AuditProgressLabel = new System.Windows.Forms.Label();
            this.AuditProgressBar = new System.Windows.Forms.ProgressBar();
            this.AuditResultsButtomButtonsPanel = new System.Windows.Forms.Panel();
            this.ExportAuditResultsButton = new System.Windows.Forms.Button();
            this.SaveIgnoredErrrosButton = new System.Windows.Forms.Button();
            this.AuditResultsGroupBox = new System.Windows.Forms.GroupBox();
            this.AuditResultsDisplayPanel = new System.Windows.Forms.Panel();
            this.AuditResultsDataGridView = new System.Windows.Forms.DataGridView();
            this.Ignore = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.DetailButtons = new DataGridViewDisableButtonColumn();
            this.Type = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.NameColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Project = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Error = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Action = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.LoopID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.TagID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.RevID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.AuditArrayIndex = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.AuditArrayIndex2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Object = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.AuditResultsTopButtonsPanel = new System.Windows.Forms.Panel();
            this.AuditResultsErrorCountDataLabel = new System.Windows.Forms.Label();
            this.AuditResultsErrorCountLabel = new System.Windows.Forms.Label();
            this.UnSelectAllButton = new System.Windows.Forms.Button();
            this.SelectAllButton = new System.Windows.Forms.Button();
            this.AuditProgressTimer = new System.Windows.Forms.Timer(this.components);
            this.exportFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.AutoRunAuditTimer = new System.Windows.Forms.Timer(this.components);
            this.AuditReportSettingsPanel.SuspendLayout();
            this.DateRangeGroupBox.SuspendLayout();
            this.AuditSettingsGroupBox.SuspendLayout();
            this.AuditTypesGroupBox.SuspendLayout();
            this.AuditResultsPanel.SuspendLayout();
            this.AuditResultsButtomButtonsPanel.SuspendLayout();
            this.AuditResultsGroupBox.SuspendLayout();
            this.AuditResultsDisplayPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.AuditResultsDataGridView)).BeginInit();
            this.AuditResultsTopButtonsPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // AuditReportSettingsPanel
            // 
            this.AuditReportSettingsPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.AuditReportSettingsPanel.Controls.Add(this.CurrentAuditLabel);
            this.AuditReportSettingsPanel.Controls.Add(this.RunAuditLabel);
            this.AuditReportSettingsPanel.Controls.Add(this.AutoRunCheckBox);
            this.AuditReportSettingsPanel.Controls.Add(this.RunAuditButton);
            this.AuditReportSettingsPanel.Controls.Add(this.RunAudit_time_DateTimePicker);
            this.AuditReportSettingsPanel.Controls.Add(this.DateRangeGroupBox);
            this.AuditReportSettingsPanel.Controls.Add(this.AuditSettingsGroupBox);
            this.AuditReportSettingsPanel.Controls.Add(this.AuditTypesGroupBox);
            this.AuditReportSettingsPanel.Controls.Add(this.RunAudit_Date_DateTimePicker);
            this.AuditReportSettingsPanel.Location = new System.Drawing.Point(0, 0);
            this.AuditReportSettingsPanel.Name = "AuditReportSettingsPanel";
            this.AuditReportSettingsPanel.Size = new System.Drawing.Size(846, 155);
            this.AuditReportSettingsPanel.TabIndex = 0;
            // 
            // CurrentAuditLabel
            // 
            this.CurrentAuditLabel.Location = new System.Drawing.Point(4, 123);
            this.CurrentAuditLabel.Name = "CurrentAuditLabel";
            this.CurrentAuditLabel.Size = new System.Drawing.Size(150, 23);
            this.CurrentAuditLabel.TabIndex = 4;
            this.CurrentAuditLabel.Text = "Current Audit: ";
            this.CurrentAuditLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // RunAuditLabel
            // 
            this.RunAuditLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.RunAuditLabel.AutoSize = true;
            this.RunAuditLabel.Location = new System.Drawing.Point(366, 131);
            this.RunAuditLabel.Name = "RunAuditLabel";
            this.RunAuditLabel.Size = new System.Drawing.Size(108, 13);
            this.RunAuditLabel.TabIndex = 6;
            this.RunAuditLabel.Text = "Auto Run Audit Date:";
            // 
            // AutoRunCheckBox
            // 
            this.AutoRunCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.AutoRunCheckBox.AutoSize = true;
            this.AutoRunCheckBox.Location = new System.Drawing.Point(480, 131);
            this.AutoRunCheckBox.Name = "AutoRunCheckBox";
            this.AutoRunCheckBox.Size = new System.Drawing.Size(15, 14);
            this.AutoRunCheckBox.TabIndex = 8;
            this.AutoRunCheckBox.UseVisualStyleBackColor = true;
            this.AutoRunCheckBox.CheckedChanged += new System.EventHandler(this.AutoRunCheckBox_CheckedChanged);
            // 
            // RunAuditButton
            // 
            this.RunAuditButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.RunAuditButton.Location = new System.Drawing.Point(724, 124);
            this.RunAuditButton.Name = "RunAuditButton";
            this.RunAuditButton.Size = new System.Drawing.Size(117, 23);
            this.RunAuditButton.TabIndex = 3;
            this.RunAuditButton.Text = "Run Audit";
            this.RunAuditButton.UseVisualStyleBackColor = true;
            this.RunAuditButton.Click += new System.EventHandler(this.RunAuditButton_Click);
            // 
            // RunAudit_time_DateTimePicker
            // 
            this.RunAudit_time_DateTimePicker.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.RunAudit_time_DateTimePicker.CustomFormat = "hh:mm tt";
            this.RunAudit_time_DateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.RunAudit_time_DateTimePicker.Location = new System.Drawing.Point(632, 127);
            this.RunAudit_time_DateTimePicker.Name = "RunAudit_time_DateTimePicker";
            this.RunAudit_time_DateTimePicker.ShowUpDown = true;
            this.RunAudit_time_DateTimePicker.Size = new System.Drawing.Size(74, 20);
            this.RunAudit_time_DateTimePicker.TabIndex = 7;
            // 
            // DateRangeGroupBox
            // 
            this.DateRangeGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.DateRangeGroupBox.Controls.Add(this.DateRangeEndLabel);
            this.DateRangeGroupBox.Controls.Add(this.EndDateTimePicker);
            this.DateRangeGroupBox.Controls.Add(this.DateRangeStartLabel);
            this.DateRangeGroupBox.Controls.Add(this.StartDateTimePicker);
            this.DateRangeGroupBox.Location = new System.Drawing.Point(596, 3);
            this.DateRangeGroupBox.Name = "DateRangeGroupBox";
            this.DateRangeGroupBox.Size = new System.Drawing.Size(247, 113);
            this.DateRangeGroupBox.TabIndex = 2;
            this.DateRangeGroupBox.TabStop = false;
            this.DateRangeGroupBox.Text = "Date Range";
            // 
            // DateRangeEndLabel
            // 
            this.DateRangeEndLabel.AutoSize = true;
            this.DateRangeEndLabel.Location = new System.Drawing.Point(6, 72);
            this.DateRangeEndLabel.Name = "DateRangeEndLabel";
            this.DateRangeEndLabel.Size = new System.Drawing.Size(55, 13);
            this.DateRangeEndLabel.TabIndex = 3;
            this.DateRangeEndLabel.Text = "End Date:";
            // 
            // EndDateTimePicker
            // 
            this.EndDateTimePicker.CustomFormat = "MMM dd, yyyy";
            this.EndDateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.EndDateTimePicker.Location = new System.Drawing.Point(115, 69);
            this.EndDateTimePicker.Name = "EndDateTimePicker";
            this.EndDateTimePicker.Size = new System.Drawing.Size(125, 20);
            this.EndDateTimePicker.TabIndex = 2;
            this.EndDateTimePicker.ValueChanged += new System.EventHandler(this.UpdatePreauditStatistics);
            // 
            // DateRangeStartLabel
            // 
            this.DateRangeStartLabel.AutoSize = true;
            this.DateRangeStartLabel.Location = new System.Drawing.Point(6, 35);
            this.DateRangeStartLabel.Name = "DateRangeStartLabel";
            this.DateRangeStartLabel.Size = new System.Drawing.Size(58, 13);
            this.DateRangeStartLabel.TabIndex = 1;
            this.DateRangeStartLabel.Text = "Start Date:";
            // 
            // StartDateTimePicker
            // 
            this.StartDateTimePicker.CustomFormat = "MMM dd, yyyy";
            this.StartDateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.StartDateTimePicker.Location = new System.Drawing.Point(115, 31);
            this.StartDateTimePicker.Name = "StartDateTimePicker";
            this.StartDateTimePicker.Size = new System.Drawing.Size(125, 20);
            this.StartDateTimePicker.TabIndex = 0;
            this.StartDateTimePicker.ValueChanged += new System.EventHandler(this.UpdatePreauditStatistics);
            // 
            // AuditSettingsGroupBox
            // 
            this.AuditSettingsGroupBox.Controls.Add(this.AuditSettingsDoNotSkipIgnoredStripRevisionsCheckBox);
            this.AuditSettingsGroupBox.Controls.Add(this.AuditSettingsDoNotSkipIgnoredStripsCheckBox);
            this.AuditSettingsGroupBox.Controls.Add(this.AuditSettingsDoNotSkipIgnoredPanelsCheckBox);
            this.AuditSettingsGroupBox.Controls.Add(this.AuditSettingsDoNotSkipIgnoredTagsCheckBox);
            this.AuditSettingsGroupBox.Controls.Add(this.AuditSettingsDoNotSkipIgnoredLoopsCheckBox);
            this.AuditSettingsGroupBox.Location = new System.Drawing.Point(257, 3);
            this.AuditSettingsGroupBox.Name = "AuditSettingsGroupBox";
            this.AuditSettingsGroupBox.Size = new System.Drawing.Size(333, 113);
            this.AuditSettingsGroupBox.TabIndex = 1;
            this.AuditSettingsGroupBox.TabStop = false;
            this.AuditSettingsGroupBox.Text = "Audit Settings";
            // 
            // AuditSettingsDoNotSkipIgnoredStripRevisionsCheckBox
            // 
            this.AuditSettingsDoNotSkipIgnoredStripRevisionsCheckBox.AutoSize = true;
            this.AuditSettingsDoNotSkipIgnoredStripRevisionsCheckBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.AuditSettingsDoNotSkipIgnoredStripRevisionsCheckBox.Location = new System.Drawing.Point(6, 68);
            this.AuditSettingsDoNotSkipIgnoredStripRevisionsCheckBox.Name = "AuditSettingsDoNotSkipIgnoredStripRevisionsCheckBox";
            this.AuditSettingsDoNotSkipIgnoredStripRevisionsCheckBox.Size = new System.Drawing.Size(215, 17);
            this.AuditSettingsDoNotSkipIgnoredStripRevisionsCheckBox.TabIndex = 6;
            this.AuditSettingsDoNotSkipIgnoredStripRevisionsCheckBox.Text = "Do not skip ignored panel/strip revisions";
            this.AuditSettingsDoNotSkipIgnoredStripRevisionsCheckBox.UseVisualStyleBackColor = true;
            this.AuditSettingsDoNotSkipIgnoredStripRevisionsCheckBox.Visible = false;
            // 
            // AuditSettingsDoNotSkipIgnoredStripsCheckBox
            // 
            this.AuditSettingsDoNotSkipIgnoredStripsCheckBox.AutoSize = true;
            this.AuditSettingsDoNotSkipIgnoredStripsCheckBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.AuditSettingsDoNotSkipIgnoredStripsCheckBox.Location = new System.Drawing.Point(175, 44);
            this.AuditSettingsDoNotSkipIgnoredStripsCheckBox.Name = "AuditSettingsDoNotSkipIgnoredStripsCheckBox";
            this.AuditSettingsDoNotSkipIgnoredStripsCheckBox.Size = new System.Drawing.Size(145, 17);
            this.AuditSettingsDoNotSkipIgnoredStripsCheckBox.TabIndex = 5;
            this.AuditSettingsDoNotSkipIgnoredStripsCheckBox.Text = "Do not skip ignored strips";
            this.AuditSettingsDoNotSkipIgnoredStripsCheckBox.UseVisualStyleBackColor = true;
            // 
            // AuditSettingsDoNotSkipIgnoredPanelsCheckBox
            // 
            this.AuditSettingsDoNotSkipIgnoredPanelsCheckBox.AutoSize = true;
            this.AuditSettingsDoNotSkipIgnoredPanelsCheckBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.AuditSettingsDoNotSkipIgnoredPanelsCheckBox.Location = new System.Drawing.Point(7, 44);
            this.AuditSettingsDoNotSkipIgnoredPanelsCheckBox.Name = "AuditSettingsDoNotSkipIgnoredPanelsCheckBox";
            this.AuditSettingsDoNotSkipIgnoredPanelsCheckBox.Size = new System.Drawing.Size(152, 17);
            this.AuditSettingsDoNotSkipIgnoredPanelsCheckBox.TabIndex = 4;
            this.AuditSettingsDoNotSkipIgnoredPanelsCheckBox.Text = "Do not skip ignored panels";
            this.AuditSettingsDoNotSkipIgnoredPanelsCheckBox.UseVisualStyleBackColor = true;
            // 
            // AuditSettingsDoNotSkipIgnoredTagsCheckBox
            // 
            this.AuditSettingsDoNotSkipIgnoredTagsCheckBox.AutoSize = true;
            this.AuditSettingsDoNotSkipIgnoredTagsCheckBox.Enabled = false;
            this.AuditSettingsDoNotSkipIgnoredTagsCheckBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.AuditSettingsDoNotSkipIgnoredTagsCheckBox.Location = new System.Drawing.Point(175, 20);
            this.AuditSettingsDoNotSkipIgnoredTagsCheckBox.Name = "AuditSettingsDoNotSkipIgnoredTagsCheckBox";
            this.AuditSettingsDoNotSkipIgnoredTagsCheckBox.Size = new System.Drawing.Size(141, 17);
            this.AuditSettingsDoNotSkipIgnoredTagsCheckBox.TabIndex = 2;
            this.AuditSettingsDoNotSkipIgnoredTagsCheckBox.Text = "Do not skip ignored tags";
            this.AuditSettingsDoNotSkipIgnoredTagsCheckBox.UseVisualStyleBackColor = true;
            // 
            // AuditSettingsDoNotSkipIgnoredLoopsCheckBox
            // 
            this.AuditSettingsDoNotSkipIgnoredLoopsCheckBox.AutoSize = true;
            this.AuditSettingsDoNotSkipIgnoredLoopsCheckBox.Enabled = false;
            this.AuditSettingsDoNotSkipIgnoredLoopsCheckBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.AuditSettingsDoNotSkipIgnoredLoopsCheckBox.Location = new System.Drawing.Point(7, 20);
            this.AuditSettingsDoNotSkipIgnoredLoopsCheckBox.Name = "AuditSettingsDoNotSkipIgnoredLoopsCheckBox";
            this.AuditSettingsDoNotSkipIgnoredLoopsCheckBox.Size = new System.Drawing.Size(146, 17);
            this.AuditSettingsDoNotSkipIgnoredLoopsCheckBox.TabIndex = 0;
            this.AuditSettingsDoNotSkipIgnoredLoopsCheckBox.Text = "Do not skip ignored loops";
            this.AuditSettingsDoNotSkipIgnoredLoopsCheckBox.UseVisualStyleBackColor = true;
            // 
            // AuditTypesGroupBox
            // 
            this.AuditTypesGroupBox.Controls.Add(this.AuditTypePanelStripRevision);
            this.AuditTypesGroupBox.Controls.Add(this.AuditTypePanel);
            this.AuditTypesGroupBox.Controls.Add(this.AuditTypeStrip);
            this.AuditTypesGroupBox.Controls.Add(this.AuditTypeTagRevision);
            this.AuditTypesGroupBox.Controls.Add(this.AuditTypeLoopRevision);
            this.AuditTypesGroupBox.Controls.Add(this.AuditTypeTag);
            this.AuditTypesGroupBox.Controls.Add(this.AuditTypeLoop);
            this.AuditTypesGroupBox.Location = new System.Drawing.Point(4, 3);
            this.AuditTypesGroupBox.Name = "AuditTypesGroupBox";
            this.AuditTypesGroupBox.Size = new System.Drawing.Size(247, 113);
            this.AuditTypesGroupBox.TabIndex = 0;
            this.AuditTypesGroupBox.TabStop = false;
            this.AuditTypesGroupBox.Text = "Audit Types";
            // 
            // AuditTypePanelStripRevision
            // 
            this.AuditTypePanelStripRevision.AutoSize = true;
            this.AuditTypePanelStripRevision.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.AuditTypePanelStripRevision.Location = new System.Drawing.Point(7, 92);
            this.AuditTypePanelStripRevision.Name = "AuditTypePanelStripRevision";
            this.AuditTypePanelStripRevision.Size = new System.Drawing.Size(150, 17);
            this.AuditTypePanelStripRevision.TabIndex = 5;
            this.AuditTypePanelStripRevision.Text = "Panel/Strip Revision Audit";
            this.AuditTypePanelStripRevision.UseVisualStyleBackColor = true;
            // 
            // AuditTypePanel
            // 
            this.AuditTypePanel.AutoSize = true;
            this.AuditTypePanel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.AuditTypePanel.Location = new System.Drawing.Point(7, 68);
            this.AuditTypePanel.Name = "AuditTypePanel";
            this.AuditTypePanel.Size = new System.Drawing.Size(80, 17);
            this.AuditTypePanel.TabIndex = 4;
            this.AuditTypePanel.Text = "Panel Audit";
            this.AuditTypePanel.UseVisualStyleBackColor = true;
            // 
            // AuditTypeStrip
            // 
            this.AuditTypeStrip.AutoSize = true;
            this.AuditTypeStrip.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.AuditTypeStrip.Location = new System.Drawing.Point(119, 68);
            this.AuditTypeStrip.Name = "AuditTypeStrip";
            this.AuditTypeStrip.Size = new System.Drawing.Size(74, 17);
            this.AuditTypeStrip.TabIndex = 6;
            this.AuditTypeStrip.Text = "Strip Audit";
            this.AuditTypeStrip.UseVisualStyleBackColor = true;
            // 
            // AuditTypeTagRevision
            // 
            this.AuditTypeTagRevision.AutoSize = true;
            this.AuditTypeTagRevision.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.AuditTypeTagRevision.Location = new System.Drawing.Point(119, 44);
            this.AuditTypeTagRevision.Name = "AuditTypeTagRevision";
            this.AuditTypeTagRevision.Size = new System.Drawing.Size(122, 17);
            this.AuditTypeTagRevision.TabIndex = 3;
            this.AuditTypeTagRevision.Text = "Spec Revision Audit";
            this.AuditTypeTagRevision.UseVisualStyleBackColor = true;
            // 
            // AuditTypeLoopRevision
            // 
            this.AuditTypeLoopRevision.AutoSize = true;
            this.AuditTypeLoopRevision.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.AuditTypeLoopRevision.Location = new System.Drawing.Point(119, 20);
            this.AuditTypeLoopRevision.Name = "AuditTypeLoopRevision";
            this.AuditTypeLoopRevision.Size = new System.Drawing.Size(121, 17);
            this.AuditTypeLoopRevision.TabIndex = 2;
            this.AuditTypeLoopRevision.Text = "Loop Revision Audit";
            this.AuditTypeLoopRevision.UseVisualStyleBackColor = true;
            // 
            // AuditTypeTag
            // 
            this.AuditTypeTag.AutoSize = true;
            this.AuditTypeTag.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.AuditTypeTag.Location = new System.Drawing.Point(7, 44);
            this.AuditTypeTag.Name = "AuditTypeTag";
            this.AuditTypeTag.Size = new System.Drawing.Size(78, 17);
            this.AuditTypeTag.TabIndex = 1;
            this.AuditTypeTag.Text = "Spec Audit";
            this.AuditTypeTag.UseVisualStyleBackColor = true;
            // 
            // AuditTypeLoop
            // 
            this.AuditTypeLoop.AutoSize = true;
            this.AuditTypeLoop.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.AuditTypeLoop.Location = new System.Drawing.Point(7, 20);
            this.AuditTypeLoop.Name = "AuditTypeLoop";
            this.AuditTypeLoop.Size = new System.Drawing.Size(77, 17);
            this.AuditTypeLoop.TabIndex = 0;
            this.AuditTypeLoop.Text = "Loop Audit";
            this.AuditTypeLoop.UseVisualStyleBackColor = true;
            // 
            // RunAudit_Date_DateTimePicker
            // 
            this.RunAudit_Date_DateTimePicker.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.RunAudit_Date_DateTimePicker.CustomFormat = "MMM dd, yyyy";
            this.RunAudit_Date_DateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.RunAudit_Date_DateTimePicker.Location = new System.Drawing.Point(501, 127);
            this.RunAudit_Date_DateTimePicker.Name = "RunAudit_Date_DateTimePicker";
            this.RunAudit_Date_DateTimePicker.Size = new System.Drawing.Size(125, 20);
            this.RunAudit_Date_DateTimePicker.TabIndex = 5;
            this.RunAudit_Date_DateTimePicker.ValueChanged += new System.EventHandler(this.RunAuditDateTimePicker_ValueChanged);
            // 
            // AuditResultsPanel
            // 
            this.AuditResultsPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.AuditResultsPanel.Controls.Add(this.AuditProgressLabel);
            this.AuditResultsPanel.Controls.Add(this.AuditProgressBar);
            this.AuditResultsPanel.Controls.Add(this.AuditResultsButtomButtonsPanel);
            this.AuditResultsPanel.Controls.Add(this.AuditResultsGroupBox);
            this.AuditResultsPanel.Location = new System.Drawing.Point(0, 161);
            this.AuditResultsPanel.Name = "AuditResultsPanel";
            this.AuditResultsPanel.Size = new System.Drawing.Size(846, 372);
            this.AuditResultsPanel.TabIndex = 1;
            this.AuditResultsPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.AuditResultsPanel_Paint);
            // 
            // AuditProgressLabel
            // 
            this.AuditProgressLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.AuditProgressLabel.Location = new System.Drawing.Point(4, 0);
            this.AuditProgressLabel.Name = "AuditProgressLabel";
            this.AuditProgressLabel.Size = new System.Drawing.Size(825, 13);
            this.AuditProgressLabel.TabIndex = 4;
            this.AuditProgressLabel.Text = "Audit Progress:";
            // 
            // AuditProgressBar
            // 
            this.AuditProgressBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.AuditProgressBar.Location = new System.Drawing.Point(7, 16);
            this.AuditProgressBar.Name = "AuditProgressBar";
            this.AuditProgressBar.Size = new System.Drawing.Size(826, 25);
            this.AuditProgressBar.Step = 1;
            this.AuditProgressBar.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.AuditProgressBar.TabIndex = 3;
            // 
            // AuditResultsButtomButtonsPanel
            // 
            this.AuditResultsButtomButtonsPanel.Controls.Add(this.ExportAuditResultsButton);
            this.AuditResultsButtomButtonsPanel.Controls.Add(this.SaveIgnoredErrrosButton);
            this.AuditResultsButtomButtonsPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.AuditResultsButtomButtonsPanel.Location = new System.Drawing.Point(0, 338);
            this.AuditResultsButtomButtonsPanel.Name = "AuditResultsButtomButtonsPanel";
            this.AuditResultsButtomButtonsPanel.Size = new System.Drawing.Size(846, 34);
            this.AuditResultsButtomButtonsPanel.TabIndex = 2;
            // 
            // ExportAuditResultsButton
            // 
            this.ExportAuditResultsButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ExportAuditResultsButton.Location = new System.Drawing.Point(723, 5);
            this.ExportAuditResultsButton.Name = "ExportAuditResultsButton";
            this.ExportAuditResultsButton.Size = new System.Drawing.Size(120, 23);
            this.ExportAuditResultsButton.TabIndex = 1;
            this.ExportAuditResultsButton.Text = "Export Audit Results";
            this.ExportAuditResultsButton.UseVisualStyleBackColor = true;
            this.ExportAuditResultsButton.Click += new System.EventHandler(this.ExportAuditResultsButton_Click);
            // 
            // SaveIgnoredErrrosButton
            // 
            this.SaveIgnoredErrrosButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.SaveIgnoredErrrosButton.Enabled = false;
            this.SaveIgnoredErrrosButton.Location = new System.Drawing.Point(597, 5);
            this.SaveIgnoredErrrosButton.Name = "SaveIgnoredErrrosButton";
            this.SaveIgnoredErrrosButton.Size = new System.Drawing.Size(120, 23);
            this.SaveIgnoredErrrosButton.TabIndex = 0;
            this.SaveIgnoredErrrosButton.Text = "Save Ignored Errors";
            this.SaveIgnoredErrrosButton.UseVisualStyleBackColor = true;
            this.SaveIgnoredErrrosButton.Click += new System.EventHandler(this.SaveIgnoredErrrosButton_Click);
            // 
            // AuditResultsGroupBox
            // 
            this.AuditResultsGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.AuditResultsGroupBox.Controls.Add(this.AuditResultsDisplayPanel);
            this.AuditResultsGroupBox.Controls.Add(this.AuditResultsTopButtonsPanel);
            this.AuditResultsGroupBox.Location = new System.Drawing.Point(4, 47);
            this.AuditResultsGroupBox.Name = "AuditResultsGroupBox";
            this.AuditResultsGroupBox.Size = new System.Drawing.Size(843, 293);
            this.AuditResultsGroupBox.TabIndex = 0;
            this.AuditResultsGroupBox.TabStop = false;
            this.AuditResultsGroupBox.Text = "Audit Results";
            // 
            // AuditResultsDisplayPanel
            // 
            this.AuditResultsDisplayPanel.AutoScroll = true;
            this.AuditResultsDisplayPanel.Controls.Add(this.AuditResultsDataGridView);
            this.AuditResultsDisplayPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.AuditResultsDisplayPanel.Location = new System.Drawing.Point(3, 49);
            this.AuditResultsDisplayPanel.Name = "AuditResultsDisplayPanel";
            this.AuditResultsDisplayPanel.Size = new System.Drawing.Size(837, 241);
            this.AuditResultsDisplayPanel.TabIndex = 1;
            // 
            // AuditResultsDataGridView
            // 
            this.AuditResultsDataGridView.AllowUserToAddRows = false;
            this.AuditResultsDataGridView.BackgroundColor = System.Drawing.Color.White;
            this.AuditResultsDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.AuditResultsDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Ignore,
            this.DetailButtons,
            this.Type,
            this.NameColumn,
            this.Project,
            this.Error,
            this.Action,
            this.LoopID,
            this.TagID,
            this.RevID,
            this.AuditArrayIndex,
            this.AuditArrayIndex2,
            this.Object});
            this.AuditResultsDataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.AuditResultsDataGridView.Location = new System.Drawing.Point(0, 0);
            this.AuditResultsDataGridView.Name = "AuditResultsDataGridView";
            this.AuditResultsDataGridView.ReadOnly = true;
            this.AuditResultsDataGridView.Size = new System.Drawing.Size(837, 241);
            this.AuditResultsDataGridView.TabIndex = 0;
            this.AuditResultsDataGridView.RowsAdded += new System.Windows.Forms.DataGridViewRowsAddedEventHandler(this.AuditResultsDataGridView_RowsAdded);
            this.AuditResultsDataGridView.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.AuditResultsDataGridView_CellContentClick);
            // 
            // Ignore
            // 
            this.Ignore.FalseValue = "0";
            this.Ignore.FillWeight = 5F;
            this.Ignore.HeaderText = "Ignore";
            this.Ignore.Name = "Ignore";
            this.Ignore.ReadOnly = true;
            this.Ignore.TrueValue = "1";
            this.Ignore.Width = 38;
            // 
            // DetailButtons
            // 
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.NullValue = "Details";
            this.DetailButtons.DefaultCellStyle = dataGridViewCellStyle1;
            this.DetailButtons.FillWeight = 10F;
            this.DetailButtons.HeaderText = "";
            this.DetailButtons.Name = "DetailButtons";
            this.DetailButtons.ReadOnly = true;
            this.DetailButtons.UseColumnTextForButtonValue = true;
            this.DetailButtons.Width = 75;
            // 
            // Type
            // 
            this.Type.FillWeight = 10F;
            this.Type.HeaderText = "Type";
            this.Type.Name = "Type";
            this.Type.ReadOnly = true;
            this.Type.Width = 75;
            // 
            // NameColumn
            // 
            this.NameColumn.FillWeight = 15F;
            this.NameColumn.HeaderText = "Name";
            this.NameColumn.Name = "NameColumn";
            this.NameColumn.ReadOnly = true;
            this.NameColumn.Width = 113;
            // 
            // Project
            // 
            this.Project.FillWeight = 15F;
            this.Project.HeaderText = "Project";
            this.Project.Name = "Project";
            this.Project.ReadOnly = true;
            this.Project.Width = 113;
            // 
            // Error
            // 
            this.Error.FillWeight = 25F;
            this.Error.HeaderText = "Error";
            this.Error.Name = "Error";
            this.Error.ReadOnly = true;
            this.Error.Width = 189;
            // 
            // Action
            // 
            this.Action.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Action.FillWeight = 25F;
            this.Action.HeaderText = "Action";
            this.Action.Name = "Action";
            this.Action.ReadOnly = true;
            // 
            // LoopID
            // 
            this.LoopID.HeaderText = "LoopID";
            this.LoopID.Name = "LoopID";
            this.LoopID.ReadOnly = true;
            this.LoopID.Visible = false;
            // 
            // TagID
            // 
            this.TagID.HeaderText = "TagID";
            this.TagID.Name = "TagID";
            this.TagID.ReadOnly = true;
            this.TagID.Visible = false;
            // 
            // RevID
            // 
            this.RevID.HeaderText = "RevID";
            this.RevID.Name = "RevID";
            this.RevID.ReadOnly = true;
            this.RevID.Visible = false;
            // 
            // AuditArrayIndex
            // 
            this.AuditArrayIndex.HeaderText = "AuditArrayIndex";
            this.AuditArrayIndex.Name = "AuditArrayIndex";
            this.AuditArrayIndex.ReadOnly = true;
            this.AuditArrayIndex.Visible = false;
            // 
            // AuditArrayIndex2
            // 
            this.AuditArrayIndex2.HeaderText = "AuditArrayIndex2";
            this.AuditArrayIndex2.Name = "AuditArrayIndex2";
            this.AuditArrayIndex2.ReadOnly = true;
            this.AuditArrayIndex2.Visible = false;
            // 
            // Object
            // 
            this.Object.HeaderText = "ObjectCol";
            this.Object.Name = "Object";
            this.Object.ReadOnly = true;
            this.Object.Visible = false;
            // 
            // AuditResultsTopButtonsPanel
            // 
            this.AuditResultsTopButtonsPanel.Controls.Add(this.AuditResultsErrorCountDataLabel);
            this.AuditResultsTopButtonsPanel.Controls.Add(this.AuditResultsErrorCountLabel);
            this.AuditResultsTopButtonsPanel.Controls.Add(this.UnSelectAllButton);
            this.AuditResultsTopButtonsPanel.Controls.Add(this.SelectAllButton);
            this.AuditResultsTopButtonsPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.AuditResultsTopButtonsPanel.Location = new System.Drawing.Point(3, 16);
            this.AuditResultsTopButtonsPanel.Name = "AuditResultsTopButtonsPanel";
            this.AuditResultsTopButtonsPanel.Size = new System.Drawing.Size(837, 33);
            this.AuditResultsTopButtonsPanel.TabIndex = 0;
            // 
            // AuditResultsErrorCountDataLabel
            // 
            this.AuditResultsErrorCountDataLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.AuditResultsErrorCountDataLabel.Location = new System.Drawing.Point(778, 4);
            this.AuditResultsErrorCountDataLabel.Name = "AuditResultsErrorCountDataLabel";
            this.AuditResultsErrorCountDataLabel.Size = new System.Drawing.Size(52, 13);
            this.AuditResultsErrorCountDataLabel.TabIndex = 3;
            this.AuditResultsErrorCountDataLabel.Text = "0";
            // 
            // AuditResultsErrorCountLabel
            // 
            this.AuditResultsErrorCountLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.AuditResultsErrorCountLabel.AutoSize = true;
            this.AuditResultsErrorCountLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.AuditResultsErrorCountLabel.Location = new System.Drawing.Point(716, 4);
            this.AuditResultsErrorCountLabel.Name = "AuditResultsErrorCountLabel";
            this.AuditResultsErrorCountLabel.Size = new System.Drawing.Size(56, 13);
            this.AuditResultsErrorCountLabel.TabIndex = 2;
            this.AuditResultsErrorCountLabel.Text = "#Errors: ";
            // 
            // UnSelectAllButton
            // 
            this.UnSelectAllButton.Location = new System.Drawing.Point(86, 4);
            this.UnSelectAllButton.Name = "UnSelectAllButton";
            this.UnSelectAllButton.Size = new System.Drawing.Size(75, 23);
            this.UnSelectAllButton.TabIndex = 1;
            this.UnSelectAllButton.Text = "Deselect All";
            this.UnSelectAllButton.UseVisualStyleBackColor = true;
            this.UnSelectAllButton.Click += new System.EventHandler(this.UnSelectAllButton_Click);
            // 
            // SelectAllButton
            // 
            this.SelectAllButton.Location = new System.Drawing.Point(4, 4);
            this.SelectAllButton.Name = "SelectAllButton";
            this.SelectAllButton.Size = new System.Drawing.Size(75, 23);
            this.SelectAllButton.TabIndex = 0;
            this.SelectAllButton.Text = "Select All";
            this.SelectAllButton.UseVisualStyleBackColor = true;
            this.SelectAllButton.Click += new System.EventHandler(this.SelectAllButton_Click);
            // 
            // AuditProgressTimer
            // 
            this.AuditProgressTimer.Interval = 250;
            this.AuditProgressTimer.Tick += new System.EventHandler(this.AuditProgressTimer_Tick);
            // 
            // exportFileDialog
            // 
            this.exportFileDialog.Filter = "CSV (Excel) Files | *.csv";
            // 
            // AutoRunAuditTimer
            // 
            this.AutoRunAuditTimer.Interval = 500;
            this.AutoRunAuditTimer.Tick += new System.EventHandler(this.AutoRunAuditTimer_Tick);
            // 
            // AuditReportsUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.Controls.Add(this.AuditResultsPanel);
            this.Controls.Add(this.AuditReportSettingsPanel);
            this.Name = "AuditReportsUserControl";
            this.Size = new System.Drawing.Size(846, 533);
            this.AuditReportSettingsPanel.ResumeLayout(false);
            this.AuditReportSettingsPanel.PerformLayout();
            this.DateRangeGroupBox.ResumeLayout(false);
            this.DateRangeGroupBox.PerformLayout();
            this.AuditSettingsGroupBox.ResumeLayout(false);
            this.AuditSettingsGroupBox.PerformLayout();
            this.AuditTypesGroupBox.ResumeLayout(false);
            this.AuditTypesGroupBox.PerformLayout();
            this.AuditResultsPanel.ResumeLayout(false);
            this.AuditResultsButtomButtonsPanel.ResumeLayout(false);
            this.AuditResultsGroupBox.ResumeLayout(false);
            this.AuditResultsDisplayPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.AuditResultsDataGridView)).EndInit();
            this.AuditResultsTopButtonsPanel.ResumeLayout(false);
            this.AuditResultsTopButtonsPanel.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// The two timers are created with this container, so disposing it releases them.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel AuditReportSettingsPanel;
        private System.Windows.Forms.Panel AuditResultsPanel;
        private System.Windows.Forms.Button RunAuditButton;
        private System.Windows.Forms.GroupBox DateRangeGroupBox;
        private System.Windows.Forms.GroupBox AuditSettingsGroupBox;
        private System.Windows.Forms.GroupBox AuditTypesGroupBox;
        private System.Windows.Forms.GroupBox AuditResultsGroupBox;
        private System.Windows.Forms.Panel AuditResultsButtomButtonsPanel;
        private System.Windows.Forms.Panel AuditResultsDisplayPanel;
        private System.Windows.Forms.Panel AuditResultsTopButtonsPanel;
        private System.Windows.Forms.Button UnSelectAllButton;
        private System.Windows.Forms.Button SelectAllButton;
        private System.Windows.Forms.Button ExportAuditResultsButton;
        private System.Windows.Forms.Button SaveIgnoredErrrosButton;
        /// <summary>
        /// The column order and cell indexes are set in InitializeComponent. The grid is read-only
        /// and has no new-row line.
        /// </summary>
        private System.Windows.Forms.DataGridView AuditResultsDataGridView;
        private System.Windows.Forms.Label AuditResultsErrorCountDataLabel;
        private System.Windows.Forms.Label AuditResultsErrorCountLabel;
        private System.Windows.Forms.CheckBox AuditTypeTagRevision;
        private System.Windows.Forms.CheckBox AuditTypeLoopRevision;
        private System.Windows.Forms.CheckBox AuditTypeTag;
        private System.Windows.Forms.CheckBox AuditTypeLoop;
        private System.Windows.Forms.CheckBox AuditSettingsDoNotSkipIgnoredTagsCheckBox;
        private System.Windows.Forms.CheckBox AuditSettingsDoNotSkipIgnoredLoopsCheckBox;
        private System.Windows.Forms.DateTimePicker StartDateTimePicker;
        private System.Windows.Forms.Label DateRangeEndLabel;
        private System.Windows.Forms.DateTimePicker EndDateTimePicker;
        private System.Windows.Forms.Label DateRangeStartLabel;
        private System.Windows.Forms.Label AuditProgressLabel;
        private System.Windows.Forms.ProgressBar AuditProgressBar;
        /// <summary>
        /// Only runAudit enables this timer, and its own tick disables it when the worker ends.
        /// </summary>
        private System.Windows.Forms.Timer AuditProgressTimer;
        private System.Windows.Forms.Label CurrentAuditLabel;
        private System.Windows.Forms.SaveFileDialog exportFileDialog;
        private System.Windows.Forms.Label RunAuditLabel;
        private System.Windows.Forms.DateTimePicker RunAudit_Date_DateTimePicker;
        /// <summary>
        /// Enabled only while AutoRunCheckBox is ticked, through AutoRunCheckBox_CheckedChanged.
        /// </summary>
        private System.Windows.Forms.Timer AutoRunAuditTimer;
        private System.Windows.Forms.DateTimePicker RunAudit_time_DateTimePicker;
        private System.Windows.Forms.CheckBox AutoRunCheckBox;
        private System.Windows.Forms.CheckBox AuditTypePanelStripRevision;
        private System.Windows.Forms.CheckBox AuditTypePanel;
        private System.Windows.Forms.CheckBox AuditTypeStrip;
        private System.Windows.Forms.CheckBox AuditSettingsDoNotSkipIgnoredStripRevisionsCheckBox;
        private System.Windows.Forms.CheckBox AuditSettingsDoNotSkipIgnoredStripsCheckBox;
        private System.Windows.Forms.CheckBox AuditSettingsDoNotSkipIgnoredPanelsCheckBox;
        /// <summary>
        /// Column 0. Its TrueValue "1" is the object that the handlers compare cell values against
        /// by reference.
        /// </summary>
        private System.Windows.Forms.DataGridViewCheckBoxColumn Ignore;
        private System.Windows.Forms.DataGridViewTextBoxColumn Type;
        private System.Windows.Forms.DataGridViewTextBoxColumn NameColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn Project;
        private System.Windows.Forms.DataGridViewTextBoxColumn Error;
        private System.Windows.Forms.DataGridViewTextBoxColumn Action;
        private System.Windows.Forms.DataGridViewTextBoxColumn LoopID;
        private System.Windows.Forms.DataGridViewTextBoxColumn TagID;
        private System.Windows.Forms.DataGridViewTextBoxColumn RevID;
        private System.Windows.Forms.DataGridViewTextBoxColumn AuditArrayIndex;
        private System.Windows.Forms.DataGridViewTextBoxColumn AuditArrayIndex2;
        private System.Windows.Forms.DataGridViewTextBoxColumn Object;
        /// <summary>
        /// Column 1. The RowsAdded handler casts its cells to DataGridViewDisableButtonCell to set
        /// Enabled.
        /// </summary>
        private DataGridViewDisableButtonColumn DetailButtons;
    }
}
