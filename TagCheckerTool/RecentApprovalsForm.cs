/*
 * Lets the user pick a project, a date range and a report type, then writes a CSV report for that
 * choice to a file picked in a save dialog. The constructor fills the project list from the
 * database and the type list from the ReportType enum. The click handler reads the current
 * selections and builds the column lists for the chosen type. It passes them, with the picker
 * dates and the project's display name, to
 * BeaconRCM.DatabaseUtility.ConvertDatabaseQueryToCSVFormat and writes the text that call returns.
 * The two list item classes hold the value behind each combo entry while showing only its name.
 */
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;

using BeaconRCM;

namespace TagCheckerTool
{
    public partial class RecentApprovalsForm : Form
    {
        /// <summary>
        /// Order matters here. The type list is filled by counting from None up to, but not
        /// including, End, so each value's number equals its index in TypeComboBox. End is only the
        /// stopping point and never shows as a choice. A new report type must go before End and
        /// needs its own case in GenerateReportButton_Click, or it falls to the default branch.
        /// </summary>
        public enum ReportType
        {
            None = 0,
            Loop = 1,
            Spec = 2,
            Loop_Revision = 3,
            Spec_Revision = 4,
            Panel_Strip_Revision = 5,
            End = 6
        }

        /// <summary>
        /// Combo box entry for a project. The box displays ToString, which is Name, while Pk keeps
        /// the id read from the database. Reports are requested by this display name, not by Pk.
        /// </summary>
        public class ProjectListBoxItem
        {
            public string Name = null;
            public int Pk = -1;

            public ProjectListBoxItem(string name, int pk)
            {
                Name = name;
                Pk = pk;
            }

            public override string ToString()
            {
                return Name;
            }
        }

        /// <summary>
        /// Combo box entry for a report type, pairing the shown label with the enum value that
        /// picks the report branch.
        /// </summary>
        public class ReportTypeListBoxItem
        {
            public string Name = null;
            public ReportType type = ReportType.None;

            public ReportTypeListBoxItem(string name, ReportType ty)
            {
                Name = name;
                type = ty;
            }

            public override string ToString()
            {
                return Name;
            }
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="RecentApprovalsForm"/> class.
        /// </summary>
        public RecentApprovalsForm()
        {
            // InitializeComponent must run first, because populate fills the combo boxes it
            // creates.
            InitializeComponent();
            populate();
            setUpToolTips();
 
        }

        private void setUpToolTips()
        {
            ToolTip toolTip1 = new ToolTip();

            // Set up the delays for the ToolTip.
            toolTip1.AutoPopDelay = 5000;
            toolTip1.InitialDelay = 1000;
            toolTip1.ReshowDelay = 1000;
            // Force the ToolTip text to be displayed whether or not the form is active.
            toolTip1.ShowAlways = true;
        }

        private void populate()
        {
            PopulateProjectsList();
            PopulateTypeList();

            // Index 1 is Loop, because entries are added in enum order with None at index 0. The
            // entries exist only after PopulateTypeList, so this line must follow it.
            TypeComboBox.SelectedIndex = 1;
        }

        /// <summary>
        /// Populates the type list.
        /// </summary>
        public void PopulateTypeList()
        {
            // Walks None through Panel_Strip_Revision, six entries. The label swaps underscores
            // for spaces, so Loop_Revision shows as "Loop Revision". None is listed too, and
            // choosing it leads to the default branch of the report switch. The list is not
            // cleared first, so a second call appends a duplicate set.
            for ( ReportType idx = ReportType.None ; idx < ReportType.End ; idx++ )
            {
                TypeComboBox.Items.Add(new ReportTypeListBoxItem(idx.ToString().Replace('_', ' '), idx));
            }
        }

