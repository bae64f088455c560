/*
 * Runs AuditUtility's loop, tag, revision, panel and strip audits and the loop-revision CSV export
 * against rows it writes into the RCM and MELRADEX databases, and asserts which findings come
 * back. A one-time setup adds the shared project, plant, unit, tag conventions and table-list
 * entries. Each test then adds its own loops, tags, panels, strips and revisions, and a per-test
 * teardown deletes them again. Inserts, updates and deletes go through Rcm or Melradex to Execute,
 * which binds positional values to the statement's :names. Findings pairs each invalid item with
 * the recommendation at the same index and keeps only names with a fixture prefix, so other rows
 * in the databases do not disturb the assertions.
 */
using System;
using System.Collections;
using System.Data.OracleClient;
using NUnit.Framework;

namespace BeaconRCM
{
    /// <summary>
    /// The audits of AuditUtility run of RCM against MELRADEX on rows these tests put into both databases
    /// (the MariaDB stand-ins of stubs/setup-databases.sh, reached through ./Beacon.exe.config). Every row
    /// made here carries ids from 912100 up or the names AUD*/QZ-91*, and is removed again afterwards.
    /// </summary>
    [TestFixture]
    [NonParallelizable]
    public class AuditDatabaseTests
    {
        /// <summary>
        /// Each MELRADEX loop, component, panel and strip gets an id of Base plus an offset below
        /// 100 (loop QZ-9101 is 912101), so the range deletes in RemoveTestRows reach them.
        /// Revision ids are itemID*10+i and fall outside that range, so they are removed through
        /// their drawing's project instead.
        /// </summary>
        private const int Base = 912100;
        /// <summary>
        /// RCM panels and strips refer to the test project by this name, RCM loops and revisions by
        /// projectInformationID, and RCM tags and all MELRADEX rows by Base.
        /// </summary>
        private const string Project = "AUDPROJ9121";
        /// <summary>
        /// The database assigns RCM's own key for the project row, so MakeRows reads it back after
        /// the insert. RcmLoop and RcmRevision store it as eng_proj_id.
        /// </summary>
        private int projectInformationID;
        private int loopTableID;
        private int componentTableID;
        /// <summary>
        /// This is the window for the dated audits: the 30 days up to today, fixed when the class
        /// is first used. A date 10 days back lies inside it and one 60 days back lies outside.
        /// </summary>
        private static readonly DateTime Start = DateTime.Today.AddDays(-30);
        private static readonly DateTime End = DateTime.Today;

        /// <summary>
        /// Runs once before all tests. RemoveRows first clears whatever an interrupted run left, so
        /// the fixed-id inserts below do not collide. Then the shared rows are added, ending with
        /// RCM's project row, whose key the RCM loop and revision helpers need.
        /// </summary>
        [OneTimeSetUp]
        public void MakeRows()
        {
            // Makes relative paths, including the connection settings file, resolve in the test
            // output folder.
            Environment.CurrentDirectory = TestContext.CurrentContext.TestDirectory;
            // Both databases are handled as Oracle, which matches the :name binding and SYSDATE
            // used in every statement here.
            DatabaseUtility.RCM_Make = DatabaseUtilityConstant.DatabaseMake.Oracle;
            DatabaseUtility.MELRADEX_Make = DatabaseUtilityConstant.DatabaseMake.Oracle;
            RemoveRows();

            // MELRADEX: the project, a unit whose loops are named <measured variable>-<number>, e.g. QZ-9101.
            loopTableID = TableID("LOOP");
            componentTableID = TableID("COMPONENT");
            // Tests fetch the PANEL and PANEL_STRIP ids again for scope_item_relation claims.
            // Calling TableID here makes sure table_list holds all four names, with any missing
            // one added from Base+90 up.
            TableID("PANEL");
            TableID("PANEL_STRIP");
            // The panel category id Base is what MelradexPanel later stores as each panel's
            // panel_sub_category.
            Melradex("insert into panel_sub_category (panel_sub_category_id, panel_sub_category_name) values (:id, 'AUDCAT')", Base);
            Melradex("insert into engineering_project (eng_proj_id, engineer_name, chg_date) values (:id, :name, SYSDATE)", Base, Project);
            Melradex("insert into plant (plant_id, plant_name) values (:id, 'AUDPLANT')", Base);
            // Execute binds each distinct :name once, so the single value Base fills both area_id
            // and plant_id. On the next line it also fills unit_id.
            Melradex("insert into plant_area (area_id, plant_id, area_name) values (:id, :id, 'AUDAREA')", Base);
            Melradex("insert into plant_area_unit (unit_id, area_id, plant_id, unit_num, unit_name) values (:id, :id, :id, '91', 'AUDUNIT')", Base);
            Melradex("insert into tag_convention_type (tag_conv_type_id, tag_conv_type_name) values (:id, 'Loop')", Base);
            // The loop convention's attribute rows get ids Base+1 and Base+2 under type Base. The
            // instrument convention below uses Base+3 for its type and Base+4 and Base+5 for its
            // attributes.
            Melradex("insert into tag_convention_attributes (tag_conv_attr_id, tag_conv_type_id, tag_conv_attr_name, tag_conv_template, attr_len_min) values (:id, :type, 'LOOP MEASURED VAR.', 'A', 1)", Base + 1, Base);
            Melradex("insert into tag_convention_attributes (tag_conv_attr_id, tag_conv_type_id, tag_conv_attr_name, tag_conv_template, attr_len_min) values (:id, :type, 'LOOP NUMBER', '0', 1)", Base + 2, Base);
            // Values bind in first-appearance order: :id takes Base for both unit_id and
            // tag_conv_type_id, and :attr takes Base+1. Sequence 1 holds the measured variable;
            // sequence 2, the loop number, carries the '-' prefix.
            Melradex("insert into unit_tag_convention (unit_id, tag_conv_type_id, tag_conv_attr_id, seq_num, func_parm2, unit_preffix) values (:id, :id, :attr, 1, 2, null)", Base, Base + 1);
            Melradex("insert into unit_tag_convention (unit_id, tag_conv_type_id, tag_conv_attr_id, seq_num, func_parm2, unit_preffix) values (:id, :id, :attr, 2, 4, '-')", Base, Base + 2);
            // ... and whose tags are named <instrument type>-<loop number>, e.g. QZT-9111.
            Melradex("insert into tag_convention_type (tag_conv_type_id, tag_conv_type_name) values (:id, 'Instrument (Conventional)')", Base + 3);
            Melradex("insert into tag_convention_attributes (tag_conv_attr_id, tag_conv_type_id, tag_conv_attr_name, tag_conv_template, attr_len_min) values (:id, :type, 'INSTRUMENT TYPE', 'A', 1)", Base + 4, Base + 3);
            Melradex("insert into tag_convention_attributes (tag_conv_attr_id, tag_conv_type_id, tag_conv_attr_name, tag_conv_template, attr_len_min) values (:id, :type, 'LOOP NUMBER', '0', 1)", Base + 5, Base + 3);
            // The type here is Base+3 rather than the unit id, so it needs its own :type name.
            // With only :id it would bind to Base.
            Melradex("insert into unit_tag_convention (unit_id, tag_conv_type_id, tag_conv_attr_id, seq_num, func_parm2, unit_preffix) values (:id, :type, :attr, 1, 3, null)", Base, Base + 3, Base + 4);
            Melradex("insert into unit_tag_convention (unit_id, tag_conv_type_id, tag_conv_attr_id, seq_num, func_parm2, unit_preffix) values (:id, :type, :attr, 2, 4, '-')", Base, Base + 3, Base + 5);

            // RCM: the project as RCM knows it.
            Rcm("insert into project_information (project_name, melradex_project_id, creation_date) values (:name, :id, SYSDATE)", Project, Base);
            // Reads back the key the database gave the project_information row inserted on the
            // line before.
            projectInformationID = Convert.ToInt32(DatabaseUtility.ExecuteScalar("select project_information_id from project_information where project_name = '" + Project + "'", DatabaseUtility.ConnectToRCM()));
        }

