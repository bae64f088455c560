// Access files through the Jet stand-in (stubs/Jet): created with ADOX, queried through
// BeaconRCM's DatabaseUtility.ExecuteQuery_Access and MELRADEXDatabaseInterface.
using System;
using System.Collections;
using System.IO;
using ADOX;
using BeaconRCM;
using NUnit.Framework;

namespace JetStandIn.Tests
{
    /// <summary>
    /// SetUp gives each test its own new .mdb file with an open connection, and TearDown closes the
    /// connection before deleting the file.
    /// </summary>
    [TestFixture]
    public class AccessTests
    {
        private const string ConnectionPrefix = "Provider=Microsoft.Jet.OLEDB.4.0; Data Source=";
        private string _file;
        private OleDbConnection _connection;

        [SetUp]
        public void SetUp()
        {
            _file = Path.Combine(Path.GetTempPath(), "jet-" + Guid.NewGuid().ToString("N") + ".mdb");
            // The catalog creates the empty database file, so the connection is opened only after
            // the file exists.
            new CatalogClass().Create(ConnectionPrefix + _file);
            _connection = new OleDbConnection(ConnectionPrefix + _file);
            _connection.Open();
        }

        [TearDown]
        public void TearDown()
        {
            // Closed first, so the file is no longer held open when it is deleted.
            _connection.Close();
            File.Delete(_file);
        }

        [Test]
        public void ExecuteQuery_Access_CreatesInsertsAndSelects()
        {
            // ExecuteQuery_Access returns a reader even for statements without rows; it is closed
            // at once, before the next command runs.
            DatabaseUtility.ExecuteQuery_Access("CREATE TABLE [Loop List] ([LOOP_ID] LONG, [LOOP_NAME] TEXT(50))", _connection).Close();
            DatabaseUtility.ExecuteQuery_Access("INSERT INTO [Loop List] ([LOOP_ID], [LOOP_NAME]) VALUES (7, 'FIC-100')", _connection).Close();

            OleDbDataReader reader = DatabaseUtility.ExecuteQuery_Access("SELECT [LOOP_ID], [LOOP_NAME] FROM [Loop List]", _connection);
            Assert.IsTrue(reader.Read());
            // The LONG column reads back as an int, so it compares equal to 7 directly.
            Assert.AreEqual(7, reader["LOOP_ID"]);
            Assert.AreEqual("FIC-100", DatabaseUtility.DbString_Access(reader, "LOOP_NAME"));
            // A second Read returning false proves there was exactly one row.
            Assert.IsFalse(reader.Read());
            reader.Close();
        }

        [Test]
        public void ExecuteQuery_Access_OnMissingTable_ThrowsWithTheQuery()
        {
            // Assert.Throws needs the exact type, so the failure surfaces as Exception itself,
            // with both the method name and the query text in its message.
            Exception e = Assert.Throws<Exception>(() => DatabaseUtility.ExecuteQuery_Access("SELECT * FROM [NoSuchTable]", _connection));
            StringAssert.Contains("ExecuteQuery_Access", e.Message);
            StringAssert.Contains("SELECT * FROM [NoSuchTable]", e.Message);
        }

        [Test]
        public void TableNames_OfAccessFile_ListItsTables()
        {
            DatabaseUtility.ExecuteQuery_Access("CREATE TABLE LOOP (LOOP_ID LONG)", _connection).Close();
            DatabaseUtility.ExecuteQuery_Access("CREATE TABLE PANEL (PANEL_ID LONG)", _connection).Close();

            ArrayList names = MELRADEXDatabaseInterface.getAllTableNamesWithGenericConnection(_connection);

            // AreEquivalent ignores order, so the two names need only match as a set.
            CollectionAssert.AreEquivalent(new[] { "LOOP", "PANEL" }, names);
        }
    }
}
