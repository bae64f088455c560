/*
 * Dialog that looks for runs of unused loop numbers for an area, unit and measured variable taken
 * from a parent LoopReservationUserControl, and hands a chosen run back to that parent. Every
 * search rebuilds the shared rangeFilter from the text boxes and fetches the last number used,
 * from the loop-range table or, failing that, from the loop table. Only the Find button then lists
 * the gaps between the sorted used numbers in the grid. Picking a row sets the parent's selected
 * range and filter, has the parent refresh its controls and closes the dialog; opening with a
 * parent runs one search but leaves the grid empty.
 */
using System;
using System.Windows.Forms;

namespace TagCheckerTool
{
    public partial class LoopReservationNumberGap : Form
    {
        /// <summary>
        /// Set by SetParent; the selection button writes the chosen range and filter back into it.
        /// </summary>
        LoopReservationUserControl _parentControl = null;
        /// <summary>
        /// Replaced by a new object on every search, so whatever the selection button set on it is
        /// lost if Find is pressed again; null until the first search runs.
        /// </summary>
        BeaconRCM.LoopRange rangeFilter = null;
        string area = string.Empty;
        string unitNumber = string.Empty;
        string measuredVar = string.Empty;

        /// <summary>
        /// Whether LOOP_NUMBER_RANGE has a row for the last search's area, unit and measured
        /// variable; FindOpenLoopNumbers copies it into that search's filter.
        /// </summary>
        bool loopRangeExistsInTable = true;

        public LoopReservationNumberGap()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Reads the parent's LoopRangeFilter right after SetParent, so both must be non-null here;
        /// then fills the boxes and runs a first search without filling the grid.
        /// </summary>
        public LoopReservationNumberGap(LoopReservationUserControl parentControl) : this()
        {
            SetParent(parentControl);
            area = _parentControl.LoopRangeFilter.Area;
            unitNumber = _parentControl.LoopRangeFilter.Unit;
            measuredVar = _parentControl.LoopRangeFilter.MeasuredVar;
            SetFormState();
        }

        public void SetParent(LoopReservationUserControl parentControl)
        {
            _parentControl = parentControl;
        }

        private void SetFormState()
        {
            areaTextBox.Text = area;
            unitTextBox.Text = unitNumber;
            measureVariableTextBox.Text = measuredVar;

            FindOpenLoopNumbers();
        }

