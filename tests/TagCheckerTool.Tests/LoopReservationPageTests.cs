/*
 * Drives the Loop Reservation page, its free-number finder, unit lookup and .xls import through
 * their handlers on one shared host Form, and checks the grid's "name: status" rows and the LOOP
 * rows written to RCM. The one-time setup makes a MELRADEX plant with unit 947 in the scope of
 * "LRP Project" and unit 948 outside it, a four-part loop naming convention, and the two
 * measured-variable codes; the one-time teardown deletes the loops, number ranges and project, and
 * deletes a code only if setup inserted it. The tests share the plant, so the loops one reserves
 * stay in RCM while the others run. Message boxes are answered through Dialogs, and Dialogs.Next
 * handles a form the page opens.
 */
using System;
using System.Collections.Generic;
using System.Data.OracleClient;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using BeaconRCM;
using NUnit.Framework;
using TagCheckerTool;
using static BeaconRCM.MadeUpRows;
using static TagCheckerTool.Tests.Pages;

namespace TagCheckerTool.Tests
{
    /// <summary>
    /// Modules -> Loop Reservation (LoopReservationUserControl), driven through its own calls and
    /// click handlers: names typed in the search filter, the free number finder
    /// (LoopReservationNumberGap), the unit lookup (UnitLookupForm) and the .xls import (ImportForm,
    /// data/LoopReservationImport.xls, read through the Jet stand-in). Runs on a MELRADEX plant made up
    /// for the run: area 57, unit 947 (the numbers the .xls names) in the scope of project "LRP Project"
    /// (the .xls names it too), and unit 948 outside it, removed afterwards. Needs the stand-in
    /// databases (stubs/setup-databases.sh) and a display (xvfb-run).
    /// </summary>
    [TestFixture]
    [NonParallelizable]
    [Apartment(ApartmentState.STA)]
    public class LoopReservationPageTests
    {
        /// <summary>
        /// Key is the id of the plant, area and unit 947, of the project and of the convention
        /// type; unit 948 is Key + 1.
        /// </summary>
        private static readonly int Key = 500000 + Numbers.Next(90000);
        private static readonly string PlantName = "LRP" + Key;
        private const string AreaName = "57";
        private const string UnitNumber = "947";
        private const string MeasuredVar = "WQ";
        private const string ImportMeasuredVar = "WR";
        private const string ProjectName = "LRP Project";
        /// <summary>
        /// Set from what EquipmentCode returns; teardown deletes a code only when its flag is true,
        /// so a code that was there before is kept.
        /// </summary>
        private bool insertedMeasuredVar;
        private bool insertedImportMeasuredVar;
        /// <summary>
        /// The one Form every page is shown on; it is set last in setup, so teardown treats null as
        /// a setup that did not finish.
        /// </summary>
        private Form host;

        #region made-up rows
        [OneTimeSetUp]
        public void MakeUpUnit()
        {
            StartProgram(true);
            PlantUnit(Key, PlantName, AreaName, UnitNumber, "Unit " + Key);
            OracleConnection melradex = DatabaseUtility.ConnectToMELRADEX();
            // Unit 948 shares the plant and area but has no scope row, so the project's unit
            // lookup leaves it out.
            Run(melradex, "INSERT INTO plant_area_unit (unit_id, area_id, plant_id, unit_num, unit_name) VALUES (:p0, :p1, :p1, '948', 'Out of scope')", Key + 1, Key);
            Run(melradex, "INSERT INTO engineering_project (eng_proj_id, engineer_name, proj_del_flg) VALUES (:p0, :p1, 'N')", Key, ProjectName);
            // The only scope row of the project, for unit Key (947) at level 2.
            Run(melradex, "INSERT INTO engineering_scope_level (eng_proj_id, unit_id, scope_level) VALUES (:p0, :p0, 2)", Key);
            // The RCM project points at MELRADEX project Key, which ChooseProject matches.
            Run(DatabaseUtility.ConnectToRCM(), "INSERT INTO project_information (project_name, melradex_project_id, creation_date) VALUES (:p0, :p1, SYSDATE)", ProjectName, Key);
            Run(melradex, "INSERT INTO tag_convention_type (tag_conv_type_id, tag_conv_type_name) VALUES (:p0, 'Loop')", Key);
            // Loops: area (2 digits), "-" unit number (3), "-" measured variable (2 letters), "-" loop number (4 digits).
            string[] attributes = { "AREA NAME", "UNIT NUMBER", "LOOP MEASURED VAR.", "LOOP NUMBER" };
            // Template "0" takes digits and "A" letters; the first part has no separator, so names
            // run like 57-947-WQ-0101.
            string[] templates = { "0", "0", "A", "0" };
            int[] sizes = { 2, 3, 2, 4 };
            for (int seq = 0; seq < attributes.Length; seq++)
                Convention(Key, Key, seq, attributes[seq], templates[seq], seq == 0 ? "" : "-", sizes[seq]);
            insertedMeasuredVar = EquipmentCode(MeasuredVar, CodeType.LoopMeasureVariable);
            insertedImportMeasuredVar = EquipmentCode(ImportMeasuredVar, CodeType.LoopMeasureVariable);
            host = NewHost();
        }

