/*
 * Runs loop reservation, loop and strip revisions, panel saves and project saves through
 * DatabaseUtility, MELRADEXDatabaseInterface and ConfigurationUtility against live RCM and
 * MELRADEX connections. One-time setup makes a MELRADEX plant, area and unit from a random key,
 * gives the unit a loop naming convention, and adds two RCM equipment codes if they are missing.
 * Teardown then deletes what the tests wrote, each child before its parent. The tests share that
 * unit and measured variable, so each reserves its own loop numbers, and the fixture is marked
 * non-parallel.
 */
using System;
using System.Collections;
using System.Data.OracleClient;
using NUnit.Framework;

namespace BeaconRCM
{
    /// <summary>
    /// The rules of loop reservation and of loop and panel-strip revisions against the stand-in
    /// databases (MariaDB behind the Oracle client stand-in), through DatabaseUtility in the order the
    /// program's pages call it; the pages' own paths are TagCheckerTool.Tests'. Each run makes up its
    /// own MELRADEX plant/area/unit with naming conventions and its own RCM rows, and removes them afterwards.
    /// Connection settings: TagCheckerTool/Beacon.exe.config, copied beside the tests.
    /// </summary>
    [TestFixture]
    [NonParallelizable]
    public class ReservationRevisionTests
    {
        /// <summary>
        /// Key falls in 700000..789999, and every id and name below is derived from it. For Key
        /// 712345: plant RRT712345; unit number 100 + 712345 % 900 = 545, always three digits to
        /// fit the size-3 unit component; 712345 % 26 = 23, giving measured variable QX and panel
        /// code ZX.
        /// </summary>
        private static readonly int Key = 700000 + MadeUpRows.Numbers.Next(90000);
        private static readonly string PlantName = "RRT" + Key;
        private const string AreaName = "77";
        private static readonly string UnitNumber = (100 + Key % 900).ToString();
        private static readonly string MeasuredVar = "Q" + (char)('A' + Key % 26);
        private static readonly string UserName = "rrt" + Key;
        private static readonly string PanelCode = "Z" + (char)('A' + Key % 26);
        private bool insertedMeasuredVar;
        private bool insertedPanelCode;

        [OneTimeSetUp]
        public void MakeUpUnit()
        {
            // Switches to the test output folder, where the configuration is copied, before the
            // first connection is opened.
            Environment.CurrentDirectory = TestContext.CurrentContext.TestDirectory;
            // Both makes must be Oracle: DatabaseValueTest shows that the SQL value writers throw
            // for other makes.
            DatabaseUtility.RCM_Make = DatabaseUtilityConstant.DatabaseMake.Oracle;
            DatabaseUtility.MELRADEX_Make = DatabaseUtilityConstant.DatabaseMake.Oracle;

            MadeUpRows.PlantUnit(Key, PlantName, AreaName, UnitNumber, "Unit " + Key);
            // A second unit whose number starts the first one's, listed before it.
            MadeUpRows.Run(DatabaseUtility.ConnectToMELRADEX(), "INSERT INTO plant_area_unit (unit_id, area_id, plant_id, unit_num, unit_name) VALUES (:p0, :p1, :p1, :p2, :p3)",
                Key + 1, Key, UnitNumber.Substring(0, 1), "Short unit " + Key);
            // The Loop convention type takes id Key. Each Convention call then adds an attribute
            // with id Key * 100 + seq and links it to the unit in seq order.
            MadeUpRows.Run(DatabaseUtility.ConnectToMELRADEX(), "INSERT INTO tag_convention_type (tag_conv_type_id, tag_conv_type_name) VALUES (:p0, 'Loop')", Key);
            // Loops: area (2 digits), "-" unit number (3), "-" measured variable (2 letters), "-" loop number (4 digits).
            MadeUpRows.Convention(Key, Key, 0, "AREA NAME", "0", "", 2);
            // The measured variable gets template A and the others 0. The name checks bear this
            // out: a digit in the measured variable, or a letter in the loop number, makes a name
            // invalid. A full name reads like 77-545-QX-0101.
            MadeUpRows.Convention(Key, Key, 1, "UNIT NUMBER", "0", "-", 3);
            MadeUpRows.Convention(Key, Key, 2, "LOOP MEASURED VAR.", "A", "-", 2);
            MadeUpRows.Convention(Key, Key, 3, "LOOP NUMBER", "0", "-", 4);

            // EquipmentCode returns true only when it inserted the code, so teardown removes only
            // codes that setup created and leaves codes that were already there.
            insertedMeasuredVar = MadeUpRows.EquipmentCode(MeasuredVar, CodeType.LoopMeasureVariable);
            insertedPanelCode = MadeUpRows.EquipmentCode(PanelCode, CodeType.PanelEquipment);
        }

