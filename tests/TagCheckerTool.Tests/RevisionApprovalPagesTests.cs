/*
 * Drives the Revision Management pages, Loop and Tag Approval, and the approved-tag export through
 * their own handlers, then checks what each one wrote to the RCM database. A one-time setup signs
 * the user in. It writes a MELRADEX plant, area and unit with loop and tag naming rules, a
 * project, a panel sub category and equipment codes, all keyed on one number, Key. Each test adds
 * its own loops, tags, panels or strips, with ids from Key to Key + 4. It places a page in the
 * shared host form with Pages.Show, sets grid cells as a user would type them, calls handlers with
 * Click or Call, and pumps messages with WaitFor while the pages' background searches fill their
 * grids. Pages.Dialogs answers the message boxes and file dialogs the handlers open. Setup must
 * run before any test, because Reserve and TestUnit rely on the signed-in user and the made-up
 * unit, and the teardown removes rows by Key..Key + 9, by plant name and by project name.
 */
using System;
using System.Collections;
using System.Data.OracleClient;
using System.IO;
using System.Reflection;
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
    /// Modules -> Revision Management: the Loop, Specification (tag) and Panel Rev Management tabs,
    /// Loop Approval and Tag Approval, and Export -> Approved Tags, each driven through its own
    /// control's handlers as a click would call them, on a MELRADEX plant/area/unit, project, loops
    /// and tags made up for the run (removed afterwards). Needs the stand-in databases
    /// (stubs/setup-databases.sh) and a display (xvfb-run).
    /// </summary>
    [TestFixture]
    [NonParallelizable]
    [Apartment(ApartmentState.STA)]
    public class RevisionApprovalPagesTests
    {
        /// <summary>
        /// Every made-up row hangs off Key. If Numbers.Next gives 12345, Key is 812345, the tests
        /// use ids 812345 to 812349, and the teardown clears Key..Key + 9, so any new id a test
        /// takes must stay within Key + 9.
        /// </summary>
        private static readonly int Key = 800000 + Numbers.Next(90000);
        private static readonly string PlantName = "RAP" + Key;
        private const string AreaName = "78";
        /// <summary>
        /// This is always three digits, 100 to 999, as the unit number rule below asks. For Key =
        /// 812345, 812345 % 900 = 545, giving "645".
        /// </summary>
        private static readonly string UnitNumber = (100 + Key % 900).ToString();
        /// <summary>
        /// Q followed by one letter chosen by Key % 26. For Key = 812345 the remainder is 1, giving
        /// "QB": the two letters the loop measured-variable rule wants.
        /// </summary>
        private static readonly string MeasuredVar = "Q" + (char)('A' + Key % 26);
        private static readonly string ProjectName = "RAPPROJ" + Key;
        private static readonly string Requestor = "rap" + Key;
        /// <summary>
        /// Uses the same letter as MeasuredVar, "YB" for Key = 812345. The panel tests build names
        /// such as 645-YB101 from it.
        /// </summary>
        private static readonly string PanelCode = "Y" + (char)('A' + Key % 26);
        /// <summary>
        /// Set in setup from EquipmentCode's result; the teardown deletes the measured-variable
        /// code only when this is true.
        /// </summary>
        private bool insertedMeasuredVar;
        /// <summary>
        /// The same rule as the flag above, applied to the panel equipment code.
        /// </summary>
        private bool insertedPanelCode;
        /// <summary>
        /// The one shown form that each page test is placed into. It is created last in setup, so
        /// the teardown reads null as a setup that never got that far.
        /// </summary>
        private Form host;

        #region made-up rows
        /// <summary>
        /// Runs once before all tests. It starts the program signed in, so Reserve later finds
        /// LoginForm.CurrentUser, then writes the unit, project, naming rules, sub category and
        /// codes.
        /// </summary>
        [OneTimeSetUp]
        public void MakeUpUnit()
        {
            // Without a DISPLAY, StartProgram ignores the fixture before any row is written.
            StartProgram(true);
            PlantUnit(Key, PlantName, AreaName, UnitNumber, "Unit " + Key);
            OracleConnection melradex = DatabaseUtility.ConnectToMELRADEX();
            // The project's id is Key, the same as the unit's. Later MELRADEX inserts therefore
            // pass Key once, as :p1, for both eng_proj_id and unit_id.
            Run(melradex, "INSERT INTO engineering_project (eng_proj_id, engineer_name, proj_del_flg) VALUES (:p0, :p1, 'N')", Key, ProjectName);
            // Two convention types are made: Key for loop names and Key + 1 for instrument tag
            // names. The Convention calls below attach their segments to these ids.
            Run(melradex, "INSERT INTO tag_convention_type (tag_conv_type_id, tag_conv_type_name) VALUES (:p0, 'Loop')", Key);
            Run(melradex, "INSERT INTO tag_convention_type (tag_conv_type_id, tag_conv_type_name) VALUES (:p0, 'Instrument (Conventional)')", Key + 1);
            // Loops: area (2 digits), "-" unit number (3), "-" measured variable (2 letters), "-" loop number (4 digits).
            Convention(Key, Key, 0, "AREA NAME", "0", "", 2);
            // With these four segments, a loop for Key = 812345 is named 78-645-QB-0401, the form
            // the tests build by joining AreaName, UnitNumber, MeasuredVar and the number with
            // dashes.
            Convention(Key, Key, 1, "UNIT NUMBER", "0", "-", 3);
            Convention(Key, Key, 2, "LOOP MEASURED VAR.", "A", "-", 2);
            Convention(Key, Key, 3, "LOOP NUMBER", "0", "-", 4);
            // Tags: unit number (3), "-" component number (4 digits; the sheets' "Tag Number").
            Convention(Key, Key + 1, 10, "UNIT NUMBER", "0", "", 3);
            // Under the tag rule, a tag for Key = 812345 comes out as 645-0501: the unit number
            // and the four-digit component number.
            Convention(Key, Key + 1, 11, "COMPONENT NUMBER", "0", "-", 4);
            // The sub category JB gets id Key. MelradexPanelAndStrip points panels at that id, and
            // the panel import sheet names JB as its Category.
            Run(melradex, "INSERT INTO panel_sub_category (panel_sub_category_id, panel_sub_category_name) VALUES (:p0, 'JB')", Key);

            // The two results decide whether the teardown may delete these codes again.
            insertedMeasuredVar = EquipmentCode(MeasuredVar, CodeType.LoopMeasureVariable);
            insertedPanelCode = EquipmentCode(PanelCode, CodeType.PanelEquipment);
            // Created last, so a non-null host tells the teardown that all the rows above were
            // written.
            host = NewHost();
        }

        /// <summary>
        /// Runs after all tests. It clears RCM first, then MELRADEX, then the unit itself.
        /// </summary>
        [OneTimeTearDown]
        public void RemoveMadeUpRows()
        {
            // Setup ended before NewHost, for example when it was ignored for want of a display,
            // so nothing is removed.
            if (host == null)
            {
                return;
            }
            host.Dispose();
            // Each revision table is cleared before its parent, because its DELETE finds its rows
            // through a subquery on the parent table; the other order would leave the revisions
            // behind.
            OracleConnection rcm = DatabaseUtility.ConnectToRCM();
            // Tags made from a request row carry the project's name, not the plant's.
            Run(rcm, "DELETE FROM tag_revision WHERE tag_id IN (SELECT tag_id FROM tag WHERE plant_name = :p0 OR melradex_project_id = :p1 OR melradex_cmpnt_id BETWEEN :p2 AND :p3)", PlantName, ProjectName, Key, Key + 9);
            // A tag counts as made up if it matches any one of these: the plant name, the project
            // name, or a MELRADEX component id in Key..Key + 9.
            Run(rcm, "DELETE FROM tag WHERE plant_name = :p0 OR melradex_project_id = :p1 OR melradex_cmpnt_id BETWEEN :p2 AND :p3", PlantName, ProjectName, Key, Key + 9);
            // Loops are matched by plant name or by a MELRADEX loop id in Key..Key + 9, which
            // covers the reserved loops and the ones approved from MELRADEX.
            Run(rcm, "DELETE FROM loop_revision WHERE loop_id IN (SELECT loop_id FROM \"LOOP\" WHERE plant_name = :p0 OR melradex_loop_id BETWEEN :p1 AND :p2)", PlantName, Key, Key + 9);
            Run(rcm, "DELETE FROM \"LOOP\" WHERE plant_name = :p0 OR melradex_loop_id BETWEEN :p1 AND :p2", PlantName, Key, Key + 9);
            // Strips and panels reach RCM only through the panel tests, which use ids Key and Key
            // + 2, both inside this range.
            Run(rcm, "DELETE FROM strip_revision WHERE strip_id IN (SELECT strip_id FROM strip WHERE melradex_strip_id BETWEEN :p0 AND :p1)", Key, Key + 9);
            Run(rcm, "DELETE FROM strip WHERE melradex_strip_id BETWEEN :p0 AND :p1", Key, Key + 9);
            Run(rcm, "DELETE FROM panel WHERE melradex_panel_id BETWEEN :p0 AND :p1", Key, Key + 9);
            // The requestor's RCM user row, added by the export test or by submitting a request.
            Run(rcm, "DELETE FROM melradex_user WHERE in_user_name = :p0", Requestor);
            // The project information row written by the date-keeping approval test.
            Run(rcm, "DELETE FROM project_information WHERE melradex_project_id = :p0", Key);
            // Equipment codes are deleted only when setup's EquipmentCode calls reported adding
            // them.
            if (insertedPanelCode)
                Run(rcm, "DELETE FROM equipment_code WHERE equipment_code = :p0 AND code_type = :p1", PanelCode, (int)CodeType.PanelEquipment);
            if (insertedMeasuredVar)
                Run(rcm, "DELETE FROM equipment_code WHERE equipment_code = :p0 AND code_type = :p1", MeasuredVar, (int)CodeType.LoopMeasureVariable);

            // On the MELRADEX side, strips go before their panels. Loops and components are found
            // by their unit id, Key.
            OracleConnection melradex = DatabaseUtility.ConnectToMELRADEX();
            Run(melradex, "DELETE FROM panel_strip WHERE panel_id BETWEEN :p0 AND :p1", Key, Key + 9);
            Run(melradex, "DELETE FROM panel WHERE panel_id BETWEEN :p0 AND :p1", Key, Key + 9);
            Run(melradex, "DELETE FROM panel_sub_category WHERE panel_sub_category_id = :p0", Key);
            Run(melradex, "DELETE FROM loop WHERE unit_id = :p0", Key);
            Run(melradex, "DELETE FROM component WHERE unit_id = :p0", Key);
            Run(melradex, "DELETE FROM engineering_project WHERE eng_proj_id = :p0", Key);
            // The unit goes last, after every loop, component and panel that names it.
            RemoveUnit(Key);
        }

        /// <summary>
        /// Looked up on each call, by the plant, area and unit number made up in setup.
        /// </summary>
        private static Unit TestUnit()
        {
            return MELRADEXDatabaseInterface.GetUnit(PlantName, AreaName, UnitNumber);
        }

        /// <summary>A loop reserved in RCM as the Loop Reservation page writes it.</summary>
        private static Loop Reserve(string number, bool wired)
        {
            // The loop is built on the made-up unit and measured variable with the given
            // four-digit number, such as 0401.
            Loop loop = NewLoop(TestUnit(), AreaName, MeasuredVar, number);
            loop.IsWired = wired;
            // Creator and editor are the user set by StartProgram(true) in setup.
            loop.CreatorUserID = LoginForm.CurrentUser.ID;
            loop.LastEditUserID = LoginForm.CurrentUser.ID;
            loop.JobNumber = string.Empty;
            DatabaseUtility.AddLoop(loop);
            // The returned loop is the one read back from RCM. The tests use its LoopID in their
            // queries.
            return DatabaseUtility.GetLoop(loop);
        }

        /// <summary>A MELRADEX panel (of the made-up project and unit) with one strip, both with this id.</summary>
        private static void MelradexPanelAndStrip(int id, string panelName, string stripName)
        {
            OracleConnection melradex = DatabaseUtility.ConnectToMELRADEX();
            // The panel's project, unit and sub category all take Key (:p2), which ties it to the
            // made-up project, unit and JB sub category. The requestor is its user_name.
            Run(melradex, "INSERT INTO panel (panel_id, panel_name, eng_proj_id, unit_id, user_name, panel_sub_category, chg_date) VALUES (:p0, :p1, :p2, :p2, :p3, :p2, SYSDATE)", id, panelName, Key, Requestor);
            // The strip passes id as both strip_id and panel_id, so it belongs to the panel
            // inserted just above and shares its id.
            Run(melradex, "INSERT INTO panel_strip (strip_id, panel_id, strip_name, eng_proj_id, unit_id, user_name, chg_date) VALUES (:p0, :p0, :p1, :p2, :p2, :p3, SYSDATE)", id, stripName, Key, Requestor);
        }
        #endregion

        #region driving a page
        private static DataGridViewRow FindRow(DataGridView grid, string column, string value)
        {
            // Returns the first row whose cell in column holds exactly value as a string, or null.
            // A cell holding null or a non-string never matches. WaitFor polls this while a search
            // thread fills the grid.
            foreach (DataGridViewRow row in grid.Rows)
            {
                if (value.Equals(row.Cells[column].Value as string))
                    return row;
            }
            return null;
        }

        /// <summary>
        /// A one-sheet workbook (first row the headers) for the pages' Import buttons. It is written
        /// as .xlsx content under an .xls name; the Excel reader behind the Jet stand-in tells the
        /// formats apart by their content.
        /// </summary>
        private static string Workbook(string[] headers, string[] values)
        {
            // One fixed name per run. Each import test writes the file and deletes it in its
            // finally.
            string path = Path.Combine(Path.GetTempPath(), "rap" + Key + ".xls");
            // Leaving the using closes the package, which writes the file before the path is
            // returned.
            using (DocumentFormat.OpenXml.Packaging.SpreadsheetDocument document = DocumentFormat.OpenXml.Packaging.SpreadsheetDocument.Create(path, DocumentFormat.OpenXml.SpreadsheetDocumentType.Workbook))
            {
                DocumentFormat.OpenXml.Packaging.WorkbookPart workbook = document.AddWorkbookPart();
                workbook.Workbook = new DocumentFormat.OpenXml.Spreadsheet.Workbook();
                DocumentFormat.OpenXml.Packaging.WorksheetPart sheetPart = workbook.AddNewPart<DocumentFormat.OpenXml.Packaging.WorksheetPart>();
                DocumentFormat.OpenXml.Spreadsheet.SheetData data = new DocumentFormat.OpenXml.Spreadsheet.SheetData();
                // Only two rows are written: the headers, then one row of values in the same
                // column order.
                foreach (string[] line in new[] { headers, values })
                {
                    DocumentFormat.OpenXml.Spreadsheet.Row row = new DocumentFormat.OpenXml.Spreadsheet.Row();
                    foreach (string text in line)
                    {
                        DocumentFormat.OpenXml.Spreadsheet.Cell cell = new DocumentFormat.OpenXml.Spreadsheet.Cell();
                        // Inline strings keep each cell's text in the cell itself, so the workbook
                        // needs no shared-string part.
                        cell.DataType = DocumentFormat.OpenXml.Spreadsheet.CellValues.InlineString;
                        cell.InlineString = new DocumentFormat.OpenXml.Spreadsheet.InlineString(new DocumentFormat.OpenXml.Spreadsheet.Text(text));
                        row.Append(cell);
                    }
                    data.Append(row);
                }
                sheetPart.Worksheet = new DocumentFormat.OpenXml.Spreadsheet.Worksheet(data);
                // The Sheets list names the single sheet and points to its part by relationship
                // id. Without it, the workbook would list no sheet to read.
                workbook.Workbook.AppendChild(new DocumentFormat.OpenXml.Spreadsheet.Sheets(new DocumentFormat.OpenXml.Spreadsheet.Sheet()
                {
                    Id = workbook.GetIdOfPart(sheetPart),
                    SheetId = 1,
                    Name = "Sheet1"
                }));
            }
            return path;
        }

        /// <summary>The workbook read into the page by the Import button's form.</summary>
        private static void Import(string importType, Control page, string path)
        {
            // The form is given the kind of import, the page to fill and the workbook. It is then
            // shown, and its import button's handler is called directly.
            ImportForm import = new ImportForm();
            import.importType = importType;
            import.destination = page;
            import.fileName = path;
            import.Show();
            Click(import, "importDataButton_Click");
        }
        #endregion

        [Test]
        [Timeout(120000)]
        public void LoopRevManagement_SearchBookSoftRevisionValidateAndSubmit()
        {
            // A wired loop reserved at revision 0, which the page's search should find in the
            // made-up unit.
            Loop loop = Reserve("0401", true);
            string name = LoopUtility.GetName(loop);
            LoopRevisionManagmentUserControl page = Show(host, new LoopRevisionManagmentUserControl());
            // The search filter is narrowed to the made-up unit, as picking it in the filter would
            // do.
            Field<SearchFilterUserControl>(page, "searchControl").UpdateFilterUnit(TestUnit());

            // The search fills the grid later, so WaitFor pumps messages until the loop's row
            // shows up, or fails after 60 seconds.
            Click(page, "ApplyFilterButton_Click");
            DataGridView loops = Field<DataGridView>(page, "LoopsDataGridView");
            WaitFor(() => FindRow(loops, "LoopName", name) != null, "the search");

            DataGridViewRow found = FindRow(loops, "LoopName", name);
            Assert.AreEqual("0", found.Cells["RevisionNumber"].Value);
            // A click on column 1 of the found row books a revision request for that loop in the
            // lower grid.
            Call(page, "LoopsDataGridView_CellClick", loops, new DataGridViewCellEventArgs(1, found.Index));

            DataGridView requests = Field<DataGridView>(page, "LoopRevisionDataGridView");
            DataGridViewRow request = FindRow(requests, "LoopNameCol", name);
            Assert.IsNotNull(request);
            // A soft revision of a loop at revision 0 is listed as 0A.
            Assert.AreEqual("0A", request.Cells["RevNum"].Value);
            request.Cells["MELRADEXUser"].Value = Requestor;

            // The check writes its verdict into the status box; "is available" is taken to mean
            // the revision can be booked.
            Click(page, "CheckLoopRevisionsButton_Click");
            TextBox status = Field<TextBox>(page, "LoopRevisionStatusTextBox");
            StringAssert.Contains("is available", status.Text);
            // Submit writes the request: one loop_revision row 0A for this loop, and a status that
            // ends with Done.
            Click(page, "SubmitButton_Click");

            StringAssert.Contains("Done.", status.Text);
            Assert.AreEqual(1, CountRcm("SELECT COUNT(*) FROM loop_revision WHERE loop_id = :p0 AND rev_no = '0A'", loop.LoopID));

            // Export Status: the status window to a text file.
            string file = Path.Combine(Path.GetTempPath(), "rap" + Key + ".txt");
            // The save dialog the handler opens is not a message box, so Dialogs hands it to
            // ChooseFile, which types the path and presses Save. Leaving the using stops the
            // answering timer.
            using (Dialogs dialogs = new Dialogs())
            {
                dialogs.Next = ChooseFile(file, "Save");
                Click(page, "SaveRequestStatusButton_Click");
            }
            // The exported file must hold exactly the text of the status box.
            Assert.AreEqual(status.Text, File.ReadAllText(file));
            File.Delete(file);
        }

        [Test]
        [Timeout(120000)]
        public void LoopRevManagement_ARowAfterAWarningRowIsStillValidatedAndSubmitted()
        {
            // A non-wired loop (a warning) is booked first, a wired one second; only the second is submitted.
            Loop unwired = Reserve("0902", false);
            Loop wired = Reserve("0903", true);
            LoopRevisionManagmentUserControl page = Show(host, new LoopRevisionManagmentUserControl());
            Field<SearchFilterUserControl>(page, "searchControl").UpdateFilterUnit(TestUnit());
            // AddRevision puts both loops straight into the request grid at revision 0, without a
            // search.
            page.AddRevision(unwired, 0, ProjectName);
            page.AddRevision(wired, 0, ProjectName);
            DataGridView requests = Field<DataGridView>(page, "LoopRevisionDataGridView");
            foreach (DataGridViewRow row in requests.Rows)
                row.Cells["MELRADEXUser"].Value = Requestor;

            DataGridViewRow warned = FindRow(requests, "LoopNameCol", LoopUtility.GetName(unwired));
            DataGridViewRow valid = FindRow(requests, "LoopNameCol", LoopUtility.GetName(wired));
            // The revision each row was given is kept for the queries after Submit.
            string warnedRev = (string)warned.Cells["RevNum"].Value, validRev = (string)valid.Cells["RevNum"].Value;

            // The check must flag the unwired row as a warning and the wired one as valid. Submit
            // must then carry on past the warning row.
            Click(page, "CheckLoopRevisionsButton_Click");
            Assert.AreEqual((int)GUIConstant.ValidationFlag.Warning, warned.Cells["imageFlag"].Value);
            Assert.AreEqual((int)GUIConstant.ValidationFlag.Valid, valid.Cells["imageFlag"].Value);
            Click(page, "SubmitButton_Click");
            // Exactly one revision is booked for the valid row.
            Assert.AreEqual(1, CountRcm("SELECT COUNT(*) FROM loop_revision WHERE loop_id = :p0 AND rev_no = :p1", wired.LoopID, validRev));
            // None is booked for the warning row, even though it came first.
            Assert.AreEqual(0, CountRcm("SELECT COUNT(*) FROM loop_revision WHERE loop_id = :p0 AND rev_no = :p1", unwired.LoopID, warnedRev));
        }

        [Test]
        [Timeout(120000)]
        public void TagRevManagement_BookHardRevisionOfAMelradexTagSubmitAndOpenItsDetails()
        {
            // For Key = 812345 this is 645-0501, the name the tag rule builds.
            string name = UnitNumber + "-0501";
            // A MELRADEX component with id Key on the made-up unit and project, under loop 0, with
            // no RCM tag yet.
            Run(DatabaseUtility.ConnectToMELRADEX(), "INSERT INTO component (cmpnt_id, unit_id, cmpnt_name, cmpnt_num, eng_proj_id, loop_id, user_name) VALUES (:p0, :p1, :p2, '0501', :p1, 0, :p3)",
                Key, Key, name, Requestor);
            TagRevisionManagmentUserControl page = Show(host, new TagRevisionManagmentUserControl());
            Field<SearchFilterUserControl>(page, "searchControl").UpdateFilterUnit(TestUnit());

            Click(page, "ApplyFilterButton_Click");
            DataGridView tags = Field<DataGridView>(page, "TagsDataGridView");
            WaitFor(() => FindRow(tags, "TagName", name) != null, "the search");

            // Found only in MELRADEX: no RCM id, so Details and Delete are disabled.
            DataGridViewRow found = FindRow(tags, "TagName", name);
            // TagID 0 marks a row found only in MELRADEX.
            Assert.AreEqual(0, found.Cells["TagID"].Value);
            Assert.IsFalse(((DataGridViewDisableButtonCell)found.Cells["DetailButtons"]).Enabled);
            // A click on column 2 of the row books a request. The request carries the component's
            // project, which is checked next.
            Call(page, "TagssDataGridView_CellClick", tags, new DataGridViewCellEventArgs(2, found.Index));

            DataGridView requests = Field<DataGridView>(page, "TagRevisionDataGridView");
            DataGridViewRow request = FindRow(requests, "TagNameCol", name);
            Assert.IsNotNull(request);
            Assert.AreEqual(ProjectName, request.Cells["ProjectCol"].Value);
            // The requestor and the job number JT<Key> are typed in. The job number is read back
            // later from the booked revision.
            request.Cells["RequestorCol"].Value = Requestor;
            request.Cells["JobNumber"].Value = "JT" + Key;

            Click(page, "CheckTagRevisionsButton_Click");
            TextBox status = Field<TextBox>(page, "TagRevisionStatusTextBox");
            StringAssert.Contains("is available", status.Text);
            // Submit must end with Done in the status box.
            Click(page, "SubmitButton_Click");
            StringAssert.Contains("Done.", status.Text);

            // The tag was added to RCM, then its revision.
            ArrayList added = DatabaseUtility.GetTags(TagUtility.ParseName(name, TestUnit()));
            // Submitting a MELRADEX-only tag adds the tag to RCM, so exactly one tag now matches
            // the parsed name.
            Assert.AreEqual(1, added.Count);
            Tag tag = (Tag)added[0];
            // The first revision of the new tag is the one just booked.
            TagRevision revision = (TagRevision)DatabaseUtility.GetTagRevisions(tag.TagID)[0];
            Assert.AreEqual("JT" + Key, revision.JobNumber);

            // Details of the booked revision (the Details button's form), changed and saved.
            TagRevisionDetailsForm details = new TagRevisionDetailsForm();
            // Populate loads the details form from the revision id, as the Details button would.
            details.Populate(revision.RevisionID);
            Assert.AreEqual(name, details.NameData);
            Assert.AreEqual(Requestor, details.MELRADEXUserID);
            details.Comments = "checked " + Key;
            // OK must save the changed comment to the revision in RCM.
            Click(details, "OkButton_Click");
            Assert.AreEqual("checked " + Key, DatabaseUtility.GetTagRevision(revision.RevisionID).Comment);
        }

        [Test]
        [Timeout(120000)]
        public void TagRevManagement_ARowEditedAfterValidationIsNotSubmitted()
        {
            string name = UnitNumber + "-0911";
            TagRevisionManagmentUserControl page = Show(host, new TagRevisionManagmentUserControl());
            Field<SearchFilterUserControl>(page, "searchControl").UpdateFilterUnit(TestUnit());
            // The tag (645-0911 for Key = 812345) goes straight into the request grid, without a
            // search or a MELRADEX row.
            page.AddRevision(TagUtility.ParseName(name, TestUnit()), 0, ProjectName);
            DataGridViewRow request = FindRow(Field<DataGridView>(page, "TagRevisionDataGridView"), "TagNameCol", name);
            request.Cells["RequestorCol"].Value = Requestor;

            Click(page, "CheckTagRevisionsButton_Click");
            // The untouched row passes the check.
            Assert.AreEqual((int)GUIConstant.ValidationFlag.Valid, request.Cells["imageFlag"].Value);
            // An invalid revision typed after the check must be checked again before it can go in.
            request.Cells["RevNum"].Value = "A1";
            // Editing RevNum sets the flag back to Default and disables Submit.
            Assert.AreEqual((int)GUIConstant.ValidationFlag.Default, request.Cells["imageFlag"].Value);
            Assert.IsFalse(Field<Button>(page, "SubmitButton").Enabled);
            // Click runs the handler even though the button is disabled. The zero count below
            // therefore shows that the handler itself holds back the unchecked row.
            Click(page, "SubmitButton_Click");
            // No tag with this number was added under the project.
            Assert.AreEqual(0, CountRcm("SELECT COUNT(*) FROM tag WHERE cmpnt_num = '0911' AND melradex_project_id = :p0", ProjectName));
        }

        [Test]
        [Timeout(120000)]
        public void PanelRevManagement_BookSoftStripRevisionAddsPanelStripAndRevision()
        {
            // For Key = 812345 this is 645-YB101: the unit number, a dash, the panel equipment
            // code and 101.
            string panelName = UnitNumber + "-" + PanelCode + "101";
            string stripName = "RAP" + Key + "-TB1";
            // The MELRADEX panel and its strip both take id Key.
            MelradexPanelAndStrip(Key, panelName, stripName);
            PanelStripRevisionReservationUserControl page = Show(host, new PanelStripRevisionReservationUserControl());
            // This page's search filters by panel name, not by unit.
            Field<TextBox>(page, "PanelFilterTextBox").Text = panelName;

            Click(page, "ApplyFilterButton_Click");
            DataGridView strips = Field<DataGridView>(page, "PanelStripDataGridView");
            WaitFor(() => FindRow(strips, "StripName", stripName) != null, "the search");

            DataGridViewRow found = FindRow(strips, "StripName", stripName);
            Assert.AreEqual(panelName, found.Cells["PanelName"].Value);
            // A click on column 0 of the found strip books a revision request for it.
            Call(page, "PanelStripDataGridView_CellClick", strips, new DataGridViewCellEventArgs(0, found.Index));

            DataGridView requests = Field<DataGridView>(page, "PanelStripRevReqDataGridView");
            DataGridViewRow request = FindRow(requests, "StripNameCol", stripName);
            Assert.IsNotNull(request);
            Assert.AreEqual(ProjectName, request.Cells["ProjectCol"].Value);
            // The job number JP<Key> is what finds the strip_revision row after Submit.
            request.Cells["JobNumber"].Value = "JP" + Key;
            request.Cells["MELRADEXUser"].Value = Requestor;

            // This test calls no check before Submit. Submit itself must add the RCM panel, the
            // strip under it and one revision.
            Click(page, "SubmitButton_Click");
            StringAssert.Contains("Done.", Field<TextBox>(page, "PanelStripRequestStatusTextBox").Text);

            WiringPanel panel = DatabaseUtility.GetPanelByMELRADEXPanelID(Key);
            Strip strip = DatabaseUtility.GetStripByMELRADEXStripID(Key);
            Assert.AreEqual(panelName, panel.PanelName);
            // The strip must be attached to the RCM panel that was created with it.
            Assert.AreEqual(panel.PanelID, strip.PanelID);
            Assert.AreEqual(1, CountRcm("SELECT COUNT(*) FROM strip_revision WHERE strip_id = :p0 AND job_number = :p1", strip.StripID, "JP" + Key));

            // Details (the search row's Details button): the strip with its revision; a changed comment is saved.
            PanelStripDetailsForm details = new PanelStripDetailsForm();
            // Loads the details form from the RCM panel and strip, as the search row's Details
            // button would.
            details.Populate(panel, strip, null);
            DataGridView revisions = Field<DataGridView>(details, "PanelStripGridView");
            // Exactly one revision row is shown: the one just booked.
            Assert.AreEqual(1, revisions.Rows.Count);
            Assert.AreEqual("JP" + Key, revisions.Rows[0].Cells["JobNumberCol"].Value);
            details.Comments = "checked " + Key;
            // OK must save the comment on the strip itself.
            Click(details, "OkButton_Click");
            Assert.AreEqual("checked " + Key, DatabaseUtility.GetStripByMELRADEXStripID(Key).Comment);
        }

        [Test]
        public void PanelRevManagement_CellsCopiedFromTwoRowsOfAColumnArePasted()
        {
            // No database and no Timeout: three blank rows are made in the request grid, and only
            // the copy and paste handlers run.
            PanelStripRevisionReservationUserControl page = Show(host, new PanelStripRevisionReservationUserControl());
            DataGridView requests = Field<DataGridView>(page, "PanelStripRevReqDataGridView");
            for (int i = 0; i < 3; i++)
                requests.Rows.Add();
            requests.Rows[0].Cells["Comment"].Value = "first";
            requests.Rows[1].Cells["Comment"].Value = "second";

            requests.ClearSelection();
            // Two cells of one column are selected as the copy source.
            requests.Rows[0].Cells["Comment"].Selected = true;
            requests.Rows[1].Cells["Comment"].Selected = true;
            Click(page, "copyToolStripMenuItem_Click");
            requests.ClearSelection();
            // The paste target is a single cell in the third row.
            requests.Rows[2].Cells["Comment"].Selected = true;
            Click(page, "pasteToolStripMenuItem_Click");
            // Either copied text is accepted, so the test does not fix which of the two lands in
            // the single target cell.
            CollectionAssert.Contains(new[] { "first", "second" }, requests.Rows[2].Cells["Comment"].Value);
        }

        [Test]
        [Timeout(120000)]
        public void LoopApproval_ApproveAMelradexOnlyLoopIntoRcmThenUnapproveIt()
        {
            // For Key = 812345 this is 78-645-QB-0601. The MELRADEX loop takes id Key, the id that
            // GetLoopByMELRADEXLoopID uses below.
            string name = AreaName + "-" + UnitNumber + "-" + MeasuredVar + "-0601";
            Run(DatabaseUtility.ConnectToMELRADEX(), "INSERT INTO loop (loop_id, unit_id, loop_name, loop_num, eng_proj_id, user_name) VALUES (:p0, :p1, :p2, '0601', :p1, :p3)",
                Key, Key, name, Requestor);
            LoopApprovalUserControl page = Show(host, new LoopApprovalUserControl());
            Field<SearchFilterUserControl>(page, "loopSearchControl").UpdateFilterUnit(TestUnit());
            DataGridView loops = Field<DataGridView>(page, "loopDataGridView");

            Click(page, "loopRunSearchButton_Click");
            WaitFor(() => FindRow(loops, "LoopName", name) != null, "the search");
            DataGridViewRow found = FindRow(loops, "LoopName", name);
            // Before approval, the loop is neither reserved in RCM nor approved.
            Assert.AreEqual("No", found.Cells["ReservedInBeacon"].Value);
            Assert.AreEqual("No", found.Cells["LoopApproved"].Value);

            // The check-box cell selects the row for the Approve button.
            found.Cells["SelectLoop"].Value = true;
            // Dialogs without Next answers the confirmation box with Yes (or OK) and notes its
            // text.
            using (new Dialogs())
                Click(page, "loopApproveSelectedButton_Click");

            // The search runs again (on its own thread, sharing DatabaseUtility's results, so the
            // checks wait for it) and shows the loop reserved and approved.
            WaitFor(() => FindRow(loops, "LoopName", name) != null && "Yes".Equals(FindRow(loops, "LoopName", name).Cells["LoopApproved"].Value), "the search again");
            // Approving a MELRADEX-only loop must have added it to RCM under its MELRADEX id.
            Loop approved = DatabaseUtility.GetLoopByMELRADEXLoopID(Key);
            Assert.IsNotNull(approved, "the MELRADEX loop is added to RCM");
            Assert.IsTrue(DatabaseUtility.GetLoopApprovalStatus(approved.LoopID));
            found = FindRow(loops, "LoopName", name);
            Assert.AreEqual("Yes", found.Cells["ReservedInBeacon"].Value);
            // The refreshed row is selected again for the Unapprove button.
            found.Cells["SelectLoop"].Value = true;
            using (new Dialogs())
                Click(page, "loopUnapproveSeletedButton_Click");
            // Unapproving runs the search again on displayLoopSearchResultWorker. The test waits
            // for that thread to end before reading RCM.
            WaitFor(() => !Field<Thread>(page, "displayLoopSearchResultWorker").IsAlive, "the search again");
            Assert.IsFalse(DatabaseUtility.GetLoopApprovalStatus(approved.LoopID));
            // CountRcm is used here to read the one value the query returns: the loop's
            // deleted_state, which must be back at ToBeApproved.
            Assert.AreEqual((int)TagUtility.ApprovalState.ToBeApproved, CountRcm("SELECT deleted_state FROM \"LOOP\" WHERE loop_id = :p0", approved.LoopID));
        }

        [Test]
        [Timeout(120000)]
        public void LoopApproval_ShowsTagsToApproveForALoopWhoseTagWaitsInRcm()
        {
            string name = AreaName + "-" + UnitNumber + "-" + MeasuredVar + "-0618";
            OracleConnection melradex = DatabaseUtility.ConnectToMELRADEX();
            // A MELRADEX loop with id Key + 2 on the made-up unit and project.
            Run(melradex, "INSERT INTO loop (loop_id, unit_id, loop_name, loop_num, eng_proj_id, user_name) VALUES (:p0, :p1, :p2, '0618', :p1, :p3)",
                Key + 2, Key, name, Requestor);
            // Its component also takes id Key + 2 and has loop_id Key + 2 (:p0 used twice), so it
            // belongs to that loop.
            Run(melradex, "INSERT INTO component (cmpnt_id, unit_id, cmpnt_name, cmpnt_num, eng_proj_id, loop_id, user_name) VALUES (:p0, :p1, :p2, '0618', :p1, :p0, :p3)",
                Key + 2, Key, UnitNumber + "-0618", Requestor);
            // In RCM, a tag for that component waits in ToBeApproved. The loop's row must then
            // show Yes under HasTagToApprove.
            Run(DatabaseUtility.ConnectToRCM(), "INSERT INTO tag (melradex_cmpnt_id, loop_id, deleted, plant_name) VALUES (:p0, 0, :p1, :p2)",
                Key + 2, (int)TagUtility.ApprovalState.ToBeApproved, PlantName);
            LoopApprovalUserControl page = Show(host, new LoopApprovalUserControl());
            Field<SearchFilterUserControl>(page, "loopSearchControl").UpdateFilterUnit(TestUnit());
            DataGridView loops = Field<DataGridView>(page, "loopDataGridView");

            Click(page, "loopRunSearchButton_Click");
            WaitFor(() => FindRow(loops, "LoopName", name) != null, "the search");
            Assert.AreEqual("Yes", FindRow(loops, "LoopName", name).Cells["HasTagToApprove"].Value);
        }

        [Test]
        [Timeout(120000)]
        public void TagApproval_ApproveAMelradexOnlyTagIntoRcmThenUnapproveIt()
        {
            // A MELRADEX component with id Key + 1 under loop 0, with no RCM tag yet.
            string name = UnitNumber + "-0701";
            Run(DatabaseUtility.ConnectToMELRADEX(), "INSERT INTO component (cmpnt_id, unit_id, cmpnt_name, cmpnt_num, eng_proj_id, loop_id, user_name) VALUES (:p0, :p1, :p2, '0701', :p1, 0, :p3)",
                Key + 1, Key, name, Requestor);
            TagApprovalUserControl page = Show(host, new TagApprovalUserControl());
            Field<SearchFilterUserControl>(page, "tagSearchControl").UpdateFilterUnit(TestUnit());
            DataGridView tags = Field<DataGridView>(page, "tagDataGridView");

            Click(page, "tagRunSearchButton_Click");
            WaitFor(() => FindRow(tags, "TagName", name) != null, "the search");
            DataGridViewRow found = FindRow(tags, "TagName", name);
            // Not yet in RCM before approval.
            Assert.AreEqual("No", found.Cells["ReservedInBeacon"].Value);

            found.Cells["SelectTag"].Value = true;
            // The confirmation box is answered Yes by Dialogs.
            using (new Dialogs())
                Click(page, "tagApproveSelectedButton_Click");
            // The search runs again after approval, so the test waits for the row to show
            // approved.
            WaitFor(() => FindRow(tags, "TagName", name) != null && "Yes".Equals(FindRow(tags, "TagName", name).Cells["TagApproved"].Value), "the search again");
            Tag approved = DatabaseUtility.GetTagByMELRADEXTagID(Key + 1);
            Assert.IsNotNull(approved, "the MELRADEX tag is added to RCM");
            // Approving adds the tag to RCM with DeletedState Approved.
            Assert.AreEqual((int)TagUtility.ApprovalState.Approved, approved.DeletedState);

            found = FindRow(tags, "TagName", name);
            found.Cells["SelectTag"].Value = true;
            using (new Dialogs())
                Click(page, "tagUnapproveSelectedButton_Click");
            // Unapproving starts the search thread again; its end is waited for before reading
            // RCM.
            WaitFor(() => !Field<Thread>(page, "displayTagSearchResultWorker").IsAlive, "the search again");
            // The tag stays in RCM but returns to ToBeApproved.
            Assert.AreEqual((int)TagUtility.ApprovalState.ToBeApproved, DatabaseUtility.GetTagByMELRADEXTagID(Key + 1).DeletedState);
        }

        [Test]
        [Timeout(120000)]
        public void Approval_AMelradexOnlyRowThatCantBeAddedToRcmIsReported()
        {
            // A MELRADEX loop and its tag, numbered with a letter where the unit's rules ask for
            // digits, so approving them can't add them to RCM.
            string loopName = AreaName + "-" + UnitNumber + "-" + MeasuredVar + "-06A3";
            // Per the naming rule, the component number must be four digits. 07A3 breaks that, as
            // 06A3 does for the loop.
            string tagName = UnitNumber + "-07A3";
            OracleConnection melradex = DatabaseUtility.ConnectToMELRADEX();
            // The failing MELRADEX loop takes id Key + 4.
            Run(melradex, "INSERT INTO loop (loop_id, unit_id, loop_name, loop_num, eng_proj_id, user_name) VALUES (:p0, :p1, :p2, '06A3', :p1, :p3)",
                Key + 4, Key, loopName, Requestor);
            // Its component takes id Key + 4 too, under that loop.
            Run(melradex, "INSERT INTO component (cmpnt_id, unit_id, cmpnt_name, cmpnt_num, eng_proj_id, loop_id, user_name) VALUES (:p0, :p1, :p2, '07A3', :p1, :p0, :p3)",
                Key + 4, Key, tagName, Requestor);

            LoopApprovalUserControl loopPage = Show(host, new LoopApprovalUserControl());
            Field<SearchFilterUserControl>(loopPage, "loopSearchControl").UpdateFilterUnit(TestUnit());
            DataGridView loops = Field<DataGridView>(loopPage, "loopDataGridView");
            Click(loopPage, "loopRunSearchButton_Click");
            WaitFor(() => FindRow(loops, "LoopName", loopName) != null, "the loop search");
            FindRow(loops, "LoopName", loopName).Cells["SelectLoop"].Value = true;
            // Both boxes are answered in turn: first the question, then the report naming the row
            // that failed. Shown keeps their texts in order.
            using (Dialogs dialogs = new Dialogs())
            {
                Click(loopPage, "loopApproveSelectedButton_Click");
                Assert.AreEqual(2, dialogs.Shown.Count, "the question, then the failure");
                StringAssert.Contains(loopName, dialogs.Shown[1]);
            }
            // The search run after the failed approval must end before the next page replaces this
            // one.
            WaitFor(() => !Field<Thread>(loopPage, "displayLoopSearchResultWorker").IsAlive, "the loop search again");

            TagApprovalUserControl tagPage = Show(host, new TagApprovalUserControl());
            Field<SearchFilterUserControl>(tagPage, "tagSearchControl").UpdateFilterUnit(TestUnit());
            DataGridView tags = Field<DataGridView>(tagPage, "tagDataGridView");
            Click(tagPage, "tagRunSearchButton_Click");
            WaitFor(() => FindRow(tags, "TagName", tagName) != null, "the tag search");
            FindRow(tags, "TagName", tagName).Cells["SelectTag"].Value = true;
            using (Dialogs dialogs = new Dialogs())
            {
                Click(tagPage, "tagApproveSelectedButton_Click");
                Assert.AreEqual(2, dialogs.Shown.Count, "the question, then the failure");
                StringAssert.Contains(tagName, dialogs.Shown[1]);
            }
            WaitFor(() => !Field<Thread>(tagPage, "displayTagSearchResultWorker").IsAlive, "the tag search again");
            // The tag's approval failed, so no RCM tag carries component id Key + 4.
            Assert.IsNull(DatabaseUtility.GetTagByMELRADEXTagID(Key + 4));
        }

        [Test]
        [Timeout(120000)]
        public void ApprovalDateFilter_ADayRangeShowsWhatWasApprovedDuringThatDay()
        {
            // A loop and a tag of the unit, in RCM only, approved at noon today; the pickers start
            // on today, so the date filter's range is today .. today.
            Loop loop = Reserve("0612", true);
            // The reserved loop's approval time is set to noon today, inside a range of
            // today..today.
            Run(DatabaseUtility.ConnectToRCM(), "UPDATE \"LOOP\" SET approved_date = :p0 WHERE loop_id = :p1", DateTime.Today.AddHours(12), loop.LoopID);
            string tagName = UnitNumber + "-0702";
            // An RCM-only tag with MELRADEX component 0. The teardown finds it by plant name.
            Run(DatabaseUtility.ConnectToRCM(), "INSERT INTO tag (melradex_cmpnt_id, loop_id, unit, cmpnt_num, deleted, plant_name, approved_date) VALUES (0, 0, :p0, '0702', :p1, :p2, :p3)",
                UnitNumber, (int)TagUtility.ApprovalState.Approved, PlantName, DateTime.Today.AddHours(12));

            LoopApprovalUserControl loopPage = Show(host, new LoopApprovalUserControl());
            Field<SearchFilterUserControl>(loopPage, "loopSearchControl").UpdateFilterUnit(TestUnit());
            // Both rows exist only in RCM, so the box for such rows is checked together with the
            // date filter.
            Field<CheckBox>(loopPage, "includeBeaconOnlyRowsNotInMELRADEX").Checked = true;
            Field<CheckBox>(loopPage, "applyDateFilterCheckBox").Checked = true;
            Click(loopPage, "loopRunSearchButton_Click");
            // Waits until the page's search-complete timer is disabled, then checks the grid once.
            WaitFor(() => !Field<System.Windows.Forms.Timer>(loopPage, "loopSearchCompleteTimer").Enabled, "the loop search");
            Assert.IsNotNull(FindRow(Field<DataGridView>(loopPage, "loopDataGridView"), "LoopName", LoopUtility.GetName(loop)));

            TagApprovalUserControl tagPage = Show(host, new TagApprovalUserControl());
            Field<SearchFilterUserControl>(tagPage, "tagSearchControl").UpdateFilterUnit(TestUnit());
            Field<CheckBox>(tagPage, "includeBeaconOnlyRowsNotInMELRADEX").Checked = true;
            Field<CheckBox>(tagPage, "applyDateFilterCheckBox").Checked = true;
            Click(tagPage, "tagRunSearchButton_Click");
            // The same wait, on the tag page's own timer.
            WaitFor(() => !Field<System.Windows.Forms.Timer>(tagPage, "tagSearchCompleteTimer").Enabled, "the tag search");
            Assert.IsNotNull(FindRow(Field<DataGridView>(tagPage, "tagDataGridView"), "TagName", tagName));
        }

        [Test]
        [Timeout(120000)]
        public void LoopApproval_UnapprovingAnRcmLoopKeepsTheDateEnteredInItsRow()
        {
            // An RCM-only loop of the project: its row shows the project's dates as text, and a
            // date picked in the calendar is written there as text too.
            ProjectInformation project = new ProjectInformation();
            project.ProjectName = ProjectName;
            project.MELRADEXProjectID = Key;
            // All three project dates are set to today.
            project.EngineeringEndDate = project.ConstructionDate = project.AsBuiltDate = DateTime.Today;
            ConfigurationUtility.SetProjectInformation(project);
            // The project is saved, then read back for its RCM ID.
            project = ConfigurationUtility.GetProjectInformation(Key);
            Loop loop = Reserve("0611", true);
            loop.ProjectID = project.ID;
            // The reserved loop is linked to the project by that ID and saved.
            DatabaseUtility.UpdateLoop(loop);
            string name = LoopUtility.GetName(loop);
            LoopApprovalUserControl page = Show(host, new LoopApprovalUserControl());
            Field<SearchFilterUserControl>(page, "loopSearchControl").UpdateFilterUnit(TestUnit());
            // The loop exists only in RCM, so the box that includes such rows must be checked for
            // it to be listed.
            Field<CheckBox>(page, "includeBeaconOnlyRowsNotInMELRADEX").Checked = true;
            DataGridView loops = Field<DataGridView>(page, "loopDataGridView");

            Click(page, "loopRunSearchButton_Click");
            WaitFor(() => FindRow(loops, "LoopName", name) != null, "the search");
            DataGridViewRow found = FindRow(loops, "LoopName", name);
            // A loop reserved and saved this way is listed as approved.
            Assert.AreEqual("Yes", found.Cells["LoopApproved"].Value);
            // The IFC date is typed as text, as the grid shows it. After unapproving, it must
            // become the loop's ForecastedImplementation.
            found.Cells["LoopIFCDate"].Value = "Jan 15, 2031";
            found.Cells["SelectLoop"].Value = true;
            using (new Dialogs())
                Click(page, "loopUnapproveSeletedButton_Click");
            // Unapproving runs the search again; the test waits for that thread before reading
            // RCM.
            WaitFor(() => !Field<Thread>(page, "displayLoopSearchResultWorker").IsAlive, "the search again");

            Loop unapproved = DatabaseUtility.GetLoop(loop.LoopID);
            // Only the date part is compared, so the time of day does not matter.
            Assert.AreEqual(new DateTime(2031, 1, 15), unapproved.ForecastedImplementation.Date);
            Assert.IsFalse(DatabaseUtility.GetLoopApprovalStatus(loop.LoopID));
        }

        [Test]
        public void GridSettings_AreKeptPerScreenAndUserAndRestored()
        {
            // XDG_CONFIG_HOME is saved and pointed at a folder for this run. The finally restores
            // it and removes the folder, even when an assert fails.
            string oldConfig = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
            string folder = Path.Combine(Path.GetTempPath(), "rap" + Key);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", folder);
            try
            {
                // Neither the host nor the database is used: the controls are built but never
                // shown.
                PanelStripRevisionReservationUserControl page = new PanelStripRevisionReservationUserControl();
                DataGridView grid = Field<DataGridView>(page, "PanelStripDataGridView");
                grid.Columns["StripName"].Width = 217;
                grid.Columns["Project"].Visible = false;
                // saveSettings stores this grid's layout. A second instance of the same page reads
                // it back with restoreSettings.
                page.saveSettings();

                PanelStripRevisionReservationUserControl again = new PanelStripRevisionReservationUserControl();
                again.restoreSettings();
                grid = Field<DataGridView>(again, "PanelStripDataGridView");
                // The width and the hidden column both come back in the new instance.
                Assert.AreEqual(217, grid.Columns["StripName"].Width);
                Assert.IsFalse(grid.Columns["Project"].Visible);

                // Another screen's grid keeps its own layout.
                TagRevisionManagmentUserControl other = new TagRevisionManagmentUserControl();
                other.restoreSettings();
                // The tag page's grid must keep its own default, with Project visible.
                Assert.IsTrue(Field<DataGridView>(other, "TagsDataGridView").Columns["Project"].Visible);
            }
            finally
            {
                Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", oldConfig);
                if (Directory.Exists(folder))
                    Directory.Delete(folder, true);
            }
        }

        [Test]
        [Timeout(120000)]
        public void LoopRevManagement_ImportedSheetRowIsBookedAndSubmitted()
        {
            // A wired loop at revision 0 that the sheet's single row names.
            Loop loop = Reserve("0421", true);
            // The sheet has fourteen headers and one value under each. The row names the reserved
            // loop by area, unit, measured variable and number; SOFT is expected to book 0A for a
            // loop at 0.
            string path = Workbook(
                new[] { "Area Name", "Unit Number", "Loop Measured Variable", "Loop Function", "Loop Number", "Free Segment", "Revision", "Job Number", "Project", "IFC Date", "Construction Date", "AsBuilt Date", "MELRADEX User", "Comment" },
                new[] { AreaName, UnitNumber, MeasuredVar, "", "0421", "", "SOFT", "JI" + Key, ProjectName, "Jan 15, 2031", "Feb 15, 2031", "Mar 15, 2031", Requestor, "imported" });
            try
            {
                LoopRevisionManagmentUserControl page = Show(host, new LoopRevisionManagmentUserControl());
                // The import fills the request grid of the page shown in the host.
                Import(ImportForm.LoopRevisionImport, page, path);

                DataGridView requests = Field<DataGridView>(page, "LoopRevisionDataGridView");
                DataGridViewRow request = FindRow(requests, "LoopNameCol", LoopUtility.GetName(loop));
                Assert.IsNotNull(request, "the sheet's row is listed for booking");
                // The imported SOFT row must come out as revision 0A, with the sheet's requestor.
                Assert.AreEqual("0A", request.Cells["RevNum"].Value);
                Assert.AreEqual(Requestor, request.Cells["MELRADEXUser"].Value);

                // Check and Submit run as on a row booked by a click.
                Click(page, "CheckLoopRevisionsButton_Click");
                Click(page, "SubmitButton_Click");
                StringAssert.Contains("Done.", Field<TextBox>(page, "LoopRevisionStatusTextBox").Text);
                // The booked revision carries the sheet's job number, JI<Key>.
                Assert.AreEqual(1, CountRcm("SELECT COUNT(*) FROM loop_revision WHERE loop_id = :p0 AND rev_no = '0A' AND job_number = :p1", loop.LoopID, "JI" + Key));
            }
            finally
            {
                // The temporary workbook is deleted even when an assert fails.
                File.Delete(path);
            }
        }

        [Test]
        [Timeout(120000)]
        public void PanelRevManagement_ImportedSheetRowIsFoundByNameBookedAndSubmitted()
        {
            // Panel and strip take id Key + 2 and names such as 645-YB102 and RAP812345-TB2.
            string panelName = UnitNumber + "-" + PanelCode + "102";
            string stripName = "RAP" + Key + "-TB2";
            MelradexPanelAndStrip(Key + 2, panelName, stripName);
            // The sheet has eleven headers, with one value under each. It asks for a HARD
            // revision, and its Category JB is the sub category made in setup.
            string path = Workbook(
                new[] { "Panel Name", "Strip Name", "Revision", "Project", "Category", "IFC Date", "Construction Date", "AsBuilt Date", "Job Number", "MELRADEX User", "Comment" },
                new[] { panelName, stripName, "HARD", ProjectName, "JB", "Jan 15, 2031", "Feb 15, 2031", "Mar 15, 2031", "JQ" + Key, Requestor, "imported" });
            try
            {
                PanelStripRevisionReservationUserControl page = Show(host, new PanelStripRevisionReservationUserControl());
                // Import uses the strip revision kind on the panel page.
                Import(ImportForm.StripRevisionImport, page, path);

                DataGridViewRow request = FindRow(Field<DataGridView>(page, "PanelStripRevReqDataGridView"), "StripNameCol", stripName);
                Assert.IsNotNull(request, "the sheet's row is listed for booking");
                // The sheet's job number, JQ<Key>, must reach the request row.
                Assert.AreEqual("JQ" + Key, request.Cells["JobNumber"].Value);

                // Submit is called with no check step first, as in the other panel test.
                Click(page, "SubmitButton_Click");
                StringAssert.Contains("Done.", Field<TextBox>(page, "PanelStripRequestStatusTextBox").Text);
                Strip strip = DatabaseUtility.GetStripByMELRADEXStripID(Key + 2);
                // Submit must add both the RCM panel and a strip under it.
                Assert.AreEqual(DatabaseUtility.GetPanelByMELRADEXPanelID(Key + 2).PanelID, strip.PanelID);
                Assert.AreEqual(1, CountRcm("SELECT COUNT(*) FROM strip_revision WHERE strip_id = :p0 AND job_number = :p1", strip.StripID, "JQ" + Key));
            }
            finally
            {
                // The workbook is deleted whether or not the asserts pass.
                File.Delete(path);
            }
        }

        [Test]
        [Timeout(120000)]
        public void TagRevManagement_ImportedSheetRowIsBookedAndSubmitted()
        {
            string name = UnitNumber + "-0511";
            // Loop Measured Variable is left empty for a tag. Tag Number 0511 with the unit makes
            // the name, for example 645-0511.
            string path = Workbook(
                new[] { "Area Name", "Unit Number", "Loop Measured Variable", "Loop Function", "Tag Number", "Free Segment", "Revision", "Job Number", "Project", "IFC Date", "Construction Date", "AsBuilt Date", "MELRADEX User", "Comment" },
                new[] { AreaName, UnitNumber, "", "", "0511", "", "SOFT", "JU" + Key, ProjectName, "Jan 15, 2031", "Feb 15, 2031", "Mar 15, 2031", Requestor, "imported" });
            try
            {
                TagRevisionManagmentUserControl page = Show(host, new TagRevisionManagmentUserControl());
                // Import uses the tag revision kind on the tag page.
                Import(ImportForm.TagRevisionImport, page, path);

                DataGridViewRow request = FindRow(Field<DataGridView>(page, "TagRevisionDataGridView"), "TagNameCol", name);
                Assert.IsNotNull(request, "the sheet's row is listed for booking");
                // The sheet's requestor must reach the row's RequestorCol.
                Assert.AreEqual(Requestor, request.Cells["RequestorCol"].Value);

                Click(page, "CheckTagRevisionsButton_Click");
                Click(page, "SubmitButton_Click");
                StringAssert.Contains("Done.", Field<TextBox>(page, "TagRevisionStatusTextBox").Text);
                // No such tag existed before Submit. The join therefore counts the revision of the
                // tag that submitting added, found by number, project name and job number JU<Key>.
                Assert.AreEqual(1, CountRcm("SELECT COUNT(*) FROM tag_revision r JOIN tag t ON t.tag_id = r.tag_id WHERE t.cmpnt_num = '0511' AND t.melradex_project_id = :p0 AND r.job_number = :p1", ProjectName, "JU" + Key));
            }
            finally
            {
                // The workbook is removed in every case.
                File.Delete(path);
            }
        }

        [Test]
        [Timeout(180000)]
        public void ExportApprovedTags_WritesTheTagsApprovedInLoopDetailsThisSession()
        {
            // A wired loop reserved in RCM at number 0801.
            Loop loop = Reserve("0801", true);
            string loopName = LoopUtility.GetName(loop);
            string tagName = UnitNumber + "-0801";
            OracleConnection melradex = DatabaseUtility.ConnectToMELRADEX();
            // A MELRADEX loop with id Key + 3 and the same name as the reserved loop.
            Run(melradex, "INSERT INTO loop (loop_id, unit_id, loop_name, loop_num, eng_proj_id, user_name) VALUES (:p0, :p1, :p2, '0801', :p1, :p3)",
                Key + 3, Key, loopName, Requestor);
            // A component with id Key + 3 under that loop, named like 645-0801.
            Run(melradex, "INSERT INTO component (cmpnt_id, unit_id, cmpnt_name, cmpnt_num, eng_proj_id, loop_id, user_name) VALUES (:p0, :p1, :p2, '0801', :p1, :p0, :p3)",
                Key + 3, Key, tagName, Requestor);

            // The tag is already in RCM, waiting for approval, with its requestor.
            DatabaseUtility.AddMELRADEXUser(Requestor);
            // The RCM tag is built by parsing the name on the made-up unit. It is then given the
            // project, the requestor's RCM user id and the ToBeApproved state.
            Tag waiting = TagUtility.ParseName(tagName, TestUnit());
            waiting.MELRADEXProject = ProjectName;
            waiting.MELRADEXUserID = DatabaseUtility.GetMELRADEXUser(Requestor).ID;
            waiting.DeletedState = (short)TagUtility.ApprovalState.ToBeApproved;
            waiting.LastEdit = waiting.ApprovedDate = DateTime.Now;
            // The tag is in RCM before the form opens, so ApproveAllButton has a waiting tag to
            // approve.
            DatabaseUtility.AddTag(waiting);

            // Loop Details (from Loop Rev Management's Details button): approve the loop's MELRADEX tag.
            LoopDetailsForm details = new LoopDetailsForm(BeaconSystemVaribales.getBeaconSystemVaribales().AllApprovedTagsList);
            // The form gets the program-wide AllApprovedTagsList. The export below must then list
            // the tag approved here.
            details.Populate(loop.LoopID);
            Click(details, "ApproveAllButton_Click");
            // The tag approved in the form must read back as Approved.
            Assert.AreEqual((int)TagUtility.ApprovalState.Approved, ((Tag)DatabaseUtility.GetTags(waiting)[0]).DeletedState, "the tag is approved in RCM");

            string file = Path.Combine(Path.GetTempPath(), "rap" + Key + ".csv");
            // Export -> Approved Tags is frmMain's handler; it reads only the export dialog and the
            // Revision Management page, so those are all the main form is given here (building a
            // whole frmMain again would start a second splash screen in this process).
            frmMain main = (frmMain)System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(frmMain));
            SaveFileDialog dialog = new SaveFileDialog();
            // The handler's save dialog is this one. Dialogs passes it to ChooseFile once it opens
            // as a modal form.
            typeof(frmMain).GetField("exportFileDialog", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(main, dialog);
            // The Revision Management page is shown in the host and placed in the main form's
            // field.
            typeof(frmMain).GetField("revisionManagmentUserControl", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(main, Show(host, new RevisionManagmentUserControl()));
            try
            {
                using (Dialogs dialogs = new Dialogs())
                {
                    dialogs.Next = ChooseFile(file, "Save");
                    // The handler runs inside the using, so the answering timer is live while the
                    // save dialog is open.
                    Click(main, "ExportApprovedTagsMenuItem_Click");
                }

                string[] lines = File.ReadAllLines(file);
                // The first line must be the column header.
                Assert.AreEqual("Date, Name, Project, Requestor", lines[0]);
                // The tag's line is found by its name set between comma-space separators.
                string line = Array.Find(lines, l => l.Contains(", " + tagName + ", "));
                Assert.IsNotNull(line, "the approved tag is listed");
                // The line ends with the requestor set on the RCM tag.
                StringAssert.EndsWith(", " + Requestor, line);
            }
            finally
            {
                // The dialog was made here, not by frmMain, so it is disposed here, and the export
                // file is deleted with it.
                dialog.Dispose();
                File.Delete(file);
            }
        }
    }
}
