/*
 * Runs the Merge Claim Analysis, Archives and Re-Link pages against MELRADEX rows and archive
 * files that the one-time setup creates under a per-run Key, then checks the CSV and workbook
 * reports that each page writes. Setup inserts a unit, two projects, tag and loop conventions,
 * tags with revisions and archive links, saved loop and strip revisions, and files in two archive
 * folders. It also points the archive and MCA output paths at a temporary work folder and creates
 * one host form, and teardown undoes all of this. Each test builds a fresh page on that host, sets
 * its controls, calls its click handlers in the order a user would, and reads the report files.
 * Tests that change shared rows or files put them back in a finally block, because later tests
 * expect the setup state.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using BeaconRCM;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using NUnit.Framework;
using TagCheckerTool;
using static BeaconRCM.MadeUpRows;
using static TagCheckerTool.Tests.Pages;

namespace TagCheckerTool.Tests
{
    /// <summary>
    /// The pages that read MELRADEX through the connection of the MELRADEX settings: Modules ->
    /// Merge Claim Analysis (TagsUserControl), Archives and Re-Link, each driven through its own
    /// handlers as a click would call them, on a MELRADEX unit, projects, tags, revisions and
    /// archive files made up for the run (removed afterwards). Needs the stand-in databases
    /// (stubs/setup-databases.sh) and a display (xvfb-run).
    /// </summary>
    [TestFixture]
    [NonParallelizable]
    [Apartment(ApartmentState.STA)]
    public class MelradexPagesTests
    {
        // Ids Key .. Key + 99 in every MELRADEX table are this fixture's.
        private static readonly int Key = 600000 + Numbers.Next(900) * 100;
        /// <summary>
        /// Key is a multiple of 100, so Key / 100 % 900 is (600 + n) % 900 when n is what
        /// Numbers.Next(900) returned. The unit number is therefore 100 through 999 and always
        /// three digits for any non-negative n. For example, n = 261 gives Key 626100, then 6261 %
        /// 900 = 861, so the unit number is 961.
        /// </summary>
        private static readonly string UnitNumber = (100 + Key / 100 % 900).ToString();
        private static readonly string ProjectName = "MPPROJ" + Key;
        private static readonly string AsBuiltName = "AsBuilt MP" + Key;
        /// <summary>
        /// With unit 961 this gives 961-001-FT001-0042. The part after the unit number's dash,
        /// 001-FT001-0042, is 14 characters, the length given to the TAG NUMBER convention row
        /// below.
        /// </summary>
        private static readonly string ArchivedTag = UnitNumber + "-001-FT001-0042";
        /// <summary>
        /// MergedTag belongs to two components, one in each project, and the scope relation links
        /// the two copies.
        /// </summary>
        private static readonly string MergedTag = UnitNumber + "-0002";
        private static readonly string LoopName = UnitNumber + "-LP01";
        private static readonly string PanelName = "PN" + Key;
        // ValteRen reads the Merge Claim Analysis sequence and its settings beside the program, here the test host.
        private static readonly string[] BesideProgram = { "BeaconMCATemplate.xml", "BeaconBQS.db.exe.config" };
        /// <summary>
        /// Temporary folder that holds both archive folders and, once setup redirects the output
        /// paths, every report written to the archive and MCA output paths. Teardown deletes it
        /// whole.
        /// </summary>
        private string workFolder;
        /// <summary>
        /// Ends with a directory separator, so file names are appended with + rather than
        /// Path.Combine, both here and in the paths stored in save_revision_store.
        /// </summary>
        private string archiveFolder;
        private string asBuiltArchiveFolder;
        /// <summary>
        /// Values of the two output paths from before the run, put back in teardown.
        /// </summary>
        private string savedArchiveOutput;
        private string savedMcaOutput;
        /// <summary>
        /// The form every page is shown on. It is set only by the last step of setup, and teardown
        /// does its clean-up only when it is set.
        /// </summary>
        private Form host;

        #region made-up rows
        /// <summary>
        /// Every made-up row goes through here. It takes the connection from
        /// DatabaseUtility.ConnectToMELRADEX on each call and passes the values as :p0, :p1 and so
        /// on, in order.
        /// </summary>
        private static void Run(string sql, params object[] values)
        {
            MadeUpRows.Run(DatabaseUtility.ConnectToMELRADEX(), sql, values);
        }

        /// <summary>A tag of the unit with its spec sheet on a drawing of the fixture's drawing type.</summary>
        private static void Component(int id, string name, int project, string service)
        {
            // The component id is reused as its loop id, drawing id and spec-sheet id, so one id
            // ties all five rows together. Later code relies on this: Revision passes a drawing id
            // as the component id, and teardown deletes by that id in each table. Unit, area and
            // plant ids are all Key.
            Run("INSERT INTO component (cmpnt_id, cmpnt_name, cmpnt_serv, eng_proj_id, unit_id, area_id, plant_id, loop_id) VALUES (:p0, :p1, :p2, :p3, :p4, :p4, :p4, :p0)",
                id, name, service, project, Key);
            Run("INSERT INTO \"LOOP\" (loop_id, loop_name, eng_proj_id, unit_id) VALUES (:p0, :p1, :p2, :p3)", id, "L-" + name, project, Key);
            Run("INSERT INTO add_spec1 (cmpnt_id, eng_proj_id) VALUES (:p0, :p1)", id, project);
            // The drawing gets drawing type Key, whose rev_save_path is archiveFolder. Moving a
            // drawing to type Key + 1 points it at the AsBuilt folder instead.
            Run("INSERT INTO drawing (dwg_id, dwg_type_id, eng_proj_id, unit_id) VALUES (:p0, :p1, :p2, :p1)", id, Key, project);
            Run("INSERT INTO spec_sheet_data (cmpnt_id, dwg_id, spec_form_id) VALUES (:p0, :p0, :p1)", id, Key);
        }

        /// <summary>
        /// Adds a tag revision and makes it the drawing's current one. The revision number is also
        /// used as the day of the month in rev_date, so it must parse to a whole number from 1 to
        /// 31.
        /// </summary>
        private static void Revision(int id, int drawing, string number, string archiveLink)
        {
            Run("INSERT INTO revision (rev_id, dwg_id, rev_no, rev_desc, rev_date, rev_create_by) VALUES (:p0, :p1, :p2, :p3, :p4, 'mp')",
                id, drawing, number, "issue " + number, new DateTime(2020, 1, int.Parse(number)));
            Run("UPDATE drawing SET rev_id = :p0 WHERE dwg_id = :p1", id, drawing);
            // A null archiveLink leaves the revision unarchived. Otherwise the stored link carries
            // no extension, while spec_file_multi holds 'zip'. That matches the files on disk,
            // which are written as link + ".zip".
            if (archiveLink != null)
            {
                // cmpnt_id gets the drawing id, which works only because Component gives a tag's
                // drawing the tag's own id.
                Run("INSERT INTO spec_revision_store (dwg_id, rev_id, rev_no, cmpnt_id, spec_file_main, spec_file_multi) VALUES (:p0, :p1, :p2, :p0, :p3, 'zip')",
                    drawing, id, number, archiveLink);
            }
        }

        /// <summary>A loop or strip drawing's revision, made current, saved to a file of the archive folder.</summary>
        private void Saved(int id, int drawing, string number, string file)
        {
            // Unlike Revision, this sets no creator. It is an instance method because the stored
            // path is built from archiveFolder, so it can only run after setup has set that field.
            Run("INSERT INTO revision (rev_id, dwg_id, rev_no, rev_desc, rev_date) VALUES (:p0, :p1, :p2, :p3, :p4)",
                id, drawing, number, "issue " + number, new DateTime(2020, 1, int.Parse(number)));
            Run("UPDATE drawing SET rev_id = :p0 WHERE dwg_id = :p1", id, drawing);
            Run("INSERT INTO save_revision_store (dwg_id, rev_id, rev_no, path_file_name) VALUES (:p0, :p1, :p2, :p3)",
                drawing, id, number, archiveFolder + file);
        }

        /// <summary>
        /// The order matters. The program is started before any configuration is read, and the
        /// output paths are saved before being redirected to workFolder. The host is created last,
        /// after the rows, the files and the files copied beside the program exist.
        /// </summary>
        [OneTimeSetUp]
        public void MakeUpUnit()
        {
            StartProgram(false);
            workFolder = Path.Combine(Path.GetTempPath(), "melradexpages" + Key);
            archiveFolder = Path.Combine(workFolder, "archive") + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(archiveFolder);
            asBuiltArchiveFolder = Path.Combine(workFolder, "asbuilt") + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(asBuiltArchiveFolder);
            savedArchiveOutput = ConfigurationUtility.GetArchiveOutputFilePath();
            savedMcaOutput = ConfigurationUtility.GetMCAOutputFilePath();
            ConfigurationUtility.SetArchiveOutputFilePath(workFolder);
            ConfigurationUtility.SetMCAOutputFilePath(workFolder);

            // PlantUnit uses "MP Unit " + Key as the unit's name, and the Archives tests select
            // that text in cboUnit.
            PlantUnit(Key, "MP" + Key, "77", UnitNumber, "MP Unit " + Key);
            Run("INSERT INTO engineering_project (eng_proj_id, engineer_name, proj_del_flg) VALUES (:p0, :p1, 'N')", Key, ProjectName);
            Run("INSERT INTO engineering_project (eng_proj_id, engineer_name, proj_del_flg) VALUES (:p0, :p1, 'N')", Key + 1, AsBuiltName);
            // Tags: unit number (3), "-" the rest (train, instrument type and loop number, as in
            // 261-001-FT001-0042, the layout of the archive file names).
            Run("INSERT INTO tag_convention_type (tag_conv_type_id, tag_conv_type_name) VALUES (:p0, 'Instrument (Conventional)')", Key);
            Convention(Key, Key, 0, "UNIT NUMBER", "0", "", 3);
            Convention(Key, Key, 1, "TAG NUMBER", "0", "-", 14);
            // Loops: unit number (3), "-" loop number.
            Run("INSERT INTO tag_convention_type (tag_conv_type_id, tag_conv_type_name) VALUES (:p0, 'Loop')", Key + 1);
            Convention(Key, Key + 1, 10, "UNIT NUMBER", "0", "", 3);
            Convention(Key, Key + 1, 11, "LOOP NUMBER", "0", "-", 10);
            // The archive folders of the projects' spec sheets.
            Run("INSERT INTO drawing_type (dwg_type_id, eng_proj_id, rev_save_path) VALUES (:p0, :p0, :p1)", Key, archiveFolder);
            Run("INSERT INTO drawing_type (dwg_type_id, eng_proj_id, rev_save_path) VALUES (:p0, :p0, :p1)", Key + 1, asBuiltArchiveFolder);
            Run("INSERT INTO spec_form (spec_form_id, spec_name, spec_form_cnum) VALUES (:p0, 'FLOW XMTR', '100')", Key);

            // Archives / Re-Link: rev 1 archived (file on disk), rev 2 archived (file missing), rev 3
            // not archived; on disk also a file for rev 3 and one no revision knows.
            Component(Key + 10, ArchivedTag, Key, "FLOW");
            Run("INSERT INTO udf_component (cmpnt_id, udf_c22) VALUES (:p0, 'JOB-7')", Key + 10);
            Revision(Key + 11, Key + 10, "1", ArchivedTag + "-1");
            Revision(Key + 12, Key + 10, "2", ArchivedTag + "-2");
            Revision(Key + 13, Key + 10, "3", null);
            // Only revisions 1 and 3 have files. Revision 2's link points at a file that is never
            // written, and the 0099 file matches no component.
            File.WriteAllText(archiveFolder + ArchivedTag + "-1.zip", "rev 1");
            File.WriteAllText(archiveFolder + ArchivedTag + "-3.zip", "rev 3");
            File.WriteAllText(archiveFolder + UnitNumber + "-001-FT001-0099-1.zip", "nobody's");

            // Merge Claim Analysis: the project's tag, claimed from AsBuilt, has a new service and a
            // first revision.
            Component(Key + 20, MergedTag, Key, "FLOW NEW");
            Component(Key + 21, MergedTag, Key + 1, "FLOW OLD");
            // The AsBuilt copy's drawing moves to drawing type Key + 1, so it is reached through
            // the AsBuilt project's folder.
            Run("UPDATE drawing SET dwg_type_id = :p0 WHERE dwg_id = :p1", Key + 1, Key + 21);
            // table_id 1 ties the project's component Key + 20 to its AsBuilt counterpart Key +
            // 21. The claim test relies on this row to find the project's copy from the AsBuilt
            // tag.
            Run("INSERT INTO scope_item_relation (table_id, eng_proj_id, proj_item_id1, asbuilt_item_id1, dummy_flg) VALUES (1, :p0, :p1, :p2, 'N')",
                Key, Key + 20, Key + 21);
            Revision(Key + 22, Key + 20, "1", null);

            // An AsBuilt tag archived in the AsBuilt project's folder.
            Component(Key + 30, UnitNumber + "-001-FT001-0043", Key + 1, "LEVEL");
            Run("UPDATE drawing SET dwg_type_id = :p0 WHERE dwg_id = :p1", Key + 1, Key + 30);
            Revision(Key + 31, Key + 30, "1", UnitNumber + "-001-FT001-0043-1");
            File.WriteAllText(asBuiltArchiveFolder + UnitNumber + "-001-FT001-0043-1.zip", "asbuilt rev 1");

            // A loop drawing with revisions 1 (saved, file on disk) and 2 (saved, file missing), and
            // a panel strip drawing with revision 1 (saved, file on disk).
            Run("INSERT INTO \"LOOP\" (loop_id, loop_name, eng_proj_id, unit_id) VALUES (:p0, :p1, :p2, :p2)", Key + 40, LoopName, Key);
            // The loop id and the drawing id are both Key + 40, so the saved revisions below
            // attach to this loop.
            Run("INSERT INTO loop_drawing (loop_id, dwg_id) VALUES (:p0, :p0)", Key + 40);
            Run("INSERT INTO drawing (dwg_id, eng_proj_id, unit_id) VALUES (:p0, :p1, :p1)", Key + 40, Key);
            Saved(Key + 41, Key + 40, "1", LoopName + "-1.pdf");
            Saved(Key + 42, Key + 40, "2", LoopName + "-2.pdf");
            File.WriteAllText(archiveFolder + LoopName + "-1.pdf", "loop rev 1");
            // Panel, strip and strip drawing all use id Key + 50, and the drawing's two key ids
            // point back at it. Saved files for loops and strips share archiveFolder with the tag
            // archives.
            Run("INSERT INTO panel (panel_id, panel_name, eng_proj_id, panel_category_id, unit_id) VALUES (:p0, :p1, :p2, 1, :p2)", Key + 50, PanelName, Key);
            Run("INSERT INTO panel_strip (strip_id, panel_id, strip_name, eng_proj_id, unit_id) VALUES (:p0, :p0, 'TS-1', :p1, :p1)", Key + 50, Key);
            Run("INSERT INTO drawing (dwg_id, dwg_key1_id, dwg_key2_id, eng_proj_id, unit_id) VALUES (:p0, :p0, :p0, :p1, :p1)", Key + 50, Key);
            Saved(Key + 51, Key + 50, "1", PanelName + "-TS-1-1.pdf");
            File.WriteAllText(archiveFolder + PanelName + "-TS-1-1.pdf", "strip rev 1");

            // The relative names are read from the current directory and overwrite any copies
            // already at Application.StartupPath. Teardown deletes those copies.
            foreach (string file in BesideProgram)
            {
                File.Copy(file, Path.Combine(Application.StartupPath, file), true);
            }
            host = NewHost();
        }

        [OneTimeTearDown]
        public void RemoveMadeUpRows()
        {
            // A setup that stopped before creating the host leaves host null, and then nothing
            // here runs.
            if (host == null)
            {
                return;
            }
            host.Dispose();
            foreach (string file in BesideProgram)
            {
                File.Delete(Path.Combine(Application.StartupPath, file));
            }
            // The output paths are restored before the work folder is deleted.
            ConfigurationUtility.SetArchiveOutputFilePath(savedArchiveOutput);
            ConfigurationUtility.SetMCAOutputFilePath(savedMcaOutput);
            Directory.Delete(workFolder, true);
            foreach (string table in new[] { "component", "\"LOOP\"", "add_spec1", "drawing", "spec_sheet_data", "udf_component", "spec_revision_store" })
            {
                // Chooses the id column for each table: LOOP by loop_id, drawing and
                // spec_revision_store by dwg_id, and the rest by cmpnt_id. This works because
                // Component used one id for all of them. For example, add_spec1 is cleared where
                // cmpnt_id is Key through Key + 99.
                string id = table == "\"LOOP\"" ? "loop_id" : table == "drawing" || table == "spec_revision_store" ? "dwg_id" : "cmpnt_id";
                Run("DELETE FROM " + table + " WHERE " + id + " BETWEEN :p0 AND :p1", Key, Key + 99);
            }
            Run("DELETE FROM revision WHERE rev_id BETWEEN :p0 AND :p1", Key, Key + 99);
            Run("DELETE FROM save_revision_store WHERE dwg_id BETWEEN :p0 AND :p1", Key, Key + 99);
            Run("DELETE FROM loop_drawing WHERE loop_id BETWEEN :p0 AND :p1", Key, Key + 99);
            Run("DELETE FROM panel_strip WHERE strip_id BETWEEN :p0 AND :p1", Key, Key + 99);
            Run("DELETE FROM panel WHERE panel_id BETWEEN :p0 AND :p1", Key, Key + 99);
            Run("DELETE FROM scope_item_relation WHERE eng_proj_id = :p0", Key);
            Run("DELETE FROM spec_form WHERE spec_form_id = :p0", Key);
            // Only the two drawing types and two projects were inserted, so the range stops at Key
            // + 1.
            Run("DELETE FROM drawing_type WHERE dwg_type_id BETWEEN :p0 AND :p1", Key, Key + 1);
            Run("DELETE FROM engineering_project WHERE eng_proj_id BETWEEN :p0 AND :p1", Key, Key + 1);
            RemoveUnit(Key);
        }
        #endregion

        #region driving a page
        /// <summary>The CSV's lines that hold the given text.</summary>
        private static string[] Lines(string file, string text)
        {
            // A substring match anywhere in the line, so the text must be specific enough (quoted
            // values, leading and trailing commas) not to hit other rows. A text of "," matches
            // every line that has a comma.
            return Array.FindAll(File.ReadAllLines(file), line => line.Contains(text));
        }

        /// <summary>The workbook sheet's rows, each its cells' text joined by commas.</summary>
        private static string[] SheetRows(string workbook, string sheet)
        {
            // Opened read-only and disposed before returning. First throws if no sheet has that
            // name.
            using (SpreadsheetDocument document = SpreadsheetDocument.Open(workbook, false))
            {
                Sheet found = document.WorkbookPart.Workbook.Descendants<Sheet>().First(s => s.Name == sheet);
                // Cells missing from the row's XML add no comma, and InnerText is the cell's
                // stored value. The comparison with CSV lines therefore holds only when the
                // workbook stores the text in the cell itself.
                return ((WorksheetPart)document.WorkbookPart.GetPartById(found.Id)).Worksheet.Descendants<Row>()
                    .Select(row => string.Join(",", row.Elements<Cell>().Select(cell => cell.InnerText))).ToArray();
            }
        }
        #endregion

        [Test]
        [Timeout(120000)]
        public void MergeClaimAnalysis_ComparesSourceAndTargetTagAndWritesDetailedAndSummary()
        {
            // Populate is called before the project combos are set, so their items exist for
            // SelectedItem to match.
            TagsUserControl page = Show(host, new TagsUserControl());
            page.Populate();
            ComboBox source = Field<ComboBox>(page, "cboSourceProject");
            ComboBox target = Field<ComboBox>(page, "cboTargetProject");
            source.SelectedItem = ProjectName;
            target.SelectedItem = AsBuiltName;
            // The filter ends in "-%". In the project Key it matches ArchivedTag (Key + 10) and
            // MergedTag (Key + 20). Key + 21 and the 0043 tag belong to the AsBuilt project, which
            // gives the two source rows asserted next.
            Field<TextBox>(page, "txtFilter").Text = UnitNumber + "-%";
            Click(page, "cmdGetTags_Click");
            DataGridView sourceTags = Field<DataGridView>(page, "tagSourceDataGridView");
            Assert.AreEqual(2, sourceTags.Rows.Count);
            foreach (DataGridViewRow row in sourceTags.Rows)
            {
                // Deselects every row except MergedTag's, so cmdAdd moves exactly one tag to the
                // target grid.
                row.Selected = MergedTag.Equals(row.Cells["tagNameCol"].Value);
            }
            Click(page, "cmdAdd_Click");
            Assert.AreEqual(1, Field<DataGridView>(page, "tagTargetDataGridView").Rows.Count);

            // The MCA output path points at workFolder, so Detailed.csv and Summary.csv are
            // written there.
            Click(page, "cmdReport_Click");

            string detailed = Path.Combine(workFolder, "Detailed.csv");
            string summary = Path.Combine(workFolder, "Summary.csv");
            StringAssert.StartsWith("SourceTarget,", File.ReadAllLines(detailed)[0]);
            string[] sourceRow = Lines(detailed, "\"Source\"");
            Assert.AreEqual(1, sourceRow.Length);
            // The Source row is the project's copy, id Key + 20 with service FLOW NEW, marked
            // Merge. The Target row is the AsBuilt copy, Key + 21, whose service differs.
            StringAssert.Contains("\"" + (Key + 20) + "\",\"" + MergedTag + "\"", sourceRow[0]);
            StringAssert.Contains("\"FLOW NEW\"", sourceRow[0]);
            StringAssert.Contains("\"Merge\"", sourceRow[0]);
            string[] targetRow = Lines(detailed, "\"Target\"");
            Assert.AreEqual(1, targetRow.Length);
            StringAssert.Contains("\"" + (Key + 21) + "\",\"" + MergedTag + "\"", targetRow[0]);
            StringAssert.Contains("\"FLOW OLD\"", targetRow[0]);
            string[] finding = Lines(detailed, "\"Finding\"");
            Assert.AreEqual(1, finding.Length);
            // Tag name unchanged, old name unchanged, status unchanged, service updated.
            StringAssert.Contains("\"N/C\",\"N/C\",\"N/C\",\"U\"", finding[0]);
            CollectionAssert.Contains(File.ReadAllLines(summary),
                MergedTag + ",Tag exists in the Target project but with a different SERVICE.  This will get updated.,FYI");
        }

        [Test]
        [Timeout(120000)]
        public void MergeClaimAnalysis_ATagWhoseFindingsFailIsNamedInTheStatus()
        {
            // Source rev 40000 against AsBuilt rev 1: the revision gap check can't count it.
            Run("UPDATE revision SET rev_no = '40000' WHERE rev_id = :p0", Key + 22);
            // The extra revision gives the AsBuilt drawing Key + 21 its revision 1. It is inserted
            // directly, not through Revision, because a rev_no of 40000 would not be a valid day.
            Run("INSERT INTO revision (rev_id, dwg_id, rev_no) VALUES (:p0, :p1, '1')", Key + 29, Key + 21);
            // A frmMain is placed in Program.main so the status written during the report can be
            // read from its lblStatus. The finally disposes it and sets it back to null.
            Program.main = new frmMain();
            try
            {
                TagsUserControl page = Show(host, new TagsUserControl());
                page.Populate();
                Field<ComboBox>(page, "cboSourceProject").SelectedItem = ProjectName;
                Field<ComboBox>(page, "cboTargetProject").SelectedItem = AsBuiltName;
                Field<TextBox>(page, "txtFilter").Text = MergedTag;
                Click(page, "cmdGetTags_Click");
                Field<DataGridView>(page, "tagSourceDataGridView").Rows[0].Selected = true;
                Click(page, "cmdAdd_Click");

                Click(page, "cmdReport_Click");

                StringAssert.Contains("RSLT:  Failed to write the findings for tag " + MergedTag + ": ", Field<Label>(Program.main, "lblStatus").Text);
            }
            finally
            {
                Program.main.Dispose();
                Program.main = null;
                // Puts the source revision back to 1 and removes the extra revision, so later
                // Merge Claim Analysis tests see the setup rows.
                Run("UPDATE revision SET rev_no = '1' WHERE rev_id = :p0", Key + 22);
                Run("DELETE FROM revision WHERE rev_id = :p0", Key + 29);
            }
        }

        [Test]
        [Timeout(120000)]
        public void MergeClaimAnalysis_ExcelOutputTypeWritesTheCsvRowsIntoTheWorkbook()
        {
            TagsUserControl page = Show(host, new TagsUserControl());
            page.Populate();
            Field<ComboBox>(page, "cboSourceProject").SelectedItem = ProjectName;
            Field<ComboBox>(page, "cboTargetProject").SelectedItem = AsBuiltName;
            Field<TextBox>(page, "txtFilter").Text = MergedTag;
            Click(page, "cmdGetTags_Click");
            Field<DataGridView>(page, "tagSourceDataGridView").Rows[0].Selected = true;
            Click(page, "cmdAdd_Click");
            // Picks the EXCEL output type from DatabaseUtilityConstant.MCA_Output_Type, so the
            // page writes a workbook as well as the CSVs the assertions below read.
            Field<ComboBox>(page, "outputTypeComboBox").SelectedItem = DatabaseUtilityConstant.MCA_Output_Type.EXCEL;
            // The workbook's name carries the minute, and the Summary sheet goes into it some seconds after
            // the Detailed sheet: start early in a minute.
            while (DateTime.Now.Second > 30)
            {
                Thread.Sleep(1000);
            }

            // Dialogs records the dialogs shown while it is in use, and an empty list means the
            // report ran without one.
            using (Dialogs dialogs = new Dialogs())
            {
                Click(page, "cmdReport_Click");
                CollectionAssert.IsEmpty(dialogs.Shown);
            }

            // The pattern requires exactly one workbook ending in _1.xlsx in workFolder.
            string[] workbooks = Directory.GetFiles(workFolder, "MergeClaimAnalysis_*_1.xlsx");
            Assert.AreEqual(1, workbooks.Length);
            // Every Detailed row, and every Summary row with a message type, in its sheet.
            CollectionAssert.AreEqual(Lines(Path.Combine(workFolder, "Detailed.csv"), ",").Select(line => line.Replace("\"", "").TrimEnd(',')),
                SheetRows(workbooks[0], "Detailed"));
            // Only Summary lines that split into exactly three fields count. For example,
            // "tag,message,FYI" is kept, while a line with no message type is not.
            CollectionAssert.AreEqual(Lines(Path.Combine(workFolder, "Summary.csv"), ",").Where(line => line.Split(',').Length == 3),
                SheetRows(workbooks[0], "Summary"));
        }

        [Test]
        [Timeout(120000)]
        public void MergeClaimAnalysis_ClaimFromAsBuiltFindsTheTagAlreadyInTheProject()
        {
            TagsUserControl page = Show(host, new TagsUserControl());
            page.Populate();
            // The direction is reversed from the merge test: AsBuilt is the source, so the
            // selected tag is Key + 21 and the action is Claim.
            Field<ComboBox>(page, "cboSourceProject").SelectedItem = AsBuiltName;
            Field<ComboBox>(page, "cboTargetProject").SelectedItem = ProjectName;
            Field<TextBox>(page, "txtFilter").Text = MergedTag;
            Click(page, "cmdGetTags_Click");
            Field<DataGridView>(page, "tagSourceDataGridView").Rows[0].Selected = true;
            Click(page, "cmdAdd_Click");

            Click(page, "cmdReport_Click");

            string detailed = Path.Combine(workFolder, "Detailed.csv");
            StringAssert.Contains("\"" + (Key + 21) + "\",\"" + MergedTag + "\"", Lines(detailed, "\"Source\"")[0]);
            StringAssert.Contains("\"Claim\"", Lines(detailed, "\"Source\"")[0]);
            // The project's own copy of the tag, found through the scope relation.
            StringAssert.Contains("\"" + (Key + 20) + "\",\"" + MergedTag + "\"", Lines(detailed, "\"Target\"")[0]);
            StringAssert.Contains("\"Tag is already in Target - can't re-claim.\"", Lines(detailed, "\"Finding\"")[0]);
            CollectionAssert.Contains(File.ReadAllLines(Path.Combine(workFolder, "Summary.csv")),
                MergedTag + ",Tag is already in Target - can't re-claim.,FYI");
        }

        [Test]
        [Timeout(120000)]
        public void Archives_ChecksTagArchiveLinksOfAUnitAgainstFilesOnDisk()
        {
            ArchivesUserControl page = Show(host, new ArchivesUserControl());
            // Raised with a null sender, as the panel's Enter event would be, before any of the
            // page's fields are set.
            Call(page, "ConfigurationAuditMessagesPanel_Enter", null, EventArgs.Empty);
            ComboBox unit = Field<ComboBox>(page, "cboUnit");
            unit.SelectedItem = "MP Unit " + Key;
            Field<RadioButton>(page, "optTags").Checked = true;
            Click(page, "cmdGetEntities_Click");
            Assert.AreEqual(3, Field<DataGridView>(page, "entitiesDataGridView").Rows.Count);
            // Without this box ticked, good links would not appear and the good-row assertions
            // would find nothing.
            Field<CheckBox>(page, "chkReportGoodLinks").Checked = true;

            Click(page, "cmdReport_Click");

            // The archive output path points at workFolder, so the tag report lands there.
            string report = Path.Combine(workFolder, "TagArchives.csv");
            StringAssert.StartsWith("Sort,ProjectName,", File.ReadAllLines(report)[0]);
            string[] good = Lines(report, "Good archive link.");
            Assert.AreEqual(1, good.Length);
            // The good row carries tag, component id Key + 10, revision 1 and its id Key + 11,
            // then the job number, the stored link and the file found for it.
            StringAssert.Contains("," + ArchivedTag + "," + (Key + 10) + ",1," + (Key + 11) + ",", good[0]);
            StringAssert.Contains(",JOB-7," + ArchivedTag + "-1," + ArchivedTag + "-1.zip,", good[0]);
            string[] broken = Lines(report, "Broken archive link.");
            Assert.AreEqual(1, broken.Length);
            StringAssert.Contains("," + ArchivedTag + "," + (Key + 10) + ",2," + (Key + 12) + ",", broken[0]);
            // Revision 2's link has no file on disk, so MISSING takes the file's place.
            StringAssert.Contains("," + ArchivedTag + "-2,MISSING,", broken[0]);
            string[] unlinked = Lines(report, "Un-linked archive file.");
            Assert.AreEqual(1, unlinked.Length);
            // The revision-3 file is tied to the tag by its name only. No revision links it, so
            // the revision and link columns are empty.
            StringAssert.Contains("," + ArchivedTag + "," + (Key + 10) + ",,,,,,,," + ArchivedTag + "-3.zip,", unlinked[0]);
        }

        [Test]
        [Timeout(120000)]
        public void Archives_AReportThatFailsPartWayLeavesTheOutputFileFreeForTheNext()
        {
            // The archived tag with 100 archive files more, 102 in all: more than the search for
            // its unlinked files holds, so its report fails.
            for (int i = 0; i < 100; i++)
            {
                File.WriteAllText(archiveFolder + ArchivedTag + "-x" + i + ".zip", "");
            }
            ArchivesUserControl page = Show(host, new ArchivesUserControl());
            Call(page, "ConfigurationAuditMessagesPanel_Enter", null, EventArgs.Empty);
            Field<ComboBox>(page, "cboUnit").SelectedItem = "MP Unit " + Key;
            Field<RadioButton>(page, "optTags").Checked = true;
            Field<TextBox>(page, "txtFilter").Text = ArchivedTag;
            Field<CheckBox>(page, "chkReportGoodLinks").Checked = true;
            try
            {
                // The first report runs only to reach its failure. The finally removes the extra
                // files whether or not it returns.
                Click(page, "cmdGetEntities_Click");
                Click(page, "cmdReport_Click");
            }
            finally
            {
                for (int i = 0; i < 100; i++)
                {
                    File.Delete(archiveFolder + ArchivedTag + "-x" + i + ".zip");
                }
            }

            // Entities are fetched again before the second report, which must show no dialog and
            // write the single good row into TagArchives.csv.
            Click(page, "cmdGetEntities_Click");
            using (Dialogs dialogs = new Dialogs())
            {
                Click(page, "cmdReport_Click");
                CollectionAssert.IsEmpty(dialogs.Shown);
            }
            Assert.AreEqual(1, Lines(Path.Combine(workFolder, "TagArchives.csv"), "Good archive link.").Length);
        }

        [Test]
        [Timeout(120000)]
        public void Archives_ATagOrLoopWithMoreThanFiftyOneRevisionsIsReportedWhole()
        {
            // The archived tag and the loop with 50 revisions more (not archived), 53 and 52 in all.
            for (int i = 0; i < 50; i++)
            {
                // Tag revisions numbered 4 to 53 and loop revisions 3 to 52, with no archive or
                // save rows. They are inserted directly, since Revision would turn numbers above
                // 31 into invalid days.
                Run("INSERT INTO revision (rev_id, dwg_id, rev_no) VALUES (:p0, :p1, :p2)", Key * 100 + i, Key + 10, (i + 4).ToString());
                Run("INSERT INTO revision (rev_id, dwg_id, rev_no) VALUES (:p0, :p1, :p2)", Key * 100 + 50 + i, Key + 40, (i + 3).ToString());
            }
            ArchivesUserControl page = Show(host, new ArchivesUserControl());
            Call(page, "ConfigurationAuditMessagesPanel_Enter", null, EventArgs.Empty);
            Field<ComboBox>(page, "cboUnit").SelectedItem = "MP Unit " + Key;
            Field<CheckBox>(page, "chkReportGoodLinks").Checked = true;
            try
            {
                Field<RadioButton>(page, "optLoops").Checked = true;
                Field<TextBox>(page, "txtFilter").Text = LoopName;
                Click(page, "cmdGetEntities_Click");
                Click(page, "cmdReport_Click");
                Field<RadioButton>(page, "optTags").Checked = true;
                Field<TextBox>(page, "txtFilter").Text = ArchivedTag;
                Click(page, "cmdGetEntities_Click");
                Click(page, "cmdReport_Click");
            }
            finally
            {
                Run("DELETE FROM revision WHERE rev_id BETWEEN :p0 AND :p1", Key * 100, Key * 100 + 99);
            }

            // Only the loop's two saved revisions produce rows.
            Assert.AreEqual(2, Lines(Path.Combine(workFolder, "LoopArchives.csv"), "," + LoopName + ",").Length);
            string tags = Path.Combine(workFolder, "TagArchives.csv");
            // Each of the tag's archive rows, good, broken and unlinked, appears exactly once
            // despite the extra revisions.
            Assert.AreEqual(1, Lines(tags, "," + ArchivedTag + "-1.zip,").Length);
            Assert.AreEqual(1, Lines(tags, "," + ArchivedTag + "-2,MISSING,").Length);
            Assert.AreEqual(1, Lines(tags, "," + ArchivedTag + "-3.zip,").Length);
        }

        [Test]
        [Timeout(120000)]
        public void ReLink_ClassifiesArchiveFilesAsGoodBadOrFixable()
        {
            ReLinkUserControl page = Show(host, new ReLinkUserControl());
            Call(page, "ConfigurationAuditMessagesPanel_Enter", null, EventArgs.Empty);
            Field<RadioButton>(page, "optTags").Checked = true;
            Field<RadioButton>(page, "OptionAll").Checked = true;
            Field<CheckBox>(page, "chkReportGoodLinks").Checked = true;
            Field<CheckBox>(page, "chkReportBadLinks").Checked = true;
            Field<CheckBox>(page, "chkReportFixableLinks").Checked = true;

            Click(page, "cmdReport_Click");

            // The report is written into the working folder.
            string report = Path.Combine(Environment.CurrentDirectory, "ReLinkTags001.csv");
            try
            {
                string[] good = Lines(report, ",Q001,");
                // Q001 lines are narrowed to the one ending with revision 1's file and the
                // good-link message.
                good = Array.FindAll(good, line => line.EndsWith(ArchivedTag + "-1.zip,Good archive link."));
                Assert.AreEqual(1, good.Length);
                StringAssert.Contains("," + ArchivedTag + ",", good[0]);
                // The revision-3 file is offered for linking on a row with empty revision columns,
                // and a separate row names the file for the unlinked revision.
                Assert.AreEqual(1, Lines(report, ",Q001,,,,,,,,,,,,,,,,," + ArchivedTag + "-3.zip,Link this file to rev 3").Length);
                Assert.AreEqual(1, Lines(report, "This revision should be linked to " + ArchivedTag + "-3.zip").Length);
                Assert.AreEqual(1, Lines(report, ",Q001,,,,,,,,,,,,,,,,," + UnitNumber + "-001-FT001-0099-1.zip,Un-linked archive file.").Length);
                // Every archive folder is walked.
                Assert.AreEqual(1, Lines(report, ",Q001," + AsBuiltName + ",").Length);
            }
            finally
            {
                File.Delete(report);
            }
        }

        [Test]
        [Timeout(120000)]
        public void ReLink_RevisionDescriptionWithACommaKeepsItsRowsColumns()
        {
            // Rev 3 is reached through the tag built from the name of its unlinked file.
            Run("UPDATE revision SET rev_desc = 'issue 3, for review' WHERE rev_id = :p0", Key + 13);
            ReLinkUserControl page = Show(host, new ReLinkUserControl());
            Call(page, "ConfigurationAuditMessagesPanel_Enter", null, EventArgs.Empty);
            Field<RadioButton>(page, "optTags").Checked = true;
            Field<RadioButton>(page, "OptionAll").Checked = true;
            Field<CheckBox>(page, "chkReportFixableLinks").Checked = true;

            Click(page, "cmdReport_Click");

            string report = Path.Combine(Environment.CurrentDirectory, "ReLinkTags001.csv");
            try
            {
                string[] rev3 = Lines(report, ",Q004,");
                rev3 = Array.FindAll(rev3, line => line.Contains("," + ArchivedTag + ",") && line.Contains(",3,"));
                Assert.AreEqual(1, rev3.Length);
                // The comma becomes "-" in the report, so the row still splits into 20 fields.
                Assert.AreEqual(20, rev3[0].Split(',').Length);
                StringAssert.Contains(",issue 3- for review,", rev3[0]);
            }
            finally
            {
                Run("UPDATE revision SET rev_desc = 'issue 3' WHERE rev_id = :p0", Key + 13);
                File.Delete(report);
            }
        }

        [Test]
        [Timeout(120000)]
        public void ReLink_AReportWhoseFileCantBeOpenedLeavesThePageReadyForTheNext()
        {
            // A folder in the report file's place, so the file can't be opened.
            string report = Path.Combine(Environment.CurrentDirectory, "ReLinkTags001.csv");
            // A directory with the report's name stands in the file's path, so opening the report
            // fails. It is removed in the finally before anything is asserted.
            Directory.CreateDirectory(report);
            ReLinkUserControl page = Show(host, new ReLinkUserControl());
            Call(page, "ConfigurationAuditMessagesPanel_Enter", null, EventArgs.Empty);
            Field<RadioButton>(page, "optTags").Checked = true;
            Field<RadioButton>(page, "OptionAll").Checked = true;
            Field<CheckBox>(page, "chkReportGoodLinks").Checked = true;
            try
            {
                Click(page, "cmdReport_Click");
            }
            finally
            {
                Directory.Delete(report);
            }
            // After the failed run, the button and the entity group are enabled again and no
            // process is marked running. The second report then writes normally.
            Assert.IsTrue(Field<Button>(page, "cmdReport").Enabled);
            Assert.IsTrue(Field<GroupBox>(page, "fraEntity").Enabled);
            Assert.IsFalse(page.getIsProcessRunning());

            try
            {
                Click(page, "cmdReport_Click");
                CollectionAssert.IsNotEmpty(Lines(report, ArchivedTag + "-1.zip,Good archive link."));
            }
            finally
            {
                File.Delete(report);
            }
        }

            [Test]
        [Timeout(120000)]
        public void Archives_LoopsAndStripsReportEachRevisionsOwnLinkUpToTheLastEntity()
        {
            ArchivesUserControl page = Show(host, new ArchivesUserControl());
            Call(page, "ConfigurationAuditMessagesPanel_Enter", null, EventArgs.Empty);
            Field<ComboBox>(page, "cboUnit").SelectedItem = "MP Unit " + Key;
            Field<CheckBox>(page, "chkReportGoodLinks").Checked = true;
            Field<RadioButton>(page, "optLoops").Checked = true;
            Click(page, "cmdGetEntities_Click");
            Click(page, "cmdReport_Click");
            Field<RadioButton>(page, "optStrips").Checked = true;
            Click(page, "cmdGetEntities_Click");
            Click(page, "cmdReport_Click");

            // The only loop (and strip) of the unit is the last one of the list, and each revision
            // shows the file it was saved to.
            string loops = Path.Combine(workFolder, "LoopArchives.csv");
            // The loop's latest revision, 2 with id Key + 42, comes first in the loop report.
            Assert.AreEqual(1, Lines(loops, "," + LoopName + "," + (Key + 40) + ",2," + (Key + 42) + ",").Length);
            // Revision 2's stored path has no file, so its row ends with MISSING, the broken-link
            // message and today's date in yyyy-MM-dd form. Revision 1's row follows with its file
            // found.
            StringAssert.EndsWith(archiveFolder + LoopName + "-2.pdf,MISSING,,,Broken archive link.," + DateTime.Now.ToString("yyyy-MM-dd"),
                Lines(loops, "," + LoopName + ",")[0]);
            StringAssert.Contains(archiveFolder + LoopName + "-1.pdf," + LoopName + "-1.pdf,,,Good archive link.",
                Lines(loops, "," + LoopName + ",")[1]);
            // The strip row is keyed by panel name, panel id Key + 50 and strip name TS-1.
            string[] strip = Lines(Path.Combine(workFolder, "PanelStripArchives.csv"), "," + PanelName + "," + (Key + 50) + ",TS-1,");
            Assert.AreEqual(1, strip.Length);
            StringAssert.Contains("," + PanelName + "-TS-1-1.pdf,,,Good archive link.", strip[0]);
        }

        [Test]
        [Timeout(120000)]
        public void ReLink_LoopsAndStripsFindTheFilesInTheirDrawingsFolders()
        {
            ReLinkUserControl page = Show(host, new ReLinkUserControl());
            Call(page, "ConfigurationAuditMessagesPanel_Enter", null, EventArgs.Empty);
            // The loops report is run first and the strips report second. Each gets its own file
            // in the current directory.
            Field<RadioButton>(page, "OptionAll").Checked = true;
            Field<CheckBox>(page, "chkReportGoodLinks").Checked = true;
            Field<CheckBox>(page, "chkReportBadLinks").Checked = true;
            Field<RadioButton>(page, "optLoops").Checked = true;
            Click(page, "cmdReport_Click");
            Field<RadioButton>(page, "optStrips").Checked = true;
            Click(page, "cmdReport_Click");

            string loops = Path.Combine(Environment.CurrentDirectory, "ReLinkLoops001.csv");
            string strips = Path.Combine(Environment.CurrentDirectory, "ReLinkStrips001.csv");
            try
            {
                string[] loop = Lines(loops, "," + LoopName + ",");
                Assert.AreEqual(1, loop.Length);
                // The revision id appears with a space on each side, followed by its number and
                // description.
                StringAssert.Contains(" " + (Key + 41) + " ,1,issue 1,", loop[0]);
                StringAssert.EndsWith("," + archiveFolder + LoopName + "-1.pdf," + LoopName + "-1.pdf,Good archive link.", loop[0]);
                string[] strip = Lines(strips, "," + PanelName + ",");
                Assert.AreEqual(1, strip.Length);
                StringAssert.EndsWith("," + PanelName + "-TS-1-1.pdf,Good archive link.", strip[0]);
                // The loop's file sits in the same archiveFolder the strip's drawing uses, so the
                // strips report lists it as unlinked.
                Assert.AreEqual(1, Lines(strips, "," + LoopName + "-1.pdf,Un-linked archive file.").Length);
            }
            finally
            {
                File.Delete(loops);
                File.Delete(strips);
            }
        }

        [Test]
        [Timeout(120000)]
        public void ReLink_LoopFileSavedByTwoRevisionsIsReportedOnce()
        {
            // Rev 2 saved over rev 1's file: two good rows for one file.
            Run("UPDATE save_revision_store SET path_file_name = :p0 WHERE rev_id = :p1", archiveFolder + LoopName + "-1.pdf", Key + 42);
            ReLinkUserControl page = Show(host, new ReLinkUserControl());
            Call(page, "ConfigurationAuditMessagesPanel_Enter", null, EventArgs.Empty);
            Field<RadioButton>(page, "OptionAll").Checked = true;
            Field<CheckBox>(page, "chkReportGoodLinks").Checked = true;
            Field<RadioButton>(page, "optLoops").Checked = true;

            Click(page, "cmdReport_Click");

            string loops = Path.Combine(Environment.CurrentDirectory, "ReLinkLoops001.csv");
            try
            {
                Assert.AreEqual(2, Lines(loops, "," + LoopName + ",").Length);
            }
            finally
            {
                Run("UPDATE save_revision_store SET path_file_name = :p0 WHERE rev_id = :p1", archiveFolder + LoopName + "-2.pdf", Key + 42);
                File.Delete(loops);
            }
        }
    }
}