        [OneTimeTearDown]
        public void RemoveMadeUpRows()
        {
            // Revisions are found through their loops, and strip revisions through strips, so the
            // children must be deleted while the parent rows still exist for the subqueries to
            // select. The LIKE pattern RRT<Key>% reaches every strip named from the key.
            OracleConnection rcm = DatabaseUtility.ConnectToRCM();
            MadeUpRows.Run(rcm, "DELETE FROM loop_revision WHERE loop_id IN (SELECT loop_id FROM \"LOOP\" WHERE plant_name = :p0)", PlantName);
            MadeUpRows.Run(rcm, "DELETE FROM \"LOOP\" WHERE plant_name = :p0", PlantName);
            // This is the range row that UpdateLoopNumberRangeTable writes in the bulk-reservation
            // test.
            MadeUpRows.Run(rcm, "DELETE FROM loop_number_range WHERE unit = :p0 AND measured_variable = :p1", UnitNumber, MeasuredVar);
            MadeUpRows.Run(rcm, "DELETE FROM strip_revision WHERE strip_id IN (SELECT strip_id FROM strip WHERE strip_name LIKE :p0)", "RRT" + Key + "%");
            MadeUpRows.Run(rcm, "DELETE FROM strip WHERE strip_name LIKE :p0", "RRT" + Key + "%");
            MadeUpRows.Run(rcm, "DELETE FROM panel WHERE melradex_panel_id = :p0", Key);
            MadeUpRows.Run(rcm, "DELETE FROM melradex_user WHERE in_user_name = :p0", UserName);
            // The relation rows are selected by the contact's name, so they go before the contact
            // itself.
            MadeUpRows.Run(rcm, "DELETE FROM project_info_contact_relation WHERE contact_id IN (SELECT contact_id FROM contact WHERE name = :p0)", UserName);
            MadeUpRows.Run(rcm, "DELETE FROM contact WHERE name = :p0", UserName);
            MadeUpRows.Run(rcm, "DELETE FROM project_information WHERE melradex_project_id = :p0", Key);
            if (insertedPanelCode)
                MadeUpRows.Run(rcm, "DELETE FROM equipment_code WHERE equipment_code = :p0 AND code_type = :p1", PanelCode, (int)CodeType.PanelEquipment);
            if (insertedMeasuredVar)
                MadeUpRows.Run(rcm, "DELETE FROM equipment_code WHERE equipment_code = :p0 AND code_type = :p1", MeasuredVar, (int)CodeType.LoopMeasureVariable);
            // MELRADEX rows go last, once nothing in RCM is still being selected by this plant's
            // names.
            MadeUpRows.RemoveUnit(Key);
        }

        private static Unit TestUnit()
        {
            // Reads the unit each time, with the conventions from setup. GetUnit must pick the
            // unit with exactly UnitNumber, even though the short unit's number begins it.
            return MELRADEXDatabaseInterface.GetUnit(PlantName, AreaName, UnitNumber);
        }

        private static Loop NewLoop(string number)
        {
            return MadeUpRows.NewLoop(TestUnit(), AreaName, MeasuredVar, number);
        }

        /// <summary>A reserved loop (as the Reserve button writes it) with its RCM id.</summary>
        private static Loop Reserve(string number, bool wired)
        {
            // After AddLoop, the name is looked up again with a fresh Loop to get the LoopID that
            // revisions, updates and deletions need.
            Loop loop = NewLoop(number);
            loop.IsWired = wired;
            loop.CreatorUserID = 1;
            loop.LastEditUserID = 1;
            loop.JobNumber = string.Empty;
            DatabaseUtility.AddLoop(loop);
            return DatabaseUtility.GetLoop(NewLoop(number));
        }