        /// <summary>Removes the loops, tags and revisions a test made (the project and unit stay for the next).</summary>
        [TearDown]
        public void RemoveTestRows()
        {
            // Revisions are found through their tag's instrument type or their loop's measured
            // variable. They must go before the tags and loops, otherwise these subqueries would
            // match nothing and the revisions would stay behind.
            Rcm("delete from tag_revision where tag_id in (select tag_id from tag where inst_type_name = 'QZT')");
            Rcm("delete from loop_revision where loop_id in (select loop_id from loop where measured_variable = 'QZ')");
            Rcm("delete from tag where inst_type_name = 'QZT'");
            Rcm("delete from loop where measured_variable = 'QZ'");
            // Every test's MELRADEX loops and components lie between Base and Base+99, so one
            // range per table covers them all.
            Melradex("delete from loop where loop_id between :lo and :hi", Base, Base + 99);
            Melradex("delete from component where cmpnt_id between :lo and :hi", Base, Base + 99);
            Melradex("delete from scope_item_relation where eng_proj_id = :id", Base);
            // Revisions are reached through their drawing's project because their ids (such as
            // 9121210) lie outside the Base range. This must run before the drawings are deleted
            // two lines down.
            Melradex("delete from revision where dwg_id in (select dwg_id from drawing where eng_proj_id = :id)", Base);
            Melradex("delete from loop_drawing where loop_id between :lo and :hi", Base, Base + 99);
            Melradex("delete from spec_sheet_data where cmpnt_id between :lo and :hi", Base, Base + 99);
            Melradex("delete from drawing where eng_proj_id = :id", Base);
            // Same order as for loops and tags: strip revisions are found through their strips'
            // names, so they go before the strips.
            Rcm("delete from strip_revision where strip_id in (select strip_id from strip where strip_name like 'AUDSTR%')");
            Rcm("delete from strip where strip_name like 'AUDSTR%'");
            Rcm("delete from panel where panel_name like 'AUDPNL%'");
            Melradex("delete from panel_strip where strip_id between :lo and :hi", Base, Base + 99);
            Melradex("delete from panel where panel_id between :lo and :hi", Base, Base + 99);
        }

        /// <summary>
        /// NUnit calls this at the end of the run, and MakeRows also calls it first to clear
        /// leftovers.
        /// </summary>
        [OneTimeTearDown]
        public void RemoveRows()
        {
            // Needed when NUnit calls this on its own at the end. When MakeRows calls it, the
            // folder is already set.
            Environment.CurrentDirectory = TestContext.CurrentContext.TestDirectory;
            // Per-test rows go before the shared rows, so a leftover from an interrupted test is
            // cleared as well.
            RemoveTestRows();
            Rcm("delete from project_information where project_name = :name", Project);
            // This is the user row RecentLoopRevisionApprovalsListOnlyThoseApprovedInTheDateRange
            // adds.
            Rcm("delete from melradex_user where in_user_name = 'AUDUSER91'");
            Melradex("delete from unit_tag_convention where unit_id = :id", Base);
            Melradex("delete from tag_convention_attributes where tag_conv_type_id in (:id, :tagType)", Base, Base + 3);
            Melradex("delete from tag_convention_type where tag_conv_type_id in (:id, :tagType)", Base, Base + 3);
            Melradex("delete from plant_area_unit where unit_id = :id", Base);
            Melradex("delete from plant_area where area_id = :id", Base);
            Melradex("delete from plant where plant_id = :id", Base);
            Melradex("delete from engineering_project where eng_proj_id = :id", Base);
            Melradex("delete from panel_sub_category where panel_sub_category_id = :id", Base);
            // Only the table_list ids this fixture hands out (Base+90 to Base+99) are deleted, so
            // table names that existed before keep their rows.
            Melradex("delete from table_list where table_id between :lo and :hi", Base + 90, Base + 99);
        }

