/*
 * Feeds SQL text that marks outer joins with a trailing "(+)" into the static
 * clsQueryParser.parseQuery and compares the result with hand-written strings that use LEFT or
 * RIGHT OUTER JOIN ... ON in the FROM clause. One further test calls clsQueryParser.sortJoinData
 * on a small list of clsQueryJoinObject entries. Every test builds its own input and reaches
 * clsQueryParser only through static members, so the fixture shares no state between tests and
 * they can run in any order. Some tests assert equality, some only require that parsing does not
 * throw, and several show their strings in a Windows Forms message box. Tests marked Ignore are
 * skipped by NUnit with their stated reason, so their bodies do not run.
 */
using System;
using System.Collections;
using NUnit.Framework;
using System.Windows.Forms;

namespace ValteRen
{
    /// <summary>
    /// The fixture declares no fields, setup or teardown, so each test stands alone. Expected
    /// strings are compared character for character, so every space in them, including doubled
    /// spaces before "and", is part of what a test checks.
    /// </summary>
    [TestFixture]
    public class clsQueryParserTest
    {
        /// <summary>
        /// TestFunction1 covers the shortest path: one table, no WHERE and no "(+)". The expected
        /// text is identical to the input, so any change that re-spaces the SELECT list or alters
        /// quoted identifiers outside a WHERE clause breaks this case first.
        /// </summary>
        [Test]
        public void TestFunction1()
        {

            // A query without a WHERE clause must come back unchanged, including quoted
            // identifiers.
            String queryInput = "SELECT \"COMPONENT\".\"EQUIP_ID\" FROM \"COMPONENT\"";
            String expectedResult = "SELECT \"COMPONENT\".\"EQUIP_ID\" FROM \"COMPONENT\"";

            String output = clsQueryParser.parseQuery(queryInput);
            // NUnit's AreEqual takes the expected value first and the actual value second and
            // labels them that way in its failure message, so keeping this order in new tests
            // keeps failure output readable.
            Assert.AreEqual(expectedResult, output);

        }


        /// <summary>
        /// TestFunction2 traces the two-table case. The only condition is "drawing.plant_id =
        /// plant.plant_id (+)". The marker follows the plant column, so PLANT is the optional side
        /// and DRAWING, the other table, heads the FROM clause. The input FROM list names "PLANT"
        /// first, so the expected text shows that the condition chooses the head, not the FROM-list
        /// order.
        /// </summary>
        [Test]
        public void TestFunction2()
        {

            // The table names are quoted and upper case in the FROM list, while the condition uses
            // bare lower-case names. The expected result therefore requires "DRAWING" to be paired
            // with drawing and "PLANT" with plant regardless of quotes and case, and the quoted
            // spelling is what appears after FROM and JOIN.
            String queryInput = "SELECT DISTINCT \"DRAWING\".\"DWG_NAME\",\"PLANT\".\"PLANT_NAME\" FROM \"PLANT\",\"DRAWING\" WHERE drawing.plant_id = plant.plant_id (+)";
            // A trailing "(+)" marks the optional side: the other table becomes the preserved FROM
            // table and the marked table is joined with LEFT OUTER JOIN, with the condition moved
            // to ON without the marker.
            String expectedResult = "SELECT DISTINCT \"DRAWING\".\"DWG_NAME\",\"PLANT\".\"PLANT_NAME\" FROM \"DRAWING\" LEFT OUTER JOIN \"PLANT\" ON drawing.plant_id = plant.plant_id";

            // Once the only WHERE condition becomes an ON clause nothing is left, so the expected
            // text ends after the ON condition with no WHERE keyword rather than an empty "WHERE".
            String output = clsQueryParser.parseQuery(queryInput);
            Assert.AreEqual(expectedResult, output);

        }

       
        /// <summary>
        /// TestFunction3 holds the case with no marker and a long FROM list: five tables, four join
        /// equalities in parentheses, and one filter wrapped in two pairs of parentheses, followed
        /// by ORDER BY. Nothing moves into ON clauses, so the test isolates the spacing and
        /// parenthesis rules applied to FROM and WHERE.
        /// </summary>
        [Test]
        public void TestFunction3()
        {

            // The SELECT list keeps its runs of spaces after each comma in the expected text, and
            // so does the ORDER BY list; only FROM and WHERE are re-spaced. For example, "FROM
            // \"PLANT\",           \"PLANT_AREA\"" becomes "FROM \"PLANT\",\"PLANT_AREA\"". The
            // long run of spaces before WHERE shrinks to one, while the spaces before FROM are
            // kept as written.
            String queryInput = "SELECT DISTINCT \"ENGINEERING_PROJECT\".\"ENGINEER_NAME\",          \"PLANT\".\"PLANT_NAME\",           \"PLANT_AREA\".\"AREA_NAME\",           \"PLANT_AREA_UNIT\".\"UNIT_NAME\",           \"PLANT_AREA_UNIT\".\"UNIT_NUM\",           \"PLANT_AREA_UNIT\".\"UNIT_ID\",           \"DRAWING\".\"DWG_NAME\",           \"DRAWING\".\"DWG_DESC\",           \"DRAWING\".\"CHG_DATE\",           \"DRAWING\".\"USER_NAME\",           \"DRAWING\".\"DWG_ID\",           \"DRAWING\".\"DWG_TYPE_ID\"           FROM \"PLANT\",           \"PLANT_AREA\",           \"PLANT_AREA_UNIT\",           \"ENGINEERING_PROJECT\",           \"DRAWING\"            WHERE                      ( drawing.area_id = plant_area.area_id) and           ( drawing.plant_id = plant.plant_id) and           ( drawing.unit_id = plant_area_unit.unit_id) and           ( drawing.eng_proj_id = engineering_project.eng_proj_id) and           ( ( \"DRAWING\".\"DWG_TYPE_ID\" = 1 ) ) ORDER BY \"ENGINEERING_PROJECT\".\"ENGINEER_NAME\" ASC,            \"PLANT\".\"PLANT_NAME\" ASC,           \"PLANT_AREA\".\"AREA_NAME\" ASC,           \"PLANT_AREA_UNIT\".\"UNIT_NAME\" ASC,           \"DRAWING\".\"DWG_NAME\" ASC";
            // Without any "(+)" the FROM list is only re-joined with commas and no spaces, and the
            // redundant parentheses around WHERE conditions are dropped, leaving a space before
            // each "and".
            String expectedResult = "SELECT DISTINCT \"ENGINEERING_PROJECT\".\"ENGINEER_NAME\",          \"PLANT\".\"PLANT_NAME\",           \"PLANT_AREA\".\"AREA_NAME\",           \"PLANT_AREA_UNIT\".\"UNIT_NAME\",           \"PLANT_AREA_UNIT\".\"UNIT_NUM\",           \"PLANT_AREA_UNIT\".\"UNIT_ID\",           \"DRAWING\".\"DWG_NAME\",           \"DRAWING\".\"DWG_DESC\",           \"DRAWING\".\"CHG_DATE\",           \"DRAWING\".\"USER_NAME\",           \"DRAWING\".\"DWG_ID\",           \"DRAWING\".\"DWG_TYPE_ID\"           FROM \"PLANT\",\"PLANT_AREA\",\"PLANT_AREA_UNIT\",\"ENGINEERING_PROJECT\",\"DRAWING\" WHERE drawing.area_id = plant_area.area_id  and drawing.plant_id = plant.plant_id  and drawing.unit_id = plant_area_unit.unit_id  and drawing.eng_proj_id = engineering_project.eng_proj_id  and \"DRAWING\".\"DWG_TYPE_ID\" = 1 ORDER BY \"ENGINEERING_PROJECT\".\"ENGINEER_NAME\" ASC,            \"PLANT\".\"PLANT_NAME\" ASC,           \"PLANT_AREA\".\"AREA_NAME\" ASC,           \"PLANT_AREA_UNIT\".\"UNIT_NAME\" ASC,           \"DRAWING\".\"DWG_NAME\" ASC";


            // Tracing "( ( \"DRAWING\".\"DWG_TYPE_ID\" = 1 ) )": both pairs of parentheses go,
            // together with their inner padding, leaving "\"DRAWING\".\"DWG_TYPE_ID\" = 1"
            // followed by a single space and ORDER BY. The five conditions are joined by four "
            // and" connectors, each with two spaces before it because the space left by the
            // removed ")" stays.
            String output = clsQueryParser.parseQuery(queryInput);

            Assert.AreEqual(expectedResult, output);
        }

        /// <summary>
        /// TestFunction5 combines four "(+)" conditions on one preserved table with a trailing
        /// filter that mixes AND, OR, two IN subqueries and tab characters inside those subqueries.
        /// It checks the join rewrite and the subquery rewrite in one pass.
        /// </summary>
        [Test]
        public void TestFunction5()
        {

            // The four marked conditions arrive in the order eng_proj, area, plant, unit, but the
            // expected joins read ENGINEERING_PROJECT, PLANT, PLANT_AREA, PLANT_AREA_UNIT. The
            // optional tables are ordered by name, and PLANT comes before PLANT_AREA because it is
            // a prefix of it. DRAWING heads the FROM clause because it is the unmarked side of all
            // four conditions.
            String queryInput = "SELECT DISTINCT ENGINEERING_PROJECT.ENGINEER_NAME,           PLANT.PLANT_NAME,           PLANT_AREA.AREA_NAME,           PLANT_AREA_UNIT.UNIT_NAME,           PLANT_AREA_UNIT.UNIT_ID,           DRAWING.DWG_NAME,           DRAWING.DWG_DESC,           DRAWING.CHG_DATE,           DRAWING.USER_NAME,           DRAWING.DWG_ID,           DRAWING.DWG_TYPE_ID            FROM PLANT,           PLANT_AREA,           PLANT_AREA_UNIT,           ENGINEERING_PROJECT,           DRAWING             WHERE                      ( drawing.eng_proj_id = engineering_project.eng_proj_id (+)) and           ( drawing.area_id = plant_area.area_id (+)) and           ( drawing.plant_id = plant.plant_id (+)) and           ( drawing.unit_id = plant_area_unit.unit_id (+)) and            ((DRAWING.DWG_TYPE_ID = 1) AND  \t    (DRAWING.DWG_ID IN (SELECT COMPONENT.DWG_ID \t\tFROM COMPONENT, DRAWING \t\tWHERE COMPONENT.DWG_ID = DRAWING.DWG_ID)) OR  \t     (DRAWING.DWG_ID IN (SELECT LOOP.DWG_ID \t\tFROM LOOP, DRAWING \t\tWHERE LOOP.DWG_ID = DRAWING.DWG_ID) ))                ORDER BY             ENGINEERING_PROJECT.ENGINEER_NAME ASC,            PLANT.PLANT_NAME ASC,           PLANT_AREA.AREA_NAME ASC,           PLANT_AREA_UNIT.UNIT_NAME ASC,           DRAWING.DWG_NAME ASC";

            // Subqueries in the WHERE clause are rewritten as well: their SELECT and column text
            // become lower case, FROM and WHERE stay upper case, and tab runs collapse to single
            // spaces.
            String expectedResult = "SELECT DISTINCT ENGINEERING_PROJECT.ENGINEER_NAME,           PLANT.PLANT_NAME,           PLANT_AREA.AREA_NAME,           PLANT_AREA_UNIT.UNIT_NAME,           PLANT_AREA_UNIT.UNIT_ID,           DRAWING.DWG_NAME,           DRAWING.DWG_DESC,           DRAWING.CHG_DATE,           DRAWING.USER_NAME,           DRAWING.DWG_ID,           DRAWING.DWG_TYPE_ID            FROM DRAWING LEFT OUTER JOIN ENGINEERING_PROJECT ON drawing.eng_proj_id = engineering_project.eng_proj_id LEFT OUTER JOIN PLANT ON drawing.plant_id = plant.plant_id LEFT OUTER JOIN PLANT_AREA ON drawing.area_id = plant_area.area_id LEFT OUTER JOIN PLANT_AREA_UNIT ON drawing.unit_id = plant_area_unit.unit_id WHERE DRAWING.DWG_TYPE_ID = 1  and DRAWING.DWG_ID IN (select component.dwg_id FROM component,drawing WHERE component.dwg_id = drawing.dwg_id) OR  DRAWING.DWG_ID IN (select loop.dwg_id FROM loop,drawing WHERE loop.dwg_id = drawing.dwg_id) ORDER BY             ENGINEERING_PROJECT.ENGINEER_NAME ASC,            PLANT.PLANT_NAME ASC,           PLANT_AREA.AREA_NAME ASC,           PLANT_AREA_UNIT.UNIT_NAME ASC,           DRAWING.DWG_NAME ASC";






            // In the subqueries the list "COMPONENT, DRAWING" becomes "component,drawing": the
            // space after the comma is dropped and the names are lower-cased, the same comma rule
            // the outer FROM list follows in TestFunction3. The outer AND before the first IN
            // becomes " and" with two spaces before it. The outer OR stays upper case and has two
            // spaces after it.
            String output = clsQueryParser.parseQuery(queryInput);

            Assert.AreEqual(expectedResult, output);
        }

        /// <summary>
        /// TestFunction6 has the shape of TestFunction5 with six marked conditions, two of them on
        /// drawing.dwg_id. Its filter uses NOT IN subqueries whose own WHERE clauses carry
        /// parentheses.
        /// </summary>
        [Test]
        public void TestFunction6()
        {

            // The marked conditions arrive as area, plant, unit, component, loop, eng_proj. The
            // expected joins read COMPONENT, ENGINEERING_PROJECT, LOOP, PLANT, PLANT_AREA,
            // PLANT_AREA_UNIT, again sorted by optional table name. Two joins use the same column
            // drawing.dwg_id, but they name different tables, so neither gets a generated alias.
            String queryInput = @"SELECT DISTINCT ENGINEERING_PROJECT.ENGINEER_NAME,           PLANT.PLANT_NAME,           PLANT_AREA.AREA_NAME,           PLANT_AREA_UNIT.UNIT_NAME,           PLANT_AREA_UNIT.UNIT_ID,           DRAWING.DWG_NAME,           DRAWING.DWG_DESC,           DRAWING.CHG_DATE,           DRAWING.USER_NAME,           LOOP.LOOP_NAME,           COMPONENT.CMPNT_NAME,           DRAWING.DWG_ID,           DRAWING.DWG_TYPE_ID,           COMPONENT.CMPNT_ID,           LOOP.LOOP_ID           FROM PLANT,           PLANT_AREA,           PLANT_AREA_UNIT,           ENGINEERING_PROJECT,           DRAWING,           COMPONENT,           LOOP            WHERE                      ( drawing.area_id = plant_area.area_id (+)) and           ( drawing.plant_id = plant.plant_id (+)) and           ( drawing.unit_id = plant_area_unit.unit_id (+)) and           ( drawing.dwg_id = component.dwg_id (+)) and           ( drawing.dwg_id = loop.dwg_id (+)) and           ( drawing.eng_proj_id = engineering_project.eng_proj_id (+)) and           ( ( DRAWING.DWG_TYPE_ID = 1 ) AND           ( DRAWING.DWG_ID not in (  SELECT DRAWING.DWG_ID           FROM COMPONENT,           DRAWING           WHERE ( COMPONENT.DWG_ID = DRAWING.DWG_ID )  )) AND           ( DRAWING.DWG_ID not in (  SELECT DRAWING.DWG_ID           FROM LOOP,           DRAWING           WHERE ( LOOP.DWG_ID = DRAWING.DWG_ID )  )) )            ORDER BY ENGINEERING_PROJECT.ENGINEER_NAME ASC, PLANT.PLANT_NAME ASC,           PLANT_AREA.AREA_NAME ASC,           PLANT_AREA_UNIT.UNIT_NAME ASC,           DRAWING.DWG_NAME ASC";



            // The subquery "(  SELECT DRAWING.DWG_ID" becomes "( select drawing.dwg_id": the two
            // leading spaces collapse to one rather than to none, while "(SELECT" in TestFunction5
            // keeps no space. Inside the subquery, "WHERE ( COMPONENT.DWG_ID = DRAWING.DWG_ID )"
            // loses its parentheses and becomes lower case apart from the WHERE keyword. The
            // lower-case "not in" of the outer filter is kept as written.
            String expectedResult = "SELECT DISTINCT ENGINEERING_PROJECT.ENGINEER_NAME,           PLANT.PLANT_NAME,           PLANT_AREA.AREA_NAME,           PLANT_AREA_UNIT.UNIT_NAME,           PLANT_AREA_UNIT.UNIT_ID,           DRAWING.DWG_NAME,           DRAWING.DWG_DESC,           DRAWING.CHG_DATE,           DRAWING.USER_NAME,           LOOP.LOOP_NAME,           COMPONENT.CMPNT_NAME,           DRAWING.DWG_ID,           DRAWING.DWG_TYPE_ID,           COMPONENT.CMPNT_ID,           LOOP.LOOP_ID           FROM DRAWING LEFT OUTER JOIN COMPONENT ON drawing.dwg_id = component.dwg_id LEFT OUTER JOIN ENGINEERING_PROJECT ON drawing.eng_proj_id = engineering_project.eng_proj_id LEFT OUTER JOIN LOOP ON drawing.dwg_id = loop.dwg_id LEFT OUTER JOIN PLANT ON drawing.plant_id = plant.plant_id LEFT OUTER JOIN PLANT_AREA ON drawing.area_id = plant_area.area_id LEFT OUTER JOIN PLANT_AREA_UNIT ON drawing.unit_id = plant_area_unit.unit_id WHERE DRAWING.DWG_TYPE_ID = 1  and DRAWING.DWG_ID not in ( select drawing.dwg_id FROM component,drawing WHERE component.dwg_id = drawing.dwg_id)  and DRAWING.DWG_ID not in ( select drawing.dwg_id FROM loop,drawing WHERE loop.dwg_id = drawing.dwg_id) ORDER BY ENGINEERING_PROJECT.ENGINEER_NAME ASC, PLANT.PLANT_NAME ASC,           PLANT_AREA.AREA_NAME ASC,           PLANT_AREA_UNIT.UNIT_NAME ASC,           DRAWING.DWG_NAME ASC";





            // The trailing ") )" that closes the outer filter group goes with its spaces. The
            // WHERE text therefore ends at the second subquery's closing parenthesis, followed by
            // one space and ORDER BY.
            String output = clsQueryParser.parseQuery(queryInput);

            Assert.AreEqual(expectedResult, output);
        }