        /// <summary>
        /// Populates the projects list.
        /// </summary>
        public void PopulateProjectsList()
        {
            // Cleared first so that a repeated call replaces the list rather than adding to it.
            ProjectComboBox.Items.Clear();

            // Any exception from the database call or the loop is swallowed. Projects added before
            // the failure stay in the list. If none were added, the box is left empty with no
            // selection, and the report button then refuses to run.
            try
            {
                ArrayList projects = MELRADEXDatabaseInterface.
                        GetMELRADEXProjects();

                // The foreach casts each element to ProjectInformation; an element of another type
                // throws InvalidCastException, which the catch below absorbs.
                foreach (ProjectInformation pi in projects)
                {
                    ProjectListBoxItem projItem = 
                        new ProjectListBoxItem(pi.ProjectName, pi.MELRADEXProjectID);
                    ProjectComboBox.Items.Add(projItem);
                }
            }
            catch (Exception)
            { 
                //couldn't populate. ignore.
            }

            // Selecting the first entry gives the form a default project; with an empty list
            // SelectedIndex stays -1.
            if (ProjectComboBox.Items.Count > 0)
            {
                ProjectComboBox.SelectedIndex=0;
            }
        }

        /// <summary>
        /// Returns the selected project's Pk, or -1 when nothing is selected.
        /// </summary>
        private int getCurrentlySelectedProjectPk()
        {
            ProjectListBoxItem pli = (ProjectListBoxItem)ProjectComboBox.SelectedItem;
            if (pli != null)
                return pli.Pk;
            else
                return -1;
        }

        /// <summary>
        /// Falls back to None when nothing is selected, which the report switch handles like any
        /// type without a case.
        /// </summary>
        private ReportType getCurrentlySelectedReportType()
        {
            ReportTypeListBoxItem tli = (ReportTypeListBoxItem)TypeComboBox.SelectedItem;
            if (tli != null)
                return tli.type;
            else
                return ReportType.None;
        }

