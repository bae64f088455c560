/*
 * Runs a tag search in the background, filters the results row by row by approval status, project
 * and approval date, and lets the user approve or unapprove tags from a grid. A search click
 * copies the filter values into fields and starts a worker thread. The worker queries every
 * record, groups and sorts the results, looks up loops, users and project dates, and appends one
 * object array per kept row to tagSearchResults. A UI timer polls searchComplete and copies those
 * arrays into the grid, so the worker and the timer share that list and that flag, and each new
 * search resets both before starting. The approve and unapprove buttons write DeletedState for
 * each matching row and then rerun the search. Grid cells are found by column names taken from
 * TagTableColumns, while the row arrays depend on column position.
 */
using System;
using System.Collections;
using Microsoft.VisualBasic;
using System.Drawing;
using System.Windows.Forms;



using BeaconRCM;



namespace TagCheckerTool
{
    /// <summary>
    /// Hosts the search filter, the result grid and the approve and unapprove buttons. Every member
    /// runs on the UI thread except DisplayTagSearchResultWorker and the helpers it calls.
    /// </summary>
    public class TagApprovalUserControl : BaseUserControl
    {
        #region Param

        /// <summary>
        /// Created in SetupTagSearchFilter and placed in the filter group box. Every later read of
        /// filter values goes through this control.
        /// </summary>
        private SearchFilterUserControl tagSearchControl = null;
        /// <summary>
        /// Replaced on each RunTagSearch by the control's filter. The worker then overwrites its
        /// SQL text and project IDs before it queries.
        /// </summary>
        private SearchFilterTag tagSearch = new SearchFilterTag();
        /// <summary>
        /// Written only by the worker and read by the timer. A fresh list is assigned just before
        /// each worker start.
        /// </summary>
        private ArrayList tagSearchResults;
        /// <summary>
        /// Holds at most one live worker. A new search and the stop button both abort it if it is
        /// still running.
        /// </summary>
        private System.Threading.Thread displayTagSearchResultWorker = null;
        /// <summary>
        /// Set by the worker when it leaves its try block normally or after a logged error, and
        /// read by the timer on each tick.
        /// </summary>
        private bool searchComplete = false;
        /// <summary>
        /// Counts timer ticks across searches. It is not reset when a new search starts.
        /// </summary>
        private int waitCount = 0;
        /// <summary>
        /// Holds date-only bounds, set only when the date filter box is checked. The worker reads
        /// them only while that box is checked.
        /// </summary>
        private DateTime startDate;
        private DateTime endDate;
        /// <summary>
        /// Copied from the filter control at search start. SetByApprovalFilter matches "APPROVED"
        /// and "NOT APPROVED"; any other value skips the tag test.
        /// </summary>
        private string tagApprovalFilter = string.Empty;
        /// <summary>
        /// Same matching as the tag filter, except that any other value still requires the row to
        /// have a loop.
        /// </summary>
        private string loopApprovalFilter = string.Empty;
        /// <summary>
        /// Filled in the constructor and indexed by a row's image flag in RowPostPaint.
        /// </summary>
        private Icon[] validationIcon = new Icon[3];
        #endregion

        #region Constructor

        /// <summary>
        /// InitializeComponent must run first, because SetupTagSearchFilter adds to
        /// searchFilterTagGroupBox and the following calls use tagDataGridView, and both are
        /// created there.
        /// </summary>
        public TagApprovalUserControl()
        {
            InitializeComponent();
            Dock = DockStyle.Fill; // Tell Windows the Window-object is to fill it's parent's client area

            SetupTagSearchFilter();

            // validationIcon has three slots, indexed by the image flag values 0 to 2.
            GUIUtility.PopulateImageArray(ref validationIcon);
            GUIUtility.ResetLoopReservationImageFlag(tagDataGridView);
        }

        /// <summary>
        /// Builds the filter control in tag-approval mode with the Tag attribute type, anchors it
        /// across the top of the filter group box, and resets it before adding it.
        /// </summary>
        private void SetupTagSearchFilter()
        {
            tagSearchControl = new SearchFilterUserControl();
            tagSearchControl.FromTagApproval = true;
            tagSearchControl.AttributeType = NameComponent.AttributeType.Tag;
            tagSearchControl.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            tagSearchControl.Location = new Point(6, 16);
            tagSearchControl.Reset();
            searchFilterTagGroupBox.Controls.Add(tagSearchControl);
        }
        #endregion

        #region Search Tags