        [Test]
        public void LoopAuditReportsMelradexLoopMissingFromRcmButNotAnIgnoredOne()
        {
            // In both: QZ-9101. Only in MELRADEX: QZ-9102. Only in RCM (reserved, never made): QZ-9104, and
            // QZ-9105 whose "not found" audit is ignored.
            MelradexLoop(Base + 1, "QZ-9101");
            MelradexLoop(Base + 2, "QZ-9102");
            RcmLoop("9101", Base + 1, 0);
            RcmLoop("9104", 0, 0);
            // This ignore goes through AuditUtility.SetIgnoreAudit, while other tests write the
            // bit straight into ignore_audit.
            int ignoredID = RcmLoop("9105", 0, 0);
            int notFound = (int)ConfigurationUtility.LoopAuditErrorMessageKeys.Reserved_loop_in_RCM_is_not_found_in_corresponding_project_in_MELRADEX;
            AuditUtility.SetIgnoreAudit(DatabaseUtility.GetLoop(ignoredID), notFound);

            // The recommended action is the audit message kept in CONFIGURATION (Settings -> Audit Messages).
            string key = ConfigurationUtility.LoopAuditErrorMessageKeys.Loop_created_in_MELRADEX_without_a_reservation.ToString();
            // The current message is kept so the finally block can put it back, or delete the key
            // if there was none, even when the audit throws.
            string message = ConfigurationUtility.GetConfigValue(AuditMessage, key);
            ConfigurationUtility.SetConfigValue(AuditMessage, key, "Reserve QZ loops first");
            try
            {
                AuditUtility.AuditLoops(Start, End);
            }
            finally
            {
                if (message == null)
                    ConfigurationUtility.DeleteConfigValue(AuditMessage, key);
                else
                    ConfigurationUtility.SetConfigValue(AuditMessage, key, message);
            }
            // Recommendations runs parallel to InvalidLoops, so the loop's index picks its
            // recommendation. If QZ-9102 were not listed, FindLoop's null would give index -1 and
            // the lookup would fail.
            LoopAudit audit = (LoopAudit)AuditUtility.AuditResult;
            Assert.AreEqual("Reserve QZ loops first", ((Recommendation)audit.Recommendations[audit.InvalidLoops.IndexOf(
                FindLoop(audit.InvalidLoops, "QZ-9102"))]).Action);

            // QZ-9101 is in both databases but no tag refers to it, which is why it is expected
            // here. QZ-9105 is absent while its finding is ignored.
            CollectionAssert.AreEquivalent(new[] {
                    "QZ-9101 Loop_has_no_tags_associated_with_it",
                    "QZ-9102 Loop_created_in_MELRADEX_without_a_reservation",
                    "QZ-9104 Reserved_loop_in_RCM_is_not_found_in_corresponding_project_in_MELRADEX" },
                LoopFindings());

            // Unignored, QZ-9105 is reported again.
            AuditUtility.UnsetIgnoreAudit(DatabaseUtility.GetLoop(ignoredID), notFound);
            // Runs the same window again. Only Contains is asserted, so the earlier findings may
            // still be listed beside QZ-9105.
            AuditUtility.AuditLoops(Start, End);
            CollectionAssert.Contains(LoopFindings(), "QZ-9105 Reserved_loop_in_RCM_is_not_found_in_corresponding_project_in_MELRADEX");
        }

        [Test]
        public void LoopAuditOverTheWholeRangeReportsAMelradexLoopMissingFromRcm()
        {
            // No dates given: QZ-9103 is only in MELRADEX.
            MelradexLoop(Base + 3, "QZ-9103");

            // The overload without dates. The loop is still picked out through the QZ-91 prefix in
            // LoopFindings.
            AuditUtility.AuditLoops();

            CollectionAssert.Contains(LoopFindings(), "QZ-9103 Loop_created_in_MELRADEX_without_a_reservation");
        }

        [Test]
        public void TagAuditReportsTagWithoutLoopAndTagWithoutRevisionsButNotAnIgnoredOne()
        {
            // MELRADEX: QZT-9111 belongs to no loop. RCM: QZT-9113 and QZT-9114 have no revisions; for QZT-9114
            // that finding is ignored.
            MelradexTag(Base + 11, "QZT-9111", 0);
            RcmTag("9113", 0, 0);
            int noRevisions = (int)ConfigurationUtility.TagAuditErrorMessageKeys.Tag_has_no_revisions_in_RCM;
            // ignore_audit is a bit mask where bit n, n being the finding's key, hides that
            // finding. This is why QZT-9114 must not appear below.
            RcmTag("9114", 0, 1 << noRevisions);

            AuditUtility.AuditTags(Start, End);

            // QZT-9111 exists only in MELRADEX with loop 0, and QZT-9113 only in RCM.
            CollectionAssert.AreEquivalent(new[] {
                    "QZT-9111 Tag_does_not_have_a_loop_associated_with_it",
                    "QZT-9113 Tag_has_no_revisions_in_RCM" },
                Findings(((TagAudit)AuditUtility.AuditResult).InvalidTags, "QZT-91"));
        }

        [Test]
        public void LoopRevisionAuditReportsRevisionsThatOnlyOneSideHasButNotAnIgnoredOne()
        {
            // QZ-9121 in both. MELRADEX (its drawing) has revisions 0 and 1; RCM has 0, 2 and 3, the
            // "not found" audit of 3 ignored.
            MelradexLoop(Base + 21, "QZ-9121");
            MelradexRevisions(Base + 21, true, "0", "1");
            // The RCM loop links to MELRADEX loop Base+21. Its drawing Base+21 holds revisions
            // 9121210 ('0') and 9121211 ('1').
            int loopID = RcmLoop("9121", Base + 21, 0);
            int notFound = (int)ConfigurationUtility.LoopRevisionAuditErrorMessageKeys.Loop_revision_not_found_in_MELRADEX;
            RcmRevision("loop_revision", "loop_id", loopID, "0", 0);
            RcmRevision("loop_revision", "loop_id", loopID, "2", 0);
            // Revision 3 carries the bit for the "not found" key, so it drops out. Revision 0 is
            // on both sides and gives no finding.
            RcmRevision("loop_revision", "loop_id", loopID, "3", 1 << notFound);

            AuditUtility.AuditLoopRevisionsEN(Start, End);

            CollectionAssert.AreEquivalent(new[] {
                    "QZ-9121 rev 2 Loop_revision_not_found_in_MELRADEX",
                    "QZ-9121 rev 1 Loop_revision_found_in_MELRADEX_but_not_in_RCM" },
                Findings(((LoopRevisionAudit)AuditUtility.AuditResult).InvalidLoopRevisions, "QZ-9121"));
        }