        private void GenerateReportButton_Click(object sender, EventArgs e)
        {
            // Checked before the save dialog opens because every report branch calls
            // ProjectComboBox.SelectedItem.ToString(), which would throw on null.
            if (ProjectComboBox.SelectedItem == null)
            {
                MessageBox.Show("No project selected.");
                return;
            }
            if (genReportSaveFileDialog.ShowDialog() == DialogResult.OK)
            {
                string filename = genReportSaveFileDialog.FileName;

                // Creating the writer creates or overwrites the chosen file right away, before the
                // report type is looked at, so even the default branch leaves an empty file in
                // place.
                StreamWriter sw = new StreamWriter(filename);
            
                // Becomes true only in a branch that wrote report text; it chooses the closing
                // message.
                bool success = false;

                // primaryColumnNames lists the report's columns. allColumnNames repeats them in
                // the same order after a leading "Name" entry. The loop, spec and revision
                // branches pass both lists to the six-argument overload; the panel strip branch
                // passes only the primary list.
                ArrayList primaryColumnNames = new ArrayList();
                ArrayList allColumnNames = new ArrayList();
                string csvFormat = string.Empty;

                switch (getCurrentlySelectedReportType())
                {
                    // Loop report: loop name, revision number (taken from the loop revision column
                    // set), then the approved and construction dates.
                    case ReportType.Loop:
                        primaryColumnNames.Add(
                            DatabaseUtilityConstant.LoopTableColumnNameRCM.Loop_Name.ToString());
                        primaryColumnNames.Add(
                        DatabaseUtilityConstant.LoopRevisonTableColumnNameRCM.Rev_No.ToString());
                        primaryColumnNames.Add(
                            DatabaseUtilityConstant.LoopTableColumnNameRCM.Approved_Date.ToString());
                        primaryColumnNames.Add(
                            DatabaseUtilityConstant.LoopTableColumnNameRCM.Construction_Date.ToString());
                        allColumnNames.Add("Name");
                        allColumnNames.Add(
                            DatabaseUtilityConstant.LoopTableColumnNameRCM.Loop_Name.ToString());
                        allColumnNames.Add(
                            DatabaseUtilityConstant.LoopRevisonTableColumnNameRCM.Rev_No.ToString());
                        allColumnNames.Add(
                            DatabaseUtilityConstant.LoopTableColumnNameRCM.Approved_Date.ToString());
                        allColumnNames.Add(
                            DatabaseUtilityConstant.LoopTableColumnNameRCM.Construction_Date.ToString());
                        // The project goes by its display name, since ProjectListBoxItem.ToString
                        // returns Name. The pickers show only month, day and year, but their Value
                        // still carries a time of day, and that full DateTime is what is passed.
                        csvFormat = 
                        BeaconRCM.DatabaseUtility.ConvertDatabaseQueryToCSVFormat(
                            new Loop(), StartDateTimePicker.Value, EndDateTimePicker.Value, 
                            ProjectComboBox.SelectedItem.ToString(), primaryColumnNames, allColumnNames);
                        
                        sw.Write(csvFormat);
                        success = true;
                        break;
                    // Spec report, built from tag columns: tag number, revision number and
                    // approved date, with no construction date column.
                    case ReportType.Spec:
                        primaryColumnNames.Add(
                            DatabaseUtilityConstant.TagTableColumnNameRCM.Tag_Number.ToString());
                        primaryColumnNames.Add(
                            DatabaseUtilityConstant.TagRevisionTableColumnNameRCM.Rev_No.ToString());
                        primaryColumnNames.Add(
                            DatabaseUtilityConstant.TagTableColumnNameRCM.Approved_Date.ToString());
                        allColumnNames.Add("Name");
                        allColumnNames.Add(
                            DatabaseUtilityConstant.TagTableColumnNameRCM.Tag_Number.ToString());
                        allColumnNames.Add(
                            DatabaseUtilityConstant.TagRevisionTableColumnNameRCM.Rev_No.ToString());
                        allColumnNames.Add(
                            DatabaseUtilityConstant.TagTableColumnNameRCM.Approved_Date.ToString());
                        csvFormat =
                        BeaconRCM.DatabaseUtility.ConvertDatabaseQueryToCSVFormat(
                            new Tag(), StartDateTimePicker.Value, EndDateTimePicker.Value,
                            ProjectComboBox.SelectedItem.ToString(), primaryColumnNames, allColumnNames);

                        sw.Write(csvFormat);
                        success = true;
                        break;

                    // Revision reports list the revision's description and number (RCM keeps no old
                    // name or number), plus the review (IFC), received (approved) and installed
                    // (construction) dates.
                    case ReportType.Loop_Revision:
                        primaryColumnNames.Add(
                            DatabaseUtilityConstant.LoopRevisonTableColumnNameRCM.Rev_Desc.ToString());
                        primaryColumnNames.Add(
                            DatabaseUtilityConstant.LoopRevisonTableColumnNameRCM.Rev_No.ToString());
                        primaryColumnNames.Add(
                            DatabaseUtilityConstant.LoopRevisonTableColumnNameRCM.Forecast_Date.ToString());
                        primaryColumnNames.Add(
                            DatabaseUtilityConstant.LoopRevisonTableColumnNameRCM.Approved_Date.ToString());
                        primaryColumnNames.Add(
                            DatabaseUtilityConstant.LoopRevisonTableColumnNameRCM.Construction_Date.ToString());

                        allColumnNames.Add("Name");
                        allColumnNames.Add(
                            DatabaseUtilityConstant.LoopRevisonTableColumnNameRCM.Rev_Desc.ToString());
                        allColumnNames.Add(
                            DatabaseUtilityConstant.LoopRevisonTableColumnNameRCM.Rev_No.ToString());
                        allColumnNames.Add(
                            DatabaseUtilityConstant.LoopRevisonTableColumnNameRCM.Forecast_Date.ToString());
                        allColumnNames.Add(
                            DatabaseUtilityConstant.LoopRevisonTableColumnNameRCM.Approved_Date.ToString());
                        allColumnNames.Add(
                            DatabaseUtilityConstant.LoopRevisonTableColumnNameRCM.Construction_Date.ToString());

                        
                        // Same call as the loop report; the LoopRevision instance picks the query.
                        csvFormat =
                        BeaconRCM.DatabaseUtility.ConvertDatabaseQueryToCSVFormat(
                            new LoopRevision(), StartDateTimePicker.Value, EndDateTimePicker.Value,
                            ProjectComboBox.SelectedItem.ToString(), primaryColumnNames, allColumnNames);

                        sw.Write(csvFormat);
                        success = true;
                        break;

                    // Mirrors the loop revision case column for column, using the tag revision
                    // columns and a TagRevision instance.
                    case ReportType.Spec_Revision:
                        primaryColumnNames.Add(
                            DatabaseUtilityConstant.TagRevisionTableColumnNameRCM.Rev_Desc.ToString());
                        primaryColumnNames.Add(
                            DatabaseUtilityConstant.TagRevisionTableColumnNameRCM.Rev_No.ToString());
                        primaryColumnNames.Add(
                            DatabaseUtilityConstant.TagRevisionTableColumnNameRCM.Forecast_Date.ToString());
                        primaryColumnNames.Add(
                            DatabaseUtilityConstant.TagRevisionTableColumnNameRCM.Approved_Date.ToString());
                        primaryColumnNames.Add(
                            DatabaseUtilityConstant.TagRevisionTableColumnNameRCM.Construction_Date.ToString());

                        allColumnNames.Add("Name");
                        allColumnNames.Add(
                            DatabaseUtilityConstant.TagRevisionTableColumnNameRCM.Rev_Desc.ToString());
                        allColumnNames.Add(
                            DatabaseUtilityConstant.TagRevisionTableColumnNameRCM.Rev_No.ToString());
                        allColumnNames.Add(
                            DatabaseUtilityConstant.TagRevisionTableColumnNameRCM.Forecast_Date.ToString());
                        allColumnNames.Add(
                            DatabaseUtilityConstant.TagRevisionTableColumnNameRCM.Approved_Date.ToString());
                        allColumnNames.Add(
                            DatabaseUtilityConstant.TagRevisionTableColumnNameRCM.Construction_Date.ToString());


                        csvFormat =
                        BeaconRCM.DatabaseUtility.ConvertDatabaseQueryToCSVFormat(
                            new TagRevision(), StartDateTimePicker.Value, EndDateTimePicker.Value,
                            ProjectComboBox.SelectedItem.ToString(), primaryColumnNames, allColumnNames);

                        sw.Write(csvFormat);
                        success = true;
                        break;

                    // The panel strip report draws on several column sets. It lists panel and
                    // strip names, then the strip revision number and its IFC, approved and
                    // construction dates. The comment, last editor id, user name and last edit
                    // time follow.
                    case ReportType.Panel_Strip_Revision:
                        primaryColumnNames.Add(
                            DatabaseUtilityConstant.PanelTableRCM.Panel_Name.ToString());
                        primaryColumnNames.Add(
                            DatabaseUtilityConstant.StripTableRCM.Strip_Name.ToString());
                        primaryColumnNames.Add(
                            DatabaseUtilityConstant.StripRevisionTableRCM.Rev_Number.ToString());
                        primaryColumnNames.Add(
                            DatabaseUtilityConstant.StripRevisionTableRCM.IFC_Date.ToString());
                        primaryColumnNames.Add(
                            DatabaseUtilityConstant.StripRevisionTableRCM.Approved_Date.ToString());
                        primaryColumnNames.Add(
                            DatabaseUtilityConstant.StripRevisionTableRCM.Construction_Date.ToString());
                        primaryColumnNames.Add(
                            DatabaseUtilityConstant.StripRevisionTableRCM.COMMENT.ToString());
                        primaryColumnNames.Add(
                            DatabaseUtilityConstant.StripRevisionTableRCM.Last_Edit_ID.ToString());
                        primaryColumnNames.Add(
                            DatabaseUtilityConstant.MELRADEXUserTableColumnNameRCM.In_User_Name.ToString());
                        primaryColumnNames.Add(
                            DatabaseUtilityConstant.StripRevisionTableRCM.Last_Edit.ToString());
                        


                        // Only the primary list was built for this report, so the five-argument
                        // overload is used.
                        csvFormat =
                        BeaconRCM.DatabaseUtility.ConvertDatabaseQueryToCSVFormat(
                            new StripRevision(), StartDateTimePicker.Value, EndDateTimePicker.Value,
                            ProjectComboBox.SelectedItem.ToString(), primaryColumnNames);
                        sw.Write(csvFormat);
                        success = true;
                        break;
                    // None, or any value without a case, writes nothing and leaves success false.
                    default:
                        break;
                }
                // Flush and Close run after the switch for every type, including the default
                // branch.
                sw.Flush();
                sw.Close();
                //show popup message
                if (success)
                {
                    MessageBox.Show("Report generated succesfully.");
                }
                else 
                {
                    // Reached for None or any type without a case; the file created above remains,
                    // empty.
                    MessageBox.Show("Report format doesn't exist.");
                }
            }
        }

        private void DoneButton_Click(object sender, EventArgs e)
        {
            Close();
        }


    }
}
