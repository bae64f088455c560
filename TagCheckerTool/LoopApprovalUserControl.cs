/*
 * Lets a user search loops, narrow them by approval state, MELRADEX origin and approved date, and
 * then approve or unapprove the ticked loops. Run Search copies the settings of an embedded
 * SearchFilterUserControl and starts a background thread. That thread queries and marks the loops,
 * filters them and builds one object array per grid row in loopSearchResults. A WinForms timer
 * polls the shared searchComplete flag and, once it is set, fills the grid on the UI thread.
 * Approve and Unapprove write each chosen row's state and dates through DatabaseUtility and then
 * re-run the search. Cells are looked up by column name through LoopTableColumns.ToString(), never
 * by that enum's numeric values.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;

using System.Windows.Forms;
using System.Threading;

using BeaconRCM;

namespace TagCheckerTool
{ 
    public partial class LoopApprovalUserControl : BaseUserControl
    {
        #region Class variables
    
        /// <summary>
        /// Rows built by the worker thread, one object[] per loop in grid column order; the timer
        /// reads it only after searchComplete is set.
        /// </summary>
        private ArrayList loopSearchResults;
        /// <summary>
        /// With endDate, these are midnight dates copied from the filter control only when the date
        /// filter box is ticked; the worker reads them under the same condition.
        /// </summary>
        private DateTime startDate;
        private DateTime endDate;
        /// <summary>
        /// Declared here because InitializeComponent creates it and hooks its Tick handler.
        /// </summary>
        private System.Windows.Forms.Timer loopSearchCompleteTimer;

        /// <summary>
        /// Created in SetupLoopSearchFilter and supplies the unit, approval status, dates and
        /// search filter for each run.
        /// </summary>
        private SearchFilterUserControl loopSearchControl = null;
        /// <summary>
        /// Replaced on every run by the filter control's GetSearchFilter result.
        /// </summary>
        private SearchFilterLoop loopSearch = new SearchFilterLoop();
        /// <summary>
        /// Only one worker is kept; starting a new search or pressing Stop Search aborts a running
        /// one.
        /// </summary>
        private Thread displayLoopSearchResultWorker = null;
        /// <summary>
        /// Raw Loop objects from the last query; UpdateSearchResultLoopID and FindGroupTagInLoops
        /// both walk it.
        /// </summary>
        private ArrayList loopInitialSearchResults = null;

        /// <summary>
        /// Set by the worker when it finishes and polled by the timer; reset to false before each
        /// new worker starts.
        /// </summary>
        private bool searchComplete = false;
        /// <summary>
        /// Counts timer ticks so the progress label appears only when a search runs longer than a
        /// few ticks.
        /// </summary>
        private int waitCount = 0;

        /// <summary>
        /// Holds "APPROVED", "NOT APPROVED" or another value; SetByApprovalFilter treats any other
        /// value as show-all.
        /// </summary>
        private string loopApprovalFilter = string.Empty;
        /// <summary>
        /// Three icons, indexed by the ValidationFlag value stored in each row's hidden imageFlag
        /// cell.
        /// </summary>
        private Icon[] validationIcon = new Icon[3];
        #endregion

        #region LoopApproval 
       
        public LoopApprovalUserControl() {
            // Must run first, because SetupLoopSearchFilter adds its control to
            // searchFilterLoopGroupBox, which this call creates.
            InitializeComponent();
                    
            Dock = System.Windows.Forms.DockStyle.Fill;
            
            //Set search filter controls
            SetupLoopSearchFilter();

            // Fills the icons that loopDataGridView_RowPostPaint draws in the row headers.
            GUIUtility.PopulateImageArray(ref validationIcon);                     
            GUIUtility.ResetLoopReservationImageFlag(loopDataGridView);          
        }

        /// <summary>
        /// Places the filter control at the top of the search group box, above the check boxes and
        /// buttons that are anchored to its bottom edge.
        /// </summary>
        private void SetupLoopSearchFilter() {
           
            loopSearchControl = new SearchFilterUserControl();
            loopSearchControl.FromLoopApproval = true;
            loopSearchControl.AttributeType = NameComponent.AttributeType.Loop;
            loopSearchControl.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)              
                            | AnchorStyles.Right)));
            loopSearchControl.Location = new System.Drawing.Point(6, 16);
            // Reset runs before the control is added to the group box.
            loopSearchControl.Reset();

            searchFilterLoopGroupBox.Controls.Add(loopSearchControl);
        }

        #region loop

        private void loopRunSearchButton_Click(object sender, EventArgs e) {
            // A missing unit stops the search before any flag is set or any thread is started.
            if (loopSearchControl.Unit == null) {
                MessageBox.Show("Please enter a Unit first before Applying the Filter.", "Apply Filter", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }           
            
            // RunLoopSearch sets this flag again and clears it once the worker thread has been
            // started.
            Program.isProcessRunning = true;
            RunLoopSearch();
        }

        /// <summary>
        /// Also called after approving or unapproving, so those re-runs use whatever the filter
        /// control currently shows.
        /// </summary>
        private void RunLoopSearch() {

            Program.isProcessRunning = true;
            // Takes a fresh snapshot of the filter so that the worker reads settings that no
            // longer change while it runs.
            loopSearch = (SearchFilterLoop)loopSearchControl.GetSearchFilter();
            loopApprovalFilter = loopSearchControl.LoopApprovalStatus;
                        
            // When the box is not ticked, startDate and endDate keep their earlier values, but the
            // worker ignores them because it tests the same box.
            if (applyDateFilterCheckBox.Checked) {
                startDate = loopSearchControl.StartDate.Date;
                endDate = loopSearchControl.EndDate.Date;

                // Equal dates pass this check and select that single day.
                if (startDate > endDate) {
                    MessageBox.Show("The start date cannot be greater than the end date. Please fix before continuing.");
                    return;
                }
            }

            DisplayLoopSearchResult();
            Program.isProcessRunning = false;
        }

        private void DisplayLoopSearchResult() {

            // Aborting the old worker keeps two threads from filling loopSearchResults at once.
            if (displayLoopSearchResultWorker != null && displayLoopSearchResultWorker.IsAlive) {
                displayLoopSearchResultWorker.Abort();
            }

            // Restarting the tick count delays the progress label again for this run.
            waitCount = 0;
            displayLoopSearchResultWorker = new Thread(DisplayLoopSearchResultWorker);
            // Cleared before Start so the timer cannot show the rows of the previous run.
            searchComplete = false;

            loopSearchResults = new ArrayList();

            displayLoopSearchResultWorker.Start();
            // The timer is enabled only after the thread has started, so its first tick already
            // polls the live run.
            loopSearchCompleteTimer.Enabled = true;
        }

        /// <summary>
        /// Runs on its own thread and hands its result to the UI only through loopSearchResults and
        /// searchComplete.
        /// </summary>
        private void DisplayLoopSearchResultWorker() {

            try {
                loopSearchResults = new ArrayList();
                loopInitialSearchResults = new ArrayList();

                // An empty SQLString with IncludeAllRecords set makes SearchAll build its query
                // from the filter; the result is then read from the static
                // DatabaseUtility.SearchResult.
                loopSearch.SQLString = "";
                loopSearch.IncludeAllRecords = true;
                DatabaseUtility.SearchAll(loopSearch, true);
              
                loopInitialSearchResults.AddRange(DatabaseUtility.SearchResult);
              
                ArrayList loopCollection = new ArrayList();
                ArrayList loopCollectionFullyLoaded = new ArrayList();

                loopCollection.AddRange(loopInitialSearchResults);
                                
                int loopCollectionCount = loopCollection.Count;

                // LoopUtility.MarkLoop runs on every loop before any of them is filtered or turned
                // into a row.
                foreach (Loop loop in loopCollection) {
                    LoopUtility.MarkLoop(loop);
                    loopCollectionFullyLoaded.Add(loop);
                }
                // LoopID is filled in from the MELRADEX loop ID before the rows are built, because the
                // Reserved column and the tag check both depend on it.
                UpdateSearchResultLoopID();

                // Each loop is shown only if markRow ends up true after the three tests below,
                // which run in order, so a later test can overwrite an earlier one.
                foreach (Loop tempLoop in loopCollectionFullyLoaded) {
                    bool markRow = false;
                    bool loopFromMELRADEX = false;

                    // markRow starts out false, so a loop that neither has MELRADEX in its project nor
                    // passes the check below is never shown.
                    if (tempLoop.Project.Contains("MELRADEX")) {
                        loopFromMELRADEX = true;
                        //default for MELRADEX loops is mark = true, like when the search filter does not contain an MELRADEX
                        markRow = SetByApprovalFilter(tempLoop);
                    }

                    // A Beacon-only loop (MELRADEXLoopID of 0) is shown only when this box is ticked
                    // and it still passes the approval filter.
                    if (includeBeaconOnlyRowsNotInMELRADEX.Checked) {
                        if (tempLoop.MELRADEXLoopID == 0) {
                            markRow = SetByApprovalFilter(tempLoop);
                           
                        }
                    }

                    // The date filter overrides both tests above: when it is on, only the approved
                    // date decides, so a loop in range is shown even if the approval filter would
                    // hide it. Both bounds are inclusive and are midnight dates, so the range runs
                    // to the midnight after the end date and takes in the whole of that day.
                    if (applyDateFilterCheckBox.Checked) {
                        if (tempLoop.ApprovedDate >= startDate && tempLoop.ApprovedDate < endDate.AddDays(1)) {
                            markRow = true;
                        } else {
                            markRow = false;
                        }
                    }

                    // From here the row's display values are worked out; hidden rows cost no
                    // further database calls.
                    if (markRow) {
                        string melradexUser = string.Empty;

                        // When the loop has no MELRADEX user name, the name is looked up by user
                        // ID; if no user is found, the column stays empty.
                        if (string.IsNullOrEmpty(tempLoop.MELRADEXUserName)) {

                            User user = DatabaseUtility.GetMELRADEXUser(tempLoop.MELRADEXUserID);
                            if (user != null) {
                                melradexUser = user.InUserName;
                            }
                        } else {
                            melradexUser = tempLoop.MELRADEXUserName;
                        }
                        // Project dates are used only when all three loop dates are unset; if even
                        // one is set, none of them is replaced.
                        if (tempLoop.ForecastedImplementation == DateTime.MinValue && tempLoop.ConstructionDate == DateTime.MinValue && tempLoop.AsBuiltDate == DateTime.MinValue) {
                            ProjectInformation proj = ConfigurationUtility.GetProjectByProjectID(tempLoop.ProjectID);
                            if (proj != null) {
                                tempLoop.ForecastedImplementation = proj.EngineeringEndDate;
                                tempLoop.ConstructionDate = proj.ConstructionDate;
                                tempLoop.AsBuiltDate = proj.AsBuiltDate;
                            }
                        }

                        // A loop with no MELRADEX loop ID (Beacon-only) always reads as No.
                        bool hasTagToApprove = LoopHasTagApprovals(tempLoop.MELRADEXLoopID);
                        string tagToApprove = "No";

                        if (hasTagToApprove) {
                            tagToApprove = "Yes";                            
                        }

                        string approved = "No";
                        if (tempLoop.IsApproved) {
                            approved = "Yes";
                        }

                        // LoopID is nonzero once UpdateSearchResultLoopID has found the loop in
                        // Beacon, and only such rows read Yes.
                        string reserved = "Yes";
                        if (tempLoop.LoopID == 0) {
                            reserved = "No";
                        }

                        // Default is only the starting value; every shown row ends up Valid or
                        // Error.
                        int imageFlag = (int) GUIConstant.ValidationFlag.Default;

                        bool isValid = LoopUtility.NameIsValid(tempLoop);
                        if (isValid) {
                            imageFlag = (int) GUIConstant.ValidationFlag.Valid;
                        } else {
                            imageFlag = (int)GUIConstant.ValidationFlag.Error;
                        }

                        // The order must match the grid columns as added in InitializeComponent,
                        // since Rows.Add fills cells by position; SelectLoop starts unticked.
                        object[] loopInfo = {
                            false,
                            LoopUtility.GetName(tempLoop),
                            approved,
                            tempLoop.Project,
                            GUIUtility.GetFormattedDate(tempLoop.ForecastedImplementation),               
                            GUIUtility.GetFormattedDate(tempLoop.ConstructionDate),
                            GUIUtility.GetFormattedDate(tempLoop.AsBuiltDate),
                            reserved,
                            melradexUser,
                            tagToApprove,
                            tempLoop.LoopID,
                            tempLoop.MELRADEXLoopID,
                            loopFromMELRADEX,  
                            imageFlag        
                        };

                        loopSearchResults.Add(loopInfo);
                    }
                }
            } catch (Exception e) {

                // On an abort the method returns without setting searchComplete, so the timer
                // keeps waiting until a new search starts or Stop Search disables it. Any other
                // exception is dropped, and the rows built so far are shown.
                if (e is System.Threading.ThreadAbortException || e.Message.Contains("Thread was being aborted.")) {
                    //thread was aborted.
                    return;
                }
            }

            searchComplete = true;            
        }

        /// <summary>
        /// Returns true unless the filter asks for one approval state and the loop has the other.
        /// For example, with "NOT APPROVED", an approved loop returns false. Any other filter
        /// value, including an empty one, returns true.
        /// </summary>
        private bool SetByApprovalFilter(Loop loop) {

            bool mark = true;
            switch (loopApprovalFilter) {
                case "APPROVED":

                    //We want to hide those not yet approved, so we set the row as false. 
                    if (!loop.IsApproved) {                   
                        mark = false;
                    }
                    break;
                case "NOT APPROVED":

                    //We want to hide those that have already been approved, so we set the row as false. 
                    if (loop.IsApproved) {                   
                        mark = false;
                    }
                    break;
            }

            return mark;
        }
        
        /// <summary>
        /// Runs on the UI thread, so it is the only place where the worker's rows reach the grid.
        /// </summary>
        private void loopSearchCompleteTimer_Tick(object sender, EventArgs e) {
            try {
                // The test reads waitCount before the increment, so the label appears on the sixth
                // tick. With the default 100 ms interval of a WinForms timer that is about 600 ms,
                // and the label stays visible until the search ends or is stopped.
                if (waitCount++ == 5) {
                    loopSearchInProgressLabel.Visible = true;
                    waitCount = 0;
                }
                if (searchComplete) {
                   
                    loopSearchCompleteTimer.Enabled = false;
                    loopSearchInProgressLabel.Visible = false;

                    // Clearing first keeps count equal to the index of each added row, because the
                    // grid has no new-row placeholder.
                    loopDataGridView.Rows.Clear();

                    int count = 0;

                    foreach (object[] row in loopSearchResults) {
                        loopDataGridView.Rows.Add(row);
                        // Rows whose flag is Error get their loop name drawn in red.
                        if (loopDataGridView.Rows[count].Cells[LoopTableColumns.imageFlag.ToString()].Value != null) {
                            loopDataGridView.Rows[count].Cells[LoopTableColumns.LoopName.ToString()].Style.BackColor = System.Drawing.Color.White;
                            if ((int)loopDataGridView.Rows[count].Cells[LoopTableColumns.imageFlag.ToString()].Value == (int)GUIConstant.ValidationFlag.Error) {
                                loopDataGridView.Rows[count].Cells[LoopTableColumns.LoopName.ToString()].Style.ForeColor = System.Drawing.Color.Red;
                            }
                        }                        
                        count++;     
                    }

                    loopSearchCompleteTimer.Enabled = false;
                    loopDataGridView.AutoResizeColumns();
                }
            } catch { }
        }

        /// <summary>
        /// Returns the first loaded loop whose LoopID equals the group tag's LoopID, or null when
        /// there is none.
        /// </summary>
        private Loop FindGroupTagInLoops(TagUtility.GroupTags group) {

            Loop loop = null;

            foreach (Loop tmpLoop in loopInitialSearchResults) {
                if (tmpLoop.LoopID == group.tag.LoopID) {
                    loop = tmpLoop;
                    break;
                }
            }
            return loop;
        }

        /// <summary>
        /// Returns true as soon as one MELRADEX tag of the loop waits for approval in Beacon. Any
        /// failure, including a tag missing from Beacon, is logged and leaves the result false.
        /// </summary>
        private bool LoopHasTagApprovals(int melradexLoopID) {
            bool found = false;

            try {

                // A zero ID marks a Beacon-only loop, which has no MELRADEX tags to look up.
                if (melradexLoopID == 0) {
                    return false;
                }

                // Each MELRADEX tag is looked up in Beacon one at a time, so the cost grows with
                // the loop's tag count and is paid again for every shown row.
                ArrayList melradexTags = MELRADEXDatabaseInterface.GetTagsByLoopID(melradexLoopID);
                Tag tempTag;

                foreach (Tag loopTag in melradexTags) {
                    tempTag = null;
                    tempTag = DatabaseUtility.GetTagByMELRADEXTagID(loopTag.MELRADEXTagID);

                    // DeletedState carries the tag's approval state.
                    if (tempTag.DeletedState == (short)TagUtility.ApprovalState.ToBeApproved) {
                        found = true; 
                        break;
                    }
                }
            } catch (Exception ex) {
                BeaconLogger.post("TagApprovalUserControl::CheckLoopForTagApprovals () " +
                                  "Attempting to check if a loop has tag approvals has failed. " +
                                  "Log Date: " + DateTime.Now + 
                                  " Exception: " + ex.Message);

            }

            return found;
        }


        #endregion

        private void loopStopSearchButton_Click(object sender, EventArgs e) {
            // Disabling the timer first means that the grid keeps its previous rows and the
            // progress label is hidden.
            loopSearchCompleteTimer.Enabled = false;
            loopSearchInProgressLabel.Visible = false;
            if (displayLoopSearchResultWorker != null && displayLoopSearchResultWorker.IsAlive) {
                displayLoopSearchResultWorker.Abort();
            }
        }

        private void loopUnapproveSeletedButton_Click(object sender, EventArgs e) {
            UnapproveLoops(true);
        }

        private void UnapproveLoops() {
            UnapproveLoops(false);
        }

        /// <summary>
        /// The no-argument overload calls this with false, which acts on every grid row and not
        /// only the ticked ones.
        /// </summary>
        private void UnapproveLoops(bool unapproveSelectedOnly) {

            string message = string.Empty;

            if (unapproveSelectedOnly) {
                message = "Are you sure you want to unapprove the selected loops?";
            } else {
                message = "Are you sure you want to unapprove all loops?";
            }

            DialogResult result = MessageBox.Show(message, "Warning", MessageBoxButtons.YesNo);

            if (result == DialogResult.Yes) {
                BeaconLogger.post("Unapprove Loops");
                int cnt = 0;

                foreach (DataGridViewRow row in loopDataGridView.Rows) {

                    bool updateState = true;

                    if (unapproveSelectedOnly) {
                        // Every row is built with false in this cell, so the cast finds a bool
                        // unless the cell was cleared some other way.
                        if (!(bool)row.Cells[LoopTableColumns.SelectLoop.ToString()].Value) {
                            updateState = false;  //only update the selected one
                        }
                    }
                    if (updateState) {
                        // Only rows that currently read Yes are changed; rows already unapproved
                        // are skipped.
                        if (String.Compare(row.Cells[LoopTableColumns.LoopApproved.ToString()].Value.ToString(),
                                           "Yes") == 0) {
                            cnt += 1;
                            // Passing false sets the loop to ToBeApproved.
                            SetLoopDeleteState(row, false);
                        }
                    }                   
                }

                //Re-run the filter
                RunLoopSearch();
            }
        }
                    
        private void ApproveLoops() {
            ApproveLoops(false);
        }

        /// <summary>
        /// Mirrors UnapproveLoops, but it changes only rows that read No and sets them to Approved.
        /// </summary>
        private void ApproveLoops(bool approveSelectedOnly) {

            string message = string.Empty;

            if (approveSelectedOnly) {
                message = "Are you sure you want to approve the selected loops?";
            } else {
                message = "Are you sure you want to approve all loops?";
            }

            DialogResult result = MessageBox.Show(message, "Warning", MessageBoxButtons.YesNo);

            if (result == DialogResult.Yes) {

                BeaconLogger.post("Approve Loops");
                int cnt = 0;

                foreach (DataGridViewRow row in loopDataGridView.Rows) {

                    bool updateState = true;

                    if (approveSelectedOnly) {

                        if (!(bool)row.Cells[LoopTableColumns.SelectLoop.ToString()].Value) {
                            updateState = false;  //only update the selected one
                        }
                    }

                    if (updateState) {
                        // The text compared here is the Yes or No string written by the worker.
                        if (String.Compare(row.Cells[LoopTableColumns.LoopApproved.ToString()].Value.ToString(),
                                           "No") == 0) {
                            cnt += 1;
                            SetLoopDeleteState(row, true);
                        }
                    }                                      
                }

                //Re-run the filter
                RunLoopSearch();
            }
        }       

        private void loopApproveSelectedButton_Click(object sender, EventArgs e) {
            ApproveLoops(true);
        }

        /// <summary>
        /// A row with a Beacon LoopID updates that loop; a row without one reads the loop from MELRADEX
        /// and adds it to Beacon, which is what reserves it.
        /// </summary>
        private void SetLoopDeleteState(DataGridViewRow row, bool markApproved) {

            BeaconRCM.Loop loop = null;
         
            // Reads the hidden ID cells, which the worker fills with ints; a LoopID of 0 means the
            // loop is not yet in Beacon.
            int loopID = (int)row.Cells[LoopTableColumns.loopID.ToString()].Value;
            int melradexLoopID = (int)row.Cells[LoopTableColumns.melradexLoopID.ToString()].Value;

            if (loopID > 0) {
                // If no Beacon loop comes back, nothing is saved for this row.
                loop = DatabaseUtility.GetLoop(loopID); 
                if (loop != null) {
                    if (markApproved) {
                        // DeletedState carries the loop's approval state.
                        loop.DeletedState = (short)TagUtility.ApprovalState.Approved;
                    } else {
                        loop.DeletedState = (short)TagUtility.ApprovalState.ToBeApproved;
                    }

                    //check if the date fields were updated on the view before marking as approved.
                    if (row.Cells[LoopTableColumns.LoopIFCDate.ToString()].Value != null) {
                        // The date cells hold text made by GetFormattedDate or by the calendar.
                        loop.ForecastedImplementation = Convert.ToDateTime(row.Cells[LoopTableColumns.LoopIFCDate.ToString()].Value);
                    }

                    // The dates shown may be project dates filled in by the worker, and saving
                    // writes them into the loop.
                    if (row.Cells[LoopTableColumns.LoopConstructionDate.ToString()].Value != null) {
                        loop.ConstructionDate = Convert.ToDateTime(row.Cells[LoopTableColumns.LoopConstructionDate.ToString()].Value);
                    }

                    if (row.Cells[LoopTableColumns.LoopAsBuiltDate.ToString()].Value != null) {
                        loop.AsBuiltDate = Convert.ToDateTime(row.Cells[LoopTableColumns.LoopAsBuiltDate.ToString()].Value);
                    }

                    // The last editor is recorded as the loop's MELRADEX user, not the person using
                    // this screen.
                    loop.LastEditUserID = loop.MELRADEXUserID;
                    loop.LastEdit = System.DateTime.Now;

                    // Updates the Beacon loop that already exists.
                    DatabaseUtility.UpdateLoop(loop);
                }
            } else {

                // This branch adds the MELRADEX loop to Beacon, and that is what turns its
                // Reserved column to Yes on the next search.
                try {
                    loop = MELRADEXDatabaseInterface.GetLoop(melradexLoopID);
                    if (loop != null) {
                        if (markApproved) {
                            loop.DeletedState = (short)TagUtility.ApprovalState.Approved;
                        } else {
                            loop.DeletedState = (short)TagUtility.ApprovalState.ToBeApproved;
                        }

                        if (row.Cells[LoopTableColumns.LoopIFCDate.ToString()].Value != null) {
                            loop.ForecastedImplementation = Convert.ToDateTime(row.Cells[LoopTableColumns.LoopIFCDate.ToString()].Value);
                        }

                        if (row.Cells[LoopTableColumns.LoopConstructionDate.ToString()].Value != null) {
                            loop.ConstructionDate = Convert.ToDateTime(row.Cells[LoopTableColumns.LoopConstructionDate.ToString()].Value);
                        }

                        if (row.Cells[LoopTableColumns.LoopAsBuiltDate.ToString()].Value != null) {
                            loop.AsBuiltDate = Convert.ToDateTime(row.Cells[LoopTableColumns.LoopAsBuiltDate.ToString()].Value);
                        }

                        loop.LastEditUserID = loop.MELRADEXUserID;
                        loop.LastEdit = System.DateTime.Now;

                        // A failure is logged and reported, and the calling loop goes on with the
                        // remaining rows.
                        DatabaseUtility.AddLoop(loop, false, false);
                    }
                } catch (Exception ex) {
                    BeaconLogger.post("TagApprovalUserControl::SetLoopDeleteState () " +
                                      "Attempt to mark loop (MELRADEXLoopID = " +
                                      row.Cells[LoopTableColumns.melradexLoopID.ToString()].Value + 
                                      ") as approved has failed.  " +
                                      "Exception: " + ex.Message);
                    MessageBox.Show("The MELRADEX loop " + row.Cells[LoopTableColumns.LoopName.ToString()].Value + " could not be added to RCM.\n" + ex.Message, "Loop Approval", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }

        /// <summary>
        /// For each loop with a LoopID of 0, the Beacon loop with the same MELRADEX ID is looked up
        /// and its ID is copied over; loops not found keep 0 and show Reserved as No.
        /// </summary>
        private void UpdateSearchResultLoopID() {

            foreach (Loop searchLoop in loopInitialSearchResults) {
                if (searchLoop.LoopID == 0) {
                    Loop loop = DatabaseUtility.GetLoopByMELRADEXLoopID(searchLoop.MELRADEXLoopID);
                    if (loop != null) {
                        searchLoop.LoopID = loop.LoopID;
                    }
                }
            }
        }

        private void loopDataGridView_CellClick(object sender, DataGridViewCellEventArgs e) {
            OpenCalendar(loopDataGridView, e);
        }

        private void OpenCalendar(DataGridView grid, DataGridViewCellEventArgs e) {

            // A click on the column header row has a negative index and opens nothing.
            if (e.RowIndex < 0) {
                return;
            }

            string column = grid.Columns[e.ColumnIndex].Name;

            DataGridViewRow row = grid.Rows[e.RowIndex];

            // Only the three date columns open the calendar; all other clicks are ignored.
            if (String.Compare(column, LoopTableColumns.LoopIFCDate.ToString()) == 0 ||
                String.Compare(column, LoopTableColumns.LoopConstructionDate.ToString()) == 0 ||
                String.Compare(column, LoopTableColumns.LoopAsBuiltDate.ToString()) == 0) {

                DataGridViewTextBoxCell cell = (DataGridViewTextBoxCell)row.Cells[e.ColumnIndex];
                DatePopupForm datePopup = new DatePopupForm();
                // Date cells hold strings, either from GetFormattedDate or from an earlier pick,
                // so an existing value is parsed back to preset the calendar.
                string cellValue = (string)cell.Value;

                if (!String.IsNullOrEmpty(cellValue)) {
                    datePopup.setSelectedDate(DateTime.Parse(cellValue));
                }
                Rectangle rect = grid.GetCellDisplayRectangle(e.ColumnIndex, e.RowIndex, true);
                // The bottom-left corner of the cell is turned into screen coordinates, so the
                // popup opens directly below the cell.
                Point screenPoint = grid.PointToScreen(new Point(rect.Left, rect.Top + rect.Height));
                datePopup.Left = screenPoint.X;
                datePopup.Top = screenPoint.Y;
                // The popup is modal, and Program.main is its owner.
                datePopup.ShowDialog(Program.main);

                if (datePopup.hasDateBeenSelected()) {
                    // The cell changes only when a date was picked; the text gives a month
                    // abbreviation, a two-digit day and a four-digit year, and SetLoopDeleteState
                    // reads it back with Convert.ToDateTime.
                    cell.Value = datePopup.getSelectedDate().ToString("MMM dd, yyyy");
                }
            }       
        }
       
        private void loopSelectAllButton_Click(object sender, EventArgs e) {
            SetSelectedCheckBox(loopDataGridView, true);
        }

        private void loopDeselectAllButton_Click(object sender, EventArgs e) {
            SetSelectedCheckBox(loopDataGridView, false);
        }

        /// <summary>
        /// Sets the check cell of every row, hidden or not, to the given value.
        /// </summary>
        private void SetSelectedCheckBox(DataGridView grid, bool isSelected) {

            string columnName = string.Empty;
            columnName = LoopTableColumns.SelectLoop.ToString();
                   
            foreach (DataGridViewRow row in grid.Rows) {
                DataGridViewCheckBoxCell cellTo = (DataGridViewCheckBoxCell)row.Cells[columnName];
                cellTo.Value = isSelected;
            }
        }

        private void applyDateFilterCheckBox_CheckedChanged(object sender, EventArgs e) {
            // Turns the filter control's date pickers on or off; the worker reads this box's state
            // again while it runs.
            loopSearchControl.SetDateFilterEnabledStatus(applyDateFilterCheckBox.Checked);
        }

        private void loopDataGridView_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e) {

            // Rows without a flag get no icon.
            if (loopDataGridView.Rows[e.RowIndex].Cells[LoopTableColumns.imageFlag.ToString()].Value == null) {
                return;
            }            

            Graphics g = e.Graphics;
            int value = (int)loopDataGridView.Rows[e.RowIndex].Cells[LoopTableColumns.imageFlag.ToString()].Value;
            // Default means that no validation result is recorded, so nothing is drawn.
            if (value == (int)GUIConstant.ValidationFlag.Default)
                return;

            int iconWidth = 14;
            int iconHeight = 14;          

            // The icon starts halfway across the row header. Vertically it is centred: with a row
            // height of 22 and an icon of 14 the offset is 4.
            int x = e.RowBounds.X + loopDataGridView.RowHeadersWidth / 2;
            int y = e.RowBounds.Y + (loopDataGridView.Rows[e.RowIndex].Height - iconHeight) / 2;

            Rectangle rect = new Rectangle(x, y, iconWidth, iconHeight);
            // The flag value is used directly as the index into the three-entry icon array.
            g.DrawIcon(validationIcon[value], rect); 
        }

        private void SetCellBorderColor(DataGridViewRow row) {

            if (row.Cells[LoopTableColumns.imageFlag.ToString()].Value != null) {
                if ((int)row.Cells[LoopTableColumns.imageFlag.ToString()].Value == (int) GUIConstant.ValidationFlag.Valid) {

                    int colIndex = row.Cells[LoopTableColumns.LoopName.ToString()].ColumnIndex;
                    int rowIndex = row.Index;

                    Rectangle rect = loopDataGridView.GetCellDisplayRectangle(colIndex, rowIndex, false);

                    this.SuspendLayout();

                    using (Graphics g = loopDataGridView.CreateGraphics()) {
                        g.DrawLine(new Pen(Color.Red, (int) (rect.Width/4)), new Point(rect.X + rect.Width,  rect.Y), new Point(rect.X + rect.Width, rect.Y + rect.Height));
                        g.DrawRectangle(Pens.Red, rect); 
                        this.ResumeLayout(false);    
                    }
                                       
                }
            }
        }
                
        #endregion
    }
}
