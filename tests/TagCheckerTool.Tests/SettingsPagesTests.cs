/*
 * Runs the program's Settings pages and its About form against rows that this fixture puts into
 * the MELRADEX and RCM databases, and checks both what each page shows and what it writes.
 * MakeRows clears any rows left under this run's Key and then inserts a MELRADEX instrument type
 * and engineering project; DropRows removes them and every RCM row the tests add. All tests share
 * one host form, and each one starts in the program folder (InProgramFolder). The Database
 * Settings tests alone move the current directory to a config copy, and they always move back in a
 * finally block. Rows reads the database back so that each test can compare it with what the page
 * did.
 */
using System;
using System.Collections.Generic;
using System.Data.OracleClient;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using BeaconRCM;
using NUnit.Framework;
using TagCheckerTool;
using static BeaconRCM.MadeUpRows;
using static TagCheckerTool.Tests.Pages;

namespace TagCheckerTool.Tests
{
    /// <summary>
    /// The Settings pages and Help -> About, each driven through its own handlers as a click would
    /// call them: System Configuration -> Database Settings (Beacon.exe.config), Tag Types, Engineering
    /// Project Information with its Manage Contacts dialog, and Contact Information, on MELRADEX and RCM
    /// rows made up for the run (removed afterwards). The message boxes and dialogs the pages open are
    /// answered as a user would (Pages.Dialogs). Needs the stand-in databases (stubs/setup-databases.sh)
    /// and a display (xvfb-run).
    /// </summary>
    [TestFixture]
    [NonParallelizable]
    [Apartment(ApartmentState.STA)]
    public class SettingsPagesTests
    {
        // Ids Key .. Key + 99 in the MELRADEX tables are this fixture's; its names carry Key too.
        private static readonly int Key = 400000 + Numbers.Next(900) * 100;
        // Digits sort before letters, so the page's project list (by name) starts with this project.
        private static readonly string ProjectName = "00SPT" + Key;
        /// <summary>
        /// Contacts are named by adding " A", " B" or " C" to this name, so the LIKE prefix delete
        /// in RemoveRows removes all of them.
        /// </summary>
        private static readonly string ContactName = "SPT contact " + Key;
        private static readonly string InstrumentCode = "SPI" + Key;
        private static readonly string PanelCode = "SPE" + Key;
        /// <summary>
        /// These are fixed codes that do not carry Key, so every run shares them, and RemoveRows
        /// deletes them before the import test and after it.
        /// </summary>
        private static readonly string[] ImportedCodes = { "SPTXA", "SPTXB" };
        /// <summary>
        /// One host form, made in MakeRows and disposed in DropRows, holds each page that the tests
        /// show.
        /// </summary>
        private Form host;

        #region made-up rows
        /// <summary>
        /// Each use calls ConnectToRCM again, so that after LeaveConfigCopy closes the connections
        /// the next query gets whatever the program's settings now give.
        /// </summary>
        private static OracleConnection Rcm { get { return DatabaseUtility.ConnectToRCM(); } }
        private static OracleConnection Melradex { get { return DatabaseUtility.ConnectToMELRADEX(); } }

        /// <summary>The rows the query finds, each as its values (binary columns as text).</summary>
        private static List<object[]> Rows(OracleConnection connection, string sql, params object[] values)
        {
            // Each row is copied out before the reader moves on, so the caller can use the values
            // after the reader and command are disposed.
            List<object[]> rows = new List<object[]>();
            using (OracleCommand command = Command(connection, sql, values))
            using (OracleDataReader reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    object[] row = new object[reader.FieldCount];
                    // GetValues fills every column, and a database null comes back as DBNull.Value
                    // rather than null.
                    reader.GetValues(row);
                    // Binary columns become ASCII text, so the assertions can compare them with
                    // plain strings.
                    for (int i = 0; i < row.Length; i++)
                        if (row[i] is byte[])
                            row[i] = Encoding.ASCII.GetString((byte[])row[i]);
                    rows.Add(row);
                }
            }
            // An empty list means the query matched nothing, and the tests count rows to check for
            // absence.
            return rows;
        }

