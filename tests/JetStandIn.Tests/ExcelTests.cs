// .xls imports through the Jet stand-in (stubs/Jet, ExcelDataReader) by BeaconRCM's own
// ConfigurationUtility.ImportTagTypes, which also writes the codes to the RCM database
// (MariaDB through the Oracle client stand-in; stubs/setup-databases.sh).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BeaconRCM;
using NUnit.Framework;

namespace JetStandIn.Tests
{
    /// <summary>
    /// Each test runs with a temporary folder as its working directory, holding the settings
    /// written in SetUp; TearDown restores the previous directory and deletes the folder.
    /// </summary>
    [TestFixture]
    public class ExcelTests
    {
        private string _oldDirectory;
        private string _directory;

        [SetUp]
        public void SetUp()
        {
            // ConfigurationUtility keeps its settings in Beacon.exe.config in the working directory.
            _oldDirectory = Environment.CurrentDirectory;
            _directory = Path.Combine(Path.GetTempPath(), "jet-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(_directory);
            Environment.CurrentDirectory = _directory;
            DatabaseConnectionInformation info = new DatabaseConnectionInformation();
            info.Host = "127.0.0.1";
            info.Port = 3306;
            info.Username = "rcm";
            info.Password = "rcm";
            info.SID = "rcm";
            ConfigurationUtility.SetRCMDatabaseConnectionInfo(info);
            // The settings are read back right after they are written, with the argument set to
            // true.
            ConfigurationUtility.GetRCMDatabaseConnectionInfo(true);
        }

        [TearDown]
        public void TearDown()
        {
            // The old directory is restored first, so the temporary folder is no longer the
            // current one when it is deleted.
            Environment.CurrentDirectory = _oldDirectory;
            Directory.Delete(_directory, true);
        }

        [Test]
        public void ImportTagTypes_FromXls_ReturnsTheCodesOfItsFirstColumn()
        {
            string file = Path.Combine(TestContext.CurrentContext.TestDirectory, "data", "TagTypes.xls");

            // The import also writes the codes to the RCM database, so the finally deletes them
            // whether or not the assertions pass.
            IList<TagType> tags = ConfigurationUtility.ImportTagTypes(file, CodeType.TagInstrumentLetter);
            try
            {
                // Codes come in sheet order, so the second code, "JPT", is the one described as
                // "Pressure Transmitter".
                CollectionAssert.AreEqual(new[] { "JFT", "JPT", "JTT" }, tags.Select(t => t.Code).ToArray());
                Assert.AreEqual("Pressure Transmitter", tags[1].Description);
            }
            finally
            {
                ConfigurationUtility.DeleteTagTypes(tags);
            }
        }
    }
}