        /// <summary>
        /// TestFunction7 has five marked conditions, one written entirely in upper case and
        /// followed by an upper-case AND, and a single plain filter left over.
        /// </summary>
        [Test]
        public void TestFunction7()
        {

            // Five of the six WHERE conditions become ON clauses, so the remaining "( (
            // EQUIPMENT.EQUIP_ID > 0 ) )" is written with no leading "and": the connector that
            // tied it to the last marked condition goes with that condition. The upper-case
            // EQUIP_TYPE_ID condition comes out lower case in its ON clause, as in every other
            // expected ON clause here. The table name after JOIN keeps its FROM-list spelling.
            String queryInput = "SELECT DISTINCT ENGINEERING_PROJECT.ENGINEER_NAME,            PLANT.PLANT_NAME,           PLANT_AREA.AREA_NAME,           PLANT_AREA_UNIT.UNIT_ID,           PLANT_AREA_UNIT.UNIT_NAME,           PLANT_AREA_UNIT.UNIT_NUM,           EQUIPMENT_TYPE.EQUIP_TYPE_DESC,           EQUIPMENT_TYPE.EQUIP_TYPE_NAME,           EQUIPMENT.EQUIP_NAME,           EQUIPMENT.EQUIP_DESC,           EQUIPMENT.CHG_DATE,           EQUIPMENT.USER_NAME,           EQUIPMENT_TYPE.EQUIP_TYPE_ID,           EQUIPMENT.EQUIP_ID            FROM PLANT,           PLANT_AREA,           PLANT_AREA_UNIT,           ENGINEERING_PROJECT,           EQUIPMENT_TYPE,           EQUIPMENT            WHERE            ( equipment.plant_id = plant.plant_id (+)) and           ( equipment.area_id = plant_area.area_id (+)) and           ( equipment.unit_id = plant_area_unit.unit_id (+)) and           ( equipment.eng_proj_id = engineering_project.eng_proj_id (+)) and           (EQUIPMENT.EQUIP_TYPE_ID = EQUIPMENT_TYPE.EQUIP_TYPE_ID (+)) AND           ( ( EQUIPMENT.EQUIP_ID > 0 ) )            ORDER BY  ENGINEERING_PROJECT.ENGINEER_NAME ASC,            PLANT.PLANT_NAME ASC,           PLANT_AREA.AREA_NAME ASC,           PLANT_AREA_UNIT.UNIT_NAME ASC,           EQUIPMENT_TYPE.EQUIP_TYPE_DESC ASC,           EQUIPMENT.EQUIP_NAME ASC";


            // The order of LEFT OUTER JOIN clauses follows the parser's join sort, not the order
            // of conditions in the input, so adding a condition can reorder every join in the
            // expected string.
            String expectedResult = "SELECT DISTINCT ENGINEERING_PROJECT.ENGINEER_NAME,            PLANT.PLANT_NAME,           PLANT_AREA.AREA_NAME,           PLANT_AREA_UNIT.UNIT_ID,           PLANT_AREA_UNIT.UNIT_NAME,           PLANT_AREA_UNIT.UNIT_NUM,           EQUIPMENT_TYPE.EQUIP_TYPE_DESC,           EQUIPMENT_TYPE.EQUIP_TYPE_NAME,           EQUIPMENT.EQUIP_NAME,           EQUIPMENT.EQUIP_DESC,           EQUIPMENT.CHG_DATE,           EQUIPMENT.USER_NAME,           EQUIPMENT_TYPE.EQUIP_TYPE_ID,           EQUIPMENT.EQUIP_ID            FROM EQUIPMENT LEFT OUTER JOIN ENGINEERING_PROJECT ON equipment.eng_proj_id = engineering_project.eng_proj_id LEFT OUTER JOIN EQUIPMENT_TYPE ON equipment.equip_type_id = equipment_type.equip_type_id LEFT OUTER JOIN PLANT ON equipment.plant_id = plant.plant_id LEFT OUTER JOIN PLANT_AREA ON equipment.area_id = plant_area.area_id LEFT OUTER JOIN PLANT_AREA_UNIT ON equipment.unit_id = plant_area_unit.unit_id WHERE EQUIPMENT.EQUIP_ID > 0 ORDER BY  ENGINEERING_PROJECT.ENGINEER_NAME ASC,            PLANT.PLANT_NAME ASC,           PLANT_AREA.AREA_NAME ASC,           PLANT_AREA_UNIT.UNIT_NAME ASC,           EQUIPMENT_TYPE.EQUIP_TYPE_DESC ASC,           EQUIPMENT.EQUIP_NAME ASC";




            // EQUIPMENT_TYPE sorts between ENGINEERING_PROJECT and PLANT, so the join built from
            // the last marked condition in the input is written second in the output.
            String output = clsQueryParser.parseQuery(queryInput);
            Assert.AreEqual(expectedResult, output);
        }

        /// <summary>
        /// TestFunction8 has an outer filter group whose second part is itself a parenthesised OR
        /// of two IN subqueries. The first subquery is closed directly against the connector as
        /// ")OR".
        /// </summary>
        [Test]
        public void TestFunction8()
        {

            // The four marked conditions on EQUIPMENT give the sorted joins ENGINEERING_PROJECT,
            // PLANT, PLANT_AREA, PLANT_AREA_UNIT, the same order TestFunction5 produced for
            // DRAWING. Only spaces separate tokens in this input, so the test does not depend on
            // tab handling.
            String queryInput = @"SELECT DISTINCT ENGINEERING_PROJECT.ENGINEER_NAME,           PLANT.PLANT_NAME,           PLANT_AREA.AREA_NAME,           PLANT_AREA_UNIT.UNIT_NAME,           PLANT_AREA_UNIT.UNIT_ID,           PLANT_AREA_UNIT.UNIT_NUM,           EQUIPMENT.EQUIP_NAME,           EQUIPMENT.EQUIP_DESC,           EQUIPMENT.EQUIP_ID            FROM PLANT,           PLANT_AREA,           PLANT_AREA_UNIT,           ENGINEERING_PROJECT,           EQUIPMENT            WHERE                      ( equipment.plant_id = plant.plant_id (+)) and           ( equipment.area_id = plant_area.area_id (+)) and           ( equipment.unit_id = plant_area_unit.unit_id (+)) and           ( equipment.eng_proj_id = engineering_project.eng_proj_id (+)) and           (EQUIPMENT.EQUIP_ID > 0 AND           (EQUIPMENT.EQUIP_ID in (  SELECT COMPONENT.EQUIP_ID           FROM COMPONENT )OR           EQUIPMENT.EQUIP_ID in ( SELECT LOOP.LOOP_EQUIP_ID FROM LOOP ) ))                       ORDER BY ENGINEERING_PROJECT.ENGINEER_NAME ASC,           PLANT.PLANT_NAME ASC,           PLANT_AREA.AREA_NAME ASC,           PLANT_AREA_UNIT.UNIT_NAME ASC,           EQUIPMENT.EQUIP_NAME ASC";



            // Outer parentheses grouping an OR are dropped and the OR between the two IN tests
            // appears as "and", so the expected text is not logically equal to the input; it
            // records what the parser produces.
            String expectedResult = "SELECT DISTINCT ENGINEERING_PROJECT.ENGINEER_NAME,           PLANT.PLANT_NAME,           PLANT_AREA.AREA_NAME,           PLANT_AREA_UNIT.UNIT_NAME,           PLANT_AREA_UNIT.UNIT_ID,           PLANT_AREA_UNIT.UNIT_NUM,           EQUIPMENT.EQUIP_NAME,           EQUIPMENT.EQUIP_DESC,           EQUIPMENT.EQUIP_ID            FROM EQUIPMENT LEFT OUTER JOIN ENGINEERING_PROJECT ON equipment.eng_proj_id = engineering_project.eng_proj_id LEFT OUTER JOIN PLANT ON equipment.plant_id = plant.plant_id LEFT OUTER JOIN PLANT_AREA ON equipment.area_id = plant_area.area_id LEFT OUTER JOIN PLANT_AREA_UNIT ON equipment.unit_id = plant_area_unit.unit_id WHERE EQUIPMENT.EQUIP_ID > 0  and EQUIPMENT.EQUIP_ID in ( select component.equip_id FROM component)   and EQUIPMENT.EQUIP_ID in ( select loop.loop_equip_id FROM loop) ORDER BY ENGINEERING_PROJECT.ENGINEER_NAME ASC,           PLANT.PLANT_NAME ASC,           PLANT_AREA.AREA_NAME ASC,           PLANT_AREA_UNIT.UNIT_NAME ASC,           EQUIPMENT.EQUIP_NAME ASC";


            // The first subquery "(  SELECT COMPONENT.EQUIP_ID           FROM COMPONENT )OR" comes
            // out as "( select component.equip_id FROM component)   and". The space before its
            // closing parenthesis goes, and three spaces precede the connector that follows it.
            String output = clsQueryParser.parseQuery(queryInput);

            Assert.AreEqual(expectedResult, output);
        }

        /// <summary>
        /// TestFunction10 is the large case: twenty-two FROM entries, two of them aliases of
        /// DRAWING, fifteen marked conditions with the marker on either side, eight unmarked
        /// equalities between tables, and a filter with three IN subqueries. It exercises join
        /// groups, RIGHT OUTER JOIN, generated aliases and the list of leftover tables together.
        /// </summary>
        [Test]
        public void TestFunction10()
        {


            // In this expected FROM clause each group is headed by the table written left of "="
            // in its conditions. The groups follow in name order: COMPONENT,
            // COMPONENT_FUNCTION_TYPE, COMPONENT_MFR, COMPONENT_MOD, DRAWING DRAWING_A,
            // ENGINEERING_PROJECT, LOOP, SPEC_FORM, SPEC_REVISION_STORE. Inside a group the joined
            // tables are also in name order, so the COMPONENT group reads COMPONENT_LOCATION,
            // EQUIPMENT, LINE, SPEC_SHEET_DATA, although the input lists these tables in a
            // different order. Groups are separated by " ,", and the tables without any outer join
            // follow in FROM-list order.
            String queryInput = @"SELECT DISTINCT            ENGINEERING_PROJECT.ENGINEER_NAME,           PLANT.PLANT_NAME,           PLANT_AREA.AREA_NAME,           PLANT_AREA_UNIT.UNIT_NAME,           COMPONENT.CMPNT_NAME,           COMPONENT_HANDLE.CMPNT_HANDLE_NAME,           COMPONENT_LOCATION.CMPNT_LOC_NAME,           COMPONENT_SYS_IO_TYPE.CMPNT_SYS_IO_TYPE_NAME,           COMPONENT_FUNCTION_TYPE.CMPNT_FUNC_TYPE_DESC,           SPEC_FORM.SPEC_FORM_CNUM,           SPEC_FORM.SPEC_NAME,           REVISION.REV_ID,           REVISION.REV_NO,           REVISION.REV_DATE,           REVISION.REV_DESC,           SPEC_REVISION_STORE.DWG_NAME,           DRAWING_B.DWG_NAME,           COMPONENT_MFR.CMPNT_MFR_NAME,           COMPONENT_MOD.CMPNT_MOD_NAME,           COMPONENT.REQ_NO,           COMPONENT.SPEC_CMPNT_PO_NO,           UDF_COMPONENT.UDF_C01,           UDF_COMPONENT.UDF_C02,           UDF_COMPONENT.UDF_C19,           UDF_COMPONENT.UDF_C30,           UDF_COMPONENT.UDF_C101,           UDF_COMPONENT.UDF_C102,           COMPONENT.CMPNT_SERV,           LOOP.LOOP_SERV,           LOOP.LOOP_NAME,           COMPONENT_FUNCTION_TYPE.CMPNT_FUNC_TYPE_NAME,           LINE.LINE_NUM,           EQUIPMENT.EQUIP_NAME,           SPEC_REVISION_STORE.REV_NO,           SPEC_REVISION_STORE.SPEC_FILE_MAIN,           REVISION.REV_UDF_C01,           REVISION.REV_UDF_C02,           DRAWING_A.DWG_ID,           UDF_DRAWING.DWG_UDF_C01,           UDF_DRAWING.DWG_UDF_C02,           UDF_DRAWING.DWG_UDF_C03,           UDF_DRAWING.DWG_UDF_C04,           UDF_DRAWING.DWG_UDF_C05,           ENGINEERING_PROJECT.ENG_PROJ_ID,           LOOP.LOOP_ID,           COMPONENT.CMPNT_ID            FROM COMPONENT,           ENGINEERING_PROJECT,           PLANT_AREA,           PLANT_AREA_UNIT,           SPEC_SHEET_DATA,           SPEC_FORM,           DRAWING DRAWING_A,           REVISION,           COMPONENT_HANDLE,           LOOP,           COMPONENT_SYS_IO_TYPE,           DRAWING DRAWING_B,           PLANT,           SPEC_REVISION_STORE,           UDF_DRAWING,           COMPONENT_LOCATION,           COMPONENT_MFR,           COMPONENT_MOD,           UDF_COMPONENT,           COMPONENT_FUNCTION_TYPE,           EQUIPMENT,           LINE            WHERE                   ( spec_form.spec_form_id (+) = spec_sheet_data.spec_form_id) and           ( component.cmpnt_id = spec_sheet_data.cmpnt_id (+)) and           ( loop.loop_id (+) = component.loop_id) and           ( spec_revision_store.dwg_id (+) = revision.dwg_id) and           ( spec_revision_store.rev_id (+) = revision.rev_id) and           ( component_mfr.cmpnt_mfr_id (+) = component.cmpnt_mfr_id) and           ( component_mod.cmpnt_mod_id (+) = component.cmpnt_mod_id) and           ( component.cmpnt_loc_id = component_location.cmpnt_loc_id (+)) and           ( drawing_a.dwg_id (+) = spec_sheet_data.dwg_id) and           ( drawing_a.dwg_id = revision.dwg_id (+)) and           ( drawing_a.dwg_id = udf_drawing.dwg_id (+)) and           ( component_function_type.cmpnt_func_type_id (+) = component.cmpnt_func_type_id) and           ( component.equip_id = equipment.equip_id (+)) and           ( component.line_id = line.line_id (+)) and           ( engineering_project.eng_proj_id (+) = component.eng_proj_id) and           ( COMPONENT.AREA_ID = PLANT_AREA.AREA_ID ) and           ( COMPONENT.UNIT_ID = PLANT_AREA_UNIT.UNIT_ID ) and           ( COMPONENT.CMPNT_HANDLE_ID = COMPONENT_HANDLE.CMPNT_HANDLE_ID ) and           ( COMPONENT.CMPNT_SYS_IO_TYPE_ID = COMPONENT_SYS_IO_TYPE.CMPNT_SYS_IO_TYPE_ID ) and           ( COMPONENT.DWG_ID = DRAWING_B.DWG_ID ) and           ( COMPONENT.PLANT_ID = PLANT.PLANT_ID ) and           ( COMPONENT.CMPNT_ID = UDF_COMPONENT.CMPNT_ID ) and            ( (COMPONENT_LOCATION.CMPNT_LOC_ID IN           (SELECT COMPONENT_LOCATION.CMPNT_LOC_ID           FROM COMPONENT_LOCATION           WHERE            (COMPONENT_LOCATION.CMPNT_LOC_NAME LIKE '%BMS%') OR           (COMPONENT_LOCATION.CMPNT_LOC_NAME LIKE '%CEMS%') OR           (COMPONENT_LOCATION.CMPNT_LOC_NAME LIKE '%Control Panel%') OR           (COMPONENT_LOCATION.CMPNT_LOC_NAME LIKE '%DCS%') OR           (COMPONENT_LOCATION.CMPNT_LOC_NAME LIKE '%DSC%') OR           (COMPONENT_LOCATION.CMPNT_LOC_NAME LIKE '%FIRE%') OR           (COMPONENT_LOCATION.CMPNT_LOC_NAME LIKE '%MCC%') OR           (COMPONENT_LOCATION.CMPNT_LOC_NAME LIKE '%MMS%') OR           (COMPONENT_LOCATION.CMPNT_LOC_NAME LIKE '%PLC%') OR           (COMPONENT_LOCATION.CMPNT_LOC_NAME LIKE '%SIS%'))) OR            (COMPONENT_HANDLE.CMPNT_HANDLE_ID IN           (SELECT COMPONENT_HANDLE.CMPNT_HANDLE_ID           FROM COMPONENT_HANDLE           WHERE COMPONENT_HANDLE.CMPNT_HANDLE_NAME LIKE '%DEL%')) OR            (COMPONENT_SYS_IO_TYPE.CMPNT_SYS_IO_TYPE_ID IN           (SELECT COMPONENT_SYS_IO_TYPE.CMPNT_SYS_IO_TYPE_ID           FROM COMPONENT_SYS_IO_TYPE           WHERE COMPONENT_SYS_IO_TYPE.CMPNT_SYS_IO_TYPE_NAME LIKE '%SOFT%'))) AND            ( DRAWING_A.REV_ID = REVISION.REV_ID ) AND           ( REVISION.REV_ID > = 0 ) AND           ( SPEC_SHEET_DATA.DWG_ID > 0 )                        ORDER BY ENGINEERING_PROJECT.ENGINEER_NAME ASC,           PLANT.PLANT_NAME ASC,           PLANT_AREA.AREA_NAME ASC,           PLANT_AREA_UNIT.UNIT_NAME ASC,           COMPONENT_HANDLE.CMPNT_HANDLE_NAME ASC,            COMPONENT_LOCATION.CMPNT_LOC_NAME ASC,           COMPONENT.CMPNT_NAME ASC,           REVISION.REV_ID DESC";


            // When a table is the optional side of one join and the preserved side of another, or
            // appears in several join groups, each extra use is given a generated alias of the
            // table name plus "__" and a counter (COMPONENT__1 to COMPONENT__5), and the ON clause
            // uses that alias in lower case. A marker on the left column, as in
            // "loop.loop_id (+) = component.loop_id", makes the left table the optional side, so
            // that join is written as a RIGHT OUTER JOIN.
            String expectedResult = "SELECT DISTINCT            ENGINEERING_PROJECT.ENGINEER_NAME,           PLANT.PLANT_NAME,           PLANT_AREA.AREA_NAME,           PLANT_AREA_UNIT.UNIT_NAME,           COMPONENT.CMPNT_NAME,           COMPONENT_HANDLE.CMPNT_HANDLE_NAME,           COMPONENT_LOCATION.CMPNT_LOC_NAME,           COMPONENT_SYS_IO_TYPE.CMPNT_SYS_IO_TYPE_NAME,           COMPONENT_FUNCTION_TYPE.CMPNT_FUNC_TYPE_DESC,           SPEC_FORM.SPEC_FORM_CNUM,           SPEC_FORM.SPEC_NAME,           REVISION.REV_ID,           REVISION.REV_NO,           REVISION.REV_DATE,           REVISION.REV_DESC,           SPEC_REVISION_STORE.DWG_NAME,           DRAWING_B.DWG_NAME,           COMPONENT_MFR.CMPNT_MFR_NAME,           COMPONENT_MOD.CMPNT_MOD_NAME,           COMPONENT.REQ_NO,           COMPONENT.SPEC_CMPNT_PO_NO,           UDF_COMPONENT.UDF_C01,           UDF_COMPONENT.UDF_C02,           UDF_COMPONENT.UDF_C19,           UDF_COMPONENT.UDF_C30,           UDF_COMPONENT.UDF_C101,           UDF_COMPONENT.UDF_C102,           COMPONENT.CMPNT_SERV,           LOOP.LOOP_SERV,           LOOP.LOOP_NAME,           COMPONENT_FUNCTION_TYPE.CMPNT_FUNC_TYPE_NAME,           LINE.LINE_NUM,           EQUIPMENT.EQUIP_NAME,           SPEC_REVISION_STORE.REV_NO,           SPEC_REVISION_STORE.SPEC_FILE_MAIN,           REVISION.REV_UDF_C01,           REVISION.REV_UDF_C02,           DRAWING_A.DWG_ID,           UDF_DRAWING.DWG_UDF_C01,           UDF_DRAWING.DWG_UDF_C02,           UDF_DRAWING.DWG_UDF_C03,           UDF_DRAWING.DWG_UDF_C04,           UDF_DRAWING.DWG_UDF_C05,           ENGINEERING_PROJECT.ENG_PROJ_ID,           LOOP.LOOP_ID,           COMPONENT.CMPNT_ID            FROM COMPONENT LEFT OUTER JOIN COMPONENT_LOCATION ON component.cmpnt_loc_id = component_location.cmpnt_loc_id LEFT OUTER JOIN EQUIPMENT ON component.equip_id = equipment.equip_id LEFT OUTER JOIN LINE ON component.line_id = line.line_id LEFT OUTER JOIN SPEC_SHEET_DATA ON component.cmpnt_id = spec_sheet_data.cmpnt_id ,COMPONENT_FUNCTION_TYPE RIGHT OUTER JOIN COMPONENT COMPONENT__1 ON component_function_type.cmpnt_func_type_id = component__1.cmpnt_func_type_id ,COMPONENT_MFR RIGHT OUTER JOIN COMPONENT COMPONENT__2 ON component_mfr.cmpnt_mfr_id = component__2.cmpnt_mfr_id ,COMPONENT_MOD RIGHT OUTER JOIN COMPONENT COMPONENT__3 ON component_mod.cmpnt_mod_id = component__3.cmpnt_mod_id ,DRAWING DRAWING_A LEFT OUTER JOIN REVISION ON drawing_a.dwg_id = revision.dwg_id RIGHT OUTER JOIN SPEC_SHEET_DATA SPEC_SHEET_DATA__1 ON drawing_a.dwg_id = spec_sheet_data__1.dwg_id LEFT OUTER JOIN UDF_DRAWING ON drawing_a.dwg_id = udf_drawing.dwg_id ,ENGINEERING_PROJECT RIGHT OUTER JOIN COMPONENT COMPONENT__4 ON engineering_project.eng_proj_id = component__4.eng_proj_id ,LOOP RIGHT OUTER JOIN COMPONENT COMPONENT__5 ON loop.loop_id = component__5.loop_id ,SPEC_FORM RIGHT OUTER JOIN SPEC_SHEET_DATA SPEC_SHEET_DATA__2 ON spec_form.spec_form_id = spec_sheet_data__2.spec_form_id ,SPEC_REVISION_STORE RIGHT OUTER JOIN REVISION REVISION__1 ON spec_revision_store.dwg_id = revision__1.dwg_id RIGHT OUTER JOIN REVISION REVISION__2 ON spec_revision_store.rev_id = revision__2.rev_id ,PLANT_AREA,PLANT_AREA_UNIT,COMPONENT_HANDLE,COMPONENT_SYS_IO_TYPE,DRAWING DRAWING_B,PLANT,UDF_COMPONENT WHERE COMPONENT.AREA_ID = PLANT_AREA.AREA_ID  and COMPONENT.UNIT_ID = PLANT_AREA_UNIT.UNIT_ID  and COMPONENT.CMPNT_HANDLE_ID = COMPONENT_HANDLE.CMPNT_HANDLE_ID  and COMPONENT.CMPNT_SYS_IO_TYPE_ID = COMPONENT_SYS_IO_TYPE.CMPNT_SYS_IO_TYPE_ID  and COMPONENT.DWG_ID = DRAWING_B.DWG_ID  and COMPONENT.PLANT_ID = PLANT.PLANT_ID  and COMPONENT.CMPNT_ID = UDF_COMPONENT.CMPNT_ID  and COMPONENT_LOCATION.CMPNT_LOC_ID IN (select component_location.cmpnt_loc_id FROM component_location WHERE component_location.cmpnt_loc_name like '%bms%' or  component_location.cmpnt_loc_name like '%cems%' or  component_location.cmpnt_loc_name like '%control panel%' or  component_location.cmpnt_loc_name like '%dcs%' or  component_location.cmpnt_loc_name like '%dsc%' or  component_location.cmpnt_loc_name like '%fire%' or  component_location.cmpnt_loc_name like '%mcc%' or  component_location.cmpnt_loc_name like '%mms%' or  component_location.cmpnt_loc_name like '%plc%' or  component_location.cmpnt_loc_name like '%sis%') OR  COMPONENT_HANDLE.CMPNT_HANDLE_ID IN (select component_handle.cmpnt_handle_id FROM component_handle WHERE component_handle.cmpnt_handle_name like '%del%') OR  COMPONENT_SYS_IO_TYPE.CMPNT_SYS_IO_TYPE_ID IN (select component_sys_io_type.cmpnt_sys_io_type_id FROM component_sys_io_type WHERE component_sys_io_type.cmpnt_sys_io_type_name like '%soft%')  and DRAWING_A.REV_ID = REVISION.REV_ID  and REVISION.REV_ID >= 0  and SPEC_SHEET_DATA.DWG_ID > 0 ORDER BY ENGINEERING_PROJECT.ENGINEER_NAME ASC,           PLANT.PLANT_NAME ASC,           PLANT_AREA.AREA_NAME ASC,           PLANT_AREA_UNIT.UNIT_NAME ASC,           COMPONENT_HANDLE.CMPNT_HANDLE_NAME ASC,            COMPONENT_LOCATION.CMPNT_LOC_NAME ASC,           COMPONENT.CMPNT_NAME ASC,           REVISION.REV_ID DESC";



            // Generated alias numbers follow the output group order, not the input order. LOOP's
            // condition comes third in the input, yet its copy of COMPONENT is COMPONENT__5,
            // because the LOOP group is written after the groups for COMPONENT_FUNCTION_TYPE
            // (__1), COMPONENT_MFR (__2), COMPONENT_MOD (__3) and ENGINEERING_PROJECT (__4).
            // SPEC_SHEET_DATA keeps its plain name at its first use in the COMPONENT group and
            // becomes SPEC_SHEET_DATA__1 and __2 in later groups.
            String output = clsQueryParser.parseQuery(queryInput);

            // "REVISION.REV_ID > = 0" in the filter reaches the expected text as ">= 0". Inside
            // the subqueries, LIKE, OR and the quoted patterns are lower-cased, so '%Control
            // Panel%' becomes '%control panel%'. The outer OR between the three IN tests keeps its
            // upper case.
            Assert.AreEqual(expectedResult, output);
        }

