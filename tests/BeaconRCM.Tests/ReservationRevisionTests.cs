using System;
using System.Collections;
using System.Data.OracleClient;
using NUnit.Framework;

namespace BeaconRCM
{
    /// <summary>
    /// Loop reservation, loop/tag/panel-strip revisions and loop/tag approval against the stand-in
    /// databases (MariaDB behind the Oracle client stand-in), through DatabaseUtility in the order the
    /// program's pages call it. Each run makes up its own MELRADEX plant/area/unit with naming
    /// conventions and its own RCM rows, and removes them afterwards.
    /// Connection settings: TagCheckerTool/Beacon.exe.config, copied beside the tests.
    /// </summary>
    [TestFixture]
    [NonParallelizable]
    public class ReservationRevisionTests
    {
        private static readonly int Key = 700000 + new Random().Next(90000);
        private static readonly string PlantName = "RRT" + Key;
        private const string AreaName = "77";
        private static readonly string UnitNumber = (100 + Key % 900).ToString();
        private static readonly string MeasuredVar = "Q" + (char)('A' + Key % 26);
        private static readonly string UserName = "rrt" + Key;
        private static readonly string PanelCode = "Z" + (char)('A' + Key % 26);
        private bool insertedMeasuredVar;
        private bool insertedPanelCode;

        private static void Run(OracleConnection connection, string sql, params object[] values)
        {
            using (OracleCommand command = new OracleCommand(sql, connection))
            {
                for (int i = 0; i < values.Length; i++)
                    command.Parameters.AddWithValue("p" + i, values[i]);
                command.ExecuteNonQuery();
            }
        }

        private static object Scalar(OracleConnection connection, string sql, params object[] values)
        {
            using (OracleCommand command = new OracleCommand(sql, connection))
            {
                for (int i = 0; i < values.Length; i++)
                    command.Parameters.AddWithValue("p" + i, values[i]);
                return command.ExecuteScalar();
            }
        }

        private static int Count(string sql, params object[] values)
        {
            return Convert.ToInt32(Scalar(DatabaseUtility.ConnectToRCM(), sql, values));
        }

        [OneTimeSetUp]
        public void MakeUpUnit()
        {
            Environment.CurrentDirectory = TestContext.CurrentContext.TestDirectory;
            DatabaseUtility.RCM_Make = DatabaseUtilityConstant.DatabaseMake.Oracle;
            DatabaseUtility.MELRADEX_Make = DatabaseUtilityConstant.DatabaseMake.Oracle;

            OracleConnection melradex = DatabaseUtility.ConnectToMELRADEX();
            Run(melradex, "INSERT INTO plant (plant_id, plant_name) VALUES (:p0, :p1)", Key, PlantName);
            Run(melradex, "INSERT INTO plant_area (area_id, plant_id, area_name) VALUES (:p0, :p0, :p1)", Key, AreaName);
            Run(melradex, "INSERT INTO plant_area_unit (unit_id, area_id, plant_id, unit_num, unit_name) VALUES (:p0, :p0, :p0, :p1, :p2)",
                Key, UnitNumber, "Unit " + Key);
            // A second unit whose number starts the first one's, listed before it.
            Run(melradex, "INSERT INTO plant_area_unit (unit_id, area_id, plant_id, unit_num, unit_name) VALUES (:p0, :p1, :p1, :p2, :p3)",
                Key + 1, Key, UnitNumber.Substring(0, 1), "Short unit " + Key);
            Run(melradex, "INSERT INTO tag_convention_type (tag_conv_type_id, tag_conv_type_name) VALUES (:p0, 'Loop')", Key);
            Run(melradex, "INSERT INTO tag_convention_type (tag_conv_type_id, tag_conv_type_name) VALUES (:p0, 'Instrument (Conventional)')", Key + 1);
            // Loops: area (2 digits), "-" unit number (3), "-" measured variable (2 letters), "-" loop number (4 digits).
            Convention(melradex, Key, 0, "AREA NAME", "0", "", 2);
            Convention(melradex, Key, 1, "UNIT NUMBER", "0", "-", 3);
            Convention(melradex, Key, 2, "LOOP MEASURED VAR.", "A", "-", 2);
            Convention(melradex, Key, 3, "LOOP NUMBER", "0", "-", 4);
            // Tags: unit number (3), "-" tag number (4 digits).
            Convention(melradex, Key + 1, 10, "UNIT NUMBER", "0", "", 3);
            Convention(melradex, Key + 1, 11, "TAG NUMBER", "0", "-", 4);

            OracleConnection rcm = DatabaseUtility.ConnectToRCM();
            if (Count("SELECT COUNT(*) FROM equipment_code WHERE equipment_code = :p0 AND code_type = :p1", MeasuredVar, (int)CodeType.LoopMeasureVariable) == 0)
            {
                Run(rcm, "INSERT INTO equipment_code (equipment_code, description, code_type) VALUES (:p0, 'test measured variable', :p1)",
                    MeasuredVar, (int)CodeType.LoopMeasureVariable);
                insertedMeasuredVar = true;
            }
            if (Count("SELECT COUNT(*) FROM equipment_code WHERE equipment_code = :p0 AND code_type = :p1", PanelCode, (int)CodeType.PanelEquipment) == 0)
            {
                Run(rcm, "INSERT INTO equipment_code (equipment_code, description, code_type) VALUES (:p0, 'test panel code', :p1)",
                    PanelCode, (int)CodeType.PanelEquipment);
                insertedPanelCode = true;
            }
        }