        [Test]
        public void TagRevisionAuditReportsRevisionsThatOnlyOneSideHasButNotAnIgnoredOne()
        {
            // QZT-9131 in both. MELRADEX (its spec sheet drawing) has revisions 0 and 1; RCM has 0, 2 and 3,
            // the audit of 3 ignored.
            MelradexTag(Base + 31, "QZT-9131", 0);
            MelradexRevisions(Base + 31, false, "0", "1");
            int tagID = RcmTag("9131", Base + 31, 0);
            int reserved = (int)ConfigurationUtility.TagRevisionAuditErrorMessageKeys.Tag_revision_is_reserved_but_the_tag_is_not_claimed_to_a_project;
            RcmRevision("tag_revision", "tag_id", tagID, "0", 0);
            RcmRevision("tag_revision", "tag_id", tagID, "2", 0);
            // The bit hides the key that revision 2 is expected to give, so revision 3 is not
            // listed even though MELRADEX lacks it too.
            RcmRevision("tag_revision", "tag_id", tagID, "3", 1 << reserved);

            AuditUtility.AuditTagRevisionsEN(Start, End);

            CollectionAssert.AreEquivalent(new[] {
                    "QZT-9131 rev 2 Tag_revision_is_reserved_but_the_tag_is_not_claimed_to_a_project",
                    "QZT-9131 rev 1 Tag_revision_found_in_MELRADEX_but_not_in_RCM" },
                Findings(((TagRevisionAudit)AuditUtility.AuditResult).InvalidTagRevisions, "QZT-9131"));
        }

        [Test]
        public void SoftTagRevisionAuditChecksTheLinkedMelradexRevision()
        {
            // RCM revision 1A of each tag is linked to a MELRADEX revision of the tag's spec sheet: QZT-9132's
            // is gone (MELRADEX has 1 and 1B), QZT-9133's was renamed 1B, QZT-9134's is still 1A (beside 1).
            string[][] melradexRevisions = { new[] { "1", "1B" }, new[] { "1B" }, new[] { "1", "1A" } };
            // MelradexRevisions numbers revision i of item x as x*10+i. QZT-9132's link 9121325
            // matches none of its revisions (9121320, 9121321). QZT-9133's link 9121330 is its
            // '1B', a name that differs from RCM's 1A. QZT-9134's link 9121341 is its '1A', so it
            // gives no finding.
            int[] linked = { (Base + 32) * 10 + 5, (Base + 33) * 10, (Base + 34) * 10 + 1 };
            for (int i = 0; i < linked.Length; i++)
            {
                // 'QZT-913' + (2 + i) gives QZT-9132, QZT-9133 and QZT-9134, matching MELRADEX ids
                // Base+32 to Base+34.
                MelradexTag(Base + 32 + i, "QZT-913" + (2 + i), 0);
                MelradexRevisions(Base + 32 + i, false, melradexRevisions[i]);
                int tagID = RcmTag("913" + (2 + i), Base + 32 + i, 0);
                RcmRevision("tag_revision", "tag_id", tagID, "1A", 0);
                // RcmRevision stores melradex_rev_id 0, so the link to MELRADEX is set afterwards.
                Rcm("update tag_revision set melradex_rev_id = :mid where tag_id = :id", linked[i], tagID);
            }

            AuditUtility.AuditTagRevisions(Start, End, true);

            CollectionAssert.AreEquivalent(new[] {
                    "QZT-9132 rev 1A Tag_Revision_has_been_deleted_from_MELRADEX",
                    "QZT-9133 rev 1A Tag_revision_name_changed_in_MELRADEX" },
                Findings(((TagRevisionAudit)AuditUtility.AuditResult).InvalidTagRevisions, "QZT-913"));
        }

        [Test]
        public void PanelAuditReportsNewAndDeletedPanelsButNotAnIgnoredOne()
        {
            // AUDPNL44 in both; AUDPNL41 only in MELRADEX; AUDPNL42 and AUDPNL43 only in RCM, 43's finding ignored.
            MelradexPanel(Base + 41, "AUDPNL41");
            MelradexPanel(Base + 44, "AUDPNL44");
            RcmPanel("AUDPNL44", Base + 44, 0);
            RcmPanel("AUDPNL42", Base + 42, 0);
            // The Panel_deleted_from_MELRADEX bit hides that finding for AUDPNL43. AUDPNL42's
            // MELRADEX id Base+42 is never inserted.
            RcmPanel("AUDPNL43", Base + 43, 1 << (int)ConfigurationUtility.PanelAuditErrorMessageKeys.Panel_deleted_from_MELRADEX);

            AuditUtility.AuditPanel(Start, End, true);

            CollectionAssert.AreEquivalent(new[] {
                    "AUDPNL41 New_panel_has_been_created_in_MELRADEX",
                    "AUDPNL42 Panel_deleted_from_MELRADEX" },
                Findings(((WiringPanelAudit)AuditUtility.AuditResult).InvalidPanels, "AUDPNL"));
        }

        [Test]
        public void DuplicatePanelAuditReportsAPanelWhoseNameIsTwiceInItsProject()
        {
            // MELRADEX has AUDPNL45 twice in the project (ids Base+45 and Base+46); RCM has the first.
            MelradexPanel(Base + 45, "AUDPNL45");
            // Same name under a second id; RCM links only Base+45.
            MelradexPanel(Base + 46, "AUDPNL45");
            RcmPanel("AUDPNL45", Base + 45, 0);
            AuditUtility.AuditResult = new WiringPanelAudit();

            AuditUtility.DuplicatePanelAudit(Start, End, true);

            CollectionAssert.AreEquivalent(new[] { "AUDPNL45 Duplicate_panel_name_in_MELRADEX" },
                Findings(((WiringPanelAudit)AuditUtility.AuditResult).InvalidPanels, "AUDPNL"));
        }

