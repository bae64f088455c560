/*
 * Runs the program's database helpers against the RCM and MELRADEX accounts through the Oracle
 * client API. The one-time setup switches to a temporary working folder, writes both accounts'
 * settings there and sets both database makes to Oracle. Teardown closes the RCM connection,
 * restores the working folder and removes the temporary one. The stamp keys every row a test
 * inserts, and each test deletes its rows in a finally block so that later runs do not meet them.
 * Account builds the settings for an account; Execute runs bound statements with parameters named
 * :P0, :P1 and so on.
 */
using System;
using System.Collections;
using System.Data.OracleClient;
using System.IO;
using NUnit.Framework;

namespace BeaconRCM
{
    /// <summary>
    /// The program's RCM and MELRADEX database code (DatabaseUtility, ConfigurationUtility,
    /// MELRADEXDatabaseInterface, ValteRen's start-up validation) against the databases stubs/setup-databases.sh sets up: MariaDB behind the
    /// Oracle client stand-in. Settings go through ConfigurationUtility into a Beacon.exe.config of the test's own.
    /// </summary>
    [TestFixture]
    public class DatabaseTest
    {
        private string folder;
        private string previousFolder;
        /// <summary>
        /// Ticks modulo 100000000 lies in 0 to 99999999, and adding 100000000 gives a nine-digit
        /// int, e.g. ticks ending in 123456789 give 23456789 + 100000000 = 123456789; it serves as
        /// row id, name suffix and folder name.
        /// </summary>
        private readonly int stamp = (int)(DateTime.UtcNow.Ticks % 100000000) + 100000000;

        private static DatabaseConnectionInformation Account(string name)
        {
            // Each account uses its own name for user name, password and SID.
            DatabaseConnectionInformation info = new DatabaseConnectionInformation();
            info.Host = "127.0.0.1";
            info.Port = 3306;
            info.Username = name;
            info.Password = name;
            info.SID = name;
            return info;
        }

        [OneTimeSetUp]
        public void Connect()
        {
            previousFolder = Environment.CurrentDirectory;
            folder = Path.Combine(Path.GetTempPath(), "OracleStandIn.Tests." + stamp);
            Directory.CreateDirectory(folder);
            Environment.CurrentDirectory = folder;
            ConfigurationUtility.SetRCMDatabaseConnectionInfo(Account("rcm"));
            ConfigurationUtility.SetMELRADEXDatabaseConnectionInfo(Account("melradex"));
            DatabaseUtility.RCM_Make = DatabaseUtilityConstant.DatabaseMake.Oracle;
            DatabaseUtility.MELRADEX_Make = DatabaseUtilityConstant.DatabaseMake.Oracle;
        }

        [OneTimeTearDown]
        public void Disconnect()
        {
            DatabaseUtility.CloseRCMConnection();
            Environment.CurrentDirectory = previousFolder;
            Directory.Delete(folder, true);
        }

        private static void Execute(OracleConnection connection, string sql, params object[] values)
        {
            using (OracleCommand command = new OracleCommand(sql, connection))
            {
                // Each value binds by name to :P0, :P1 and so on in order, so a placeholder used
                // twice in one statement, like :P0 in the plant inserts, takes the same value both
                // times.
                for (int i = 0; i < values.Length; i++)
                    command.Parameters.Add(new OracleParameter(":P" + i, values[i]));
                command.ExecuteNonQuery();
            }
        }

        [Test]
        public void LoopIsAddedAndReadBackWithItsSequenceId()
        {
            Loop loop = new Loop();
            loop.MELRADEXLoopID = stamp;
            loop.AreaName = "10";
            loop.UnitNumber = "20";
            loop.LoopMeasuredVar = "F";
            // The loop number is stamp % 10000 in four digits, e.g. 123456789 gives "6789" and
            // 100000005 gives "0005".
            loop.LoopNumber = (stamp % 10000).ToString("0000");
            loop.ProjectID = 1;

            DatabaseUtility.AddLoop(loop, true, false);
            try
            {
                // The loop is looked up by the MELRADEX id the test set, since its own LoopID is
                // only known after the insert.
                Loop saved = DatabaseUtility.GetLoopByMELRADEXLoopID(stamp);

                Assert.Greater(saved.LoopID, 0);
                Assert.AreEqual(loop.LoopNumber, saved.LoopNumber);
                // Looking the loop up again by its new LoopID must return the same loop.
                Assert.AreEqual(saved.LoopID, DatabaseUtility.GetLoop(saved.LoopID).LoopID);
            }
            finally
            {
                // Rows are deleted by the MELRADEX loop id, the one value the test fixed
                // beforehand.
                Execute(DatabaseUtility.ConnectToRCM(), "DELETE FROM LOOP WHERE MELRADEX_LOOP_ID = :P0", stamp);
            }
        }

        [Test]
        public void TagTypeIsInsertedWithReturningIntoAndFoundByBoundCode()
        {
            // "Z" followed by the stamp gives a code no other run uses, e.g. "Z123456789".
            string code = "Z" + stamp;
            TagType tagType = new TagType(code, "stand-in test", CodeType.TagInstrumentLetter);
            tagType.ProcID = 7;

            try
            {
                Assert.IsTrue(ConfigurationUtility.PersistTagType(tagType));
                // The ID is filled in on the object passed to PersistTagType, so it can be
                // compared with the lookup below.
                Assert.Greater(tagType.ID, 0);

                TagType found = ConfigurationUtility.GetTagTypeByCode(code, CodeType.TagInstrumentLetter);
                Assert.AreEqual(tagType.ID, found.ID);
                Assert.AreEqual(7, found.ProcID);
                // The same code under another code type is not found, so the lookup matches on
                // both code and type.
                Assert.IsNull(ConfigurationUtility.GetTagTypeByCode(code, CodeType.LoopFunctionIdentifier));
            }
            finally
            {
                Execute(DatabaseUtility.ConnectToRCM(), "DELETE FROM EQUIPMENT_CODE WHERE EQUIPMENT_CODE = :P0", code);
            }
        }

