// One test per ValteRen job, through the library's public calls on the stand-ins: the Oracle source
// is MariaDB through the Oracle stand-in (stubs/OracleClient), Access files are SQLite files through
// the Jet stand-in, xlsx goes through OpenXml. Tests that need the database are skipped (Inconclusive)
// when MariaDB with the RCM account is not reachable (bash stubs/setup-databases.sh).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.OracleClient;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DocumentFormat.OpenXml.Packaging;
using NUnit.Framework;

namespace ValteRen
{
    /// <summary>
    /// ValteRen is UI-coupled (MessageBox.Show, Cursor, DoEvents), so WinForms needs a display: with
    /// no DISPLAY set, the run starts its own Xvfb for its duration. Every message box is closed as
    /// soon as its modal loop goes idle, so no test waits for a person.
    /// </summary>
    [SetUpFixture]
    public class MessageBoxCloser
    {
        /// <summary>
        /// Closes every open form whenever the WinForms message loop goes idle. A message box's own
        /// modal loop also raises Idle, so each box closes as soon as it has been drawn. The
        /// delegate is static and readonly, so Remove detaches the same instance that Install
        /// attached.
        /// </summary>
        private static readonly EventHandler closeBoxes = (sender, e) =>
        {
            // The forms are copied to a list first because closing a form removes it from
            // Application.OpenForms, and changing a collection while enumerating it throws.
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                form.Close();
        };
        /// <summary>
        /// Set only when Install starts its own X server; otherwise null, and Remove has nothing to
        /// stop.
        /// </summary>
        private System.Diagnostics.Process xvfb;

        [OneTimeSetUp]
        public void Install()
        {
            // A display is started only when DISPLAY is unset and the Xvfb binary is at this path.
            // In any other case the tests use whatever display exists, or none.
            if (Environment.GetEnvironmentVariable("DISPLAY") == null && File.Exists("/usr/bin/Xvfb"))
            {
                // Display numbers are tried from 90 upward. Any number whose socket or lock file
                // already exists is skipped, so if X90 is taken, :91 is used.
                int display = 90;
                while (File.Exists("/tmp/.X11-unix/X" + display) || File.Exists("/tmp/.X" + display + "-lock"))
                    display++;
                // -nolisten tcp keeps the server on its Unix socket only. UseShellExecute is false
                // so the binary is started directly.
                xvfb = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("/usr/bin/Xvfb", ":" + display + " -nolisten tcp") { UseShellExecute = false });
                // Waits at most 50 × 100 ms, about five seconds, for the server's socket to appear
                // before going on.
                for (int wait = 0; wait < 50 && !File.Exists("/tmp/.X11-unix/X" + display); wait++)
                    System.Threading.Thread.Sleep(100);
                // DISPLAY is set in this process's environment, so it must happen before any form
                // is created for WinForms to pick it up.
                Environment.SetEnvironmentVariable("DISPLAY", ":" + display);
            }
            // The closer is attached whether or not a server was started here.
            Application.Idle += closeBoxes;
        }