        private static void Convention(OracleConnection melradex, int typeId, int seq, string attribute, string template, string prefix, int size)
        {
            int attributeId = Key * 100 + seq;
            Run(melradex, "INSERT INTO tag_convention_attributes (tag_conv_attr_id, tag_conv_type_id, tag_conv_attr_name, tag_conv_template, attr_len_min) VALUES (:p0, :p1, :p2, :p3, 1)",
                attributeId, typeId, attribute, template);
            Run(melradex, "INSERT INTO unit_tag_convention (unit_id, tag_conv_type_id, tag_conv_attr_id, seq_num, func_parm2, unit_preffix) VALUES (:p0, :p1, :p2, :p3, :p4, :p5)",
                Key, typeId, attributeId, seq, size, prefix);
        }

        [OneTimeTearDown]
        public void RemoveMadeUpRows()
        {
            OracleConnection rcm = DatabaseUtility.ConnectToRCM();
            Run(rcm, "DELETE FROM tag_revision WHERE tag_id IN (SELECT tag_id FROM tag WHERE plant_name = :p0)", PlantName);
            Run(rcm, "DELETE FROM tag WHERE plant_name = :p0", PlantName);
            Run(rcm, "DELETE FROM tag_revision WHERE tag_id IN (SELECT tag_id FROM tag WHERE melradex_cmpnt_id = :p0)", Key);
            Run(rcm, "DELETE FROM tag WHERE melradex_cmpnt_id = :p0", Key);
            Run(rcm, "DELETE FROM loop_revision WHERE loop_id IN (SELECT loop_id FROM \"LOOP\" WHERE plant_name = :p0 OR melradex_loop_id = :p1)", PlantName, Key);
            Run(rcm, "DELETE FROM \"LOOP\" WHERE plant_name = :p0 OR melradex_loop_id = :p1", PlantName, Key);
            Run(rcm, "DELETE FROM loop_number_range WHERE unit = :p0 AND measured_variable = :p1", UnitNumber, MeasuredVar);
            Run(rcm, "DELETE FROM strip_revision WHERE strip_id IN (SELECT strip_id FROM strip WHERE strip_name LIKE :p0)", "RRT" + Key + "%");
            Run(rcm, "DELETE FROM strip WHERE strip_name LIKE :p0", "RRT" + Key + "%");
            Run(rcm, "DELETE FROM panel WHERE melradex_panel_id = :p0", Key);
            Run(rcm, "DELETE FROM melradex_user WHERE in_user_name = :p0", UserName);
            Run(rcm, "DELETE FROM melradex_user WHERE in_user_name = :p0", UserName + "t");
            if (insertedPanelCode)
                Run(rcm, "DELETE FROM equipment_code WHERE equipment_code = :p0 AND code_type = :p1", PanelCode, (int)CodeType.PanelEquipment);
            if (insertedMeasuredVar)
                Run(rcm, "DELETE FROM equipment_code WHERE equipment_code = :p0 AND code_type = :p1", MeasuredVar, (int)CodeType.LoopMeasureVariable);

            OracleConnection melradex = DatabaseUtility.ConnectToMELRADEX();
            Run(melradex, "DELETE FROM loop WHERE unit_id = :p0", Key);
            Run(melradex, "DELETE FROM component WHERE unit_id = :p0", Key);
            Run(melradex, "DELETE FROM unit_tag_convention WHERE unit_id = :p0", Key);
            Run(melradex, "DELETE FROM tag_convention_attributes WHERE tag_conv_type_id IN (:p0, :p1)", Key, Key + 1);
            Run(melradex, "DELETE FROM tag_convention_type WHERE tag_conv_type_id IN (:p0, :p1)", Key, Key + 1);
            Run(melradex, "DELETE FROM plant_area_unit WHERE unit_id IN (:p0, :p1)", Key, Key + 1);
            Run(melradex, "DELETE FROM plant_area WHERE area_id = :p0", Key);
            Run(melradex, "DELETE FROM plant WHERE plant_id = :p0", Key);
        }