        [OneTimeTearDown]
        public void RemoveMadeUpRows()
        {
            if (host == null)
            {
                return;
            }
            host.Dispose();
            OracleConnection rcm = DatabaseUtility.ConnectToRCM();
            // Revisions first, because their subquery finds them through the loops the next
            // statement deletes; LOOP is quoted as an identifier because it is an Oracle reserved
            // word.
            Run(rcm, "DELETE FROM loop_revision WHERE loop_id IN (SELECT loop_id FROM \"LOOP\" WHERE plant_name = :p0)", PlantName);
            Run(rcm, "DELETE FROM \"LOOP\" WHERE plant_name = :p0", PlantName);
            // Number ranges recorded for either measured variable in area 57 and unit 947.
            Run(rcm, "DELETE FROM loop_number_range WHERE area = :p0 AND unit = :p1 AND measured_variable IN (:p2, :p3)", AreaName, UnitNumber, MeasuredVar, ImportMeasuredVar);
            if (insertedMeasuredVar)
                Run(rcm, "DELETE FROM equipment_code WHERE equipment_code = :p0 AND code_type = :p1", MeasuredVar, (int)CodeType.LoopMeasureVariable);
            if (insertedImportMeasuredVar)
                Run(rcm, "DELETE FROM equipment_code WHERE equipment_code = :p0 AND code_type = :p1", ImportMeasuredVar, (int)CodeType.LoopMeasureVariable);
            Run(rcm, "DELETE FROM project_information WHERE project_name = :p0", ProjectName);

            OracleConnection melradex = DatabaseUtility.ConnectToMELRADEX();
            Run(melradex, "DELETE FROM engineering_scope_level WHERE eng_proj_id = :p0", Key);
            Run(melradex, "DELETE FROM engineering_project WHERE eng_proj_id = :p0", Key);
            RemoveUnit(Key);
        }
        #endregion

        #region driving the page
        private LoopReservationUserControl NewPage()
        {
            LoopReservationUserControl page = Show(host, new LoopReservationUserControl());
            // Puts the made-up unit in the filter, so typed names are checked against its
            // convention.
            Field<SearchFilterUserControl>(page, "searchControl").UpdateFilterUnit(
                MELRADEXDatabaseInterface.GetUnit(PlantName, AreaName, UnitNumber));
            // Lets the messages the filter posted run before a test types into it.
            Application.DoEvents();
            return page;
        }

        /// <summary>Types a name component into the page's search filter.</summary>
        private static void Type(LoopReservationUserControl page, NameComponent.NameOrder component, string text)
        {
            // Finds the text box named after the enum member plus "TextBox", searching nested
            // controls, for example AreaNameTextBox; [0] throws when none exists.
            Field<SearchFilterUserControl>(page, "searchControl").Controls.Find(component + "TextBox", true)[0].Text = text;
        }