        [Test]
        public void PanelRenamedInItsProjectCopyGivesTheNewName()
        {
            // As-built AUDPNL71 is claimed into the project, where its copy is named AUDPNL72.
            MelradexPanel(Base + 71, "AUDPNL71");
            MelradexPanel(Base + 72, "AUDPNL72");
            // Claims as-built panel Base+71 into project Base as Base+72. proj_item_id1 is the
            // project copy, asbuilt_item_id1 the original, and table_id the PANEL entry of
            // table_list.
            Melradex("insert into scope_item_relation (table_id, eng_proj_id, proj_item_id1, asbuilt_item_id1, chg_date) values (:tab, :proj, :p, :a, SYSDATE)",
                TableID("PANEL"), Base, Base + 72, Base + 71);
            // RcmPanel returns RCM's panel_id, and GetPanel turns it into the panel object whose
            // MELRADEX link is Base+71.
            WiringPanel panel = DatabaseUtility.GetPanel(RcmPanel("AUDPNL71", Base + 71, 0));

            Assert.AreEqual("AUDPNL72", AuditUtility.PanelNameVarianceInMELRADEX(panel));
        }

        [Test]
        public void StripAuditReportsNewAndDeletedStripsButNotAnIgnoredOne()
        {
            // Panel AUDPNL51 in both; its strip AUDSTR54 in both, AUDSTR51 only in MELRADEX; AUDSTR52 and
            // AUDSTR53 only in RCM, 53's finding ignored.
            MelradexPanel(Base + 51, "AUDPNL51");
            int panelID = RcmPanel("AUDPNL51", Base + 51, 0);
            // MelradexStrip takes the strip id first and then the MELRADEX panel id, so AUDSTR51
            // and AUDSTR54 both hang on panel Base+51.
            MelradexStrip(Base + 51, Base + 51, "AUDSTR51");
            MelradexStrip(Base + 54, Base + 51, "AUDSTR54");
            // RCM strips point to RCM's own panel_id from RcmPanel, not to the MELRADEX panel id.
            RcmStrip("AUDSTR54", Base + 54, panelID, 0);
            RcmStrip("AUDSTR52", Base + 52, panelID, 0);
            RcmStrip("AUDSTR53", Base + 53, panelID, 1 << (int)ConfigurationUtility.StripAuditErrorMessageKeys.Strip_deleted_from_MELRADEX);

            AuditUtility.AuditStrip(Start, End, true);

            CollectionAssert.AreEquivalent(new[] {
                    "AUDSTR51 New_strip_has_been_created_in_MELRADEX",
                    "AUDSTR52 Strip_deleted_from_MELRADEX" },
                Findings(((StripAudit)AuditUtility.AuditResult).InvalidStrips, "AUDSTR"));
        }

        [Test]
        public void DuplicateStripAuditReportsAStripWhoseNameIsTwiceOnItsPanel()
        {
            // MELRADEX panel AUDPNL55 has strip AUDSTR55 twice (ids Base+55 and Base+56); RCM has the first.
            MelradexPanel(Base + 55, "AUDPNL55");
            MelradexStrip(Base + 55, Base + 55, "AUDSTR55");
            MelradexStrip(Base + 56, Base + 55, "AUDSTR55");
            RcmStrip("AUDSTR55", Base + 55, RcmPanel("AUDPNL55", Base + 55, 0), 0);
            AuditUtility.AuditResult = new StripAudit();

            AuditUtility.DuplicateStripAudit(Start, End, true);

            CollectionAssert.AreEquivalent(new[] { "AUDSTR55 Duplicate_strip_name_in_MELRADEX" },
                Findings(((StripAudit)AuditUtility.AuditResult).InvalidStrips, "AUDSTR"));
        }

        [Test]
        public void StripAuditReportsAClaimedStripOnlyWhenItsProjectCopyIsGone()
        {
            // As-built panel AUDPNL85 with strips AUDSTR85 and AUDSTR88, claimed into project panel AUDPNL86:
            // AUDSTR85's copy AUDSTR87 is there, AUDSTR88's copy (id Base+89) is gone.
            MelradexPanel(Base + 85, "AUDPNL85");
            MelradexPanel(Base + 86, "AUDPNL86");
            MelradexStrip(Base + 85, Base + 85, "AUDSTR85");
            MelradexStrip(Base + 88, Base + 85, "AUDSTR88");
            MelradexStrip(Base + 87, Base + 86, "AUDSTR87");
            string claim = "insert into scope_item_relation (table_id, eng_proj_id, proj_item_id1, proj_item_id2, asbuilt_item_id1, asbuilt_item_id2, chg_date) values (:tab, :proj, :p1, :p2, :a1, :a2, SYSDATE)";
            // Values bind to tab, proj, p1, p2, a1 and a2: project panel Base+86 with strip
            // Base+87 is the copy of as-built panel Base+85 with strip Base+85.
            Melradex(claim, TableID("PANEL_STRIP"), Base, Base + 86, Base + 87, Base + 85, Base + 85);
            // The copy Base+89 named in this claim is never inserted, which is what makes
            // AUDSTR88's project copy gone.
            Melradex(claim, TableID("PANEL_STRIP"), Base, Base + 86, Base + 89, Base + 85, Base + 88);

            AuditUtility.AuditStrip(Start, End, true);

            // Only the claim finding is asserted, so these strips may carry other findings as
            // well.
            ArrayList found = Findings(((StripAudit)AuditUtility.AuditResult).InvalidStrips, "AUDSTR8");
            CollectionAssert.Contains(found, "AUDSTR88 Claimed_strip_deleted_from_MELRADEX");
            CollectionAssert.DoesNotContain(found, "AUDSTR85 Claimed_strip_deleted_from_MELRADEX");
        }