        /// <summary>
        /// TestFunction11 reuses the query of TestFunction10 with two of the IN tests turned into
        /// NOT IN. It also adds a NOT IN subquery with fifteen LIKE patterns and compares
        /// REVISION.REV_ID with "= 0".
        /// </summary>
        [Test]
        public void TestFunction11()
        {


            // The expected string writes "NOT IN" as "not IN" and "NOT  in" as "not in": only NOT
            // is lower-cased, and the double space after it collapses. Inside the subqueries
            // "'%I/P%'" is written "'%i/p%'", so the slash passes through the lower-casing
            // unchanged.
            String queryInput = @"SELECT DISTINCT            ENGINEERING_PROJECT.ENGINEER_NAME,           PLANT.PLANT_NAME,           PLANT_AREA.AREA_NAME,           PLANT_AREA_UNIT.UNIT_NAME,           COMPONENT.CMPNT_NAME,           COMPONENT_HANDLE.CMPNT_HANDLE_NAME,           COMPONENT_LOCATION.CMPNT_LOC_NAME,           COMPONENT_SYS_IO_TYPE.CMPNT_SYS_IO_TYPE_NAME,           COMPONENT_FUNCTION_TYPE.CMPNT_FUNC_TYPE_DESC,           SPEC_FORM.SPEC_FORM_CNUM,           SPEC_FORM.SPEC_NAME,           REVISION.REV_ID,           REVISION.REV_NO,           REVISION.REV_DATE,           REVISION.REV_DESC,           SPEC_REVISION_STORE.DWG_NAME,           DRAWING_B.DWG_NAME,           COMPONENT_MFR.CMPNT_MFR_NAME,           COMPONENT_MOD.CMPNT_MOD_NAME,           COMPONENT.REQ_NO,           COMPONENT.SPEC_CMPNT_PO_NO,           UDF_COMPONENT.UDF_C01,           UDF_COMPONENT.UDF_C02,           UDF_COMPONENT.UDF_C19,           UDF_COMPONENT.UDF_C30,           UDF_COMPONENT.UDF_C101,           UDF_COMPONENT.UDF_C102,           COMPONENT.CMPNT_SERV,           LOOP.LOOP_SERV,           LOOP.LOOP_NAME,           COMPONENT_FUNCTION_TYPE.CMPNT_FUNC_TYPE_NAME,           LINE.LINE_NUM,           EQUIPMENT.EQUIP_NAME,           SPEC_REVISION_STORE.REV_NO,           SPEC_REVISION_STORE.SPEC_FILE_MAIN,           REVISION.REV_UDF_C01,           REVISION.REV_UDF_C02,           DRAWING_A.DWG_ID,           UDF_DRAWING.DWG_UDF_C01,           UDF_DRAWING.DWG_UDF_C02,           UDF_DRAWING.DWG_UDF_C03,           UDF_DRAWING.DWG_UDF_C04,           UDF_DRAWING.DWG_UDF_C05,           ENGINEERING_PROJECT.ENG_PROJ_ID,           LOOP.LOOP_ID,           COMPONENT.CMPNT_ID            FROM COMPONENT,           ENGINEERING_PROJECT,           PLANT_AREA,           PLANT_AREA_UNIT,           SPEC_SHEET_DATA,           SPEC_FORM,           DRAWING DRAWING_A,           REVISION,           COMPONENT_HANDLE,           LOOP,           COMPONENT_SYS_IO_TYPE,           DRAWING DRAWING_B,           PLANT,           SPEC_REVISION_STORE,           UDF_DRAWING,           COMPONENT_LOCATION,           COMPONENT_MFR,           COMPONENT_MOD,           UDF_COMPONENT,           COMPONENT_FUNCTION_TYPE,           EQUIPMENT,           LINE            WHERE                   ( spec_form.spec_form_id (+) = spec_sheet_data.spec_form_id) and           ( component.cmpnt_id = spec_sheet_data.cmpnt_id (+)) and           ( loop.loop_id (+) = component.loop_id) and           ( spec_revision_store.dwg_id (+) = revision.dwg_id) and           ( spec_revision_store.rev_id (+) = revision.rev_id) and           ( component_mfr.cmpnt_mfr_id (+) = component.cmpnt_mfr_id) and           ( component_mod.cmpnt_mod_id (+) = component.cmpnt_mod_id) and           ( component.cmpnt_loc_id = component_location.cmpnt_loc_id (+)) and           ( drawing_a.dwg_id (+) = spec_sheet_data.dwg_id) and           ( drawing_a.dwg_id = revision.dwg_id (+)) and           ( drawing_a.dwg_id = udf_drawing.dwg_id (+)) and           ( component_function_type.cmpnt_func_type_id (+) = component.cmpnt_func_type_id) and           ( component.equip_id = equipment.equip_id (+)) and           ( component.line_id = line.line_id (+)) and           ( engineering_project.eng_proj_id (+) = component.eng_proj_id) and           ( COMPONENT.AREA_ID = PLANT_AREA.AREA_ID ) and           ( COMPONENT.UNIT_ID = PLANT_AREA_UNIT.UNIT_ID ) and           ( COMPONENT.CMPNT_HANDLE_ID = COMPONENT_HANDLE.CMPNT_HANDLE_ID ) and           ( COMPONENT.CMPNT_SYS_IO_TYPE_ID = COMPONENT_SYS_IO_TYPE.CMPNT_SYS_IO_TYPE_ID ) and           ( COMPONENT.DWG_ID = DRAWING_B.DWG_ID ) and           ( COMPONENT.PLANT_ID = PLANT.PLANT_ID ) and           ( COMPONENT.CMPNT_ID = UDF_COMPONENT.CMPNT_ID ) and            ( (COMPONENT_LOCATION.CMPNT_LOC_ID IN           (SELECT COMPONENT_LOCATION.CMPNT_LOC_ID           FROM COMPONENT_LOCATION           WHERE            (COMPONENT_LOCATION.CMPNT_LOC_NAME LIKE '%BMS%') OR           (COMPONENT_LOCATION.CMPNT_LOC_NAME LIKE '%CEMS%') OR           (COMPONENT_LOCATION.CMPNT_LOC_NAME LIKE '%Control Panel%') OR           (COMPONENT_LOCATION.CMPNT_LOC_NAME LIKE '%DCS%') OR           (COMPONENT_LOCATION.CMPNT_LOC_NAME LIKE '%DSC%') OR           (COMPONENT_LOCATION.CMPNT_LOC_NAME LIKE '%FIRE%') OR           (COMPONENT_LOCATION.CMPNT_LOC_NAME LIKE '%MCC%') OR           (COMPONENT_LOCATION.CMPNT_LOC_NAME LIKE '%MMS%') OR           (COMPONENT_LOCATION.CMPNT_LOC_NAME LIKE '%PLC%') OR           (COMPONENT_LOCATION.CMPNT_LOC_NAME LIKE '%SIS%'))) OR            (COMPONENT_HANDLE.CMPNT_HANDLE_ID NOT IN           (SELECT COMPONENT_HANDLE.CMPNT_HANDLE_ID           FROM COMPONENT_HANDLE           WHERE COMPONENT_HANDLE.CMPNT_HANDLE_NAME LIKE '%DEL%')) OR            (COMPONENT_SYS_IO_TYPE.CMPNT_SYS_IO_TYPE_ID NOT IN           (SELECT COMPONENT_SYS_IO_TYPE.CMPNT_SYS_IO_TYPE_ID           FROM COMPONENT_SYS_IO_TYPE           WHERE COMPONENT_SYS_IO_TYPE.CMPNT_SYS_IO_TYPE_NAME LIKE '%SOFT%'))) AND            (COMPONENT_FUNCTION_TYPE.CMPNT_FUNC_TYPE_ID NOT  in           (  SELECT COMPONENT_FUNCTION_TYPE.CMPNT_FUNC_TYPE_ID           FROM COMPONENT_FUNCTION_TYPE           WHERE ( COMPONENT_FUNCTION_TYPE.CMPNT_FUNC_TYPE_DESC  like '%ALARM%' ) OR           ( COMPONENT_FUNCTION_TYPE.CMPNT_FUNC_TYPE_DESC like '%CONTACT%' ) OR           ( COMPONENT_FUNCTION_TYPE.CMPNT_FUNC_TYPE_DESC like '%DCS%' ) OR           ( COMPONENT_FUNCTION_TYPE.CMPNT_FUNC_TYPE_DESC like '%FREQ%' ) OR           ( COMPONENT_FUNCTION_TYPE.CMPNT_FUNC_TYPE_DESC like '%I/P%' ) OR           ( COMPONENT_FUNCTION_TYPE.CMPNT_FUNC_TYPE_DESC like '%MCC%' ) OR           ( COMPONENT_FUNCTION_TYPE.CMPNT_FUNC_TYPE_DESC like '%MULTILIN%' ) OR           ( COMPONENT_FUNCTION_TYPE.CMPNT_FUNC_TYPE_DESC like '%PLC%' ) OR           ( COMPONENT_FUNCTION_TYPE.CMPNT_FUNC_TYPE_DESC like '%POSITIONER%' ) OR           ( COMPONENT_FUNCTION_TYPE.CMPNT_FUNC_TYPE_DESC like '%POWER%' ) OR           ( COMPONENT_FUNCTION_TYPE.CMPNT_FUNC_TYPE_DESC like '%PUSHBUTTON%' ) OR           ( COMPONENT_FUNCTION_TYPE.CMPNT_FUNC_TYPE_DESC like '%PWR%' ) OR           ( COMPONENT_FUNCTION_TYPE.CMPNT_FUNC_TYPE_DESC like '%RELAY%' ) OR           ( COMPONENT_FUNCTION_TYPE.CMPNT_FUNC_TYPE_DESC like '%VOLUME BOTTLE%' ) OR           ( COMPONENT_FUNCTION_TYPE.CMPNT_FUNC_TYPE_DESC like '%TOTALIZ%' )  )AND                      ( DRAWING_A.REV_ID = REVISION.REV_ID ) AND           ( REVISION.REV_ID = 0 ) AND           ( SPEC_SHEET_DATA.DWG_ID > 0 ) )            ORDER BY ENGINEERING_PROJECT.ENGINEER_NAME ASC,           PLANT.PLANT_NAME ASC,           PLANT_AREA.AREA_NAME ASC,           PLANT_AREA_UNIT.UNIT_NAME ASC,           COMPONENT_HANDLE.CMPNT_HANDLE_NAME ASC,            COMPONENT_LOCATION.CMPNT_LOC_NAME ASC,           COMPONENT.CMPNT_NAME ASC,           REVISION.REV_ID DESC";



            // The generated aliases here carry two spaces between the table and the alias, unlike
            // TestFunction10; this string is never compared against the output.
            String expectedResult = "SELECT DISTINCT            ENGINEERING_PROJECT.ENGINEER_NAME,           PLANT.PLANT_NAME,           PLANT_AREA.AREA_NAME,           PLANT_AREA_UNIT.UNIT_NAME,           COMPONENT.CMPNT_NAME,           COMPONENT_HANDLE.CMPNT_HANDLE_NAME,           COMPONENT_LOCATION.CMPNT_LOC_NAME,           COMPONENT_SYS_IO_TYPE.CMPNT_SYS_IO_TYPE_NAME,           COMPONENT_FUNCTION_TYPE.CMPNT_FUNC_TYPE_DESC,           SPEC_FORM.SPEC_FORM_CNUM,           SPEC_FORM.SPEC_NAME,           REVISION.REV_ID,           REVISION.REV_NO,           REVISION.REV_DATE,           REVISION.REV_DESC,           SPEC_REVISION_STORE.DWG_NAME,           DRAWING_B.DWG_NAME,           COMPONENT_MFR.CMPNT_MFR_NAME,           COMPONENT_MOD.CMPNT_MOD_NAME,           COMPONENT.REQ_NO,           COMPONENT.SPEC_CMPNT_PO_NO,           UDF_COMPONENT.UDF_C01,           UDF_COMPONENT.UDF_C02,           UDF_COMPONENT.UDF_C19,           UDF_COMPONENT.UDF_C30,           UDF_COMPONENT.UDF_C101,           UDF_COMPONENT.UDF_C102,           COMPONENT.CMPNT_SERV,           LOOP.LOOP_SERV,           LOOP.LOOP_NAME,           COMPONENT_FUNCTION_TYPE.CMPNT_FUNC_TYPE_NAME,           LINE.LINE_NUM,           EQUIPMENT.EQUIP_NAME,           SPEC_REVISION_STORE.REV_NO,           SPEC_REVISION_STORE.SPEC_FILE_MAIN,           REVISION.REV_UDF_C01,           REVISION.REV_UDF_C02,           DRAWING_A.DWG_ID,           UDF_DRAWING.DWG_UDF_C01,           UDF_DRAWING.DWG_UDF_C02,           UDF_DRAWING.DWG_UDF_C03,           UDF_DRAWING.DWG_UDF_C04,           UDF_DRAWING.DWG_UDF_C05,           ENGINEERING_PROJECT.ENG_PROJ_ID,           LOOP.LOOP_ID,           COMPONENT.CMPNT_ID            FROM COMPONENT LEFT OUTER JOIN LINE ON component.line_id = line.line_id LEFT OUTER JOIN EQUIPMENT ON component.equip_id = equipment.equip_id LEFT OUTER JOIN COMPONENT_LOCATION ON component.cmpnt_loc_id = component_location.cmpnt_loc_id LEFT OUTER JOIN SPEC_SHEET_DATA ON component.cmpnt_id = spec_sheet_data.cmpnt_id ,COMPONENT_FUNCTION_TYPE LEFT OUTER JOIN COMPONENT  COMPONENT__1 ON component_function_type.cmpnt_func_type_id = component__1.cmpnt_func_type_id ,COMPONENT_MFR LEFT OUTER JOIN COMPONENT  COMPONENT__2 ON component_mfr.cmpnt_mfr_id = component__2.cmpnt_mfr_id ,COMPONENT_MOD LEFT OUTER JOIN COMPONENT  COMPONENT__3 ON component_mod.cmpnt_mod_id = component__3.cmpnt_mod_id ,DRAWING DRAWING_A LEFT OUTER JOIN REVISION ON drawing_a.dwg_id = revision.dwg_id LEFT OUTER JOIN SPEC_SHEET_DATA  SPEC_SHEET_DATA__1 ON drawing_a.dwg_id = spec_sheet_data__1.dwg_id LEFT OUTER JOIN UDF_DRAWING ON drawing_a.dwg_id = udf_drawing.dwg_id ,ENGINEERING_PROJECT LEFT OUTER JOIN COMPONENT  COMPONENT__4 ON engineering_project.eng_proj_id = component__4.eng_proj_id ,LOOP LEFT OUTER JOIN COMPONENT  COMPONENT__5 ON loop.loop_id = component__5.loop_id ,SPEC_FORM LEFT OUTER JOIN SPEC_SHEET_DATA  SPEC_SHEET_DATA__2 ON spec_form.spec_form_id = spec_sheet_data__2.spec_form_id ,SPEC_REVISION_STORE LEFT OUTER JOIN REVISION  REVISION__1 ON spec_revision_store.dwg_id = revision__1.dwg_id LEFT OUTER JOIN REVISION  REVISION__2 ON spec_revision_store.rev_id = revision__2.rev_id ,PLANT_AREA,PLANT_AREA_UNIT,COMPONENT_HANDLE,COMPONENT_SYS_IO_TYPE,DRAWING DRAWING_B,PLANT,UDF_COMPONENT WHERE COMPONENT.AREA_ID = PLANT_AREA.AREA_ID  and COMPONENT.UNIT_ID = PLANT_AREA_UNIT.UNIT_ID  and COMPONENT.CMPNT_HANDLE_ID = COMPONENT_HANDLE.CMPNT_HANDLE_ID  and COMPONENT.CMPNT_SYS_IO_TYPE_ID = COMPONENT_SYS_IO_TYPE.CMPNT_SYS_IO_TYPE_ID  and COMPONENT.DWG_ID = DRAWING_B.DWG_ID  and COMPONENT.PLANT_ID = PLANT.PLANT_ID  and COMPONENT.CMPNT_ID = UDF_COMPONENT.CMPNT_ID  and COMPONENT_LOCATION.CMPNT_LOC_ID IN (select component_location.cmpnt_loc_id FROM component_location WHERE component_location.cmpnt_loc_name like '%bms%' or  component_location.cmpnt_loc_name like '%cems%' or  component_location.cmpnt_loc_name like '%control panel%' or  component_location.cmpnt_loc_name like '%dcs%' or  component_location.cmpnt_loc_name like '%dsc%' or  component_location.cmpnt_loc_name like '%fire%' or  component_location.cmpnt_loc_name like '%mcc%' or  component_location.cmpnt_loc_name like '%mms%' or  component_location.cmpnt_loc_name like '%plc%' or  component_location.cmpnt_loc_name like '%sis%') OR  COMPONENT_HANDLE.CMPNT_HANDLE_ID not IN (select component_handle.cmpnt_handle_id FROM component_handle WHERE component_handle.cmpnt_handle_name like '%del%') OR  COMPONENT_SYS_IO_TYPE.CMPNT_SYS_IO_TYPE_ID not IN (select component_sys_io_type.cmpnt_sys_io_type_id FROM component_sys_io_type WHERE component_sys_io_type.cmpnt_sys_io_type_name like '%soft%')  and COMPONENT_FUNCTION_TYPE.CMPNT_FUNC_TYPE_ID not in ( select component_function_type.cmpnt_func_type_id FROM component_function_type WHERE component_function_type.cmpnt_func_type_desc like '%alarm%' or  component_function_type.cmpnt_func_type_desc like '%contact%' or  component_function_type.cmpnt_func_type_desc like '%dcs%' or  component_function_type.cmpnt_func_type_desc like '%freq%' or  component_function_type.cmpnt_func_type_desc like '%i/p%' or  component_function_type.cmpnt_func_type_desc like '%mcc%' or  component_function_type.cmpnt_func_type_desc like '%multilin%' or  component_function_type.cmpnt_func_type_desc like '%plc%' or  component_function_type.cmpnt_func_type_desc like '%positioner%' or  component_function_type.cmpnt_func_type_desc like '%power%' or  component_function_type.cmpnt_func_type_desc like '%pushbutton%' or  component_function_type.cmpnt_func_type_desc like '%pwr%' or  component_function_type.cmpnt_func_type_desc like '%relay%' or  component_function_type.cmpnt_func_type_desc like '%volume bottle%' or  component_function_type.cmpnt_func_type_desc like '%totaliz%')  and DRAWING_A.REV_ID = REVISION.REV_ID  and REVISION.REV_ID = 0  and SPEC_SHEET_DATA.DWG_ID > 0 ORDER BY ENGINEERING_PROJECT.ENGINEER_NAME ASC,           PLANT.PLANT_NAME ASC,           PLANT_AREA.AREA_NAME ASC,           PLANT_AREA_UNIT.UNIT_NAME ASC,           COMPONENT_HANDLE.CMPNT_HANDLE_NAME ASC,            COMPONENT_LOCATION.CMPNT_LOC_NAME ASC,           COMPONENT.CMPNT_NAME ASC,           REVISION.REV_ID DESC";







            // The output is computed but not asserted, so this test passes as long as parseQuery
            // does not throw.
            String output = clsQueryParser.parseQuery(queryInput);

        }