        /// <summary>Loop name and status of each row of the page's grid, as "name: status".</summary>
        private static string[] Rows(LoopReservationUserControl page)
        {
            DataGridView grid = Field<DataGridView>(page, "loopDataGridView");
            string[] rows = new string[grid.Rows.Count];
            for (int i = 0; i < rows.Length; i++)
                rows[i] = grid.Rows[i].Cells["LoopName"].Value + ": " + grid.Rows[i].Cells["Status"].Value;
            return rows;
        }

        /// <summary>Chooses the made-up project in the page's search filter, as its drop-down lists it.</summary>
        private static void ChooseProject(LoopReservationUserControl page)
        {
            SearchFilterUserControl filter = Field<SearchFilterUserControl>(page, "searchControl");
            // The drop-down handler fills the list, which is then searched for project id Key.
            Click(filter, "ProjectComboBox_DropDown");
            ComboBox projects = Field<ComboBox>(filter, "ProjectComboBox");
            foreach (ProjectInformation project in projects.Items)
                if (project.MELRADEXProjectID == Key)
                    projects.SelectedItem = project;
        }

        private static string Name(string measuredVar, string number)
        {
            // For example, Name("WQ", "0101") gives "57-947-WQ-0101".
            return AreaName + "-" + UnitNumber + "-" + measuredVar + "-" + number;
        }
        #endregion

        [Test]
        [Timeout(120000)]
        public void ReserveTypedNameAndAFreeRange_ThenSearchAndRefreshAfterDelete()
        {
            LoopReservationUserControl page = NewPage();
            Type(page, NameComponent.NameOrder.AreaName, AreaName);
            Type(page, NameComponent.NameOrder.LoopMeasuredVar, MeasuredVar);
            Type(page, NameComponent.NameOrder.LoopNumber, "0101");
            // The filter's unit supplies 947, so the name added is 57-947-WQ-0101 with status new.
            Click(page, "AddReservationButton_Click");

            // The same name again (pending in the grid) and a name with letters in its number: the
            // page says so in a message box and lists them unreserved.
            using (new Dialogs())
            {
                // The repeated name matches the pending row and is listed as taken; 01A1 has a
                // letter where the template wants digits and is listed as invalid.
                Click(page, "AddReservationButton_Click");
                Type(page, NameComponent.NameOrder.LoopNumber, "01A1");
                Click(page, "AddReservationButton_Click");
            }
            CollectionAssert.AreEqual(new[] {
                Name(MeasuredVar, "0101") + ": " + LoopReservationUserControl.STATUS_NEW,
                Name(MeasuredVar, "0101") + ": " + LoopReservationUserControl.STATUS_TAKEN,
                Name(MeasuredVar, "01A1") + ": " + LoopReservationUserControl.STATUS_INVALID }, Rows(page));

            using (new Dialogs())
                Click(page, "ReserveButton_Click");
            // Reserving turns the pending row into a LOOP row owned by the logged-in user.
            Assert.AreEqual(Name(MeasuredVar, "0101") + ": " + LoopReservationUserControl.STATUS_RESERVED, Rows(page)[0]);
            Assert.AreEqual(1, CountRcm("SELECT COUNT(*) FROM \"LOOP\" WHERE plant_name = :p0 AND measured_variable = :p1 AND loop_num = '0101' AND user_id = :p2",
                PlantName, MeasuredVar, LoginForm.CurrentUser.ID));

            // Find Free Numbers: above 0101 the free range runs to 999; 3 names from 102 are reserved.
            LoopReservationNumberGap gapForm = new LoopReservationNumberGap(page);
            Click(gapForm, "findOpenLoopNumbersButton_Click");
            DataGridView ranges = Field<DataGridView>(gapForm, "foundRangeGridView");
            Assert.AreEqual(2, ranges.Rows.Count);
            Assert.AreEqual(1, ranges.Rows[0].Cells["fromColumn"].Value);
            Assert.AreEqual(100, ranges.Rows[0].Cells["toColumn"].Value);
            Assert.AreEqual(102, ranges.Rows[1].Cells["fromColumn"].Value);
            Assert.AreEqual(999, ranges.Rows[1].Cells["toColumn"].Value);
            ranges.ClearSelection();
            ranges.Rows[1].Selected = true;
            Field<TextBox>(gapForm, "numberOfLoopNamesTextBox").Text = "3";
            // Three names from the selected range give 102 to 104 in the page's range boxes.
            Click(gapForm, "useRangeButton_Click");
            Assert.AreEqual("102", Field<TextBox>(page, "RangeFromTextBox").Text);
            Assert.AreEqual("104", Field<TextBox>(page, "RangeToTextBox").Text);

            // The range adds three rows after the three already listed, which is why rows 3 to 5
            // are checked.
            Click(page, "AddRangeButton_Click");
            using (new Dialogs())
                Click(page, "ReserveButton_Click");
            CollectionAssert.AreEqual(new[] {
                Name(MeasuredVar, "0102") + ": " + LoopReservationUserControl.STATUS_RESERVED,
                Name(MeasuredVar, "0103") + ": " + LoopReservationUserControl.STATUS_RESERVED,
                Name(MeasuredVar, "0104") + ": " + LoopReservationUserControl.STATUS_RESERVED }, new ArraySegment<string>(Rows(page), 3, 3));
            // Reserving the range records 104 as the last number used for WQ in this unit.
            Assert.AreEqual(1, CountRcm("SELECT COUNT(*) FROM loop_number_range WHERE area = :p0 AND unit = :p1 AND measured_variable = :p2 AND last_number_used = 104",
                AreaName, UnitNumber, MeasuredVar));

            // Search lists the four reserved loops; a loop deleted in its details leaves the list on refresh.
            Type(page, NameComponent.NameOrder.LoopNumber, string.Empty);
            Click(page, "SearchButton_Click");
            Assert.AreEqual(4, Rows(page).Length);
            Loop first = null;
            foreach (DataGridViewRow row in Field<DataGridView>(page, "loopDataGridView").Rows)
                if (((Loop)row.Tag).LoopNumber == "0101")
                    first = (Loop)row.Tag;
            Assert.Greater(first.LoopID, 0);
            DatabaseUtility.SetLoopDeletedState(first.LoopID, DatabaseUtilityConstant.DeletedState.DeletedFreeForUse);
            // Running the search again drops the deleted loop, leaving 3 rows.
            page.RunSearchAgainOnFocusedRow();
            CollectionAssert.DoesNotContain(Rows(page), Name(MeasuredVar, "0101") + ": " + LoopReservationUserControl.STATUS_RESERVED);
            Assert.AreEqual(3, Rows(page).Length);
        }