        private static Unit TestUnit()
        {
            return MELRADEXDatabaseInterface.GetUnit(PlantName, AreaName, UnitNumber);
        }

        /// <summary>A loop of the made-up unit, its name components as the Loop Reservation page fills them.</summary>
        private static Loop NewLoop(string number)
        {
            Unit unit = TestUnit();
            Loop loop = new Loop();
            loop.Unit = unit;
            loop.PlantName = unit.PlantName;
            loop.UnitName = unit.UnitName;
            loop.UnitNumber = unit.UnitNumber;
            loop.AreaName = AreaName;
            loop.LoopMeasuredVar = MeasuredVar;
            loop.LoopNumber = number;
            return loop;
        }

        [Test]
        public void ReservedLoopLandsInRcmWithItsCreator()
        {
            Loop loop = NewLoop("0042");
            Assert.AreEqual(AreaName + "-" + UnitNumber + "-" + MeasuredVar + "-0042", LoopUtility.GetName(loop));
            Assert.IsTrue(LoopUtility.NameIsValid(loop));
            Assert.IsTrue(DatabaseUtility.LoopNameIsAvailable(loop));

            loop.CreatorUserID = 1;
            loop.LastEditUserID = 1;
            loop.JobNumber = "J" + Key;
            DatabaseUtility.AddLoop(loop);

            Assert.IsFalse(DatabaseUtility.LoopNameIsAvailable(NewLoop("0042")));
            Assert.AreEqual(1, Count("SELECT COUNT(*) FROM \"LOOP\" WHERE plant_name = :p0 AND loop_num = '0042' AND user_id = 1 AND loop_id > 0", PlantName));
            Loop found = DatabaseUtility.GetLoop(NewLoop("0042"));
            Assert.IsNotNull(found);
            Assert.AreEqual(LoopUtility.GetName(loop), LoopUtility.GetName(found));
            Assert.AreEqual("J" + Key, found.JobNumber);

            // The page's search: unit, area and measured variable.
            SearchFilterLoop search = new SearchFilterLoop();
            search.Unit = TestUnit();
            search.PlantName = PlantName;
            search.UnitNumber = UnitNumber;
            search.AreaName = AreaName;
            search.LoopMeasuredVar = MeasuredVar;
            DatabaseUtility.SearchRCM(search);
            Assert.AreEqual(Count("SELECT COUNT(*) FROM \"LOOP\" WHERE plant_name = :p0 AND deleted_state = 0", PlantName), DatabaseUtility.SearchResult.Count);
            Assert.IsNotNull(LoopUtility.ContainsLoop(DatabaseUtility.SearchResult, found));
            search = new SearchFilterLoop();
            search.Unit = TestUnit();
            search.PlantName = PlantName;
            search.LoopMeasuredVar = "Q1";
            DatabaseUtility.SearchRCM(search);
            Assert.AreEqual(0, DatabaseUtility.SearchResult.Count);
        }