        [Test]
        public void PanelStripRevisionAuditReportsRevisionsThatOnlyOneSideHas()
        {
            // Strip AUDSTR61 in both: revision 0 in both, revision 1 only in MELRADEX. Strip AUDSTR62 in both:
            // revision A only in RCM, its IFC date past.
            MelradexPanel(Base + 61, "AUDPNL61");
            int panelID = RcmPanel("AUDPNL61", Base + 61, 0);
            MelradexStrip(Base + 61, Base + 61, "AUDSTR61");
            MelradexStrip(Base + 62, Base + 61, "AUDSTR62");
            int strip61 = RcmStrip("AUDSTR61", Base + 61, panelID, 0);
            int strip62 = RcmStrip("AUDSTR62", Base + 62, panelID, 0);
            // Both drawing keys are Base+61, which is the MELRADEX id of panel AUDPNL61 and of
            // strip AUDSTR61 alike. Its revisions below get ids 9121610 and 9121611.
            Melradex("insert into drawing (dwg_id, dwg_name, eng_proj_id, dwg_key1_id, dwg_key2_id, chg_date) values (:id, 'AUDDWG61', :proj, :id, :id, SYSDATE)", Base + 61, Base);
            Melradex("insert into revision (rev_id, dwg_id, rev_no, rev_date, user_name, chg_date) values (:id, :dwg, '0', SYSDATE, 'auditor', SYSDATE)", (Base + 61) * 10, Base + 61);
            Melradex("insert into revision (rev_id, dwg_id, rev_no, rev_date, user_name, chg_date) values (:id, :dwg, '1', SYSDATE, 'auditor', SYSDATE)", (Base + 61) * 10 + 1, Base + 61);
            // RCM revision 0 links to MELRADEX revision 9121610 and has no IFC date. Revision 1
            // (9121611) has no RCM counterpart.
            RcmStripRevision(strip61, (Base + 61) * 10, "0", null);
            // Revision A links to no MELRADEX revision, and its IFC date, 60 days ago, lies before
            // the window start.
            RcmStripRevision(strip62, 0, "A", Start.AddDays(-30));

            AuditUtility.AuditPanelStripRevisions(Start, End, true);

            CollectionAssert.AreEquivalent(new[] {
                    "AUDSTR61 rev 1 MELRADEX_strip_revision_history_does_not_follow_the_proper_schema",
                    "AUDSTR62 rev A Strip_revision_IFC_date_has_passed_and_revision_not_in_MELRADEX" },
                Findings(((StripRevisionAudit)AuditUtility.AuditResult).InvalidStripRevisions, "AUDSTR"));
        }

        [Test]
        public void RecentLoopRevisionApprovalsListOnlyThoseApprovedInTheDateRange()
        {
            // Reports -> Recent Approvals, type Loop Revision: revision 0 of QZ-9171 was approved ten days ago,
            // revision 1 sixty days ago, before the range.
            Rcm("insert into melradex_user (melradex_user_id, melradex_id, in_user_name) values (0, :id, 'AUDUSER91')", Base);
            // The id actually stored is read back with max() instead of being taken as the 0 given
            // in the insert.
            int userID = Convert.ToInt32(DatabaseUtility.ExecuteScalar("select max(melradex_user_id) from melradex_user where in_user_name = 'AUDUSER91'", DatabaseUtility.ConnectToRCM()));
            int loopID = RcmLoop("9171", 0, 0);
            RcmRevision("loop_revision", "loop_id", loopID, "0", 0);
            RcmRevision("loop_revision", "loop_id", loopID, "1", 0);
            // Revision 0 is approved 10 days ago, inside Start..End, and revision 1 60 days ago,
            // outside it. The CSV should therefore hold one data row.
            Rcm("update loop_revision set approved_date = :approved, melradex_user_name = :usr, job_number = 'J91' where loop_id = :id and rev_no = '0'", DateTime.Today.AddDays(-10), userID, loopID);
            Rcm("update loop_revision set approved_date = :approved, melradex_user_name = :usr where loop_id = :id and rev_no = '1'", DateTime.Today.AddDays(-60), userID, loopID);

            // The columns RecentApprovalsForm hands over for this type.
            ArrayList primary = new ArrayList(new[] { "Rev_Desc", "Rev_No", "Forecast_Date", "Approved_Date", "Construction_Date" });
            ArrayList all = new ArrayList(primary);
            // 'Name' leads the full column list but is not among the primary columns.
            all.Insert(0, "Name");
            string csv = DatabaseUtility.ConvertDatabaseQueryToCSVFormat(new LoopRevision(), Start, End, Project, primary, all);

            // RemoveEmptyEntries drops the empty piece a trailing newline would leave, so Length
            // counts the header plus the data rows.
            string[] lines = csv.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
            Assert.AreEqual("Name,Rev_Desc,Rev_No,Forecast_Date,Approved_Date,Construction_Date", lines[0]);
            Assert.AreEqual(2, lines.Length, csv);
            StringAssert.StartsWith("QZ-9171,", lines[1]);
            // Expects the name, then an empty Rev_Desc, then Rev_No 0.
            StringAssert.StartsWith("QZ-9171,,0,", lines[1]);
            StringAssert.Contains(DateTime.Today.AddDays(-10).ToString("MM/dd/yyyy"), lines[1]);
        }

        #region helpers
        /// <summary>
        /// The configuration attribute, as a string, under which audit messages are stored.
        /// </summary>
        private static readonly string AuditMessage = ConfigurationUtility.ConfigAttributes.Audit_Message.ToString();

        /// <summary>
        /// Matches by the name LoopUtility builds (such as QZ-9102) and returns null when no loop
        /// matches.
        /// </summary>
        private static Loop FindLoop(ArrayList loops, string name)
        {
            foreach (Loop loop in loops)
                if (LoopUtility.GetName(loop) == name)
                    return loop;
            return null;
        }

        /// <summary>
        /// Drains AuditUtility.DebugMessage until it returns null, logging each message and failing
        /// on an error message, then requires AuditErrors to be empty. It pairs invalid[i] with
        /// Recommendations[i], so both lists must run in parallel. The prefix keeps only fixture
        /// items: 'QZ-91' passes QZ-9102 and skips loops of other projects.
        /// </summary>
        private ArrayList Findings(ArrayList invalid, string prefix)
        {
            string debug;
            while ((debug = AuditUtility.DebugMessage) != null)
            {
                TestContext.WriteLine(debug);
                StringAssert.DoesNotStartWith("An error has occured", debug);
            }
            CollectionAssert.IsEmpty(AuditUtility.AuditErrors);
            Audit audit = AuditUtility.AuditResult;
            ArrayList found = new ArrayList();
            for (int i = 0; i < invalid.Count; i++)
            {
                string name = Name(invalid[i]);
                if (name.StartsWith(prefix))
                    found.Add(name + " " + ((Recommendation)audit.Recommendations[i]).Problem);
            }
            return found;
        }