        /// <summary>
        /// Deletes by Key and by the fixed names, so it clears rows left by an earlier run that
        /// drew the same Key as well as this run's rows.
        /// </summary>
        private static void RemoveRows()
        {
            // The contact links must go first: their subquery finds the project through
            // project_information, and once those rows are deleted the links could no longer be
            // matched.
            Run(Rcm, "DELETE FROM project_info_contact_relation WHERE project_information_id IN (SELECT project_information_id FROM project_information WHERE melradex_project_id = :p0)", Key);
            Run(Rcm, "DELETE FROM project_information WHERE melradex_project_id = :p0", Key);
            Run(Rcm, "DELETE FROM contact WHERE name LIKE :p0", ContactName + "%");
            // Covers the approved instrument code, the added panel code and both imported codes in
            // one statement.
            Run(Rcm, "DELETE FROM equipment_code WHERE equipment_code IN (:p0, :p1, :p2, :p3)", InstrumentCode, PanelCode, ImportedCodes[0], ImportedCodes[1]);
            // The MELRADEX rows go last, because the RCM rows above were made from them.
            Run(Melradex, "DELETE FROM component_function_type WHERE cmpnt_func_type_id = :p0", Key);
            Run(Melradex, "DELETE FROM engineering_project WHERE eng_proj_id = :p0", Key);
        }
        #endregion

        #region driving the pages
        /// <summary>
        /// Returns null when no item has that text, and the Tag Types test relies on this to check
        /// that a code is hidden.
        /// </summary>
        private static ListViewItem Item(ListView list, string code)
        {
            foreach (ListViewItem item in list.Items)
                if (item.Text == code)
                    return item;
            return null;
        }

        /// <summary>
        /// Sets SelectedItem, as a click would, so the list's selection handlers run; a missing
        /// entry fails the test at once rather than leaving the old selection.
        /// </summary>
        private static void Select(ListBox list, string text)
        {
            foreach (object item in list.Items)
            {
                if (item.ToString() == text)
                {
                    list.SelectedItem = item;
                    return;
                }
            }
            Assert.Fail(text + " is not listed");
        }
        #endregion

        /// <summary>
        /// Clearing comes before the inserts, so leftovers with the same Key cannot collide with
        /// the new ids.
        /// </summary>
        [OneTimeSetUp]
        public void MakeRows()
        {
            StartProgram(false);
            RemoveRows();
            // The instrument type's id is Key, and the Tag Types test later expects it as the
            // approved code's proc_id, with its description copied as written here.
            Run(Melradex, "INSERT INTO component_function_type (cmpnt_func_type_id, cmpnt_func_type_name, cmpnt_func_type_desc, user_name, chg_date) VALUES (:p0, :p1, 'settings test instrument', 'spt', :p2)",
                Key, InstrumentCode, new DateTime(2026, 1, 2));
            // The name begins with "00", so this project sorts first in the page's name-ordered
            // list, and the Engineering Project tests work on it without selecting it.
            Run(Melradex, "INSERT INTO engineering_project (eng_proj_id, engineer_name, proj_del_flg) VALUES (:p0, :p1, 'N')", Key, ProjectName);
            host = NewHost();
        }

        [OneTimeTearDown]
        public void DropRows()
        {
            host.Dispose();
            // Goes back to the program folder, so the connections RemoveRows opens use the
            // program's own config.
            UseProgramFolder();
            RemoveRows();
        }

        [SetUp]
        public void InProgramFolder()
        {
            // The Database Settings tests change Environment.CurrentDirectory, and every other
            // test must read the program's config.
            UseProgramFolder();
        }

