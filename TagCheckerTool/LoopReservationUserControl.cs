/*
 * Lists RCM loops found by the search filter and stages new loop names in a grid before writing
 * them to RCM. Each grid row carries its Loop object in Tag, and the text of its Status cell
 * decides what later steps do with it: Reserve writes only New rows, and Details opens only
 * Reserved rows. Rows come in through RunSearch, which first clears the grid, or through
 * AddReservation, which the single-name, bulk and number-range paths all call. Most buttons need a
 * unit in the search filter first. The fields loopRangeFilter and loopRangeSelected tie a free
 * number finder result to Add Range and to the range table update after Reserve.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BeaconRCM;

namespace TagCheckerTool
{
    /// <summary>
    /// Modules -> Loop Reservation: search the loops of a unit, and reserve new loop names in
    /// RCM. A reservation is first added to the grid (typed in the filter's name components, in
    /// bulk, from a free number range or imported from .xls), checked for a valid and free name,
    /// and written to RCM with Reserve.
    /// </summary>
    public class LoopReservationUserControl : BaseUserControl
    {
        /// <summary>
        /// The enum names double as grid column names, and the columns are added in this order, so
        /// Rows.Add calls fill cells by position in this order; reordering members without changing
        /// those calls puts values in the wrong columns.
        /// </summary>
        private enum LoopReservationColumns { LoopID, LoopName, Status, Project, JobNumber, Comment, LastEdit }

        /// <summary>
        /// Status cells are compared against these constants as string values, so changing a text
        /// changes both what is shown and which rows later steps match.
        /// </summary>
        public const string STATUS_RESERVED = "Reserved";
        public const string STATUS_NEW = "New";
        public const string STATUS_INVALID = "Invalid name";
        public const string STATUS_TAKEN = "Name not available";

        private GroupBox SearchFilterGroupBox;
        private SearchFilterUserControl searchControl;
        private Panel ButtonsPanel;
        private Button SearchButton;
        private Button AddReservationButton;
        private Button BulkReserveButton;
        private Button FindFreeNumbersButton;
        private Button AddRangeButton;
        private Label RangeLabel;
        private TextBox RangeFromTextBox;
        private TextBox RangeToTextBox;
        private Button ImportButton;
        private Button ReserveButton;
        private Button DetailsButton;
        private DataGridView loopDataGridView;
        private OpenFileDialog importFileDialog;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Null means the range is derived from the search filter on each read; the finder button
        /// resets it to null.
        /// </summary>
        private LoopRange loopRangeFilter = null;
        private LoopRangeNumber loopRangeSelected = null;
        /// <summary>
        /// Null until the first search; RunSearchAgainOnFocusedRow repeats this filter object.
        /// </summary>
        private SearchFilterLoop lastSearch = null;

        public LoopReservationUserControl() : base()
        {
            InitializeComponent();
            this.Dock = DockStyle.Fill;
            searchControl.AttributeType = NameComponent.AttributeType.Loop;
            searchControl.Reset();
            addSettingsControl("loopDataGridView", loopDataGridView);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SearchFilterGroupBox = new System.Windows.Forms.GroupBox();
            this.searchControl = new TagCheckerTool.SearchFilterUserControl();
            this.ButtonsPanel = new System.Windows.Forms.Panel();
            this.loopDataGridView = new System.Windows.Forms.DataGridView();
            this.importFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.RangeLabel = new System.Windows.Forms.Label();
            this.RangeFromTextBox = new System.Windows.Forms.TextBox();
            this.RangeToTextBox = new System.Windows.Forms.TextBox();
            this.SearchButton = new System.Windows.Forms.Button();
            this.AddReservationButton = new System.Windows.Forms.Button();
            this.BulkReserveButton = new System.Windows.Forms.Button();
            this.FindFreeNumbersButton = new System.Windows.Forms.Button();
            this.AddRangeButton = new System.Windows.Forms.Button();
            this.ImportButton = new System.Windows.Forms.Button();
            this.ReserveButton = new System.Windows.Forms.Button();
            this.DetailsButton = new System.Windows.Forms.Button();
            this.SearchFilterGroupBox.SuspendLayout();
            this.ButtonsPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.loopDataGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // SearchFilterGroupBox
            // 
            this.SearchFilterGroupBox.Controls.Add(this.searchControl);
            this.SearchFilterGroupBox.Dock = System.Windows.Forms.DockStyle.Right;
            this.SearchFilterGroupBox.Name = "SearchFilterGroupBox";
            this.SearchFilterGroupBox.Size = new System.Drawing.Size(216, 560);
            this.SearchFilterGroupBox.TabIndex = 0;
            this.SearchFilterGroupBox.TabStop = false;
            this.SearchFilterGroupBox.Text = "Search Filter";
            // 
            // searchControl
            // 
            this.searchControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.searchControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.searchControl.Location = new System.Drawing.Point(6, 16);
            this.searchControl.Name = "searchControl";
            this.searchControl.Size = new System.Drawing.Size(204, 304);
            this.searchControl.TabIndex = 0;
            // 
            // SearchButton
            // 
            this.SearchButton.Location = new System.Drawing.Point(6, 6);
            this.SearchButton.Name = "SearchButton";
            this.SearchButton.Size = new System.Drawing.Size(70, 23);
            this.SearchButton.TabIndex = 0;
            this.SearchButton.Text = "Search";
            this.SearchButton.UseVisualStyleBackColor = true;
            this.SearchButton.Click += new System.EventHandler(this.SearchButton_Click);
            // 
            // AddReservationButton
            // 
            this.AddReservationButton.Location = new System.Drawing.Point(80, 6);
            this.AddReservationButton.Name = "AddReservationButton";
            this.AddReservationButton.Size = new System.Drawing.Size(80, 23);
            this.AddReservationButton.TabIndex = 1;
            this.AddReservationButton.Text = "Add Name";
            this.AddReservationButton.UseVisualStyleBackColor = true;
            this.AddReservationButton.Click += new System.EventHandler(this.AddReservationButton_Click);
            // 
            // BulkReserveButton
            // 
            this.BulkReserveButton.Location = new System.Drawing.Point(164, 6);
            this.BulkReserveButton.Name = "BulkReserveButton";
            this.BulkReserveButton.Size = new System.Drawing.Size(100, 23);
            this.BulkReserveButton.TabIndex = 2;
            this.BulkReserveButton.Text = "Bulk Reserve...";
            this.BulkReserveButton.UseVisualStyleBackColor = true;
            this.BulkReserveButton.Click += new System.EventHandler(this.BulkReserveButton_Click);
            // 
            // FindFreeNumbersButton
            // 
            this.FindFreeNumbersButton.Location = new System.Drawing.Point(268, 6);
            this.FindFreeNumbersButton.Name = "FindFreeNumbersButton";
            this.FindFreeNumbersButton.Size = new System.Drawing.Size(125, 23);
            this.FindFreeNumbersButton.TabIndex = 3;
            this.FindFreeNumbersButton.Text = "Find Free Numbers...";
            this.FindFreeNumbersButton.UseVisualStyleBackColor = true;
            this.FindFreeNumbersButton.Click += new System.EventHandler(this.FindFreeNumbersButton_Click);
            // 
            // RangeLabel
            // 
            this.RangeLabel.AutoSize = true;
            this.RangeLabel.Location = new System.Drawing.Point(398, 10);
            this.RangeLabel.Name = "RangeLabel";
            this.RangeLabel.TabIndex = 4;
            this.RangeLabel.Text = "Numbers:";
            // 
            // RangeFromTextBox
            // 
            this.RangeFromTextBox.Location = new System.Drawing.Point(452, 7);
            this.RangeFromTextBox.Name = "RangeFromTextBox";
            this.RangeFromTextBox.Size = new System.Drawing.Size(38, 20);
            this.RangeFromTextBox.TabIndex = 5;
            // 
            // RangeToTextBox
            // 
            this.RangeToTextBox.Location = new System.Drawing.Point(494, 7);
            this.RangeToTextBox.Name = "RangeToTextBox";
            this.RangeToTextBox.Size = new System.Drawing.Size(38, 20);
            this.RangeToTextBox.TabIndex = 6;
            // 
            // AddRangeButton
            // 
            this.AddRangeButton.Location = new System.Drawing.Point(536, 6);
            this.AddRangeButton.Name = "AddRangeButton";
            this.AddRangeButton.Size = new System.Drawing.Size(75, 23);
            this.AddRangeButton.TabIndex = 7;
            this.AddRangeButton.Text = "Add Range";
            this.AddRangeButton.UseVisualStyleBackColor = true;
            this.AddRangeButton.Click += new System.EventHandler(this.AddRangeButton_Click);
            // 
            // ImportButton
            // 
            this.ImportButton.Location = new System.Drawing.Point(615, 6);
            this.ImportButton.Name = "ImportButton";
            this.ImportButton.Size = new System.Drawing.Size(70, 23);
            this.ImportButton.TabIndex = 8;
            this.ImportButton.Text = "Import...";
            this.ImportButton.UseVisualStyleBackColor = true;
            this.ImportButton.Click += new System.EventHandler(this.ImportButton_Click);
            // 
            // ReserveButton
            // 
            this.ReserveButton.Location = new System.Drawing.Point(689, 6);
            this.ReserveButton.Name = "ReserveButton";
            this.ReserveButton.Size = new System.Drawing.Size(70, 23);
            this.ReserveButton.TabIndex = 9;
            this.ReserveButton.Text = "Reserve";
            this.ReserveButton.UseVisualStyleBackColor = true;
            this.ReserveButton.Click += new System.EventHandler(this.ReserveButton_Click);
            // 
            // DetailsButton
            // 
            this.DetailsButton.Location = new System.Drawing.Point(763, 6);
            this.DetailsButton.Name = "DetailsButton";
            this.DetailsButton.Size = new System.Drawing.Size(70, 23);
            this.DetailsButton.TabIndex = 10;
            this.DetailsButton.Text = "Details...";
            this.DetailsButton.UseVisualStyleBackColor = true;
            this.DetailsButton.Click += new System.EventHandler(this.DetailsButton_Click);
            // 
            // ButtonsPanel
            // 
            this.ButtonsPanel.Controls.Add(this.SearchButton);
            this.ButtonsPanel.Controls.Add(this.AddReservationButton);
            this.ButtonsPanel.Controls.Add(this.BulkReserveButton);
            this.ButtonsPanel.Controls.Add(this.FindFreeNumbersButton);
            this.ButtonsPanel.Controls.Add(this.RangeLabel);
            this.ButtonsPanel.Controls.Add(this.RangeFromTextBox);
            this.ButtonsPanel.Controls.Add(this.RangeToTextBox);
            this.ButtonsPanel.Controls.Add(this.AddRangeButton);
            this.ButtonsPanel.Controls.Add(this.ImportButton);
            this.ButtonsPanel.Controls.Add(this.ReserveButton);
            this.ButtonsPanel.Controls.Add(this.DetailsButton);
            this.ButtonsPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.ButtonsPanel.Name = "ButtonsPanel";
            this.ButtonsPanel.Size = new System.Drawing.Size(910, 36);
            this.ButtonsPanel.TabIndex = 1;
            // 
            // loopDataGridView
            // 
            this.loopDataGridView.AllowUserToAddRows = false;
            this.loopDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.loopDataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.loopDataGridView.Name = "loopDataGridView";
            this.loopDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.loopDataGridView.TabIndex = 2;
            this.loopDataGridView.Columns.Add(LoopReservationColumns.LoopID.ToString(), "Loop ID");
            this.loopDataGridView.Columns.Add(LoopReservationColumns.LoopName.ToString(), "Loop Name");
            this.loopDataGridView.Columns.Add(LoopReservationColumns.Status.ToString(), "Status");
            this.loopDataGridView.Columns.Add(LoopReservationColumns.Project.ToString(), "Project");
            this.loopDataGridView.Columns.Add(LoopReservationColumns.JobNumber.ToString(), "Job Number");
            this.loopDataGridView.Columns.Add(LoopReservationColumns.Comment.ToString(), "Comment");
            this.loopDataGridView.Columns.Add(LoopReservationColumns.LastEdit.ToString(), "Last Edit");
            this.loopDataGridView.Columns[LoopReservationColumns.LoopID.ToString()].Visible = false;
            this.loopDataGridView.Columns[LoopReservationColumns.LoopName.ToString()].ReadOnly = true;
            this.loopDataGridView.Columns[LoopReservationColumns.LoopName.ToString()].Width = 200;
            this.loopDataGridView.Columns[LoopReservationColumns.Status.ToString()].ReadOnly = true;
            this.loopDataGridView.Columns[LoopReservationColumns.Status.ToString()].Width = 130;
            this.loopDataGridView.Columns[LoopReservationColumns.LastEdit.ToString()].ReadOnly = true;
            this.loopDataGridView.Columns[LoopReservationColumns.Comment.ToString()].AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            // 
            // importFileDialog
            // 
            this.importFileDialog.Filter = "Excel files (*.xls)|*.xls|All files (*.*)|*.*";
            this.importFileDialog.Title = "Import Loop Reservations";
            // 
            // LoopReservationUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.loopDataGridView);
            this.Controls.Add(this.SearchFilterGroupBox);
            this.Controls.Add(this.ButtonsPanel);
            this.Name = "LoopReservationUserControl";
            this.Size = new System.Drawing.Size(910, 560);
            this.SearchFilterGroupBox.ResumeLayout(false);
            this.ButtonsPanel.ResumeLayout(false);
            this.ButtonsPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.loopDataGridView)).EndInit();
            this.ResumeLayout(false);
        }

        #region Properties
        /// <summary>
        /// The area, unit and measured variable the free number finder works on. Until a range is
        /// set, it is taken from what the search filter holds.
        /// </summary>
        public LoopRange LoopRangeFilter
        {
            get
            {
                // While the field is null, every read builds a new LoopRange from the filter as it
                // is at that moment, so changes made to the returned object are not kept; with no
                // unit, Unit is an empty string.
                if (loopRangeFilter == null)
                {
                    LoopRange range = new LoopRange();
                    range.Area = searchControl.GetComponentValue(NameComponent.NameOrder.AreaName);
                    range.Unit = searchControl.Unit == null ? string.Empty : searchControl.Unit.UnitNumber;
                    range.MeasuredVar = searchControl.GetComponentValue(NameComponent.NameOrder.LoopMeasuredVar);
                    return range;
                }
                return loopRangeFilter;
            }
            set { loopRangeFilter = value; }
        }

        public LoopRangeNumber LoopRangeSelected
        {
            set { loopRangeSelected = value; }
        }
        #endregion

        #region public methods
        /// <summary>
        /// Shows the range chosen in the free number finder in the number boxes.
        /// </summary>
        public void PopulateRangeNumberControls()
        {
            // With nothing selected, the number boxes keep whatever text they had.
            if (loopRangeSelected != null)
            {
                RangeFromTextBox.Text = loopRangeSelected.LoopNumberFromSelected.ToString();
                RangeToTextBox.Text = loopRangeSelected.LoopNumberToSelected.ToString();
            }
        }

        /// <summary>
        /// Adds a loop name to reserve as a new row, marked with whether its name is valid and
        /// still free. With quiet set (imports, bulk), no message is shown for a bad name.
        /// </summary>
        public void AddReservation(Loop loop, bool quiet)
        {
            // Validity is checked first, and availability only for valid names, so an invalid name
            // never reaches the database check.
            string status = STATUS_NEW;
            if (!LoopUtility.NameIsValid(loop))
            {
                status = STATUS_INVALID;
            }
            else if (!DatabaseUtility.LoopNameIsAvailable(loop) || PendingReservationExists(loop))
            {
                status = STATUS_TAKEN;
            }
            if (!quiet && status != STATUS_NEW)
            {
                MessageBox.Show("The loop name " + LoopUtility.GetName(loop) + ": " + status + ".", "Loop Reservation", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            // The row is added whatever its status, with an empty Loop ID and Last Edit, so a bad
            // name stays visible but Reserve skips it.
            int index = loopDataGridView.Rows.Add(string.Empty, LoopUtility.GetName(loop), status, loop.Project, loop.JobNumber, loop.Comment, string.Empty);
            loopDataGridView.Rows[index].Tag = loop;
        }

        /// <summary>
        /// Runs the last search again (after a loop was changed or deleted in its details) and
        /// keeps the focus on the same row where it still exists.
        /// </summary>
        public void RunSearchAgainOnFocusedRow()
        {
            // The index is taken before searching because RunSearch clears the grid; focus is
            // restored by position, not by loop, so if the search now returns 4 rows and row 5 was
            // focused, no cell is set.
            int focusedRow = loopDataGridView.CurrentRow == null ? -1 : loopDataGridView.CurrentRow.Index;
            if (lastSearch != null)
            {
                RunSearch(lastSearch);
            }
            if (focusedRow >= 0 && focusedRow < loopDataGridView.Rows.Count)
            {
                loopDataGridView.CurrentCell = loopDataGridView.Rows[focusedRow].Cells[LoopReservationColumns.LoopName.ToString()];
            }
        }
        #endregion

        #region private methods
        /// <summary>
        /// Only rows still marked New count as pending; Reserved, Invalid name and Name not
        /// available rows are ignored here.
        /// </summary>
        private bool PendingReservationExists(Loop loop)
        {
            string name = LoopUtility.GetName(loop);
            foreach (DataGridViewRow row in loopDataGridView.Rows)
            {
                // string.Equals(object) is exact and case-sensitive, and is false when the cell
                // value is not a string.
                if ((string)row.Cells[LoopReservationColumns.Status.ToString()].Value == STATUS_NEW
                    && name.Equals(row.Cells[LoopReservationColumns.LoopName.ToString()].Value))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Lists the RCM loops the filter finds.
        /// </summary>
        private void RunSearch(SearchFilterLoop loopSearch)
        {
            // The same filter object can be run again from RunSearchAgainOnFocusedRow, so its
            // SQLString is emptied before each search.
            loopSearch.SQLString = string.Empty;
            DatabaseUtility.SearchRCM(loopSearch);
            // lastSearch is stored only after SearchRCM returns; if it throws, the grid and the
            // previous lastSearch stay as they were.
            lastSearch = loopSearch;
            // Clearing also drops staged New rows that were never reserved, so a search discards
            // unsaved reservations.
            loopDataGridView.Rows.Clear();
            foreach (object result in DatabaseUtility.SearchResult)
            {
                Loop loop = result as Loop;
                // Results that are not Loop objects are skipped.
                if (loop == null)
                {
                    continue;
                }
                int index = loopDataGridView.Rows.Add(loop.LoopID.ToString(), LoopUtility.GetName(loop), STATUS_RESERVED, loop.Project, loop.JobNumber, loop.Comment, GUIUtility.GetFormattedDate(loop.LastEdit));
                loopDataGridView.Rows[index].Tag = loop;
            }
        }

        /// <summary>
        /// A loop of the filter's unit with the name components typed in the filter.
        /// </summary>
        private Loop NewLoopFromFilter()
        {
            // Needs a unit in the filter, since unit.PlantName is read; every caller passes
            // CheckUnit first.
            Loop loop = new Loop();
            Unit unit = searchControl.Unit;
            loop.Unit = unit;
            loop.PlantName = unit.PlantName;
            loop.UnitName = unit.UnitName;
            loop.UnitNumber = unit.UnitNumber;
            loop.AreaName = searchControl.GetComponentValue(NameComponent.NameOrder.AreaName);
            loop.Equipment = searchControl.GetComponentValue(NameComponent.NameOrder.Equipment);
            loop.FreeSegment = searchControl.GetComponentValue(NameComponent.NameOrder.FreeSegment);
            loop.Line = searchControl.GetComponentValue(NameComponent.NameOrder.Line);
            loop.LoopFunction = searchControl.GetComponentValue(NameComponent.NameOrder.LoopFunction);
            loop.LoopMeasuredVar = searchControl.GetComponentValue(NameComponent.NameOrder.LoopMeasuredVar);
            loop.LoopName = searchControl.GetComponentValue(NameComponent.NameOrder.LoopName);
            loop.LoopNumber = searchControl.GetComponentValue(NameComponent.NameOrder.LoopNumber);
            loop.LoopPrefix = searchControl.GetComponentValue(NameComponent.NameOrder.LoopPrefix);
            loop.LoopSuffix = searchControl.GetComponentValue(NameComponent.NameOrder.LoopSuffix);
            loop.PID = searchControl.GetComponentValue(NameComponent.NameOrder.PID);
            ProjectInformation project = searchControl.getProject();
            // Without a project in the filter, Project and ProjectID keep the Loop defaults.
            if (project != null)
            {
                loop.Project = project.ProjectName;
                loop.ProjectID = project.ID;
            }
            return loop;
        }

        /// <summary>
        /// Adds one reservation per number from..to, padded to the width of from; the other name
        /// components come from the filter.
        /// </summary>
        private void AddNumberRange(string from, string to, Loop template)
        {
            int first;
            int last;
            // A range with last equal to first adds one name; last below first is rejected.
            if (!int.TryParse(from, out first) || !int.TryParse(to, out last) || last < first)
            {
                MessageBox.Show("Please enter a valid number range.", "Loop Reservation", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // Numbers are padded with zeros to the unit's loop number size (or to the width typed).
            int width = from.Trim().Length;
            // Reads searchControl.Unit without a null check, relying on callers having run
            // CheckUnit.
            foreach (NameComponent component in searchControl.Unit.LoopComponents)
            {
                if (component.Attribute == NameComponent.NameOrder.LoopNumber && component.Size > width)
                {
                    width = component.Size;
                }
            }
            for (int number = first; number <= last; number++)
            {
                // Each number gets a fresh loop from the filter; a template then replaces area,
                // measured variable and suffix, including with empty strings.
                Loop loop = NewLoopFromFilter();
                if (template != null)
                {
                    loop.AreaName = template.AreaName;
                    loop.LoopMeasuredVar = template.LoopMeasuredVar;
                    loop.LoopSuffix = template.LoopSuffix;
                }
                // PadLeft never cuts, so 1000 at width 3 stays 1000.
                loop.LoopNumber = number.ToString().PadLeft(width, '0');
                // Quiet, so the result for each number shows only in its Status cell, not in a
                // message box.
                AddReservation(loop, true);
            }
        }

        private bool CheckUnit()
        {
            // Guards every handler that builds loops or searches by unit.
            if (searchControl.Unit == null)
            {
                MessageBox.Show("Please enter a Unit first.", "Loop Reservation", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            return true;
        }
        #endregion

        #region Event Handlers
        private void SearchButton_Click(object sender, EventArgs e)
        {
            if (!CheckUnit())
            {
                return;
            }
            RunSearch((SearchFilterLoop)searchControl.GetSearchFilter());
        }

        private void AddReservationButton_Click(object sender, EventArgs e)
        {
            if (!CheckUnit())
            {
                return;
            }
            AddReservation(NewLoopFromFilter(), false);
        }

        private void BulkReserveButton_Click(object sender, EventArgs e)
        {
            if (!CheckUnit())
            {
                return;
            }
            BulkReserveNameForm bulkForm = new BulkReserveNameForm();
            bulkForm.ShowDialog(this);
            // ShowDialog is modal, so RunBulkAdd and the fields are read only after the form
            // closes.
            if (bulkForm.RunBulkAdd)
            {
                Loop template = new Loop();
                // Template parts are trimmed and upper-cased; the range strings are passed on as
                // typed and parsed in AddNumberRange.
                template.AreaName = bulkForm.Area.Trim().ToUpper();
                template.LoopMeasuredVar = bulkForm.MeasuredVariable.Trim().ToUpper();
                template.LoopSuffix = bulkForm.Suffix.Trim().ToUpper();
                AddNumberRange(bulkForm.StartRange, bulkForm.EndRange, template);
            }
        }

        private void FindFreeNumbersButton_Click(object sender, EventArgs e)
        {
            if (!CheckUnit())
            {
                return;
            }
            // Resetting the field makes the finder, which is handed this control, read a range
            // derived from the current filter.
            loopRangeFilter = null;
            LoopReservationNumberGap gapForm = new LoopReservationNumberGap(this);
            gapForm.ShowDialog(this);
        }

        private void AddRangeButton_Click(object sender, EventArgs e)
        {
            if (!CheckUnit())
            {
                return;
            }
            // A range from the free number finder is for the area and measured variable it searched.
            Loop template = null;
            // Only when a finder range and selection are both set does a template override the
            // filter; otherwise the range takes all components from the filter. The suffix always
            // comes from the filter.
            if (loopRangeFilter != null && loopRangeSelected != null)
            {
                template = new Loop();
                template.AreaName = loopRangeFilter.Area;
                template.LoopMeasuredVar = loopRangeFilter.MeasuredVar;
                template.LoopSuffix = searchControl.GetComponentValue(NameComponent.NameOrder.LoopSuffix);
            }
            AddNumberRange(RangeFromTextBox.Text, RangeToTextBox.Text, template);
        }

        private void ImportButton_Click(object sender, EventArgs e)
        {
            if (importFileDialog.ShowDialog() == DialogResult.OK)
            {
                // The import form is shown without waiting, so anything it does with this control
                // happens after this handler returns.
                ImportForm importForm = new ImportForm();
                importForm.importType = "Loop Reservation";
                importForm.destination = this;
                importForm.fileName = importFileDialog.FileName;
                importForm.Show();
            }
        }

        /// <summary>
        /// Writes every new row with a valid, free name to RCM, the current user as its creator.
        /// </summary>
        private void ReserveButton_Click(object sender, EventArgs e)
        {
            // Counts only rows written without error; it decides both the final message and
            // whether the range table is updated.
            int reserved = 0;
            foreach (DataGridViewRow row in loopDataGridView.Rows)
            {
                if ((string)row.Cells[LoopReservationColumns.Status.ToString()].Value != STATUS_NEW)
                {
                    continue;
                }
                Loop loop = (Loop)row.Tag;
                // The Job Number, Comment and Project cells are editable and edits do not flow
                // back to Tag, so they are copied into the loop here; Convert.ToString turns a
                // null cell into an empty string.
                loop.JobNumber = Convert.ToString(row.Cells[LoopReservationColumns.JobNumber.ToString()].Value);
                loop.Comment = Convert.ToString(row.Cells[LoopReservationColumns.Comment.ToString()].Value);
                loop.Project = Convert.ToString(row.Cells[LoopReservationColumns.Project.ToString()].Value);
                // ProjectID is looked up from the project name in the cell, so an edited name
                // changes the project written.
                loop.ProjectID = DatabaseUtility.GetProjectIDByName(loop.Project);
                // With no identified user, creator and last editor keep the Loop defaults.
                if (LoginForm.CurrentUser != null)
                {
                    loop.CreatorUserID = LoginForm.CurrentUser.ID;
                    loop.LastEditUserID = LoginForm.CurrentUser.ID;
                }
                try
                {
                    DatabaseUtility.AddLoop(loop);
                    // The new LoopID is read back from RCM so the row can open details later.
                    loop.LoopID = DatabaseUtility.GetLoop(loop).LoopID;
                    row.Cells[LoopReservationColumns.LoopID.ToString()].Value = loop.LoopID.ToString();
                    row.Cells[LoopReservationColumns.Status.ToString()].Value = STATUS_RESERVED;
                    reserved++;
                }
                catch (Exception ex)
                {
                    BeaconLogger.post("LoopReservationUserControl::Reserve " + ex.Message);
                    row.Cells[LoopReservationColumns.Status.ToString()].Value = STATUS_TAKEN;
                }
            }
            // A range taken from the free number finder: its last number is kept in LOOP_NUMBER_RANGE
            // for the area, unit and measured variable (LastNumberUsedNew, set by the finder).
            if (reserved > 0 && loopRangeFilter != null && loopRangeSelected != null)
            {
                DatabaseUtility.UpdateLoopNumberRangeTable(loopRangeFilter);
                // Clearing the selection stops a later Reserve from updating the range table again
                // and Add Range from using the finder template; loopRangeFilter is kept.
                loopRangeSelected = null;
            }
            MessageBox.Show(reserved + " loop name(s) reserved.", "Loop Reservation", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Opens the details of a loop that is in RCM; new rows have no details yet.
        /// </summary>
        private void DetailsButton_Click(object sender, EventArgs e)
        {
            DataGridViewRow row = loopDataGridView.CurrentRow;
            Loop loop = row == null ? null : row.Tag as Loop;
            // New rows and failed rows have no RCM ID, so only Reserved rows with a positive ID
            // open; rows reserved in this session qualify after their ID is read back.
            if (loop == null || (string)row.Cells[LoopReservationColumns.Status.ToString()].Value != STATUS_RESERVED || loop.LoopID <= 0)
            {
                return;
            }
            // The form is given the approved tag list and this control as parent before it is
            // filled with the loop's ID and shown modally.
            LoopDetailsForm detailsForm = new LoopDetailsForm(BeaconSystemVaribales.getBeaconSystemVaribales().AllApprovedTagsList);
            detailsForm.SetParent(this);
            detailsForm.Populate(loop.LoopID);
            detailsForm.ShowDialog(this);
        }
        #endregion
    }
}