        /// <summary>
        /// TestFunction13 has nine marked conditions on LINE, one of them written with the marker
        /// directly after the column. It also has a column alias containing "&amp;&amp;" in the
        /// SELECT list, tab characters between conditions, and no DISTINCT after SELECT.
        /// </summary>
        [Test]
        public void TestFunction13()
        {

            // The SELECT list, including "as P&&ID", reaches the output as written.
            // "(LINE.PIPE_CLASS_ID  =PIPE_CLASS.PIPE_CLASS_ID (+))" has two spaces before "=" and
            // none after it, and its ON clause comes out as "line.pipe_class_id =
            // pipe_class.pipe_class_id", with one space on each side.
            String queryInput = "SELECT            ENGINEERING_PROJECT.ENGINEER_NAME,           PLANT.PLANT_NAME,           PLANT_AREA.AREA_NAME,           PLANT_AREA_UNIT.UNIT_ID,           PLANT_AREA_UNIT.UNIT_NAME,           PLANT_AREA_UNIT.UNIT_NUM,           LINE_TYPE.LINE_TYPE_DESC,           LINE_TYPE.LINE_TYPE_NAME,           LINE.LINE_NUM,           PIPE_CLASS.PIPE_CLASS_NAME,           PIPE_CLASS.PIPE_CLASS_DESC,            LINE.STREAM_NUM,            LINE.ANSI_DIN,            LINE.LINE_SIZE,           LINE.LINE_UOM,           PIPE_STANDARD.NORMAL_SIZE,           LINE.LINE_SCHED,          PIPE_STANDARD.PIPE_SCHEDULE,          PIPE_MATERIAL.PIPE_MAT_NAME,           DRAWING.DWG_NAME as P&&ID,           LINE.CHG_DATE,           LINE.USER_NAME,           LINE.LINE_ID,           LINE_TYPE.LINE_TYPE_ID,          PIPE_CLASS.PIPE_CLASS_ID,           PIPE_MATERIAL.PIPE_ORIF_MAT_ID,           PIPE_STANDARD.PIPE_STD_ID             FROM PLANT,           PLANT_AREA,           PLANT_AREA_UNIT,           ENGINEERING_PROJECT,           LINE_TYPE,           LINE,           PIPE_CLASS,           PIPE_MATERIAL,           PIPE_STANDARD,           DRAWING             WHERE                      ( line.eng_proj_id = engineering_project.eng_proj_id (+)) and           ( line.plant_id = plant.plant_id (+)) and           ( line.area_id = plant_area.area_id (+)) and           ( line.unit_id = plant_area_unit.unit_id (+)) and  \t\t(LINE.LINE_TYPE_ID = LINE_TYPE.LINE_TYPE_ID(+)) AND            (LINE.PIPE_CLASS_ID  =PIPE_CLASS.PIPE_CLASS_ID (+)) AND            (LINE.PIPE_ORIF_MAT_ID = PIPE_MATERIAL.PIPE_ORIF_MAT_ID (+)) AND \t\t(LINE.PIPE_STD_ID = PIPE_STANDARD.PIPE_STD_ID (+)) AND \t\t(LINE.DWG_ID = DRAWING.DWG_ID (+)) AND           ( ( LINE.LINE_ID > 0 ) )   ORDER BY ENGINEERING_PROJECT.ENGINEER_NAME ASC,            PLANT.PLANT_NAME ASC,           PLANT_AREA.AREA_NAME ASC,           PLANT_AREA_UNIT.UNIT_NAME ASC,           LINE_TYPE.LINE_TYPE_NAME ASC,           LINE.LINE_NUM ASC";





            // "(+)" written with no space before it, as in LINE_TYPE_ID(+), is recognised the same
            // as the spaced form.
            String expectedResult = "SELECT            ENGINEERING_PROJECT.ENGINEER_NAME,           PLANT.PLANT_NAME,           PLANT_AREA.AREA_NAME,           PLANT_AREA_UNIT.UNIT_ID,           PLANT_AREA_UNIT.UNIT_NAME,           PLANT_AREA_UNIT.UNIT_NUM,           LINE_TYPE.LINE_TYPE_DESC,           LINE_TYPE.LINE_TYPE_NAME,           LINE.LINE_NUM,           PIPE_CLASS.PIPE_CLASS_NAME,           PIPE_CLASS.PIPE_CLASS_DESC,            LINE.STREAM_NUM,            LINE.ANSI_DIN,            LINE.LINE_SIZE,           LINE.LINE_UOM,           PIPE_STANDARD.NORMAL_SIZE,           LINE.LINE_SCHED,          PIPE_STANDARD.PIPE_SCHEDULE,          PIPE_MATERIAL.PIPE_MAT_NAME,           DRAWING.DWG_NAME as P&&ID,           LINE.CHG_DATE,           LINE.USER_NAME,           LINE.LINE_ID,           LINE_TYPE.LINE_TYPE_ID,          PIPE_CLASS.PIPE_CLASS_ID,           PIPE_MATERIAL.PIPE_ORIF_MAT_ID,           PIPE_STANDARD.PIPE_STD_ID             FROM LINE LEFT OUTER JOIN DRAWING ON line.dwg_id = drawing.dwg_id LEFT OUTER JOIN ENGINEERING_PROJECT ON line.eng_proj_id = engineering_project.eng_proj_id LEFT OUTER JOIN LINE_TYPE ON line.line_type_id = line_type.line_type_id LEFT OUTER JOIN PIPE_CLASS ON line.pipe_class_id = pipe_class.pipe_class_id LEFT OUTER JOIN PIPE_MATERIAL ON line.pipe_orif_mat_id = pipe_material.pipe_orif_mat_id LEFT OUTER JOIN PIPE_STANDARD ON line.pipe_std_id = pipe_standard.pipe_std_id LEFT OUTER JOIN PLANT ON line.plant_id = plant.plant_id LEFT OUTER JOIN PLANT_AREA ON line.area_id = plant_area.area_id LEFT OUTER JOIN PLANT_AREA_UNIT ON line.unit_id = plant_area_unit.unit_id WHERE LINE.LINE_ID > 0 ORDER BY ENGINEERING_PROJECT.ENGINEER_NAME ASC,            PLANT.PLANT_NAME ASC,           PLANT_AREA.AREA_NAME ASC,           PLANT_AREA_UNIT.UNIT_NAME ASC,           LINE_TYPE.LINE_TYPE_NAME ASC,           LINE.LINE_NUM ASC";



            // The nine joins follow the name order DRAWING, ENGINEERING_PROJECT, LINE_TYPE,
            // PIPE_CLASS, PIPE_MATERIAL, PIPE_STANDARD, PLANT, PLANT_AREA, PLANT_AREA_UNIT. They
            // are sorted by table, not by column: PLANT_AREA joins on area_id, which would sort
            // first among the columns, yet it comes after PLANT. DRAWING, from the last marked
            // condition, comes first.
            String output = clsQueryParser.parseQuery(queryInput);

            Assert.AreEqual(expectedResult, output);
        }

        /// <summary>
        /// TestFunction14 has no ORDER BY, so its WHERE text runs to the end of the statement. It
        /// has one unmarked equality that names a table used by no join.
        /// </summary>
        [Test]
        public void TestFunction14()
        {
            // COMPONENT appears only in the unmarked condition, so it is listed after the
            // COMPONENT_FUNCTION_TYPE group. PLANT and PROCESS_FUNCTION are not listed again
            // there, because their joins already bring them in. The surviving condition keeps the
            // lower case it was written in, and its closing parenthesis at the end of the string
            // is dropped.
            String queryInput = "SELECT PLANT.PLANT_NAME,           COMPONENT_FUNCTION_TYPE.CMPNT_FUNC_TYPE_NAME,           COMPONENT_FUNCTION_TYPE.CMPNT_FUNC_TYPE_DESC,           PROCESS_FUNCTION.PROC_FUNC_NAME,           COMPONENT_FUNCTION_TYPE.USER_NAME,           COMPONENT_FUNCTION_TYPE.CHG_DATE,           COMPONENT_FUNCTION_TYPE.CMPNT_FUNC_TYPE_ID,           PROCESS_FUNCTION.PROC_FUNC_ID,           PLANT.PLANT_ID,           COMPONENT.CMPNT_ID,           COMPONENT.CMPNT_NAME            FROM COMPONENT_FUNCTION_TYPE,           PLANT,           PROCESS_FUNCTION,           COMPONENT            WHERE            ( component_function_type.plant_id = plant.plant_id (+)) and           ( component_function_type.proc_func_id = process_function.proc_func_id (+)) and            ( component_function_type.cmpnt_func_type_id = component.cmpnt_func_type_id)";


            // A plain equality between two tables is kept in WHERE, and the table it adds
            // (COMPONENT) is appended after the join group with a leading comma.
            String expectedResult = "SELECT PLANT.PLANT_NAME,           COMPONENT_FUNCTION_TYPE.CMPNT_FUNC_TYPE_NAME,           COMPONENT_FUNCTION_TYPE.CMPNT_FUNC_TYPE_DESC,           PROCESS_FUNCTION.PROC_FUNC_NAME,           COMPONENT_FUNCTION_TYPE.USER_NAME,           COMPONENT_FUNCTION_TYPE.CHG_DATE,           COMPONENT_FUNCTION_TYPE.CMPNT_FUNC_TYPE_ID,           PROCESS_FUNCTION.PROC_FUNC_ID,           PLANT.PLANT_ID,           COMPONENT.CMPNT_ID,           COMPONENT.CMPNT_NAME            FROM COMPONENT_FUNCTION_TYPE LEFT OUTER JOIN PLANT ON component_function_type.plant_id = plant.plant_id LEFT OUTER JOIN PROCESS_FUNCTION ON component_function_type.proc_func_id = process_function.proc_func_id ,COMPONENT WHERE component_function_type.cmpnt_func_type_id = component.cmpnt_func_type_id";






            // Two marked conditions and one plain condition give exactly one group, one leftover
            // table and one WHERE condition, so the expected text contains no " and" connector at
            // all.
            String output = clsQueryParser.parseQuery(queryInput);

            Assert.AreEqual(expectedResult, output);
        }

        /// <summary>
        /// TestFunction15 places a derived table, with its own "(+)" conditions and GROUP BY,
        /// inside the FROM list. It also converts to_char and has block comments after two of the
        /// outer conditions.
        /// </summary>
        [Test]
        public void TestFunction15()
        {
            // The derived table is rewritten on its own terms. Its three marked conditions become
            // joins headed by component_function_type, in the name order component, plant,
            // process_function. Its WHERE keyword disappears because no condition is left, and
            // "group by" becomes "GROUP BY" after two spaces. Its "from" becomes "FROM", and its
            // select list has each run of spaces collapsed to one, unlike the outer SELECT list.
            String queryInput = @"SELECT PLANT.PLANT_NAME,           COMPONENT_FUNCTION_TYPE.CMPNT_FUNC_TYPE_NAME,           COMPONENT_FUNCTION_TYPE.CMPNT_FUNC_TYPE_DESC,           PROCESS_FUNCTION.PROC_FUNC_NAME,           COMPONENT_FUNCTION_TYPE.USER_NAME,           COMPONENT_FUNCTION_TYPE.CHG_DATE,           COMPONENT_FUNCTION_TYPE.CMPNT_FUNC_TYPE_ID,           PROCESS_FUNCTION.PROC_FUNC_ID,           PLANT.PLANT_ID,           to_char(component_counter.component_count) as component_count            FROM COMPONENT_FUNCTION_TYPE,           PLANT,           PROCESS_FUNCTION,           (select           component_function_type.cmpnt_func_type_id           ,plant.plant_id           ,process_function.proc_func_id           ,count(*) as component_count           from           component_function_type           ,plant           ,process_function           ,component           where           component_function_type.plant_id = plant.plant_id (+)           and component_function_type.proc_func_id = process_function.proc_func_id (+)           and component_function_type.cmpnt_func_type_id = component.cmpnt_func_type_id (+)           group by           component_function_type.cmpnt_func_type_id           ,plant.plant_id           ,process_function.proc_func_id           ) component_counter            WHERE           component_function_type.cmpnt_func_type_id = component_counter.cmpnt_func_type_id           and component_function_type.plant_id = component_counter.plant_id           and component_function_type.proc_func_id = component_counter.proc_func_id           and component_counter.plant_id = plant.plant_id (+) /* ( component_function_type.plant_id = plant.plant_id (+)) and */           and component_counter.proc_func_id = process_function.proc_func_id (+) /* ( component_function_type.proc_func_id = process_function.proc_func_id (+)) and */";


            // In the outer query, the two marked conditions name component_counter on the left.
            // The derived table therefore heads the only join group and moves to the front of
            // FROM, while COMPONENT_FUNCTION_TYPE, first in the input FROM list, is appended after
            // the group. "to_char(component_counter.component_count)" appears as "cast
            // (component_counter.component_count as char)". Each block comment is gone from the
            // expected text, together with the marked condition it followed.
            String expectedResult = "SELECT PLANT.PLANT_NAME,           COMPONENT_FUNCTION_TYPE.CMPNT_FUNC_TYPE_NAME,           COMPONENT_FUNCTION_TYPE.CMPNT_FUNC_TYPE_DESC,           PROCESS_FUNCTION.PROC_FUNC_NAME,           COMPONENT_FUNCTION_TYPE.USER_NAME,           COMPONENT_FUNCTION_TYPE.CHG_DATE,           COMPONENT_FUNCTION_TYPE.CMPNT_FUNC_TYPE_ID,           PROCESS_FUNCTION.PROC_FUNC_ID,           PLANT.PLANT_ID,           cast (component_counter.component_count as char) as component_count            FROM (select component_function_type.cmpnt_func_type_id ,plant.plant_id ,process_function.proc_func_id ,count(*) as component_count FROM component_function_type LEFT OUTER JOIN component ON component_function_type.cmpnt_func_type_id = component.cmpnt_func_type_id LEFT OUTER JOIN plant ON component_function_type.plant_id = plant.plant_id LEFT OUTER JOIN process_function ON component_function_type.proc_func_id = process_function.proc_func_id  GROUP BY component_function_type.cmpnt_func_type_id ,plant.plant_id ,process_function.proc_func_id) component_counter LEFT OUTER JOIN PLANT ON component_counter.plant_id = plant.plant_id LEFT OUTER JOIN PROCESS_FUNCTION ON component_counter.proc_func_id = process_function.proc_func_id ,COMPONENT_FUNCTION_TYPE WHERE component_function_type.cmpnt_func_type_id = component_counter.cmpnt_func_type_id  and component_function_type.plant_id = component_counter.plant_id  and component_function_type.proc_func_id = component_counter.proc_func_id";






            // The three unmarked conditions compare component_function_type with
            // component_counter. They stay in WHERE in input order, joined by " and" with two
            // spaces before each connector.
            String output = clsQueryParser.parseQuery(queryInput);

            Assert.AreEqual(expectedResult, output);
        }

