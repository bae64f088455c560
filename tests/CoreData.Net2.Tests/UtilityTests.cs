/*
 * Checks a set of helpers in one place. These are error numbering and message formatting, the
 * lenient parsers in Utility, the encode/decode pair in Code, file logging through Logger, posting
 * to a logger service, CSV writing and reading, and the CDXml look-ups. Most checks are plain
 * calls with fixed inputs. The logging and CSV tests write into temporary folders or files and
 * delete them again. The CDXml test covers both the XmlNodeNotFoundException and the plain
 * Exception that UsePlainException switches to, and it resets that flag in a finally block.
 */
using System;
using System.IO;
using System.Xml;
using NUnit.Framework;

namespace CoreData.Net2.Tests
{
    /// <summary>
    /// Job 4: errors, Logger, CSV files, CDXml look-ups, Utility, Code.
    /// </summary>
    [TestFixture]
    public class UtilityTests
    {
        [Test]
        public void UtilitiesParseEncodeLogAndPost()
        {
            ErrorSupport support = new ErrorSupport("Sample", ErrorBase.BaseObject);
            Error error = new Error(support, "{0} () failed.");
            // The error takes its number from the support it was created with; the test pins it at
            // 4001.
            Assert.AreEqual(4001, error.errorNumber);
            // The {0} in the format is filled with the argument, giving "load () failed.".
            Assert.AreEqual("load () failed.", new CDException(error, "load").lastError.errorTextFormat);

            Assert.AreEqual(-31, Utility.intParse("-31"));
            // Text that is not a whole number parses to 0 instead of throwing; likewise boolParse
            // does not accept "yes" as true.
            Assert.AreEqual(0, Utility.intParse("x1"));
            Assert.AreEqual(0.31, Utility.doubleParse(".31"));
            Assert.IsTrue(Utility.boolParse("True"));
            Assert.IsFalse(Utility.boolParse("yes"));
            // Only the date is kept: the time in the input is dropped and midnight of that day
            // comes back, while a string with just year and month gives DateTime.MinValue.
            Assert.AreEqual(new DateTime(2024, 3, 5), Utility.StringToDateTime("2024-03-05T09:07:02"));
            Assert.AreEqual(DateTime.MinValue, Utility.StringToDateTime("2024-03"));

            Code code = new Code();
            string encoded = code.encode("round trip", Code.KEY2);
            // The encoded text must differ from the input and decode back to it with the same key.
            Assert.AreNotEqual("round trip", encoded);
            Assert.AreEqual("round trip", code.decode(encoded, Code.KEY2));

            string folder = Path.Combine(Path.GetTempPath(), "cdn2-log-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            Logger.LogPath = folder;
            Logger.LogFile = "test.log";
            Logger.SourceName = "tests";
            Logger.post("hello log");
            // LogFile is moved to another name before test.log is read, so the check reads a file
            // the logger no longer writes to.
            Logger.LogFile = "closed.log";
            // Each post ends with the source name, a space, the message and a new line, so only
            // the end of the file is compared and whatever the logger puts before the source is
            // left free.
            StringAssert.EndsWith("tests hello log" + Environment.NewLine, File.ReadAllText(Path.Combine(folder, "test.log")));
            Directory.Delete(folder, true);

            // No logger service answers at the configured URL; Post swallows the failure.
            Assert.DoesNotThrow(() => Utility.Post("nobody listens"));
        }

        [Test]
        public void CsvFileWrittenReadsBackWithQuotedCells()
        {
            string file = Path.GetTempFileName();
            CsvFile csv = new CsvFile(file, false, true);
            CsvRow row = new CsvRow();
            row.Add(new CsvColumn("plain"));
            row.Add(new CsvColumn("a,b"));
            row.Add(new CsvColumn("say \"hi\""));
            // An empty last cell leaves a trailing comma on the written line.
            row.Add(new CsvColumn(""));
            csv.Add(row);
            // A row built from a line splits at commas into x, an empty cell and z.
            csv.Add(new CsvRow("x,,z"));
            csv.Write();

            // Cells holding a comma or a quote are wrapped in quotes with each inner quote
            // doubled, and every row ends in CR LF.
            Assert.AreEqual("plain,\"a,b\",\"say \"\"hi\"\"\"," + "\r\n" + "x,,z" + "\r\n", File.ReadAllText(file));

            // The file is deleted right after this constructor, so the cells checked below must
            // already have been read into memory.
            CsvFile back = new CsvFile(file, true);
            File.Delete(file);
            Assert.AreEqual(2, back.RowCount);
            // The trailing comma reads back as a fourth, empty cell.
            Assert.AreEqual(4, back.Row(0).ColumnCount);
            Assert.AreEqual("a,b", back.Cell(0, 1));
            Assert.AreEqual("say \"hi\"", back.Cell(0, 2));
            Assert.AreEqual("", back.Cell(0, 3));
            Assert.AreEqual(3, back.Row(1).ColumnCount);
            Assert.AreEqual("z", back.Cell(1, 2));
        }

        [Test]
        public void CsvFileReadsLineFeedRowsAndQuotedLineBreaks()
        {
            string data = "tag,size\n" + "PT-101,1/2\" NPT\n" + "\"FT-7\",\"two\nlines\"\n" + "TT-9,\"open";
            // Rows here end in a bare line feed, and one quoted cell holds a line feed of its own.
            CsvFile csv = new CsvFile(new MemoryStream(System.Text.Encoding.UTF8.GetBytes(data)));

            Assert.AreEqual(4, csv.RowCount);
            Assert.AreEqual("size", csv.Cell(0, 1));
            // A quote inside an unquoted cell is kept as a literal character.
            Assert.AreEqual("1/2\" NPT", csv.Cell(1, 1));
            // Quotes around a whole cell are removed.
            Assert.AreEqual("FT-7", csv.Cell(2, 0));
            Assert.AreEqual("two\nlines", csv.Cell(2, 1));
            // a last value whose quote is never closed is left out; the rows before it stay
            Assert.AreEqual(1, csv.Row(3).ColumnCount);
            Assert.AreEqual("TT-9", csv.Cell(3, 0));
        }

        [Test]
        public void CDXmlLookUpsFindValuesAndReportMissingNodes()
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml("<r><n>7</n><d>2.5</d><b>true</b><s/></r>");
            CDXml xml = new CDXml();
            XmlNode root = doc.DocumentElement;

            Assert.AreEqual(7, xml.getIntByName(root, "n"));
            Assert.AreEqual(2.5, xml.getDoubleByName(root, "d"));
            Assert.IsTrue(xml.getBoolByName(root, "b"));
            Assert.AreEqual(string.Empty, xml.getStringByName(root, "s"));
            // The hint does not change the answer when the node exists: n still gives "7".
            Assert.AreEqual("7", xml.getStringByNameWithHint(root, "n", 3));
            Assert.IsFalse(xml.existNodeByName(root, "missing"));

            XmlNodeNotFoundException notFound = Assert.Throws<XmlNodeNotFoundException>(() => xml.getStringByName(root, "missing"));
            // The message begins with the method name, followed by the missing name in braces.
            StringAssert.StartsWith("getNodeByName () node name {missing} was not found", notFound.lastError.errorText);
            notFound.clearException();
            Assert.Throws<XmlNodeNotFoundException>(() => xml.getIntByNameWithHint(root, "missing", 1));
            notFound.clearException();
            // An element with no children also reports the node as not found.
            Assert.Throws<XmlNodeNotFoundException>(() => xml.getNodeByName(doc.CreateElement("empty"), "n"));
            notFound.clearException();

            xml.UsePlainException = true;
            try
            {
                // Assert.Throws needs the exact type, so this shows plain mode throws Exception
                // itself, not XmlNodeNotFoundException.
                Exception plain = Assert.Throws<Exception>(() => xml.getNodeByName(root, "missing"));
            }
            finally
            {
                // Reset in finally, so the flag is off again even when the assertion fails.
                xml.UsePlainException = false;
            }
        }
    }
}
