// ValteRen's example: puts the Oracle-side input (input/oracle_input.sql) into the "example"
// database named in BeaconBQS.db.exe.config, loads the master sequence input/ExampleSequence.xml
// and runs it, then prints where each output went.
using System;
using System.Data.Common;
using System.Data.OracleClient;
using System.IO;
using System.Text.RegularExpressions;
using ValteRen;

namespace ValteRen.Example
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string baseFolder = AppDomain.CurrentDomain.BaseDirectory;
            string inputFolder = Path.Combine(baseFolder, "input");
            // The argument is made absolute before the next line changes the current directory, so
            // a relative sequence path is taken from the caller's directory, not from the input
            // folder.
            string sequenceFile = args.Length > 0 ? Path.GetFullPath(args[0]) : Path.Combine(inputFolder, "ExampleSequence.xml");
            // From here on, relative paths such as oracle_input.sql below,
            // Query.DestinationDatabase and the output folder are resolved against the input
            // folder.
            Directory.SetCurrentDirectory(inputFolder);

            clsUtility.currentDatabaseName = "example";
            DbConnection connection = clsUtility.connectToSelectedDatabase("example");
            // A failed connection ends the run with exit code 1 before any SQL is read.
            if (connection == null)
            {
                Console.Error.WriteLine("Could not connect to the example database.");
                return 1;
            }

            // Multiline lets ^ and $ match at each line, so the text is cut at every line holding
            // only a slash and optional spaces; "A\n/\nB\n/" gives "A\n", "\nB\n" and an empty
            // last piece.
            foreach (string statement in Regex.Split(File.ReadAllText("oracle_input.sql"), @"^\s*/\s*$", RegexOptions.Multiline))
            {
                // Only lines that start with optional spaces and -- are dropped; a -- comment
                // after code on the same line stays in the statement.
                string sql = Regex.Replace(statement, @"^\s*--.*$", "", RegexOptions.Multiline).Trim();
                // Empty pieces, such as the one after the final slash or a piece made only of
                // comments, are skipped; the cast needs the example connection to be an
                // OracleConnection.
                if (sql.Length > 0)
                    new OracleCommand(sql, (OracleConnection)connection).ExecuteNonQuery();
            }

            // The sequencer works on the same open connection that ran the input SQL, and Status
            // is hooked up before LoadXml so its messages are echoed too.
            clsMasterSequencer sequencer = new clsMasterSequencer(connection);
            sequencer.sMasterSequenceXML = sequenceFile;
            sequencer.Status += message => Console.WriteLine("  " + message);
            sequencer.LoadXml();
            // The report strings a program's settings screen gives the xlsx output.
            sequencer.output.Settings[clsOutput.SETTINGS_REPORT_DATE] = DateTime.Today.ToString("yyyy-MM-dd");
            sequencer.output.Settings[clsOutput.SETTINGS_DATA_DATE] = DateTime.Today.ToString("yyyy-MM-dd");
            sequencer.output.Settings[clsOutput.SETTINGS_REPORT_REVISION] = "1";
            sequencer.output.Settings[clsOutput.SETTINGS_REVISION_DESCRIPTION] = "Example run";
            sequencer.output.Settings[clsOutput.SETTINGS_RUN_DESCRIPTION] = "ValteRen example";
            sequencer.output.Settings[clsOutput.SETTINGS_LOGO_FILE] = "";
            Console.WriteLine("Running " + sequenceFile);
            sequencer.MasterSequencer(false, null, true);

            // Resolved after the directory change, so a relative output location lies under the
            // input folder.
            string outputFolder = Path.GetFullPath(clsUtility.getFileOutputLocation());
            foreach (clsMasterElement element in sequencer.clsmastersequence.MasterElement)
            {
                // Each element is reported by the first of Query, Import, Report and Output that
                // is set; for Output, a spreadsheet named Report.xlsx matches every Report_*.xlsx
                // in the output folder, including files left from earlier runs.
                if (element.Query != null)
                    Console.WriteLine("query  " + element.Query.Name + " -> table [" + element.Query.Name + "] in " + Path.GetFullPath(element.Query.DestinationDatabase));
                else if (element.Import != null)
                    Console.WriteLine("import " + element.Import.Name + " -> " + Path.Combine(outputFolder, element.Import.Database) + (!string.IsNullOrEmpty(element.Import.Error) ? " (" + element.Import.Error + ")" : ""));
                else if (element.Report != null)
                    Console.WriteLine("report " + element.Report.Name + " -> table [" + element.Report.ReportTable + "] in " + Path.Combine(outputFolder, element.Report.Database));
                else if (element.Output != null)
                    foreach (string file in Directory.GetFiles(outputFolder, Path.GetFileNameWithoutExtension(element.Output.ReportSpreadsheet) + "_*" + Path.GetExtension(element.Output.ReportSpreadsheet)))
                        Console.WriteLine("output " + element.Output.Name + " -> " + file);
            }
            // The exit code is 0 even when an import recorded an error; those errors appear only
            // in the printed lines.
            connection.Close();
            return 0;
        }
    }
}