        [OneTimeTearDown]
        public void Remove()
        {
            // Detaching the same static delegate stops forms from being closed in any later
            // WinForms code in this process.
            Application.Idle -= closeBoxes;
            // Kills the server only if Install started it and it is still running.
            if (xvfb != null && !xvfb.HasExited)
                xvfb.Kill();
        }
    }

    [TestFixture]
    public class ValteRenJobTests
    {
        /// <summary>
        /// A fresh folder for each test, made in MakeFolder; ConnectExample points the output and
        /// template directories into it.
        /// </summary>
        private string folder;

        private static string InputFile(string name)
        {
            // Input files are found under example-input in the test binary's directory, so the
            // tests work whatever the current directory is.
            return Path.Combine(TestContext.CurrentContext.TestDirectory, "example-input", name);
        }

        [SetUp]
        public void MakeFolder()
        {
            // The GUID in the name keeps repeated or concurrent runs from sharing a folder.
            folder = Path.Combine(Path.GetTempPath(), "valteren-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(folder, "output"));
            Directory.CreateDirectory(Path.Combine(folder, "templates"));
            // The loop summary template is copied in because ConnectExample sets TemplateDirectory
            // to this folder's templates subfolder.
            File.Copy(InputFile("templates/LoopSummaryTemplate.xlsx"), Path.Combine(folder, "templates", "LoopSummaryTemplate.xlsx"));
        }

        [TearDown]
        public void RemoveFolder()
        {
            // ConnectExample sets these two static fields, so they are reset here to keep one
            // test's database settings out of the next.
            clsUtility.bufferedDatabaseCollection = null;
            clsUtility.currentDatabaseName = "";
            // An IOException while deleting is swallowed, so a leftover file does not fail a test
            // that has already passed.
            try { Directory.Delete(folder, true); } catch (IOException) { }
        }

        /// <summary>
        /// The settings ValteRen reads from BeaconBQS.db.exe.config, held in memory: one Oracle
        /// database "example" (MariaDB's rcm account) writing into this test's folder.
        /// </summary>
        private DbConnection ConnectExample()
        {
            // Built in memory and placed in clsUtility's static fields, so the library reads these
            // settings instead of a configuration file.
            clsDatabaseCollection settings = new clsDatabaseCollection();
            clsDatabaseConnectionInformation example = new clsDatabaseConnectionInformation();
            example.Name = "example";
            example.Type = "Oracle";
            example.CredentialSource = "System";
            example.DataSource = "(DESCRIPTION=(ADDRESS=(PROTOCOL=TCP)(Host=127.0.0.1)(Port=3306))(CONNECT_DATA=(SID=rcm)))";
            example.OutputDirectory = Path.Combine(folder, "output");
            example.TemplateDirectory = Path.Combine(folder, "templates");
            clsDataBaseProviderInformation credentials = new clsDataBaseProviderInformation();
            credentials.CredentialSource = "System";
            credentials.Username = "rcm";
            credentials.Password = "rcm";
            // A single credentials entry, with the rcm user name and password that the connection
            // string also uses.
            example.DataBaseProviderInformationList = new[] { credentials };
            settings.DatabaseConnectionInformationList = new[] { example };
            clsUtility.bufferedDatabaseCollection = settings;
            // The name selects the "example" entry from the collection set just above.
            clsUtility.currentDatabaseName = "example";

            OracleConnection connection = new OracleConnection("Data Source=" + example.DataSource + ";User ID=rcm;Password=rcm");
            try
            {
                // If the open fails, Assert.Inconclusive throws, so the test stops here and is
                // reported as inconclusive, not failed.
                connection.Open();
            }
            catch (Exception e)
            {
                Assert.Inconclusive("MariaDB with the rcm account is not reachable: " + e.Message);
            }
            // The script is split on lines that hold only a slash. Multiline makes ^ and $ match
            // at each line, so a slash inside a statement does not split it.
            foreach (string statement in Regex.Split(File.ReadAllText(InputFile("oracle_input.sql")), @"^\s*/\s*$", RegexOptions.Multiline))
            {
                // Whole-line -- comments are removed; a comment after code on the same line stays.
                // Pieces left empty, such as the one after the last slash, are skipped.
                string sql = Regex.Replace(statement, @"^\s*--.*$", "", RegexOptions.Multiline).Trim();
                if (sql.Length > 0)
                    new OracleCommand(sql, connection).ExecuteNonQuery();
            }
            // The connection is returned open with the script applied; the caller closes or
            // disposes it.
            return connection;
        }

        private static List<string> AccessRows(string accessFile, string sql)
        {
            // Each row becomes one string: its columns converted with Convert.ToString and joined
            // by "|", for example "North Plant|Boiler|3". A DBNull value becomes an empty string.
            List<string> rows = new List<string>();
            // The Access connection string is the library's prefix with the file path appended.
            using (OleDbConnection access = new OleDbConnection(clsAuditQueries.sConnectionStringAccess + accessFile))
            {
                access.Open();
                using (OleDbDataReader reader = new OleDbCommand(sql, access).ExecuteReader())
                    while (reader.Read())
                    {
                        string[] values = new string[reader.FieldCount];
                        for (int i = 0; i < reader.FieldCount; i++)
                            values[i] = Convert.ToString(reader[i]);
                        rows.Add(string.Join("|", values));
                    }
            }
            return rows;
        }

        [Test]
        public void LoadAndSaveMasterSequence_KeepsItsElements()
        {
            // No database connection is passed; loading and saving the sequence XML is done
            // without one.
            clsMasterSequencer sequencer = new clsMasterSequencer(null);
            sequencer.quickRun = true;
            sequencer.sMasterSequenceXML = InputFile("ExampleSequence.xml");
            sequencer.LoadXml();
            // The example sequence holds four elements.
            Assert.AreEqual(4, sequencer.clsmastersequence.MasterElement.Length);

            sequencer.clsmastersequence.MasterElement[0].Query.Title = "Loops per unit, saved";
            sequencer.sMasterSequenceXML = Path.Combine(folder, "saved.xml");
            // Saved to a new file in the test folder, so the input file is left unchanged.
            sequencer.SaveXML(true, true);

            clsMasterSequencer reloaded = new clsMasterSequencer(null);
            reloaded.quickRun = true;
            reloaded.sMasterSequenceXML = sequencer.sMasterSequenceXML;
            reloaded.LoadXml();
            // The reloaded file keeps the element types in order and the edited title, which shows
            // that the save wrote the in-memory change.
            Assert.AreEqual(new[] { "query", "import", "report", "output" },
                Array.ConvertAll(reloaded.clsmastersequence.MasterElement, element => element.Type));
            Assert.AreEqual("Loops per unit, saved", reloaded.clsmastersequence.MasterElement[0].Query.Title);
        }

        [Test, Timeout(120000)]
        public void RunMasterSequence_QueryImportReportAndXlsxOutput()
        {
            DbConnection connection = ConnectExample();
            clsMasterSequencer sequencer = new clsMasterSequencer(connection);
            sequencer.quickRun = true;
            sequencer.sMasterSequenceXML = InputFile("ExampleSequence.xml");
            sequencer.LoadXml();
            // Each of the six report settings is given an empty string before the run.
            foreach (string key in new[] { clsOutput.SETTINGS_REPORT_DATE, clsOutput.SETTINGS_DATA_DATE, clsOutput.SETTINGS_REPORT_REVISION,
                clsOutput.SETTINGS_REVISION_DESCRIPTION, clsOutput.SETTINGS_RUN_DESCRIPTION, clsOutput.SETTINGS_LOGO_FILE })
                sequencer.output.Settings[key] = "";

            // The category argument is null here; the category test below passes "loops" in this
            // position to run a single category.
            sequencer.MasterSequencer(false, null, true);
            connection.Close();

            // The Access output is named after the database entry, "example", and written to its
            // output directory.
            string access = Path.Combine(folder, "output", "example.mdb");
            CollectionAssert.AreEqual(new[] { "North Plant|Boiler|3", "North Plant|Turbine|1", "South Plant|Cooling|2" },
                AccessRows(access, "select PLANT_NAME, UNIT_NAME, LOOP_COUNT from unit_loops order by PLANT_NAME, UNIT_NAME"));
            CollectionAssert.AreEqual(new[] { "North Plant|4", "South Plant|2" },
                AccessRows(access, "select PLANT_NAME, LOOP_COUNT from plant_totals order by PLANT_NAME"));
            // loop_report rows ordered by BeaconLineNumber put each plant's detail rows before its
            // subtotal: North Plant 3 + 1 = 4, then South Plant 2.
            CollectionAssert.AreEqual(new[] { "Detail|3", "Detail|1", "Subtotal|4", "Detail|2", "Subtotal|2" },
                AccessRows(access, "select BeaconStatus, LOOP_COUNT from loop_report order by BeaconLineNumber"));

            // Exactly one workbook matching LoopSummary_*.xlsx must have been written.
            string[] workbooks = Directory.GetFiles(Path.Combine(folder, "output"), "LoopSummary_*.xlsx");
            Assert.AreEqual(1, workbooks.Length);
            using (SpreadsheetDocument workbook = SpreadsheetDocument.Open(workbooks[0], false))
            {
                // InnerText runs all cell texts together with no separator, which is why the
                // expected strings read "North PlantBoiler3".
                string sheet = string.Join("", new List<WorksheetPart>(workbook.WorkbookPart.WorksheetParts).ConvertAll(part => part.Worksheet.InnerText));
                StringAssert.Contains("North PlantBoiler3", sheet);
                // A North Plant detail row followed directly by its subtotal row of 4.
                StringAssert.Contains("North PlantTurbine1North Plant4", sheet);
            }
        }

        [Test]
        public void RunMasterSequence_ACategoryRunsItsElementsAfterOthers()
        {
            string access = Path.Combine(folder, "category.mdb");
            // CreateDatabase makes an empty Access file for the sequencer's connection.
            clsAccess.CreateDatabase(access);
            // Both elements are disabled-query elements with Checked set to "True"; they differ
            // only in category and query name.
            clsMasterElement other = new clsMasterElement { Type = clsMasterSequencer.sElementTypeDisabledQuery, Checked = "True", Category = "other", Query = new clsQuery { Name = "other" } };
            clsMasterElement loops = new clsMasterElement { Type = clsMasterSequencer.sElementTypeDisabledQuery, Checked = "True", Category = "loops", Query = new clsQuery { Name = "loops" } };
            OleDbConnection connection = new OleDbConnection(clsAuditQueries.sConnectionStringAccess + access);
            clsMasterSequencer sequencer = new clsMasterSequencer(connection);
            sequencer.quickRun = true;
            // Both path checks are switched off for this run.
            sequencer.validateOutputPathOnRun = false;
            sequencer.validateTemplatePathOnRun = false;
            // The sequence is set directly instead of being loaded with LoadXml.
            sequencer.clsmastersequence = new clsMasterSequence { MasterElement = new[] { other, loops } };

            sequencer.MasterSequencer(false, "loops", true);
            connection.Close();

            // The element in category "other" gets no status list at all, while the "loops"
            // element is recorded as having run.
            Assert.IsNull(other.ElementStatusList);
            Assert.AreEqual("Ran", loops.ElementStatusList.ElementStatus[0].Status);
        }

        [Test]
        public void Import_EmptyDateIsNullAndNumbersKeepTheirPoint()
        {
            string access = Path.Combine(folder, "import.mdb");
            clsAccess.CreateDatabase(access);
            using (OleDbConnection connection = new OleDbConnection(clsAuditQueries.sConnectionStringAccess + access))
            {
                connection.Open();
                // The source column due is text, while the destination column of the same name is
                // a date.
                new OleDbCommand("create table loops_in (loop_id integer, due text(20), weight double)", connection).ExecuteNonQuery();
                new OleDbCommand("insert into loops_in values (1, '', 1.5)", connection).ExecuteNonQuery();
                new OleDbCommand("create table loops_out (loop_id integer, due date, weight double)", connection).ExecuteNonQuery();
            }
            // loop_id has no DestinationType; due is mapped as DATE and weight as NUMBER.
            clsImport import = new clsImport();
            import.SourceDatabase = access;
            import.SourceTable = "loops_in";
            import.DestinationTable = "loops_out";
            import.FieldMap = new[] {
                new clsFieldMap { Source = "loop_id" },
                new clsFieldMap { Source = "due", DestinationType = "DATE" },
                new clsFieldMap { Source = "weight", DestinationType = "NUMBER" } };
            // Receives the import's outcome; Error is passed as the assertion message so that a
            // failure shows why.
            clsElementStatus status = new clsElementStatus();

            System.Globalization.CultureInfo culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            // Under de-DE the decimal separator is a comma, so the import runs where 1.5 would be
            // written as "1,5".
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            try
            {
                new clsRunImport(import, status).ImportData();
            }
            finally
            {
                // The saved culture is restored in finally so later tests are not run under de-DE.
                System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            }

            Assert.AreEqual("Ran", status.Status, status.Error);
            // The row is found with due IS NULL, so the empty text became NULL, and weight still
            // reads 1.5.
            CollectionAssert.AreEqual(new[] { "1|1.5" },
                AccessRows(access, "select loop_id, weight from loops_out where due is null"));
        }

        [Test]
        public void CloneReport_WithoutTriggersOrAggregatedFields()
        {
            // The report comes from XML with a name and one sort field on PLANT_NAME.
            clsReport report = (clsReport)new System.Xml.Serialization.XmlSerializer(typeof(clsReport)).Deserialize(new StringReader(
                "<Report><Name>loops</Name><SortFields><clsSpecificationSortField><Field>PLANT_NAME</Field></clsSpecificationSortField></SortFields></Report>"));
            clsTrigger trigger = (clsTrigger)new System.Xml.Serialization.XmlSerializer(typeof(clsTrigger)).Deserialize(new StringReader(
                "<Trigger><TriggerField>PLANT_NAME</TriggerField></Trigger>"));

            clsReport reportCopy = report.Clone();
            Assert.AreEqual("loops", reportCopy.Name);
            // The clone keeps the name but not the trigger.
            Assert.IsNull(reportCopy.Trigger);
            Assert.AreEqual("PLANT_NAME", report.SortField[0].Clone().Field);
            // A cloned sort field keeps its field but not its aggregate field; a cloned trigger
            // likewise keeps TriggerField and not Field.
            Assert.IsNull(report.SortField[0].Clone().AggregateField);
            Assert.AreEqual("PLANT_NAME", trigger.Clone().TriggerField);
            Assert.IsNull(trigger.Clone().Field);
        }

        [Test]
        public void TranslateOracleOuterJoins_BothParsersMakeLeftOuterJoins()
        {
            // (+) after the right-hand column makes UNIT the optional side, so both parsers are
            // expected to produce PLANT LEFT OUTER JOIN UNIT.
            string oracle = "SELECT PLANT.PLANT_NAME, UNIT.UNIT_NAME FROM PLANT, UNIT WHERE PLANT.PLANT_ID = UNIT.PLANT_ID (+)";

            // The older parser lower-cases the ON condition and keeps the statement on one line.
            Assert.AreEqual("SELECT PLANT.PLANT_NAME, UNIT.UNIT_NAME FROM PLANT LEFT OUTER JOIN UNIT ON plant.plant_id = unit.plant_id",
                clsQueryParser.parseQuery(oracle));
            // The newer parser puts each clause keyword and body on separate lines and keeps the
            // ON condition's case.
            Assert.AreEqual(string.Join(Environment.NewLine, "SELECT", "PLANT.PLANT_NAME, UNIT.UNIT_NAME", "FROM", "PLANT LEFT OUTER JOIN UNIT ON PLANT.PLANT_ID = UNIT.PLANT_ID"),
                clsQueryParserNew.ParseQuery(oracle));
        }

        [Test]
        public void TranslateOracleQuery_LastOuterJoinLeadingCommentAndColumnEndingInOr()
        {
            // Here (+) is on PLANT's column, so PLANT is the optional side and the expected join
            // is RIGHT OUTER.
            string joinFirst = "SELECT PLANT.PLANT_NAME, UNIT.UNIT_NAME FROM PLANT, UNIT WHERE PLANT.PLANT_ID (+) = UNIT.PLANT_ID and UNIT.UNIT_ID > 0";
            string joinLast = "SELECT PLANT.PLANT_NAME, UNIT.UNIT_NAME FROM PLANT, UNIT WHERE UNIT.UNIT_ID > 0 and PLANT.PLANT_ID (+) = UNIT.PLANT_ID";
            // Moving the join condition from first to last in WHERE must give the same
            // translation.
            Assert.AreEqual(clsQueryParser.parseQuery(joinFirst), clsQueryParser.parseQuery(joinLast));
            StringAssert.Contains("PLANT RIGHT OUTER JOIN UNIT ON plant.plant_id = unit.plant_id", clsQueryParser.parseQuery(joinLast));

            // The leading block comment is removed; Trim drops the space it leaves behind.
            Assert.AreEqual("SELECT PLANT.PLANT_NAME FROM PLANT WHERE PLANT.PLANT_ID = 1",
                clsQueryParser.parseQuery("/* all plants */ SELECT PLANT.PLANT_NAME FROM PLANT WHERE PLANT.PLANT_ID = 1").Trim());
            // COLOR ends in the letters OR but is not treated as an operator; the double space
            // before "and" is part of the expected text.
            Assert.AreEqual("SELECT PANEL.COLOR FROM PANEL WHERE PANEL.COLOR = PANEL.DEF_COLOR  and PANEL.PANEL_ID > 0",
                clsQueryParser.parseQuery("SELECT PANEL.COLOR FROM PANEL WHERE PANEL.COLOR = PANEL.DEF_COLOR and PANEL.PANEL_ID > 0"));
        }

        [Test]
        public void TranslateToMSSQL_KeepsQuotesSubstitutionsOperatorsAndUnionParts()
        {
            // The doubled quote in the literal is kept as written.
            Assert.AreEqual(string.Join(Environment.NewLine, "SELECT", "PLANT.PLANT_NAME", "FROM", "PLANT", "WHERE", "PLANT.PLANT_NAME = 'O''Brien Works'"),
                clsQueryParserNew.ParseQuery("SELECT PLANT.PLANT_NAME FROM PLANT WHERE PLANT.PLANT_NAME = 'O''Brien Works'"));
            // The != operator passes through unchanged.
            Assert.AreEqual(string.Join(Environment.NewLine, "SELECT", "PLANT.PLANT_NAME", "FROM", "PLANT", "WHERE", "PLANT.PLANT_ID != 2"),
                clsQueryParserNew.ParseQuery("SELECT PLANT.PLANT_NAME FROM PLANT WHERE PLANT.PLANT_ID != 2"));
            // The #Unit Name# substitution and the AND before the subquery are kept.
            StringAssert.Contains("UNIT.UNIT_NAME = #Unit Name# AND",
                clsQueryParserNew.ParseQuery("SELECT UNIT.UNIT_NAME FROM UNIT WHERE UNIT.UNIT_NAME = #Unit Name# AND UNIT.PLANT_ID IN (SELECT PLANT.PLANT_ID FROM PLANT)"));
            // The parentheses around each UNION part are removed, and the UNION keyword joins the
            // first part's FROM body to the second SELECT on one line.
            Assert.AreEqual(string.Join(Environment.NewLine, "SELECT", "PLANT.PLANT_NAME", "FROM", "PLANT UNION SELECT", "UNIT.UNIT_NAME", "FROM", "UNIT"),
                clsQueryParserNew.ParseQuery("(SELECT PLANT.PLANT_NAME FROM PLANT) UNION (SELECT UNIT.UNIT_NAME FROM UNIT)"));
        }

        [Test]
        public void AppendElement_KeepsImportUnitBlendDataTransferAndUpdateField()
        {
            clsMasterElement import = new clsMasterElement { Type = "import", Import = new clsImport { Name = "plant_totals" } };
            clsMasterElement blend = new clsMasterElement { Type = "unit blend", UnitBlend = new clsUnitBlendElement { Run = "1" } };
            clsMasterElement transfer = new clsMasterElement { Type = "datatransfer", DataTransfer = new DataTransfer { Name = "to access" } };
            clsMasterElement update = new clsMasterElement { Type = "update field", UpdateField = new clsUpdateField { Field = "UNIT_NAME" } };
            // The array starts null; AppendElement receives it by ref, so it can create the array
            // and grow it on each call.
            clsMasterElement[] elements = null;
            foreach (clsMasterElement element in new[] { import, blend, transfer, update })
                clsMasterElement.AppendElement(ref elements, element);

            // Each element type keeps its own payload after being appended, in the order of the
            // calls.
            Assert.AreEqual("plant_totals", elements[0].Import.Name);
            Assert.AreEqual("1", elements[1].UnitBlend.Run);
            Assert.AreEqual("to access", elements[2].DataTransfer.Name);
            Assert.AreEqual("UNIT_NAME", elements[3].UpdateField.Field);
            Assert.AreEqual(import, elements[0]);
        }

        [Test]
        public void StartupValidation_ReportsOnlyWhatIsMissing()
        {
            using (DbConnection connection = ConnectExample())
            {
                // Each call returns only the names that are not found on the rcm account; the
                // existing ones are left out.
                CollectionAssert.AreEqual(new[] { "NO_SUCH_TABLE" },
                    clsStartupValidation.ValidateTables(new ArrayList { "LOOP", "VR_PLANT", "NO_SUCH_TABLE" }, connection));
                CollectionAssert.AreEqual(new[] { "NO_SUCH_SEQUENCE" },
                    clsStartupValidation.ValidateSequences(new ArrayList { "SEQPANEL", "NO_SUCH_SEQUENCE" }, connection));
                // A list holding only a missing trigger returns that one name.
                CollectionAssert.AreEqual(new[] { "NO_SUCH_TRIGGER" },
                    clsStartupValidation.ValidateTriggers(new ArrayList { "NO_SUCH_TRIGGER" }, connection));
            }
        }

        [Test]
        public void BeaconStockLookUp_PanelNamesOfACategory()
        {
            string stock = Path.Combine(folder, "stock.mdb");
            clsAccess.CreateDatabase(stock);
            using (OleDbConnection access = new OleDbConnection(clsAuditQueries.sConnectionStringAccess + stock))
            {
                access.Open();
                // Panel 1 is in category 410 with def_flg Y, panel 2 is in 410 with N, and panel 3
                // is in category 420.
                new OleDbCommand("create table panel (panel_id integer, panel_name text(40), panel_sub_category text(10), def_flg text(1))", access).ExecuteNonQuery();
                new OleDbCommand("insert into panel values (1, 'Marshalling A', '410', 'Y')", access).ExecuteNonQuery();
                new OleDbCommand("insert into panel values (2, 'Marshalling B', '410', 'N')", access).ExecuteNonQuery();
                new OleDbCommand("insert into panel values (3, 'Relay C', '420', 'Y')", access).ExecuteNonQuery();

                Hashtable panels = clsBeaconStock.getPanelNamesForCategory(access, "410");

                // Only panel 1 is returned, keyed by its id as the string "1" and mapped to its
                // name.
                Assert.AreEqual(1, panels.Count);
                Assert.AreEqual("Marshalling A", panels["1"]);
            }
        }

        [Test]
        public void BeaconStockInDomain_OnlyTheProjectsOwnStripConfig()
        {
            using (DbConnection connection = ConnectExample())
            {
                try
                {
                    // The tables are created on the rcm account for this test and dropped in
                    // finally, so the next run can create them again.
                    new OracleCommand("create table project (proj_id NUMBER(10), site_id NUMBER(10), proj_name VARCHAR2(40), proj_log_name VARCHAR2(40))", (OracleConnection)connection).ExecuteNonQuery();
                    new OracleCommand("create table strip_config (strip_config_id NUMBER(10), proj_id NUMBER(10), site_id NUMBER(10))", (OracleConnection)connection).ExecuteNonQuery();
                    new OracleCommand("insert into project values (71, 5, 'Stock A', 'stocker')", (OracleConnection)connection).ExecuteNonQuery();
                    new OracleCommand("insert into strip_config values (701, 71, 5)", (OracleConnection)connection).ExecuteNonQuery();
                    new OracleCommand("insert into strip_config values (702, 72, 5)", (OracleConnection)connection).ExecuteNonQuery();

                    // Strip config 701 belongs to project 71, whose log name is stocker, so it is
                    // in the domain; 702 names project 72, which has no project row.
                    Assert.AreEqual("Y", clsBeaconStock.getInDomainForStripConfig(connection, "stocker", "701"));
                    Assert.AreEqual("N", clsBeaconStock.getInDomainForStripConfig(connection, "stocker", "702"));
                }
                finally
                {
                    new OracleCommand("drop table if exists project", (OracleConnection)connection).ExecuteNonQuery();
                    new OracleCommand("drop table if exists strip_config", (OracleConnection)connection).ExecuteNonQuery();
                }
            }
        }

        [Test]
        public void BeaconStockNodes_DisableFilterCloneReadsOwnNodes()
        {
            clsBeaconStockNodeCollection nodes = new clsBeaconStockNodeCollection(clsBeaconStockNodeCollection.LibraryTreeType.Source);
            // The node collection is made a clone, and then its filter is switched off.
            nodes.setClone();
            nodes.disableFilterClone = true;

            // With the filter off, each property returns the object held in the matching field.
            Assert.AreSame(nodes.nodePanel, nodes.NodePanel);
            Assert.AreSame(nodes.nodeJunctionBox, nodes.NodeJunctionBox);
        }

        [Test]
        public void DatabaseCompare_PrimaryKeyValuesOfATable()
        {
            using (DbConnection connection = ConnectExample())
            {
                // Reads the primary key of VR_UNIT under owner RCM, together with the key values
                // its rows hold.
                clsDatabasePrimaryKeyData[] keys = clsDatabaseCompare.getPrimaryKeyData(connection, "RCM", "VR_UNIT");

                Assert.AreEqual(1, keys.Length);
                // ToUpper makes the check independent of the case in which the key name is
                // returned.
                Assert.AreEqual("UNIT_ID", keys[0].primaryKeyName.ToUpper());
                CollectionAssert.AreEqual(new[] { 10, 11, 20 }, keys[0].primaryKeyValues);
            }
        }

        [Test]
        public void TableSchemas_AnUnsupportedDatabaseIsAnError()
        {
            string file = Path.Combine(folder, "schemas.mdb");
            clsAccess.CreateDatabase(file);
            using (OleDbConnection access = new OleDbConnection(clsAuditQueries.sConnectionStringAccess + file))
            {
                // GetTableSchemas on an Access connection throws a plain Exception whose message
                // says the database is not yet supported.
                Exception error = Assert.Throws<Exception>(() => clsTableSchema.GetTableSchemas(access, "RCM"));
                StringAssert.Contains("not yet supported", error.Message);
            }
        }

        /// <summary>
        /// MELRADEX (the engineering database): plant 9001 with area 9001 and units 9001 and 9002,
        /// and loops 9101 (unit 9001) and 9102, 9103 (unit 9002; 9103 belongs to engineering project 7).
        /// </summary>
        private static OracleConnection ConnectMelradexWithUnits()
        {
            // A second account and SID, melradex, on the same port as the rcm connection.
            OracleConnection connection = new OracleConnection("Data Source=(DESCRIPTION=(ADDRESS=(PROTOCOL=TCP)(Host=127.0.0.1)(Port=3306))(CONNECT_DATA=(SID=melradex)));User ID=melradex;Password=melradex");
            try
            {
                connection.Open();
                // Counting PLANT_AREA_UNIT checks that the schema is really there, not only that
                // the login works; either failure makes the test inconclusive.
                new OracleCommand("select count(*) from PLANT_AREA_UNIT", connection).ExecuteScalar();
            }
            catch (Exception e)
            {
                Assert.Inconclusive("MariaDB with the MELRADEX schema is not reachable: " + e.Message);
            }
            // Rows left by an earlier run are removed first, so the fixed ids below do not
            // collide.
            RemoveUnits(connection);
            // Parents are inserted before children: plant, then area, then both units, then loops.
            Execute(connection, "insert into PLANT (PLANT_ID, PLANT_NAME) values (:id, :name)", 9001, "Test plant");
            Execute(connection, "insert into PLANT_AREA (AREA_ID, PLANT_ID, AREA_NAME) values (:id, :plant, :name)", 9001, 9001, "Test area");
            Execute(connection, "insert into PLANT_AREA_UNIT (UNIT_ID, AREA_ID, PLANT_ID, UNIT_NUM, UNIT_NAME) values (:id, :area, :plant, :num, :name)", 9001, 9001, 9001, "91", "Master unit");
            Execute(connection, "insert into PLANT_AREA_UNIT (UNIT_ID, AREA_ID, PLANT_ID, UNIT_NUM, UNIT_NAME) values (:id, :area, :plant, :num, :name)", 9002, 9001, 9001, "92", "Slave unit");
            // Loop 9101 is on unit 9001; loops 9102 and 9103 are on unit 9002, and 9103 has
            // engineering project 7, the others 0.
            string loop = "insert into LOOP (LOOP_ID, PLANT_ID, AREA_ID, UNIT_ID, ENG_PROJ_ID, LOOP_NAME) values (:id, :plant, :area, :unit, :project, :name)";
            Execute(connection, loop, 9101, 9001, 9001, 9001, 0, "FIC-9101");
            Execute(connection, loop, 9102, 9001, 9001, 9002, 0, "TIC-9102");
            Execute(connection, loop, 9103, 9001, 9001, 9002, 7, "PIC-9103");
            return connection;
        }

        private static void RemoveUnits(OracleConnection connection)
        {
            // Children are deleted before parents. The loop range 9100 to 9199 covers all three
            // test loops.
            Execute(connection, "delete from LOOP where LOOP_ID between :low and :high", 9100, 9199);
            Execute(connection, "delete from PLANT_AREA_UNIT where UNIT_ID between :low and :high", 9001, 9002);
            Execute(connection, "delete from PLANT_AREA where AREA_ID = :id", 9001);
            Execute(connection, "delete from PLANT where PLANT_ID = :id", 9001);
        }

        private static void Execute(OracleConnection connection, string sql, params object[] values)
        {
            OracleCommand command = new OracleCommand(sql, connection);
            // Parameters are bound by position to the :name placeholders in the order they appear.
            // For example, "(:id, :name)" with 9001 and "Test plant" binds id = 9001 and name =
            // "Test plant". A placeholder used twice needs its value given twice.
            MatchCollection names = Regex.Matches(sql, @":(\w+)");
            for (int i = 0; i < values.Length; i++)
                command.Parameters.AddWithValue(names[i].Groups[1].Value, values[i]);
            command.ExecuteNonQuery();
        }

        [Test]
        public void CloneUnit_ReadsOnlyThatUnitsRows()
        {
            using (OracleConnection connection = ConnectMelradexWithUnits())
            {
                try
                {
                    clsMasterSequencer sequencer = new clsMasterSequencer(connection);
                    // An empty configuration list, so the clone reads with no extra configuration
                    // elements.
                    sequencer.clsmastersequence = new clsMasterSequence { ConfigurationElement = new clsConfigurationElement[0] };
                    // Clones unit 9002 and returns its data as a list of tables, from which the
                    // LOOP table is taken by name.
                    ArrayList tables = clsCloneGenerator.generateClone("9002", sequencer, connection);

                    System.Data.DataTable loops = clsCloneGenerator.getDataTableByName(tables, "LOOP");
                    Assert.IsNotNull(loops);
                    List<string> names = new List<string>();
                    foreach (System.Data.DataRow row in loops.Rows)
                        names.Add(Convert.ToString(row["LOOP_NAME"]));
                    // Sorted because the row order is not part of what is checked; only 9002's two
                    // loops may appear.
                    names.Sort();
                    CollectionAssert.AreEqual(new[] { "PIC-9103", "TIC-9102" }, names);
                }
                finally
                {
                    // If the clone left the connection closed, it is reopened so the cleanup can
                    // run.
                    if (connection.State == System.Data.ConnectionState.Closed)
                        connection.Open();
                    RemoveUnits(connection);
                }
            }
        }

        [Test]
        public void UnitBlender_MovesSlaveUnitRowsToTheMaster()
        {
            using (OracleConnection connection = ConnectMelradexWithUnits())
            {
                try
                {
                    clsUnit master = new clsUnit { nID = 9001, nPlantID = 9001, nAreaID = 9001, sNumber = "91" };
                    clsUnit slave = new clsUnit { nID = 9002, nPlantID = 9001, nAreaID = 9001, sNumber = "92" };
                    // clsUnitBlender keeps its state in static fields; the calls below fill the
                    // blends, connection, owner, schemas, primary keys and unit tables before the
                    // updates are generated.
                    clsUnitBlender.clsunitblends = new List<clsUnitBlend> { new clsUnitBlend { clsunitMaster = master, clsunitSlaves = new List<clsUnit> { slave } } };
                    clsUnitBlender.Initialize();
                    clsUnitBlender.con = connection;
                    clsUnitBlender.owner = "MELRADEX";
                    clsUnitBlender.TableSchemas();
                    clsUnitBlender.ListPrimaryKeys();
                    clsUnitBlender.GenerateListTablesWithUnit();

                    List<clsQuery> blends = clsUnitBlender.GenerateUpdateSlaveUnits();
                    // The LOOP blend query is named after the master unit's number, 91.
                    clsQuery loopBlend = blends.Find(query => query.Name == "Blend LOOP unit_num 91");
                    Assert.IsNotNull(loopBlend);
                    new OracleCommand(loopBlend.Sql, connection).ExecuteNonQuery();

                    // Only rows of no engineering project (ENG_PROJ_ID 0) move to the master unit.
                    OracleCommand unitOfLoop = new OracleCommand("select UNIT_ID from LOOP where LOOP_ID = :id", connection);
                    // After the blend, 9101 stays on 9001, 9102 moves from 9002 to 9001, and 9103
                    // stays on 9002 because of its project.
                    Assert.AreEqual("9001|9001|9002", string.Join("|", new[] { 9101, 9102, 9103 }.Select(id =>
                    {
                        // The same command is reused for each id, so its parameters are cleared
                        // before the next one is added.
                        unitOfLoop.Parameters.Clear();
                        unitOfLoop.Parameters.AddWithValue("id", id);
                        return Convert.ToString(unitOfLoop.ExecuteScalar());
                    })));
                    // No blend query is generated for PLANT_AREA_UNIT.
                    Assert.IsNull(blends.Find(query => query.Name.StartsWith("Blend PLANT_AREA_UNIT")));
                }
                finally
                {
                    // The static blend list is cleared so it does not carry over into other tests.
                    clsUnitBlender.clsunitblends = null;
                    RemoveUnits(connection);
                }
            }
        }

        [Test]
        public void QueryBuilder_SelectRunsOnTheSource()
        {
            clsQueryBuilder builder = new clsQueryBuilder();
            builder.querytype = "select";
            builder.table = "VR_PLANT";
            builder.AddField(new clsField { sName = "PLANT_NAME" });
            builder.where = "PLANT_ID = 2";

            // Build quotes the field and table names but inserts the where text as given; the same
            // text is then read from builder.query.
            Assert.AreEqual("select \"PLANT_NAME\" from \"VR_PLANT\" where PLANT_ID = 2", builder.Build());
            using (DbConnection connection = ConnectExample())
                Assert.AreEqual("South Plant", new OracleCommand(builder.query, (OracleConnection)connection).ExecuteScalar());
        }

        [Test]
        public void QueryBuilder_DeleteRunsOnTheSource()
        {
            clsQueryBuilder builder = new clsQueryBuilder();
            builder.querytype = "delete";
            builder.table = "VR_PLANT";
            builder.where = "PLANT_NAME = 'Gone Plant'";

            // The delete statement is built without FROM.
            Assert.AreEqual("delete \"VR_PLANT\" where PLANT_NAME = 'Gone Plant'", builder.Build());
            using (DbConnection connection = ConnectExample())
            {
                OracleCommand insert = new OracleCommand("insert into VR_PLANT values (18, :name)", (OracleConnection)connection);
                insert.Parameters.AddWithValue("name", "Gone Plant");
                insert.ExecuteNonQuery();
                // The delete removes only the row inserted just above, and the count returns to
                // the two plants from the loaded data.
                Assert.AreEqual(1, new OracleCommand(builder.query, (OracleConnection)connection).ExecuteNonQuery());
                Assert.AreEqual(2, Convert.ToInt32(new OracleCommand("select count(*) from VR_PLANT", (OracleConnection)connection).ExecuteScalar()));
            }
        }

        [Test]
        public void QueryBuilder_UnknownQueryTypeIsRefused()
        {
            clsQueryBuilder builder = new clsQueryBuilder();
            builder.querytype = "merge";

            // An unknown query type throws, and the message is also kept in status.
            Exception refused = Assert.Throws<Exception>(() => builder.Build());
            StringAssert.Contains("not yet implemented", refused.Message);
            Assert.AreEqual(refused.Message, builder.status);
        }

        [Test]
        public void DatabaseConstructor_CopiesAnAccessFileWithoutTableMappings()
        {
            string source = Path.Combine(folder, "source.mdb");
            string copy = Path.Combine(folder, "copy.mdb");
            clsAccess.CreateDatabase(source);
            using (OleDbConnection access = new OleDbConnection(clsAuditQueries.sConnectionStringAccess + source))
            {
                access.Open();
                new OleDbCommand("create table plant (plant_id integer, plant_name text(40))", access).ExecuteNonQuery();
                new OleDbCommand("insert into plant values (1, 'North Plant')", access).ExecuteNonQuery();
                new OleDbCommand("insert into plant values (2, 'South Plant')", access).ExecuteNonQuery();
            }

            // Access to Access from an existing file into a new one; afterwards the copy holds the
            // plant table and both of its rows.
            new DatabaseConstructor().databaseInitializer(DatabaseConstructor.DatabaseType.MS_Access, DatabaseConstructor.DatabaseType.MS_Access,
                new OleDbConnection(clsAuditQueries.sConnectionStringAccess + source), new OleDbConnection(clsAuditQueries.sConnectionStringAccess + copy));

            CollectionAssert.AreEqual(new[] { "1|North Plant", "2|South Plant" }, AccessRows(copy, "select plant_id, plant_name from plant order by plant_id"));
        }

        [Test]
        public void UpdateScript_AnEmptyDateStaysEmpty()
        {
            using (OracleConnection connection = ConnectMelradexWithUnits())
            {
                try
                {
                    // Plant 9001 as it was read, with no CHG_DATE.
                    System.Data.DataTable plant = new System.Data.DataTable("PLANT");
                    plant.Columns.Add("PLANT_ID", typeof(int));
                    plant.Columns.Add("PLANT_NAME", typeof(string));
                    plant.Columns.Add("CHG_DATE", typeof(DateTime));
                    // The date column holds DBNull, as for a row read with no CHG_DATE.
                    plant.Rows.Add(9001, "Test plant", DBNull.Value);

                    // Builds a sequence from the table names and a table keyed by name; the insert
                    // for the plant's first row is named PLANT_INSERT0.
                    clsMasterSequencer script = clsBQSDatabaseUtility.generateUpdateMasterSequencer(connection, new ArrayList { "PLANT" }, new Hashtable { { "PLANT", plant } });

                    clsMasterElement insert = Array.Find(script.clsmastersequence.MasterElement, element => element.Query.Name == "PLANT_INSERT0");
                    Assert.IsNotNull(insert);
                    // Every value is quoted as text, the integer id included, while the empty date
                    // becomes an unquoted NULL.
                    StringAssert.EndsWith("VALUES ('9001', 'Test plant', NULL)", insert.Query.Sql);
                }
                finally
                {
                    RemoveUnits(connection);
                }
            }
        }

        [Test]
        public void QueryBuilderWhere_ACopyBuildsTheSameSql()
        {
            clsExpressionElement join = new clsExpressionElement
            {
                BooleanFunction = "=",
                Field1 = new clsFieldElement { TableName = "PLANT", FieldName = "PLANT_ID" },
                Field2 = new clsFieldElement { TableName = "UNIT", FieldName = "PLANT_ID" },
                JoinType = "left",
                OracleJoin = "1",
            };
            clsExpressionElement table = new clsExpressionElement { Table = new clsTableElement { TableName = "UNIT" } };
            List<clsParameter> parameters = new List<clsParameter>();
            List<clsField> aliases = new List<clsField>();

            // Empty parameter and alias lists are passed; a clone of the join renders quoted table
            // and field names, and a clone of the table element renders the bare name.
            Assert.AreEqual("\"PLANT\".\"PLANT_ID\" = \"UNIT\".\"PLANT_ID\" (+)", join.Clone().Expression(parameters, aliases));
            Assert.AreEqual("UNIT", table.Clone().Expression(parameters, aliases));
        }
    }
}