        /// <summary>
        /// TestFunction16 joins five tables to COMPONENT, one of them SPEC_SHEET_DATA, and uses two
        /// aliases of PROCESS_FUNCTION that appear only in unmarked conditions.
        /// </summary>
        [Test]
        public void TestFunction16()
        {

            // SPEC_SHEET_DATA is both joined to COMPONENT and named in unmarked conditions, yet it
            // is not appended again after the group. PROCESS_FUNCTION PROCESS_FUNCTION_A and
            // PROCESS_FUNCTION PROCESS_FUNCTION_B are appended with their aliases kept. The "<>"
            // comparison passes through unchanged, and the doubly parenthesised last filter is
            // flattened into two conditions joined by " and".
            String queryInput = "SELECT DISTINCT ENGINEERING_PROJECT.ENGINEER_NAME,           PLANT.PLANT_NAME,           PLANT_AREA.AREA_NAME,           PLANT_AREA_UNIT.UNIT_NAME,           PLANT_AREA_UNIT.UNIT_ID,           PLANT_AREA_UNIT.UNIT_NUM,           COMPONENT.CMPNT_NAME,           COMPONENT_FUNCTION_TYPE.CMPNT_FUNC_TYPE_NAME,           COMPONENT_FUNCTION_TYPE.CMPNT_FUNC_TYPE_DESC,           PROCESS_FUNCTION_A.PROC_FUNC_NAME,           PROCESS_FUNCTION_A.PROC_FUNC_ID,           SPEC_FORM.SPEC_FORM_CNUM,           SPEC_FORM.SPEC_NAME,           PROCESS_FUNCTION_B.PROC_FUNC_NAME,           PROCESS_FUNCTION_B.PROC_FUNC_ID,           COMPONENT.CMPNT_ID           FROM PLANT,           PLANT_AREA,           PLANT_AREA_UNIT,           ENGINEERING_PROJECT,           COMPONENT,           COMPONENT_FUNCTION_TYPE,           PROCESS_FUNCTION PROCESS_FUNCTION_A,           SPEC_SHEET_DATA,           SPEC_FORM,           PROCESS_FUNCTION PROCESS_FUNCTION_B            WHERE                      ( component.eng_proj_id = engineering_project.eng_proj_id (+)) and           ( component.plant_id = plant.plant_id (+)) and           ( component.area_id = plant_area.area_id (+)) and           ( component.unit_id = plant_area_unit.unit_id (+)) and            ( COMPONENT.CMPNT_ID = SPEC_SHEET_DATA.CMPNT_ID (+)) and            ( COMPONENT_FUNCTION_TYPE.CMPNT_FUNC_TYPE_ID = COMPONENT.CMPNT_FUNC_TYPE_ID ) and            ( PROCESS_FUNCTION_A.PROC_FUNC_ID = COMPONENT_FUNCTION_TYPE.PROC_FUNC_ID ) and            ( SPEC_FORM.SPEC_FORM_ID = SPEC_SHEET_DATA.SPEC_FORM_ID ) and           ( SPEC_FORM.PROC_FUNC_ID = PROCESS_FUNCTION_B.PROC_FUNC_ID ) and           ( ( SPEC_SHEET_DATA.SPEC_FORM_ID > 0 ) AND           ( COMPONENT_FUNCTION_TYPE.PROC_FUNC_ID <> SPEC_FORM.PROC_FUNC_ID ) )            ORDER BY ENGINEERING_PROJECT.ENGINEER_NAME ASC,           PLANT.PLANT_NAME ASC,           PLANT_AREA.AREA_NAME ASC,           PLANT_AREA_UNIT.UNIT_NAME ASC,           COMPONENT.CMPNT_NAME ASC";


            // Inner-join conditions stay in WHERE in their original order, while the tables they
            // mention are listed after the join group in FROM-list order.
            String expectedResult = "SELECT DISTINCT ENGINEERING_PROJECT.ENGINEER_NAME,           PLANT.PLANT_NAME,           PLANT_AREA.AREA_NAME,           PLANT_AREA_UNIT.UNIT_NAME,           PLANT_AREA_UNIT.UNIT_ID,           PLANT_AREA_UNIT.UNIT_NUM,           COMPONENT.CMPNT_NAME,           COMPONENT_FUNCTION_TYPE.CMPNT_FUNC_TYPE_NAME,           COMPONENT_FUNCTION_TYPE.CMPNT_FUNC_TYPE_DESC,           PROCESS_FUNCTION_A.PROC_FUNC_NAME,           PROCESS_FUNCTION_A.PROC_FUNC_ID,           SPEC_FORM.SPEC_FORM_CNUM,           SPEC_FORM.SPEC_NAME,           PROCESS_FUNCTION_B.PROC_FUNC_NAME,           PROCESS_FUNCTION_B.PROC_FUNC_ID,           COMPONENT.CMPNT_ID           FROM COMPONENT LEFT OUTER JOIN ENGINEERING_PROJECT ON component.eng_proj_id = engineering_project.eng_proj_id LEFT OUTER JOIN PLANT ON component.plant_id = plant.plant_id LEFT OUTER JOIN PLANT_AREA ON component.area_id = plant_area.area_id LEFT OUTER JOIN PLANT_AREA_UNIT ON component.unit_id = plant_area_unit.unit_id LEFT OUTER JOIN SPEC_SHEET_DATA ON component.cmpnt_id = spec_sheet_data.cmpnt_id ,COMPONENT_FUNCTION_TYPE,PROCESS_FUNCTION PROCESS_FUNCTION_A,SPEC_FORM,PROCESS_FUNCTION PROCESS_FUNCTION_B WHERE COMPONENT_FUNCTION_TYPE.CMPNT_FUNC_TYPE_ID = COMPONENT.CMPNT_FUNC_TYPE_ID  and PROCESS_FUNCTION_A.PROC_FUNC_ID = COMPONENT_FUNCTION_TYPE.PROC_FUNC_ID  and SPEC_FORM.SPEC_FORM_ID = SPEC_SHEET_DATA.SPEC_FORM_ID  and SPEC_FORM.PROC_FUNC_ID = PROCESS_FUNCTION_B.PROC_FUNC_ID  and SPEC_SHEET_DATA.SPEC_FORM_ID > 0  and COMPONENT_FUNCTION_TYPE.PROC_FUNC_ID <> SPEC_FORM.PROC_FUNC_ID ORDER BY ENGINEERING_PROJECT.ENGINEER_NAME ASC,           PLANT.PLANT_NAME ASC,           PLANT_AREA.AREA_NAME ASC,           PLANT_AREA_UNIT.UNIT_NAME ASC,           COMPONENT.CMPNT_NAME ASC";


            // The five joins read ENGINEERING_PROJECT, PLANT, PLANT_AREA, PLANT_AREA_UNIT,
            // SPEC_SHEET_DATA. The upper-case "COMPONENT.CMPNT_ID = SPEC_SHEET_DATA.CMPNT_ID (+)"
            // is lower-cased in its ON clause, while the upper-case unmarked conditions keep their
            // case in WHERE.
            String output = clsQueryParser.parseQuery(queryInput);

            Assert.AreEqual(expectedResult, output);
        }

        /// <summary>
        /// TestFunction17 joins two SELECT statements with UNION. Each has the same FROM list and
        /// the same four marked conditions, and the statement ends with a positional ORDER BY.
        /// </summary>
        [Test]
        public void TestFunction17()
        {



            // The two halves differ only in the table their IN subquery reads: COMPONENT in the
            // first half and LOOP in the second. The ORDER BY after the second half refers to
            // column positions 1, 2, 3, 4 and 6 rather than to names.
            String queryInput = "SELECT DISTINCT ENGINEERING_PROJECT.ENGINEER_NAME,           PLANT.PLANT_NAME,            PLANT_AREA.AREA_NAME,            PLANT_AREA_UNIT.UNIT_NAME,              PLANT_AREA_UNIT.UNIT_ID,            DRAWING.DWG_NAME,               DRAWING.DWG_DESC,             DRAWING.CHG_DATE,               DRAWING.USER_NAME,              DRAWING.DWG_ID,              DRAWING.DWG_TYPE_ID               FROM PLANT,              PLANT_AREA,             PLANT_AREA_UNIT,            ENGINEERING_PROJECT,              DRAWING              WHERE                       ( drawing.eng_proj_id = engineering_project.eng_proj_id (+)) and           ( drawing.plant_id = plant.plant_id (+)) and             ( drawing.area_id = plant_area.area_id (+)) and             ( drawing.unit_id = plant_area_unit.unit_id (+)) and            ((DRAWING.DWG_TYPE_ID = 1) AND          (DRAWING.DWG_ID IN (SELECT COMPONENT.DWG_ID FROM COMPONENT, DRAWING WHERE COMPONENT.DWG_ID = DRAWING.DWG_ID)))                UNION SELECT DISTINCT ENGINEERING_PROJECT.ENGINEER_NAME,           PLANT.PLANT_NAME,            PLANT_AREA.AREA_NAME,            PLANT_AREA_UNIT.UNIT_NAME,              PLANT_AREA_UNIT.UNIT_ID,            DRAWING.DWG_NAME,               DRAWING.DWG_DESC,             DRAWING.CHG_DATE,               DRAWING.USER_NAME,              DRAWING.DWG_ID,              DRAWING.DWG_TYPE_ID               FROM PLANT,              PLANT_AREA,             PLANT_AREA_UNIT,            ENGINEERING_PROJECT,              DRAWING               WHERE                       ( drawing.eng_proj_id = engineering_project.eng_proj_id (+)) and           ( drawing.plant_id = plant.plant_id (+)) and             ( drawing.area_id = plant_area.area_id (+)) and             ( drawing.unit_id = plant_area_unit.unit_id (+)) and            ((DRAWING.DWG_TYPE_ID = 1) AND          (DRAWING.DWG_ID IN (SELECT LOOP.DWG_ID FROM LOOP, DRAWING WHERE LOOP.DWG_ID = DRAWING.DWG_ID)))            ORDER BY 1,2,3,4,6";


            // A query with UNION has no expected result; only the absence of an exception is
            // checked.
            String output = clsQueryParser.parseQuery(queryInput);

        }

        /// <summary>
        /// TestFunction18 mixes marked conditions and unparenthesised unmarked conditions with an
        /// IN subquery that selects from a derived table built on another derived table.
        /// </summary>
        [Test]
        public void TestFunction18()
        {
            // The select list includes bare columns such as CMPNT_FUNC_TYPE_NAME with no table
            // prefix. The IN subquery nests three SELECT levels: the innermost joins COMPONENT to
            // SPEC_SHEET_DATA, the middle one groups by CMPNT_ID and is aliased
            // COUNT_SPEC_COMPONENT, and the outermost filters on COUNT_CMPNT > 1. TestFunction23
            // runs the same outer query with that subquery reduced to one level.
            String queryInput = "SELECT             ENGINEERING_PROJECT.ENGINEER_NAME,            PLANT.PLANT_NAME,           PLANT_AREA.AREA_NAME,           PLANT_AREA_UNIT.UNIT_NAME,           PLANT_AREA_UNIT.UNIT_NUM,                COMPONENT.CMPNT_NAME,               CMPNT_FUNC_TYPE_NAME,               CMPNT_FUNC_TYPE_DESC,              PROCESS_CONDITION.CASE_NAME,              PROCESS_CONDITION.CASE_DESC,              PROCESS_CONDITION.CASE_ID,              SPEC_SHEET_DATA.SPEC_FORM_ID,                           SPEC_FORM.SPEC_NAME,              SPEC_FORM.SPEC_DESC,               SPEC_FORM.SPEC_FORM_CNUM,               DRAWING.DWG_NAME,                SPEC_SHEET_DATA.DWG_ID,               COMPONENT.CMPNT_ID,               COMPONENT.CMPNT_FUNC_TYPE_ID  FROM             ENGINEERING_PROJECT,            PLANT,           PLANT_AREA,           PLANT_AREA_UNIT,             COMPONENT,            COMPONENT_FUNCTION_TYPE,            SPEC_SHEET_DATA,             SPEC_FORM,           DRAWING,           PROCESS_CONDITION   WHERE                       ( component.eng_proj_id = engineering_project.eng_proj_id (+)) and           ( component.plant_id = plant.plant_id (+)) and           ( component.area_id = plant_area.area_id (+)) and           ( component.unit_id = plant_area_unit.unit_id (+)) and            ( COMPONENT.DWG_ID = DRAWING.DWG_ID ) and            COMPONENT.CMPNT_FUNC_TYPE_ID = COMPONENT_FUNCTION_TYPE.CMPNT_FUNC_TYPE_ID AND            COMPONENT.CMPNT_ID = SPEC_SHEET_DATA.CMPNT_ID AND            SPEC_SHEET_DATA.SPEC_FORM_ID = SPEC_FORM.SPEC_FORM_ID AND            SPEC_SHEET_DATA.CASE_ID = PROCESS_CONDITION.CASE_ID AND            COMPONENT.CMPNT_ID IN  (SELECT           CMPNT_ID FROM           ( SELECT CMPNT_ID, COUNT(*) AS COUNT_CMPNT           FROM           ( SELECT COMPONENT.CMPNT_ID             FROM              COMPONENT,               SPEC_SHEET_DATA            WHERE               COMPONENT.CMPNT_ID = SPEC_SHEET_DATA.CMPNT_ID )               GROUP BY CMPNT_ID )            COUNT_SPEC_COMPONENT           WHERE           COUNT_CMPNT > 1)  ORDER BY             ENGINEERING_PROJECT.ENGINEER_NAME ASC,           PLANT.PLANT_NAME ASC,           PLANT_AREA.AREA_NAME ASC,           PLANT_AREA_UNIT.UNIT_NAME ASC,             COMPONENT.CMPNT_NAME ASC,            SPEC_SHEET_DATA.SPEC_FORM_ID DESC,            COMPONENT.CMPNT_ID ASC";



            // An empty expected string is compared only where an assertion follows; tests with an
            // empty expectation and an assertion fail whenever the parser returns text.
            String expectedResult = "";

            String output = clsQueryParser.parseQuery(queryInput);



            // A message box blocks the test run until dismissed, so these tests need an
            // interactive session; this one has no assertion and only displays the output.
            MessageBox.Show("expectedResult:" + expectedResult + "\noutput:" + output);


        }



        /// <summary>
        /// TestFunction23 is the query of TestFunction18 with its IN subquery written as a single
        /// "select distinct" over two tables, and here the output is asserted.
        /// </summary>
        [Test]
        public void TestFunction23()
        {

            // The four marked conditions give one COMPONENT group. The five tables named only by
            // unmarked conditions follow it in FROM-list order: COMPONENT_FUNCTION_TYPE,
            // SPEC_SHEET_DATA, SPEC_FORM, DRAWING, PROCESS_CONDITION. Conditions written without
            // parentheses and followed by an upper-case AND come out the same as parenthesised
            // ones: " and" with two spaces before it.
            String queryInput2 = @"SELECT             ENGINEERING_PROJECT.ENGINEER_NAME,            PLANT.PLANT_NAME,           PLANT_AREA.AREA_NAME,           PLANT_AREA_UNIT.UNIT_NAME,           PLANT_AREA_UNIT.UNIT_NUM,                COMPONENT.CMPNT_NAME,               CMPNT_FUNC_TYPE_NAME,               CMPNT_FUNC_TYPE_DESC,              PROCESS_CONDITION.CASE_NAME,              PROCESS_CONDITION.CASE_DESC,              PROCESS_CONDITION.CASE_ID,              SPEC_SHEET_DATA.SPEC_FORM_ID,                           SPEC_FORM.SPEC_NAME,              SPEC_FORM.SPEC_DESC,               SPEC_FORM.SPEC_FORM_CNUM,               DRAWING.DWG_NAME,                SPEC_SHEET_DATA.DWG_ID,               COMPONENT.CMPNT_ID,               COMPONENT.CMPNT_FUNC_TYPE_ID  FROM             ENGINEERING_PROJECT,            PLANT,           PLANT_AREA,           PLANT_AREA_UNIT,             COMPONENT,            COMPONENT_FUNCTION_TYPE,            SPEC_SHEET_DATA,             SPEC_FORM,           DRAWING,           PROCESS_CONDITION   WHERE                       ( component.eng_proj_id = engineering_project.eng_proj_id (+)) and           ( component.plant_id = plant.plant_id (+)) and           ( component.area_id = plant_area.area_id (+)) and           ( component.unit_id = plant_area_unit.unit_id (+)) and            ( COMPONENT.DWG_ID = DRAWING.DWG_ID ) and            COMPONENT.CMPNT_FUNC_TYPE_ID = COMPONENT_FUNCTION_TYPE.CMPNT_FUNC_TYPE_ID AND            COMPONENT.CMPNT_ID = SPEC_SHEET_DATA.CMPNT_ID AND            SPEC_SHEET_DATA.SPEC_FORM_ID = SPEC_FORM.SPEC_FORM_ID AND            SPEC_SHEET_DATA.CASE_ID = PROCESS_CONDITION.CASE_ID AND            COMPONENT.CMPNT_ID IN  (select distinct component.cmpnt_id  FROM component,spec_sheet_data  WHERE component.cmpnt_id = spec_sheet_data.cmpnt_id)  ORDER BY             ENGINEERING_PROJECT.ENGINEER_NAME ASC,           PLANT.PLANT_NAME ASC,           PLANT_AREA.AREA_NAME ASC,           PLANT_AREA_UNIT.UNIT_NAME ASC,             COMPONENT.CMPNT_NAME ASC,            SPEC_SHEET_DATA.SPEC_FORM_ID DESC,            COMPONENT.CMPNT_ID ASC";



            // This input already contains a subquery in the rewritten form, so the test also
            // checks that lower-case subquery text passes through with only spacing changes.
            String expectedResult2 = "SELECT             ENGINEERING_PROJECT.ENGINEER_NAME,            PLANT.PLANT_NAME,           PLANT_AREA.AREA_NAME,           PLANT_AREA_UNIT.UNIT_NAME,           PLANT_AREA_UNIT.UNIT_NUM,                COMPONENT.CMPNT_NAME,               CMPNT_FUNC_TYPE_NAME,               CMPNT_FUNC_TYPE_DESC,              PROCESS_CONDITION.CASE_NAME,              PROCESS_CONDITION.CASE_DESC,              PROCESS_CONDITION.CASE_ID,              SPEC_SHEET_DATA.SPEC_FORM_ID,                           SPEC_FORM.SPEC_NAME,              SPEC_FORM.SPEC_DESC,               SPEC_FORM.SPEC_FORM_CNUM,               DRAWING.DWG_NAME,                SPEC_SHEET_DATA.DWG_ID,               COMPONENT.CMPNT_ID,               COMPONENT.CMPNT_FUNC_TYPE_ID  FROM COMPONENT LEFT OUTER JOIN ENGINEERING_PROJECT ON component.eng_proj_id = engineering_project.eng_proj_id LEFT OUTER JOIN PLANT ON component.plant_id = plant.plant_id LEFT OUTER JOIN PLANT_AREA ON component.area_id = plant_area.area_id LEFT OUTER JOIN PLANT_AREA_UNIT ON component.unit_id = plant_area_unit.unit_id ,COMPONENT_FUNCTION_TYPE,SPEC_SHEET_DATA,SPEC_FORM,DRAWING,PROCESS_CONDITION WHERE COMPONENT.DWG_ID = DRAWING.DWG_ID  and COMPONENT.CMPNT_FUNC_TYPE_ID = COMPONENT_FUNCTION_TYPE.CMPNT_FUNC_TYPE_ID  and COMPONENT.CMPNT_ID = SPEC_SHEET_DATA.CMPNT_ID  and SPEC_SHEET_DATA.SPEC_FORM_ID = SPEC_FORM.SPEC_FORM_ID  and SPEC_SHEET_DATA.CASE_ID = PROCESS_CONDITION.CASE_ID  and COMPONENT.CMPNT_ID IN (select distinct component.cmpnt_id FROM component,spec_sheet_data WHERE component.cmpnt_id = spec_sheet_data.cmpnt_id) ORDER BY             ENGINEERING_PROJECT.ENGINEER_NAME ASC,           PLANT.PLANT_NAME ASC,           PLANT_AREA.AREA_NAME ASC,           PLANT_AREA_UNIT.UNIT_NAME ASC,             COMPONENT.CMPNT_NAME ASC,            SPEC_SHEET_DATA.SPEC_FORM_ID DESC,            COMPONENT.CMPNT_ID ASC";



            // In the subquery, "cmpnt_id  FROM" becomes "cmpnt_id FROM" and "spec_sheet_data
            // WHERE" becomes "spec_sheet_data WHERE". The double space in "IN  (select" also
            // shrinks, giving "IN (select". The lower-case "distinct" is kept.
            String output2 = clsQueryParser.parseQuery(queryInput2);

            Assert.AreEqual(expectedResult2, output2);
        }

