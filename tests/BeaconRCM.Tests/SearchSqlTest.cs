/*
 * Checks the exact RCM SQL that the loop, tag and tag-revision search filters build. The listing
 * query excludes deleted states, adds one UPPER(column) LIKE clause per filled field plus the unit
 * number taken from the filter's unit, bounds dates with TO_DATE literals, sorts by the name
 * columns and caps rows at 1000 with ROWNUM. The unit is NameRulesTest's tag unit, given a
 * two-component loop layout.
 */
using System;
using System.Collections.Generic;
using NUnit.Framework;

namespace BeaconRCM
{
    /// <summary>
    /// The RCM queries SearchFilterLoop, SearchFilterTag and SearchFilterTagRevision build from a unit's name components and the filter.
    /// </summary>
    [TestFixture]
    public class SearchSqlTest
    {
        // NameRulesTest's tag components; the loop's are area (2) and "-" loop number (4).
        private static Unit SearchUnit()
        {
            Unit unit = NameRulesTest.TagUnit();
            unit.LoopComponents = new List<NameComponent> {
                NameRulesTest.Component(NameComponent.NameOrder.AreaName, "", 2, NameComponent.NameType.Numeric),
                NameRulesTest.Component(NameComponent.NameOrder.LoopNumber, "-", 4, NameComponent.NameType.Numeric) };
            return unit;
        }

        [Test]
        public void LoopSearchLeavesOutDeletedLoopsAndFiltersByNameAndDate()
        {
            SearchFilterLoop filter = new SearchFilterLoop();
            filter.Unit = SearchUnit();
            filter.AreaName = "10";
            filter.LoopNumber = "00%";
            filter.LastEditStartDate = new DateTime(2020, 1, 2);

            // Only filled fields appear, here area, loop number, unit and then date. The unit
            // clause comes from the Unit's number. Values go in as given, so the % in the loop
            // number acts as a LIKE wildcard, and the double space after LIKE is part of the
            // expected text.
            Assert.AreEqual(
                "select * from (SELECT * FROM Loop WHERE Deleted_State NOT IN ('1', '2', '3')"
                + " AND UPPER(Area) LIKE  '10' AND UPPER(Loop_Num) LIKE  '00%' AND UPPER(Unit) LIKE  '20'"
                + " AND Last_Edit >= TO_DATE (20200102, 'yyyymmdd') ORDER BY Area, Loop_Num) WHERE ROWNUM <= 1000",
                filter.GenerateBeaconSQL());
            // The count query is not capped.
            StringAssert.StartsWith("SELECT Count(*) RecordCount FROM Loop WHERE Deleted_State NOT IN ('1', '2', '3') AND",
                filter.GenerateBeaconSQLTotalRecordCount());
        }

        [Test]
        public void AnEndDateBeforeTodayStillTakesInThatWholeDay()
        {
            SearchFilterLoop filter = new SearchFilterLoop();
            filter.Unit = SearchUnit();
            filter.LastEditEndDate = new DateTime(2020, 1, 2);

            // The end bound becomes midnight of the following day with <=. An edit made during the
            // end day therefore still counts; compared with that day's own midnight, it would fall
            // outside.
            StringAssert.Contains("Last_Edit <= TO_DATE (20200103, 'yyyymmdd')", filter.GenerateBeaconSQL());
        }

        [Test]
        public void TagSearchShowsReusableDeletedTagsOnlyWhenAsked()
        {
            SearchFilterTag filter = new SearchFilterTag();
            filter.Unit = SearchUnit();
            filter.ComponentPrefix = "pt";

            // The tag query lists its excluded states as '3', '2', '1', and the asserted text must
            // match in that order.
            Assert.AreEqual(
                "select * from (SELECT * FROM Tag WHERE Deleted NOT IN ('3', '2', '1')"
                + " AND UPPER(Component_Prefix) LIKE  'pt' AND UPPER(Unit) LIKE  '20'"
                + " ORDER BY Component_Prefix, Tag_Number) WHERE ROWNUM <= 1000",
                filter.GenerateBeaconSQL());

            // includeReuseableDeleted drops '1' from the excluded states, and IncludeAllRecords
            // removes the ROWNUM wrapper, leaving the bare sorted query.
            filter.includeReuseableDeleted = true;
            filter.IncludeAllRecords = true;
            Assert.AreEqual(
                "SELECT * FROM Tag WHERE Deleted NOT IN ('3', '2')"
                + " AND UPPER(Component_Prefix) LIKE  'pt' AND UPPER(Unit) LIKE  '20'"
                + " ORDER BY Component_Prefix, Tag_Number",
                filter.GenerateBeaconSQL());
        }

        [Test]
        public void TagSearchFiltersByTheMelradexProjectTheTagsBelongTo()
        {
            // Tag.MELRADEX_Project_ID holds the MELRADEX project, not the RCM project's id.
            SearchFilterTag filter = new SearchFilterTag();
            filter.Unit = SearchUnit();
            // EngProjectID is set as well, but the asserted clause carries MelradexProjectID's
            // value, 912.
            filter.EngProjectID = 7;
            filter.MelradexProjectID = 912;

            StringAssert.Contains(" AND UPPER(MELRADEX_Project_ID) LIKE  '912'", filter.GenerateBeaconSQL());
        }

        [Test]
        public void TagRevisionSearchFiltersByTheEngineeringProject()
        {
            SearchFilterTagRevision filter = new SearchFilterTagRevision();
            filter.TagID = 5;
            filter.EngProjectID = 7;

            // For tag revisions, the engineering project id is the one filtered, against
            // ENG_PROJ_ID.
            StringAssert.Contains("UPPER(ENG_PROJ_ID) LIKE  '7'", filter.GenerateBeaconSQL());
        }
    }
}
