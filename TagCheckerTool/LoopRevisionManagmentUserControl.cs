/*
 * Lets a user search loops, queue soft or hard revision requests for them, check those requests
 * and submit them. A search runs on a worker thread that fills searchResults with positional
 * object[] rows and then sets searchComplete. A Windows Forms timer polls that flag and copies the
 * rows into LoopsDataGridView on the UI thread. The Soft and Hard buttons in that grid call
 * AddRevision, which adds a request row to LoopRevisionDataGridView with a suggested revision
 * number and project dates. Validation writes a flag into each request row's hidden imageFlag
 * cell, and Submit reads that flag, so requests can be submitted only after they have been
 * validated.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Threading;
using System.Drawing;

using BeaconRCM;

namespace TagCheckerTool
{
    /// <summary>
    /// Both grids address their cells by column Name through the two enums below. The values of
    /// LoopTableColumns also serve as column indexes in the results-grid click handler, so the
    /// enums, the designer column lists and the object[] rows built by the search worker all depend
    /// on one another.
    /// </summary>
    public class LoopRevisionManagmentUserControl : BaseUserControl
    {
        /// <summary>
        /// Each member's name must equal a column Name in LoopRevisionDataGridView, because cells
        /// are looked up with ToString(). The member order follows the order of the designer's
        /// AddRange, so adding or renaming a column means changing both places.
        /// </summary>
        private enum LoopRevisionReservationTableColumns
        {
            Number = 0,
            DeleteRow = 1,
            /// <summary>
            /// Holds the RCM loop ID as a boxed int. A value of 0 means the ID has not been looked
            /// up yet, -1 means a lookup found no undeleted loop, and a positive value is a known
            /// RCM loop.
            /// </summary>
            LoopIDCol,
            LoopNameCol,
            /// <summary>
            /// Holds a Unit object rather than text. GetLoopComponents casts it back to Unit to
            /// parse the loop name, so anything else stored here would make that cast throw.
            /// </summary>
            UnitCol,
            /// <summary>
            /// Revision text such as "3" or "3B". RowIsEmpty treats a row as empty only when both
            /// this cell and LoopNameCol are blank.
            /// </summary>
            RevNum,
            JobNumber,
            ProjectCol,
            IFCDate,
            ConstructionDate,
            AsBuiltDate,
            /// <summary>
            /// The requestor's name as plain text. Validation flags the row when it is blank, and
            /// Submit looks up the user by this name or creates one.
            /// </summary>
            MELRADEXUser,
            Comment,
            /// <summary>
            /// Holds the int value of a GUIConstant.ValidationFlag. AddRevision sets it to Default
            /// for each row it adds, and both Submit and RowPostPaint read it back by casting
            /// directly to int.
            /// </summary>
            imageFlag,
        }

        /// <summary>
        /// These values serve both as column names and as column indexes.
        /// LoopsDataGridView_CellClick switches on e.ColumnIndex, and the object[] rows built by
        /// the search worker are positional in this order. All three must stay aligned with the
        /// designer's AddRange list.
        /// </summary>
        private enum LoopTableColumns
        {
            DeleteRevisionButtons = 0,
            SoftButtons = 1,
            HardButtons,
            DetailButtons,
            LoopName,
            /// <summary>
            /// Shows "N/A" for a loop that has no revisions and the revision text otherwise.
            /// </summary>
            RevisionNumber,
            /// <summary>
            /// Shown as text and passed unchanged to AddRevision. For revisions that exist only in
            /// MELRADEX, it carries the " (MELRADEX)" marker.
            /// </summary>
            Project,
            /// <summary>
            /// The group's RCM loop ID, or 0 when the loop is known only to MELRADEX. Delete and
            /// Details act only when this value is positive.
            /// </summary>
            LoopID,
            /// <summary>
            /// The group's MELRADEX loop ID. Soft and Hard use it to load the loop from MELRADEX
            /// when LoopID is not positive.
            /// </summary>
            SPIID,
            /// <summary>
            /// 0 on a loop row that has no revision. Details uses it to choose between the loop
            /// form and the revision form, and Delete passes it to SetLoopRevisionDeletedState.
            /// </summary>
            RevisionID,
            /// <summary>
            /// Equal to SPIID unless the ID was borrowed from a group with the same name. This
            /// column is what the Hard button passes to CheckRevisionIncrement.
            /// </summary>
            SPIIDRevIncrementCheck,
        }

        /// <summary>
        /// A set of search results that share a loop name and project. The first loop seen is kept
        /// in loop, and all members are in all.
        /// </summary>
        class GroupLoops
        {
            /// <summary>
            /// GroupByLoopAndProject sets this to the same Loop it adds first to all, so isWired()
            /// and the matching in ContainsLoopWithSameProject both describe that first loop.
            /// </summary>
            public Loop loop = null;
            /// <summary>
            /// Holds Loop objects. The getters cast every entry to Loop while iterating.
            /// </summary>
            public ArrayList all = new ArrayList();

            /// <summary>
            /// Returns the first non-zero RCM loop ID in the group, or 0 if none has one.
            /// </summary>
            public int getRCM_ID()
            {
                int ret = 0;

                // Example: members with LoopIDs 0, 12 and 15 give 12. A group read only from
                // MELRADEX, where every LoopID is 0, gives 0.
                foreach(Loop lp in all)
                    if (lp.LoopID != 0)
                    {
                        ret = lp.LoopID;
                        break;
                    }
                
                return ret;
            }
                
            /// <summary>
            /// Returns the first non-zero MELRADEX loop ID in the group, or 0 if none has one.
            /// </summary>
            public int getMELRADEX_ID()
            {
                int ret = 0;

                // Example: members with MELRADEX IDs 0 and 40 give 40. This value becomes the
                // SPIID column of every row built for the group.
                foreach(Loop lp in all)
                    if (lp.MELRADEXLoopID != 0)
                    {
                        ret = lp.MELRADEXLoopID;
                        break;
                    }
                
                return ret;
            }

            /// <summary>
            /// Only the first member decides, and an empty group counts as not wired.
            /// </summary>
            public bool isWired()
            {
                bool ret = false;
                
                foreach(Loop lp in all)
                {
                    ret = lp.IsWired;
                    break;
                }
                
                return ret;
            }
                
        }
                    
        /// <summary>
        /// The current search filter. ApplyFilterButton_Click replaces it with the filter control's
        /// filter, and RunSearchAgainOnFocusedRow replaces it with a name-only filter. The worker
        /// then clears its SQL and project fields before each search.
        /// </summary>
        private SearchFilterLoop loopSearch = new SearchFilterLoop();
        /// <summary>
        /// Created in SetupSearchFilter. It supplies the unit fallback for AddRevision, the unit
        /// check before a search and the project the worker filters on.
        /// </summary>
        private SearchFilterUserControl searchControl = null;
        /// <summary>
        /// The worker thread adds rows to this list, and the timer reads it on the UI thread once
        /// searchComplete is true. DisplaySearchResult assigns a new list before every start.
        /// </summary>
        private ArrayList searchResults;
        /// <summary>
        /// The one search thread that may be running. It is kept so that a new search or Stop
        /// Search can abort it.
        /// </summary>
        private Thread displaySearchResultWorker = null;
        /// <summary>
        /// Reset to false before each start. The worker sets it to true only at the end of a run
        /// that was not aborted.
        /// </summary>
        private bool searchComplete = false;
        /// <summary>
        /// Mirrors DisplayNonWiredLoopsCheckBox. While it is true, the worker also lists groups
        /// whose first loop is not wired.
        /// </summary>
        private bool searchWired = false;

        private System.Windows.Forms.GroupBox LoopsGroupBox;
        private System.Windows.Forms.GroupBox LoopRevisionInfoGroupBox;
        private System.Windows.Forms.SaveFileDialog SaveLoopRequestStatusDialog;
        private System.Windows.Forms.CheckBox DisplayNonWiredLoopsCheckBox;
        private System.Windows.Forms.Timer searchCompleteTimer;
        private System.Windows.Forms.GroupBox LoopRevisionsStatusGroupBox;
        private System.Windows.Forms.Button ImportButton;
        private System.Windows.Forms.Button SubmitButton;
        private System.Windows.Forms.Button CheckLoopRevisionsButton;
        private System.Windows.Forms.Button ExportLoopRevisionStatusWindow;
        private System.Windows.Forms.TextBox LoopRevisionStatusTextBox;
        private System.Windows.Forms.GroupBox SearchFilterGroupBox;

        private System.Windows.Forms.Button StopSearchButton;
        private System.Windows.Forms.Button ApplyFilterButton;
        private System.Windows.Forms.DataGridView LoopRevisionDataGridView;
        private System.Windows.Forms.Panel LoopsScrollablePanel;
        private System.Windows.Forms.Label searchInProgressLabel;
        private System.Windows.Forms.DataGridView LoopsDataGridView;
        private System.Windows.Forms.CheckBox ignoreWarningsCheckbox;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label totalRecordCountLabel;
        private SplitContainer splitLoopRevision;
        private Panel panel2;
        private CheckBox checkShowLatest;
        private DataGridViewDisableButtonColumn DeleteRevisionBUttons;
        private DataGridViewButtonColumn SoftButtons;
        private DataGridViewButtonColumn HardButtons;
        private DataGridViewDisableButtonColumn DetailButtons;
        private DataGridViewTextBoxColumn LoopName;
        private DataGridViewTextBoxColumn RevisionNumber;
        private DataGridViewTextBoxColumn Project;
        private DataGridViewTextBoxColumn LoopID;
        private DataGridViewTextBoxColumn SPIID;
        private DataGridViewTextBoxColumn RevisionID;
        private DataGridViewTextBoxColumn SPIIDRevIncrementCheck;
        private DataGridViewTextBoxColumn Number;
        private DataGridViewButtonColumn DeleteRow;
        private DataGridViewTextBoxColumn LoopIDCol;
        private DataGridViewTextBoxColumn LoopNameCol;
        private DataGridViewTextBoxColumn UnitCol;
        private DataGridViewTextBoxColumn RevNum;
        private DataGridViewComboBoxColumn ProjectCol;
        private DataGridViewTextBoxColumn JobNumber;
        private DataGridViewTextBoxColumn IFCDate;
        private DataGridViewTextBoxColumn ConstructionDate;
        private DataGridViewTextBoxColumn AsBuiltDate;
        private DataGridViewTextBoxColumn MELRADEXUser;
        private DataGridViewTextBoxColumn Comment;
        private DataGridViewTextBoxColumn imageFlag;
        /// <summary>
        /// Tick counter that controls when the timer shows the searching label.
        /// </summary>
        private int waitCount = 0;

        /// <summary>
        /// Indexed by ValidationFlag value in RowPostPaint. GUIUtility.PopulateImageArray fills it
        /// in the constructor.
        /// </summary>
        private Icon[] validationIcon = new Icon[3];
        /// <summary>
        /// Owns the designer components that take a container, such as searchCompleteTimer. Dispose
        /// releases it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// InitializeComponent must run first, because the steps that follow read designer columns
        /// and controls such as ProjectCol and SearchFilterGroupBox.
        /// </summary>
        public LoopRevisionManagmentUserControl()
        {
            InitializeComponent();
            setUpToolTips();
            this.Dock = DockStyle.Fill;
            // Searches return at most 100 loops.
            loopSearch.MaxCount = 100;
            // Runs before any request row exists, so every row added later can offer this project
            // list.
            PopulateProjectDropdown();
            // The filter control is created in code after the designer layout and placed at a
            // fixed point inside SearchFilterGroupBox.
            SetupSearchFilter();
            // Passes the results grid to the base class under the key "LoopsData".
            addSettingsControl("LoopsData", LoopsDataGridView);
            // Fills validationIcon before any row can be painted with a flag.
            GUIUtility.PopulateImageArray(ref validationIcon);
            GUIUtility.ResetLoopReservationImageFlag(LoopRevisionDataGridView);


        }


        /// <summary>
        /// Builds the loop filter control. Reset is called once before the control is added to the
        /// group box, and the Top, Left and Right anchors let the control widen with the box.
        /// </summary>
        private void SetupSearchFilter()
        {
            searchControl = new SearchFilterUserControl();
            searchControl.AttributeType = NameComponent.AttributeType.Loop;
            searchControl.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            searchControl.Location = new System.Drawing.Point(6, 16);
            searchControl.Reset();
            SearchFilterGroupBox.Controls.Add(searchControl);
        }

        /// <summary>
        /// One ToolTip serves five controls. A tip appears after one second, stays for five seconds
        /// and shows even when the form is not active.
        /// </summary>
        private void setUpToolTips()
        {
            ToolTip ToolTips = new ToolTip();

            ToolTips.AutoPopDelay = 5000;
            ToolTips.InitialDelay = 1000;
            ToolTips.ReshowDelay = 1000;
            ToolTips.ShowAlways = true;

            ToolTips.SetToolTip(this.LoopsGroupBox, "RCM stored loops");
            ToolTips.SetToolTip(this.LoopRevisionInfoGroupBox, "Loop revision requests");
            ToolTips.SetToolTip(this.LoopRevisionsStatusGroupBox, "Loop revision status display");
            ToolTips.SetToolTip(this.CheckLoopRevisionsButton, "Verify each loop revision request for validity");
            ToolTips.SetToolTip(this.SubmitButton, "Submit all loop revision requests");
        }

        /// <summary>
        /// Runs each non-empty request row through the checks below and sets its row-header icon.
        /// The row number in messages counts only non-empty rows, so it can differ from the grid's
        /// "#" column. Submit is enabled as soon as any row is flagged OK or Warning.
        /// </summary>
        private void CheckLoopRevisionsButton_Click(object sender, EventArgs e)
        {
            // The flag is raised for the whole pass and cleared only after SubmitButton has been
            // updated at the end.
            Program.isProcessRunning = true;

            LoopRevisionStatusTextBox.Text = "";
            int row = 0;
            // Once any row reaches Warning or Valid, addable stays true, even when later rows
            // fail.
            bool addable = false;
            bool isWarning = false;

            // Every non-empty row gets a new flag in this pass, so the results of an earlier
            // validation are replaced. Empty rows keep whatever flag they already had.
            foreach (DataGridViewRow dr in LoopRevisionDataGridView.Rows)
            {
                if (RowIsEmpty(dr))
                    continue;

                row++;
                // isWarning is reset for each row. Both warnings and errors set it, and its only
                // effect is to withhold the Valid result for that row.
                isWarning = false;

                // The row is read first so that LoopIDCol holds a resolved ID, or -1, before the
                // cast further down reads it.
                LoopRevision loopRev = GetLoopRevision(dr);


                // GetLoopRevision has already written -1 into LoopIDCol when no undeleted RCM loop
                // matched the name, so a negative ID means the loop must be reserved first.
                if (loopRev.LoopID < 0)
                {
                    BeaconLogger.post("CheckLoopRevisionsButton_Click: newLoopRevision.LoopID<0");
                    LoopRevisionStatusTextBox.Text += "Loop row " + row + " error: Loop does not exist in RCM. Please reserve it first before proceeding.\r\n";
                    GUIUtility.SetDataGridImageFlag(dr, GUIConstant.ValidationFlag.Error);
                    continue;
                }

                BeaconLogger.post("CheckLoopRevisionButton_Click():");
                BeaconLogger.post("newLoopRevision.LoopID: " + loopRev.LoopID);

                // The loop is read again from the database so that the name in messages and the
                // wired check reflect the stored record rather than the grid text.
                Loop existingLoop = DatabaseUtility.GetLoop(loopRev.LoopID);
                string loopName = LoopUtility.GetName(existingLoop);
                string repeatLoopMessage = " (" + loopName + ", rev " + loopRev.RevisionNumber + ")";


                // A non-wired loop is only a warning, because submitting will mark it as wired.
                // Submit takes Warning rows only when "Ignore Warnings" is checked.
                if (!existingLoop.IsWired)
                {
                    LoopRevisionStatusTextBox.Text += "Warning in loop row number " + row
                        + ".\r\n    Loop is non wired. A revision can be booked, but will then mark this loop as wired in beacon\r\n\r\n";
                    GUIUtility.SetDataGridImageFlag(dr, GUIConstant.ValidationFlag.Warning);
                    addable = true;
                    isWarning = true;
                }

                if (loopRev.LoopID <= 0)
                {
                    LoopRevisionStatusTextBox.Text += "Error in loop row " + row + ".\r\n    Loop is not in RCM.\r\n"
                        + "    You must first reserve the loop in RCM before you can make a revision on it\r\n";
                    GUIUtility.SetDataGridImageFlag(dr, GUIConstant.ValidationFlag.Error);
                    isWarning = true;
                }


                // The cast needs LoopIDCol to hold a boxed int. AddRevision and GetLoopRevision
                // only ever store ints there.
                if ((int)dr.Cells[LoopRevisionReservationTableColumns.LoopIDCol.ToString()].Value > 0)
                {
                    if (!DatabaseUtility.RevisionIsValid(loopRev.RevisionNumber))
                    {
                        LoopRevisionStatusTextBox.Text += "Error in loop row " + row + " " + repeatLoopMessage
                            + ".\r\n    Invalid loop revision: " + loopRev.RevisionNumber + "\r\n";

                        GUIUtility.SetDataGridImageFlag(dr, GUIConstant.ValidationFlag.Error);

                        isWarning = true;
                    }
                }

                // A false result is reported as a duplicate revision number for this loop, and the
                // row is flagged as an Error.
                if (!DatabaseUtility.LoopRevisionIsAvailable(loopRev.RevisionNumber, loopRev.LoopID))
                {
                    LoopRevisionStatusTextBox.Text += "Error in loop row number " + row + " " + repeatLoopMessage
                        + ".\r\n    Duplicate loop revision: " + loopRev.RevisionNumber + "\r\n";
                    GUIUtility.SetDataGridImageFlag(dr, GUIConstant.ValidationFlag.Error);
                    isWarning = true;
                }

                if (string.IsNullOrEmpty(InformationUtility.GetCellString(dr, LoopRevisionReservationTableColumns.MELRADEXUser)))
                {
                    LoopRevisionStatusTextBox.Text += "Error in loop row number " + row
                        + ".\r\n    Missing required field : Requestor\r\n\r\n";
                    // Each failed check overwrites the flag with Error. A non-wired row that was
                    // only a Warning therefore ends as Error, and Submit skips it, even though
                    // addable may already be true because of that warning.
                    GUIUtility.SetDataGridImageFlag(dr, GUIConstant.ValidationFlag.Error);
                    isWarning = true;
                }

                try
                {
                    // Only a row that passed every check reaches Valid. A Warning row keeps its
                    // Warning flag and gets no success line.
                    if (!isWarning)
                    {
                        LoopRevisionStatusTextBox.Text += "Loop row " + row + " (" + loopName + " rev " + loopRev.RevisionNumber + ") in project "
                            + loopRev.Project + " is available.\r\n";
                        GUIUtility.SetDataGridImageFlag(dr, GUIConstant.ValidationFlag.Valid);
                        addable = true;
                    }
                }
                catch
                {
                    BeaconLogger.post("CheckLoopRevisionsButton_Click: caught error");
                    LoopRevisionStatusTextBox.Text += "Loop row " + row + " " + repeatLoopMessage
                        + " error: Loop does not exist in RCM. Please reserve it first before proceeding.\r\n";
                    GUIUtility.SetDataGridImageFlag(dr, GUIConstant.ValidationFlag.Error);
                }
            }

            // Forces a repaint so that RowPostPaint draws the new icons in the row headers.
            LoopRevisionDataGridView.Refresh();

            SubmitButton.Enabled = addable;
            Program.isProcessRunning = false;

        }

        /// <summary>
        /// Submits only rows flagged OK, or rows flagged Warning when "Ignore Warnings" is checked.
        /// Rows are collected and removed after the loop because removing from Rows while
        /// enumerating it would change the collection. A row whose insert fails stays in the grid
        /// so it can be retried. SubmitButton stays disabled until the next validation.
        /// </summary>
        private void SubmitButton_Click(object sender, EventArgs e)
        {
            Program.isProcessRunning = true;
            SubmitButton.Enabled = false;
            LoopRevisionStatusTextBox.Text = "";

            ArrayList removed = new ArrayList();
            int row = 0;
            foreach (DataGridViewRow dr in LoopRevisionDataGridView.Rows)
            {
                if (RowIsEmpty(dr))
                    continue;

                // imageFlag must hold an int at this point. A row added through AddRevision and
                // never validated holds Default, which neither condition accepts, so that row is
                // left in the grid.
                if (((int)dr.Cells[LoopRevisionReservationTableColumns.imageFlag.ToString()].Value == (int) GUIConstant.ValidationFlag.Valid)||
                    ((int)dr.Cells[LoopRevisionReservationTableColumns.imageFlag.ToString()].Value == (int) GUIConstant.ValidationFlag.Warning && ignoreWarningsCheckbox.Checked))
                {
                    row++;
                    LoopRevision loopRev = GetLoopRevision(dr);
                    // The loop is read fresh so that the wired update below works on the stored
                    // record and not on the row's text.
                    Loop existingLoop = DatabaseUtility.GetLoop(loopRev.LoopID);
                    string loopName = LoopUtility.GetName(existingLoop);

                    
                    // Booking a revision on a non-wired loop marks the loop as wired first, as the
                    // validation warning tells the user.
                    if (!existingLoop.IsWired)
                    {
                        existingLoop.IsWired = true;
                        DatabaseUtility.UpdateLoop(existingLoop);
                    }

                    string repeatLoopMessage = " (" + loopName + ", rev " + loopRev.RevisionNumber + ")";
                    LoopRevisionStatusTextBox.Text += "Adding loop revision: " + repeatLoopMessage + "... ";

                    string requestorName = InformationUtility.GetCellString(dr, LoopRevisionReservationTableColumns.MELRADEXUser);

                    // The requestor is looked up by name. If the lookup throws or finds nothing,
                    // the name is added to RCM and read back. The row fails only when both
                    // attempts leave no user.
                    User requestor = null;

                    try
                    {
                        // When the lookup returns null, reading requestor.ID throws and the empty
                        // catch swallows the exception. requestor then stays null, so the add path
                        // below runs.
                        requestor = DatabaseUtility.GetMELRADEXUser(requestorName);
                        loopRev.MELRADEXUserID = requestor.ID;
                    }
                    catch
                    {
                    }

                    if (requestor == null)
                    {
                        try
                        {
                            // If adding the user or reading it back throws, the catch leaves
                            // requestor null, and the row is reported as failed.
                            DatabaseUtility.AddMELRADEXUser(requestorName);
                            requestor = DatabaseUtility.GetMELRADEXUser(requestorName);
                            loopRev.MELRADEXUserID = requestor.ID;
                        }
                        catch
                        {
                        }
                    }

                    // A row that fails here is not added to removed, so it stays in the grid with
                    // its Valid or Warning flag.
                    if (requestor == null)
                    {
                        BeaconLogger.post("Unable to add requestor to RCM");
                        LoopRevisionStatusTextBox.Text += " FAILED - Unable to add requestor to RCM\r\n";
                    }
                    else
                    {
                        // The last edit is attributed to the requestor, not to the logged-in user,
                        // who is recorded in UserID by GetLoopRevision.
                        loopRev.LastEditUserID = loopRev.MELRADEXUserID;
                        // The same timestamp appears as the Date line of the status text when the
                        // insert succeeds.
                        loopRev.LastEdit = DateTime.Now;

                        try
                        {
                            // The loop has already been marked wired above, so that change stays
                            // even when this insert fails. A failed row is skipped by continue
                            // before it reaches removed.
                            DatabaseUtility.AddLoopRevision(loopRev);
                        }
                        catch (Exception ex)
                        {
                            BeaconLogger.post(ex.Message);
                            LoopRevisionStatusTextBox.Text += " FAILED - " + ex.Message + "\r\n";
                            continue;
                        }

                        LoopRevisionStatusTextBox.Text += "    Project: " + loopRev.Project + "\r\n";
                        LoopRevisionStatusTextBox.Text += "       Date: " + loopRev.LastEdit + "\r\n\r\n";
                        LoopRevisionStatusTextBox.Text += " Done.\r\n";
                        removed.Add(dr);
                    }

                }
            }

            // Removing rows does not renumber the rest, because the "#" value is set only when a
            // row is added.
            foreach (object o in removed)
            {
                DataGridViewRow dr = (DataGridViewRow)o;
                LoopRevisionDataGridView.Rows.Remove(dr);
            }

            // Re-evaluates the Validate button from the rows that remain after the removal.
            setStatusOfCheckButton();

            Program.isProcessRunning = false;
         }
        

        /// <summary>
        /// Queues a soft or hard revision using the loop's own project, no supplied dates and a
        /// suggested revision number.
        /// </summary>
        public void AddRevision(Loop loop, int revType)
        {
            AddRevision(loop, revType, null, new DateTime(), new DateTime(), new DateTime(), string.Empty);
        }

        /// <summary>
        /// Called by the Soft and Hard buttons of the results grid, with the project text shown in
        /// that result row.
        /// </summary>
        public void AddRevision(Loop loop, int revType, string project)
        {
            AddRevision(loop, revType, project, new DateTime(), new DateTime(), new DateTime(), string.Empty);
        }

        /// <summary>
        /// revType 0 is soft and 1 is hard. A default DateTime means "not supplied". Project dates
        /// come from the project first, and the three supplied dates, requestor and comment replace
        /// them only when all three dates are given. rev must not be null; an empty rev asks
        /// SuggestNextRevision for one.
        /// </summary>
        public void AddRevision(Loop loop, int revType, string project, DateTime ifcDate, DateTime constructionDate,
            DateTime asBuiltDate, String rev)
        {
            // Rows.Add raises LoopRevisionDataGridView_RowsAdded, which fills the "#" column
            // before the values below are set.
            int index = LoopRevisionDataGridView.Rows.Add();
            DataGridViewRow row = LoopRevisionDataGridView.Rows[index];

            // This changes the caller's Loop. A loop with no unit takes the unit currently chosen
            // in the filter control, and that unit is also stored in UnitCol for later name
            // parsing.
            if (loop.Unit == null)
                loop.Unit = searchControl.Unit;

            string loopName = LoopUtility.GetName(loop);

            // A 0 stored here makes GetLoopRevision look the loop up by name when the row is read
            // later. Positive values and -1 are used as they are.
            row.Cells[LoopRevisionReservationTableColumns.LoopIDCol.ToString()].Value = loop.LoopID;
            row.Cells[LoopRevisionReservationTableColumns.UnitCol.ToString()].Value = loop.Unit;
            row.Cells[LoopRevisionReservationTableColumns.LoopNameCol.ToString()].Value = loopName;
            row.Cells[LoopRevisionReservationTableColumns.JobNumber.ToString()].Value = loop.JobNumber;

            // A null project takes the loop's own project text unchanged, and the prefix check
            // below is skipped.
            if (project == null)
                row.Cells[LoopRevisionReservationTableColumns.ProjectCol.ToString()].Value = loop.Project;
            else
            {
                DatabaseConnectionInformation dci = ConfigurationUtility.GetMELRADEXDatabaseConnectionInfo(false);
                // Project names are stored with the MELRADEX project prefix, which is added only when
                // missing, so passing a name that already has it is harmless.
                if (!project.StartsWith(dci.ProjectPrefix))
                    project = dci.ProjectPrefix + project;

                row.Cells[LoopRevisionReservationTableColumns.ProjectCol.ToString()].Value = project;
            }

            // The requestor starts blank, so validation reports it as missing until it is typed in
            // or set from the loop when all three dates are supplied below.
            row.Cells[LoopRevisionReservationTableColumns.MELRADEXUser.ToString()].Value = string.Empty;

            // The project dates are filled first so that the supplied dates, when all three are
            // present, overwrite them.
            if (project == null)
                PopulateDates(row, loop.Project);
            else
                PopulateDates(row, project);

            // Example: an import that gives all three dates overrides the project dates and also
            // fills the requestor and comment from the Loop. If any one date is default, the
            // project dates stay and the requestor stays blank.
            if ((ifcDate != new DateTime()) && (constructionDate != new DateTime()) && (asBuiltDate != new DateTime()))
            {
                row.Cells[LoopRevisionReservationTableColumns.AsBuiltDate.ToString()].Value = asBuiltDate.ToString(ImportForm.IMPORT_DATE_FORMAT);
                row.Cells[LoopRevisionReservationTableColumns.IFCDate.ToString()].Value = ifcDate.ToString(ImportForm.IMPORT_DATE_FORMAT);
                row.Cells[LoopRevisionReservationTableColumns.ConstructionDate.ToString()].Value = constructionDate.ToString(ImportForm.IMPORT_DATE_FORMAT);
                row.Cells[LoopRevisionReservationTableColumns.IFCDate.ToString()].Value = ifcDate.ToString(ImportForm.IMPORT_DATE_FORMAT);
                row.Cells[LoopRevisionReservationTableColumns.MELRADEXUser.ToString()].Value = loop.MELRADEXUserName;
                row.Cells[LoopRevisionReservationTableColumns.Comment.ToString()].Value = loop.Comment;
            }

            // A hard revision has no IFC or construction date, and its as-built date is today.
            if (revType == 1)
            {
                row.Cells[LoopRevisionReservationTableColumns.IFCDate.ToString()].Value = string.Empty;
                row.Cells[LoopRevisionReservationTableColumns.IFCDate.ToString()].ReadOnly = true;
                row.Cells[LoopRevisionReservationTableColumns.ConstructionDate.ToString()].Value = string.Empty;
                row.Cells[LoopRevisionReservationTableColumns.IFCDate.ToString()].ReadOnly = true;

                row.Cells[LoopRevisionReservationTableColumns.AsBuiltDate.ToString()].Value
                    = DateTime.Now.Date.ToString("MMM dd, yyyy");
            }

            // This calls the Loop overload, which reads the full RCM and MELRADEX history whatever
            // the state of the Show latest checkbox.
            if (rev.Length == 0)
                row.Cells[LoopRevisionReservationTableColumns.RevNum.ToString()].Value = SuggestNextRevision(loop, revType);
            else
                row.Cells[LoopRevisionReservationTableColumns.RevNum.ToString()].Value = rev;

            // Default rows draw no icon, and Submit ignores them until validation runs.
            GUIUtility.SetDataGridImageFlag(row, GUIConstant.ValidationFlag.Default);

            // Marks the new row as selected, and RunSearchAgainOnFocusedRow narrows a later rerun
            // to the loop name of the first selected row.
            row.Selected = true;

            // Column widths are refitted to the content after each added row.
            LoopRevisionDataGridView.AutoResizeColumns();
        }

        /// <summary>
        /// Linear scan with LoopRevision.CompareTo that returns the first equal entry, or null.
        /// Filling a list of n revisions this way takes on the order of n*n comparisons.
        /// </summary>
        private LoopRevision ContainsLoopRevision(ArrayList list, LoopRevision find)
        {
            LoopRevision ret = null;

            foreach (LoopRevision item in list)
                if (item.CompareTo(find) == 0)
                {
                    ret = item;
                    break;
                }

            return ret;
        }

        /// <summary>
        /// Groups match when the loops compare equal and their projects are both null, both empty,
        /// or equal by string.CompareTo, which is culture-sensitive.
        /// </summary>
        private GroupLoops ContainsLoopWithSameProject(ArrayList list, Loop findLoop)
        {
            GroupLoops ret = null;

            foreach (GroupLoops item in list)
                if (item.loop.CompareTo(findLoop) == 0 && findLoop.Project == null && item.loop.Project == null)
                {
                    ret = item;
                    break;
                }
            else if (item.loop.CompareTo(findLoop) == 0 && findLoop.Project != null && item.loop.Project != null && findLoop.Project.Length == 0 && item.loop.Project.Length == 0)
            {
                ret = item;
                break;
            }
            else if (item.loop.CompareTo(findLoop) == 0 && item.loop.Project != null && item.loop.Project.CompareTo(findLoop.Project) == 0)
            {
                // Reached by the third condition. string.CompareTo(null) returns a positive value,
                // so an item that has a project never matches a loop with a null project, and such
                // loops fall into their own group.
                ret = item;
                break;
            }

            return ret;
        }

        /// <summary>
        /// Only one search worker runs at a time. The previous one is aborted before searchResults
        /// is replaced. The timer is what moves the results into the grid, on the UI thread, once
        /// searchComplete is set.
        /// </summary>
        private void DisplaySearchResult()
        {
            // Abort raises ThreadAbortException in the old worker. Its catch block turns that into
            // a plain return, without setting searchComplete.
            if (displaySearchResultWorker != null && displaySearchResultWorker.IsAlive)
                displaySearchResultWorker.Abort();

            // A new Thread object is created for every search because a .NET thread cannot be
            // started twice.
            displaySearchResultWorker = new Thread(DisplaySearchResultWorker);
            searchComplete = false;

            this.searchResults = new ArrayList();

            displaySearchResultWorker.Start();
            // The timer is enabled after the thread starts. Its ticks show the searching label and
            // load the grid once searchComplete is true.
            searchCompleteTimer.Enabled = true;
        }

        /// <summary>
        /// Runs on the thread started by DisplaySearchResult. Only the Invoke block below runs on
        /// the UI thread.
        /// </summary>
        private void DisplaySearchResultWorker()
        {
            int id = 0;
            // Waits one second before any database call, so an abort that arrives during the wait
            // ends the worker without a search.
            Thread.Sleep(1000);
            // pID and pID2 are the RCM project IDs corresponding to MELRADEX project IDs 0 and 1. The
            // filters below treat that pair as interchangeable.
            int pID = DatabaseUtility.GetProjectIDBySPIIDUnmodified(0);
            int pID2 = DatabaseUtility.GetProjectIDBySPIIDUnmodified(1);
            // -1 means no project is chosen, which turns off the project filters below.
            int selectedProjectID = -1, selectedMELRADEXProjectID = -1;

            ProjectInformation project = null;

            // The filter control belongs to the UI thread, so its project is read through Invoke.
            // This blocks the worker until the UI thread runs the delegate.
            this.Invoke((MethodInvoker)delegate
            {
                project = searchControl.getProject();
            });

            if (project != null)
            {
                selectedProjectID = project.ID;
                selectedMELRADEXProjectID = project.MELRADEXProjectID;
            }

            try
            {

                // The SQL string and project filters are cleared so that all projects come back.
                // Project filtering is then done in the loop below against the project chosen in
                // the filter control.
                loopSearch.SQLString = "";
                loopSearch.EngProjectID = -1;
                loopSearch.MELRADEXEngProjectID = -1;
                // SearchAll fills the shared DatabaseUtility.SearchResult list, which the next
                // lines sort and group.
                DatabaseUtility.SearchAll(loopSearch);

                DatabaseUtility.SearchResult.Sort();

                ArrayList group = GroupByLoopAndProject(DatabaseUtility.SearchResult);

                foreach (GroupLoops gl in group)
                {
                    // lid is the group's RCM loop ID and sid its MELRADEX ID, each 0 when no
                    // member has one. sid2 starts equal to sid and may be replaced below.
                    int lid = 0, sid = 0, sid2 = 0;
                    // Merges the revisions of all members, from RCM or MELRADEX, and sorts them
                    // with LoopRevision's own order.
                    ArrayList all = GetAllLoopRevisionsForAGroup(gl);
                    all.Sort();

                    lid = gl.getRCM_ID();
                    sid = gl.getMELRADEX_ID();
                    sid2 = sid;

                    // An RCM loop with no MELRADEX ID borrows the MELRADEX ID of another group with exactly
                    // the same name, compared case-sensitively. The borrowed ID goes only into the
                    // hidden SPIIDRevIncrementCheck column, for the hard-revision check, and not
                    // into SPIID.
                    if (sid2 == 0 && lid > 0)
                    {
                        string myName = LoopUtility.GetName(gl.loop);
                        foreach (GroupLoops gl2 in group)
                        {
                            if (gl2 != gl)
                            {
                                string testName = LoopUtility.GetName(gl2.loop);

                                int sid3 = gl2.getMELRADEX_ID();

                                if (sid3 > 0 && string.Compare(myName, testName, false) == 0)
                                {
                                    sid2 = sid3;
                                    break;
                                }
                            }
                        }
                    }

                    // Non-wired groups are listed only while "Display Non-Wired Loops" is checked.
                    if (gl.isWired() || searchWired)
                    {
                        // A group with no revisions left after merging and the Show latest filter
                        // becomes one loop row. Otherwise each remaining revision becomes its own
                        // row.
                        if (all.Count == 0)
                        {
                            // A loop known only to MELRADEX (lid 0) is filtered by MELRADEX project ID,
                            // where MELRADEX projects 0 and 1 match each other. An RCM loop is filtered
                            // by RCM project ID: selecting pID also admits pID2 and 0, selecting
                            // pID2 also admits pID and 1, and any other selection needs an exact
                            // match. A selected ID of -1 means no project filter.
                            if (lid == 0)
                            {
                                if (selectedMELRADEXProjectID >= 0)
                                    if (selectedMELRADEXProjectID != gl.loop.ProjectID)
                                    {
                                        if (selectedMELRADEXProjectID == 0 || selectedMELRADEXProjectID == 1)
                                        {
                                            if (gl.loop.ProjectID != 0 && gl.loop.ProjectID != 1)
                                                continue;
                                        }
                                        else
                                            continue;
                                    }
                            }
                            else
                                if (selectedProjectID >= 0)
                                if (selectedProjectID != gl.loop.ProjectID)
                                {
                                    if (selectedProjectID == pID)
                                    {
                                        if (gl.loop.ProjectID != pID2 && gl.loop.ProjectID != 0) continue;
                                    }
                                    if (selectedProjectID == pID2)
                                    {
                                        if (gl.loop.ProjectID != pID && gl.loop.ProjectID != 1) continue;
                                    }
                                    if (selectedProjectID != pID2 && selectedProjectID != pID)
                                        continue;
                                }

                            // A loop with no revisions gets "N/A" and RevisionID 0.
                            object[] content = { "Delete", "Soft", "Hard", "Details", LoopUtility.GetName(gl.loop), "N/A", gl.loop.Project, lid, sid, 0, sid2 };

                            // The fields follow LoopTableColumns order: the four button texts,
                            // then name, revision, project, lid, sid, revision ID and sid2.
                            searchResults.Add(content);

                        }
                        else
                        {
                            foreach (LoopRevision revision in all)
                            {
                                // A RevisionID of 0 is filtered by MELRADEX project ID, with
                                // projects 0 and 1 matching each other. For example, selecting
                                // MELRADEX project 1 keeps revisions in projects 0 and 1 and drops
                                // those in project 5. Any other revision is filtered by RCM
                                // project ID.
                                if (revision.RevisionID == 0)
                                {
                                    if (selectedMELRADEXProjectID >= 0)
                                        if (selectedMELRADEXProjectID != revision.ProjectID)
                                        {
                                            if (selectedMELRADEXProjectID == 0 || selectedMELRADEXProjectID == 1)
                                            {
                                                if (revision.ProjectID != 0 && revision.ProjectID != 1) continue;
                                            }
                                            else continue;
                                        }
                                }
                                else
                                    if (selectedProjectID >= 0)
                                    if (selectedProjectID != revision.ProjectID)
                                    {
                                        // Example with pID 10 and pID2 11: selecting 10 keeps
                                        // revisions in projects 10, 11 and 0; selecting 11 keeps
                                        // 11, 10 and 1; selecting 12 keeps only 12.
                                        if (selectedProjectID == pID)
                                        {
                                            if (revision.ProjectID != pID2 && revision.ProjectID != 0) continue;
                                        }
                                        if (selectedProjectID == pID2)
                                        {
                                            if (revision.ProjectID != pID && revision.ProjectID != 1) continue;
                                        }
                                        if (selectedProjectID != pID2 && selectedProjectID != pID)
                                            continue;
                                    }

                                string prjname = revision.Project;
                                id = revision.LoopID;
                                // A LoopID of 0 marks a revision that exists only in MELRADEX.
                                // PopulateDates strips the " (MELRADEX)" marker again.
                                if (id == 0)
                                {                                   
                                    prjname = prjname + " (MELRADEX)";
                                }

                                // The row shows the group's loop name but carries the revision's
                                // own LoopID in the LoopID column, so Delete and Details act on
                                // that ID.
                                object[] content = { "Delete", "Soft", "Hard", "Details", LoopUtility.GetName(gl.loop), revision.RevisionNumber, prjname, id, sid, revision.RevisionID, sid2 };
                                searchResults.Add(content);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // An aborted search returns without setting searchComplete, so the timer never
                // shows its half-built list. Any other exception is logged, and the results
                // gathered so far are still shown.
                if (ex is ThreadAbortException || ex.Message.Contains("Thread was being aborted.")) return;
                BeaconLogger.post(ex.Message);
            }

            // This flag is the timer's only sign that searchResults is ready.
            searchComplete = true;
        }

        /// <summary>
        /// Duplicate revisions across members are dropped by the CompareTo check in
        /// GetAllLoopRevisionsFiltered, so a revision seen under two member loops appears once.
        /// </summary>
        private ArrayList GetAllLoopRevisionsForAGroup(GroupLoops group)
        {
            ArrayList ret = new ArrayList();

            foreach (Loop loop in group.all)
            {
                GetAllLoopRevisionsFiltered(loop.LoopID, loop.MELRADEXLoopID, ret);
            }

            return ret;
        }

        /// <summary>
        /// Picks the revision with the highest hard number. Ties on the hard number go to the later
        /// entry in the list, because the suffix is reset on every r &gt;= bestRev. For example,
        /// ["2A", "2"] gives "2" and ["2", "2A"] gives "2A". Only the last character counts as the
        /// suffix. Null entries are skipped, and null is returned when nothing matches.
        /// </summary>
        private LoopRevision GetHighestRevision(ArrayList revs)
        {
            LoopRevision highest = null;
            string suffix = string.Empty;
            int bestRev = -1;

            foreach (LoopRevision lr in revs)
            {
                if (lr == null) continue;

                int r = LoopRevision.GetHardRevision(lr.RevisionNumber);
                // RevisionNumber must not be empty, because indexing its last character at Length
                // - 1 would throw.
                string rSuffix = lr.RevisionNumber[lr.RevisionNumber.Length - 1].ToString();

                if (r >= bestRev)
                {
                    bestRev = r;
                    suffix = string.Empty;
                    if (!string.IsNullOrEmpty(rSuffix) && (rSuffix[0] >= 'A' && rSuffix[0] <= 'Z' || rSuffix[0] >= 'a' && rSuffix[0] <= 'z'))
                    {
                        if (string.IsNullOrEmpty(suffix) || rSuffix[0] > suffix[0]) suffix = rSuffix;
                    }
                }

                if (bestRev > -1)
                {
                    // Example: with bestRev 2 and suffix "A", the target text is "2A", and only an
                    // entry whose whole RevisionNumber equals that text becomes highest.
                    if (lr.RevisionNumber == bestRev.ToString() + suffix) highest = lr;
                }
                else
                {
                    if (lr.RevisionNumber == suffix) highest = lr;
                }
            }

            return highest;
        }

        /// <summary>
        /// Appends revisions for one loop to results, skipping any already present by CompareTo. An
        /// rcmID of 0 reads from MELRADEX, where failures leave results unchanged. Otherwise it reads
        /// from RCM. When "Show only the latest revisions" is checked, only the highest revision
        /// from this source is added.
        /// </summary>
        public void GetAllLoopRevisionsFiltered(int rcmID, int melradexID, ArrayList results)
        {
            ArrayList ret = null;

            if (rcmID == 0)
            {
                try
                {
                    ret = MELRADEXDatabaseInterface.GetLoopRevisions(melradexID);
                }
                catch
                { }
            }
            else
                ret = DatabaseUtility.GetLoopRevisions(rcmID);


            if (ret != null)
            {
                if (!checkShowLatest.Checked)
                {
                    foreach (LoopRevision revision in ret)
                    {
                        if (revision == null) continue;

                        if (ContainsLoopRevision(results, revision) == null) results.Add(revision);
                    }
                }
                else
                {
                    LoopRevision hl;
                    // GetHighestRevision is called only when the source returned at least one
                    // entry. A null result, as when every entry is null, adds nothing.
                    if (ret.Count > 0)
                    {
                        hl = GetHighestRevision(ret);
                        if (hl != null && ContainsLoopRevision(results, hl) == null) results.Add(hl);
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds a Loop from the row's name text and the Unit object in UnitCol. The cast needs
        /// UnitCol to hold a Unit or null.
        /// </summary>
        private Loop GetLoopComponents(DataGridViewRow row)
        {
            Unit unit = (Unit)row.Cells[LoopRevisionReservationTableColumns.UnitCol.ToString()].Value;
            return LoopUtility.ParseName(InformationUtility.GetCellString(row, LoopRevisionReservationTableColumns.LoopNameCol), unit);
        }

        /// <summary>
        /// Reading a row can change it. When LoopIDCol is 0, the loop is looked up by its name
        /// fields and the cell is set to the matching loop's ID. If no undeleted loop matches, the
        /// cell is set to -1. A row marked -1 is not searched again on later calls, and validation
        /// reports it as a loop that must be reserved first.
        /// </summary>
        private LoopRevision GetLoopRevision(DataGridViewRow row)
        {
            if (InformationUtility.GetCellInt(row, LoopRevisionReservationTableColumns.LoopIDCol) == 0)
            {
                // A local filter shadows the loopSearch field, so resolving a row never changes
                // the current search filter.
                SearchFilterLoop loopSearch = new SearchFilterLoop();
                Loop loop = GetLoopComponents(row);

                // Only the parsed name fields are copied into the filter, so the match below is by
                // name alone.
                loopSearch.CopyNameFields(loop);

                // SearchRCM fills the shared DatabaseUtility.SearchResult list that the loop below
                // walks.
                DatabaseUtility.SearchRCM(loopSearch);

                // The -1 is written before the search loop so that a row with no match ends up
                // negative rather than staying at 0.
                row.Cells[LoopRevisionReservationTableColumns.LoopIDCol.ToString()].Value = -1;

                foreach (Loop item in DatabaseUtility.SearchResult)
                {
                    // Loops with a non-zero DeletedState are never matched, so a name that belongs
                    // only to deleted loops ends as -1.
                    if (item.DeletedState == 0)
                    {
                        // These lines log, field by field, whether the filter's name parts equal
                        // the candidate's, which shows which part stops a match.
                        BeaconLogger.post("this.AreaName.Equals(loop.AreaName):" + loopSearch.AreaName.Equals(item.AreaName));
                        BeaconLogger.post("this.Equipment.Equals(loop.Equipment):" + loopSearch.Equipment.Equals(item.Equipment));
                        BeaconLogger.post("this.FreeSegment.Equals(loop.FreeSegment):" + loopSearch.FreeSegment.Equals(item.FreeSegment));
                        BeaconLogger.post("this.Line.Equals(loop.Line):" + loopSearch.Line.Equals(item.Line));
                        BeaconLogger.post("this.LoopFunction.Equals(loop.LoopFunction):" + loopSearch.LoopFunction.Equals(item.LoopFunction));
                        BeaconLogger.post("this.LoopMeasuredVar.Equals(loop.LoopMeasuredVar):" + loopSearch.LoopMeasuredVar.Equals(item.LoopMeasuredVar));
                        BeaconLogger.post("this.LoopName.Equals(loop.LoopName):" + loopSearch.LoopName.Equals(item.LoopName));
                        BeaconLogger.post("this.LoopNumber.Equals(loop.LoopNumber):" + loopSearch.LoopNumber.Equals(item.LoopNumber));
                        BeaconLogger.post("this.LoopPrefix.Equals(loop.LoopPrefix):" + loopSearch.LoopPrefix.Equals(item.LoopPrefix));
                        BeaconLogger.post("this.LoopSuffix.Equals(loop.LoopSuffix):" + loopSearch.LoopSuffix.Equals(item.LoopSuffix));
                        BeaconLogger.post("this.PID.Equals(loop.PID):" + loopSearch.PID.Equals(item.PID));
                        BeaconLogger.post("this.PlantName.Equals(loop.PlantName):" + loopSearch.PlantName.Equals(item.PlantName));
                        BeaconLogger.post("compare" + loopSearch.PlantName + ":::" + item.PlantName);
                        BeaconLogger.post("this.UnitName.Equals(loop.UnitName):" + loopSearch.UnitName.Equals(item.UnitName));
                        BeaconLogger.post("compare" + loopSearch.UnitName + ":::" + item.UnitName);
                        BeaconLogger.post("this.UnitNumber.Equals(loop.UnitNumber):" + loopSearch.UnitNumber.Equals(item.UnitNumber));

                        // The first undeleted loop that the filter equals wins, and the break
                        // ignores any later match.
                        if (loopSearch.Equals(item))
                        {
                            row.Cells[LoopRevisionReservationTableColumns.LoopIDCol.ToString()].Value = item.LoopID;
                            break;
                        }
                    }
                }
            }

            // A new LoopRevision is built from the cell text on every call, so edits made after
            // validation are picked up at submit time.
            LoopRevision ret = new LoopRevision();

            // ApprovedDate is the time the row is read, not the time of submission.
            ret.ApprovedDate = System.DateTime.Now;
            ret.Comment = InformationUtility.GetCellString(row, LoopRevisionReservationTableColumns.Comment);
            ret.ConstructionDate = InformationUtility.GetCellDate(row, LoopRevisionReservationTableColumns.ConstructionDate);
            // ForecastDate comes from the IFC column and RevisionDate from the as-built column.
            // The description repeats the comment.
            ret.ForecastDate = InformationUtility.GetCellDate(row, LoopRevisionReservationTableColumns.IFCDate);
            ret.LoopID = InformationUtility.GetCellInt(row, LoopRevisionReservationTableColumns.LoopIDCol);
            ret.RevisionDate = InformationUtility.GetCellDate(row, LoopRevisionReservationTableColumns.AsBuiltDate);
            ret.RevisionDescription = ret.Comment;
            ret.RevisionNumber = InformationUtility.GetCellString(row, LoopRevisionReservationTableColumns.RevNum);
            ret.Project = InformationUtility.GetCellString(row, LoopRevisionReservationTableColumns.ProjectCol);
            // ProjectID is looked up by the project cell text, including any prefix or marker that
            // text carries.
            ret.ProjectID = DatabaseUtility.GetProjectIDByName(ret.Project.ToString());
            ret.JobNumber = InformationUtility.GetCellString(row, LoopRevisionReservationTableColumns.JobNumber);
            // UserID records the logged-in user. Submit overrides only LastEditUserID with the
            // requestor.
            ret.UserID = LoginForm.CurrentUser.ID;

            return ret;
        }

        /// <summary>
        /// Groups keep the order in which their first loop appears, so the sort done beforehand
        /// carries through to the display order.
        /// </summary>
        private ArrayList GroupByLoopAndProject(ArrayList list)
        {
            ArrayList groups = new ArrayList();

            foreach (Loop loop in list)
            {
                // Each loop is compared with every existing group, so grouping n loops takes up to
                // n*n comparisons.
                GroupLoops gl = ContainsLoopWithSameProject(groups, loop);

                if (gl == null)
                {
                    gl = new GroupLoops();
                    gl.loop = loop;
                    gl.all.Add(loop);

                    groups.Add(gl);

                }
                else
                {

                    gl.all.Add(loop);
                }
            }

            return groups;
        }

        /// <summary>
        /// Strips the " (MELRADEX)" marker added to search results, then looks the project up in MELRADEX by
        /// name and falls back to the prefixed name. If neither lookup finds it, all three dates
        /// become today.
        /// </summary>
        private void PopulateDates(DataGridViewRow row, string projectName)
        {
            DateTime engProcEndDate = DateTime.Now,
                constructionEndDate = DateTime.Now, asBuiltEndDate = DateTime.Now;

            DatabaseConnectionInformation dci = ConfigurationUtility.GetMELRADEXDatabaseConnectionInfo(false);

            int pid = -1;

            // Example: "Plant A (MELRADEX)" loses its marker, then Trim removes the space that was
            // in front of it, leaving "Plant A".
            if (projectName.Trim().EndsWith("(MELRADEX)"))
            {
                projectName = projectName.Substring(0, projectName.Length - "(MELRADEX)".Length);
                projectName = projectName.Trim();
            }

            try
            {
                // Only a thrown exception starts the retry with the prefixed name. A value
                // returned normally, whatever it is, is kept.
                pid = MELRADEXDatabaseInterface.GetProjectID(projectName);
            }
            catch
            {
                try
                {
                    pid = MELRADEXDatabaseInterface.GetProjectID(dci.ProjectPrefix + projectName);
                }
                catch { }
            }

            ProjectInformation project = null;

            // pid stays -1 only when both lookups threw. GetProjectInformation receives the
            // unprefixed name even when only the prefixed lookup succeeded.
            if (pid != -1)
                project = InformationUtility.GetProjectInformation(projectName, pid);

            if (project != null)
            {
                engProcEndDate = project.EngineeringEndDate;
                constructionEndDate = project.ConstructionDate;
                asBuiltEndDate = project.AsBuiltDate;
            }
            else
            {
                engProcEndDate = DateTime.Now;
                constructionEndDate = DateTime.Now;
                asBuiltEndDate = DateTime.Now;
            }

            // The dates are written as "MMM dd, yyyy" text, the same format the date popup writes
            // into these cells.
            row.Cells[LoopRevisionReservationTableColumns.IFCDate.ToString()].Value = engProcEndDate.ToString("MMM dd, yyyy");
            row.Cells[LoopRevisionReservationTableColumns.ConstructionDate.ToString()].Value = constructionEndDate.ToString("MMM dd, yyyy");
            row.Cells[LoopRevisionReservationTableColumns.AsBuiltDate.ToString()].Value = asBuiltEndDate.ToString("MMM dd, yyyy");
        }

        /// <summary>
        /// Same date filling as the name overload, but the project is looked up by ID and there is
        /// no MELRADEX marker handling or prefix retry.
        /// </summary>
        private void PopulateDates(DataGridViewRow row, int id)
        {
            DateTime engProcEndDate = DateTime.Now,
                constructionEndDate = DateTime.Now, asBuiltEndDate = DateTime.Now;

            // A null result leaves all three dates at today.
            ProjectInformation project = InformationUtility.GetProjectInformation(id);

            if (project != null)
            {
                engProcEndDate = project.EngineeringEndDate;
                constructionEndDate = project.ConstructionDate;
                asBuiltEndDate = project.AsBuiltDate;
            }
            else
            {
                engProcEndDate = DateTime.Now;
                constructionEndDate = DateTime.Now;
                asBuiltEndDate = DateTime.Now;
            }

            row.Cells[LoopRevisionReservationTableColumns.IFCDate.ToString()].Value = engProcEndDate.ToString("MMM dd, yyyy");
            row.Cells[LoopRevisionReservationTableColumns.ConstructionDate.ToString()].Value = constructionEndDate.ToString("MMM dd, yyyy");
            row.Cells[LoopRevisionReservationTableColumns.AsBuiltDate.ToString()].Value = asBuiltEndDate.ToString("MMM dd, yyyy");
        }

        /// <summary>
        /// Clears the requestor column's item list and refills it with the IntoolsUserName of each
        /// MELRADEX user. A failure inside the try leaves the list empty.
        /// </summary>
        private void PopulateRequestorDropDown()
        {
            DataGridViewComboBoxColumn column = (DataGridViewComboBoxColumn)LoopRevisionDataGridView.Columns[
                LoopRevisionReservationTableColumns.MELRADEXUser.ToString()];
            column.Items.Clear();

            try
            {
                IList<BeaconRCM.MELRADEXUser> users = DatabaseUtility.GetMELRADEXUsers();

                foreach (BeaconRCM.MELRADEXUser u in users)
                    column.Items.Add(u.IntoolsUserName);
            }
            catch
            { }
        }

        /// <summary>
        /// "As-Built" is matched case-insensitively and placed first in the list. If MELRADEX cannot be
        /// read, the list stays empty.
        /// </summary>
        private void PopulateProjectDropdown()
        {
            DataGridViewComboBoxColumn column = (DataGridViewComboBoxColumn)LoopRevisionDataGridView.Columns[
                LoopRevisionReservationTableColumns.ProjectCol.ToString()];

            column.Items.Clear();

            try
            {
                ArrayList projects = MELRADEXDatabaseInterface.GetMELRADEXProjects();

                foreach (ProjectInformation project in projects)
                {
                    if (project.ProjectName.Equals("As-Built", StringComparison.InvariantCultureIgnoreCase))
                    {
                        // Example: projects "B", "As-Built" and "C" produce the list "As-Built",
                        // "B", "C".
                        column.Items.Insert(0, project.ProjectName);
                    }
                    else
                    {
                        column.Items.Add(project.ProjectName);
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// A row counts as empty when both its loop name and revision are blank. A row whose cells
        /// cannot be read also counts as empty, so validation and submission skip it.
        /// </summary>
        private bool RowIsEmpty(DataGridViewRow row)
        {
            try
            {
                return (string.IsNullOrEmpty(InformationUtility.GetCellString(row, LoopRevisionReservationTableColumns.LoopNameCol)) &&
                    string.IsNullOrEmpty(InformationUtility.GetCellString(row, LoopRevisionReservationTableColumns.RevNum)));
            }
            catch
            {
                return true;
            }
        }

        /// <summary>
        /// When a request row is selected, the search is narrowed to that row's loop name.
        /// Otherwise the current filter is reused.
        /// </summary>
        private void RunSearchAgainOnFocusedRow()
        {
            // SelectedRows lists only fully selected rows. AddRevision selects each row it adds.
            if (LoopRevisionDataGridView.SelectedRows.Count > 0)
            {
                DataGridViewRow row = LoopRevisionDataGridView.SelectedRows[0];
                // Only the name fields of the row's loop go into the new filter. Other settings of
                // the previous filter are dropped for this and later reruns.
                loopSearch = new SearchFilterLoop();
                loopSearch.CopyNameFields(GetLoopComponents(row));
            }
            DisplaySearchResult();

        }

        /// <summary>
        /// Gathers this loop's revisions from RCM and from every MELRADEX loop sharing its name, then
        /// treats allRevs[0] as the latest. The suggestion therefore depends on LoopRevision's sort
        /// order putting the latest first.
        /// </summary>
        private string SuggestNextRevision(Loop loop, int revType)
        {
            // GetLoop(Loop) finds the RCM loop that matches the given one. A null result skips the
            // RCM history.
            Loop existingLoop = DatabaseUtility.GetLoop(loop);
            ArrayList batch;
            try
            {
                // MELRADEX loops are matched by the full loop name text, so every MELRADEX loop
                // with that name contributes revisions.
                batch = MELRADEXDatabaseInterface.GetLoops(LoopUtility.GetName(loop));
            }
            catch (Exception ex)
            {
                // A failed MELRADEX read counts as having no MELRADEX history.
                batch = new ArrayList();
            }


            ArrayList allRevs = new ArrayList();

            if (existingLoop != null)
            {
                // Unlike the ID overload, these revisions are neither de-duplicated nor reduced by
                // the Show latest checkbox.
                ArrayList existing = DatabaseUtility.GetLoopRevisions(existingLoop.LoopID);

                foreach (LoopRevision revision in existing)
                {
                    allRevs.Add(revision);
                }
            }

            foreach (Loop aLoop in batch)
            {
                try
                {
                    ArrayList allMELRADEX = MELRADEXDatabaseInterface.GetLoopRevisions(aLoop.MELRADEXLoopID);

                    foreach (LoopRevision revision in allMELRADEX)
                    {
                        allRevs.Add(revision);
                    }
                }
                catch (Exception ex)
                {
                    // Try the next one in the list.
                }
            }

            allRevs.Sort();

            BeaconLogger.post("Suggesting a new revision. These are the revisions I have: ");
            foreach (LoopRevision r in allRevs)
                BeaconLogger.post("    " + r.RevisionNumber);

            // Examine the first rev.
            string latestRev = "";
            if (allRevs.Count != 0)
                latestRev = ((LoopRevision)allRevs[0]).RevisionNumber;

            int letterStart = 0;
            // Finds the first uppercase letter. Lowercase letters are not treated as the letter
            // here, so a soft revision after "3b" gives "3bA".
            while (letterStart < latestRev.Length && ((latestRev[letterStart] < 'A') || (latestRev[letterStart] > 'Z')))
                letterStart++;

            char letter = ' ';
            if (letterStart < latestRev.Length)
                letter = latestRev[letterStart];

            string newRev = "";

            if (revType == 0)
            {
                if (allRevs.Count != 0)
                {
                    // The letter is the first character from 'A' to 'Z', and Replace swaps every
                    // occurrence of it. For example, soft after "3B" gives "3C", soft after "3"
                    // gives "3A", and with no history it gives "0".
                    if (letter != ' ')
                    {
                        // Increment letter portion
                        newRev = latestRev.Replace(letter, (char)(letter + 1));
                    }
                    else
                    {
                        // Add an A
                        newRev = latestRev + "A";
                    }
                }
                else
                {
                    newRev = "0";
                }
            }
            else
            {
                // For a hard revision, the hard number is incremented. For example, "3B" gives
                // "4", and an unparsable revision, which gives -1, counts as 0 and yields "1".
                // With no history the result is "1".
                if (allRevs.Count != 0)
                {
                    // Increment num portion
                    int hardRev = LoopRevision.GetHardRevision(latestRev);
                    if (hardRev == -1)
                        hardRev = 0;

                    newRev = (hardRev + 1).ToString();
                }
                else
                {
                    newRev = "1";
                }
            }

            return newRev;
        }

        /// <summary>
        /// Same suggestion rules as the Loop overload, but revisions come from
        /// GetAllLoopRevisionsFiltered. They are therefore de-duplicated and reduced to the highest
        /// per source when "Show only the latest revisions" is checked. A positive rcmID pulls both
        /// the RCM and the MELRADEX history.
        /// </summary>
        private string SuggestNextRevision(int rcmID, int melradexID, int revType)
        {
            // Both sources are merged for an RCM loop. The second call with rcmID 0 reads the
            // MELRADEX revisions of melradexID.
            ArrayList allRevs = new ArrayList();

            if (rcmID > 0)
            {
                GetAllLoopRevisionsFiltered(rcmID, melradexID, allRevs);

                GetAllLoopRevisionsFiltered(0, melradexID, allRevs);
            }
            else if (melradexID > 0)
            {
                GetAllLoopRevisionsFiltered(0, melradexID, allRevs);
            }

            allRevs.Sort();

            BeaconLogger.post("Suggesting a new revision. These are the revisions I have: ");
            foreach (LoopRevision r in allRevs)
                BeaconLogger.post("    " + r.RevisionNumber);

            // Examine the first rev.
            string latestRev = "";
            if (allRevs.Count != 0)
                latestRev = ((LoopRevision)allRevs[0]).RevisionNumber;

            int letterStart = 0;
            // Example: a latest revision of "12C" gives the letter 'C', so a soft revision yields
            // "12D". A latest "Z" yields "[", because only the character code is incremented.
            while (letterStart < latestRev.Length && ((latestRev[letterStart] < 'A') || (latestRev[letterStart] > 'Z')))
                letterStart++;

            char letter = ' ';
            if (letterStart < latestRev.Length)
                letter = latestRev[letterStart];

            string newRev = "";

            if (revType == 0)
            {
                if (allRevs.Count != 0)
                {
                    if (letter != ' ')
                    {
                        // Increment letter portion
                        newRev = latestRev.Replace(letter, (char)(letter + 1));
                    }
                    else
                    {
                        // Add an A
                        newRev = latestRev + "A";
                    }
                }
                else
                {
                    newRev = "0";
                }
            }
            else
            {
                if (allRevs.Count != 0)
                {
                    // Increment num portion
                    int hardRev = LoopRevision.GetHardRevision(latestRev);
                    if (hardRev == -1)
                        hardRev = 0;

                    // Example: a latest revision of "7" or "7B" gives "8" for a hard revision.
                    newRev = (hardRev + 1).ToString();
                }
                else
                {
                    newRev = "1";
                }
            }

            return newRev;
        }
        
        /// <summary>
        /// Blocks a hard revision when MELRADEX's highest hard revision number is above RCM's. For
        /// example, MELRADEX 4 and RCM 3 is refused with a message box, while MELRADEX 3 and RCM 3 is
        /// allowed. The check passes when melradexID is 0 or less, or when RCM has no revisions. With no
        /// MELRADEX revisions, melradexRev stays at int.MinValue, which also passes.
        /// </summary>
        private bool CheckRevisionIncrement(int melradexID, int rcmID)
        {
            if (melradexID > 0)
            {
                // This read has no try block, so a MELRADEX failure propagates to the click
                // handler that called the check.
                ArrayList revs = MELRADEXDatabaseInterface.GetLoopRevisions(melradexID);
                // RCM revisions are looked up by the same MELRADEX ID rather than by an RCM loop
                // ID.
                IList<LoopRevision> rCM = DatabaseUtility.GetLoopRevisionsBySPIID(melradexID);

                int melradexRev = int.MinValue;
                int rcmRev = int.MinValue;
                LoopRevision tmp;

                for (int i = 0; i < revs.Count; i++)
                {
                    tmp = revs[i] as LoopRevision;
                    melradexRev = Math.Max(LoopRevision.GetHardRevision(tmp.RevisionNumber), melradexRev);
                }

                for (int i = 0; i < rCM.Count; i++)
                {
                    tmp = rCM[i];
                    rcmRev = Math.Max(LoopRevision.GetHardRevision(tmp.RevisionNumber), rcmRev);
                }

                if (rcmRev < 0)
                    return true;

                // The refusal is reported here, inside the check, and the caller only tests the
                // returned value.
                if (melradexRev > rcmRev)
                {
                    MessageBox.Show(this.ParentForm, "Cannot have a revision number in MELRADEX (" + melradexRev +
                        ") that is higher than the revision number in Beacon (" + rcmRev + ").",
                        "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                return melradexRev <= rcmRev;
            }

            return true;
        }

        // Main Loops DataGridView
        #region "Loops DataGrid"
        private void LoopsDataGridView_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            DataGridViewRow row = null;

            // Clicks on the column header have RowIndex -1 and are ignored.
            if (e.RowIndex < 0)
                return;

            row = LoopsDataGridView.Rows[e.RowIndex];

            if (row != null)
            {
                // These cells hold the boxed ints placed in the object[] rows by the search
                // worker, so the direct casts match those types.
                int loopid = (int)row.Cells[LoopTableColumns.LoopID.ToString()].Value;
                int spiid = (int)row.Cells[LoopTableColumns.SPIID.ToString()].Value;
                int revid = (int)row.Cells[LoopTableColumns.RevisionID.ToString()].Value;
                // The project text as displayed, including the " (MELRADEX)" marker on
                // MELRADEX-only revision rows.
                string project = (string)row.Cells[LoopTableColumns.Project.ToString()].Value;

                // The cases compare ColumnIndex with LoopTableColumns values, so the enum values
                // must equal the column indexes set by the designer.
                switch (e.ColumnIndex)
                {
                    case (int)LoopTableColumns.DeleteRevisionButtons:
                        // Only RCM revisions can be deleted. The loop's LastEdit is touched, the
                        // revision is flagged deleted with "Y" rather than removed, and the search
                        // is rerun.
                        if (loopid > 0)
                        {
                            DialogResult confirmdelete = MessageBox.Show("Are you sure you want to delete the loop revision ?",
                                "Warning", MessageBoxButtons.YesNo);
                            if (confirmdelete == DialogResult.Yes)
                            {
                                try
                                {
                                    Loop l = DatabaseUtility.GetLoop(loopid);
                                    l.LastEdit = System.DateTime.Now;
                                    DatabaseUtility.UpdateLoop(l);
                                }
                                catch
                                { }
                                // Runs even when the loop update above threw, because that catch
                                // is empty.
                                DatabaseUtility.SetLoopRevisionDeletedState(revid, "Y");
                                // When a request row is selected, the rerun uses that row's loop
                                // name rather than the filter that produced this result row.
                                RunSearchAgainOnFocusedRow();
                            }
                        }
                        break;

                    case (int)LoopTableColumns.SoftButtons:
                    case (int)LoopTableColumns.HardButtons:
                        Loop theLoop = null;
                        int rcmIDCheck = (int)row.Cells[LoopTableColumns.SPIIDRevIncrementCheck.ToString()].Value;

                        // An RCM loop is read from RCM. Otherwise the loop is fetched from
                        // MELRADEX by the SPIID cell.
                        if (loopid > 0)
                        {
                            theLoop = DatabaseUtility.GetLoop(loopid);
                        }
                        else
                        {
                            try
                            {
                                theLoop = MELRADEXDatabaseInterface.GetLoop(spiid);
                            }
                            catch (Exception ex)
                            {
                                BeaconLogger.post(ex.Message);
                                // This break leaves the switch, so no revision is queued when the
                                // MELRADEX loop cannot be read.
                                break;
                            }
                        }

                        // A soft revision is always queued. A hard revision is queued only when
                        // CheckRevisionIncrement allows it. The first argument is the MELRADEX ID held
                        // in SPIIDRevIncrementCheck, which the search filled with sid2.
                        if (e.ColumnIndex == (int)LoopTableColumns.SoftButtons || CheckRevisionIncrement(rcmIDCheck, loopid))
                        {
                            // Soft is column 1 and Hard is column 2, so the subtraction yields
                            // revType 0 for soft and 1 for hard, the values AddRevision and
                            // SuggestNextRevision expect.
                            AddRevision(theLoop, e.ColumnIndex - (int)LoopTableColumns.SoftButtons, project);
                        }
                        break;

                    // A loop row with no revision opens the loop's details. A revision row opens
                    // that revision's details.
                    case (int)LoopTableColumns.DetailButtons:
                        if (loopid > 0)
                        {
                            if (revid == 0)
                            {
                                LoopDetailsForm loopFrm = new LoopDetailsForm(BeaconSystemVaribales.getBeaconSystemVaribales().AllApprovedTagsList);
                                loopFrm.Populate(loopid);
                                loopFrm.ShowDialog();
                            }
                            else
                            {
                                LoopRevisionDetailsForm revDetailForm = new LoopRevisionDetailsForm();
                                revDetailForm.Populate(revid);
                                revDetailForm.ShowDialog();
                            }
                        }
                        break;
                }
            }
        }

        #endregion

        // Save status text box thing
        #region "Save Text Box Items"
        private void SaveRequestStatusButton_Click(object sender, EventArgs e)
        {
            Program.isProcessRunning = true;
            if (SaveLoopRequestStatusDialog.ShowDialog() == DialogResult.OK)
            {
                string filename = SaveLoopRequestStatusDialog.FileName;

                // Overwrites the chosen file with the status text, using StreamWriter's default
                // UTF-8 encoding.
                StreamWriter filestream = new StreamWriter(filename);

                filestream.Write(LoopRevisionStatusTextBox.Text);
                filestream.Flush();
                filestream.Close();
            }
            Program.isProcessRunning = false;
        }
        #endregion

        // Functions that apply to import stuff
        #region "Loop Import Functions"

        private void DisplayNonWiredLoopsCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (DisplayNonWiredLoopsCheckBox.Checked)
                LoopsGroupBox.Text = "Loops - Wired and Non-Wired";
            else
                LoopsGroupBox.Text = "Loops - Wired Only";

            // The setting takes effect on the next search, not on rows already listed.
            searchWired = DisplayNonWiredLoopsCheckBox.Checked;

        }
        
        /// <summary>
        /// Hands the chosen .xls file to an ImportForm with this control as its destination. Show
        /// is modeless and returns at once, so isProcessRunning is cleared before the import form
        /// is used.
        /// </summary>
        private void ImportButton_Click(object sender, EventArgs e)
        {
            Program.isProcessRunning = true; 
            OpenFileDialog fileChooser = new OpenFileDialog();
            fileChooser.Filter = "Excel Data Files (*.xls)|*.xls";
            if (fileChooser.ShowDialog() == DialogResult.OK)
            {
                ImportForm importForm = new ImportForm();
                importForm.importType = "Loop Revision";
                importForm.destination = this;
                importForm.fileName = fileChooser.FileName;
                importForm.Show();
            }
            Program.isProcessRunning = false;
        }

        /// <summary>
        /// Starts a search with the filter built from the filter control, provided a unit has been
        /// chosen.
        /// </summary>
        private void ApplyFilterButton_Click(object sender, EventArgs e)
        {
            // A unit is required before searching. AddRevision also falls back to this unit for
            // loops that have none.
            if (searchControl.Unit == null)
            {
                MessageBox.Show("Please enter a Unit first before Applying the Filter.",
                    "Apply Filter", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else
            {
                // The flag covers only starting the worker. The search keeps running after it is
                // cleared.
                Program.isProcessRunning = true;

                loopSearch = (SearchFilterLoop)searchControl.GetSearchFilter();
                DisplaySearchResult();

                Program.isProcessRunning = false;
            }
        }
        #endregion

        /// <summary>
        /// Picking a project replaces the current row's three dates, including any chosen with the
        /// date popup.
        /// </summary>
        private void ProjectColComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedItem is null while nothing is chosen, and in that case the dates are left
            // alone.
            string projectName = (string)((ComboBox)sender).SelectedItem;
            if (projectName != null)
                PopulateDates(LoopRevisionDataGridView.CurrentRow, projectName);
        }

        private void StopSearchButton_Click(object sender, EventArgs e)
        {
            // The timer is disabled first, so even a worker that finishes before the abort takes
            // effect never has its rows loaded.
            searchCompleteTimer.Enabled = false;
            searchInProgressLabel.Visible = false;

            if (displaySearchResultWorker != null && displaySearchResultWorker.IsAlive)
                displaySearchResultWorker.Abort();
        }

        /// <summary>
        /// waitCount++ compares the old value, so the "Searching..." label appears on every sixth
        /// tick. With the designer's default 100 ms interval, that is roughly every 600 ms.
        /// waitCount is not reset when a new search starts.
        /// </summary>
        private void searchCompleteTimer_Tick(object sender, EventArgs e)
        {
            // An exception while loading rows is swallowed. If it happens before Enabled is
            // cleared, the timer keeps ticking and tries again.
            try
            {
                if (waitCount++ == 5)
                {
                    totalRecordCountLabel.Text = "Searching...";
                    searchInProgressLabel.Visible = true;
                    waitCount = 0;
                }


                if (searchComplete)
                {
                    searchCompleteTimer.Enabled = false;
                    searchInProgressLabel.Visible = false;

                    // Old result rows are cleared only when the new results are ready, so they
                    // stay visible during the search.
                    LoopsDataGridView.Rows.Clear();

                    // Each row added goes to LoopsDataGridView_RowsAdded, which enables or disables
                    // the Delete and Details buttons for that row.
                    foreach (object[] row in searchResults)
                        GUIUtility.AddRow(LoopsDataGridView, row, LoopsDataGridView_RowsAdded);

                    searchCompleteTimer.Enabled = false;
                    LoopsDataGridView.AutoResizeColumns();

                    totalRecordCountLabel.Text = InformationUtility.getRecordCountMessageLoop(loopSearch);
                }
            }
            catch
            {
            }
        }

        // Loop Revision DataGrid
        #region "Loop Revision DataGrid"

        private void LoopRevisionDataGridView_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0)
            {
                return;
            }

            // The clicked column is identified by Name, so this check does not depend on the
            // column index.
            string colName = LoopRevisionDataGridView.Columns[e.ColumnIndex].Name;

            if (colName.Equals(LoopRevisionReservationTableColumns.DeleteRow.ToString()))
            {
                // Removing a row leaves the "#" numbers of the other rows unchanged.
                LoopRevisionDataGridView.Rows.RemoveAt(e.RowIndex);
            }
            else if (colName.Equals(LoopRevisionReservationTableColumns.IFCDate.ToString()) ||
                colName.Equals(LoopRevisionReservationTableColumns.ConstructionDate.ToString()) ||
                colName.Equals(LoopRevisionReservationTableColumns.AsBuiltDate.ToString()))
            {
                // The date columns are read-only, so dates change only through this popup. The
                // stored text is parsed back with the current culture. The popup opens just below
                // the clicked cell.
                DataGridViewTextBoxCell cell = (DataGridViewTextBoxCell)LoopRevisionDataGridView.Rows[e.RowIndex].Cells[e.ColumnIndex];
                DatePopupForm dateEntry = new DatePopupForm();

                string value = (string)cell.Value;
                if (!string.IsNullOrEmpty(value))
                {
                    dateEntry.setSelectedDate(DateTime.Parse(value));
                }

                Rectangle r = LoopRevisionDataGridView.GetCellDisplayRectangle(e.ColumnIndex, e.RowIndex, true);
                Point p = LoopRevisionDataGridView.PointToScreen(new System.Drawing.Point(r.Left, r.Top + r.Height));
                dateEntry.Left = p.X;
                dateEntry.Top = p.Y;
                // Shown modally over the main window, so the cell is updated only after the popup
                // closes.
                dateEntry.ShowDialog(Program.main);

                if (dateEntry.hasDateBeenSelected())
                {
                    cell.Value = dateEntry.getSelectedDate().ToString("MMM dd, yyyy");
                }
            }
            // Runs after every content click, including a delete, so the Validate button reflects
            // the rows that remain.
            setStatusOfCheckButton();
        }

        /// <summary>
        /// The grid reuses one editing control across cells, so the handler is removed first and
        /// added back only for the project column. This stops it from firing for other combo cells
        /// or more than once.
        /// </summary>
        private void LoopRevisionDataGridView_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            if (e.Control is ComboBox)
                ((ComboBox)e.Control).SelectedIndexChanged -= new EventHandler(ProjectColComboBox_SelectedIndexChanged);
            // If combobox is in Project column of grid then assign event handler for selection change.
            if (LoopRevisionDataGridView.Columns[LoopRevisionDataGridView.CurrentCell.ColumnIndex].Name.Equals(
                LoopRevisionReservationTableColumns.ProjectCol.ToString()))
            {
                ComboBox projectCombo = (ComboBox)e.Control;
                projectCombo.SelectedIndexChanged += new EventHandler(ProjectColComboBox_SelectedIndexChanged);
            }
        }

        /// <summary>
        /// Marks the current cell dirty on every text change, so the grid treats typed text as a
        /// pending edit.
        /// </summary>
        private void comboBox_TextChanged(object sender, EventArgs e)
        {
            LoopRevisionDataGridView.NotifyCurrentCellDirty(true);
        }

        /// <summary>
        /// Wired to CellValidating but empty, so every value is accepted.
        /// </summary>
        private void LoopRevisionDataGridView_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {

        }

        /// <summary>
        /// Numbers a new row as one above the current highest. For example, after deleting row 2 of
        /// rows 1 to 3, the next row is 4. After deleting row 3, the next row is 3 again.
        /// </summary>
        private void LoopRevisionDataGridView_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            int maxNumber = 0;

            foreach (DataGridViewRow row in LoopRevisionDataGridView.Rows)
            {
                int currRow = InformationUtility.GetCellInt(row, LoopRevisionReservationTableColumns.Number);

                if (currRow > maxNumber)
                    maxNumber = currRow;
            }

            LoopRevisionDataGridView.Rows[e.RowIndex].Cells[LoopRevisionReservationTableColumns.Number.ToString()].Value = maxNumber + 1;
        }

        /// <summary>
        /// Cells[7] is the LoopID column, not RevisionID, despite the variable name. So Details and
        /// Delete are enabled only for rows whose loop exists in RCM, which matches the loopid &gt;
        /// 0 checks in LoopsDataGridView_CellClick.
        /// </summary>
        private void LoopsDataGridView_RowsAdded(Object sender, DataGridViewRowsAddedEventArgs e)
        {
            int revisionID = (int)LoopsDataGridView.Rows[e.RowIndex].Cells[7].Value;

            DataGridViewDisableButtonCell cell = (DataGridViewDisableButtonCell)
                LoopsDataGridView.Rows[e.RowIndex].Cells[LoopTableColumns.DetailButtons.ToString()];

            if (revisionID > 0) cell.Enabled = true;
            else cell.Enabled = false;


            DataGridViewDisableButtonCell deletecell = (DataGridViewDisableButtonCell)
                LoopsDataGridView.Rows[e.RowIndex].Cells[LoopTableColumns.DeleteRevisionButtons.ToString()];

            if (revisionID > 0) deletecell.Enabled = true;
            else deletecell.Enabled = false;

            // The grid is repainted so the enabled state of the buttons shows at once.
            LoopsDataGridView.Invalidate();

        }

        /// <summary>
        /// Handling DataError with an empty body stops the grid from showing its default error
        /// dialog, for example when a ProjectCol value is not in the dropdown list.
        /// </summary>
        private void LoopRevisionDataGridView_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
        }

        /// <summary>
        /// Any change to a cell re-evaluates whether Validate should be enabled.
        /// </summary>
        private void LoopRevisionDataGridView_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            setStatusOfCheckButton();
        }

        /// <summary>
        /// Validate is enabled while at least one request row is not empty.
        /// </summary>
        private void setStatusOfCheckButton()
        {
            bool enable = false;

            foreach (DataGridViewRow dr in LoopRevisionDataGridView.Rows)
            {
                if (enable) break;
                if (!RowIsEmpty(dr))
                    enable = true;
            }

            CheckLoopRevisionsButton.Enabled = enable;
        }

        /// <summary>
        /// The four button columns are pinned at 55 pixels on every resize.
        /// </summary>
        private void LoopRevisionManagmentUserControl_Resize(object sender, EventArgs e)
        {

            LoopsDataGridView.Columns[LoopTableColumns.DeleteRevisionButtons.ToString()].Width = 55;
            LoopsDataGridView.Columns[LoopTableColumns.SoftButtons.ToString()].Width = 55;
            LoopsDataGridView.Columns[LoopTableColumns.HardButtons.ToString()].Width = 55;
            LoopsDataGridView.Columns[LoopTableColumns.DetailButtons.ToString()].Width = 55;
        }

        /// <summary>
        /// The flag indexes validationIcon, which holds three icons. Every ValidationFlag value
        /// except Default must therefore be 0 to 2.
        /// </summary>
        private void LoopRevisionDataGridView_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
        {
            // Rows that have no flag yet draw nothing.
            if (LoopRevisionDataGridView.Rows[e.RowIndex].Cells[LoopRevisionReservationTableColumns.imageFlag.ToString()].Value == null)
                return;
            
            System.Drawing.Graphics graph = e.Graphics;
            int flag = (int)LoopRevisionDataGridView.Rows[e.RowIndex].Cells[LoopRevisionReservationTableColumns.imageFlag.ToString()].Value;

            if (flag == (int)GUIConstant.ValidationFlag.Default)
                return;

            int iconWidth = 14, iconHeight = 14;
            // Example: a 40-pixel row header and a 22-pixel row place the 14-pixel icon 20 pixels
            // in from the row's left edge and 4 pixels down from its top.
            int circleX = e.RowBounds.X + LoopRevisionDataGridView.RowHeadersWidth / 2;
            int circleY = e.RowBounds.Y + (LoopRevisionDataGridView.Rows[e.RowIndex].Height - iconWidth) / 2;

            Rectangle r1 = new Rectangle(circleX, circleY, iconWidth, iconHeight);

            graph.DrawIcon(validationIcon[flag], r1);
        }

        #endregion

        /// <summary>
        /// The search is rerun only when results are already shown, reusing the current filter.
        /// </summary>
        private void checkShowLatest_CheckedChanged(object sender, EventArgs e)
        {
            // Rows.Count is 0 before the first search, so toggling the checkbox does nothing until
            // a search has been run.
            if (LoopsDataGridView.Rows.Count > 0)
            {
                Program.isProcessRunning = true;
                DisplaySearchResult();
                Program.isProcessRunning = false;
            }
        }

        /// <summary>
        /// Disposes the designer container, which owns searchCompleteTimer, before the base control
        /// is disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The order of the AddRange lists below must match LoopTableColumns and
        /// LoopRevisionReservationTableColumns.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            this.LoopsGroupBox = new System.Windows.Forms.GroupBox();
            this.LoopsScrollablePanel = new System.Windows.Forms.Panel();
            this.searchInProgressLabel = new System.Windows.Forms.Label();
            this.LoopsDataGridView = new System.Windows.Forms.DataGridView();
            this.panel2 = new System.Windows.Forms.Panel();
            this.checkShowLatest = new System.Windows.Forms.CheckBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.totalRecordCountLabel = new System.Windows.Forms.Label();
            this.LoopRevisionInfoGroupBox = new System.Windows.Forms.GroupBox();
            this.LoopRevisionDataGridView = new System.Windows.Forms.DataGridView();
            this.DisplayNonWiredLoopsCheckBox = new System.Windows.Forms.CheckBox();
            this.SaveLoopRequestStatusDialog = new System.Windows.Forms.SaveFileDialog();
            this.searchCompleteTimer = new System.Windows.Forms.Timer(this.components);
            this.LoopRevisionsStatusGroupBox = new System.Windows.Forms.GroupBox();
            this.ignoreWarningsCheckbox = new System.Windows.Forms.CheckBox();
            this.ImportButton = new System.Windows.Forms.Button();
            this.SubmitButton = new System.Windows.Forms.Button();
            this.CheckLoopRevisionsButton = new System.Windows.Forms.Button();
            this.ExportLoopRevisionStatusWindow = new System.Windows.Forms.Button();
            this.LoopRevisionStatusTextBox = new System.Windows.Forms.TextBox();
            this.SearchFilterGroupBox = new System.Windows.Forms.GroupBox();
            this.StopSearchButton = new System.Windows.Forms.Button();
            this.ApplyFilterButton = new System.Windows.Forms.Button();
            this.splitLoopRevision = new System.Windows.Forms.SplitContainer();
            this.DeleteRevisionBUttons = new DataGridViewDisableButtonColumn();
            this.SoftButtons = new DataGridViewButtonColumn();
            this.HardButtons = new DataGridViewButtonColumn();
            this.DetailButtons = new DataGridViewDisableButtonColumn();
            this.LoopName = new DataGridViewTextBoxColumn();
            this.RevisionNumber = new DataGridViewTextBoxColumn();
            this.Project = new DataGridViewTextBoxColumn();
            this.LoopID = new DataGridViewTextBoxColumn();
            this.SPIID = new DataGridViewTextBoxColumn();
            this.RevisionID = new DataGridViewTextBoxColumn();
            this.SPIIDRevIncrementCheck = new DataGridViewTextBoxColumn();
            this.Number = new DataGridViewTextBoxColumn();
            this.DeleteRow = new DataGridViewButtonColumn();
            this.LoopIDCol = new DataGridViewTextBoxColumn();
            this.LoopNameCol = new DataGridViewTextBoxColumn();
            this.UnitCol = new DataGridViewTextBoxColumn();
            this.RevNum = new DataGridViewTextBoxColumn();
            this.ProjectCol = new DataGridViewComboBoxColumn();
            this.JobNumber = new DataGridViewTextBoxColumn();
            this.IFCDate = new DataGridViewTextBoxColumn();
            this.ConstructionDate = new DataGridViewTextBoxColumn();
            this.AsBuiltDate = new DataGridViewTextBoxColumn();
            this.MELRADEXUser = new DataGridViewTextBoxColumn();
            this.Comment = new DataGridViewTextBoxColumn();
            this.imageFlag = new DataGridViewTextBoxColumn();
            this.LoopsGroupBox.SuspendLayout();
            this.LoopsScrollablePanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.LoopsDataGridView)).BeginInit();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.LoopRevisionInfoGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.LoopRevisionDataGridView)).BeginInit();
            this.LoopRevisionsStatusGroupBox.SuspendLayout();
            this.SearchFilterGroupBox.SuspendLayout();
            this.splitLoopRevision.Panel1.SuspendLayout();
            this.splitLoopRevision.Panel2.SuspendLayout();
            this.splitLoopRevision.SuspendLayout();
            this.SuspendLayout();
            // 
            // LoopsGroupBox
            // 
            this.LoopsGroupBox.Controls.Add(this.LoopsScrollablePanel);
            this.LoopsGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LoopsGroupBox.Location = new System.Drawing.Point(0, 0);
            this.LoopsGroupBox.Name = "LoopsGroupBox";
            this.LoopsGroupBox.Size = new System.Drawing.Size(565, 201);
            this.LoopsGroupBox.TabIndex = 0;
            this.LoopsGroupBox.TabStop = false;
            this.LoopsGroupBox.Text = "Loops - Wired Only";
            // 
            // LoopsScrollablePanel
            // 
            this.LoopsScrollablePanel.AutoScroll = true;
            this.LoopsScrollablePanel.Controls.Add(this.searchInProgressLabel);
            this.LoopsScrollablePanel.Controls.Add(this.LoopsDataGridView);
            this.LoopsScrollablePanel.Controls.Add(this.panel2);
            this.LoopsScrollablePanel.Controls.Add(this.panel1);
            this.LoopsScrollablePanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LoopsScrollablePanel.Location = new System.Drawing.Point(3, 16);
            this.LoopsScrollablePanel.Name = "LoopsScrollablePanel";
            this.LoopsScrollablePanel.Size = new System.Drawing.Size(559, 182);
            this.LoopsScrollablePanel.TabIndex = 0;
            // 
            // searchInProgressLabel
            // 
            this.searchInProgressLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top)));
            this.searchInProgressLabel.BackColor = System.Drawing.Color.SkyBlue;
            this.searchInProgressLabel.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.searchInProgressLabel.Image = global::TagCheckerTool.Properties.Resources.Loader2;
            this.searchInProgressLabel.Location = new System.Drawing.Point(254, 56);
            this.searchInProgressLabel.Name = "searchInProgressLabel";
            this.searchInProgressLabel.Size = new System.Drawing.Size(68, 68);
            this.searchInProgressLabel.TabIndex = 2;
            this.searchInProgressLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.searchInProgressLabel.Visible = false;
            // 
            // LoopsDataGridView
            // 
            this.LoopsDataGridView.AllowUserToAddRows = false;
            this.LoopsDataGridView.BackgroundColor = System.Drawing.Color.White;
            this.LoopsDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.LoopsDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.DeleteRevisionBUttons,
            this.SoftButtons,
            this.HardButtons,
            this.DetailButtons,
            this.LoopName,
            this.RevisionNumber,
            this.Project,
            this.LoopID,
            this.SPIID,
            this.RevisionID,
            this.SPIIDRevIncrementCheck});
            this.LoopsDataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LoopsDataGridView.Location = new System.Drawing.Point(0, 17);
            this.LoopsDataGridView.Name = "LoopsDataGridView";
            this.LoopsDataGridView.Size = new System.Drawing.Size(559, 143);
            this.LoopsDataGridView.TabIndex = 3;
            this.LoopsDataGridView.RowsAdded += new System.Windows.Forms.DataGridViewRowsAddedEventHandler(this.LoopsDataGridView_RowsAdded);
            this.LoopsDataGridView.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.LoopsDataGridView_CellClick);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.checkShowLatest);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(0, 160);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(559, 22);
            this.panel2.TabIndex = 5;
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
            this.panel1.Size = new System.Drawing.Size(559, 17);
            this.panel1.TabIndex = 4;
            // 
            // totalRecordCountLabel
            // 
            this.totalRecordCountLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.totalRecordCountLabel.Location = new System.Drawing.Point(0, 0);
            this.totalRecordCountLabel.Name = "totalRecordCountLabel";
            this.totalRecordCountLabel.Size = new System.Drawing.Size(559, 17);
            this.totalRecordCountLabel.TabIndex = 0;
            this.totalRecordCountLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LoopRevisionInfoGroupBox
            // 
            this.LoopRevisionInfoGroupBox.Controls.Add(this.LoopRevisionDataGridView);
            this.LoopRevisionInfoGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LoopRevisionInfoGroupBox.Location = new System.Drawing.Point(0, 0);
            this.LoopRevisionInfoGroupBox.Name = "LoopRevisionInfoGroupBox";
            this.LoopRevisionInfoGroupBox.Size = new System.Drawing.Size(565, 269);
            this.LoopRevisionInfoGroupBox.TabIndex = 1;
            this.LoopRevisionInfoGroupBox.TabStop = false;
            this.LoopRevisionInfoGroupBox.Text = "Loop Revisions";
            // 
            // LoopRevisionDataGridView
            // 
            this.LoopRevisionDataGridView.AllowUserToAddRows = false;
            this.LoopRevisionDataGridView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.LoopRevisionDataGridView.BackgroundColor = System.Drawing.Color.White;
            this.LoopRevisionDataGridView.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.EnableWithoutHeaderText;
            this.LoopRevisionDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.LoopRevisionDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Number,
            this.DeleteRow,
            this.LoopIDCol,
            this.LoopNameCol,
            this.UnitCol,
            this.RevNum,
            this.ProjectCol,
            this.JobNumber,
            this.IFCDate,
            this.ConstructionDate,
            this.AsBuiltDate,
            this.MELRADEXUser,
            this.Comment,
            this.imageFlag});
            this.LoopRevisionDataGridView.Location = new System.Drawing.Point(4, 16);
            this.LoopRevisionDataGridView.Name = "LoopRevisionDataGridView";
            this.LoopRevisionDataGridView.Size = new System.Drawing.Size(558, 237);
            this.LoopRevisionDataGridView.TabIndex = 5;
            this.LoopRevisionDataGridView.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.LoopRevisionDataGridView_CellValueChanged);
            this.LoopRevisionDataGridView.RowPostPaint += new System.Windows.Forms.DataGridViewRowPostPaintEventHandler(this.LoopRevisionDataGridView_RowPostPaint);
            this.LoopRevisionDataGridView.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.LoopRevisionDataGridView_CellValidating);
            this.LoopRevisionDataGridView.RowsAdded += new System.Windows.Forms.DataGridViewRowsAddedEventHandler(this.LoopRevisionDataGridView_RowsAdded);
            this.LoopRevisionDataGridView.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.LoopRevisionDataGridView_EditingControlShowing);
            this.LoopRevisionDataGridView.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.LoopRevisionDataGridView_DataError);
            this.LoopRevisionDataGridView.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.LoopRevisionDataGridView_CellContentClick);
            // 
            // DisplayNonWiredLoopsCheckBox
            // 
            this.DisplayNonWiredLoopsCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.DisplayNonWiredLoopsCheckBox.AutoSize = true;
            this.DisplayNonWiredLoopsCheckBox.Location = new System.Drawing.Point(7, 420);
            this.DisplayNonWiredLoopsCheckBox.Name = "DisplayNonWiredLoopsCheckBox";
            this.DisplayNonWiredLoopsCheckBox.Size = new System.Drawing.Size(146, 17);
            this.DisplayNonWiredLoopsCheckBox.TabIndex = 4;
            this.DisplayNonWiredLoopsCheckBox.Text = "Display Non-Wired Loops";
            this.DisplayNonWiredLoopsCheckBox.UseVisualStyleBackColor = true;
            this.DisplayNonWiredLoopsCheckBox.CheckedChanged += new System.EventHandler(this.DisplayNonWiredLoopsCheckBox_CheckedChanged);
            // 
            // SaveLoopRequestStatusDialog
            // 
            this.SaveLoopRequestStatusDialog.Filter = "Plain Text | *.txt";
            // 
            // searchCompleteTimer
            // 
            this.searchCompleteTimer.Tick += new System.EventHandler(this.searchCompleteTimer_Tick);
            // 
            // LoopRevisionsStatusGroupBox
            // 
            this.LoopRevisionsStatusGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.LoopRevisionsStatusGroupBox.Controls.Add(this.ignoreWarningsCheckbox);
            this.LoopRevisionsStatusGroupBox.Controls.Add(this.ImportButton);
            this.LoopRevisionsStatusGroupBox.Controls.Add(this.SubmitButton);
            this.LoopRevisionsStatusGroupBox.Controls.Add(this.CheckLoopRevisionsButton);
            this.LoopRevisionsStatusGroupBox.Controls.Add(this.ExportLoopRevisionStatusWindow);
            this.LoopRevisionsStatusGroupBox.Controls.Add(this.LoopRevisionStatusTextBox);
            this.LoopRevisionsStatusGroupBox.Location = new System.Drawing.Point(3, 480);
            this.LoopRevisionsStatusGroupBox.Name = "LoopRevisionsStatusGroupBox";
            this.LoopRevisionsStatusGroupBox.Size = new System.Drawing.Size(781, 151);
            this.LoopRevisionsStatusGroupBox.TabIndex = 7;
            this.LoopRevisionsStatusGroupBox.TabStop = false;
            this.LoopRevisionsStatusGroupBox.Text = "Loop Revision Status";
            // 
            // ignoreWarningsCheckbox
            // 
            this.ignoreWarningsCheckbox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ignoreWarningsCheckbox.AutoSize = true;
            this.ignoreWarningsCheckbox.Location = new System.Drawing.Point(675, 129);
            this.ignoreWarningsCheckbox.Name = "ignoreWarningsCheckbox";
            this.ignoreWarningsCheckbox.Size = new System.Drawing.Size(104, 17);
            this.ignoreWarningsCheckbox.TabIndex = 11;
            this.ignoreWarningsCheckbox.Text = "Ignore Warnings";
            this.ignoreWarningsCheckbox.UseVisualStyleBackColor = true;
            // 
            // ImportButton
            // 
            this.ImportButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ImportButton.Location = new System.Drawing.Point(619, 73);
            this.ImportButton.Name = "ImportButton";
            this.ImportButton.Size = new System.Drawing.Size(156, 25);
            this.ImportButton.TabIndex = 10;
            this.ImportButton.Text = "Import Loop Rev";
            this.ImportButton.UseVisualStyleBackColor = true;
            this.ImportButton.Click += new System.EventHandler(this.ImportButton_Click);
            // 
            // SubmitButton
            // 
            this.SubmitButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.SubmitButton.Enabled = false;
            this.SubmitButton.Location = new System.Drawing.Point(619, 44);
            this.SubmitButton.Name = "SubmitButton";
            this.SubmitButton.Size = new System.Drawing.Size(156, 25);
            this.SubmitButton.TabIndex = 9;
            this.SubmitButton.Text = "Submit Verified Loop Revs";
            this.SubmitButton.UseVisualStyleBackColor = true;
            this.SubmitButton.Click += new System.EventHandler(this.SubmitButton_Click);
            // 
            // CheckLoopRevisionsButton
            // 
            this.CheckLoopRevisionsButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.CheckLoopRevisionsButton.Location = new System.Drawing.Point(619, 15);
            this.CheckLoopRevisionsButton.Name = "CheckLoopRevisionsButton";
            this.CheckLoopRevisionsButton.Size = new System.Drawing.Size(156, 25);
            this.CheckLoopRevisionsButton.TabIndex = 8;
            this.CheckLoopRevisionsButton.Text = "Validate Revs";
            this.CheckLoopRevisionsButton.UseVisualStyleBackColor = true;
            this.CheckLoopRevisionsButton.Click += new System.EventHandler(this.CheckLoopRevisionsButton_Click);
            // 
            // ExportLoopRevisionStatusWindow
            // 
            this.ExportLoopRevisionStatusWindow.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ExportLoopRevisionStatusWindow.Location = new System.Drawing.Point(619, 102);
            this.ExportLoopRevisionStatusWindow.Name = "ExportLoopRevisionStatusWindow";
            this.ExportLoopRevisionStatusWindow.Size = new System.Drawing.Size(156, 25);
            this.ExportLoopRevisionStatusWindow.TabIndex = 7;
            this.ExportLoopRevisionStatusWindow.Text = "Export Status";
            this.ExportLoopRevisionStatusWindow.UseVisualStyleBackColor = true;
            this.ExportLoopRevisionStatusWindow.Click += new System.EventHandler(this.SaveRequestStatusButton_Click);
            // 
            // LoopRevisionStatusTextBox
            // 
            this.LoopRevisionStatusTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.LoopRevisionStatusTextBox.Location = new System.Drawing.Point(3, 16);
            this.LoopRevisionStatusTextBox.Multiline = true;
            this.LoopRevisionStatusTextBox.Name = "LoopRevisionStatusTextBox";
            this.LoopRevisionStatusTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.LoopRevisionStatusTextBox.Size = new System.Drawing.Size(610, 132);
            this.LoopRevisionStatusTextBox.TabIndex = 0;
            // 
            // SearchFilterGroupBox
            // 
            this.SearchFilterGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.SearchFilterGroupBox.Controls.Add(this.StopSearchButton);
            this.SearchFilterGroupBox.Controls.Add(this.DisplayNonWiredLoopsCheckBox);
            this.SearchFilterGroupBox.Controls.Add(this.ApplyFilterButton);
            this.SearchFilterGroupBox.Location = new System.Drawing.Point(568, 0);
            this.SearchFilterGroupBox.Name = "SearchFilterGroupBox";
            this.SearchFilterGroupBox.Size = new System.Drawing.Size(216, 474);
            this.SearchFilterGroupBox.TabIndex = 8;
            this.SearchFilterGroupBox.TabStop = false;
            this.SearchFilterGroupBox.Text = "Search Filter";
            // 
            // StopSearchButton
            // 
            this.StopSearchButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.StopSearchButton.Location = new System.Drawing.Point(110, 443);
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
            this.ApplyFilterButton.Location = new System.Drawing.Point(6, 443);
            this.ApplyFilterButton.Name = "ApplyFilterButton";
            this.ApplyFilterButton.Size = new System.Drawing.Size(100, 25);
            this.ApplyFilterButton.TabIndex = 10;
            this.ApplyFilterButton.Text = "Run Search";
            this.ApplyFilterButton.UseVisualStyleBackColor = true;
            this.ApplyFilterButton.Click += new System.EventHandler(this.ApplyFilterButton_Click);
            // 
            // splitLoopRevision
            // 
            this.splitLoopRevision.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.splitLoopRevision.Location = new System.Drawing.Point(0, 0);
            this.splitLoopRevision.Name = "splitLoopRevision";
            this.splitLoopRevision.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitLoopRevision.Panel1
            // 
            this.splitLoopRevision.Panel1.Controls.Add(this.LoopsGroupBox);
            // 
            // splitLoopRevision.Panel2
            // 
            this.splitLoopRevision.Panel2.Controls.Add(this.LoopRevisionInfoGroupBox);
            this.splitLoopRevision.Size = new System.Drawing.Size(565, 474);
            this.splitLoopRevision.SplitterDistance = 201;
            this.splitLoopRevision.TabIndex = 9;
            // 
            // DeleteRevisionBUttons
            // 
            this.DeleteRevisionBUttons.FillWeight = 5F;
            this.DeleteRevisionBUttons.HeaderText = "";
            this.DeleteRevisionBUttons.MinimumWidth = 55;
            this.DeleteRevisionBUttons.Name = "DeleteRevisionButtons";
            this.DeleteRevisionBUttons.Width = 55;
            // 
            // SoftButtons
            // 
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.NullValue = "Soft";
            this.SoftButtons.DefaultCellStyle = dataGridViewCellStyle2;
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
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle3.NullValue = "Hard";
            this.HardButtons.DefaultCellStyle = dataGridViewCellStyle3;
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
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle4.NullValue = "Details";
            this.DetailButtons.DefaultCellStyle = dataGridViewCellStyle4;
            this.DetailButtons.FillWeight = 10F;
            this.DetailButtons.HeaderText = "";
            this.DetailButtons.MinimumWidth = 55;
            this.DetailButtons.Name = "DetailButtons";
            this.DetailButtons.ReadOnly = true;
            this.DetailButtons.Text = "Details";
            this.DetailButtons.UseColumnTextForButtonValue = true;
            this.DetailButtons.Width = 55;
            // 
            // LoopName
            // 
            this.LoopName.FillWeight = 40F;
            this.LoopName.HeaderText = "Loop Name";
            this.LoopName.Name = "LoopName";
            this.LoopName.ReadOnly = true;
            this.LoopName.Width = 254;
            // 
            // RevisionNumber
            // 
            this.RevisionNumber.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.RevisionNumber.FillWeight = 10F;
            this.RevisionNumber.HeaderText = "Rev #";
            this.RevisionNumber.Name = "RevisionNumber";
            this.RevisionNumber.ToolTipText = "Revision Number";
            // 
            // Project
            // 
            this.Project.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Project.FillWeight = 40F;
            this.Project.HeaderText = "Project";
            this.Project.Name = "Project";
            this.Project.ReadOnly = true;
            // 
            // LoopID
            // 
            this.LoopID.HeaderText = "LoopID";
            this.LoopID.Name = "LoopID";
            this.LoopID.ReadOnly = true;
            this.LoopID.Visible = false;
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
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.NullValue = "Delete";
            this.DeleteRow.DefaultCellStyle = dataGridViewCellStyle1;
            this.DeleteRow.FillWeight = 20F;
            this.DeleteRow.HeaderText = "";
            this.DeleteRow.Name = "DeleteRow";
            this.DeleteRow.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.DeleteRow.Text = "";
            this.DeleteRow.Width = 45;
            // 
            // LoopIDCol
            // 
            this.LoopIDCol.HeaderText = "Loop ID";
            this.LoopIDCol.Name = "LoopIDCol";
            this.LoopIDCol.ReadOnly = true;
            this.LoopIDCol.Visible = false;
            // 
            // LoopNameCol
            // 
            this.LoopNameCol.FillWeight = 50F;
            this.LoopNameCol.HeaderText = "Loop Name";
            this.LoopNameCol.Name = "LoopNameCol";
            this.LoopNameCol.ReadOnly = true;
            this.LoopNameCol.ToolTipText = "Loop Name";
            this.LoopNameCol.Width = 90;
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
            // MELRADEXUser
            // 
            this.MELRADEXUser.FillWeight = 30F;
            this.MELRADEXUser.HeaderText = "Requestor";
            this.MELRADEXUser.MinimumWidth = 70;
            this.MELRADEXUser.Name = "MELRADEXUser";
            this.MELRADEXUser.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.MELRADEXUser.ToolTipText = "Requestor";
            this.MELRADEXUser.Width = 70;
            // 
            // Comment
            // 
            this.Comment.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Comment.FillWeight = 30F;
            this.Comment.HeaderText = "Comment (optional)";
            this.Comment.MinimumWidth = 90;
            this.Comment.Name = "Comment";
            this.Comment.ToolTipText = "Comment";
            // 
            // imageFlag
            // 
            this.imageFlag.HeaderText = "Image Flag";
            this.imageFlag.Name = "imageFlag";
            this.imageFlag.Visible = false;
            // 
            // LoopRevisionManagmentUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.SearchFilterGroupBox);
            this.Controls.Add(this.LoopRevisionsStatusGroupBox);
            this.Controls.Add(this.splitLoopRevision);
            this.Name = "LoopRevisionManagmentUserControl";
            this.Size = new System.Drawing.Size(787, 629);
            this.Resize += new System.EventHandler(this.LoopRevisionManagmentUserControl_Resize);
            this.LoopsGroupBox.ResumeLayout(false);
            this.LoopsScrollablePanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.LoopsDataGridView)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.LoopRevisionInfoGroupBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.LoopRevisionDataGridView)).EndInit();
            this.LoopRevisionsStatusGroupBox.ResumeLayout(false);
            this.LoopRevisionsStatusGroupBox.PerformLayout();
            this.SearchFilterGroupBox.ResumeLayout(false);
            this.SearchFilterGroupBox.PerformLayout();
            this.splitLoopRevision.Panel1.ResumeLayout(false);
            this.splitLoopRevision.Panel2.ResumeLayout(false);
            this.splitLoopRevision.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