        [Test]
        public void BulkReservedWiredLoopsGetRevisionZeroAndTheFreeNumbersShowTheGaps()
        {
            // Bulk reserve 0101..0118 (wired, as an import may mark them), then 0120 and 0140.
            for (int number = 101; number <= 118; number++)
                Reserve("0" + number, number == 101);
            Reserve("0120", false);
            Reserve("0140", false);

            // Only the wired reservation gets revision 0, and the unwired 0102 has no revision at
            // all.
            Loop wired = DatabaseUtility.GetLoop(NewLoop("0101"));
            ArrayList revisions = DatabaseUtility.GetLoopRevisions(wired.LoopID);
            Assert.AreEqual(1, revisions.Count);
            Assert.AreEqual("0", ((LoopRevision)revisions[0]).RevisionNumber);
            Assert.AreEqual(0, DatabaseUtility.GetLoopRevisions(DatabaseUtility.GetLoop(NewLoop("0102")).LoopID).Count);

            // The free-number finder: no LOOP_NUMBER_RANGE row yet, so the last number comes from LOOP.
            LoopRange range = new LoopRange();
            range.Area = AreaName;
            range.Unit = UnitNumber;
            range.MeasuredVar = MeasuredVar;
            Assert.IsNull(DatabaseUtility.GetLoopRange(range));
            // At least 140, not exactly 140, because other tests in this fixture reserve numbers
            // such as 0401 and 0501 for the same unit and variable, and their order is not fixed.
            Assert.GreaterOrEqual(DatabaseUtility.GetLastNumberUsedFromRCMLoop(range).LastNumberUsedDB, 140);

            // The used numbers come back in ascending order (the gap scan relies on it), 20 of them here.
            ArrayList used = DatabaseUtility.GetLoopRangeList(range);
            // Only 101..140 are counted, because other tests' loops share the list. The 18 bulk
            // numbers plus 0120 and 0140 make 20.
            int inBulk = 0;
            for (int i = 0; i < used.Count; i++)
            {
                if (i > 0)
                    Assert.Less(((LoopRangeNumber)used[i - 1]).LoopNumber, ((LoopRangeNumber)used[i]).LoopNumber);
                if (((LoopRangeNumber)used[i]).LoopNumber >= 101 && ((LoopRangeNumber)used[i]).LoopNumber <= 140)
                    inBulk++;
            }
            Assert.AreEqual(20, inBulk);

            // Above a last-used number of 116, the next used one is 117.
            range.LastNumberUsedDB = 116;
            ArrayList above = DatabaseUtility.GetLoopRangeList(range, true, true);
            Assert.AreEqual(117, ((LoopRangeNumber)above[0]).LoopNumber);

            // The chosen range's last number is kept in LOOP_NUMBER_RANGE.
            range.LastNumberUsedNew = 125;
            DatabaseUtility.UpdateLoopNumberRangeTable(range);
            Assert.AreEqual(125, DatabaseUtility.GetLoopRange(range).LastNumberUsedDB);
        }

        [Test]
        public void AWiredLoopBesideOneWithASuffixGetsTheRevisionZero()
        {
            // The suffixed loop is saved first, so a loop with number 0501 already exists when the
            // wired reservation of 0501 arrives.
            Loop suffixed = NewLoop("0501");
            suffixed.LoopSuffix = "A";
            suffixed.CreatorUserID = 1;
            suffixed.LastEditUserID = 1;
            suffixed.JobNumber = string.Empty;
            DatabaseUtility.AddLoop(suffixed);
            Reserve("0501", true);

            // Both loops share plant and number and differ only in suffix. The two counts require
            // revision 0 on the unsuffixed loop and none on the A loop.
            string revisionZero = "SELECT COUNT(*) FROM loop_revision r, \"LOOP\" l WHERE r.loop_id = l.loop_id AND r.rev_no = '0'"
                + " AND l.plant_name = :p0 AND l.loop_num = '0501' AND ";
            Assert.AreEqual(1, MadeUpRows.CountRcm(revisionZero + "l.loop_suff IS NULL", PlantName));
            Assert.AreEqual(0, MadeUpRows.CountRcm(revisionZero + "l.loop_suff = 'A'", PlantName));
        }