        [Test]
        [Timeout(120000)]
        public void LookupUnitOfTheChosenProject_ThenReserveOpenDetailsAndSearchTheProject()
        {
            // A page with no unit in its filter; the lookup fills it in.
            LoopReservationUserControl page = Show(host, new LoopReservationUserControl());
            // The project is chosen first, so the lookup lists only units in its scope.
            ChooseProject(page);
            // "..." lists the units in the project's scope; OK puts the chosen one in the filter.
            List<string> units = new List<string>();
            using (Dialogs dialogs = new Dialogs())
            {
                // Walks the tree three levels deep (plant, area, unit), then picks the first unit
                // and presses OK.
                dialogs.Next = delegate(Form lookup)
                {
                    TreeView tree = Field<TreeView>(lookup, "SelectTreeView");
                    foreach (TreeNode plant in tree.Nodes)
                        foreach (TreeNode area in plant.Nodes)
                            foreach (TreeNode unit in area.Nodes)
                                units.Add(unit.Name);
                    tree.SelectedNode = tree.Nodes[0].Nodes[0].Nodes[0];
                    Click(lookup, "OKButton_Click");
                };
                Click(Field<SearchFilterUserControl>(page, "searchControl"), "UnitLookupButton_Click");
            }
            // Only unit 947 appears, named "U-" + Key; unit 948 (Key + 1) is out of scope.
            CollectionAssert.AreEqual(new[] { "U-" + Key }, units);

            Type(page, NameComponent.NameOrder.AreaName, AreaName);
            // WR with number 0401, kept apart from the numbers the other tests use.
            Type(page, NameComponent.NameOrder.LoopMeasuredVar, ImportMeasuredVar);
            Type(page, NameComponent.NameOrder.LoopNumber, "0401");
            Click(page, "AddReservationButton_Click");
            using (new Dialogs())
                Click(page, "ReserveButton_Click");

            // Details opens the loop just reserved.
            Form details = null;
            using (Dialogs dialogs = new Dialogs())
            {
                // Keeps the form the Details button opened and closes it at once.
                dialogs.Next = delegate(Form form) { details = form; form.Close(); };
                Click(page, "DetailsButton_Click");
            }
            Assert.IsInstanceOf<LoopDetailsForm>(details);

            // The search uses the chosen project and the typed fields, so it finds only the loop
            // just reserved.
            Click(page, "SearchButton_Click");
            CollectionAssert.AreEqual(new[] { Name(ImportMeasuredVar, "0401") + ": " + LoopReservationUserControl.STATUS_RESERVED }, Rows(page));
        }