        /// <summary>
        /// Because of the Ignore attribute, NUnit reports TestFunction24 as ignored with this
        /// reason and runs none of its body, so neither the message box nor the assertion executes.
        /// Every marked condition in its input names the preserved table on the left, including the
        /// pair that joins revision to spec_revision_store on two columns.
        /// </summary>
        [Ignore("The parser drops the parentheses round the WHERE's OR group, writes the outer join on two columns as two copies of SPEC_REVISION_STORE, each joined on one, and lower-cases the LIKE patterns, so its output changes what the query selects; this text keeps the query's meaning.")]
        [Test]
        public void TestFunction24()
        {

            // Since every marker here is on the right, the expected FROM clause has no RIGHT OUTER
            // JOIN. COMPONENT heads one group of sixteen joins in name order, with DRAWING
            // DRAWING_B placed under D between COMPONENT_SYS_IO_TYPE and ENGINEERING_PROJECT.
            // DRAWING DRAWING_A heads a second group, and SPEC_FORM is the only table left over.
            String queryInput = "SELECT DISTINCT            ENGINEERING_PROJECT.ENGINEER_NAME,           PLANT.PLANT_NAME,           PLANT_AREA.AREA_NAME,           PLANT_AREA_UNIT.UNIT_NAME,           COMPONENT.CMPNT_NAME,           COMPONENT_HANDLE.CMPNT_HANDLE_NAME,           COMPONENT_LOCATION.CMPNT_LOC_NAME,           COMPONENT_SYS_IO_TYPE.CMPNT_SYS_IO_TYPE_NAME,           COMPONENT_FUNCTION_TYPE.CMPNT_FUNC_TYPE_DESC,           SPEC_FORM.SPEC_FORM_CNUM,           SPEC_FORM.SPEC_NAME,           REVISION.REV_ID,           REVISION.REV_NO,           REVISION.REV_DATE,           REVISION.REV_DESC,           SPEC_REVISION_STORE.DWG_NAME,           DRAWING_B.DWG_NAME,           COMPONENT_MFR.CMPNT_MFR_NAME,           COMPONENT_MOD.CMPNT_MOD_NAME,           COMPONENT.REQ_NO,           COMPONENT.SPEC_CMPNT_PO_NO,           UDF_COMPONENT.UDF_C01,           UDF_COMPONENT.UDF_C02,           UDF_COMPONENT.UDF_C19,           UDF_COMPONENT.UDF_C30,           UDF_COMPONENT.UDF_C101,           UDF_COMPONENT.UDF_C102,           COMPONENT.CMPNT_SERV,           LOOP.LOOP_SERV,           LOOP.LOOP_NAME,           COMPONENT_FUNCTION_TYPE.CMPNT_FUNC_TYPE_NAME,           LINE.LINE_NUM,           EQUIPMENT.EQUIP_NAME,           SPEC_REVISION_STORE.REV_NO,           SPEC_REVISION_STORE.SPEC_FILE_MAIN,           REVISION.REV_UDF_C01,           REVISION.REV_UDF_C02,           DRAWING_A.DWG_ID,           UDF_DRAWING.DWG_UDF_C01,           UDF_DRAWING.DWG_UDF_C02,           UDF_DRAWING.DWG_UDF_C03,           UDF_DRAWING.DWG_UDF_C04,           UDF_DRAWING.DWG_UDF_C05,           ENGINEERING_PROJECT.ENG_PROJ_ID,           LOOP.LOOP_ID,           COMPONENT.CMPNT_ID            FROM COMPONENT,           ENGINEERING_PROJECT,           PLANT_AREA,           PLANT_AREA_UNIT,           SPEC_SHEET_DATA,           SPEC_FORM,           DRAWING DRAWING_A,           REVISION,           COMPONENT_HANDLE,           LOOP,           COMPONENT_SYS_IO_TYPE,           DRAWING DRAWING_B,           PLANT,           SPEC_REVISION_STORE,           UDF_DRAWING,           COMPONENT_LOCATION,           COMPONENT_MFR,           COMPONENT_MOD,           UDF_COMPONENT,           COMPONENT_FUNCTION_TYPE,           EQUIPMENT,           LINE            WHERE                      ( component.eng_proj_id = engineering_project.eng_proj_id (+)) and           ( component.plant_id = plant.plant_id (+)) and           ( component.area_id = plant_area.area_id (+)) and           ( component.unit_id = plant_area_unit.unit_id (+)) and            ( component.cmpnt_mfr_id = component_mfr.cmpnt_mfr_id (+)) and           ( component.cmpnt_mod_id = component_mod.cmpnt_mod_id (+)) and           ( component.cmpnt_loc_id = component_location.cmpnt_loc_id (+)) and                      ( COMPONENT.CMPNT_HANDLE_ID = COMPONENT_HANDLE.CMPNT_HANDLE_ID (+) ) and           ( COMPONENT.CMPNT_SYS_IO_TYPE_ID = COMPONENT_SYS_IO_TYPE.CMPNT_SYS_IO_TYPE_ID (+) ) and           ( COMPONENT.DWG_ID = DRAWING_B.DWG_ID (+) ) and           ( COMPONENT.CMPNT_ID = UDF_COMPONENT.CMPNT_ID (+)) and                      ( component.equip_id = equipment.equip_id (+)) and           ( component.line_id = line.line_id (+)) and            ( component.cmpnt_func_type_id = component_function_type.cmpnt_func_type_id (+)) and           ( component.loop_id = loop.loop_id (+)) and            ( component.cmpnt_id = spec_sheet_data.cmpnt_id (+)) and           ( spec_sheet_data.spec_form_id = spec_form.spec_form_id) and           ( spec_sheet_data.dwg_id = drawing_a.dwg_id) and           ( drawing_a.dwg_id = udf_drawing.dwg_id (+)) and           ( drawing_a.dwg_id = revision.dwg_id (+)) and            ( revision.dwg_id = spec_revision_store.dwg_id (+)) and           ( revision.rev_id = spec_revision_store.rev_id (+)) and            ( (COMPONENT_LOCATION.CMPNT_LOC_ID IN                     (SELECT COMPONENT_LOCATION.CMPNT_LOC_ID           FROM COMPONENT_LOCATION           WHERE            (COMPONENT_LOCATION.CMPNT_LOC_NAME LIKE '%BMS%') OR           (COMPONENT_LOCATION.CMPNT_LOC_NAME LIKE '%CEMS%') OR           (COMPONENT_LOCATION.CMPNT_LOC_NAME LIKE '%Control Panel%') OR           (COMPONENT_LOCATION.CMPNT_LOC_NAME LIKE '%DCS%') OR           (COMPONENT_LOCATION.CMPNT_LOC_NAME LIKE '%DSC%') OR           (COMPONENT_LOCATION.CMPNT_LOC_NAME LIKE '%FIRE%') OR           (COMPONENT_LOCATION.CMPNT_LOC_NAME LIKE '%MCC%') OR           (COMPONENT_LOCATION.CMPNT_LOC_NAME LIKE '%MMS%') OR           (COMPONENT_LOCATION.CMPNT_LOC_NAME LIKE '%PLC%') OR           (COMPONENT_LOCATION.CMPNT_LOC_NAME LIKE '%SIS%'))) OR            (COMPONENT_HANDLE.CMPNT_HANDLE_ID IN           (SELECT COMPONENT_HANDLE.CMPNT_HANDLE_ID           FROM COMPONENT_HANDLE           WHERE COMPONENT_HANDLE.CMPNT_HANDLE_NAME LIKE '%DEL%')) OR            (COMPONENT_SYS_IO_TYPE.CMPNT_SYS_IO_TYPE_ID IN           (SELECT COMPONENT_SYS_IO_TYPE.CMPNT_SYS_IO_TYPE_ID           FROM COMPONENT_SYS_IO_TYPE           WHERE COMPONENT_SYS_IO_TYPE.CMPNT_SYS_IO_TYPE_NAME LIKE '%SOFT%'))) AND            ( DRAWING_A.REV_ID = REVISION.REV_ID ) AND           ( REVISION.REV_ID > = 0 ) AND           ( SPEC_SHEET_DATA.DWG_ID > 0 )                        ORDER BY ENGINEERING_PROJECT.ENGINEER_NAME ASC,           PLANT.PLANT_NAME ASC,           PLANT_AREA.AREA_NAME ASC,           PLANT_AREA_UNIT.UNIT_NAME ASC,           COMPONENT_HANDLE.CMPNT_HANDLE_NAME ASC,            COMPONENT_LOCATION.CMPNT_LOC_NAME ASC,           COMPONENT.CMPNT_NAME ASC,           REVISION.REV_ID DESC";



            // Each join group starts from the table on the preserved side; groups are separated by
            // a comma, and tables with no outer join are appended after the last group.
            String expectedResult = "SELECT DISTINCT            ENGINEERING_PROJECT.ENGINEER_NAME,           PLANT.PLANT_NAME,           PLANT_AREA.AREA_NAME,           PLANT_AREA_UNIT.UNIT_NAME,           COMPONENT.CMPNT_NAME,           COMPONENT_HANDLE.CMPNT_HANDLE_NAME,           COMPONENT_LOCATION.CMPNT_LOC_NAME,           COMPONENT_SYS_IO_TYPE.CMPNT_SYS_IO_TYPE_NAME,           COMPONENT_FUNCTION_TYPE.CMPNT_FUNC_TYPE_DESC,           SPEC_FORM.SPEC_FORM_CNUM,           SPEC_FORM.SPEC_NAME,           REVISION.REV_ID,           REVISION.REV_NO,           REVISION.REV_DATE,           REVISION.REV_DESC,           SPEC_REVISION_STORE.DWG_NAME,           DRAWING_B.DWG_NAME,           COMPONENT_MFR.CMPNT_MFR_NAME,           COMPONENT_MOD.CMPNT_MOD_NAME,           COMPONENT.REQ_NO,           COMPONENT.SPEC_CMPNT_PO_NO,           UDF_COMPONENT.UDF_C01,           UDF_COMPONENT.UDF_C02,           UDF_COMPONENT.UDF_C19,           UDF_COMPONENT.UDF_C30,           UDF_COMPONENT.UDF_C101,           UDF_COMPONENT.UDF_C102,           COMPONENT.CMPNT_SERV,           LOOP.LOOP_SERV,           LOOP.LOOP_NAME,           COMPONENT_FUNCTION_TYPE.CMPNT_FUNC_TYPE_NAME,           LINE.LINE_NUM,           EQUIPMENT.EQUIP_NAME,           SPEC_REVISION_STORE.REV_NO,           SPEC_REVISION_STORE.SPEC_FILE_MAIN,           REVISION.REV_UDF_C01,           REVISION.REV_UDF_C02,           DRAWING_A.DWG_ID,           UDF_DRAWING.DWG_UDF_C01,           UDF_DRAWING.DWG_UDF_C02,           UDF_DRAWING.DWG_UDF_C03,           UDF_DRAWING.DWG_UDF_C04,           UDF_DRAWING.DWG_UDF_C05,           ENGINEERING_PROJECT.ENG_PROJ_ID,           LOOP.LOOP_ID,           COMPONENT.CMPNT_ID            FROM COMPONENT LEFT OUTER JOIN COMPONENT_FUNCTION_TYPE ON component.cmpnt_func_type_id = component_function_type.cmpnt_func_type_id LEFT OUTER JOIN COMPONENT_HANDLE ON component.cmpnt_handle_id = component_handle.cmpnt_handle_id LEFT OUTER JOIN COMPONENT_LOCATION ON component.cmpnt_loc_id = component_location.cmpnt_loc_id LEFT OUTER JOIN COMPONENT_MFR ON component.cmpnt_mfr_id = component_mfr.cmpnt_mfr_id LEFT OUTER JOIN COMPONENT_MOD ON component.cmpnt_mod_id = component_mod.cmpnt_mod_id LEFT OUTER JOIN COMPONENT_SYS_IO_TYPE ON component.cmpnt_sys_io_type_id = component_sys_io_type.cmpnt_sys_io_type_id LEFT OUTER JOIN DRAWING DRAWING_B ON component.dwg_id = drawing_b.dwg_id LEFT OUTER JOIN ENGINEERING_PROJECT ON component.eng_proj_id = engineering_project.eng_proj_id LEFT OUTER JOIN EQUIPMENT ON component.equip_id = equipment.equip_id LEFT OUTER JOIN LINE ON component.line_id = line.line_id LEFT OUTER JOIN LOOP ON component.loop_id = loop.loop_id LEFT OUTER JOIN PLANT ON component.plant_id = plant.plant_id LEFT OUTER JOIN PLANT_AREA ON component.area_id = plant_area.area_id LEFT OUTER JOIN PLANT_AREA_UNIT ON component.unit_id = plant_area_unit.unit_id LEFT OUTER JOIN SPEC_SHEET_DATA ON component.cmpnt_id = spec_sheet_data.cmpnt_id LEFT OUTER JOIN UDF_COMPONENT ON component.cmpnt_id = udf_component.cmpnt_id ,DRAWING DRAWING_A LEFT OUTER JOIN REVISION ON drawing_a.dwg_id = revision.dwg_id LEFT OUTER JOIN UDF_DRAWING ON drawing_a.dwg_id = udf_drawing.dwg_id LEFT OUTER JOIN SPEC_REVISION_STORE ON revision.dwg_id = spec_revision_store.dwg_id AND revision.rev_id = spec_revision_store.rev_id ,SPEC_FORM WHERE spec_sheet_data.spec_form_id = spec_form.spec_form_id  and spec_sheet_data.dwg_id = drawing_a.dwg_id  and (COMPONENT_LOCATION.CMPNT_LOC_ID IN (select component_location.cmpnt_loc_id FROM component_location WHERE component_location.cmpnt_loc_name like '%BMS%' or  component_location.cmpnt_loc_name like '%CEMS%' or  component_location.cmpnt_loc_name like '%Control Panel%' or  component_location.cmpnt_loc_name like '%DCS%' or  component_location.cmpnt_loc_name like '%DSC%' or  component_location.cmpnt_loc_name like '%FIRE%' or  component_location.cmpnt_loc_name like '%MCC%' or  component_location.cmpnt_loc_name like '%MMS%' or  component_location.cmpnt_loc_name like '%PLC%' or  component_location.cmpnt_loc_name like '%SIS%') OR  COMPONENT_HANDLE.CMPNT_HANDLE_ID IN (select component_handle.cmpnt_handle_id FROM component_handle WHERE component_handle.cmpnt_handle_name like '%DEL%') OR  COMPONENT_SYS_IO_TYPE.CMPNT_SYS_IO_TYPE_ID IN (select component_sys_io_type.cmpnt_sys_io_type_id FROM component_sys_io_type WHERE component_sys_io_type.cmpnt_sys_io_type_name like '%SOFT%'))  and DRAWING_A.REV_ID = REVISION.REV_ID  and REVISION.REV_ID >= 0  and SPEC_SHEET_DATA.DWG_ID > 0 ORDER BY ENGINEERING_PROJECT.ENGINEER_NAME ASC,           PLANT.PLANT_NAME ASC,           PLANT_AREA.AREA_NAME ASC,           PLANT_AREA_UNIT.UNIT_NAME ASC,           COMPONENT_HANDLE.CMPNT_HANDLE_NAME ASC,            COMPONENT_LOCATION.CMPNT_LOC_NAME ASC,           COMPONENT.CMPNT_NAME ASC,           REVISION.REV_ID DESC";


            // In the DRAWING_A group, SPEC_REVISION_STORE comes after REVISION and UDF_DRAWING,
            // and its ON clause names revision, not drawing_a. A join whose preserved table was
            // brought in earlier in the group follows the group's direct joins, as F_G and F_H
            // follow the A entries in TestJoinDataSort. The two revision conditions share one ON
            // clause, joined with an upper-case AND.
            String output = clsQueryParser.parseQuery(queryInput);

            // The message box comes before the assertion, so on an interactive run the strings are
            // shown even when the assertion then fails. The "\n" puts the output on its own line
            // in the box.
            MessageBox.Show("expectedResult:" + expectedResult + "\noutput:" + output);
            Assert.AreEqual(expectedResult, output);
        }