        [Test]
        public void InvalidOrTakenNamesAreRefusedAndAFreedNameCanBeReservedAgain()
        {
            // 00A1 puts a letter in the numeric loop number. AddLoop runs the same check and
            // throws with invalid loop name.
            Loop letters = NewLoop("00A1");
            Assert.IsFalse(LoopUtility.NameIsValid(letters));
            StringAssert.Contains("invalid loop name", Assert.Throws<Exception>(() => DatabaseUtility.AddLoop(letters)).Message);

            Loop unknownVariable = NewLoop("0201");
            // A digit in the alphabetic measured variable makes the name invalid, even though its
            // loop number is fine.
            unknownVariable.LoopMeasuredVar = "Q1";
            Assert.IsFalse(LoopUtility.NameIsValid(unknownVariable));

            Loop taken = Reserve("0202", false);
            // A second AddLoop of a held name throws with unavailable loop name.
            StringAssert.Contains("unavailable loop name", Assert.Throws<Exception>(() => DatabaseUtility.AddLoop(NewLoop("0202"))).Message);

            // A loop deleted with its name free for reuse no longer holds the name.
            DatabaseUtility.SetLoopDeletedState(taken.LoopID, DatabaseUtilityConstant.DeletedState.DeletedFreeForUse);
            Assert.IsTrue(DatabaseUtility.LoopNameIsAvailable(NewLoop("0202")));
        }

        [Test]
        public void LoopDetailsAreChangedButNotToATakenName()
        {
            Reserve("0301", false);
            Loop loop = Reserve("0302", false);

            // UpdateLoop saves the details, and GetLoop by id reads them back. Renaming to 0301,
            // held by another loop, throws instead.
            loop.JobNumber = "JD" + Key;
            loop.Comment = "details changed";
            DatabaseUtility.UpdateLoop(loop);
            Loop changed = DatabaseUtility.GetLoop(loop.LoopID);
            Assert.AreEqual("JD" + Key, changed.JobNumber);
            Assert.AreEqual("details changed", changed.Comment);

            changed.LoopNumber = "0301";
            StringAssert.Contains("unavailable", Assert.Throws<Exception>(() => DatabaseUtility.UpdateLoop(changed)).Message);
        }

        [Test]
        public void LoopRevisionIsValidatedAndSubmittedToLoopRevision()
        {
            Loop loop = Reserve("0401", false);

            // Validate: revision text and availability, the requestor added to RCM when unknown.
            Assert.IsTrue(DatabaseUtility.RevisionIsValid("1"));
            Assert.IsTrue(DatabaseUtility.RevisionIsValid("2A"));
            Assert.IsFalse(DatabaseUtility.RevisionIsValid("A1"));
            Assert.IsFalse(DatabaseUtility.RevisionIsValid(""));
            Assert.IsTrue(DatabaseUtility.LoopRevisionIsAvailable("1", loop.LoopID));
            // The user is added, then read back for its ID, which the revision stores both as
            // MELRADEXUserID and as LastEditUserID.
            DatabaseUtility.AddMELRADEXUser(UserName);
            User requestor = DatabaseUtility.GetMELRADEXUser(UserName);

            // Submit: the loop is marked wired, then the revision is added.
            loop.IsWired = true;
            DatabaseUtility.UpdateLoop(loop);
            LoopRevision revision = new LoopRevision();
            revision.LoopID = loop.LoopID;
            revision.RevisionNumber = "1";
            revision.RevisionDescription = "soft revision";
            revision.Comment = "soft revision";
            revision.ApprovedDate = DateTime.Now;
            revision.ForecastDate = DateTime.Today.AddDays(30);
            revision.JobNumber = "JR" + Key;
            revision.MELRADEXUserID = requestor.ID;
            revision.LastEditUserID = requestor.ID;
            revision.UserID = 1;
            DatabaseUtility.AddLoopRevision(revision);

            Assert.IsTrue(DatabaseUtility.GetLoop(loop.LoopID).IsWired);
            // The row's melradex_user_name column is compared with requestor.ID, and revision_id >
            // 0 shows that an id was assigned.
            Assert.AreEqual(1, MadeUpRows.CountRcm("SELECT COUNT(*) FROM loop_revision WHERE loop_id = :p0 AND rev_no = '1' AND melradex_user_name = :p1 AND revision_id > 0",
                loop.LoopID, requestor.ID));
            // Once revision 1 is stored, it is no longer available for this loop, and resubmitting
            // the same revision throws.
            Assert.IsFalse(DatabaseUtility.LoopRevisionIsAvailable("1", loop.LoopID));
            StringAssert.Contains("unavailable loop revision", Assert.Throws<Exception>(() => DatabaseUtility.AddLoopRevision(revision)).Message);
        }