        private static string Name(object item)
        {
            // Builds the label Findings compares: the item's name, plus ' rev ' and the revision
            // number for revisions.
            if (item is Loop) return LoopUtility.GetName((Loop)item);
            if (item is Tag) return TagUtility.GetName((Tag)item);
            if (item is WiringPanel) return ((WiringPanel)item).PanelName;
            if (item is Strip) return ((Strip)item).StripName;
            if (item is StripRevision)
            {
                StripRevision revision = (StripRevision)item;
                // Looks the strip up in MELRADEX when MELRADEXStripID is set, and otherwise in RCM
                // by StripID.
                Strip strip = revision.MELRADEXStripID != 0 ? MELRADEXDatabaseInterface.GetStrip(revision.MELRADEXStripID) : DatabaseUtility.GetStrip(revision.StripID);
                return strip.StripName + " rev " + revision.RevisionNumber;
            }
            if (item is LoopRevision)
            {
                LoopRevision revision = (LoopRevision)item;
                // A revision with no RCM loop is traced to a MELRADEX loop through its revision
                // and drawing ids. '?' stands in when no loop is found.
                Loop loop = revision.LoopID != 0 ? DatabaseUtility.GetLoop(revision.LoopID)
                    : MELRADEXDatabaseInterface.GetLoopForRevision(revision.MELRADEXRevisionID, revision.TEMPORARY_DWG_ID);
                return (loop == null ? "?" : LoopUtility.GetName(loop)) + " rev " + revision.RevisionNumber;
            }
            if (item is TagRevision)
            {
                TagRevision revision = (TagRevision)item;
                Tag tag = revision.TagID != 0 ? DatabaseUtility.GetTag(revision.TagID)
                    : MELRADEXDatabaseInterface.GetTagForRevision(revision.MELRADEXRevisionID, revision.TEMPORARY_DWG_ID);
                return (tag == null ? "?" : TagUtility.GetName(tag)) + " rev " + revision.RevisionNumber;
            }
            // Any other type falls back to ToString().
            return item.ToString();
        }

        private void MelradexTag(int id, string name, int loopID)
        {
            // Because :unit repeats, unit_id, plant_id, area_id and eng_proj_id all get Base, the
            // ids of the shared rows. A loopID of 0 leaves the tag without a loop.
            Melradex("insert into component (cmpnt_id, cmpnt_name, unit_id, plant_id, area_id, eng_proj_id, loop_id, user_name, chg_date) values (:id, :name, :unit, :unit, :unit, :unit, :loop, 'auditor', SYSDATE)", id, name, Base, loopID);
        }

        private int RcmTag(string number, int melradexTagID, int ignoreAudit)
        {
            // :num binds both cmpnt_num and loop_number, and melradex_project_id gets Base as
            // text. The instrument type QZT is what the teardown deletes by.
            Rcm("insert into tag (melradex_cmpnt_id, loop_id, area, unit, inst_type_name, cmpnt_num, loop_number, user_id, last_edit, ignore_audit, deleted, melradex_project_id, plant_name, unit_name) " +
                "values (:mid, 0, 'AUDAREA', '91', 'QZT', :num, :num, 0, SYSDATE, :ignore, 0, :proj, 'AUDPLANT', 'AUDUNIT')",
                melradexTagID, number, ignoreAudit, Base.ToString());
            // max() picks the newest tag with this number, should an earlier one still exist.
            return Convert.ToInt32(DatabaseUtility.ExecuteScalar("select max(tag_id) from tag where inst_type_name = 'QZT' and loop_number = '" + number + "'", DatabaseUtility.ConnectToRCM()));
        }

        private ArrayList LoopFindings()
        {
            return Findings(((LoopAudit)AuditUtility.AuditResult).InvalidLoops, "QZ-91");
        }

        private void MelradexLoop(int id, string name)
        {
            Melradex("insert into loop (loop_id, loop_name, unit_id, plant_id, area_id, eng_proj_id, user_name, chg_date) values (:id, :name, :unit, :unit, :unit, :unit, 'auditor', SYSDATE)", id, name, Base);
        }

        private int RcmLoop(string number, int melradexLoopID, int ignoreAudit)
        {
            // eng_proj_id is RCM's projectInformationID here, and the measured variable QZ is what
            // the teardown deletes by.
            Rcm("insert into loop (melradex_loop_id, area, unit, measured_variable, loop_num, loop_suff, eng_proj_id, wired, user_id, last_edit, ignore_audit, ignore_revision, ignore_non_merged, deleted_state, plant_name, unit_name) " +
                "values (:mid, 'AUDAREA', '91', 'QZ', :num, null, :proj, 'N', 0, SYSDATE, :ignore, 'N', 'N', 0, 'AUDPLANT', 'AUDUNIT')",
                melradexLoopID, number, projectInformationID, ignoreAudit);
            return Convert.ToInt32(DatabaseUtility.ExecuteScalar("select max(loop_id) from loop where measured_variable = 'QZ' and loop_num = '" + number + "'", DatabaseUtility.ConnectToRCM()));
        }

        /// <summary>A drawing of the MELRADEX loop (or component) with the given id, and its revisions.</summary>
        private void MelradexRevisions(int itemID, bool loop, params string[] numbers)
        {
            // The drawing takes the item's own id, so item x links to drawing x. :proj fills both
            // eng_proj_id and unit_id with Base, which is how the teardown later finds the
            // drawing.
            Melradex("insert into drawing (dwg_id, dwg_name, eng_proj_id, unit_id, chg_date) values (:id, :name, :proj, :proj, SYSDATE)", itemID, "AUDDWG" + itemID, Base);
            if (loop)
                Melradex("insert into loop_drawing (loop_id, dwg_id, chg_date) values (:id, :id, SYSDATE)", itemID);
            else
                Melradex("insert into spec_sheet_data (cmpnt_id, dwg_id, chg_date) values (:id, :id, SYSDATE)", itemID);
            // Revision i gets id itemID*10+i; for Base+21 with '0' and '1' that gives 9121210 and
            // 9121211. Tests use these ids to link RCM revisions.
            for (int i = 0; i < numbers.Length; i++)
                Melradex("insert into revision (rev_id, dwg_id, rev_no, rev_date, user_name, chg_date) values (:id, :dwg, :num, SYSDATE, 'auditor', SYSDATE)", itemID * 10 + i, itemID, numbers[i]);
        }