        /// <summary>
        /// Unlike the other join tests, TestFunction25's input names some FROM-list tables in lower
        /// case and puts block comments after two FROM entries and after two conditions.
        /// </summary>
        [Ignore("The expected text pins an earlier parser version (single-line layout, comma-listed tables, .NET Hashtable join order); this output differs in more than layout and order and is not yet checked against a database.")]
        [Test]
        public void TestFunction25()
        {

            // The expected text keeps the FROM-list spelling of each table, so the lower-case
            // drawing and panel_strip stay lower case after FROM and JOIN, and their generated
            // aliases drawing__1 and drawing__2 follow that spelling. PANEL is joined from
            // ENGINEERING_PROJECT and then heads its own group as PANEL PANEL__1, so a table used
            // as both joined table and group head gets a numbered copy for the second use.
            String queryInput = @"SELECT ENGINEERING_PROJECT.ENGINEER_NAME,           PLANT.PLANT_NAME,           PLANT_AREA.AREA_NAME,           PLANT_AREA_UNIT.UNIT_NAME,           PANEL.PANEL_SUB_CATEGORY,           PANEL.PANEL_NAME,           PANEL_STRIP.STRIP_NAME,           DRAWING.REPORT_TYPE_ID,           DRAWING_TYPE_A.DWG_TYPE_NAME,           PANEL.PANEL_ID,           PANEL_STRIP.STRIP_ID           FROM ENGINEERING_PROJECT,           PLANT_AREA,           PLANT_AREA_UNIT,           drawing, /*(select substr(dwg_cond1, 1, instr(dwg_cond1,',',1,1)-1) panel_id, substr(dwg_cond1, instr(dwg_cond1,',',1,1)+1) strip_id, drawing.* from drawing) DRAWING, */           REVISION,           PLANT,           SAVE_REVISION_STORE,           UDF_DRAWING,           PANEL,           panel_strip, /* (select to_char(panel_id) char_panel_id, to_char(strip_id) char_strip_id, panel_strip.* from panel_strip) PANEL_STRIP, */           DRAWING_TYPE DRAWING_TYPE_A,           PANEL_LOCATION,           PANEL_MFR,           PANEL_MFR_MOD,           PANEL_TYPE,           STRIP_MFR,           STRIP_MFR_MOD,           STRIP_TYPE,           DRAWING_TYPE DRAWING_TYPE_B           WHERE                      ( revision.dwg_id = save_revision_store.dwg_id (+)) and           ( revision.rev_id = save_revision_store.rev_id (+)) and           ( drawing.eng_proj_id = drawing_type_a.eng_proj_id (+)) and           ( drawing.report_type_id = drawing_type_a.dwg_type_id (+)) and           ( panel.panel_type_id = panel_type.panel_type_id (+)) and           ( panel.panel_loc_id = panel_location.panel_loc_id (+)) and           ( panel_strip.strip_type_id = strip_type.strip_type_id (+)) and           ( panel_strip.strip_mfr_id = strip_mfr.strip_mfr_id (+)) and           ( panel_strip.strip_mod_id = strip_mfr_mod.strip_mod_id (+)) and           ( save_revision_store.report_type_id = drawing_type_b.dwg_type_id (+)) and           ( panel.panel_mod_id = panel_mfr_mod.panel_mod_id (+)) and           ( drawing.dwg_id = udf_drawing.dwg_id (+)) and           ( drawing.dwg_id = revision.dwg_id (+)) and           ( panel_strip.panel_id = drawing.dwg_key1_id (+)) and /* ( panel_strip.char_panel_id = drawing.panel_id (+)) and */           ( panel_strip.strip_id = drawing.dwg_key2_id (+)) and /* ( panel_strip.char_strip_id = drawing.strip_id (+)) and */           ( drawing.rev_id = revision.rev_id (+)) and           ( engineering_project.eng_proj_id (+) = panel.eng_proj_id) and           ( PANEL.PANEL_ID = PANEL_STRIP.PANEL_ID ) and           ( PLANT.PLANT_ID = PANEL.PLANT_ID ) and           ( PLANT_AREA_UNIT.UNIT_ID = PANEL.UNIT_ID ) and           ( PLANT_AREA.AREA_ID = PANEL.AREA_ID ) and           ( PANEL.PANEL_MFR_ID = PANEL_MFR.PANEL_MFR_ID ) and           ( ( DRAWING_TYPE_A.DWG_TYPE_ID is null ) AND           ( PANEL.PANEL_SUB_CATEGORY <> 410 ) AND           ( PANEL.DEF_FLG = 'N' ) )           ORDER BY ENGINEERING_PROJECT.ENGINEER_NAME ASC,           PLANT.PLANT_NAME ASC,           PLANT_AREA.AREA_NAME ASC,           PLANT_AREA_UNIT.UNIT_NAME ASC,           PANEL.PANEL_NAME ASC,           PANEL_STRIP.STRIP_NAME ASC";


            // Alias counters restart per table name: drawing__1, drawing__2, REVISION__1,
            // REVISION__2 and SAVE_REVISION_STORE__1, __2 count independently.
            String expectedResult = @"SELECT ENGINEERING_PROJECT.ENGINEER_NAME,           PLANT.PLANT_NAME,           PLANT_AREA.AREA_NAME,           PLANT_AREA_UNIT.UNIT_NAME,           PANEL.PANEL_SUB_CATEGORY,           PANEL.PANEL_NAME,           PANEL_STRIP.STRIP_NAME,           DRAWING.REPORT_TYPE_ID,           DRAWING_TYPE_A.DWG_TYPE_NAME,           PANEL.PANEL_ID,           PANEL_STRIP.STRIP_ID           FROM drawing LEFT OUTER JOIN REVISION ON drawing.dwg_id = revision.dwg_id LEFT OUTER JOIN UDF_DRAWING ON drawing.dwg_id = udf_drawing.dwg_id LEFT OUTER JOIN DRAWING_TYPE DRAWING_TYPE_A ON drawing.eng_proj_id = drawing_type_a.eng_proj_id LEFT OUTER JOIN DRAWING_TYPE DRAWING_TYPE_A__1 ON drawing.report_type_id = drawing_type_a__1.dwg_type_id LEFT OUTER JOIN REVISION REVISION__1 ON drawing.rev_id = revision__1.rev_id ,ENGINEERING_PROJECT LEFT OUTER JOIN PANEL ON engineering_project.eng_proj_id = panel.eng_proj_id ,PANEL PANEL__1 LEFT OUTER JOIN PANEL_MFR_MOD ON panel__1.panel_mod_id = panel_mfr_mod.panel_mod_id LEFT OUTER JOIN PANEL_LOCATION ON panel__1.panel_loc_id = panel_location.panel_loc_id LEFT OUTER JOIN PANEL_TYPE ON panel__1.panel_type_id = panel_type.panel_type_id ,panel_strip LEFT OUTER JOIN drawing drawing__1 ON panel_strip.panel_id = drawing__1.dwg_key1_id LEFT OUTER JOIN drawing drawing__2 ON panel_strip.strip_id = drawing__2.dwg_key2_id LEFT OUTER JOIN STRIP_TYPE ON panel_strip.strip_type_id = strip_type.strip_type_id LEFT OUTER JOIN STRIP_MFR_MOD ON panel_strip.strip_mod_id = strip_mfr_mod.strip_mod_id LEFT OUTER JOIN STRIP_MFR ON panel_strip.strip_mfr_id = strip_mfr.strip_mfr_id ,REVISION REVISION__2 LEFT OUTER JOIN SAVE_REVISION_STORE ON revision__2.rev_id = save_revision_store.rev_id LEFT OUTER JOIN SAVE_REVISION_STORE SAVE_REVISION_STORE__1 ON revision__2.dwg_id = save_revision_store__1.dwg_id ,SAVE_REVISION_STORE SAVE_REVISION_STORE__2 LEFT OUTER JOIN DRAWING_TYPE DRAWING_TYPE_B ON save_revision_store__2.report_type_id = drawing_type_b.dwg_type_id ,PLANT_AREA,PLANT_AREA_UNIT,PLANT,PANEL_MFR WHERE PANEL.PANEL_ID = PANEL_STRIP.PANEL_ID  and PLANT.PLANT_ID = PANEL.PLANT_ID  and PLANT_AREA_UNIT.UNIT_ID = PANEL.UNIT_ID  and PLANT_AREA.AREA_ID = PANEL.AREA_ID  and PANEL.PANEL_MFR_ID = PANEL_MFR.PANEL_MFR_ID  and DRAWING_TYPE_A.DWG_TYPE_ID is null  and PANEL.PANEL_SUB_CATEGORY <> 410  and PANEL.DEF_FLG = 'N' ORDER BY ENGINEERING_PROJECT.ENGINEER_NAME ASC,           PLANT.PLANT_NAME ASC,           PLANT_AREA.AREA_NAME ASC,           PLANT_AREA_UNIT.UNIT_NAME ASC,           PANEL.PANEL_NAME ASC,           PANEL_STRIP.STRIP_NAME ASC";


            // When a table that already has an alias is used again, the counter is appended to the
            // alias rather than to the table name. drawing.eng_proj_id and drawing.report_type_id
            // both join DRAWING_TYPE DRAWING_TYPE_A, and the expected text writes the second join
            // as DRAWING_TYPE DRAWING_TYPE_A__1 with the ON clause using drawing_type_a__1.
            String output = clsQueryParser.parseQuery(queryInput);

            MessageBox.Show("expectedResult:" + expectedResult + "\noutput:" + output);
            Assert.AreEqual(expectedResult, output);
        }

        /// <summary>
        /// The Ignore attribute skips TestFunction26 as well. Its input has three outer joins
        /// written across two columns: panel_strip to drawing, drawing to drawing_type_a, and
        /// revision to save_revision_store. Its WHERE clause ends with a parenthesised group that
        /// mixes AND and OR, followed by two conditions outside any parentheses.
        /// </summary>
        [Ignore("The parser drops the parentheses round the WHERE's OR group and writes each outer join on two columns as two copies of the table, each joined on one, so its output changes what the query selects; this text keeps the query's meaning.")]
        [Test]
        public void TestFunction26()
        {
            // The marker in "engineering_project.eng_proj_id (+) = panel.eng_proj_id" is on the
            // left. In the expected text, ENGINEERING_PROJECT heads the group with RIGHT OUTER
            // JOIN PANEL, and PANEL's own joins follow in the same group. The panel_strip group
            // writes drawing, then drawing's joins DRAWING_TYPE_A, REVISION and UDF_DRAWING, then
            // REVISION's SAVE_REVISION_STORE and that table's DRAWING_TYPE_B. Only after these
            // come panel_strip's own STRIP_MFR, STRIP_MFR_MOD and STRIP_TYPE.
            String queryInput = "SELECT ENGINEERING_PROJECT.ENGINEER_NAME,           PLANT.PLANT_NAME,           PLANT_AREA.AREA_NAME,           PLANT_AREA_UNIT.UNIT_NAME,           PANEL.PANEL_SUB_CATEGORY,           PANEL.PANEL_NAME,           PANEL_STRIP.STRIP_NAME,           REVISION.REV_ID,           REVISION.REV_NO,           REVISION.REV_DATE,           REVISION.REV_DESC,           REVISION.REV_CREATE_BY,           DRAWING.DWG_NAME,           DRAWING_TYPE_A.DWG_TYPE_NAME,           SAVE_REVISION_STORE.REV_NO,           SAVE_REVISION_STORE.DWG_NAME,           SAVE_REVISION_STORE.COMPRESS_FILE,           SAVE_REVISION_STORE.DATE_TIME,           SAVE_REVISION_STORE.PATH_FILE_NAME,           DRAWING_TYPE_B.DWG_TYPE_NAME,           PANEL_TYPE.PANEL_TYPE_NAME,           PANEL_TYPE.PANEL_TYPE_DESC,           PANEL_LOCATION.PANEL_LOC_NAME,           PANEL_LOCATION.PANEL_LOC_DESC,           PANEL_MFR.PANEL_MFR_NAME,           PANEL_MFR_MOD.PANEL_MOD_NAME,           STRIP_TYPE.STRIP_TYPE_NAME,           STRIP_MFR.STRIP_MFR_NAME,           STRIP_MFR_MOD.STRIP_MOD_NAME,           UDF_DRAWING.DWG_UDF_C01,           UDF_DRAWING.DWG_UDF_C02,           UDF_DRAWING.DWG_UDF_C03,           UDF_DRAWING.DWG_UDF_C04,           UDF_DRAWING.DWG_UDF_C05,           REVISION.REV_UDF_C01,           REVISION.REV_UDF_C02,           ENGINEERING_PROJECT.ENG_PROJ_ID,           PANEL.PANEL_ID,           PANEL_STRIP.STRIP_ID,           DRAWING.DWG_ID,           DRAWING.DWG_TYPE_ID,           DRAWING.REPORT_TYPE_ID,           SAVE_REVISION_STORE.DWG_TYPE_ID,           SAVE_REVISION_STORE.REPORT_TYPE_ID,           PANEL.DEF_FLG,           PANEL_STRIP.DEF_FLG,           PLANT_AREA.AREA_ID           FROM ENGINEERING_PROJECT,           PLANT_AREA,           PLANT_AREA_UNIT,           drawing,            REVISION,           PLANT,           SAVE_REVISION_STORE,           UDF_DRAWING,           PANEL,           panel_strip,            DRAWING_TYPE DRAWING_TYPE_A,           PANEL_LOCATION,           PANEL_MFR,           PANEL_MFR_MOD,           PANEL_TYPE,           STRIP_MFR,           STRIP_MFR_MOD,           STRIP_TYPE,           DRAWING_TYPE DRAWING_TYPE_B           WHERE                      ( revision.dwg_id = save_revision_store.dwg_id (+)) and           ( revision.rev_id = save_revision_store.rev_id (+)) and           ( drawing.eng_proj_id = drawing_type_a.eng_proj_id (+)) and           ( drawing.report_type_id = drawing_type_a.dwg_type_id (+)) and           ( panel.panel_type_id = panel_type.panel_type_id (+)) and           ( panel.panel_loc_id = panel_location.panel_loc_id (+)) and           ( panel_strip.strip_type_id = strip_type.strip_type_id (+)) and           ( panel_strip.strip_mfr_id = strip_mfr.strip_mfr_id (+)) and           ( panel_strip.strip_mod_id = strip_mfr_mod.strip_mod_id (+)) and           ( save_revision_store.report_type_id = drawing_type_b.dwg_type_id (+)) and           ( panel.panel_mod_id = panel_mfr_mod.panel_mod_id (+)) and           ( drawing.dwg_id = revision.dwg_id (+)) and           ( panel_strip.panel_id = drawing.dwg_key1_id (+)) and            ( panel_strip.strip_id = drawing.dwg_key2_id (+)) and            ( drawing.dwg_id = udf_drawing.dwg_id (+)) and           ( engineering_project.eng_proj_id (+) = panel.eng_proj_id) and           ( PANEL.PANEL_ID = PANEL_STRIP.PANEL_ID ) and           ( PLANT.PLANT_ID = PANEL.PLANT_ID ) and           ( PLANT_AREA_UNIT.UNIT_ID = PANEL.UNIT_ID ) and           ( PLANT_AREA.AREA_ID = PANEL.AREA_ID ) and           ( PANEL.PANEL_MFR_ID = PANEL_MFR.PANEL_MFR_ID ) and           (DRAWING.REV_ID = REVISION.REV_ID AND           REVISION.REV_ID = 0 OR           REVISION.REV_ID is null) AND           PANEL.PANEL_SUB_CATEGORY not like '410%' AND           PANEL.DEF_FLG = 'N'           ORDER BY ENGINEERING_PROJECT.ENGINEER_NAME ASC,           PLANT.PLANT_NAME ASC,           PLANT_AREA.AREA_NAME ASC,           PLANT_AREA_UNIT.UNIT_NAME ASC,           PANEL.PANEL_SUB_CATEGORY ASC,           PANEL.PANEL_NAME ASC,           PANEL_STRIP.STRIP_NAME ASC,           REVISION.REV_ID DESC";
            // In this expected text each of the three two-column outer joins appears once, with
            // both columns in one ON clause joined by an upper-case AND. The leftover tables
            // PLANT_AREA, PLANT_AREA_UNIT, PLANT and PANEL_MFR follow in FROM-list order.
            String expectedResult = "SELECT ENGINEERING_PROJECT.ENGINEER_NAME,           PLANT.PLANT_NAME,           PLANT_AREA.AREA_NAME,           PLANT_AREA_UNIT.UNIT_NAME,           PANEL.PANEL_SUB_CATEGORY,           PANEL.PANEL_NAME,           PANEL_STRIP.STRIP_NAME,           REVISION.REV_ID,           REVISION.REV_NO,           REVISION.REV_DATE,           REVISION.REV_DESC,           REVISION.REV_CREATE_BY,           DRAWING.DWG_NAME,           DRAWING_TYPE_A.DWG_TYPE_NAME,           SAVE_REVISION_STORE.REV_NO,           SAVE_REVISION_STORE.DWG_NAME,           SAVE_REVISION_STORE.COMPRESS_FILE,           SAVE_REVISION_STORE.DATE_TIME,           SAVE_REVISION_STORE.PATH_FILE_NAME,           DRAWING_TYPE_B.DWG_TYPE_NAME,           PANEL_TYPE.PANEL_TYPE_NAME,           PANEL_TYPE.PANEL_TYPE_DESC,           PANEL_LOCATION.PANEL_LOC_NAME,           PANEL_LOCATION.PANEL_LOC_DESC,           PANEL_MFR.PANEL_MFR_NAME,           PANEL_MFR_MOD.PANEL_MOD_NAME,           STRIP_TYPE.STRIP_TYPE_NAME,           STRIP_MFR.STRIP_MFR_NAME,           STRIP_MFR_MOD.STRIP_MOD_NAME,           UDF_DRAWING.DWG_UDF_C01,           UDF_DRAWING.DWG_UDF_C02,           UDF_DRAWING.DWG_UDF_C03,           UDF_DRAWING.DWG_UDF_C04,           UDF_DRAWING.DWG_UDF_C05,           REVISION.REV_UDF_C01,           REVISION.REV_UDF_C02,           ENGINEERING_PROJECT.ENG_PROJ_ID,           PANEL.PANEL_ID,           PANEL_STRIP.STRIP_ID,           DRAWING.DWG_ID,           DRAWING.DWG_TYPE_ID,           DRAWING.REPORT_TYPE_ID,           SAVE_REVISION_STORE.DWG_TYPE_ID,           SAVE_REVISION_STORE.REPORT_TYPE_ID,           PANEL.DEF_FLG,           PANEL_STRIP.DEF_FLG,           PLANT_AREA.AREA_ID           FROM ENGINEERING_PROJECT RIGHT OUTER JOIN PANEL ON engineering_project.eng_proj_id = panel.eng_proj_id LEFT OUTER JOIN PANEL_LOCATION ON panel.panel_loc_id = panel_location.panel_loc_id LEFT OUTER JOIN PANEL_MFR_MOD ON panel.panel_mod_id = panel_mfr_mod.panel_mod_id LEFT OUTER JOIN PANEL_TYPE ON panel.panel_type_id = panel_type.panel_type_id ,panel_strip LEFT OUTER JOIN drawing ON panel_strip.panel_id = drawing.dwg_key1_id AND panel_strip.strip_id = drawing.dwg_key2_id LEFT OUTER JOIN DRAWING_TYPE DRAWING_TYPE_A ON drawing.eng_proj_id = drawing_type_a.eng_proj_id AND drawing.report_type_id = drawing_type_a.dwg_type_id LEFT OUTER JOIN REVISION ON drawing.dwg_id = revision.dwg_id LEFT OUTER JOIN UDF_DRAWING ON drawing.dwg_id = udf_drawing.dwg_id LEFT OUTER JOIN SAVE_REVISION_STORE ON revision.dwg_id = save_revision_store.dwg_id AND revision.rev_id = save_revision_store.rev_id LEFT OUTER JOIN DRAWING_TYPE DRAWING_TYPE_B ON save_revision_store.report_type_id = drawing_type_b.dwg_type_id LEFT OUTER JOIN STRIP_MFR ON panel_strip.strip_mfr_id = strip_mfr.strip_mfr_id LEFT OUTER JOIN STRIP_MFR_MOD ON panel_strip.strip_mod_id = strip_mfr_mod.strip_mod_id LEFT OUTER JOIN STRIP_TYPE ON panel_strip.strip_type_id = strip_type.strip_type_id ,PLANT_AREA,PLANT_AREA_UNIT,PLANT,PANEL_MFR WHERE PANEL.PANEL_ID = PANEL_STRIP.PANEL_ID  and PLANT.PLANT_ID = PANEL.PLANT_ID  and PLANT_AREA_UNIT.UNIT_ID = PANEL.UNIT_ID  and PLANT_AREA.AREA_ID = PANEL.AREA_ID  and PANEL.PANEL_MFR_ID = PANEL_MFR.PANEL_MFR_ID  and (DRAWING.REV_ID = REVISION.REV_ID  and REVISION.REV_ID = 0 OR  REVISION.REV_ID is null)  and PANEL.PANEL_SUB_CATEGORY not like '410%'  and PANEL.DEF_FLG = 'N' ORDER BY ENGINEERING_PROJECT.ENGINEER_NAME ASC,           PLANT.PLANT_NAME ASC,           PLANT_AREA.AREA_NAME ASC,           PLANT_AREA_UNIT.UNIT_NAME ASC,           PANEL.PANEL_SUB_CATEGORY ASC,           PANEL.PANEL_NAME ASC,           PANEL_STRIP.STRIP_NAME ASC,           REVISION.REV_ID DESC";

            String output = clsQueryParser.parseQuery(queryInput);

            MessageBox.Show("expectedResult:" + expectedResult + "\noutput:" + output);
            Assert.AreEqual(expectedResult, output);

        }