        /// <summary>A reserved loop (as the Reserve button writes it) with its RCM id.</summary>
        private static Loop Reserve(string number, bool wired)
        {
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
            Assert.GreaterOrEqual(DatabaseUtility.GetLastNumberUsedFromRCMLoop(range).LastNumberUsedDB, 140);

            // The used numbers come back in ascending order (the gap scan relies on it), 20 of them here.
            ArrayList used = DatabaseUtility.GetLoopRangeList(range);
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
        public void InvalidOrTakenNamesAreRefusedAndAFreedNameCanBeReservedAgain()
        {
            Loop letters = NewLoop("00A1");
            Assert.IsFalse(LoopUtility.NameIsValid(letters));
            StringAssert.Contains("invalid loop name", Assert.Throws<Exception>(() => DatabaseUtility.AddLoop(letters)).Message);

            Loop unknownVariable = NewLoop("0201");
            unknownVariable.LoopMeasuredVar = "Q1";
            Assert.IsFalse(LoopUtility.NameIsValid(unknownVariable));

            Loop taken = Reserve("0202", false);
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
            Assert.AreEqual(1, Count("SELECT COUNT(*) FROM loop_revision WHERE loop_id = :p0 AND rev_no = '1' AND melradex_user_name = :p1 AND revision_id > 0",
                loop.LoopID, requestor.ID));
            Assert.IsFalse(DatabaseUtility.LoopRevisionIsAvailable("1", loop.LoopID));
            StringAssert.Contains("unavailable loop revision", Assert.Throws<Exception>(() => DatabaseUtility.AddLoopRevision(revision)).Message);
        }

        private static Tag NewTag(string number)
        {
            Unit unit = TestUnit();
            Tag tag = new Tag();
            tag.Unit = unit;
            tag.PlantName = unit.PlantName;
            tag.UnitName = unit.UnitName;
            tag.UnitNumber = unit.UnitNumber;
            tag.TagNumber = number;
            return tag;
        }

        [Test]
        public void TagRevisionOfATagNotYetInRcmAddsTheTagAndSubmitsToTagRevision()
        {
            // Submit on a row whose tag is not in RCM: the tag is added, found again, then revised.
            Tag tag = NewTag("0501");
            tag.MELRADEXTagID = Key;
            Assert.IsTrue(TagUtility.NameIsValid(tag));
            Assert.AreEqual(UnitNumber + "-0501", TagUtility.GetName(tag));
            DatabaseUtility.AddTag(tag);
            int tagID = 0;
            foreach (Tag found in DatabaseUtility.GetTags(NewTag("0501")))
                if (found.DeletedState == 0)
                    tagID = found.TagID;
            Assert.Greater(tagID, 0);
            Assert.IsFalse(DatabaseUtility.TagNameIsAvailable(NewTag("0501")));

            DatabaseUtility.AddMELRADEXUser(UserName + "t");
            User requestor = DatabaseUtility.GetMELRADEXUser(UserName + "t");
            Assert.IsTrue(DatabaseUtility.TagRevisionIsAvailable("A", tagID));
            TagRevision revision = new TagRevision();
            revision.TagID = tagID;
            revision.RevisionNumber = "A";
            revision.RevisionDescription = "hard revision";
            revision.Comment = "hard revision";
            revision.ApprovedDate = DateTime.Now;
            revision.RevisionDate = DateTime.Today;
            revision.JobNumber = "JT" + Key;
            revision.MELRADEXUserID = requestor.ID;
            revision.LastEditUserID = requestor.ID;
            revision.UserID = 1;
            DatabaseUtility.AddTagRevision(revision);

            ArrayList revisions = DatabaseUtility.GetTagRevisions(tagID);
            Assert.AreEqual(1, revisions.Count);
            Assert.AreEqual("A", ((TagRevision)revisions[0]).RevisionNumber);
            Assert.IsFalse(DatabaseUtility.TagRevisionIsAvailable("A", tagID));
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
            DatabaseUtility.AddPanel(panel);
            panel = DatabaseUtility.GetPanelByMELRADEXPanelID(Key);
            Assert.IsFalse(DatabaseUtility.PanelNameIsAvailable(panelName));

            Strip strip = new Strip();
            strip.PanelID = panel.PanelID;
            strip.MELRADEXStripID = Key;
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

            Assert.AreEqual(1, DatabaseUtility.GetStripRevisions(strip.StripID).Count);
            StringAssert.Contains("already exists", Assert.Throws<Exception>(() => DatabaseUtility.AddStripRevision(revision)).Message);
        }

        [Test]
        public void LoopOnlyInMelradexIsAddedToRcmWhenApprovedAndUnapprovedAfterwards()
        {
            string name = AreaName + "-" + UnitNumber + "-" + MeasuredVar + "-0601";
            Run(DatabaseUtility.ConnectToMELRADEX(), "INSERT INTO loop (loop_id, unit_id, loop_name, loop_num, eng_proj_id, user_name) VALUES (:p0, :p1, :p2, '0601', 0, :p3)",
                Key, Key, name, UserName);

            // The approval page's search finds it in MELRADEX, not approved and not in RCM.
            SearchFilterLoop search = new SearchFilterLoop();
            search.Unit = TestUnit();
            search.PlantName = PlantName;
            search.UnitNumber = UnitNumber;
            search.LoopNumber = "0601";
            search.IncludeAllRecords = true;
            DatabaseUtility.SearchAll(search, true);
            Assert.AreEqual(1, DatabaseUtility.SearchResult.Count);
            Loop listed = (Loop)DatabaseUtility.SearchResult[0];
            Assert.AreEqual(Key, listed.MELRADEXLoopID);
            Assert.IsFalse(listed.IsApproved);
            Assert.IsNull(DatabaseUtility.GetLoopByMELRADEXLoopID(Key));

            // Approve a row found only in MELRADEX: read from MELRADEX and added to RCM.
            Loop loop = MELRADEXDatabaseInterface.GetLoop(Key);
            Assert.AreEqual(name, LoopUtility.GetName(loop));
            loop.DeletedState = (short)TagUtility.ApprovalState.Approved;
            DatabaseUtility.AddLoop(loop, false, false);
            Loop approved = DatabaseUtility.GetLoopByMELRADEXLoopID(Key);
            Assert.IsNotNull(approved);
            Assert.IsTrue(approved.IsApproved);
            Assert.IsTrue(DatabaseUtility.GetLoopApprovalStatus(approved.LoopID));
            search.SQLString = "";
            DatabaseUtility.SearchAll(search, true);
            Assert.AreEqual(2, DatabaseUtility.SearchResult.Count);
            foreach (Loop found in DatabaseUtility.SearchResult)
                Assert.IsTrue(found.IsApproved);

            // Unapprove the RCM row: its deleted state becomes "to be approved".
            approved.DeletedState = (short)TagUtility.ApprovalState.ToBeApproved;
            DatabaseUtility.UpdateLoop(approved);
            Assert.IsFalse(DatabaseUtility.GetLoopApprovalStatus(approved.LoopID));
            Assert.AreEqual(1, Count("SELECT deleted_state FROM \"LOOP\" WHERE loop_id = :p0", approved.LoopID));
        }

        [Test]
        public void TagOnlyInMelradexIsAddedToRcmWhenApprovedAndUnapprovedAfterwards()
        {
            Run(DatabaseUtility.ConnectToMELRADEX(), "INSERT INTO component (cmpnt_id, unit_id, cmpnt_name, cmpnt_num, eng_proj_id, loop_id, user_name) VALUES (:p0, :p1, :p2, '0701', 0, 0, :p3)",
                Key, Key, UnitNumber + "-0701", UserName);

            SearchFilterTag search = new SearchFilterTag();
            search.Unit = TestUnit();
            search.PlantName = PlantName;
            search.UnitNumber = UnitNumber;
            search.TagNumber = "0701";
            search.EngProjectID = -1;
            search.MelradexProjectID = -1;
            search.IncludeAllRecords = true;
            DatabaseUtility.SearchAll(search, true);
            Assert.AreEqual(1, TagUtility.GroupByTagAndProject(DatabaseUtility.SearchResult).Count);
            Assert.IsFalse(((Tag)DatabaseUtility.SearchResult[0]).IsApproved);

            Tag tag = MELRADEXDatabaseInterface.GetTag(Key);
            Assert.AreEqual(UnitNumber + "-0701", TagUtility.GetName(tag));
            tag.DeletedState = 0;
            DatabaseUtility.AddTag(tag);
            Tag approved = DatabaseUtility.GetTagByMELRADEXTagID(Key);
            Assert.IsNotNull(approved);
            Assert.AreEqual(0, approved.DeletedState);

            approved.DeletedState = 1;
            DatabaseUtility.UpdateTag(approved);
            Assert.AreEqual(1, DatabaseUtility.GetTagByMELRADEXTagID(Key).DeletedState);
        }
    }
}
