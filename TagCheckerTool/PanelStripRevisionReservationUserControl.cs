/*
 * Lets a user search stored panels and strips, queue revision reservations for them in an editable
 * grid, and submit those reservations to the database. A search runs on a background thread
 * (runSearch), which fills searchResults and then sets searchComplete. Meanwhile
 * searchCompleteTimer on the UI thread polls that flag, shows a progress label, and copies the
 * results into PanelStripDataGridView. Clicking a Soft or Hard cell, or a "Book All" header, calls
 * addRev, which appends a reservation row with a suggested revision number and the project's
 * dates. SubmitButton_Click walks the reservation rows in order: it resolves the panel, then the
 * strip, then the requestor, adds the revision, and removes each row that succeeds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Drawing;
using BeaconRCM;


namespace TagCheckerTool
{
    public partial class PanelStripRevisionReservationUserControl : BaseUserControl
    {
        /// <summary>
        /// Member names match the Name of each reservation grid column, so ToString() is used as
        /// the column key. Member order matches column order, which lets
        /// pasteToolStripMenuItem_Click cast a member to int and compare it with a cell's
        /// ColumnIndex. Adding or moving a column requires changing both.
        /// </summary>
        private enum PanelStripRevisionReservationTableColumns
        {
            Number, DeleteRow,
            PanelNameCol, StripNameCol, RevNum, Category, JobNumber,
            ProjectCol, IFCDate, ConstructionDate, AsBuiltDate, MELRADEXUser,
            Comment, melradexPanelID, melradexStripID, imageFlag
        };

        /// <summary>
        /// Uses the same name-and-order mapping for the search results grid. runSearch builds each
        /// result row as a nine-item array in this order, and PanelStripDataGridView_CellClick
        /// tests column indexes 0, 1 and 2 for the three buttons.
        /// </summary>
        private enum PanelStripTableColumns
        {
            SoftButton, HardButton, DetailsButton,
            PanelName, StripName, Project, Revisions, PanelID, StripID
        };

        /// <summary>
        /// With false, initializeDatesInFilter hides the date pickers and sets them to their widest
        /// range, so runSearch passes an unbounded date window to the search filter.
        /// </summary>
        private const bool USE_DATE_IN_FILTERS = false;

        /// <summary>
        /// Shared between runSearch on the worker thread, which fills it and passes it to
        /// SearchAll, and searchCompleteTimer_Tick, which passes it to getRecordCountMessagePanel.
        /// The constructor sets its MaxCount.
        /// </summary>
        private BeaconRCM.SearchFilterPanel panelSearchFilter = new BeaconRCM.SearchFilterPanel();
        private BeaconRCM.ProjectInformation project = null;
        /// <summary>
        /// project and panelFilterType are captured on the UI thread in DisplaySearchResult before
        /// the worker starts. The worker then passes them to runSearch as arguments.
        /// </summary>
        private string panelFilterType = "";

        /// <summary>
        /// Holds one icon per validation flag value. RowPostPaint indexes this array with the
        /// integer flag stored in a row's hidden imageFlag cell.
        /// </summary>
        private Icon[] validationIcon = new Icon[3];

        /// <summary>
        /// Holds whichever background thread was last started, either a search or a bulk booking.
        /// Each place that starts one first aborts a live thread held here.
        /// </summary>
        private Thread displaySearchResultWorker = null;
        /// <summary>
        /// searchComplete is set false before a worker starts and true when it finishes; the timer
        /// stops only once it reads true. displayDataFromSearch tells the timer whether to rebuild
        /// the results grid from searchResults. waitCount counts timer ticks for the progress
        /// display.
        /// </summary>
        private bool searchComplete = false;
        private bool displayDataFromSearch = true;
        private int waitCount = 0;

        /// <summary>
        /// DisplaySearchResult replaces this with a new list before each search worker starts.
        /// runSearch appends one object array to it per matching strip.
        /// </summary>
        private ArrayList searchResults;

        /// <summary>
        /// Set by Copy and read by Paste. It stays null until the first copy, and Paste does
        /// nothing while it is null.
        /// </summary>
        DataGridViewSelectedCellCollection copiedCells = null;

        public PanelStripRevisionReservationUserControl()
        {
            // InitializeComponent must run first, because every later step reads the
            // designer-created grids and combo boxes.
            InitializeComponent();
            setUpToolTips();
            this.Dock = DockStyle.Fill;
            // Caps the record count the search filter asks for. The record count message later
            // comes from the same filter object.
            panelSearchFilter.MaxCount = 100;
            // Fills the reservation grid's Project column once. If the lookup throws, the
            // exception is swallowed and the list keeps whatever had been added by then.
            PopulateProjectDropdown();
            populateSearchFilter();
            addSettingsControl("PanelStripRevReq", PanelStripRevReqDataGridView);
            addSettingsControl("PanelStrip", PanelStripDataGridView);
            // Passing the constant (false) hides the date fields and widens their range; see
            // USE_DATE_IN_FILTERS.
            initializeDatesInFilter(USE_DATE_IN_FILTERS);
            // Must run before any row is painted, because RowPostPaint draws from validationIcon.
            GUIUtility.PopulateImageArray(ref validationIcon);
            GUIUtility.ResetLoopReservationImageFlag(this.PanelStripRevReqDataGridView);
        }

        /// <summary>
        /// Shows or hides the two date pickers and their labels together and picks their starting
        /// values.
        /// </summary>
        private void initializeDatesInFilter(bool useDates)
        {
            StartDateFilterdateTimePicker.Visible = useDates;
            EndDateFilterDateTimePicker.Visible = useDates;
            StartDateFilterLabel.Visible = useDates;
            EndDateFilterLabel.Visible = useDates;

            if (!useDates)
            {
                // Setting MinDate to MaxDate makes the date filter cover every date the pickers
                // allow, so hidden pickers do not narrow the search.
                StartDateFilterdateTimePicker.Value = StartDateFilterdateTimePicker.MinDate;
                EndDateFilterDateTimePicker.Value = EndDateFilterDateTimePicker.MaxDate;
            }
            else
            {
                // When the dates are shown, both start on today, giving a one-day window until the
                // user changes them.
                StartDateFilterdateTimePicker.Value = DateTime.Now;
                EndDateFilterDateTimePicker.Value = DateTime.Now;
            }
        }

        private void PopulateRequestorDropDown()
        {
            DataGridViewComboBoxColumn melradexUser =
                (DataGridViewComboBoxColumn)this.PanelStripRevReqDataGridView
                    .Columns[PanelStripRevisionReservationTableColumns.MELRADEXUser.ToString()];
            melradexUser.Items.Clear();
            
            try
            {
                IList<MELRADEXUser> userList = DatabaseUtility.GetMELRADEXUsers();
                foreach (MELRADEXUser user in userList)
                {
                    melradexUser.Items.Add(user.IntoolsUserName);
                }
            }
            catch
            { }
        }

        /// <summary>
        /// Fills the Project combo column offered in each reservation row with project names from
        /// the MELRADEX database.
        /// </summary>
        private void PopulateProjectDropdown()
        {
            DataGridViewComboBoxColumn projectList =
                (DataGridViewComboBoxColumn)this.PanelStripRevReqDataGridView
                    .Columns[PanelStripRevisionReservationTableColumns.ProjectCol.ToString()];
            projectList.Items.Clear();

            try
            {
                ArrayList projectFromMELRADEXDatabase = MELRADEXDatabaseInterface.GetMELRADEXProjects();
                foreach (ProjectInformation project in projectFromMELRADEXDatabase)
                {
                    // "As-Built" is matched case-insensitively and inserted at index 0, so it
                    // heads the list wherever it appeared in the database results. All other names
                    // keep their database order.
                    if (project.ProjectName.Equals("As-Built", StringComparison.InvariantCultureIgnoreCase))
                    {
                        projectList.Items.Insert(0, project.ProjectName);
                    }
                    else
                    {
                        projectList.Items.Add(project.ProjectName);
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Rows.Add(1) returns the new row's index. Adding the row raises RowsAdded, which numbers
        /// it before this method returns.
        /// </summary>
        private DataGridViewRow addNewBlankRow()
        {
            int index = this.PanelStripRevReqDataGridView.Rows.Add(1);
            return this.PanelStripRevReqDataGridView.Rows[index];
        }

        private void updateRowNumbers()
        {
            int rowNumber = 1;
            foreach (DataGridViewRow row in this.PanelStripRevReqDataGridView.Rows)
            {
                row.Cells[PanelStripRevisionReservationTableColumns.Number.ToString()].Value = rowNumber;
                rowNumber++;
            }
        }

        /// <summary>
        /// Sets up both filter combo boxes. The project box holds ProjectInformation objects and
        /// starts with a synthetic "All Projects" entry.
        /// </summary>
        private void populateSearchFilter()
        {
            ProjectFilterComboBox.Items.Clear();
            ArrayList projectFromDatabase = MELRADEXDatabaseInterface.GetMELRADEXProjects();
            ProjectInformation allProject = new ProjectInformation();
            // Both IDs are -1, so runSearch reads negative values for both and lets every project
            // pass its project check.
            allProject.MELRADEXProjectID = -1;
            allProject.ID = -1;
            allProject.ProjectName = "All Projects";
            ProjectFilterComboBox.Items.Add(allProject);
            ProjectFilterComboBox.Items.AddRange(projectFromDatabase.ToArray());

            if (ProjectFilterComboBox.Items.Count > 0)
            {
                ProjectFilterComboBox.SelectedIndex = 0;
            }

            if (ProjectFilterComboBox.Items.Count > 0)
            {
                ProjectFilterComboBox.SelectedIndex = 0;
            }
            // runSearch compares these three strings exactly with CompareTo, so renaming one here
            // changes which filter branch runs.
            PanelFilterComboBox.Items.Add("Both");
            PanelFilterComboBox.Items.Add("Non-Reserved");
            PanelFilterComboBox.Items.Add("Reserved");
            PanelFilterComboBox.SelectedIndex = 0;
        }

        /// <summary>
        /// Fills the three date cells of a reservation row from the named project. It runs when the
        /// user picks a different project in that row's Project dropdown.
        /// </summary>
        private void PopulateDates(System.Windows.Forms.DataGridViewRow row, string projectName)
        {
            // Today's date is the fallback for all three dates when the project information lookup
            // returns null.
            DateTime ifcDate = DateTime.Now;
            DateTime constructionDate = DateTime.Now;
            DateTime asbuiltDate = DateTime.Now;

            int beaconProjectId = MELRADEXDatabaseInterface.GetProjectID(projectName);
            ProjectInformation projInfo = InformationUtility.GetProjectInformation(beaconProjectId);

            if (projInfo != null)
            {
                ifcDate = projInfo.EngineeringEndDate;
                constructionDate = projInfo.ConstructionDate;
                asbuiltDate = projInfo.AsBuiltDate;
            }

            // The "MMM dd, yyyy" text is what buildStripRevisionObject and SubmitButton_Click
            // later parse back into DateTime values, for example "Mar 05, 2021".
            row.Cells[PanelStripRevisionReservationTableColumns.IFCDate.ToString()].Value = ifcDate.ToString("MMM dd, yyyy");
            row.Cells[PanelStripRevisionReservationTableColumns.ConstructionDate.ToString()].Value = constructionDate.ToString("MMM dd, yyyy");
            row.Cells[PanelStripRevisionReservationTableColumns.AsBuiltDate.ToString()].Value = asbuiltDate.ToString("MMM dd, yyyy");
        }

        /// <summary>
        /// Creates one ToolTip shared by five controls. Its delays are in milliseconds: it appears
        /// after one second and stays for five.
        /// </summary>
        private void setUpToolTips()
        {
            ToolTip filterToolTip = new ToolTip();
            filterToolTip.AutoPopDelay = 5000;
            filterToolTip.InitialDelay = 1000;
            filterToolTip.ReshowDelay = 1000;
            filterToolTip.ShowAlways = true;

            filterToolTip.SetToolTip(PanelStripGroupBox, "RCM stored Panels/Strips");
            filterToolTip.SetToolTip(PanelStripRevisionReservationInfoGroupBox, "Panel/Strip name reservation requests");
            filterToolTip.SetToolTip(PanelStripRequestStatusGroupBox, "Panel/Strip Request Status display");
            filterToolTip.SetToolTip(ExportPanelStripRequestStatusWindow, "Export status window messages");
            filterToolTip.SetToolTip(SubmitButton, "Submit all Panel/Strip name reservation requests");
        }

        /// <summary>
        /// Writes the status box text to the file chosen in the save dialog, whose filter allows
        /// .txt files. Program.isProcessRunning is set while the modal dialog is open and cleared
        /// afterwards, whether or not a file was chosen.
        /// </summary>
        private void ExportPanelStripRequestStatusWindow_Click(object sender, EventArgs e)
        {
            Program.isProcessRunning = true;
            DialogResult result = SavePanelStripRequestStatusDialog.ShowDialog();
            if (result == DialogResult.OK)
            {
                string fileName = SavePanelStripRequestStatusDialog.FileName;
                StreamWriter writer = new StreamWriter(fileName);
                writer.Write(this.PanelStripRequestStatusTextBox.Text);
                writer.Flush();
                writer.Close();
            }
            Program.isProcessRunning = false;
        }

        /// <summary>
        /// Processes every reservation row in grid order. Each failure appends a message, flags the
        /// row, turns its text black and moves on, so one bad row does not stop the rest. Invalid
        /// or unavailable names get the Error flag; data and database failures get Warning.
        /// </summary>
        private void SubmitButton_Click(object sender, EventArgs e)
        {
            Program.isProcessRunning = true;
            // The status text is cleared first, so it shows only messages from this run.
            this.PanelStripRequestStatusTextBox.Text = "";

            // Successful rows are collected here and removed after the loop, because removing rows
            // from the Rows collection while foreach walks it would break the enumeration.
            ArrayList rowTobeDeleted = new ArrayList();


            foreach (DataGridViewRow row in this.PanelStripRevReqDataGridView.Rows)
            {
                // Every row starts with white text. Failed rows are set back to black below, and
                // successful rows are removed.
                row.DefaultCellStyle.ForeColor = Color.White;
                // Rows missing a panel name, strip name or revision number are skipped without a
                // message and stay in the grid.
                if (RowIsEmpty(row))
                {
                    continue;
                }

                // These casts need int values in the cells. RowsAdded stores an int in Number, and
                // addRev stores the two hidden IDs as ints.
                int rownumber = (int)row.Cells[PanelStripRevisionReservationTableColumns.Number.ToString()].Value;

                int melradexPanelId = (int)row.Cells[PanelStripRevisionReservationTableColumns.melradexPanelID.ToString()].Value;
                int melradexStripId = (int)row.Cells[PanelStripRevisionReservationTableColumns.melradexStripID.ToString()].Value;
                DateTime csDate;
                // The construction date becomes ForecastedImplementation on both the panel and the
                // strip. A row with a blank date cell, as left when addRev could not load project
                // information, fails here before anything is written.
                if (!DateTime.TryParse((string)row.Cells[PanelStripRevisionReservationTableColumns.ConstructionDate.ToString()].Value, out csDate))
                {
                    PanelStripRequestStatusTextBox.AppendText("( Row " + rownumber + " ) FAILED - There was an error with the strip data (check the Date fields).\r\n");
                    GUIUtility.SetDataGridImageFlag(row, GUIConstant.ValidationFlag.Warning);
                    row.DefaultCellStyle.ForeColor = Color.Black;
                    continue;
                }

                // The panel is fetched by its MELRADEX ID. A PanelID of 0 or less below means it
                // is not yet stored in Beacon.
                WiringPanel panel = InformationUtility.getPanelByMelradexID(melradexPanelId);
                string prefix = "( Row " + rownumber + " )";

                panel.ApprovedDate = DateTime.Now;
                panel.LastEdit = DateTime.Now;
                panel.ForecastedImplementation = csDate;

                string msg = prefix + " Panel " + panel.PanelName;

                PanelStripRequestStatusTextBox.AppendText(msg + " not found in Beacon, adding it.\r\n");

                // With "Ignore Warnings" unchecked, the panel name must pass the validity check,
                // and a not-yet-stored panel's name must also be available, before AddPanel runs.
                // With it checked, both checks are skipped and AddPanelQuery is used instead.
                if (!this.ignoreWarningsCheckbox.Checked)
                {
                    if (!DatabaseUtility.PanelNameIsValid(panel.PanelName))
                    {
                        PanelStripRequestStatusTextBox.AppendText(msg + " FAILED - Invalid Panel Name.\r\n");
                        GUIUtility.SetDataGridImageFlag(row, GUIConstant.ValidationFlag.Error);
                        row.DefaultCellStyle.ForeColor = Color.Black;
                        continue;
                    }

                    // The availability check applies only to panels not yet stored. An existing
                    // panel is reused as it is.
                    if (panel.PanelID <= 0 && !DatabaseUtility.PanelNameIsAvailable(panel.PanelName))
                    {
                        PanelStripRequestStatusTextBox.AppendText(msg + " FAILED - Panel name is not available.\r\n");
                        GUIUtility.SetDataGridImageFlag(row, GUIConstant.ValidationFlag.Error);
                        row.DefaultCellStyle.ForeColor = Color.Black;
                        continue;
                    }
                    try
                    {
                        if (panel.PanelID <= 0)
                        {
                            DatabaseUtility.AddPanel(panel);
                            // The panel is reloaded by its MELRADEX ID to pick up the PanelID assigned
                            // on insert. The strip below is linked through that ID.
                            panel = InformationUtility.getPanelByMelradexID(panel.MELRADEXPanelID);
                        }
                    }
                    catch (Exception exc)
                    {
                        PanelStripRequestStatusTextBox.AppendText(msg + " - An Error has occured while adding the panel, please contact the administrator.\r\n");
                        BeaconLogger
                            .post("PanelStripRevisionReservationUserControl::SubmitButton_Click::Panel Add - " + exc.Message);
                        GUIUtility.SetDataGridImageFlag(row, GUIConstant.ValidationFlag.Warning);
                        row.DefaultCellStyle.ForeColor = Color.Black;
                        continue;
                    }
                }
                else
                {
                    try
                    {
                        if (panel.PanelID <= 0)
                        {
                            DatabaseUtility.AddPanelQuery(panel);
                            // Reloads the panel for the same reason as in the checked branch: the
                            // strip below needs the stored PanelID.
                            panel = InformationUtility.getPanelByMelradexID(panel.MELRADEXPanelID);
                        }
                    }
                    catch (Exception exc)
                    {
                        PanelStripRequestStatusTextBox.AppendText(msg + " - An Error has occured while adding the panel, please contact the administrator.\r\n");
                        BeaconLogger
                            .post("PanelStripRevisionReservationUserControl::SubmitButton_Click (Ignore Warning)::Panel Add - " + exc.Message);
                        GUIUtility.SetDataGridImageFlag(row, GUIConstant.ValidationFlag.Warning);
                        row.DefaultCellStyle.ForeColor = Color.Black;
                        continue;
                    }
                }


                // Links the strip to the panel resolved above, so a newly added panel must already
                // carry its assigned PanelID here.
                Strip strip = InformationUtility.getStripByMelradexID(melradexStripId);
                strip.ApprovedDate = DateTime.Now;
                strip.LastEdit = DateTime.Now;
                strip.ForecastedImplementation = csDate;
                strip.PanelID = panel.PanelID;



                string stripSpecificMessageString = prefix + " Strip " + strip.StripName;
                PanelStripRequestStatusTextBox.AppendText(stripSpecificMessageString + " not found in Beacon, adding it.\r\n");

                // Follows the same pattern as the panel. With warnings on, the strip name validity
                // check runs before AddStrip; with them ignored, AddStripQuery runs with no check.
                // A strip with StripID above 0 is not added again.
                if (!this.ignoreWarningsCheckbox.Checked)
                {
                    if (!DatabaseUtility.StripNameIsValid(strip.StripName))
                    {
                        PanelStripRequestStatusTextBox.AppendText(stripSpecificMessageString + " FAILED - Invalid Strip Name.\r\n");
                        GUIUtility.SetDataGridImageFlag(row, GUIConstant.ValidationFlag.Error);
                        row.DefaultCellStyle.ForeColor = Color.Black;
                        continue;
                    }
                    try
                    {
                        if (strip.StripID <= 0)
                        {
                            DatabaseUtility.AddStrip(strip);
                            // Reloading by MELRADEX strip ID picks up the StripID that the
                            // revision is linked to below.
                            strip = InformationUtility.getStripByMelradexID(melradexStripId);
                        }
                    }
                    catch (Exception exc)
                    {
                        PanelStripRequestStatusTextBox.AppendText(stripSpecificMessageString + " - An Error has occured while adding the strip, please contact the administrator.\r\n");
                        BeaconLogger
                            .post("PanelStripRevisionReservationUserControl::SubmitButton_Click::Strip Add - " + exc.Message);
                        GUIUtility.SetDataGridImageFlag(row, GUIConstant.ValidationFlag.Warning);
                        row.DefaultCellStyle.ForeColor = Color.Black;
                        continue;
                    }
                }
                else
                {

                    try
                    {
                        if (strip.StripID <= 0)
                        {
                            DatabaseUtility.AddStripQuery(strip);
                            strip = InformationUtility.getStripByMelradexID(melradexStripId);
                        }
                    }
                    catch (Exception exc)
                    {
                        PanelStripRequestStatusTextBox.AppendText(stripSpecificMessageString + " - An Error has occured while adding the strip, please contact the administrator.\r\n");
                        BeaconLogger
                            .post("PanelStripRevisionReservationUserControl::SubmitButton_Click (ignore warning)::Strip Add - " + exc.Message);
                        GUIUtility.SetDataGridImageFlag(row, GUIConstant.ValidationFlag.Warning);
                        row.DefaultCellStyle.ForeColor = Color.Black;
                        continue;
                    }
                }

                // A null result means one of the three date cells would not parse; see
                // buildStripRevisionObject.
                StripRevision revision = buildStripRevisionObject(row);

                if (revision == null)
                {
                    PanelStripRequestStatusTextBox.AppendText(prefix + " FAILED - There was an error with the strip data (check the Date fields).\r\n");
                    GUIUtility.SetDataGridImageFlag(row, GUIConstant.ValidationFlag.Warning);
                    row.DefaultCellStyle.ForeColor = Color.Black;
                    continue;
                }
                else
                {
                    revision.ApprovedDate = DateTime.Now;
                    revision.LastEdit = DateTime.Now;
                    revision.StripID = strip.StripID;
                    // JobNumber is never null here, because buildStripRevisionObject falls back to
                    // an empty string. An empty job number fails this check.
                    if (revision.JobNumber.Length == 0)
                    {
                        PanelStripRequestStatusTextBox.AppendText(prefix +" FAILED - Please specify a Job Number.\r\n");
                        GUIUtility.SetDataGridImageFlag(row, GUIConstant.ValidationFlag.Warning);
                        row.DefaultCellStyle.ForeColor = Color.Black;
                        continue;
                    }
                    string revisionName = (string)row.Cells[PanelStripRevisionReservationTableColumns.RevNum.ToString()].Value;
                    string addinfo = "( Row " + rownumber + " ) Strip " + strip.StripName + " Rev # " + revisionName;

                    PanelStripRequestStatusTextBox.AppendText("Adding " + addinfo + ".\r\n");

                    // A null requestor cell makes Trim throw. The exception is caught and user
                    // stays empty, so the row fails the check below.
                    String user = "";
                    try
                    {
                        user = ((string)row.Cells[PanelStripRevisionReservationTableColumns.MELRADEXUser.ToString()].Value).Trim();
                    }
                    catch
                    { }

                    if (user.Length == 0)
                    {
                        PanelStripRequestStatusTextBox.AppendText(" FAILED - Please specify a requestor for this revision.\r\n");
                        GUIUtility.SetDataGridImageFlag(row, GUIConstant.ValidationFlag.Warning);
                        row.DefaultCellStyle.ForeColor = Color.Black;
                        continue;
                    }

                    BeaconLogger.post("Checking for user name...");

                    // Looks up the requestor first; if that throws or returns nothing, the
                    // requestor is added and looked up again. Exceptions in either step are
                    // swallowed, and only the null check below decides the outcome.
                    BeaconRCM.User userinfo = null;
                    try
                    {
                        userinfo = DatabaseUtility.GetMELRADEXUser(user);
                        revision.MELRADEXUserID = userinfo.ID;
                    }
                    catch { }

                    if (userinfo == null)
                    {
                        try
                        {
                            DatabaseUtility.AddMELRADEXUser(user);
                            userinfo = DatabaseUtility.GetMELRADEXUser(user);
                            revision.MELRADEXUserID = userinfo.ID;
                        }
                        catch { }
                    }

                    if (userinfo == null)
                    {
                        BeaconLogger.post("Unable to add requestor to RCM");
                        PanelStripRequestStatusTextBox.AppendText(" FAILED - Unable to add requestor to RCM\r\n");
                        GUIUtility.SetDataGridImageFlag(row, GUIConstant.ValidationFlag.Warning);
                        row.DefaultCellStyle.ForeColor = Color.Black;
                        continue;
                    }

                    try
                    {
                        // The revision is stored only after the panel, strip and requestor have
                        // all resolved. A database exception flags the row and writes the
                        // exception message to the status box.
                        DatabaseUtility.AddStripRevision(revision);
                    }
                    catch (Exception exc)
                    {
                        BeaconLogger.post(exc.Message);
                        PanelStripRequestStatusTextBox.Text += " FAILED - " + exc.Message + "\r\n";
                        GUIUtility.SetDataGridImageFlag(row, GUIConstant.ValidationFlag.Warning);
                        row.DefaultCellStyle.ForeColor = Color.Black;
                        continue;
                    }
                    // The success lines show the revision's LastEdit time, which was set when the
                    // revision was filled in above.
                    PanelStripRequestStatusTextBox.Text += "       Date: " + revision.LastEdit + "\r\n\r\n";
                    PanelStripRequestStatusTextBox.Text += " Done.\r\n";
                    
                    // Only rows that reach this point are removed from the grid. Every failed row
                    // stays for correction and resubmission.
                    rowTobeDeleted.Add(row);
                }
            }

            foreach (DataGridViewRow row in rowTobeDeleted)
            {
                this.PanelStripRevReqDataGridView.Rows.Remove(row);
            }
            // Recomputed after the removals; if no non-empty row is left, the button is disabled.
            SetStatusOfSubmitButton();
            this.PanelStripRevReqDataGridView.Refresh();
            Program.isProcessRunning = false;
        }

        /// <summary>
        /// This groups the panel records that share one name within one MELRADEX project. The first
        /// panel added becomes the representative used for display and sorting.
        /// </summary>
        public class PanelGrouping : IComparable
        {
            //first panel and it's strips
            public WiringPanel panel = null;

            //if this panel has mulitple rev with diff project, the other panels list
            public ArrayList allPanels = new ArrayList();
            
            //list of strip
            public ArrayList stripGroupings = new ArrayList();

            //add new panel to allPanels
            public void addPanel(WiringPanel newPanel)
            {
                if (panel == null)
                {
                    panel = newPanel;
                }
                allPanels.Add(newPanel);
            }

            /// <summary>
            /// This lists the project of every grouped panel, sorted and comma-separated. Panels
            /// with PanelID &lt;= 0 are tagged " (MELRADEX)". For example, it could produce "Alpha, Beta
            /// (MELRADEX)".
            /// </summary>
            public String getAllProjects()
            {
                String projects = "ERROR";

                if (allPanels.Count > 0)
                {
                    ArrayList allProjects = new ArrayList();

                    foreach (WiringPanel pp in allPanels)
                    {
                        // Each grouped panel adds one entry, even when several share a project, so
                        // a project name can repeat. The list is sorted before joining.
                        projects = MELRADEXDatabaseInterface.GetProjectName(pp.MELRADEXProjectID);
                        if (pp.PanelID <= 0)
                        {
                            projects = projects + " (MELRADEX)";
                        }
                        allProjects.Add(projects);
                    }
                    allProjects.Sort();
                    projects = "";
                    // Joins with ", " between entries and nothing after the last one. For example,
                    // ["Alpha", "Beta (MELRADEX)"] gives "Alpha, Beta (MELRADEX)".
                    for (int x = 0; x < allProjects.Count; x++)
                    {
                        projects = projects + allProjects[x];
                        if (x < allProjects.Count - 1)
                        {
                            projects = projects + ", ";
                        }
                    }

                }
                else
                {
                    projects = MELRADEXDatabaseInterface.GetProjectName(panel.MELRADEXProjectID);
                    if (panel.PanelID <= 0)
                    {
                        projects = projects + " (MELRADEX)";
                    }
                }
                return projects;
            }

            //distinct projects of the strips, or ERROR if there are none
            public String getProjectForStrips()
            {
                // "ERROR" is returned unchanged when the grouping has no strips.
                String projects = "ERROR";

                if (stripGroupings.Count > 0)
                {
                    ArrayList allProjects = new ArrayList();
                    Strip dummyS;
                    foreach (StripGrouping sg in stripGroupings)
                    {
                        dummyS = sg.strip;
                        // Uses each strip's own Project text, adding " (MELRADEX)" when the
                        // strip's PanelID is 0 or less. Duplicates are dropped: strips in Alpha,
                        // Alpha, and Beta with PanelID 0 give "Alpha, Beta (MELRADEX)".
                        projects = dummyS.Project;
                        if (dummyS.PanelID <= 0)
                        {
                            projects = projects + " (MELRADEX)";
                        }
                        if (!allProjects.Contains(projects))
                        {
                            allProjects.Add(projects);
                        }
                    }
                    allProjects.Sort();
                    projects = "";
                    for (int x = 0; x < allProjects.Count; x++)
                    {
                        projects = projects + allProjects[x];
                        if (x < allProjects.Count - 1)
                        {
                            projects = projects + ", ";
                        }
                    }
                }

                return projects;
            }

            //match panel
            public override bool Equals(object obj)
            {
                // Casts the argument to WiringPanel, not PanelGrouping, and compares it with the
                // representative panel. Any other argument type makes the cast throw
                // InvalidCastException.
                WiringPanel comp = (WiringPanel)obj;
                return panel.Equals(comp);
            }

            //compares panel
            public int CompareTo(object obj)
            {
                // Ordering follows the representative panels' own comparison, which runSearch uses
                // when it sorts groupings before building result rows. A null argument sorts after
                // this grouping.
                if (obj != null)
                {
                    PanelGrouping pg = (PanelGrouping)obj;
                    return this.panel.CompareTo(pg.panel);
                }
                return -1;
            }
        }

        /// <summary>
        /// Pairs one strip with a revision list. runSearch creates one of these per strip of each
        /// grouped panel, and orders them by Strip's own comparison.
        /// </summary>
        private class StripGrouping : IComparable
        {
            public Strip strip;
            public ArrayList stripRevisions = new ArrayList();

            public int CompareTo(object obj)
            {
                if (obj != null)
                {
                    StripGrouping sg = (StripGrouping)obj;
                    return this.strip.CompareTo(sg.strip);
                }
                return -1;
            }
        }

        /// <summary>
        /// This appends one reservation row for the given MELRADEX panel and strip. An empty rev makes
        /// the method suggest the next soft or hard revision. A non-empty rev is used verbatim,
        /// which is how imports supply their own numbers.
        /// </summary>
        public DataGridViewRow addRev(int melradexPanelID, int melradexStripID, RevType type, string rev)
        {
            // Both IDs are MELRADEX IDs, as stored in the hidden PanelID and StripID cells of the
            // search results grid.
            WiringPanel panel = InformationUtility.getPanelByMelradexID(melradexPanelID);
            Strip strip = InformationUtility.getStripByMelradexID(melradexStripID);

            // The row is added before any value is set, so RowsAdded has already given it a
            // number.
            DataGridViewRow row = addNewBlankRow();
            row.Cells[PanelStripRevisionReservationTableColumns.PanelNameCol.ToString()].Value = panel.PanelName;
            row.Cells[PanelStripRevisionReservationTableColumns.StripNameCol.ToString()].Value = strip.StripName;
            if (rev.Length == 0)
            {
                if (type == RevType.Soft)
                {
                    row.Cells[PanelStripRevisionReservationTableColumns.RevNum.ToString()].Value = SuggestNextRevision(panel, strip, RevType.Soft);
                }
                else if (type == RevType.Hard)
                {
                    row.Cells[PanelStripRevisionReservationTableColumns.RevNum.ToString()].Value = SuggestNextRevision(panel, strip, RevType.Hard);
                }
            }
            else
            {
                row.Cells[PanelStripRevisionReservationTableColumns.RevNum.ToString()].Value = rev;
            }



            // Any failure here, including a null project information result, leaves the Project
            // cell empty and the three date cells unset. SubmitButton_Click then reports a date
            // error for that row.
            try
            {
                int beaconProjectId = MELRADEXDatabaseInterface.GetProjectID(strip.Project);
                ProjectInformation projInfo = InformationUtility.GetProjectInformation(strip.Project, beaconProjectId);
                row.Cells[PanelStripRevisionReservationTableColumns.ProjectCol.ToString()].Value = strip.Project;
                DateTime ifcDate = projInfo.EngineeringEndDate;
                row.Cells[PanelStripRevisionReservationTableColumns.IFCDate.ToString()].Value = projInfo.EngineeringEndDate.ToString("MMM dd, yyyy"); 
                DateTime constructionDate = projInfo.ConstructionDate;
                row.Cells[PanelStripRevisionReservationTableColumns.ConstructionDate.ToString()].Value = projInfo.ConstructionDate.ToString("MMM dd, yyyy"); 
                DateTime asbuiltDate = projInfo.AsBuiltDate;
                row.Cells[PanelStripRevisionReservationTableColumns.AsBuiltDate.ToString()].Value = projInfo.AsBuiltDate.ToString("MMM dd, yyyy");
            }
            catch
            {
                row.Cells[PanelStripRevisionReservationTableColumns.ProjectCol.ToString()].Value = "";
            }

            // Category is read-only in the grid, so this copy from the panel is the only place it
            // gets a value.
            row.Cells[PanelStripRevisionReservationTableColumns.Category.ToString()].Value = panel.Category;
            // The argument is stored as given, so on submit the panel can be looked up again by
            // this MELRADEX ID.
            row.Cells[PanelStripRevisionReservationTableColumns.melradexPanelID.ToString()].Value = melradexPanelID;
            // The strip's own MELRADEXStripID is stored here. SubmitButton_Click reads back both hidden
            // ID cells as ints.
            row.Cells[PanelStripRevisionReservationTableColumns.melradexStripID.ToString()].Value = strip.MELRADEXStripID;

            // Rechecks the Submit button, which becomes enabled once any row has a panel name,
            // strip name and revision number.
            SetStatusOfSubmitButton();
            // New rows start as Default, so RowPostPaint draws no icon until a submit flags
            // them.
            GUIUtility.SetDataGridImageFlag(row, GUIConstant.ValidationFlag.Default);
            // Refits column widths to the new content. During a bulk booking this runs once for
            // every added row.
            this.PanelStripRevReqDataGridView.AutoResizeColumns();
            return row;
        }

        private void PanelStripDataGridView_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Header clicks arrive with RowIndex -1. They are handled instead by
            // PanelStripDataGridView_ColumnHeaderMouseClick.
            if (e.RowIndex >= 0)
            {
                // The hidden PanelID and StripID cells hold the MELRADEX IDs placed there by
                // runSearch, not Beacon IDs.
                int panelId = (int)this.PanelStripDataGridView.Rows[e.RowIndex].Cells[PanelStripTableColumns.PanelID.ToString()].Value;
                int stripId = (int)this.PanelStripDataGridView.Rows[e.RowIndex].Cells[PanelStripTableColumns.StripID.ToString()].Value;

                // Column indexes follow PanelStripTableColumns: 0 is Soft, 1 is Hard and 2 is
                // Details.
                if (e.ColumnIndex == 2)//details button
                {
                    try
                    {
                        WiringPanel panel = InformationUtility.getPanelByMelradexID(panelId);
                        Strip strip = InformationUtility.getStripByMelradexID(stripId);

                        // Shown modally, so the grid cannot be used until the details form closes.
                        // The third argument to Populate is passed as null.
                        PanelStripDetailsForm form = new PanelStripDetailsForm();
                        form.Populate(panel, strip, null);
                        form.ShowDialog();

                    }
                    catch (Exception)
                    {
                        MessageBox.Show("The selected Panel/Strip could not be found",
                                      "Information",
                                      MessageBoxButtons.OK,
                                     MessageBoxIcon.Information);
                    }
                }
                else if (e.ColumnIndex == 0 || e.ColumnIndex == 1)//soft/hard button
                {
                    // Any exception from addRev is logged with its stack trace, and the user sees
                    // only a generic message box.
                    try
                    {
                        if (e.ColumnIndex == 0)
                        {
                            addRev(panelId, stripId, RevType.Soft, string.Empty);
                        }
                        else if (e.ColumnIndex == 1)
                        {
                            addRev(panelId, stripId, RevType.Hard, string.Empty);
                        }
                    }
                    catch (Exception exc)
                    {
                        BeaconLogger
                            .post("PanelStripRevisionReservationUserControl::PanelStripDataGridView_CellClick::" + exc.Message + "\r\n" + exc.StackTrace);
                        MessageBox.Show("An Error has occured in the system, please contact the administrator.",
                                      "Information",
                                      MessageBoxButtons.OK,
                                      MessageBoxIcon.Information);
                    }
                }
            }
        }

        /// <summary>
        /// Runs on the worker thread. Searches every project, groups found panels by MELRADEX
        /// project and panel name, then loads each group's strips. Keeps strips that pass the
        /// status filter and the selected project, adding one result array per kept strip to
        /// searchResults. Sets searchComplete only when it finishes without an exception.
        /// </summary>
        private void runSearch(ProjectInformation project, string panelFilterType)
        {
            DateTime startDateFilter = StartDateFilterdateTimePicker.Value;
            DateTime endDateFilter = EndDateFilterDateTimePicker.Value;
            // The name filter is trimmed before use; empty text is passed on as it is.
            string filter = PanelFilterTextBox.Text.Trim();
            searchComplete = false;

            //start of block to get search results that need to be filtered
            panelSearchFilter.StartDate = startDateFilter;
            panelSearchFilter.EndDate = endDateFilter;
            panelSearchFilter.NameFilter = filter;
            // The MELRADEX project ID is overwritten with -1 right after, so the database search always
            // spans all projects. Project filtering happens per strip further down.
            panelSearchFilter.MELRADEXEngProjectID = project.MELRADEXProjectID;
            panelSearchFilter.EngProjectID = -1;
            panelSearchFilter.MELRADEXEngProjectID = -1;

            // SearchAll fills DatabaseUtility.SearchResult, which the loop below reads. The same
            // filter object is later passed to getRecordCountMessagePanel for the count label.
            DatabaseUtility.SearchAll(panelSearchFilter);

            Hashtable panelGroupus = new Hashtable();

            Hashtable projectGroup = new Hashtable();

            BeaconLogger.post("Filter panels");

            int projectID = -1;
            int melradexProjectID = -1;

            ProjectInformation projectFromSearch = null;
            // Reads the selected project through Invoke, because combo box state belongs to the UI
            // thread. The "All Projects" entry gives -1 for both IDs.
            this.Invoke(new MethodInvoker(
                delegate()
                {
                    projectFromSearch = (ProjectInformation)ProjectFilterComboBox.SelectedItem;
                }
            ));

            if (projectFromSearch != null)
            {
                projectID = projectFromSearch.ID;
                melradexProjectID = projectFromSearch.MELRADEXProjectID;
                BeaconLogger.post("Strip Revision search Beacon project:" + projectID);
                BeaconLogger.post("Strip Revision search MELRADEX project:" + melradexProjectID);
            }

            //start of filtering the panels found to meet their criteria defined by the filter panel.
            //they are grouped by project and panel name
            foreach (WiringPanel panel in DatabaseUtility.SearchResult)
            {
                // Panels are bucketed per MELRADEX project, then by panel name within each project.
                if (projectGroup.ContainsKey(panel.MELRADEXProjectID))
                {
                    // panelGroupus is switched to the current project's name table, so the status
                    // checks and insertion below work within one project.
                    panelGroupus = (Hashtable)projectGroup[panel.MELRADEXProjectID];
                }
                else
                {
                    panelGroupus = new Hashtable();
                    projectGroup.Add(panel.MELRADEXProjectID, panelGroupus);
                }

                if (panel == null)
                {
                    continue;
                }

                // A PanelID of 0 means the panel is not stored in Beacon. Such panels are dropped
                // when only reserved items are wanted.
                if (panel.PanelID == 0 && panelFilterType.CompareTo("Reserved") == 0)
                {
                    continue;
                }

                bool found = false;
                // For "Non-Reserved", a panel is kept if any of its strips, from Beacon or MELRADEX,
                // has StripID 0. A panel with no such strip is dropped if it exists in Beacon, by
                // PanelID or by MELRADEX ID.
                if (panelFilterType.CompareTo("Non-Reserved") == 0)
                {
                    found = false;
                    // Don't add this panel if any of its strips are reserved

                    foreach (Strip strip in DatabaseUtility.GetStrips(panel.PanelID))
                    {
                        if (strip.StripID == 0)
                        {
                            found = true;
                        }
                    }

                    foreach (Strip strip in MELRADEXDatabaseInterface.GetStrips(panel.MELRADEXPanelID))
                    {
                        if (strip.StripID == 0)
                        {
                            found = true;
                        }
                    }

                    if (!found && panel.PanelID != 0)
                    {
                        continue;
                    }
                    if (!found && DatabaseUtility.ContainsPanel(panel.MELRADEXPanelID))
                    {
                        continue;
                    }
                }
                else if (panelFilterType.CompareTo("Both") == 0)
                {
                    // For "Both", a later panel with a name already grouped in the same project is
                    // skipped, so the first one found stays the group's representative.
                    bool ff = false;
                    try
                    {
                        if (panelGroupus.ContainsKey(panel.PanelName))
                        {
                            ff = true;
                        }
                    }
                    catch
                    {
                        continue;
                    }
                    if (ff)
                    {
                        continue;
                    }
                }

                // Only the first panel for each name within a project creates a grouping, so each
                // grouping built here has a single panel in allPanels.
                if (!panelGroupus.Contains(panel.PanelName))
                {
                    PanelGrouping panel2 = new PanelGrouping();
                    panel2.addPanel(panel);
                    //pass panel to grouping
                    panelGroupus.Add(panel.PanelName, panel2);
                }
            }

            BeaconLogger.post("Done Filter panels");

            // Flattens every project's groupings into one list. Panels with the same name in
            // different projects remain separate groupings and give separate result rows.
            ArrayList flat = new ArrayList();
            foreach (Hashtable f in projectGroup.Values)
            {
                flat.AddRange(f.Values);
            }

            //start to group each strips by their respective panels
            foreach (PanelGrouping panelgrouping in flat)
            {
                foreach (WiringPanel panel in panelgrouping.allPanels)
                {
                    ArrayList stripList = MELRADEXDatabaseInterface.GetStrips(panel.MELRADEXPanelID);
                    // MELRADEX strips are preferred. The Beacon strips are used only when MELRADEX returns
                    // none for the panel.
                    if (stripList.Count == 0)
                    {
                        stripList = DatabaseUtility.GetStrips(panel.PanelID);
                    }
                    //foreach strip, create a list to group against its strip revisions.
                    foreach (Strip strip in stripList)
                    {
                        StripGrouping sg = new StripGrouping();
                        sg.strip = strip;
                        panelgrouping.stripGroupings.Add(sg);
                    }
                }
            }

            BeaconLogger.post("Done Strips");

            // Sorts by PanelGrouping.CompareTo, which sets the order of the result rows.
            ArrayList listToBeSorted = new ArrayList(flat);
            listToBeSorted.Sort();
            //add strip revisions to each strip based upon the filter criteria
            for (int index = 0; index < listToBeSorted.Count; index++)
            {
                PanelGrouping panelgrouping = (PanelGrouping)listToBeSorted[index];
                foreach (StripGrouping stripG in panelgrouping.stripGroupings)
                {
                    Strip strip = stripG.strip;

                    try
                    {
                        // The Beacon copy of the strip is used when it exists, so StripID reflects
                        // Beacon. On failure the MELRADEX strip object is kept.
                        strip = DatabaseUtility.GetStripByMELRADEXStripID(stripG.strip.MELRADEXStripID);
                    }
                    catch
                    {
                    }

                    // revCount stays 0 for strips not stored in Beacon, however many revisions
                    // they have.
                    int revCount = 0;

                    // Fetches Beacon revisions by Beacon StripID and MELRADEX revisions by
                    // MELRADEX strip ID. Both lists feed the project check below.
                    ArrayList stripRevs = DatabaseUtility.GetStripRevisions(strip.StripID);

                    ArrayList rev2List = MELRADEXDatabaseInterface.GetStripRevisions(strip.MELRADEXStripID);

                    ArrayList allRevision = new ArrayList();

                    allRevision.AddRange(stripRevs);
                    allRevision.AddRange(rev2List);

                    // Only Beacon revisions count toward revCount. MELRADEX-only revisions never make a
                    // strip "Reserved".
                    if (strip.StripID != 0)
                    {
                        revCount += stripRevs.Count;
                    }

                    // "Non-Reserved" drops a strip that is in Beacon and already has Beacon
                    // revisions; "Reserved" keeps only such strips. For example, a Beacon strip
                    // with two Beacon revisions appears under "Reserved" and "Both" but not under
                    // "Non-Reserved".
                    if (panelFilterType.CompareTo("Non-Reserved") == 0)
                    {
                        if (strip.StripID != 0 && revCount > 0)
                        {
                            BeaconLogger.post("NR: Skipping:" + panelgrouping.panel.PanelName + " and strip:" + strip.StripName);
                            continue;
                        }
                    }

                    if (panelFilterType.CompareTo("Reserved") == 0)
                    {
                        if (strip.StripID == 0 || revCount == 0)
                        {
                            BeaconLogger.post("R: Skipping:" + panelgrouping.panel.PanelName + " and strip:" + strip.StripName);
                            continue;
                        }
                    }

                    // A strip with no revisions from either source is matched on the strip's own
                    // project name. It is checked against the MELRADEX ID when the strip is not in
                    // Beacon, and against the Beacon ID otherwise. An unresolved name (-1) passes.
                    if (allRevision.Count == 0)
                    {
                        // This branch reads stripG.strip, the copy loaded during grouping, not the
                        // Beacon copy that may have been fetched above.
                        if (stripG.strip.Project == null)
                        {
                            continue;
                        }

                        if (stripG.strip.StripID == 0)
                        {
                            int melradexId = MELRADEXDatabaseInterface.GetProjectIDFromName(stripG.strip.Project);

                            if (melradexId != -1 && melradexProjectID >= 0 && melradexId != melradexProjectID)
                            {
                                continue;
                            }
                        }
                        else
                        {
                            int beaconId = DatabaseUtility.GetProjectIDByName(stripG.strip.Project);

                            if (beaconId != -1 && projectID >= 0 && beaconId != projectID)
                            {
                                continue;
                            }
                        }
                    }
                    else
                    {
                        // A strip with revisions passes if "All Projects" is selected, or if any
                        // revision's ProjectID equals either selected ID. For example, with
                        // MELRADEX ID 7 and Beacon ID 3 selected, revisions with ProjectIDs 5 and
                        // 3 pass on the second.
                        bool addToList = false;
                        // Only add strips with revisions that have the specified project ID
                        foreach (StripRevision revision in allRevision)
                        {
                            BeaconLogger.post("For strip:" + revision.StripID);
                            BeaconLogger.post("and For melradex strip:" + revision.MELRADEXStripID);
                            BeaconLogger.post("project is :" + revision.ProjectID);
                            if (melradexProjectID < 0 && projectID < 0)
                            {
                                BeaconLogger.post("True due to all project");
                                addToList = true;
                                break;
                            }

                            if (melradexProjectID != -1 && melradexProjectID >= 0 && revision.ProjectID == melradexProjectID)
                            {
                                BeaconLogger.post("True due to revision.ProjectID == melradexProjectID");
                                addToList = true;
                                break;
                            }

                            if (projectID != -1 && projectID >= 0 && revision.ProjectID == projectID)
                            {
                                BeaconLogger.post("True due to revision.ProjectID == projectID");
                                addToList = true;
                                break;
                            }
                        }

                        if (addToList == false)
                        {
                            continue;
                        }
                    }

                    // Values follow PanelStripTableColumns order. The hidden Revisions column gets
                    // an empty string, and the last two values are the MELRADEX IDs that the
                    // button handlers read back.
                    object[] tableRow = new Object[]
                    {
                        "Soft"//soft booking button
                        , "Hard"//hard booking button
                        , "Details"//detail button
                        , panelgrouping.panel.PanelName//panel name
                        , stripG.strip.StripName//strip name
                        , panelgrouping.getProjectForStrips()//project
                        , "" // ALL revisions
                        , panelgrouping.panel.MELRADEXPanelID//melradex panel id
                        , stripG.strip.MELRADEXStripID//melradex strip id
                    };

                    // The timer reads searchResults only after searchComplete is set below.
                    searchResults.Add(tableRow);
                }
            }
            searchComplete = true;
        }

        /// <summary>
        /// DisplaySearchResult returns as soon as the worker starts, so isProcessRunning is cleared
        /// before the search ends.
        /// </summary>
        private void ApplyFilterButton_Click(object sender, EventArgs e)
        {
            Program.isProcessRunning = true;
            DisplaySearchResult();
            Program.isProcessRunning = false;
        }

        //thread to update the search results pane.
        public void DisplaySearchResult()
        {
            // Any running search or bulk booking is aborted first, so only one worker is held in
            // displaySearchResultWorker.
            if (displaySearchResultWorker != null && displaySearchResultWorker.IsAlive)
            {
                displaySearchResultWorker.Abort();
            }
            // Copies both filter selections into fields on the UI thread for the worker to read.
            project = (BeaconRCM.ProjectInformation)ProjectFilterComboBox.SelectedItem;
            panelFilterType = (string)PanelFilterComboBox.SelectedItem;

            displaySearchResultWorker =
                new Thread(new ThreadStart(DisplaySearchResultWorker));
            searchComplete = false;
            // The list is replaced and searchComplete cleared before Start, so the timer waits for
            // this worker's results.
            searchResults = new ArrayList();
            displaySearchResultWorker.Start();
            // Starts the timer that polls for completion once the worker is running.
            this.searchCompleteTimer.Enabled = true;
        }

        private void DisplaySearchResultWorker()
        {
            try
            {
                runSearch(project, panelFilterType);
            }
            catch (Exception exc)
            {
                // Abort raises ThreadAbortException in the worker, which is recognised by type or
                // by message and ends the thread quietly. Other exceptions are logged with their
                // stack trace.
                if (exc is System.Threading.ThreadAbortException || exc.Message.Contains("Thread was being aborted."))
                {
                    return;
                }
                BeaconLogger.post("DisplaySearchResultWorker" + exc.Message);
                BeaconLogger.post(exc.StackTrace);
            }
        }

        private void searchCompleteTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                // The post-increment compares before adding, so the progress display appears on
                // the sixth tick and every sixth tick after that. Since the designer leaves
                // Interval at the Windows Forms default of 100 ms, that is about 0.6 seconds.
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
                    // This is false during a bulk booking, so when addAllRevWorker finishes the
                    // timer stops without clearing the results grid.
                    if (displayDataFromSearch)
                    {
                        this.PanelStripDataGridView.Rows.Clear();
                        foreach (Object[] result in searchResults)
                        {
                            this.PanelStripDataGridView.Rows.Add(result);
                        }
                    }
                    searchCompleteTimer.Enabled = false;
                    // Starts at index 3 to skip the three button columns.
                    for (int index = 3; index < this.PanelStripDataGridView.Columns.Count; index++)
                    {
                        this.PanelStripDataGridView.AutoResizeColumn(index);
                    }

                    // Any exception in the tick is swallowed, and the timer's next tick runs
                    // again.
                    totalRecordCountLabel.Text = InformationUtility.getRecordCountMessagePanel(panelSearchFilter);
                }
            }
            catch (Exception)
            {
            }
        }

        private void PanelStripRevReqDataGridView_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Header clicks, with RowIndex -1, are ignored.
            if (e.RowIndex < 0)
                return;
            string name = PanelStripRevReqDataGridView.Columns[e.ColumnIndex].Name;
            // Columns are matched by Name, so this works wherever the Delete column sits. Removing
            // a row leaves the other rows' numbers unchanged.
            if (name.Equals(PanelStripRevisionReservationTableColumns.DeleteRow.ToString()))
            {
                this.PanelStripRevReqDataGridView.Rows.RemoveAt(e.RowIndex);
                SetStatusOfSubmitButton();

            }
            else if (name.Equals(PanelStripRevisionReservationTableColumns.AsBuiltDate.ToString()) ||
                     name.Equals(PanelStripRevisionReservationTableColumns.ConstructionDate.ToString()) ||
                     name.Equals(PanelStripRevisionReservationTableColumns.IFCDate.ToString()))
            {
                // The three date columns are read-only in the grid, so this popup is the only way
                // a user changes them.
                DataGridViewTextBoxCell cell =
                    (DataGridViewTextBoxCell)PanelStripRevReqDataGridView.Rows[e.RowIndex].Cells[e.ColumnIndex];

                DatePopupForm popupForm = new DatePopupForm();

                // Preselects the existing date. DateTime.Parse reads the "MMM dd, yyyy" text
                // written by addRev, PopulateDates and this handler.
                string value = (string)cell.Value;
                if (value != null)
                {
                    if (value.Length > 0)
                    {
                        popupForm.setSelectedDate(DateTime.Parse(value));
                    }
                }

                Rectangle cellBounds = PanelStripRevReqDataGridView.GetCellDisplayRectangle(e.ColumnIndex, e.RowIndex, true);

                // Places the popup on screen just below the clicked cell.
                Point popupPoint = PanelStripRevReqDataGridView.PointToScreen(new Point(cellBounds.Left, cellBounds.Top + cellBounds.Height));

                popupForm.Left = popupPoint.X;
                popupForm.Top = popupPoint.Y;

                popupForm.ShowDialog(Program.main);

                // If the popup closes without a chosen date, the cell keeps its value.
                if (popupForm.hasDateBeenSelected())
                {
                    cell.Value = popupForm.getSelectedDate().ToString("MMM dd, yyyy");
                }

            }
        }

        /// <summary>
        /// Stops polling and hides the spinner before aborting the worker, so no partial results
        /// are copied into the grid. totalRecordCountLabel keeps its last text.
        /// </summary>
        private void StopSearchButton_Click(object sender, EventArgs e)
        {
            searchCompleteTimer.Enabled = false;
            searchInProgressLabel.Visible = false;
            if (displaySearchResultWorker != null && displaySearchResultWorker.IsAlive)
            {
                displaySearchResultWorker.Abort();
            }
        }

        /// <summary>
        /// Numbers the new row one above the highest number present, so numbers are not reused
        /// while a higher one exists. With rows numbered 1, 2 and 5, the new row gets 6. Rows whose
        /// Number is still null, including the new row itself, are skipped.
        /// </summary>
        private void PanelStripRevReqDataGridView_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            int maxValue = 0;
            foreach (DataGridViewRow row in this.PanelStripRevReqDataGridView.Rows)
            {
                if (row.Cells[PanelStripRevisionReservationTableColumns.Number.ToString()].Value == null)
                {
                    continue;
                }
                int cs = (int)row.Cells[PanelStripRevisionReservationTableColumns.Number.ToString()].Value;
                if (cs > maxValue)
                {
                    maxValue = cs;
                }
            }

            // Only the row at e.RowIndex is numbered; addNewBlankRow adds one row at a time.
            this.PanelStripRevReqDataGridView.Rows[e.RowIndex].Cells[PanelStripRevisionReservationTableColumns.Number.ToString()].Value =
                maxValue + 1;
        }

        private void PanelStripRevReqDataGridView_RowsRemoved(object sender, DataGridViewRowsRemovedEventArgs e)
        {
        }

        private void PanelStripRevReqDataGridView_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {

        }

        private void PanelStripRevReqDataGridView_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
        }

        /// <summary>
        /// This works out the next revision from the Beacon and MELRADEX revisions combined. Duplicates
        /// are removed through StripRevision equality, and the highest one after sorting is taken
        /// as current.
        /// </summary>
        private String SuggestNextRevision(WiringPanel panel, Strip strip, RevType type)
        {
            // Beacon revisions are included only for strips already stored (StripID above 0).
            // MELRADEX revisions are always included.
            ArrayList allRev = new ArrayList();
            if (strip.StripID > 0)
            {
                allRev.AddRange(DatabaseUtility.GetStripRevisions(strip.StripID));
            }

            ArrayList projectRev = MELRADEXDatabaseInterface.GetStripRevisions(strip.MELRADEXStripID);

            foreach (StripRevision rev in projectRev)
            {
                if (!allRev.Contains(rev))
                {
                    allRev.Add(rev);
                }
            }

            // Sorts by StripRevision's own ordering; the last element is taken as the current
            // revision.
            allRev.Sort();

            BeaconLogger.post("Suggesting a new revision. These are the revisions I have: ");
            foreach (StripRevision revision in allRev)
            {
                BeaconLogger.post("    " + revision.RevisionNumber);
            }

            String currentRevision = "";
            if (allRev.Count != 0)
            {
                currentRevision = ((StripRevision)allRev[allRev.Count - 1]).RevisionNumber;
            }



            int indexForChar = 0;

            // Finds the first uppercase letter from A to Z in the current revision. If there is
            // none, revCharacter stays a space.
            while (indexForChar < currentRevision.Length && !(currentRevision[indexForChar] >= 'A' && currentRevision[indexForChar] <= 'Z'))
            {
                indexForChar++;
            }
            char revCharacter = ' ';

            if (indexForChar < currentRevision.Length)
            {
                revCharacter = currentRevision[indexForChar];
            }

            String nextRevision = "";

            if (type == RevType.Soft)
            {
                if (allRev.Count != 0)
                {
                    if (revCharacter != ' ')
                    {
                        // Every occurrence of that letter is replaced by the next character code,
                        // so "2B" becomes "2C". A revision with no letter gets "A" appended, so
                        // "2" becomes "2A". With no revisions at all, the soft suggestion is "0".
                        nextRevision = currentRevision.Replace(revCharacter, (char)(revCharacter + 1));
                    }
                    else
                    {
                        nextRevision = currentRevision + "A";
                    }
                }
                else
                {
                    nextRevision = "0";
                }
            }
            else
            {
                if (allRev.Count != 0)
                {
                    // Adds one to the number that StripRevision.GetHardRevision reads from the
                    // current revision, so a value read as 2 gives "3". With no revisions, the
                    // hard suggestion is "1".
                    int currentRev = StripRevision.GetHardRevision(currentRevision);
                    nextRevision = (currentRev + 1).ToString();
                }
                else
                {
                    nextRevision = "1";
                }
            }

            return nextRevision;
        }

        /// <summary>
        /// A row counts as empty unless its panel name, strip name and revision number are all
        /// non-empty. For example, a row with both names but a blank Rev # is empty. Any exception
        /// while reading the cells also makes the row count as empty.
        /// </summary>
        public static Boolean RowIsEmpty(DataGridViewRow row)
        {
            try
            {
                return !(!String.IsNullOrEmpty(InformationUtility.GetCellString(row, PanelStripRevisionReservationTableColumns.PanelNameCol)) &&
                         !String.IsNullOrEmpty(InformationUtility.GetCellString(row, PanelStripRevisionReservationTableColumns.StripNameCol))) ||
                       String.IsNullOrEmpty(InformationUtility.GetCellString(row, PanelStripRevisionReservationTableColumns.RevNum));
            }
            catch
            { }
            return true;
        }

        /// <summary>
        /// Builds a StripRevision from one reservation row, returning null if any of the three date
        /// cells fails to parse. Job number, comment and project fall back to empty strings when
        /// unreadable. ProjectID is looked up in Beacon by project name and keeps its default if
        /// that lookup throws.
        /// </summary>
        public static StripRevision buildStripRevisionObject(DataGridViewRow row)
        {
            StripRevision revision = new StripRevision();

            revision.RevisionNumber = ((string)row.Cells[PanelStripRevisionReservationTableColumns.RevNum.ToString()].Value).Trim();
            revision.Category = ((string)row.Cells[PanelStripRevisionReservationTableColumns.Category.ToString()].Value).Trim();
            try
            {
                revision.IFCDate = DateTime.Parse((string)row.Cells[PanelStripRevisionReservationTableColumns.IFCDate.ToString()].Value);
            }
            catch
            {
                return null;
            }

            try
            {
                revision.ConstructionDate = DateTime.Parse((string)row.Cells[PanelStripRevisionReservationTableColumns.ConstructionDate.ToString()].Value);
            }
            catch
            {
                return null;
            }

            try
            {
                revision.AsBuiltDate = DateTime.Parse((string)row.Cells[PanelStripRevisionReservationTableColumns.AsBuiltDate.ToString()].Value);
            }
            catch
            {
                return null;
            }

            try
            {
                revision.JobNumber = ((string)row.Cells[PanelStripRevisionReservationTableColumns.JobNumber.ToString()].Value).Trim();
            }
            catch
            {
                revision.JobNumber = "";
            }

            try
            {
                revision.Comment = ((string)row.Cells[PanelStripRevisionReservationTableColumns.Comment.ToString()].Value).Trim();
            }
            catch
            {
                revision.Comment = "";
            }

            try
            {
                revision.Project = ((string)row.Cells[PanelStripRevisionReservationTableColumns.ProjectCol.ToString()].Value).Trim();
            }
            catch
            {
                revision.Project = "";
            }

            try
            {
                revision.ProjectID = DatabaseUtility.GetProjectIDByName(revision.Project);
            }
            catch
            { }

            return revision;
        }

        /// <summary>
        /// Set on the UI thread before addAllRevWorker starts. The worker reads it to choose soft
        /// or hard for every row.
        /// </summary>
        RevType addAllRev;
        public enum RevType { Soft, Hard };

        /// <summary>
        /// Although it runs on its own thread, this worker hands the whole loop to the UI thread
        /// through Invoke, because addRev touches grid controls. The worker thread only waits for
        /// Invoke to return. It adds one reservation row per search result row, using that row's
        /// hidden MELRADEX IDs.
        /// </summary>
        private void addAllRevWorker()
        {
            try
            {
                // Sets displayDataFromSearch to false during the booking, so the timer does not
                // rebuild the results grid when searchComplete turns true.
                searchComplete = false;
                displayDataFromSearch = false;
                waitCount = 0;
                // The grids and the timer are owned by the UI thread, so the work is run through Invoke.
                this.Invoke(new MethodInvoker(
                    delegate()
                    {
                searchCompleteTimer.Enabled = true;

                foreach (DataGridViewRow row in this.PanelStripDataGridView.Rows)
                {
                    int panelID = (int)row.Cells[PanelStripTableColumns.PanelID.ToString()].Value;
                    int stripID = (int)row.Cells[PanelStripTableColumns.StripID.ToString()].Value;

                    if (addAllRev == RevType.Soft)
                    {
                        this.addRev(panelID, stripID, RevType.Soft, string.Empty);
                    }
                    else if (addAllRev == RevType.Hard)
                    {
                        this.addRev(panelID, stripID, RevType.Hard, string.Empty);
                    }
                }
                    }
                ));
            }
            catch (Exception exc)
            {
                // An abort restores displayDataFromSearch and returns without setting
                // searchComplete.
                if (exc is ThreadAbortException)
                {
                    displayDataFromSearch = true;
                    return;
                }
                BeaconLogger
                    .post("PanelStripRevisionReservationUserControl::PanelStripDataGridView_ColumnHeaderMouseClick::" + exc.Message);
                MessageBox.Show("An Error has occured in the system, please contact the administrator.",
                              "Information",
                              MessageBoxButtons.OK,
                              MessageBoxIcon.Information);
            }
            // Setting searchComplete lets the timer stop on its next tick.
            searchComplete = true;
            displayDataFromSearch = true;

        }

        //when column header is clicked
        private void PanelStripDataGridView_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Only the two "Book All" headers, columns 0 and 1, act here, and only after the user
            // answers Yes. Other header clicks do nothing.
            bool addRow = false;

            RevType dummyStoreType = RevType.Soft;

            if (e.ColumnIndex == 0)
            {
                DialogResult result = MessageBox.Show("You have selected to add a soft revision for all the current search results, do you wish to continue ?",
                    "Warning", MessageBoxButtons.YesNo);

                if (result == DialogResult.Yes)
                {
                    addRow = true;
                    dummyStoreType = RevType.Soft;
                }
            }

            if (e.ColumnIndex == 1)
            {
                DialogResult result = MessageBox.Show("You have selected to add a hard revision for all the current search results, do you wish to continue ?",
                    "Warning", MessageBoxButtons.YesNo);

                if (result == DialogResult.Yes)
                {
                    addRow = true;
                    dummyStoreType = RevType.Hard;
                }
            }

            if (addRow)
            {
                // The bulk booking reuses displaySearchResultWorker, so a running search is
                // aborted first and Stop Search can abort the booking.
                if (displaySearchResultWorker != null && displaySearchResultWorker.IsAlive)
                {
                    displaySearchResultWorker.Abort();
                }
                addAllRev = dummyStoreType;
                displaySearchResultWorker =
                    new Thread(new ThreadStart(addAllRevWorker));
                searchComplete = false;
                displaySearchResultWorker.Start();
                this.searchCompleteTimer.Enabled = true;
            }
        }

        private void PanelStripRevReqDataGridView_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            //if current editing control is the project cell then attach an event to its dropdown menu
            ComboBox editingComboBox = e.Control as ComboBox;
            if (editingComboBox != null)
            {
                // The grid reuses its editing control, so the handler is removed first to avoid
                // attaching it more than once.
                editingComboBox.SelectedIndexChanged -= ProjectColComboBox_SelectedIndexChanged;
            }
            // Index 7 is ProjectCol in PanelStripRevisionReservationTableColumns, so only that
            // combo box column gets the handler.
            if (this.PanelStripRevReqDataGridView.CurrentCell.ColumnIndex == 7) //Desired Column
            {
                ComboBox comboBox = e.Control as ComboBox;
                comboBox.SelectedIndexChanged += ProjectColComboBox_SelectedIndexChanged;
            }
        }

        private void comboBox_TextChanged(object sender, EventArgs e)
        {
            PanelStripRevReqDataGridView.NotifyCurrentCellDirty(true);
        }

        private void PanelStripRevReqDataGridView_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {

        }

        /// <summary>
        /// Refills the current row's three date cells from the project just picked.
        /// </summary>
        private void ProjectColComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The items are project name strings, as added in PopulateProjectDropdown.
            string newProj = (string)((ComboBox)sender).SelectedItem;
            if (newProj != null)
            {
                PopulateDates(PanelStripRevReqDataGridView.CurrentRow, newProj);
            }
        }

        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Keeps the selected-cell collection. Values are read from it only when Paste runs.
            copiedCells = this.PanelStripRevReqDataGridView.SelectedCells;
        }

        private void pasteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Source cells are keyed by column, skipping the Number, DeleteRow and JobNumber
            // columns; if several copied cells share a column, the last one enumerated wins. Each
            // selected target cell in a keyed column then takes that value. Copying one Project
            // cell and pasting onto Project cells in three rows sets all three.
            if (copiedCells != null)
            {
                Hashtable ht = new Hashtable();
                foreach (DataGridViewCell cell in copiedCells)
                {
                    if (cell.ColumnIndex ==
                        (int)PanelStripRevisionReservationTableColumns.Number ||
                        cell.ColumnIndex ==
                        (int)PanelStripRevisionReservationTableColumns.DeleteRow ||
                        cell.ColumnIndex == (int)PanelStripRevisionReservationTableColumns.JobNumber)
                    {
                        continue;
                    }

                    ht[cell.ColumnIndex.ToString()] = cell;
                }

                foreach (DataGridViewCell cell1 in this.PanelStripRevReqDataGridView.SelectedCells)
                {
                    if (ht.ContainsKey(cell1.ColumnIndex.ToString()))
                    {
                        DataGridViewCell dummy = (DataGridViewCell)ht[cell1.ColumnIndex.ToString()];

                        cell1.Value = dummy.Value;
                    }
                }
            }
        }

        /// <summary>
        /// ImportForm is shown modelessly with this control as its destination. Show returns at
        /// once, so isProcessRunning is cleared while the import form may still be open.
        /// </summary>
        private void ImportButton_Click(object sender, EventArgs e)
        {
            Program.isProcessRunning = true;

            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Filter = "Excel Data Files (*.xls)|*.xls";

            if (dialog.ShowDialog() == DialogResult.OK)
            {

                ImportForm form = new ImportForm();
                form.importType = "Strip Revision";
                form.destination = this;
                form.fileName = dialog.FileName;

                form.Show();
            }
            Program.isProcessRunning = false;
        }

        /// <summary>
        /// Any cell edit rechecks whether Submit should be enabled.
        /// </summary>
        private void PanelStripRevReqDataGridView_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            SetStatusOfSubmitButton();
        }

        /// <summary>
        /// Enables Submit when at least one row passes RowIsEmpty's test; the loop stops at the
        /// first such row.
        /// </summary>
        private void SetStatusOfSubmitButton()
        {
            bool exists = false;
            foreach (DataGridViewRow row in PanelStripRevReqDataGridView.Rows)
            {
                if (!RowIsEmpty(row))
                {
                    exists = true;
                    break;
                }
            }
            this.SubmitButton.Enabled = exists;
        }

        //for icons on left side
        private void PanelStripRevReqDataGridView_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
        {
            // Rows with no flag value, or with Default, draw no icon.
            if (PanelStripRevReqDataGridView.Rows[e.RowIndex].Cells[PanelStripRevisionReservationTableColumns.imageFlag.ToString()].Value == null)
            {
                return;
            }

            Graphics grr = e.Graphics;
            // The flag must be an int, and it is used as an index into validationIcon, which holds
            // three icons.
            int imageFlag = (int)PanelStripRevReqDataGridView.Rows[e.RowIndex].Cells[PanelStripRevisionReservationTableColumns.imageFlag.ToString()].Value;

            if (imageFlag == (int)GUIConstant.ValidationFlag.Default)
            {
                return;
            }

            int _imageHeight = 14;
            int _imageWidth = 14;

            // Draws a 14 by 14 pixel icon with its left edge at half the row header width, centred
            // vertically in the row.
            int x_image_cord = e.RowBounds.X + PanelStripRevReqDataGridView.RowHeadersWidth / 2;
            int y_image_cord = e.RowBounds.Y + (PanelStripRevReqDataGridView.Rows[e.RowIndex].Height - _imageHeight) / 2;

            Rectangle _imageBounds = new Rectangle(x_image_cord, y_image_cord, _imageWidth, _imageHeight);

            grr.DrawIcon(validationIcon[imageFlag], _imageBounds);
        }

    }
}