        [Test]
        [Timeout(120000)]
        public void ImportFromXls_TakesTheUnitAndProjectFromTheSheetAndSkipsIgnoredColumns()
        {
            // 0302 is reserved already; the sheet also has a name with an unknown measured variable.
            Loop taken = NewLoop(MELRADEXDatabaseInterface.GetUnit(PlantName, AreaName, UnitNumber), AreaName, ImportMeasuredVar, "0302");
            DatabaseUtility.AddLoop(taken);

            LoopReservationUserControl page = NewPage();
            ImportForm importForm = new ImportForm();
            // The import type, destination page and file are set before Show.
            importForm.importType = "Loop Reservation";
            importForm.destination = page;
            importForm.fileName = Path.Combine(TestContext.CurrentContext.TestDirectory, "data", "LoopReservationImport.xls");
            importForm.Show();
            try
            {
                // Selectors matching a sheet header are set; the others start on the ignore entry.
                int ignored = 0;
                foreach (Control control in Field<TableLayoutPanel>(importForm, "columnConfigPanel").Controls)
                {
                    ComboBox selector = control as ComboBox;
                    if (selector == null)
                        continue;
                    // A selector whose header matched shows its field; the rest show the ignore
                    // entry.
                    if ("Ignore This Column".Equals(selector.SelectedItem))
                    {
                        ignored++;
                    }
                    else if (selector.Name == "Loop Measured Variable")
                    {
                        Assert.AreEqual("Measured Variable", selector.SelectedItem);
                    }
                }
                Assert.AreEqual(4, ignored); // Loop Function, Free Segment, IFC Date, MELRADEX User

                // The import adds the sheet's rows to the page grid.
                Click(importForm, "importDataButton_Click");
            }
            finally
            {
                importForm.Dispose();
            }
            // 0301 is new, 0302 is already reserved, and the unknown measured variable W1 makes
            // 0303 invalid.
            CollectionAssert.AreEqual(new[] {
                Name(ImportMeasuredVar, "0301") + ": " + LoopReservationUserControl.STATUS_NEW,
                Name(ImportMeasuredVar, "0302") + ": " + LoopReservationUserControl.STATUS_TAKEN,
                "57-947-W1-0303: " + LoopReservationUserControl.STATUS_INVALID }, Rows(page));

            using (new Dialogs())
                Click(page, "ReserveButton_Click");
            // The loop is written with the made-up unit's name, job number JLRP and wired Y.
            Assert.AreEqual(1, CountRcm("SELECT COUNT(*) FROM \"LOOP\" WHERE plant_name = :p0 AND unit_name = :p1 AND loop_num = '0301' AND job_number = 'JLRP' AND wired = 'Y'",
                PlantName, "Unit " + Key));
            // Still one row for 0302, so the taken name was not written again.
            Assert.AreEqual(1, CountRcm("SELECT COUNT(*) FROM \"LOOP\" WHERE plant_name = :p0 AND loop_num = '0302'", PlantName));

            // A search on the sheet's project lists the loop imported into it.
            ChooseProject(page);
            Type(page, NameComponent.NameOrder.LoopNumber, "0301");
            Click(page, "SearchButton_Click");
            CollectionAssert.AreEqual(new[] { Name(ImportMeasuredVar, "0301") + ": " + LoopReservationUserControl.STATUS_RESERVED }, Rows(page));
        }
    }
}