        [Test]
        public void ANewProjectIsSavedWithItsContacts()
        {
            // The contact is saved first and read back by name, so the project's list holds the
            // stored contact. Teardown removes the relation, the contact and the project by the
            // name and Key.
            Contact contact = new Contact();
            contact.Name = UserName;
            ConfigurationUtility.SetContactInformation(contact);
            ProjectInformation project = new ProjectInformation();
            project.ProjectName = PlantName;
            project.MELRADEXProjectID = Key;
            project.ContactList.Add(ConfigurationUtility.GetContactInformation(UserName));

            ConfigurationUtility.SetProjectInformation(project);

            ArrayList contacts = ConfigurationUtility.GetProjectInformation(Key).ContactList;
            Assert.AreEqual(1, contacts.Count);
            Assert.AreEqual(UserName, ((Contact)contacts[0]).Name);
        }

        [Test]
        public void PanelAndStripRevisionAreSubmittedToPanelStripAndStripRevision()
        {
            // The panel name starts with the unit number (a shorter unit number also starts it) and an equipment code.
            string panelName = UnitNumber + "-" + PanelCode + "101";
            Assert.IsTrue(DatabaseUtility.PanelNameIsValid(panelName));
            Assert.IsFalse(DatabaseUtility.PanelNameIsValid(UnitNumber + "-" + PanelCode + "X1"));
            Assert.IsTrue(DatabaseUtility.PanelNameIsAvailable(panelName));

            WiringPanel panel = new WiringPanel();
            panel.MELRADEXPanelID = Key;
            panel.PanelName = panelName;
            panel.Category = "JB";
            panel.ApprovedDate = DateTime.Now;
            // The panel is fetched back by its MELRADEX id to get the RCM PanelID the strip needs,
            // and from then on its name is no longer available.
            DatabaseUtility.AddPanel(panel);
            panel = DatabaseUtility.GetPanelByMELRADEXPanelID(Key);
            Assert.IsFalse(DatabaseUtility.PanelNameIsAvailable(panelName));

            Strip strip = new Strip();
            strip.PanelID = panel.PanelID;
            strip.MELRADEXStripID = Key;
            // The RRT<Key> start lets teardown's LIKE find this strip and its revisions.
            strip.StripName = "RRT" + Key + "-TB1";
            strip.ApprovedDate = DateTime.Now;
            Assert.IsTrue(DatabaseUtility.StripNameIsValid(strip.StripName));
            Assert.IsTrue(DatabaseUtility.StripNameIsAvailable(strip.StripName));
            DatabaseUtility.AddStrip(strip);
            strip = DatabaseUtility.GetStripByMELRADEXStripID(Key);

            StripRevision revision = new StripRevision();
            revision.StripID = strip.StripID;
            revision.RevisionNumber = "1";
            revision.RevisionDescription = "strip revision";
            revision.ApprovedDate = DateTime.Now;
            revision.IFCDate = DateTime.Today;
            revision.JobNumber = "JS" + Key;
            revision.ProjectID = 0;
            revision.UserID = 1;
            revision.MELRADEXUserID = 1;
            DatabaseUtility.AddStripRevision(revision);

            // Exactly one revision is stored, and adding the same revision again throws with
            // already exists.
            Assert.AreEqual(1, DatabaseUtility.GetStripRevisions(strip.StripID).Count);
            StringAssert.Contains("already exists", Assert.Throws<Exception>(() => DatabaseUtility.AddStripRevision(revision)).Message);
        }
    }
}
