/*
 * Drives the Audit Reports, Audit Messages and Recent Approvals pages by calling their private
 * handlers on a hosted Form, then checks the grids, the RCM tables and a saved CSV. A one-time
 * setup clears leftovers of this Key and inserts a MELRADEX project, unit, sub-category and a
 * MELRADEX-only panel, plus an RCM project and an RCM-only panel; the one-time teardown deletes
 * them again through the same Key-based names and ids. Tests add their own strips, tags, users and
 * revisions under names that RemoveRows also deletes, so no test cleans up after itself. Each page
 * run keeps only the grid rows whose name holds Key, so other data in the shared databases does
 * not disturb the counts.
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
    /// Reports -> Audit Reports, Settings -> System Configuration -> Audit Messages and Reports -> Recent
    /// Approvals, each driven through its own handlers as a click would call them, on MELRADEX and RCM rows
    /// made up for the run (removed afterwards); the audits themselves are covered by AuditDatabaseTests.
    /// Message boxes and the save dialog are answered as a user would (Pages.Dialogs). Needs the stand-in
    /// databases (stubs/setup-databases.sh) and a display (xvfb-run).
    /// </summary>
    [TestFixture]
    [NonParallelizable]
    [Apartment(ApartmentState.STA)]
    public class AuditPagesTests
    {
        // Ids Key .. Key + 99 in the MELRADEX tables are this fixture's; its names carry Key too.
        private static readonly int Key = 600000 + Numbers.Next(900) * 100;
        /// <summary>
        /// The project and panel names carry Key so that RemoveRows can find the RCM rows by name,
        /// since RCM assigns its own ids.
        /// </summary>
        private static readonly string Project = "APT" + Key;
        private static readonly string NewPanel = "APTNEW" + Key;      // only in MELRADEX
        private static readonly string GonePanel = "APTGONE" + Key;     // only in RCM
        /// <summary>
        /// The configuration attribute and message key read and restored by the audit-message test;
        /// ToString of an enum value gives its member name with the underscores kept.
        /// </summary>
        private static readonly string AuditMessage = ConfigurationUtility.ConfigAttributes.Audit_Message.ToString();
        private static readonly string NewPanelKey = ConfigurationUtility.PanelAuditErrorMessageKeys.New_panel_has_been_created_in_MELRADEX.ToString();
        /// <summary>
        /// Ids of table_list rows that MakeRows inserted because PANEL or PANEL_STRIP was missing;
        /// only these are deleted, so entries that were already there remain.
        /// </summary>
        private readonly List<int> addedTableList = new List<int>();

        #region made-up rows
        /// <summary>
        /// A property rather than a field, so each use asks DatabaseUtility for its connection
        /// again.
        /// </summary>
        private static OracleConnection Rcm { get { return DatabaseUtility.ConnectToRCM(); } }
        private static OracleConnection Melradex { get { return DatabaseUtility.ConnectToMELRADEX(); } }

        /// <summary>
        /// Runs both before the rows are made, clearing what an earlier run with the same Key left,
        /// and at teardown.
        /// </summary>
        private void RemoveRows()
        {
            // Revisions go first because the subquery finds them through the strip's name, which
            // the next statement deletes.
            Run(Rcm, "DELETE FROM strip_revision WHERE strip_id IN (SELECT strip_id FROM strip WHERE strip_name = :p0)", "APTSTR" + Key);
            // Covers the strip of the Recent Approvals test and strips A and B of the ignore test.
            Run(Rcm, "DELETE FROM strip WHERE strip_name IN (:p0, :p1, :p2)", "APTSTR" + Key, "APTSTRIPA" + Key, "APTSTRIPB" + Key);
            Run(Rcm, "DELETE FROM panel WHERE panel_name IN (:p0, :p1, :p2)", GonePanel, "APTPNL" + Key, NewPanel);
            Run(Rcm, "DELETE FROM project_information WHERE project_name = :p0", Project);
            Run(Rcm, "DELETE FROM tag WHERE tag_number = :p0", "APTTAG" + Key);
            Run(Rcm, "DELETE FROM melradex_user WHERE in_user_name IN (:p0, :p1)", "APTUSER" + Key, "APTSPECUSER" + Key);
            // The range holds every MELRADEX panel id the fixture uses, such as Key + 1 for
            // NewPanel.
            Run(Melradex, "DELETE FROM panel WHERE panel_id BETWEEN :p0 AND :p1", Key, Key + 99);
            RemoveUnit(Key);
            Run(Melradex, "DELETE FROM engineering_project WHERE eng_proj_id = :p0", Key);
            Run(Melradex, "DELETE FROM panel_sub_category WHERE panel_sub_category_id = :p0", Key);
            // Only the table_list rows this run added, never rows that were there before it.
            foreach (int id in addedTableList)
                Run(Melradex, "DELETE FROM table_list WHERE table_id = :p0", id);
        }
        #endregion

        [OneTimeSetUp]
        public void MakeRows()
        {
            StartProgram(false);
            // Cleans up first, since a run that drew the same Key may have left rows behind.
            RemoveRows();
            // When a table is missing, its id is Key + 90 plus the number of ids already added:
            // with both missing, PANEL gets Key + 90 and PANEL_STRIP Key + 91.
            foreach (string table in new[] { "PANEL", "PANEL_STRIP" })
                if (Scalar(Melradex, "SELECT table_id FROM table_list WHERE table_name = :p0", table) == null)
                {
                    Run(Melradex, "INSERT INTO table_list (table_id, table_name) VALUES (:p0, :p1)", Key + 90 + addedTableList.Count, table);
                    // Count is read again before Add, so the id stored here is the one just
                    // inserted.
                    addedTableList.Add(Key + 90 + addedTableList.Count);
                }
            // Sub-category, engineering project and unit all use id Key, which the MELRADEX panel
            // below refers to.
            Run(Melradex, "INSERT INTO panel_sub_category (panel_sub_category_id, panel_sub_category_name) VALUES (:p0, 'APTCAT')", Key);
            Run(Melradex, "INSERT INTO engineering_project (eng_proj_id, engineer_name, proj_del_flg, chg_date) VALUES (:p0, :p1, 'N', SYSDATE)", Key, Project);
            PlantUnit(Key, "APTPLANT", "APTAREA", "97", "APTUNIT");
            // :p2 binds Key to the project, sub-category and unit columns alike; the panel has no
            // RCM row, so the panel audit reports it as new.
            Run(Melradex, "INSERT INTO panel (panel_id, panel_name, eng_proj_id, panel_sub_category, user_name, chg_date, unit_id) VALUES (:p0, :p1, :p2, :p2, 'apt', SYSDATE, :p2)", Key + 1, NewPanel, Key);
            // Ties the RCM project to MELRADEX project id Key, which the audits and the Recent
            // Approvals project list go by.
            Run(Rcm, "INSERT INTO project_information (project_name, melradex_project_id, creation_date) VALUES (:p0, :p1, SYSDATE)", Project, Key);
            // MELRADEX id Key + 2 has no MELRADEX panel, so the audit reports this panel as
            // deleted from MELRADEX; ignore_audit 0 means no error is ignored yet.
            Run(Rcm, "INSERT INTO panel (melradex_panel_id, panel_name, project, approved_date, ignore_audit, deleted_state) VALUES (:p0, :p1, :p2, SYSDATE, 0, 0)", Key + 2, GonePanel, Project);
        }

        [OneTimeTearDown]
        public void DropRows()
        {
            // The cleanup runs from the program folder, just as each test does through SetUp.
            UseProgramFolder();
            RemoveRows();
        }

        [SetUp]
        public void InProgramFolder()
        {
            UseProgramFolder();
        }

        /// <summary>Runs the audit of this type box from the page's Run Audit button; returns the grid rows named with Key.</summary>
        private static List<DataGridViewRow> RunAudit(AuditReportsUserControl page, string auditType)
        {
            // auditType names the page's check box field; a box stays ticked on that page for any
            // later run.
            Field<CheckBox>(page, auditType).Checked = true;
            Button run = Field<Button>(page, "RunAuditButton");
            // The handler starts the audit, and the button text returns to "Run Audit" when it is
            // done, which is what WaitFor polls.
            Click(page, "RunAuditButton_Click");
            // The page's progress timer fills the grid once the audit thread ends.
            WaitFor(() => run.Text == "Run Audit", "the audit");
            List<DataGridViewRow> rows = new List<DataGridViewRow>();
            // Column 3 holds the name, so a row for "APTGONE" + Key passes while rows about other
            // data in the shared databases are left out.
            foreach (DataGridViewRow row in Field<DataGridView>(page, "AuditResultsDataGridView").Rows)
                if (Convert.ToString(row.Cells[3].Value).Contains(Key.ToString()))
                    rows.Add(row);
            return rows;
        }

        private static int IgnoreBits()
        {
            // The ignore_audit value is a bit mask that AuditUtility.IsAuditIgnored tests against
            // an error key's number; GonePanel holds only letters and digits, so it is
            // concatenated directly into the SQL.
            return Convert.ToInt32(Scalar(Rcm, "SELECT ignore_audit FROM panel WHERE panel_name = '" + GonePanel + "'"));
        }

        [Test]
        public void AuditMessageSavedOnTheSettingsPageIsTheActionTheAuditPageShows()
        {
            // The current text, written back in the finally block; it may be null when no message
            // has been saved yet.
            string before = ConfigurationUtility.GetConfigValue(AuditMessage, NewPanelKey);
            using (Form host = new Form())
            using (Dialogs dialogs = new Dialogs())
            {
                ConfigurationAuditMessagesUserControl messages = new ConfigurationAuditMessagesUserControl();
                host.Controls.Add(messages);
                host.Show();
                // Fills the message grid from the configuration before the New-panel row is edited
                // in it.
                messages.PopulateControl();
                foreach (DataGridViewRow row in Field<DataGridView>(messages, "AuditMessagesDataGridView").Rows)
                    if ((string)row.Cells["Key"].Value == NewPanelKey)
                        row.Cells["Message"].Value = "Claim " + Key + " in RCM";
                try
                {
                    // Saving writes the grid to the configuration, which the next line reads
                    // straight back.
                    Click(messages, "SaveButton_Click");
                    Assert.AreEqual("Claim " + Key + " in RCM", ConfigurationUtility.GetConfigValue(AuditMessage, NewPanelKey));

                    AuditReportsUserControl page = new AuditReportsUserControl();
                    host.Controls.Add(page);
                    // A fresh audit page then shows the saved text as the action in column 6 of
                    // the MELRADEX-only panel's row.
                    List<DataGridViewRow> rows = RunAudit(page, "AuditTypePanel");
                    DataGridViewRow added = rows.Find(r => (string)r.Cells[3].Value == NewPanel);
                    Assert.IsNotNull(added, "the MELRADEX-only panel is listed");
                    Assert.AreEqual("Claim " + Key + " in RCM", added.Cells[6].Value);
                }
                finally
                {
                    // With no earlier value, the key with spaces for underscores is written, for
                    // example "New panel has been created in MELRADEX".
                    ConfigurationUtility.SetConfigValue(AuditMessage, NewPanelKey, before ?? NewPanelKey.Replace('_', ' '));
                }
                // The save handler confirmed in a message box, which Dialogs recorded.
                CollectionAssert.Contains(dialogs.Shown, "Audit messages saved.");
            }
        }

        [Test]
        public void IgnoreAndUnignoreFromTheAuditPageSetAndClearTheIgnoreAuditBit()
        {
            // The error key's number is the bit that IsAuditIgnored looks for in ignore_audit.
            int deleted = (int)ConfigurationUtility.PanelAuditErrorMessageKeys.Panel_deleted_from_MELRADEX;
            using (Form host = new Form())
            using (Dialogs dialogs = new Dialogs())
            {
                AuditReportsUserControl page = new AuditReportsUserControl();
                host.Controls.Add(page);
                host.Show();

                // The RCM-only panel is listed; ticking it and saving sets its bit, and the next run leaves it out.
                DataGridViewRow gone = RunAudit(page, "AuditTypePanel").Find(r => (string)r.Cells[3].Value == GonePanel);
                // Column 5 holds the error text.
                Assert.AreEqual("Panel deleted from MELRADEX", gone.Cells[5].Value);
                // A content click on column 0 of the row toggles its ignore box, as a click in the
                // grid would.
                Call(page, "AuditResultsDataGridView_CellContentClick", null, new DataGridViewCellEventArgs(0, gone.Index));
                Click(page, "SaveIgnoredErrrosButton_Click");
                // Saving sets the bit in RCM, so the next run skips the panel and Find returns
                // null.
                Assert.IsTrue(AuditUtility.IsAuditIgnored(IgnoreBits(), deleted));
                Assert.IsNull(RunAudit(page, "AuditTypePanel").Find(r => (string)r.Cells[3].Value == GonePanel));

                // With "Do not skip ignored panels" it is listed ticked; unticked and saved, the bit is cleared.
                Field<CheckBox>(page, "AuditSettingsDoNotSkipIgnoredPanelsCheckBox").Checked = true;
                // With the skip switched off the panel comes back, its box already ticked because
                // its bit is set.
                gone = RunAudit(page, "AuditTypePanel").Find(r => (string)r.Cells[3].Value == GonePanel);
                Assert.AreEqual(true, gone.Cells[0].Value);
                Call(page, "AuditResultsDataGridView_CellContentClick", null, new DataGridViewCellEventArgs(0, gone.Index));
                Call(page, "AuditResultsDataGridView_CellContentClick", null, new DataGridViewCellEventArgs(0, gone.Index));
                Click(page, "SaveIgnoredErrrosButton_Click");
                // Once saved unticked, the bit is cleared again.
                Assert.IsFalse(AuditUtility.IsAuditIgnored(IgnoreBits(), deleted));
                CollectionAssert.Contains(dialogs.Shown, "Ignored audit information has been saved to the Beacon database.");
            }
        }

        [Test]
        public void IgnoringAStripWhileIgnoredStripsAreListedKeepsTheOtherStripIgnored()
        {
            // Adding a char to an int uses its code, so strip A gets id Key + 75 and B Key + 76;
            // both are RCM-only strips of GonePanel, named so that RemoveRows deletes them.
            int deleted = (int)ConfigurationUtility.StripAuditErrorMessageKeys.Strip_deleted_from_MELRADEX;
            // Strips A and B of the RCM-only panel are only in RCM (deleted from MELRADEX); A is already ignored for that.
            foreach (string strip in new[] { "A", "B" })
                Run(Rcm, "INSERT INTO strip (melradex_strip_id, strip_name, project, approved_date, ignore_audit, deleted_state, panel_id) SELECT :p0, :p1, :p2, SYSDATE, 0, 0, panel_id FROM panel WHERE panel_name = :p3",
                    Key + 10 + strip[0], "APTSTRIP" + strip + Key, Project, GonePanel);
            // Only A carries the deleted-from-MELRADEX bit before the page runs.
            AuditUtility.SetIgnoreAudit(DatabaseUtility.GetStripByMELRADEXStripID(Key + 10 + 'A'), deleted);
            using (Form host = new Form())
            using (new Dialogs())
            {
                AuditReportsUserControl page = new AuditReportsUserControl();
                host.Controls.Add(page);
                host.Show();
                Field<CheckBox>(page, "AuditSettingsDoNotSkipIgnoredStripsCheckBox").Checked = true;
                List<DataGridViewRow> rows = RunAudit(page, "AuditTypeStrip");
                // Rows are found by how their name ends, so only the strip's own name is relied
                // on.
                Assert.AreEqual(true, rows.Find(r => r.Cells[3].Value.ToString().EndsWith("APTSTRIPA" + Key)).Cells[0].Value, "the ignored strip is listed ticked");
                DataGridViewRow b = rows.Find(r => r.Cells[3].Value.ToString().EndsWith("APTSTRIPB" + Key));
                // Only B is ticked; A keeps the tick it was listed with.
                Call(page, "AuditResultsDataGridView_CellContentClick", null, new DataGridViewCellEventArgs(0, b.Index));
                Click(page, "SaveIgnoredErrrosButton_Click");
            }
            // After the save both strips have the bit, so saving B did not clear A's.
            foreach (string strip in new[] { "A", "B" })
                Assert.IsTrue(AuditUtility.IsAuditIgnored(DatabaseUtility.GetStripByMELRADEXStripID(Key + 10 + strip[0]).IgnoreAudit, deleted), "strip " + strip);
        }

        /// <summary>The lines of the Recent Approvals report of this type for the project, the last 30 days.</summary>
        private static string[] RecentApprovals(RecentApprovalsForm.ReportType type)
        {
            // The file name carries Key, and the file is deleted once read.
            string csv = Path.Combine(TestContext.CurrentContext.WorkDirectory, "recent-approvals-" + Key + ".csv");
            using (Dialogs dialogs = new Dialogs())
            using (RecentApprovalsForm form = new RecentApprovalsForm())
            {
                form.Show();
                ComboBox projects = Field<ComboBox>(form, "ProjectComboBox");
                // The project is picked by its text, leaving the selection unchanged if it is not
                // listed.
                foreach (object item in projects.Items)
                    if (item.ToString() == Project)
                        projects.SelectedItem = item;
                // The index is the enum value, so the drop-down order has to match ReportType.
                Field<ComboBox>(form, "TypeComboBox").SelectedIndex = (int)type;
                // The report covers the last 30 days, so rows approved 5 days ago fall inside it
                // and rows from 60 days ago fall outside.
                Field<DateTimePicker>(form, "StartDateTimePicker").Value = DateTime.Today.AddDays(-30);
                Field<DateTimePicker>(form, "EndDateTimePicker").Value = DateTime.Today;
                // Answers the save dialog with the CSV path, as a user choosing Save would.
                dialogs.Next = ChooseFile(csv, "Save");
                Click(form, "GenerateReportButton_Click");
                CollectionAssert.Contains(dialogs.Shown, "Report generated succesfully.");
            }
            // Read after the form is disposed, once the report has been written.
            string[] lines = File.ReadAllLines(csv);
            File.Delete(csv);
            return lines;
        }

        [Test]
        public void RecentSpecApprovalsCsvListsATagApprovedInTheProject()
        {
            // A tag of the made-up unit (which has no naming conventions), approved five days ago; RCM's TAG
            // keeps the MELRADEX project id, as AddTag writes it.
            Run(Rcm, "INSERT INTO melradex_user (melradex_user_id, melradex_id, in_user_name) VALUES (0, :p0, :p1)", Key, "APTSPECUSER" + Key);
            // The tag's melradex_user_name column takes the user's melradex_user_id, and
            // melradex_project_id holds Key as text.
            Run(Rcm, "INSERT INTO tag (melradex_project_id, tag_number, approved_date, melradex_user_name, deleted, plant_name, area, unit) " +
                "SELECT :p0, :p1, :p2, melradex_user_id, 0, 'APTPLANT', 'APTAREA', '97' FROM melradex_user WHERE in_user_name = :p3",
                Key.ToString(), "APTTAG" + Key, DateTime.Today.AddDays(-5), "APTSPECUSER" + Key);

            string[] lines = RecentApprovals(RecentApprovalsForm.ReportType.Spec);
            Assert.AreEqual("Name,Tag_Number,Rev_No,Approved_Date", lines[0]);
            // Header plus one line; the message lists every line if there are more.
            Assert.AreEqual(2, lines.Length, string.Join(Environment.NewLine, lines));
            // Name and Rev_No are empty for this tag, so the line starts with a comma and the tag
            // number is followed by an empty column.
            StringAssert.StartsWith(",APTTAG" + Key + ",,", lines[1]);
        }

        [Test]
        public void RecentPanelStripApprovalsCsvListsOnlyRevisionsApprovedInTheRange()
        {
            // Strip APTSTR<Key>: revision B approved five days ago, revision A sixty days ago (before the range).
            Run(Rcm, "INSERT INTO melradex_user (melradex_user_id, melradex_id, in_user_name) VALUES (0, :p0, :p1)", Key, "APTUSER" + Key);
            // RCM panel Key + 3 and its strip Key + 4 get the revisions below.
            Run(Rcm, "INSERT INTO panel (melradex_panel_id, panel_name, project, approved_date, ignore_audit, deleted_state) VALUES (:p0, :p1, :p2, SYSDATE, 0, 0)", Key + 3, "APTPNL" + Key, Project);
            Run(Rcm, "INSERT INTO strip (melradex_strip_id, strip_name, project, approved_date, ignore_audit, deleted_state, panel_id) SELECT :p0, :p1, :p2, SYSDATE, 0, 0, panel_id FROM panel WHERE panel_name = :p3",
                Key + 4, "APTSTR" + Key, Project, "APTPNL" + Key);
            foreach (object[] revision in new[] { new object[] { "B", DateTime.Today.AddDays(-5) }, new object[] { "A", DateTime.Today.AddDays(-60) } })
                Run(Rcm, "INSERT INTO strip_revision (strip_id, melradex_rev_id, rev_number, rev_date, ifc_date, approved_date, construction_date, user_id, last_edit, last_edit_id, eng_proj_id, deleted, melradex_user_id, category, job_number) " +
                    "SELECT s.strip_id, 0, :p0, SYSDATE, :p1, :p2, :p3, 0, :p4, 7, p.project_information_id, '0', u.melradex_user_id, 'APTCAT', 'J97' " +
                    "FROM strip s, project_information p, melradex_user u WHERE s.strip_name = :p5 AND p.project_name = :p6 AND u.in_user_name = :p7",
                    revision[0], new DateTime(2026, 1, 2), revision[1], new DateTime(2026, 3, 4), new DateTime(2026, 5, 6), "APTSTR" + Key, Project, "APTUSER" + Key);

            string[] lines = RecentApprovals(RecentApprovalsForm.ReportType.Panel_Strip_Revision);
            Assert.AreEqual("Panel_Name,Strip_Name,Rev_Number,IFC_Date,Approved_Date,Construction_Date,COMMENT,Last_Edit_ID,In_User_Name,Last_Edit", lines[0]);
            Assert.AreEqual(2, lines.Length, string.Join(Environment.NewLine, lines));
            // Only revision B is listed, its dates in MM/dd/yyyy, with COMMENT empty and
            // Last_Edit_ID 7.
            Assert.AreEqual("APTPNL" + Key + ",APTSTR" + Key + ",B,01/02/2026," + DateTime.Today.AddDays(-5).ToString("MM/dd/yyyy") + ",03/04/2026,,7,APTUSER" + Key + ",05/06/2026", lines[1]);
        }
    }
}