        [Test]
        public void WiredLoopWithoutEngineeringProjectIsKeptByTheOuterJoin()
        {
            OracleConnection melradex = DatabaseUtility.ConnectToMELRADEX();
            Execute(melradex, "INSERT INTO PLANT (PLANT_ID, PLANT_NAME) VALUES (:P0, :P1)", stamp, "P" + stamp);
            // Each level reuses stamp as its own id and as its parents' ids, so one value ties
            // plant, area, unit, loop, component and wire group together.
            Execute(melradex, "INSERT INTO PLANT_AREA (AREA_ID, PLANT_ID, AREA_NAME) VALUES (:P0, :P0, :P1)", stamp, "A" + stamp);
            Execute(melradex, "INSERT INTO PLANT_AREA_UNIT (UNIT_ID, AREA_ID, PLANT_ID, UNIT_NAME, UNIT_NUM) VALUES (:P0, :P0, :P0, :P1, '20')", stamp, "U" + stamp);
            // ENG_PROJ_ID is -stamp, a project id this test never inserts, so the loop has no
            // engineering project to join and stays in the result only through the outer join.
            Execute(melradex, "INSERT INTO LOOP (LOOP_ID, PLANT_ID, AREA_ID, UNIT_ID, LOOP_NAME, ENG_PROJ_ID) VALUES (:P0, :P0, :P0, :P0, :P1, :P2)", stamp, "L" + stamp, -stamp);
            Execute(melradex, "INSERT INTO COMPONENT (CMPNT_ID, LOOP_ID, CMPNT_NAME) VALUES (:P0, :P0, :P1)", stamp, "C" + stamp);
            Execute(melradex, "INSERT INTO WIRE_GROUP (WIRE_GROUP_ID, CMPNT_ID) VALUES (:P0, :P0)", stamp);
            try
            {
                ArrayList wired = MELRADEXDatabaseInterface.GetWiredLoopIDs();

                Assert.Contains(stamp, wired);
            }
            finally
            {
                // Children are deleted before their parents (wire group, component, loop, unit,
                // area, plant), and the chained conditional picks each table's own id column.
                foreach (string table in new[] { "WIRE_GROUP", "COMPONENT", "LOOP", "PLANT_AREA_UNIT", "PLANT_AREA", "PLANT" })
                    Execute(melradex, "DELETE FROM " + table + " WHERE " + (table == "WIRE_GROUP" ? "WIRE_GROUP_ID" : table == "COMPONENT" ? "CMPNT_ID"
                        : table == "LOOP" ? "LOOP_ID" : table == "PLANT_AREA_UNIT" ? "UNIT_ID" : table == "PLANT_AREA" ? "AREA_ID" : "PLANT_ID") + " = :P0", stamp);
            }
        }

        [Test]
        public void MissingProjectDateColumnsAreAddedOnOraclesInvalidIdentifierError()
        {
            // Both date columns are dropped first, so CheckProjectDateColumns has to add them
            // back.
            Execute(DatabaseUtility.ConnectToRCM(), "ALTER TABLE PROJECT_INFORMATION DROP COLUMN CREATION_DATE, DROP COLUMN CLOSURE_DATE");

            DatabaseUtility.CheckProjectDateColumns();

            ArrayList columns = new ArrayList();
            // The columns are read from the ALL_TAB_COLUMNS view for owner RCM, which shows what
            // the table now has.
            OracleDataReader reader = DatabaseUtility.ExecuteQuery(
                "SELECT COLUMN_NAME FROM ALL_TAB_COLUMNS WHERE OWNER = 'RCM' AND TABLE_NAME = 'PROJECT_INFORMATION'", DatabaseUtility.ConnectToRCM());
            while (reader.Read())
                columns.Add(DatabaseUtility.DbString(reader, "COLUMN_NAME"));
            Assert.Contains("CREATION_DATE", columns);
            Assert.Contains("CLOSURE_DATE", columns);
        }

        [Test]
        public void StartupValidationFindsTheRcmTablesTriggersAndSequences()
        {
            OracleConnection rcm = DatabaseUtility.ConnectToRCM();
            // Every name in the program's table enum, plus one table that does not exist.
            ArrayList tables = new ArrayList(Enum.GetNames(typeof(TagCheckerTool.Program.TableNames)));
            tables.Add("NO_SUCH_TABLE");

            // Only the made-up name comes back, so every real table was found and only missing
            // ones are listed.
            CollectionAssert.AreEqual(new[] { "NO_SUCH_TABLE" }, ValteRen.clsStartupValidation.ValidateTables(tables, rcm));
            CollectionAssert.IsEmpty(ValteRen.clsStartupValidation.ValidateTriggers(
                new ArrayList(Enum.GetNames(typeof(TagCheckerTool.Program.TriggerNames))), rcm));
            CollectionAssert.IsEmpty(ValteRen.clsStartupValidation.ValidateSequences(
                new ArrayList(Enum.GetNames(typeof(TagCheckerTool.Program.SequenceNames))), rcm));
        }
    }
}