        /// <summary>
        /// A null Unit shows a warning and starts no search; otherwise the search runs with
        /// whatever else the filter holds.
        /// </summary>
        private void tagRunSearchButton_Click(object sender, EventArgs e)
        {
            if (tagSearchControl.Unit == null)
            {
                MessageBox.Show("Please enter a Unit first before Applying the Filter.", "Apply Filter", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            RunTagSearch();
        }

        /// <summary>
        /// Reads the filter values on the UI thread into fields, so the worker uses plain fields
        /// for the approval filters and dates.
        /// </summary>
        private void RunTagSearch()
        {
            // Program.isProcessRunning is cleared right after the worker starts, not when the
            // search finishes. On an invalid date range it stays true, because the method returns
            // early.
            Program.isProcessRunning = true;
            // The cast relies on the control, set to the Tag attribute type, handing back a
            // SearchFilterTag; any other type throws InvalidCastException here.
            tagSearch = (SearchFilterTag)tagSearchControl.GetSearchFilter();
            
            tagApprovalFilter = tagSearchControl.TagApprovalStatus;
            loopApprovalFilter = tagSearchControl.LoopApprovalStatus;
            
            // The range check happens before any worker starts, so a bad range leaves the grid
            // showing the previous results.
            if (applyDateFilterCheckBox.Checked)
            {
                startDate = tagSearchControl.StartDate.Date;
                endDate = tagSearchControl.EndDate.Date;

                // Dates are compared with the time removed, so equal start and end dates give a
                // valid one-day range.
                if (startDate > endDate)
                {
                    MessageBox.Show("The start date cannot be greater than the end date. Please fix before continuing.");
                    return;
                }
            }

            // Returns as soon as the worker starts. Results reach the grid later through
            // tagSearchCompleteTimer_Tick.
            DisplayTagSearchResult();
            Program.isProcessRunning = false;
        }
        #endregion

        #region DisplayResult
       
        /// <summary>
        /// Aborts any running search before starting a new one, so only one worker writes to
        /// tagSearchResults at a time. The results list is replaced, and searchComplete is reset
        /// before Start so the timer cannot pick up the old flag.
        /// </summary>
        private void DisplayTagSearchResult()
        {
            // Abort raises ThreadAbortException in the old worker. Its catch block returns without
            // touching searchComplete.
            if (displayTagSearchResultWorker != null && displayTagSearchResultWorker.IsAlive)
            {
                displayTagSearchResultWorker.Abort();    // Terminate the thread
            }

            displayTagSearchResultWorker = new System.Threading.Thread(new System.Threading.ThreadStart(DisplayTagSearchResultWorker));
            searchComplete = false;
            tagSearchResults = new ArrayList();
            displayTagSearchResultWorker.Start();
            // The timer stays on until a tick finds searchComplete set or the stop button turns it
            // off.
            tagSearchCompleteTimer.Enabled = true;    // Enable timer to transfer the ArrayList to the grid
        }


        /// <summary>
        /// Runs on a worker thread and only fills tagSearchResults; the grid is filled later by
        /// tagSearchCompleteTimer_Tick on the UI thread. Each row array must keep the column order
        /// of tagDataGridView (select, loop name, loop approved, tag name, tag approved, project,
        /// three dates, reserved, user, tag ID, MELRADEX tag ID, from-MELRADEX, image flag), because Rows.Add
        /// places values by position.
        /// </summary>
        private void DisplayTagSearchResultWorker()
        {
            int engProjectID, melradexProjectID, beaconProjectID, engProjectID2, melradexProjectID2, beaconProjectID2;
            ArrayList searchResult;
            Loop loop;
            bool validRow;
            string project;
            bool isMELRADEX;
            string userName;
            User user;
            ProjectInformation projectInfo;
            string tagIsApproved;
            string loopIsApproved;
            string rcmApproved;
            int tagComplianceStandard;
            bool validTag;

            try
            {
                // Filled by the Invoke below. It stays null when the filter has no project chosen.
                ProjectInformation project2 = null;

                System.Threading.Thread.Sleep(1000);    // This fixes a bug where the error "invalid handle to window" appears when invoking a delegate on the main

                // The IDs looked up for 0 and 1 are kept so that the Beacon-row project check
                // below can treat that pair as one project.
                engProjectID = DatabaseUtility.GetProjectIDBySPIIDUnmodified(0);
                melradexProjectID = DatabaseUtility.GetProjectIDBySPIIDUnmodified(1);
                // A value of -1 means no project was selected. Both project checks test for a
                // value of 0 or more.
                engProjectID2 = -1;
                melradexProjectID2 = -1;

                // The filter control belongs to the UI thread, so its project is read through
                // Invoke rather than directly from this worker.
                this.Invoke(new MethodInvoker(delegate ()
               {
                   project2 = tagSearchControl.getProject();
               }));

                // With no project chosen, engProjectID2 and melradexProjectID2 stay at -1, and the
                // project checks further down are skipped, so every project passes.
                if ((project2 != null))
                {
                    engProjectID2 = project2.ID;
                    melradexProjectID2 = project2.MELRADEXProjectID;
                }

                beaconProjectID = 0;
                beaconProjectID2 = 0;

                // Project IDs are cleared and IncludeAllRecords is set so the query returns every
                // project; project filtering happens row by row below.
                tagSearch.SQLString = "";
                tagSearch.EngProjectID = -1;
                tagSearch.MelradexProjectID = -1;
                tagSearch.IncludeAllRecords = true;
                // SearchAll leaves its rows in DatabaseUtility.SearchResult, which is read
                // immediately afterwards. The rows are grouped by tag and project and sorted, so
                // grid rows follow that sorted order.
                DatabaseUtility.SearchAll(tagSearch, true);
                searchResult = TagUtility.GroupByTagAndProject(DatabaseUtility.SearchResult);
                searchResult.Sort();

                // Each group gives at most one grid row. A continue below drops a row whose
                // project does not match, even after it has passed the approval and date filters.
                foreach (TagUtility.GroupTags foo in searchResult)
                {
                    loop = null;

                    // A LoopID of 0 means the tag has no loop. The loop stays null, so
                    // SetByApprovalFilter treats the loop as missing and the Loop Approved column
                    // shows "No".
                    if (foo.tag.LoopID != 0)
                    {
                        // Beacon is tried first. A loop found there has its approval reloaded by a
                        // separate status lookup; a loop that comes from MELRADEX keeps the
                        // IsApproved value it was loaded with.
                        loop = DatabaseUtility.GetLoop(foo.tag.LoopID);

                        if (loop == null)
                        {
                            loop = MELRADEXDatabaseInterface.GetLoop(foo.tag.LoopID);
                        }
                        else
                        {
                            loop.IsApproved = DatabaseUtility.GetLoopApprovalStatus(foo.tag.LoopID);
                        }
                    }

                    beaconProjectID = 0;
                    beaconProjectID2 = 0;

                    beaconProjectID = foo.getRCM_ID();
                    beaconProjectID2 = foo.getMELRADEX_ID();
                    // validRow starts false. A row with a Beacon project ID is therefore shown
                    // only when the include box or the date filter selects it; with both boxes
                    // cleared it never appears.
                    validRow = false;
                    // The project column starts from the MELRADEX project name; only MELRADEX-only
                    // rows get the suffix.
                    project = foo.tag.MELRADEXProject;
                    isMELRADEX = false;

                    // A zero Beacon project ID marks an MELRADEX-only row. It gets the "(MELRADEX)" suffix,
                    // and only these rows are checked against the approval filters by default.
                    if (beaconProjectID == 0)
                    {
                        project += " (MELRADEX)";
                        isMELRADEX = true;
                        validRow = SetByApprovalFilter(foo.tag, loop);
                    }

                    // This must run before the includeBeaconOnlyRowsNotInMELRADEX test and before
                    // rcmApproved is set, since both read the TagID or MELRADEXTagID that this lookup
                    // may fill in.
                    UpdateTagID(ref foo.tag);

                    // When the box is checked, any row whose MELRADEXTagID is 0 after the lookup
                    // is tested against the approval filters, whether or not it has a Beacon
                    // project ID.
                    if (includeBeaconOnlyRowsNotInMELRADEX.Checked)
                    {
                        if (foo.tag.MELRADEXTagID == 0)
                        {
                            validRow = SetByApprovalFilter(foo.tag, loop);
                        }
                    }

                    // When the date filter is on, it replaces every earlier decision: a row inside
                    // the inclusive start..end range is kept even if the approval filter rejected
                    // it. Both bounds were cut to .Date, so the range runs to the midnight after
                    // the end date and takes in the whole of that day.
                    if (applyDateFilterCheckBox.Checked)
                    {
                        // For example, with a range from the 1st to the 5th, an approval at 23:59
                        // on the 5th passes and one at 00:00 on the 6th fails.
                        if (foo.tag.ApprovedDate >= startDate && foo.tag.ApprovedDate < endDate.AddDays(1))
                        {
                            validRow = true;
                        }
                        else
                        {
                            validRow = false;
                        }
                    }

                    if (validRow)
                    {
                        if (beaconProjectID == 0)  // this is an MELRADEX-only tag that does not exist in Beacon
                        {
                            // Project IDs 0 and 1 are treated as one group. If 0 or 1 is selected,
                            // MELRADEX-only rows in either 0 or 1 still pass; any other selected ID
                            // needs an exact match.
                            if (melradexProjectID2 >= 0)
                            {
                                // For example, with 1 selected, a row in project 0 passes and a
                                // row in project 7 is skipped. With 7 selected, a row in project 1
                                // is skipped.
                                if (foo.tag.MELRADEXProjectID != melradexProjectID2)
                                {
                                    if (melradexProjectID2 == 0 || melradexProjectID2 == 1)
                                    {
                                        if (foo.tag.MELRADEXProjectID != 0 && foo.tag.MELRADEXProjectID != 1)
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
                        }
                        else  // this is an tag that exists in Beacon
                        {
                            // Beacon rows are compared against engProjectID (the ID mapped from 0)
                            // and melradexProjectID (the ID mapped from 1), so the eng/MELRADEX pair behaves
                            // as one project here too. Any other selected project must match
                            // exactly.
                            if (engProjectID2 >= 0)
                            {
                                // The tag's MELRADEXProjectID is compared with the selected
                                // project's ID. Say 0 and 1 map to 40 and 41. With 40 selected,
                                // rows with 40, 41 or 0 stay, while rows with 1 or 55 are skipped.
                                // With 41 selected, rows with 41, 40 or 1 stay.
                                if (foo.tag.MELRADEXProjectID != engProjectID2)
                                {
                                    if (engProjectID2 == engProjectID && foo.tag.MELRADEXProjectID != melradexProjectID && foo.tag.MELRADEXProjectID != 0)
                                    {
                                        continue;
                                    }
                                    else if (engProjectID2 == melradexProjectID && foo.tag.MELRADEXProjectID != engProjectID && foo.tag.MELRADEXProjectID != 1)
                                    {
                                        continue;
                                    }
                                    else if (engProjectID2 != melradexProjectID && engProjectID2 != engProjectID)
                                    {
                                        continue;
                                    }
                                }
                            }
                        }

                        // A user name stored on the tag is used first. Otherwise the name is
                        // looked up by the MELRADEX user ID, and it stays blank when that lookup
                        // returns null.
                        userName = string.Empty;

                        if (string.IsNullOrEmpty(foo.tag.MELRADEXUserName))
                        {
                            user = DatabaseUtility.GetMELRADEXUser(foo.tag.MELRADEXUserID);

                            if (user != null)
                            {
                                userName = user.InUserName;
                            }
                        }
                        else
                        {
                            userName = foo.tag.MELRADEXUserName;
                        }

                        projectInfo = null;

                        // Milestone dates fall back to the owning project's dates only when all
                        // three are unset, so one set date keeps the others blank. The lookup by
                        // Beacon loop ID is tried before the MELRADEX loop ID.
                        if (foo.tag.IFCDate == DateTime.MinValue && foo.tag.ConstructionDate == DateTime.MinValue && foo.tag.AsBuiltDate == DateTime.MinValue)
                        {
                            // A tag with LoopID 0 has no project to fall back on, so its unset
                            // dates are formatted as they are.
                            if (foo.tag.LoopID != 0)
                            {
                                projectInfo = ConfigurationUtility.GetProjectByLoopID(foo.tag.LoopID);

                                if (projectInfo != null)
                                {
                                    foo.tag.IFCDate = projectInfo.EngineeringEndDate;
                                    foo.tag.ConstructionDate = projectInfo.ConstructionDate;
                                    foo.tag.AsBuiltDate = projectInfo.AsBuiltDate;
                                }
                                else
                                {
                                    projectInfo = ConfigurationUtility.GetProjectByMELRADEXLoopID(foo.tag.LoopID);

                                    if (projectInfo != null)
                                    {
                                        foo.tag.IFCDate = projectInfo.EngineeringEndDate;
                                        foo.tag.ConstructionDate = projectInfo.ConstructionDate;
                                        foo.tag.AsBuiltDate = projectInfo.AsBuiltDate;
                                    }
                                }
                            }
                        }

                        // ApproveTags and UnapproveTags compare this cell with the exact texts
                        // "No" and "Yes", so these strings must not change.
                        tagIsApproved = "No";

                        if (foo.tag.IsApproved)
                        {
                            tagIsApproved = "Yes";
                        }

                        loopIsApproved = "No";

                        if (loop != null)
                        {
                            if (loop.IsApproved)
                            {
                                loopIsApproved = "Yes";
                            }
                        }

                        // The Reserved In Beacon column says "Yes" when the tag has a Beacon
                        // TagID, including one filled in by UpdateTagID above.
                        rcmApproved = "Yes";

                        if (foo.tag.TagID == 0)
                        {
                            rcmApproved = "No";
                        }

                        // The compliance value doubles as the image flag and as an index into
                        // validationIcon: 0 marks a valid name and 2 an invalid one. -1 draws no
                        // icon.
                        tagComplianceStandard = -1;
                        validTag = TagUtility.NameIsValid(foo.tag);

                        if (validTag)
                        {
                            tagComplianceStandard = 0;
                        }
                        else
                        {
                            tagComplianceStandard = 2;
                        }

                        // Both IDs and the image flag go in as int, because SetTagDeleteState, the
                        // timer and RowPostPaint read them back with (int) casts. The first value,
                        // false, starts the select check box unticked.
                        object[] row =
                        {
                            false,
                            LoopUtility.GetName(loop),
                            loopIsApproved,
                            TagUtility.GetName(foo.tag),
                            tagIsApproved,
                            project,                            
                            GUIUtility.GetFormattedDate(foo.tag.IFCDate), 
                            GUIUtility.GetFormattedDate(foo.tag.ConstructionDate), 
                            GUIUtility.GetFormattedDate(foo.tag.AsBuiltDate),
                            rcmApproved,
                            userName,
                            foo.tag.TagID,
                            foo.tag.MELRADEXTagID,
                            isMELRADEX,
                            tagComplianceStandard
                        };

                        // The timer copies this list only after searchComplete is set.
                        tagSearchResults.Add(row);
                    }
                }
            }

            catch (Exception e)
            {
                // Abort from DisplayTagSearchResult or the stop button lands here. Returning
                // leaves searchComplete false, so the timer never shows a partial result.
                if ((e is System.Threading.ThreadAbortException) || e.Message.Contains("Thread was being aborted."))
                {
                    return;
                }

                string tmp;

                BeaconLogger.post("Beacon encountered an error: " + e.Message);
                BeaconLogger.post("\tUtility debug messages:");

                // Drains every queued utility debug message into the log until the queue returns
                // null.
                while ((tmp = AuditUtility.DebugMessage) != null)
                {
                    BeaconLogger.post("\t" + tmp);
                }
            }

            // Reached after success and after any logged error other than an abort, so the timer
            // still shows whatever rows were collected.
            searchComplete = true;
        }

        /// <summary>
        /// Returns false when the tag or loop fails the selected approval filter. With no loop
        /// filter ("default"), a tag that has no loop is still rejected, so loopless rows appear
        /// only through other paths.
        /// </summary>
        private bool SetByApprovalFilter(Tag tag, Loop loop)
        {
            // Starts true, and each switch can only clear it, so the tag and loop tests combine as
            // AND. For example, with tag filter "APPROVED" and loop filter "NOT APPROVED", an
            // approved tag in an approved loop gives false.
            bool isValid = true;

            switch (tagApprovalFilter)
            {
                case "APPROVED":

                    if (!tag.IsApproved)
                    {
                        isValid = false;
                    }

                    break;

                case "NOT APPROVED":

                    if (tag.IsApproved)
                    {
                        isValid = false;
                    }

                    break;

                default:

                    break;
            }

            switch (loopApprovalFilter)
            {
                case "APPROVED":

                    if (loop != null)
                    {
                        if (!loop.IsApproved)
                        {
                            isValid = false;
                        }
                    }
                    else
                    {
                        isValid = false;
                    }

                    break;

                case "NOT APPROVED":

                    if (loop != null)
                    {
                        if (loop.IsApproved)
                        {
                            isValid = false;
                        }
                    }
                    else
                    {
                        isValid = false;
                    }

                    break;

                default:

                    if (loop == null)
                    {
                        isValid = false;
                    }

                    break;
            }

            return isValid;
        }

        /// <summary>
        /// Polls the worker. waitCount is post-incremented, so the in-progress label appears on the
        /// sixth tick and the count restarts.
        /// </summary>
        private void tagSearchCompleteTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                // Once shown, the label stays visible until a tick finds the search complete or
                // the stop button hides it.
                if (waitCount++ == 5)
                {
                    tagSearchInProgressLabel.Visible = true;
                    waitCount = 0;
                }

                if (searchComplete)
                {
                    tagSearchCompleteTimer.Enabled = false;
                    tagSearchInProgressLabel.Visible = false;

                    // The grid is rebuilt from scratch on every completed search, so earlier rows
                    // and their check box choices are lost.
                    tagDataGridView.Rows.Clear();

                    // rowIndex counts the rows added, so it points at the row Rows.Add has just
                    // appended. AllowUserToAddRows is false, so no placeholder row sits at the
                    // end.
                    int rowIndex = 0;

                    foreach (object[] foo in tagSearchResults)
                    {
                        tagDataGridView.Rows.Add(foo);

                        // The name cell stays red when the flag is 2 (invalid name). Flags 0 and
                        // -1 leave the default colour.
                        if (tagDataGridView.Rows[rowIndex].Cells[TagTableColumns.imageFlag.ToString()].Value != null)
                        {
                            // Every row that has a flag gets a white name cell. Only flag 2 then
                            // turns the text red.
                            tagDataGridView.Rows[rowIndex].Cells[TagTableColumns.TagName.ToString()].Style.BackColor = Color.White;

                            if ((int)tagDataGridView.Rows[rowIndex].Cells[TagTableColumns.imageFlag.ToString()].Value == 2)
                            {
                                tagDataGridView.Rows[rowIndex].Cells[TagTableColumns.TagName.ToString()].Style.ForeColor = Color.Red;
                            }
                        }

                        rowIndex++;
                    }

                    tagSearchCompleteTimer.Enabled = false;
                    // Columns are resized once, after all rows are in, rather than once per row.
                    tagDataGridView.AutoResizeColumns();
                }
            }
            catch (Exception ex)
            {
                BeaconLogger.post("TagApprovalUserControl::tagSearchCompleteTimer_Tick () " +
                    "Polling tag data retrieval timer failed. Log Date: " + DateTime.Now + 
                    " Exception: " + ex.Message);
            }
        }

        /// <summary>
        /// Returns true as soon as one tag of the MELRADEX loop has a Beacon copy with DeletedState 1. A
        /// zero ID means the loop exists only in MELRADEX, so the answer is false without a query.
        /// Errors are logged and give false.
        /// </summary>
        private bool LoopHasTagApprovals(int melradexLoopID)
        {
            Tag tag;
            ArrayList tagList;
            bool result = false;

            try
            {
                if (melradexLoopID == 0)    // loop was never checked into Beacon so is only exists in MELRADEX
                {
                    return false;
                }

                // Takes the loop's tags from MELRADEX and maps each one to its Beacon copy by
                // MELRADEX tag ID. The first copy with DeletedState 1 ends the loop.
                tagList = MELRADEXDatabaseInterface.GetTagsByLoopID(melradexLoopID);

                foreach (Tag foo in tagList)
                {
                    tag = null;
                    tag = DatabaseUtility.GetTagByMELRADEXTagID(foo.MELRADEXTagID);

                    if (tag.DeletedState == 1)
                    {
                        result = true;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                BeaconLogger.post("TagApprovalUserControl::CheckLoopForTagApprovals () " +
                    "Attempting to check if a loop has tag approvals has failed. Log Date: " +
                    DateTime.Now + " Exception: " + ex.Message);
            }

            return result;
        }

        /// <summary>
        /// The timer is turned off first, so no tick reads the aborted search. The grid keeps the
        /// rows it already showed.
        /// </summary>
        private void tagStopSearchButton_Click(object sender, EventArgs e)
        {
            tagSearchCompleteTimer.Enabled = false;
            tagSearchInProgressLabel.Visible = false;

            if (displayTagSearchResultWorker != null && displayTagSearchResultWorker.IsAlive)
            {
                displayTagSearchResultWorker.Abort();    // Terminate the thread
            }
        }
        #endregion

        #region Approve/Unapprove

        /// <summary>
        /// Values are used only through ToString() as grid column names, so the order here does not
        /// have to match the grid columns.
        /// </summary>
        private enum TagTableColumns
        {
            TagLoopName,
            LoopApproved,
            TagName,
            TagProject,           
            TagIFCDate,
            TagConstructionDate,
            TagAsBuiltDate,
            ReservedInBeacon,
            TagApproved,
            TagMELRADEXUser,
            tagID,
            melradexTagID,
            tagFromMELRADEX,
            SelectTag,
            imageFlag
        }

        /// <summary>
        /// The no-argument form runs over every grid row rather than only the ticked ones.
        /// </summary>
        private void UnapproveTags()
        {
            UnapproveTags(false);
        }

        /// <summary>
        /// Only rows showing "Yes" are changed, so rows that are already unapproved are skipped.
        /// The search is rerun afterwards so the grid shows the stored state.
        /// </summary>
        private void UnapproveTags(bool unapproveSelectedOnly)
        {
            string question  = string.Empty;

            if (unapproveSelectedOnly)
            {
                question = "Are you sure you want to unapprove the selected tags?";
            }
            else
            {
                question = "Are you sure you want to unapprove all tags?";
            }

            // Answering No, or closing the box, changes nothing and does not rerun the search.
            DialogResult result = MessageBox.Show(question, "Warning", MessageBoxButtons.YesNo);                   

            if (result == DialogResult.Yes)
            {
                BeaconLogger.post("Unapprove Tags");
                int rowCount = 0;
                
                foreach (DataGridViewRow row in tagDataGridView.Rows)
                {
                    bool markApproved = true;

                    if (unapproveSelectedOnly)
                    {
                        // The (bool) cast reads the select cell. The worker sets it to false, and
                        // ticking the box stores true.
                        if (!(bool)row.Cells[TagTableColumns.SelectTag.ToString()].Value)
                        {
                            markApproved = false;
                        }
                    }

                    if (markApproved)
                    {
                        // Only rows whose cell text is exactly "Yes", as written by the worker,
                        // are changed.
                        if (string.Compare(row.Cells[TagTableColumns.TagApproved.ToString()].Value.ToString(), "Yes") == 0)
                        {
                            rowCount++;
                            SetTagDeleteState(row, false);
                        }
                    }
                }

                // Rebuilds the grid from the database so it shows the new states. The search runs
                // on the worker, so the grid refreshes a moment later through the timer. Unlike
                // the button handler, this call does not check for a Unit.
                RunTagSearch(); 
            }
        }

        /// <summary>
        /// The no-argument form runs over every grid row rather than only the ticked ones.
        /// </summary>
        private void ApproveTags()
        {
            ApproveTags(false);
        }

        /// <summary>
        /// Only rows showing "No" are changed. Approving sets DeletedState to 0, and unapproving
        /// sets it to 1.
        /// </summary>
        private void ApproveTags(bool approveSelectedOnly)
        {
            string question = string.Empty;

            if (approveSelectedOnly)
            {
                question = "Are you sure you want to approve the selected tags?";
            }
            else
            {
                question = "Are you sure you want to approve all tags?";
            }

            DialogResult result = MessageBox.Show(question, "Warning", MessageBoxButtons.YesNo);

            if (result == DialogResult.Yes)
            {
                BeaconLogger.post("Approve Tags");
                int rowCount = 0;

                foreach (DataGridViewRow row in tagDataGridView.Rows)
                {
                    bool markApproved = true;

                    if (approveSelectedOnly)
                    {
                        if (!(bool)row.Cells[TagTableColumns.SelectTag.ToString()].Value)
                        {
                            markApproved = false;
                        }
                    }

                    if (markApproved)
                    {
                        // Only rows whose cell text is exactly "No" are changed, so approved rows
                        // are left alone.
                        if (string.Compare(row.Cells[TagTableColumns.TagApproved.ToString()].Value.ToString(), "No") == 0)
                        {
                            SetTagDeleteState(row, true);
                            rowCount++;
                        }
                    }
                }

                // Same refresh as after unapproving: the rows come back through the worker and the
                // timer.
                RunTagSearch();
            }
        }

        /// <summary>
        /// Acts only on rows whose select box is ticked.
        /// </summary>
        private void tagUnapproveSelectedButton_Click(object sender, EventArgs e)
        {
            UnapproveTags(true);
        }

        /// <summary>
        /// Acts only on rows whose select box is ticked.
        /// </summary>
        private void tagApproveSelectedButton_Click(object sender, EventArgs e)
        {
            ApproveTags(true);            
        }

        /// <summary>
        /// Rows with a Beacon tag ID update that record. MELRADEX-only rows are read from MELRADEX and added
        /// to Beacon with the new state, so the next search finds them with a TagID. Date cells
        /// that are null keep the stored dates.
        /// </summary>
        private void SetTagDeleteState(DataGridViewRow row, bool markApproved)
        {
            Tag tag = null;   // MELRADEX tag
            // Both casts expect int cell values, which the worker stores for the two hidden ID
            // columns.
            int beaconTagID = (int)row.Cells[TagTableColumns.tagID.ToString()].Value;
            int melradexTagID = (int)row.Cells[TagTableColumns.melradexTagID.ToString()].Value;

            if (beaconTagID > 0)    // this tag exists in Beacon
            {
                // If the Beacon record can no longer be found, the row is left unchanged and no
                // message is shown.
                tag = DatabaseUtility.GetTag(beaconTagID);

                if (tag != null)
                {
                    if (markApproved)
                    {
                        tag.DeletedState = 0;
                    }
                    else
                    {
                        tag.DeletedState = 1;
                    }

                    // Convert.ToDateTime parses the cell text with the current culture. This
                    // includes text written by the calendar popup in the "MMM dd, yyyy" form.
                    if (row.Cells[TagTableColumns.TagIFCDate.ToString()].Value != null)
                    {
                        tag.IFCDate = Convert.ToDateTime(row.Cells[TagTableColumns.TagIFCDate.ToString()].Value);
                    }

                    if (row.Cells[TagTableColumns.TagConstructionDate.ToString()].Value != null)
                    {
                        tag.ConstructionDate = Convert.ToDateTime(row.Cells[TagTableColumns.TagConstructionDate.ToString()].Value);
                    }

                    if (row.Cells[TagTableColumns.TagAsBuiltDate.ToString()].Value != null)
                    {
                        tag.AsBuiltDate = Convert.ToDateTime(row.Cells[TagTableColumns.TagAsBuiltDate.ToString()].Value);
                    }                    

                    // The last editor is recorded as the tag's MELRADEX user, not the person running
                    // this screen.
                    tag.LastEditUserID = tag.MELRADEXUserID;
                    tag.LastEdit = DateTime.Now;

                    DatabaseUtility.UpdateTag(tag);
                }
            }
            else   // this tag only exists in MELRADEX
            {
                // A failure here is logged and shown to the user. The calling loop then goes on
                // with the next row.
                try
                {
                    tag = MELRADEXDatabaseInterface.GetTag(melradexTagID);

                    if (tag != null)
                    {
                        if (markApproved)
                        {
                            tag.DeletedState = 0;
                        }
                        else
                        {
                            tag.DeletedState = 1;
                        }

                        if (row.Cells[TagTableColumns.TagIFCDate.ToString()].Value != null)
                        {
                            tag.IFCDate = Convert.ToDateTime(row.Cells[TagTableColumns.TagIFCDate.ToString()].Value);
                        }

                        if (row.Cells[TagTableColumns.TagConstructionDate.ToString()].Value != null)
                        {
                            tag.ConstructionDate = Convert.ToDateTime(row.Cells[TagTableColumns.TagConstructionDate.ToString()].Value);
                        }

                        if (row.Cells[TagTableColumns.TagAsBuiltDate.ToString()].Value != null)
                        {
                            tag.AsBuiltDate = Convert.ToDateTime(row.Cells[TagTableColumns.TagAsBuiltDate.ToString()].Value);
                        }

                        tag.LastEditUserID = tag.MELRADEXUserID;
                        tag.LastEdit = DateTime.Now;

                        DatabaseUtility.AddTag(tag);    // This will only copy the tag to the Beacon database; the tag information will not be persisted to MELRADEX
                    }
                }
                catch (Exception ex)
                {
                    BeaconLogger.post("TagApprovalUserControl::SetTagDeleteState () Attempt to mark tag (MELRADEXTagID = " +
                        row.Cells[TagTableColumns.melradexTagID.ToString()].Value +
                        ") as approved has failed.  Exception: " + ex.Message);
                    MessageBox.Show("The MELRADEX tag " + row.Cells[TagTableColumns.TagName.ToString()].Value + " could not be added to RCM.\n" + ex.Message, "Tag Approval", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
        }

        /// <summary>
        /// Same lookup as UpdateTagID, applied to a whole grouped list: fills in a zero TagID from
        /// the Beacon copy that has the same MELRADEX tag ID.
        /// </summary>
        private void UpdateTagSearchResultArrayList (ref ArrayList tagList)
        {
            Tag tag;
            
            foreach (TagUtility.GroupTags foo in tagList)
            {
                if (foo.tag.TagID == 0)
                {
                    tag = DatabaseUtility.GetTagByMELRADEXTagID(foo.tag.MELRADEXTagID);

                    if (tag != null)
                    {
                        foo.tag.TagID = tag.TagID;
                    }
                }
            }
        }

        /// <summary>
        /// Only a zero TagID is looked up. A tag with no Beacon copy keeps 0, which the worker
        /// shows as not reserved and SetTagDeleteState sends down the MELRADEX-only branch.
        /// </summary>
        private void UpdateTagID(ref Tag tag)
        {
            if (tag.TagID == 0)
            {
                Tag beaconTag = DatabaseUtility.GetTagByMELRADEXTagID(tag.MELRADEXTagID);

                if (beaconTag != null)
                {
                    tag.TagID = beaconTag.TagID;
                }
            }
        }

        /// <summary>
        /// Header clicks (RowIndex -1) are ignored. Only the three milestone date columns open the
        /// popup. The chosen date is written back as text such as "Mar 05, 2024", and that text is
        /// parsed again when the popup next opens.
        /// </summary>
        private void OpenCalendar(DataGridView grid, DataGridViewCellEventArgs e)
        {
            // open a pop-up calendar

            if (e.RowIndex < 0)
            {
                return;
            }

            // The column is found by name, so the check still works after the user reorders
            // columns, which AllowUserToOrderColumns permits.
            string columnName = grid.Columns[e.ColumnIndex].Name;
            DataGridViewRow row = grid.Rows[e.RowIndex];

            if (string.Compare(columnName, TagTableColumns.TagIFCDate.ToString()) == 0 || string.Compare(columnName, TagTableColumns.TagConstructionDate.ToString()) == 0 || string.Compare(columnName, TagTableColumns.TagAsBuiltDate.ToString()) == 0)
            {
                // The three date columns are text box columns in the designer, so this cast holds
                // for them.
                DataGridViewTextBoxCell cell = (DataGridViewTextBoxCell)row.Cells[e.ColumnIndex];
                DatePopupForm popUp = new DatePopupForm();
                string dateString = (string)cell.Value;

                if (!string.IsNullOrEmpty(dateString))
                {
                    popUp.setSelectedDate(DateTime.Parse(dateString));
                }

                // Positions the popup on screen directly below the clicked cell.
                Rectangle popUpLocation = grid.GetCellDisplayRectangle(e.ColumnIndex, e.RowIndex, true);
                Point popUpDisplayLocation = grid.PointToScreen(new Point(popUpLocation.Left, popUpLocation.Top + popUpLocation.Height));
                popUp.Left = popUpDisplayLocation.X;
                popUp.Top = popUpDisplayLocation.Y;
                // ShowDialog blocks until the popup closes, with Program.main as the owner.
                popUp.ShowDialog(Program.main);

                // Cancelling leaves the cell unchanged. A chosen date goes only into the grid; it
                // reaches the database when that row is next approved or unapproved through
                // SetTagDeleteState, and is lost if the search reruns first.
                if (popUp.hasDateBeenSelected())
                {
                    cell.Value = popUp.getSelectedDate().ToString("MMM dd, yyyy");
                }
            }
        }

        /// <summary>
        /// Every cell click goes through OpenCalendar, which ignores all but the date columns.
        /// </summary>
        private void tagDataGridView_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            OpenCalendar(tagDataGridView, e);
        }

        /// <summary>
        /// Writes the check cell of every grid row. Approve Selected and Unapprove Selected read
        /// these values.
        /// </summary>
        private void SetSelectedCheckBox(DataGridView grid, bool isSelected)
        {
            string columnName = string.Empty;

            columnName = TagTableColumns.SelectTag.ToString();            

            foreach (DataGridViewRow row in grid.Rows)
            {
                DataGridViewCheckBoxCell flag = (DataGridViewCheckBoxCell)row.Cells[columnName];
                flag.Value = isSelected;
            }
        }

        private void tagSelectAllButton_Click(object sender, EventArgs e)
        {
            SetSelectedCheckBox(tagDataGridView, true);
        }

        private void tagDeselectAllButton_Click(object sender, EventArgs e)
        {
            SetSelectedCheckBox(tagDataGridView, false);
        }

        /// <summary>
        /// Keeps the filter control's date pickers enabled only while the box is checked.
        /// RunTagSearch and the worker read the box itself, not the pickers' state.
        /// </summary>
        private void applyDateFilterCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            tagSearchControl.SetDateFilterEnabledStatus(applyDateFilterCheckBox.Checked);
        }
        #endregion

        #region Image

        /// <summary>
        /// Draws the validation icon in the row header, centred vertically. Rows with no flag or a
        /// flag of -1 get no icon.
        /// </summary>
        private void tagDataGridView_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
        {
            // Rows that have no flag value are skipped.
            if (tagDataGridView.Rows[e.RowIndex].Cells[TagTableColumns.imageFlag.ToString()].Value == null)
            {
                return;
            }

            Graphics g = e.Graphics;
            // The (int) cast matches the int that the worker stores in this column.
            int imageFlag = (int)tagDataGridView.Rows[e.RowIndex].Cells[TagTableColumns.imageFlag.ToString()].Value;

            if (imageFlag == -1)
            {
                return;
            }

            int imageWidth = 14;
            int imageHeight = 14;
            // The icon's left edge, not its centre, sits at the middle of the row header. For a
            // header 41 pixels wide, imgX is X + 20.
            int imgX = e.RowBounds.X + tagDataGridView.RowHeadersWidth / 2;
            // For a row 22 pixels high, imgY is Y + (22 - 14) / 2 = Y + 4, which centres the
            // 14-pixel icon.
            int imgY = e.RowBounds.Y + (tagDataGridView.Rows[e.RowIndex].Height - imageHeight) / 2;
            Rectangle location = new Rectangle(imgX, imgY, imageWidth, imageHeight);   // tells this function where to draw the image

            // The worker writes only 0 or 2 as the flag, and both fall inside validationIcon's
            // three slots.
            g.DrawIcon(validationIcon[imageFlag], location);
        }
        #endregion

        #region Misc

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The designer container owns tagSearchCompleteTimer, which was created with
            // this.components, so disposing the container stops and releases the timer.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            if (disposing)
            {
            }

            // The base class then disposes the child controls, including the grid and the filter
            // control added at run time.
            base.Dispose(disposing);
        }
        #endregion
        #region WindowsFormDesignerGenerated

        /// <summary>
        /// Builds the layout, and the AddRange order of the grid columns sets the positions that
        /// the worker's row arrays must follow. No Interval is set on tagSearchCompleteTimer, so it
        /// keeps the Windows Forms default of 100 ms, and the in-progress label shows after about
        /// six ticks, or 0.6 seconds.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tagGroupBox = new System.Windows.Forms.GroupBox();
            this.tagSearchInProgressLabel = new System.Windows.Forms.Label();
            this.tagDeselectAllButton = new System.Windows.Forms.Button();
            this.tagDataGridView = new System.Windows.Forms.DataGridView();
            this.tagSelectAllButton = new System.Windows.Forms.Button();
            this.tagUnapproveSelectedButton = new System.Windows.Forms.Button();
            this.tagApproveSelectedButton = new System.Windows.Forms.Button();
            this.searchFilterTagGroupBox = new System.Windows.Forms.GroupBox();
            this.applyDateFilterCheckBox = new System.Windows.Forms.CheckBox();
            this.includeBeaconOnlyRowsNotInMELRADEX = new System.Windows.Forms.CheckBox();
            this.tagStopSearchButton = new System.Windows.Forms.Button();
            this.tagRunSearchButton = new System.Windows.Forms.Button();
            this.SelectTag = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.TagLoopName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.LoopApproved = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.TagName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.TagApproved = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.TagProject = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.TagIFCDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.TagConstructionDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.TagAsBuiltDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ReservedInBeacon = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.TagMELRADEXUser = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tagID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.melradexTagID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tagFromMELRADEX = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.imageFlag = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tagSearchCompleteTimer = new System.Windows.Forms.Timer(this.components);
            this.tagGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tagDataGridView)).BeginInit();
            this.searchFilterTagGroupBox.SuspendLayout();
            this.SuspendLayout();

            // tagGroupBox

            this.tagGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tagGroupBox.Controls.Add(this.tagSearchInProgressLabel);
            this.tagGroupBox.Controls.Add(this.tagDeselectAllButton);
            this.tagGroupBox.Controls.Add(this.tagDataGridView);
            this.tagGroupBox.Controls.Add(this.tagSelectAllButton);
            this.tagGroupBox.Controls.Add(this.tagUnapproveSelectedButton);
            this.tagGroupBox.Controls.Add(this.tagApproveSelectedButton);
            this.tagGroupBox.Location = new System.Drawing.Point(0, 0);
            this.tagGroupBox.Name = "tagGroupBox";
            this.tagGroupBox.Size = new System.Drawing.Size(669, 479);
            this.tagGroupBox.TabIndex = 24;
            this.tagGroupBox.TabStop = false;
            this.tagGroupBox.Text = "Tags";

            // tagSearchInProgressLabel

            this.tagSearchInProgressLabel.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.tagSearchInProgressLabel.BackColor = System.Drawing.Color.SkyBlue;
            this.tagSearchInProgressLabel.Font = new System.Drawing.Font("Arial", 14.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tagSearchInProgressLabel.Image = global::TagCheckerTool.Properties.Resources.Loader2;
            this.tagSearchInProgressLabel.Location = new System.Drawing.Point(301, 160);
            this.tagSearchInProgressLabel.Name = "tagSearchInProgressLabel";
            this.tagSearchInProgressLabel.Size = new System.Drawing.Size(68, 68);
            this.tagSearchInProgressLabel.TabIndex = 23;
            this.tagSearchInProgressLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.tagSearchInProgressLabel.Visible = false;

            // tagDeselectAllButton

            this.tagDeselectAllButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.tagDeselectAllButton.Location = new System.Drawing.Point(87, 449);
            this.tagDeselectAllButton.Name = "tagDeselectAllButton";
            this.tagDeselectAllButton.Size = new System.Drawing.Size(91, 24);
            this.tagDeselectAllButton.TabIndex = 10;
            this.tagDeselectAllButton.Text = "Deselect All";
            this.tagDeselectAllButton.UseVisualStyleBackColor = true;
            this.tagDeselectAllButton.Click += new System.EventHandler(this.tagDeselectAllButton_Click);

            // tagDataGridView

            this.tagDataGridView.AllowUserToAddRows = false;
            this.tagDataGridView.AllowUserToDeleteRows = false;
            this.tagDataGridView.AllowUserToOrderColumns = true;
            this.tagDataGridView.AllowUserToResizeRows = false;
            this.tagDataGridView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tagDataGridView.BackgroundColor = System.Drawing.Color.White;
            this.tagDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.tagDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.SelectTag,
            this.TagLoopName,
            this.LoopApproved,
            this.TagName,
            this.TagApproved,
            this.TagProject,            
            this.TagIFCDate,
            this.TagConstructionDate,
            this.TagAsBuiltDate,
            this.ReservedInBeacon,
            this.TagMELRADEXUser,
            this.tagID,
            this.melradexTagID,
            this.tagFromMELRADEX,
            this.imageFlag});
            this.tagDataGridView.Location = new System.Drawing.Point(0, 19);
            this.tagDataGridView.Name = "tagDataGridView";
            this.tagDataGridView.Size = new System.Drawing.Size(665, 424);
            this.tagDataGridView.TabIndex = 0;
            this.tagDataGridView.RowPostPaint += new System.Windows.Forms.DataGridViewRowPostPaintEventHandler(this.tagDataGridView_RowPostPaint);
            this.tagDataGridView.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.tagDataGridView_CellClick);

            // tagSelectAllButton

            this.tagSelectAllButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.tagSelectAllButton.Location = new System.Drawing.Point(6, 449);
            this.tagSelectAllButton.Name = "tagSelectAllButton";
            this.tagSelectAllButton.Size = new System.Drawing.Size(75, 24);
            this.tagSelectAllButton.TabIndex = 5;
            this.tagSelectAllButton.Text = "Select All";
            this.tagSelectAllButton.UseVisualStyleBackColor = true;
            this.tagSelectAllButton.Click += new System.EventHandler(this.tagSelectAllButton_Click);

            // tagUnapproveSelectedButton

            this.tagUnapproveSelectedButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.tagUnapproveSelectedButton.Location = new System.Drawing.Point(542, 449);
            this.tagUnapproveSelectedButton.Name = "tagUnapproveSelectedButton";
            this.tagUnapproveSelectedButton.Size = new System.Drawing.Size(118, 24);
            this.tagUnapproveSelectedButton.TabIndex = 6;
            this.tagUnapproveSelectedButton.Text = "Unapprove selected";
            this.tagUnapproveSelectedButton.UseVisualStyleBackColor = true;
            this.tagUnapproveSelectedButton.Click += new System.EventHandler(this.tagUnapproveSelectedButton_Click);

            // tagApproveSelectedButton

            this.tagApproveSelectedButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.tagApproveSelectedButton.Location = new System.Drawing.Point(427, 449);
            this.tagApproveSelectedButton.Name = "tagApproveSelectedButton";
            this.tagApproveSelectedButton.Size = new System.Drawing.Size(109, 24);
            this.tagApproveSelectedButton.TabIndex = 4;
            this.tagApproveSelectedButton.Text = "Approve Selected";
            this.tagApproveSelectedButton.UseVisualStyleBackColor = true;
            this.tagApproveSelectedButton.Click += new System.EventHandler(this.tagApproveSelectedButton_Click);

            // searchFilterTagGroupBox

            this.searchFilterTagGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.searchFilterTagGroupBox.Controls.Add(this.applyDateFilterCheckBox);
            this.searchFilterTagGroupBox.Controls.Add(this.includeBeaconOnlyRowsNotInMELRADEX);
            this.searchFilterTagGroupBox.Controls.Add(this.tagStopSearchButton);
            this.searchFilterTagGroupBox.Controls.Add(this.tagRunSearchButton);
            this.searchFilterTagGroupBox.Location = new System.Drawing.Point(672, 0);
            this.searchFilterTagGroupBox.Name = "searchFilterTagGroupBox";
            this.searchFilterTagGroupBox.Size = new System.Drawing.Size(216, 479);
            this.searchFilterTagGroupBox.TabIndex = 25;
            this.searchFilterTagGroupBox.TabStop = false;
            this.searchFilterTagGroupBox.Text = "Search Filter";

            // applyDateFilterCheckBox

            this.applyDateFilterCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.applyDateFilterCheckBox.AutoSize = true;
            this.applyDateFilterCheckBox.Location = new System.Drawing.Point(6, 403);
            this.applyDateFilterCheckBox.Name = "applyDateFilterCheckBox";
            this.applyDateFilterCheckBox.Size = new System.Drawing.Size(103, 17);
            this.applyDateFilterCheckBox.TabIndex = 101;
            this.applyDateFilterCheckBox.Text = "Apply Date Filter";
            this.applyDateFilterCheckBox.UseVisualStyleBackColor = true;
            this.applyDateFilterCheckBox.CheckedChanged += new System.EventHandler(this.applyDateFilterCheckBox_CheckedChanged);

            // includeBeaconOnlyRowsNotInMELRADEX

            this.includeBeaconOnlyRowsNotInMELRADEX.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.includeBeaconOnlyRowsNotInMELRADEX.AutoSize = true;
            this.includeBeaconOnlyRowsNotInMELRADEX.Location = new System.Drawing.Point(6, 426);
            this.includeBeaconOnlyRowsNotInMELRADEX.Name = "includeBeaconOnlyRowsNotInMELRADEX";
            this.includeBeaconOnlyRowsNotInMELRADEX.Size = new System.Drawing.Size(175, 17);
            this.includeBeaconOnlyRowsNotInMELRADEX.TabIndex = 14;
            this.includeBeaconOnlyRowsNotInMELRADEX.Text = "Include Beacon rows not in MELRADEX";
            this.includeBeaconOnlyRowsNotInMELRADEX.UseVisualStyleBackColor = true;

            // tagStopSearchButton
            
            this.tagStopSearchButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.tagStopSearchButton.Location = new System.Drawing.Point(110, 448);
            this.tagStopSearchButton.Name = "tagStopSearchButton";
            this.tagStopSearchButton.Size = new System.Drawing.Size(100, 25);
            this.tagStopSearchButton.TabIndex = 12;
            this.tagStopSearchButton.Text = "Stop Search";
            this.tagStopSearchButton.UseVisualStyleBackColor = true;
            this.tagStopSearchButton.Click += new System.EventHandler(this.tagStopSearchButton_Click);

            // tagRunSearchButton

            this.tagRunSearchButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.tagRunSearchButton.Location = new System.Drawing.Point(6, 448);
            this.tagRunSearchButton.Name = "tagRunSearchButton";
            this.tagRunSearchButton.Size = new System.Drawing.Size(100, 25);
            this.tagRunSearchButton.TabIndex = 10;
            this.tagRunSearchButton.Text = "Run Search";
            this.tagRunSearchButton.UseVisualStyleBackColor = true;
            this.tagRunSearchButton.Click += new System.EventHandler(this.tagRunSearchButton_Click);

            // SelectTag

            this.SelectTag.HeaderText = "";
            this.SelectTag.Name = "SelectTag";
            this.SelectTag.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.SelectTag.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;

            // TagLoopName

            this.TagLoopName.HeaderText = "Loop Name";
            this.TagLoopName.Name = "TagLoopName";
            this.TagLoopName.ReadOnly = true;

            // LoopApproved

            this.LoopApproved.HeaderText = "Loop Approved";
            this.LoopApproved.Name = "LoopApproved";
            this.LoopApproved.ReadOnly = true;

            // TagName

            this.TagName.HeaderText = "Tag Name";
            this.TagName.Name = "TagName";
            this.TagName.ReadOnly = true;

            // TagApproved

            this.TagApproved.HeaderText = "Approved";
            this.TagApproved.Name = "TagApproved";
            this.TagApproved.ReadOnly = true;
            this.TagApproved.Resizable = System.Windows.Forms.DataGridViewTriState.True;                 

            // TagProject

            this.TagProject.HeaderText = "Project";
            this.TagProject.Name = "TagProject";
            this.TagProject.ReadOnly = true;         
            
            // TagIFCDate

            this.TagIFCDate.HeaderText = "IFC Date";
            this.TagIFCDate.Name = "TagIFCDate";

            // TagConstructionDate

            this.TagConstructionDate.HeaderText = "Construction Date";
            this.TagConstructionDate.Name = "TagConstructionDate";

            // TagAsBuiltDate

            this.TagAsBuiltDate.HeaderText = "As-Built Date";
            this.TagAsBuiltDate.Name = "TagAsBuiltDate";

            // ReservedInBeacon

            this.ReservedInBeacon.HeaderText = "Reserved In Beacon";
            this.ReservedInBeacon.Name = "ReservedInBeacon";
            this.ReservedInBeacon.ReadOnly = true;       

            // TagMELRADEXUser

            this.TagMELRADEXUser.HeaderText = "MELRADEX User";
            this.TagMELRADEXUser.Name = "TagMELRADEXUser";
            this.TagMELRADEXUser.ReadOnly = true;

            // tagID

            this.tagID.HeaderText = "Tag ID";
            this.tagID.Name = "tagID";
            this.tagID.ReadOnly = true;
            this.tagID.Visible = false;

            // melradexTagID

            this.melradexTagID.HeaderText = "MELRADEX Tag ID";
            this.melradexTagID.Name = "melradexTagID";
            this.melradexTagID.ReadOnly = true;
            this.melradexTagID.Visible = false;

            // tagFromMELRADEX

            this.tagFromMELRADEX.HeaderText = "From MELRADEX";
            this.tagFromMELRADEX.Name = "tagFromMELRADEX";
            this.tagFromMELRADEX.ReadOnly = true;
            this.tagFromMELRADEX.Visible = false;

            // imageFlag

            this.imageFlag.HeaderText = "Image Flag";
            this.imageFlag.Name = "imageFlag";
            this.imageFlag.ReadOnly = true;
            this.imageFlag.Visible = false;

            // tagSearchCompleteTimer

            this.tagSearchCompleteTimer.Tick += new System.EventHandler(this.tagSearchCompleteTimer_Tick);

            // TagApprovalUserControl

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tagGroupBox);
            this.Controls.Add(this.searchFilterTagGroupBox);
            this.Name = "TagApprovalUserControl";
            this.Size = new System.Drawing.Size(890, 480);
            this.tagGroupBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tagDataGridView)).EndInit();
            this.searchFilterTagGroupBox.ResumeLayout(false);
            this.searchFilterTagGroupBox.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion

        #region Fields

        /// <summary>
        /// Holds tagSearchCompleteTimer, and is released in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Timer tagSearchCompleteTimer;
        private GroupBox tagGroupBox;
        private Label tagSearchInProgressLabel;
        private Button tagDeselectAllButton;
        private DataGridView tagDataGridView;
        private Button tagSelectAllButton;
        private Button tagUnapproveSelectedButton;
        private Button tagApproveSelectedButton;
        private GroupBox searchFilterTagGroupBox;
        private Button tagStopSearchButton;
        private Button tagRunSearchButton;
        /// <summary>
        /// Its Checked value is read directly from the worker thread while rows are filtered.
        /// </summary>
        private CheckBox includeBeaconOnlyRowsNotInMELRADEX;
        /// <summary>
        /// Read on the UI thread in RunTagSearch and again on the worker thread for each row.
        /// </summary>
        private CheckBox applyDateFilterCheckBox;
        /// <summary>
        /// Apart from the three date columns, this is the only column that is not ReadOnly, so the
        /// user edits only these four.
        /// </summary>
        private DataGridViewCheckBoxColumn SelectTag;
        private DataGridViewTextBoxColumn TagLoopName;
        private DataGridViewTextBoxColumn LoopApproved;
        private DataGridViewTextBoxColumn TagName;
        private DataGridViewTextBoxColumn TagApproved;
        private DataGridViewTextBoxColumn TagProject;
        private DataGridViewTextBoxColumn TagIFCDate;
        private DataGridViewTextBoxColumn TagConstructionDate;
        private DataGridViewTextBoxColumn TagAsBuiltDate;
        private DataGridViewTextBoxColumn ReservedInBeacon;
        private DataGridViewTextBoxColumn TagMELRADEXUser;
        /// <summary>
        /// Hidden column that carries the Beacon tag ID, which SetTagDeleteState uses to choose
        /// between updating Beacon and copying from MELRADEX.
        /// </summary>
        private DataGridViewTextBoxColumn tagID;
        /// <summary>
        /// Hidden column that carries the MELRADEX tag ID, used to fetch MELRADEX-only tags when
        /// they are approved or unapproved.
        /// </summary>
        private DataGridViewTextBoxColumn melradexTagID;
        private DataGridViewCheckBoxColumn tagFromMELRADEX;
        /// <summary>
        /// Hidden column whose int value picks the row header icon and the red name text.
        /// </summary>
        private DataGridViewTextBoxColumn imageFlag;
        #endregion
    }
}