        /// <summary>
        /// TestFunction27 checks the rownum rewrite on two small queries without any join, one on a
        /// bare table and one on an aliased table.
        /// </summary>
        [Test]
        public void TestFunction27()
        {
            // Both "from" and "where" are lower case in the input. In the expected text the outer
            // FROM is upper case, while the "from panel" inside the wrapping subquery keeps the
            // input's case, and two spaces come before WHERE.
            String queryInput = "SELECT panel.panel_id from panel where rownum < 1000";
            // A rownum filter is expected to become a wrapped subquery numbering rows with
            // Row_Number ordered by the selected column, with the outer WHERE comparing
            // rownumCount to the same bound.
            String expectedResult = "SELECT panel.panel_id FROM (SELECT *, Row_Number() Over (Order By panel.panel_id) as rownumCount from panel) as panel  WHERE rownumCount < 1000";
            String output = clsQueryParser.parseQuery(queryInput);
            Assert.AreEqual(expectedResult, output);

            // An aliased table is found by its alias and numbered under it.
            Assert.AreEqual("SELECT p.panel_id FROM (SELECT *, Row_Number() Over (Order By p.panel_id) as rownumCount from panel p) as p  WHERE rownumCount < 1000",
                clsQueryParser.parseQuery("SELECT p.panel_id from panel p where rownum < 1000"));

        }

        [Test]
        public void TestFunction28()
        {
        }


        /// <summary>
        /// TestFunction29 mixes aliased tables, marked conditions with and without a space before
        /// the marker, an unqualified condition written "CMPNT_CAT_ID=2" without spaces, and tab
        /// characters. It also has a second outer join whose preserved table WG2 is linked to the
        /// rest only through an unmarked condition.
        /// </summary>
        [Test]
        public void TestFunction29()
        {

            // WIRE_GROUP appears twice, under the aliases WG1 and WG2, and PANEL appears under P1.
            // WG1 is the preserved side of five marked conditions. The condition on
            // CMPNT_SYS_IO_TYPE_ID takes COMPONENT, itself the optional side of a WG1 join, as its
            // preserved table. "WG1.GROUP_NAME SEGMENT" and "P1.PANEL_NAME DEVPANEL" give column
            // aliases without AS.
            String queryInput = "SELECT DISTINCT           ENGINEERING_PROJECT.ENGINEER_NAME,           PLANT.PLANT_NAME,           PLANT_AREA.AREA_NAME,           PLANT_AREA_UNIT.UNIT_NAME,           PLANT_AREA_UNIT.UNIT_ID,           PLANT_AREA_UNIT.UNIT_NUM,            WG1.GROUP_NAME SEGMENT,           WG1.WIRE_GROUP_ID,            COMPONENT.CMPNT_NAME,           COMPONENT_SYS_IO_TYPE.CMPNT_SYS_IO_TYPE_NAME,           COMPONENT.WIRE_GROUP_ID,           COMPONENT.CMPNT_ID,           P1.PANEL_NAME DEVPANEL             FROM           ENGINEERING_PROJECT,          PLANT,          PLANT_AREA,          PLANT_AREA_UNIT,          WIRE_GROUP WG1,           COMPONENT,           COMPONENT_SYS_IO_TYPE,          WIRE_GROUP WG2,          PANEL P1             WHERE                         ( WG1.eng_proj_id = engineering_project.eng_proj_id (+)) and           ( WG1.plant_id = plant.plant_id (+)) and           ( WG1.area_id = plant_area.area_id (+)) and           (WG1.UNIT_ID = PLANT_AREA_UNIT.UNIT_ID(+)) AND                    ( WG1.WIRE_GROUP_ID = COMPONENT.WIRE_GROUP_ID(+)) AND           \tCMPNT_CAT_ID=2 AND\t            COMPONENT.CMPNT_SYS_IO_TYPE_ID = COMPONENT_SYS_IO_TYPE.CMPNT_SYS_IO_TYPE_ID(+) AND                     (WG1.WIRE_GROUP_CATEGORY_ID = '100') AND            WG1.WIRE_GROUP_ID > 0 AND            WG1.WIRE_GROUP_ID   in  ( SELECT COMPONENT.WIRE_GROUP_ID FROM COMPONENT WHERE  COMPONENT.CMPNT_CAT_ID = 2 )            AND WG2.CMPNT_ID = COMPONENT.CMPNT_ID  AND WG2.PANEL_ID=P1.PANEL_ID(+)        ORDER BY            ENGINEERING_PROJECT.ENGINEER_NAME ASC,           PLANT.PLANT_NAME ASC,           PLANT_AREA.AREA_NAME ASC,           PLANT_AREA_UNIT.UNIT_NAME ASC,           WG1.GROUP_NAME ASC";

            String expectedResult = "";

            String output = clsQueryParser.parseQuery(queryInput);

            MessageBox.Show("expectedResult:" + expectedResult + "\noutput:" + output);



        }


        /// <summary>
        /// The Ignore attribute skips TestFunction30, which reads the same query text as
        /// TestFunction24, so the two ignored tests feed identical SQL to parseQuery.
        /// </summary>
        [Ignore("The expected text was never written (an empty string); nothing states what this query should become.")]
        [Test]
        public void TestFunction30()
        {


            String queryInput = "SELECT DISTINCT            ENGINEERING_PROJECT.ENGINEER_NAME,           PLANT.PLANT_NAME,           PLANT_AREA.AREA_NAME,           PLANT_AREA_UNIT.UNIT_NAME,           COMPONENT.CMPNT_NAME,           COMPONENT_HANDLE.CMPNT_HANDLE_NAME,           COMPONENT_LOCATION.CMPNT_LOC_NAME,           COMPONENT_SYS_IO_TYPE.CMPNT_SYS_IO_TYPE_NAME,           COMPONENT_FUNCTION_TYPE.CMPNT_FUNC_TYPE_DESC,           SPEC_FORM.SPEC_FORM_CNUM,           SPEC_FORM.SPEC_NAME,           REVISION.REV_ID,           REVISION.REV_NO,           REVISION.REV_DATE,           REVISION.REV_DESC,           SPEC_REVISION_STORE.DWG_NAME,           DRAWING_B.DWG_NAME,           COMPONENT_MFR.CMPNT_MFR_NAME,           COMPONENT_MOD.CMPNT_MOD_NAME,           COMPONENT.REQ_NO,           COMPONENT.SPEC_CMPNT_PO_NO,           UDF_COMPONENT.UDF_C01,           UDF_COMPONENT.UDF_C02,           UDF_COMPONENT.UDF_C19,           UDF_COMPONENT.UDF_C30,           UDF_COMPONENT.UDF_C101,           UDF_COMPONENT.UDF_C102,           COMPONENT.CMPNT_SERV,           LOOP.LOOP_SERV,           LOOP.LOOP_NAME,           COMPONENT_FUNCTION_TYPE.CMPNT_FUNC_TYPE_NAME,           LINE.LINE_NUM,           EQUIPMENT.EQUIP_NAME,           SPEC_REVISION_STORE.REV_NO,           SPEC_REVISION_STORE.SPEC_FILE_MAIN,           REVISION.REV_UDF_C01,           REVISION.REV_UDF_C02,           DRAWING_A.DWG_ID,           UDF_DRAWING.DWG_UDF_C01,           UDF_DRAWING.DWG_UDF_C02,           UDF_DRAWING.DWG_UDF_C03,           UDF_DRAWING.DWG_UDF_C04,           UDF_DRAWING.DWG_UDF_C05,           ENGINEERING_PROJECT.ENG_PROJ_ID,           LOOP.LOOP_ID,           COMPONENT.CMPNT_ID            FROM COMPONENT,           ENGINEERING_PROJECT,           PLANT_AREA,           PLANT_AREA_UNIT,           SPEC_SHEET_DATA,           SPEC_FORM,           DRAWING DRAWING_A,           REVISION,           COMPONENT_HANDLE,           LOOP,           COMPONENT_SYS_IO_TYPE,           DRAWING DRAWING_B,           PLANT,           SPEC_REVISION_STORE,           UDF_DRAWING,           COMPONENT_LOCATION,           COMPONENT_MFR,           COMPONENT_MOD,           UDF_COMPONENT,           COMPONENT_FUNCTION_TYPE,           EQUIPMENT,           LINE            WHERE                      ( component.eng_proj_id = engineering_project.eng_proj_id (+)) and           ( component.plant_id = plant.plant_id (+)) and           ( component.area_id = plant_area.area_id (+)) and           ( component.unit_id = plant_area_unit.unit_id (+)) and            ( component.cmpnt_mfr_id = component_mfr.cmpnt_mfr_id (+)) and           ( component.cmpnt_mod_id = component_mod.cmpnt_mod_id (+)) and           ( component.cmpnt_loc_id = component_location.cmpnt_loc_id (+)) and                      ( COMPONENT.CMPNT_HANDLE_ID = COMPONENT_HANDLE.CMPNT_HANDLE_ID (+) ) and           ( COMPONENT.CMPNT_SYS_IO_TYPE_ID = COMPONENT_SYS_IO_TYPE.CMPNT_SYS_IO_TYPE_ID (+) ) and           ( COMPONENT.DWG_ID = DRAWING_B.DWG_ID (+) ) and           ( COMPONENT.CMPNT_ID = UDF_COMPONENT.CMPNT_ID (+)) and                      ( component.equip_id = equipment.equip_id (+)) and           ( component.line_id = line.line_id (+)) and            ( component.cmpnt_func_type_id = component_function_type.cmpnt_func_type_id (+)) and           ( component.loop_id = loop.loop_id (+)) and            ( component.cmpnt_id = spec_sheet_data.cmpnt_id (+)) and           ( spec_sheet_data.spec_form_id = spec_form.spec_form_id) and           ( spec_sheet_data.dwg_id = drawing_a.dwg_id) and           ( drawing_a.dwg_id = udf_drawing.dwg_id (+)) and           ( drawing_a.dwg_id = revision.dwg_id (+)) and            ( revision.dwg_id = spec_revision_store.dwg_id (+)) and           ( revision.rev_id = spec_revision_store.rev_id (+)) and            ( (COMPONENT_LOCATION.CMPNT_LOC_ID IN                     (SELECT COMPONENT_LOCATION.CMPNT_LOC_ID           FROM COMPONENT_LOCATION           WHERE            (COMPONENT_LOCATION.CMPNT_LOC_NAME LIKE '%BMS%') OR           (COMPONENT_LOCATION.CMPNT_LOC_NAME LIKE '%CEMS%') OR           (COMPONENT_LOCATION.CMPNT_LOC_NAME LIKE '%Control Panel%') OR           (COMPONENT_LOCATION.CMPNT_LOC_NAME LIKE '%DCS%') OR           (COMPONENT_LOCATION.CMPNT_LOC_NAME LIKE '%DSC%') OR           (COMPONENT_LOCATION.CMPNT_LOC_NAME LIKE '%FIRE%') OR           (COMPONENT_LOCATION.CMPNT_LOC_NAME LIKE '%MCC%') OR           (COMPONENT_LOCATION.CMPNT_LOC_NAME LIKE '%MMS%') OR           (COMPONENT_LOCATION.CMPNT_LOC_NAME LIKE '%PLC%') OR           (COMPONENT_LOCATION.CMPNT_LOC_NAME LIKE '%SIS%'))) OR            (COMPONENT_HANDLE.CMPNT_HANDLE_ID IN           (SELECT COMPONENT_HANDLE.CMPNT_HANDLE_ID           FROM COMPONENT_HANDLE           WHERE COMPONENT_HANDLE.CMPNT_HANDLE_NAME LIKE '%DEL%')) OR            (COMPONENT_SYS_IO_TYPE.CMPNT_SYS_IO_TYPE_ID IN           (SELECT COMPONENT_SYS_IO_TYPE.CMPNT_SYS_IO_TYPE_ID           FROM COMPONENT_SYS_IO_TYPE           WHERE COMPONENT_SYS_IO_TYPE.CMPNT_SYS_IO_TYPE_NAME LIKE '%SOFT%'))) AND            ( DRAWING_A.REV_ID = REVISION.REV_ID ) AND           ( REVISION.REV_ID > = 0 ) AND           ( SPEC_SHEET_DATA.DWG_ID > 0 )                        ORDER BY ENGINEERING_PROJECT.ENGINEER_NAME ASC,           PLANT.PLANT_NAME ASC,           PLANT_AREA.AREA_NAME ASC,           PLANT_AREA_UNIT.UNIT_NAME ASC,           COMPONENT_HANDLE.CMPNT_HANDLE_NAME ASC,            COMPONENT_LOCATION.CMPNT_LOC_NAME ASC,           COMPONENT.CMPNT_NAME ASC,           REVISION.REV_ID DESC";


            String expectedResult = "";

            String output = clsQueryParser.parseQuery(queryInput);

            MessageBox.Show("expectedResult:" + expectedResult + "\noutput:" + output);
            Assert.AreEqual(expectedResult, output);
        }



        /// <summary>
        /// TestJoinDataSort calls sortJoinData directly on seven hand-built entries with
        /// single-letter sides and no SQL text, so the ordering can be read without tracing a whole
        /// query.
        /// </summary>
        [Test]
        public void TestJoinDataSort()
        {
            // queryObj is a non-generic ArrayList, and the call below both passes it to
            // sortJoinData and assigns the result back to it. Entries are stored as object, so
            // nothing but this test keeps the list to clsQueryJoinObject instances.
            ArrayList queryObj = new ArrayList();
            ArrayList expect = new ArrayList();
            // The first constructor argument is left empty for most entries and set to "X" or "Y"
            // for the two unrelated ones; the sort is expected to place those two after the
            // chained "A" and "F" groups.
            clsQueryJoinObject A_T = new clsQueryJoinObject("", "", "", clsQueryJoinObject.leftorRightJoinType.left);
            // The sides are set after construction through the leftString and rightString fields.
            // Every entry in this test uses the left join type, so the join type plays no part in
            // the order asserted.
            A_T.leftString = "A";
            // A_T's right side T sorts after C and F, so although A_T is added first it is
            // expected third among the entries whose left side is A.
            A_T.rightString = "T";


            // Neither X nor V is a side of any other entry, so X_V shares no letter with the rest
            // of the list.
            clsQueryJoinObject X_V = new clsQueryJoinObject("X", "", "", clsQueryJoinObject.leftorRightJoinType.left);
            X_V.leftString = "X";
            X_V.rightString = "V";

            // A_C has the smallest right side among the A entries, so it is expected first
            // overall.
            clsQueryJoinObject A_C = new clsQueryJoinObject("", "", "", clsQueryJoinObject.leftorRightJoinType.left);
            A_C.leftString = "A";
            A_C.rightString = "C";

            // A_F sorts between A_C and A_T on its right side F.
            clsQueryJoinObject A_F = new clsQueryJoinObject("", "", "", clsQueryJoinObject.leftorRightJoinType.left);
            A_F.leftString = "A";
            A_F.rightString = "F";


            // The variable name says Y_B, but the left and right strings are B and Z; the expected
            // order refers to this object, so the name has no bearing on the result.
            clsQueryJoinObject Y_B = new clsQueryJoinObject("Y", "", "", clsQueryJoinObject.leftorRightJoinType.left);
            // The right side Z is used by no other entry, and the left side B is no other entry's
            // right side, so this entry links to nothing else in the list.
            Y_B.leftString = "B";
            Y_B.rightString = "Z";

            // F_G and F_H share the left side F and are ordered by their right sides, G before H,
            // the same tie-break used for the A entries.
            clsQueryJoinObject F_G = new clsQueryJoinObject("", "", "", clsQueryJoinObject.leftorRightJoinType.left);
            F_G.leftString = "F";
            // F is the right side of A_F, so the F entries must follow A_F for the join chain to
            // refer only to tables already introduced.
            F_G.rightString = "G";


            // F_H is the last entry added and is expected fifth, ahead of Y_B and X_V, which were
            // added earlier.
            clsQueryJoinObject F_H = new clsQueryJoinObject("", "", "", clsQueryJoinObject.leftorRightJoinType.left);
            F_H.leftString = "F";
            F_H.rightString = "H";




            // The insertion order places unrelated entries between the A entries and adds A_T
            // before A_C and A_F, so a sort that kept insertion order within a group would fail
            // here.
            queryObj.Add(A_T);
            queryObj.Add(X_V);
            queryObj.Add(A_C);
            queryObj.Add(A_F);
            queryObj.Add(Y_B);
            queryObj.Add(F_G);
            queryObj.Add(F_H);

            // Expected order: entries whose left side is "A" come first, sorted by right side (C,
            // F, T); then the entries whose left side "F" is a right side already emitted (G, H)
            // follow directly; the unrelated entries (B and X) come last, with the one added later
            // placed before the one added earlier.
            expect.Add(A_C);
            expect.Add(A_F);
            expect.Add(A_T);
            expect.Add(F_G);
            expect.Add(F_H);
            // B also precedes X alphabetically, so this pair alone cannot tell a later-added-first
            // rule from ordering by left side; either rule places Y_B before X_V.
            expect.Add(Y_B);
            expect.Add(X_V);

            // sortJoinData returns a new list rather than reordering in place here, so the result
            // is reassigned; the equality check compares element order and object identity against
            // the expected list.
            queryObj = clsQueryParser.sortJoinData(queryObj);


            // Given two collections, NUnit's AreEqual compares them element by element in order
            // and, on failure, reports the first index at which they differ.
            Assert.AreEqual(expect, queryObj);



        }





    }
}