        #region Settings -> System Configuration -> Database Settings
        /// <summary>The settings page over a copy of the program's Beacon.exe.config in a folder of its own.</summary>
        private string UseConfigCopy()
        {
            // A new GUID in its compact "N" form gives each call a folder of its own, so a copy
            // left by an aborted run is never reused.
            string folder = Path.Combine(Path.GetTempPath(), "spt-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            File.Copy(Path.Combine(TestContext.CurrentContext.TestDirectory, AppConfig.FILE_NAME), Path.Combine(folder, AppConfig.FILE_NAME));
            // The settings page reads and writes the config found from the current directory, so
            // this points it at the copy.
            Environment.CurrentDirectory = folder;
            // Calling with true reloads the connection info from the copy; the tests make the same
            // calls to stand for the program starting again.
            ConfigurationUtility.GetRCMDatabaseConnectionInfo(true);
            ConfigurationUtility.GetMELRADEXDatabaseConnectionInfo(true);
            return folder;
        }

        private static string Setting(string folder, string key)
        {
            XmlDocument config = new XmlDocument();
            config.Load(Path.Combine(folder, AppConfig.FILE_NAME));
            // The value attribute of the appSettings add element with that key. A missing key
            // makes the cast give null, and GetAttribute then throws, which fails the test.
            return ((XmlElement)config.SelectSingleNode("/configuration/appSettings/add[@key='" + key + "']")).GetAttribute("value");
        }

        /// <summary>Back to the program's own settings and fresh connections for the tests that follow.</summary>
        private static void LeaveConfigCopy(string folder)
        {
            // The order matters: the program folder and its settings come back first, then the
            // open connections are closed so the next query reconnects with those settings, and
            // only then is the copy deleted.
            UseProgramFolder();
            ConfigurationUtility.GetRCMDatabaseConnectionInfo(true);
            ConfigurationUtility.GetMELRADEXDatabaseConnectionInfo(true);
            DatabaseUtility.CloseRCMConnection();
            DatabaseUtility.CloseMELRADEXConnection();
            // Recursive, so any other file the page wrote into the folder goes with the copy.
            Directory.Delete(folder, true);
        }

        [Test]
        [Timeout(120000)]
        public void DatabaseSettings_SaveWritesTheConfigFileAndTestsBothConnections()
        {
            // The copy is deleted in the finally block even when an assertion fails, so later
            // tests never run on it.
            string folder = UseConfigCopy();
            try
            {
                ConfigurationDatabaseSettingsUserControl page = Show(host, new ConfigurationDatabaseSettingsUserControl());
                // These first checks show that the page loads its fields from the config copy.
                Assert.AreEqual("127.0.0.1", Field<TextBox>(page, "RCMHostTextBox").Text);
                Assert.AreEqual("rcm", Field<TextBox>(page, "RCMSessionIDTextBox").Text);
                Assert.AreEqual("rcm", Field<TextBox>(page, "RCMPasswordTextBox").Text);
                Assert.AreEqual("3306", Field<TextBox>(page, "MELRADEXPortTextBox").Text);

                Field<TextBox>(page, "MELRADEXUserNameTextBox").Text = "melradex";
                Field<TextBox>(page, "MELRADEXPasswordTextBox").Text = "melradex";
                using (Dialogs dialogs = new Dialogs())
                {
                    Click(page, "SaveButton_Click");
                    // Dialogs answers each box and records its text, so this checks that the
                    // overwrite warning and the saved message appear in that order and nothing
                    // else shows.
                    CollectionAssert.AreEqual(new[] { "You are about to overwrite your database settings.\r\nClick okay to continue.", "Database Settings Saved." }, dialogs.Shown);
                }

                // Passwords are kept encrypted, the rest as entered.
                Assert.AreEqual("3306", Setting(folder, "RCM_Port"));
                Assert.AreEqual("melradex", Setting(folder, "MELRADEX_UserName"));
                Assert.AreNotEqual("melradex", Setting(folder, "MELRADEX_Password"));
                Assert.AreEqual("melradex", ConfigurationUtility.Decrypt(Setting(folder, "MELRADEX_Password")));
            }
            finally
            {
                LeaveConfigCopy(folder);
            }
        }

        [Test]
        [Timeout(120000)]
        public void DatabaseSettings_WrongSettingsGiveThePageErrorsAndAreReadBackOnTheNextStart()
        {
            string folder = UseConfigCopy();
            try
            {
                // The program holds its RCM connection open while the page is used.
                DatabaseUtility.ConnectToRCM();
                ConfigurationDatabaseSettingsUserControl page = Show(host, new ConfigurationDatabaseSettingsUserControl());
                // Port 1 and a wrong password make both connection tests fail.
                Field<TextBox>(page, "RCMPortTextBox").Text = "1";
                Field<TextBox>(page, "MELRADEXPasswordTextBox").Text = "wrong password";
                using (Dialogs dialogs = new Dialogs())
                {
                    Click(page, "SaveButton_Click");
                    // Both failures are reported, RCM first, and the settings are still saved
                    // afterwards, as the last message and the file values below show.
                    CollectionAssert.AreEqual(new[] { "You are about to overwrite your database settings.\r\nClick okay to continue.",
                        "Cannot connect to the RCM database.", "Cannot connect to the MELRADEX database.", "Database Settings Saved." }, dialogs.Shown);
                }
                Assert.AreEqual("1", Setting(folder, "RCM_Port"));
                Assert.AreEqual("wrong password", ConfigurationUtility.Decrypt(Setting(folder, "MELRADEX_Password")));

                // The next start reads the file again.
                ConfigurationUtility.GetRCMDatabaseConnectionInfo(true);
                ConfigurationUtility.GetMELRADEXDatabaseConnectionInfo(true);
                // A page made after the reload loads the saved values; it is never shown, so it is
                // disposed here rather than with the host.
                page = new ConfigurationDatabaseSettingsUserControl();
                Assert.AreEqual("1", Field<TextBox>(page, "RCMPortTextBox").Text);
                Assert.AreEqual("wrong password", Field<TextBox>(page, "MELRADEXPasswordTextBox").Text);
                page.Dispose();
            }
            finally
            {
                LeaveConfigCopy(folder);
            }
        }
        #endregion

        #region Settings -> Tag Types
        [Test]
        [Timeout(120000)]
        public void TagTypes_ApproveAMelradexCodeIntoRcmThenRemoveIt()
        {
            PanelTagTypesUserControl page = Show(host, new PanelTagTypesUserControl());
            ListView list = Field<ListView>(page, "listTagCodes");
            // SubItems[2] is the status column, and the code only appears after the MELRADEX
            // checkbox is ticked.
            Assert.IsNull(Item(list, InstrumentCode), "MELRADEX-only codes are hidden at first");

            Field<CheckBox>(page, "checkShowMELRADEXTagCodes").Checked = true;
            Assert.AreEqual("MELRADEX Only", Item(list, InstrumentCode).SubItems[2].Text);

            Item(list, InstrumentCode).Checked = true;
            // Approving copies the checked MELRADEX code into RCM equipment_code.
            Click(page, "buttonTagCodesApprove_Click");
            List<object[]> rows = Rows(Rcm, "SELECT code_type, proc_id, description FROM equipment_code WHERE equipment_code = :p0", InstrumentCode);
            Assert.AreEqual(1, rows.Count);
            // The stored row is an instrument letter code, its proc_id is the MELRADEX component
            // function type id (Key), and its description is the MELRADEX description.
            Assert.AreEqual((int)CodeType.TagInstrumentLetter, Convert.ToInt32(rows[0][0]));
            Assert.AreEqual(Key, Convert.ToInt32(rows[0][1]));
            Assert.AreEqual("settings test instrument", rows[0][2]);
            Assert.AreEqual("Matched", Item(list, InstrumentCode).SubItems[2].Text);

            // The item is checked again before Remove acts on the checked codes.
            Item(list, InstrumentCode).Checked = true;
            using (Dialogs dialogs = new Dialogs())
            {
                Click(page, "buttonTagCodesRemove_Click");
                CollectionAssert.AreEqual(new[] { "Are you sure you wish to remove the selected tag instrument letter codes?" }, dialogs.Shown);
            }
            Assert.AreEqual(0, Rows(Rcm, "SELECT 1 FROM equipment_code WHERE equipment_code = :p0", InstrumentCode).Count);
            // The code stays listed as MELRADEX Only because its MELRADEX row is still there after
            // the RCM row is deleted.
            Assert.AreEqual("MELRADEX Only", Item(list, InstrumentCode).SubItems[2].Text);
        }

        [Test]
        [Timeout(120000)]
        public void TagTypes_ImportPanelEquipmentCodesFromAnXlsFile()
        {
            PanelTagTypesUserControl page = Show(host, new PanelTagTypesUserControl());
            // The Panel tab is brought forward first, as a user would do before importing.
            TabPage panelTab = Field<TabPage>(page, "pagePanel");
            ((TabControl)panelTab.Parent).SelectedTab = panelTab;
            using (Dialogs dialogs = new Dialogs())
            {
                // Next answers the Open dialog that the import shows by choosing the xls file from
                // the test data folder.
                dialogs.Next = ChooseFile(Path.Combine(TestContext.CurrentContext.TestDirectory, "data", "SettingsPanelCodes.xls"), "Open");
                Click(page, "buttonImportEquipmentCodes_Click");
                CollectionAssert.AreEqual(new[] { "2 panel equipment codes imported successfully." }, dialogs.Shown);
            }

            // Ordered by code, so rows[1] is SPTXB and its description is the B box.
            List<object[]> rows = Rows(Rcm, "SELECT equipment_code, description, code_type FROM equipment_code WHERE equipment_code IN (:p0, :p1) ORDER BY equipment_code", ImportedCodes[0], ImportedCodes[1]);
            Assert.AreEqual(2, rows.Count);
            Assert.AreEqual("SPT panel box B", rows[1][1]);
            Assert.AreEqual((int)CodeType.PanelEquipment, Convert.ToInt32(rows[1][2]));
            ListView list = Field<ListView>(page, "listPanelEquipmentCodes");
            // The panel list shows the imported description in its second column.
            Assert.AreEqual("SPT panel box A", Item(list, ImportedCodes[0]).SubItems[1].Text);
        }

        [Test]
        [Timeout(120000)]
        public void PanelEquipmentCodes_AddedCodeIsStoredOnceAsAPanelEquipmentCode()
        {
            // The hidden Panel Equipment Codes page adds through ConfigurationUtility.AddEquipmentCode.
            PanelEquipmentsCodesUserControl page = Show(host, new PanelEquipmentsCodesUserControl());
            Field<TextBox>(page, "NewCodeTextBox").Text = PanelCode;
            // Clicking Add twice with the same code must not store or list it twice.
            Click(page, "AddCodeButton_Click");
            Click(page, "AddCodeButton_Click");

            List<object[]> rows = Rows(Rcm, "SELECT code_type FROM equipment_code WHERE equipment_code = :p0", PanelCode);
            Assert.AreEqual(1, rows.Count);
            Assert.AreEqual((int)CodeType.PanelEquipment, Convert.ToInt32(rows[0][0]));
            CheckedListBox list = Field<CheckedListBox>(page, "EquipmentCodesCheckedListBox");
            Assert.AreEqual(1, CountListed(list, PanelCode));
        }

        /// <summary>
        /// Counts exact text matches, so a duplicate entry would give 2.
        /// </summary>
        private static int CountListed(ListBox list, string text)
        {
            int count = 0;
            foreach (object item in list.Items)
                if (item.ToString() == text)
                    count++;
            return count;
        }
        #endregion

        #region Settings -> Engineering Project Information, Contact Information
        [Test]
        [Timeout(120000)]
        public void EngineeringProjectInformation_SavesDatesCommentsAndRelatedContacts()
        {
            // One Contact object is stored twice under two names, giving two contacts, but only "
            // B" is linked below, so the single relation row proves the dialog links just the
            // selected contact.
            Contact contact = new Contact();
            contact.Name = ContactName + " A";
            ConfigurationUtility.SetContactInformation(contact);
            contact.Name = ContactName + " B";
            ConfigurationUtility.SetContactInformation(contact);

            // The page opens on the first MELRADEX project, which gets its RCM project information.
            EngProjectInformationUserControl page = Show(host, new EngProjectInformationUserControl());
            Assert.AreEqual(ProjectName, Field<ListBox>(page, "ProjectListBox").SelectedItem.ToString());
            Field<TextBox>(page, "LongProjectNameTextBox").Text = "Settings test project";
            Field<TextBox>(page, "CommentsTextBox").Text = "settings comment";
            Field<DateTimePicker>(page, "IFCDateTimePicker").Value = new DateTime(2027, 3, 4);
            Field<DateTimePicker>(page, "ClosureDateTimePicker").Value = new DateTime(2028, 1, 2);

            string dialogProject = null;
            using (Dialogs dialogs = new Dialogs())
            {
                // The Manage Contacts dialog is handled here: the test records which project it
                // shows, picks contact B from all contacts and closes it with Done.
                dialogs.Next = delegate(Form form)
                {
                    dialogProject = Field<Label>(form, "ProjectLabel").Text;
                    Select(Field<ListBox>(form, "AllContactsListBox"), ContactName + " B");
                    Click(form, "DoneButton_Click");
                };
                Click(page, "AddContactButton_Click");
            }
            Assert.AreEqual(ProjectName, dialogProject);
            Click(page, "SaveChangesButton_Click");

            // COMMENT is quoted because it is a reserved word in Oracle; project_information_id is
            // fetched so the contact links can be found.
            List<object[]> rows = Rows(Rcm, "SELECT long_project_name, \"COMMENT\", engineering_end_date, closure_date, project_information_id FROM project_information WHERE melradex_project_id = :p0", Key);
            Assert.AreEqual(1, rows.Count);
            Assert.AreEqual("Settings test project", rows[0][0]);
            Assert.AreEqual("settings comment", rows[0][1]);
            // Only the date part is compared, so a time of day stored with the value does not fail
            // the test.
            Assert.AreEqual(new DateTime(2027, 3, 4), Convert.ToDateTime(rows[0][2]).Date);
            Assert.AreEqual(new DateTime(2028, 1, 2), Convert.ToDateTime(rows[0][3]).Date);
            // Joins each link to its contact name, so the check names the contact rather than an
            // id.
            List<object[]> related = Rows(Rcm, "SELECT c.name FROM project_info_contact_relation r INNER JOIN contact c ON c.contact_id = r.contact_id WHERE r.project_information_id = :p0", rows[0][4]);
            Assert.AreEqual(1, related.Count);
            Assert.AreEqual(ContactName + " B", related[0][0]);
        }

        [Test]
        [Timeout(120000)]
        public void EngineeringProjectInformation_LoadsTheStoredAsBuiltDateNotCompletionPlusTheOffset()
        {
            EngProjectInformationUserControl page = Show(host, new EngProjectInformationUserControl());
            Field<DateTimePicker>(page, "ConstructionCompletionDateTimePicker").Value = new DateTime(2027, 5, 6);
            Field<DateTimePicker>(page, "AsBuiltDateTimePicker").Value = new DateTime(2031, 7, 8);

            // Saving loads the project again, as selecting it does.
            Click(page, "SaveChangesButton_Click");
            // If loading worked the as-built date out from the completion date plus an offset,
            // this would not equal the as-built date that was entered.
            Assert.AreEqual(new DateTime(2031, 7, 8), Field<DateTimePicker>(page, "AsBuiltDateTimePicker").Value.Date);
        }

        [Test]
        [Timeout(120000)]
        public void ContactInformation_AddsEditsAndRefusesASecondContactOfTheSameName()
        {
            string name = ContactName + " C";
            ContactInformationUserControl page = Show(host, new ContactInformationUserControl());
            Field<TextBox>(page, "NameTextBox").Text = name;
            Field<TextBox>(page, "PhoneTextBox").Text = "555-0100";
            Field<TextBox>(page, "CommentsTextBox").Text = "first note";
            // The page reports its results on Msglabel rather than in a message box, so no Dialogs
            // is needed.
            Click(page, "AddContactButton_Click");
            Assert.AreEqual("The contacts information has been added to the system.", Field<Label>(page, "Msglabel").Text);

            // Selecting the new contact loads its stored fields back into the text boxes.
            Select(Field<ListBox>(page, "ContactListBox"), name);
            Assert.AreEqual("first note", Field<TextBox>(page, "CommentsTextBox").Text);
            Field<TextBox>(page, "PhoneTextBox").Text = "555-0199";
            Field<TextBox>(page, "CommentsTextBox").Text = "second note";
            Click(page, "SaveChangesButton_Click");

            // One row under the name, showing that Save updated the contact rather than adding a
            // second one.
            List<object[]> rows = Rows(Rcm, "SELECT phone_number, \"COMMENT\" FROM contact WHERE name = :p0", name);
            Assert.AreEqual(1, rows.Count);
            Assert.AreEqual("555-0199", rows[0][0]);
            Assert.AreEqual("second note", rows[0][1]);

            Field<TextBox>(page, "NameTextBox").Text = name;
            Click(page, "AddContactButton_Click");
            // The duplicate is refused with a message, and the count below confirms that no row
            // was added.
            Assert.AreEqual("A contact with the given name already exists in the system.", Field<Label>(page, "Msglabel").Text);
            Assert.AreEqual(1, Rows(Rcm, "SELECT 1 FROM contact WHERE name = :p0", name).Count);
        }
        #endregion

        #region Help -> About
        [Test]
        public void About_ShowsTheVersionAndTheCompanyOfCompanyProfileXml()
        {
            using (AboutForm about = new AboutForm())
            {
                AboutUserControl control = Field<AboutUserControl>(about, "AboutControl");
                // The version label shows ConfigurationUtility.BeaconVersionInfo as it is.
                Assert.AreEqual(ConfigurationUtility.BeaconVersionInfo, Field<Label>(control, "VersionLabel").Text);
                Assert.AreEqual("Licensed to Company", Field<Label>(control, "CompanyLabel").Text);
            }
        }
        #endregion
    }
}