        private void RcmRevision(string table, string idColumn, int id, string number, int ignoreAudit)
        {
            // table and idColumn are spliced into the text because identifiers cannot be bound as
            // parameters. melradex_rev_id starts at 0, and tests that need a link set it
            // afterwards.
            Rcm("insert into " + table + " (revision_id, " + idColumn + ", melradex_rev_id, rev_no, rev_date, user_id, last_edit, deleted, eng_proj_id, ignore_audit) " +
                "values (0, :id, 0, :num, SYSDATE, 0, SYSDATE, 'N', :proj, :ignore)", id, number, projectInformationID, ignoreAudit);
        }

        private void MelradexPanel(int id, string name)
        {
            // :proj fills eng_proj_id, panel_sub_category and unit_id with Base, matching the
            // category row MakeRows adds.
            Melradex("insert into panel (panel_id, panel_name, eng_proj_id, panel_sub_category, user_name, chg_date, unit_id) values (:id, :name, :proj, :proj, 'auditor', SYSDATE, :proj)", id, name, Base);
        }

        private void MelradexStrip(int id, int panelID, string name)
        {
            Melradex("insert into panel_strip (strip_id, panel_id, strip_name, eng_proj_id, user_name, chg_date, unit_id) values (:id, :panel, :name, :proj, 'auditor', SYSDATE, :proj)", id, panelID, name, Base);
        }

        private int RcmPanel(string name, int melradexPanelID, int ignoreAudit)
        {
            // RCM panels name their project by Project and are approved today. The new panel_id is
            // then read back by name with max().
            Rcm("insert into panel (melradex_panel_id, panel_name, project, approved_date, ignore_audit, deleted_state) values (:mid, :name, :proj, SYSDATE, :ignore, 0)", melradexPanelID, name, Project, ignoreAudit);
            return Convert.ToInt32(DatabaseUtility.ExecuteScalar("select max(panel_id) from panel where panel_name = '" + name + "'", DatabaseUtility.ConnectToRCM()));
        }

        private int RcmStrip(string name, int melradexStripID, int panelID, int ignoreAudit)
        {
            Rcm("insert into strip (melradex_strip_id, strip_name, project, approved_date, ignore_audit, deleted_state, panel_id) values (:mid, :name, :proj, SYSDATE, :ignore, 0, :panel)", melradexStripID, name, Project, ignoreAudit, panelID);
            return Convert.ToInt32(DatabaseUtility.ExecuteScalar("select max(strip_id) from strip where strip_name = '" + name + "'", DatabaseUtility.ConnectToRCM()));
        }

        private void RcmStripRevision(int stripID, int melradexRevisionID, string number, object ifcDate)
        {
            // A null ifcDate binds as DBNull, and last_edit is set to yesterday.
            Rcm("insert into strip_revision (strip_id, melradex_rev_id, rev_number, rev_date, ifc_date, user_id, last_edit, eng_proj_id, deleted) values (:strip, :mid, :num, SYSDATE, :ifc, 0, :edit, :proj, '0')",
                stripID, melradexRevisionID, number, ifcDate, DateTime.Today.AddDays(-1), projectInformationID);
        }

        /// <summary>
        /// Returns the table_list id for the name, or adds a row when there is none. The id is
        /// Base+90 plus the count of fixture rows already in Base+90..Base+99, so the first new
        /// name gets 912190 and the next 912191. That range holds ten ids.
        /// </summary>
        private int TableID(string name)
        {
            object id = DatabaseUtility.ExecuteScalar("select table_id from table_list where table_name = '" + name + "'", DatabaseUtility.ConnectToMELRADEX());
            if (id != null && id != DBNull.Value)
                return Convert.ToInt32(id);
            // MELRADEX's own list of its tables: the rows this test adds (ids Base+90..) go again at the end.
            int newID = Base + 90 + Convert.ToInt32(DatabaseUtility.ExecuteScalar("select count(*) from table_list where table_id between " + (Base + 90) + " and " + (Base + 99), DatabaseUtility.ConnectToMELRADEX()));
            Melradex("insert into table_list (table_id, table_name) values (:id, :name)", newID, name);
            return newID;
        }

        private static void Rcm(string sql, params object[] values)
        {
            Execute(DatabaseUtility.ConnectToRCM(), sql, values);
        }

        private static void Melradex(string sql, params object[] values)
        {
            Execute(DatabaseUtility.ConnectToMELRADEX(), sql, values);
        }

        /// <summary>Runs one statement; the values bind to its :names in the order they first appear.</summary>
        private static void Execute(OracleConnection connection, string sql, object[] values)
        {
            // Collects the distinct :names in first-appearance order, so a repeated name takes a
            // single value: ':id, :id, :attr' with (Base, Base+1) gives id=Base and attr=Base+1.
            // Extra values are ignored, and too few throw when values is indexed. A colon followed
            // by letters inside a quoted literal would also count as a name.
            using (OracleCommand command = new OracleCommand(sql, connection))
            {
                ArrayList names = new ArrayList();
                foreach (System.Text.RegularExpressions.Match m in System.Text.RegularExpressions.Regex.Matches(sql, @":(\w+)"))
                    if (!names.Contains(m.Groups[1].Value))
                        names.Add(m.Groups[1].Value);
                // A null value binds as DBNull, as RcmStripRevision needs for a missing IFC date.
                for (int i = 0; i < names.Count; i++)
                    command.Parameters.AddWithValue((string)names[i], values[i] ?? DBNull.Value);
                command.ExecuteNonQuery();
            }
        }
        #endregion
    }
}