        /// <summary>
        /// Builds the reservation from the first selected grid row: it starts at that row's From
        /// value, runs for the requested count and keeps the row's To value as its upper limit.
        /// </summary>
        private void useRangeButton_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(numberOfLoopNamesTextBox.Text))
            {
                MessageBox.Show("Please enter a value for Number of Loop Names.");
            }
            else if (foundRangeGridView.Rows.Count == 0)
            {
                MessageBox.Show("Available Range grid is empty. Please generate list and select a row before continuing.");
            }
            else
            {
                bool isRangeSelected = false;

                foreach (DataGridViewRow row in foundRangeGridView.Rows)
                {
                    if (row.Selected)
                    {
                        BeaconRCM.LoopRangeNumber loopRangeNumber = new BeaconRCM.LoopRangeNumber();
                        loopRangeNumber.LoopNumberFromSelected = (int)row.Cells["fromColumn"].Value;
                        loopRangeNumber.LoopNumberBottom = loopRangeNumber.LoopNumberFromSelected;
                        // Example: From 101 with 5 loop names gives LoopNumberToSelected 101 + 4 =
                        // 105, which also becomes LastNumberUsedNew; Convert.ToInt16 throws on
                        // text that isn't a whole number within the 16-bit range.
                        loopRangeNumber.LoopNumberToSelected = loopRangeNumber.LoopNumberFromSelected + (Convert.ToInt16(numberOfLoopNamesTextBox.Text) - 1);
                        loopRangeNumber.LoopNumberTop = (int)row.Cells["toColumn"].Value;

                        rangeFilter.LastNumberUsedNew = loopRangeNumber.LoopNumberToSelected;
                        _parentControl.LoopRangeSelected = loopRangeNumber;

                        isRangeSelected = true;
                        break;
                    }
                }

                // The count and filter reach the parent even when no row is selected; only the
                // refresh and close wait for a selection.
                rangeFilter.NumberOfLoopNames = (int)Convert.ToInt16(numberOfLoopNamesTextBox.Text);
                _parentControl.LoopRangeFilter = rangeFilter;

                if (!isRangeSelected)
                {
                    MessageBox.Show("Please select an available range from the grid.");
                }
                else
                {
                    _parentControl.PopulateRangeNumberControls();
                    this.Close();
                }
            }
        }

        private void closeButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// FindOpenLoopNumbers must run first because it rebuilds rangeFilter from the boxes,
        /// including the minimum gap, before the grid is built from it.
        /// </summary>
        private void findOpenLoopNumbersButton_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(minimumGapRangeTextBox.Text))
            {
                MessageBox.Show("Please enter a value for Minimum Gap Range.");
                return;
            }

            FindOpenLoopNumbers();
            PopulateFoundRangeGridView();
        }

        /// <summary>
        /// Fetches the last number used for the filter; a failure is only logged, so the box keeps
        /// its previous value.
        /// </summary>
        private void FindOpenLoopNumbers()
        {
            BeaconRCM.LoopRange loopRange = null;
            SetLoopRangeFilter();

            try
            {
                loopRange = BeaconRCM.DatabaseUtility.GetLoopRange(rangeFilter);

                // With no row in the loop-range table, the last number comes from the loop table
                // instead, and the flag records that for this filter and the next one.
                if (loopRange == null)
                {
                    loopRange = BeaconRCM.DatabaseUtility.GetLastNumberUsedFromRCMLoop(rangeFilter);
                    loopRangeExistsInTable = false;
                }
                else
                {
                    loopRangeExistsInTable = true;
                }
                rangeFilter.LoopRangeExistsInTable = loopRangeExistsInTable;

                if (loopRange != null)
                {
                    rangeFilter.LastNumberUsedDB = loopRange.LastNumberUsedDB;
                    lastNumberUsedTextBox.Text = rangeFilter.LastNumberUsedDB.ToString();
                }
            }
            catch (Exception ex)
            {
                BeaconLogger.post("LoopReservationNumberGap::FindOpenLoopNumbers () Attempt to retrieve Last Number Used has failed.  Exception: " + ex.Message);
            }
        }

        /// <summary>
        /// Empty boxes leave the matching properties as a new LoopRange sets them; the last-used
        /// value comes from its box, so it holds the previous search's result.
        /// </summary>
        private void SetLoopRangeFilter()
        {
            rangeFilter = new BeaconRCM.LoopRange();
            rangeFilter.Area = areaTextBox.Text;
            rangeFilter.Unit = unitTextBox.Text;
            rangeFilter.MeasuredVar = measureVariableTextBox.Text;

            if (!string.IsNullOrEmpty(minimumGapRangeTextBox.Text))
            {
                rangeFilter.MinimumGapRange = (int)Convert.ToInt16(minimumGapRangeTextBox.Text);
            }

            if (!string.IsNullOrEmpty(lastNumberUsedTextBox.Text))
            {
                rangeFilter.LastNumberUsedDB = (int)Convert.ToInt16(lastNumberUsedTextBox.Text);
            }

            if (!string.IsNullOrEmpty(numberOfLoopNamesTextBox.Text))
            {
                rangeFilter.NumberOfLoopNames = (int)Convert.ToInt16(numberOfLoopNamesTextBox.Text);
            }

            rangeFilter.LoopRangeExistsInTable = loopRangeExistsInTable;
        }

        private void PopulateFoundRangeGridView()
        {
            System.Collections.ArrayList loopRangeNumberList = new System.Collections.ArrayList();
            System.Collections.ArrayList openLoopRanges = new System.Collections.ArrayList();
            BeaconRCM.LoopRangeNumber loopRangeNumberToPopulate = null;
            loopRangeNumberList = BeaconRCM.DatabaseUtility.GetLoopRangeList(rangeFilter);
            // ArrayList.Sort orders the entries by their own IComparable implementation; the gap
            // scan below relies on ascending loop numbers.
            loopRangeNumberList.Sort();

            int LoopRangeListCount = loopRangeNumberList.Count - 1;
            int prevousLoopNumber = 0;
            int currentLoopNumber = 0;
            // A gap counts when at least the minimum number of free numbers lie strictly between
            // two used ones, hence the +1: with a minimum of 10, used numbers 20 and 31 differ by
            // 11 and give the free range 21 to 30.
            int gapRange = Convert.ToInt16(minimumGapRangeTextBox.Text) + 1;
            for (int i = 0; i <= LoopRangeListCount; i++)
            {
                BeaconRCM.LoopRangeNumber currentLoopRangeNumber = (BeaconRCM.LoopRangeNumber)loopRangeNumberList[i];
                // The first entry only seeds the previous number. A single number is checked
                // against 0 below it and the boundary above it; an empty list leaves the grid empty.
                if (i == 0 && LoopRangeListCount > 0)
                {
                    prevousLoopNumber = currentLoopRangeNumber.LoopNumber;
                    currentLoopNumber = currentLoopRangeNumber.LoopNumber;
                }
                else
                {
                    currentLoopNumber = (int)currentLoopRangeNumber.LoopNumber;

                    if ((currentLoopNumber - prevousLoopNumber) >= gapRange)
                    {
                        loopRangeNumberToPopulate = new BeaconRCM.LoopRangeNumber();
                        loopRangeNumberToPopulate.LoopNumberBottom = prevousLoopNumber + 1;  //never remove the +1 here
                        loopRangeNumberToPopulate.LoopNumberTop = currentLoopNumber - 1;    //never remove the -1 here

                        openLoopRanges.Add(loopRangeNumberToPopulate);
                    }

                    if (i == LoopRangeListCount)
                    {
                        // After the highest used number the space up to the boundary for that
                        // number is checked too; with a boundary of 999 and highest 980, 19 meets
                        // a gap of 11 and lists 981 to 999, boundary included.
                        int topRangeBoundaryValue = InformationUtility.GetTopLoopRangeValue(currentLoopNumber);
                        if ((topRangeBoundaryValue - currentLoopNumber) >= gapRange)
                        {
                            loopRangeNumberToPopulate = new BeaconRCM.LoopRangeNumber();
                            loopRangeNumberToPopulate.LoopNumberBottom = currentLoopNumber + 1; //never remove the +1 here
                            loopRangeNumberToPopulate.LoopNumberTop = topRangeBoundaryValue;

                            openLoopRanges.Add(loopRangeNumberToPopulate);
                        }
                    }

                    prevousLoopNumber = currentLoopNumber;
                }
            }

            // Old results are cleared so the grid shows only this search's ranges; the values
            // added here are what the selection button reads back from the From and To cells.
            foundRangeGridView.Rows.Clear();

            Object[] row;
            foreach (Object loopRange in openLoopRanges)
            {
                BeaconRCM.LoopRangeNumber currentLoopRangeNumber = (BeaconRCM.LoopRangeNumber)loopRange;
                row = new Object[] { currentLoopRangeNumber.LoopNumberBottom, currentLoopRangeNumber.LoopNumberTop };
                foundRangeGridView.Rows.Add(row);
            }
        }
    }
}
