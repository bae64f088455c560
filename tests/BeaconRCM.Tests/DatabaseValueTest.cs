/*
 * Checks the literal SQL text DatabaseUtility writes for dates, blobs and strings under the Oracle
 * make, and that makes without a rule throw a plain Exception. Each assertion compares the whole
 * text, so quoting, case and spacing all count.
 */
using System;
using NUnit.Framework;

namespace BeaconRCM
{
    /// <summary>
    /// How DatabaseUtility writes values into RCM SQL text (DateValue, DbBlob, DbString*) and reads blobs back.
    /// </summary>
    [TestFixture]
    public class DatabaseValueTest
    {
        private const DatabaseUtilityConstant.DatabaseMake Oracle = DatabaseUtilityConstant.DatabaseMake.Oracle;

        [Test]
        public void DateValueIsAnOracleToDate()
        {
            // The time of day is dropped: only day, month and year reach the to_date literal, in
            // dd-mm-yyyy order, with zero-padded day and month.
            Assert.AreEqual("to_date('03-12-2026','dd-mm-yyyy')", DatabaseUtility.DateValue(new DateTime(2026, 12, 3, 17, 5, 0), Oracle));
            Assert.Throws<Exception>(() => DatabaseUtility.DateValue(DateTime.Now, DatabaseUtilityConstant.DatabaseMake.SqlServer));
        }

        [Test]
        public void BlobTextIsWrittenAsHexAndReadBackFromBytes()
        {
            // Each character becomes two hex digits inside single quotes, so eight characters give
            // sixteen digits. Empty text gives an empty quoted literal and null gives the bare
            // keyword null, so the two stay distinct in the statement.
            Assert.AreEqual("'4869207468657265'", DatabaseUtility.DbBlob("Hi there", Oracle));
            Assert.AreEqual("''", DatabaseUtility.DbBlob("", Oracle));
            Assert.AreEqual("null", DatabaseUtility.DbBlob(null, Oracle));
            Assert.Throws<Exception>(() => DatabaseUtility.DbBlob("x", DatabaseUtilityConstant.DatabaseMake.unspecified));
            // What the database hands back for '4869207468657265' is the bytes; they read as the text again.
            Assert.AreEqual("Hi there", DatabaseUtility.hexDecode(new byte[] { 0x48, 0x69, 0x20, 0x74, 0x68, 0x65, 0x72, 0x65 }));
        }

        [Test]
        public void StringsAreQuotedAndEmptyOnesBecomeNull()
        {
            // Embedded single quotes are doubled. The optional second argument decides whether
            // empty text stays '' or becomes null, and null input gives null.
            Assert.AreEqual("'O''Neil'", DatabaseUtility.DbStringModify("O'Neil"));
            Assert.AreEqual("''", DatabaseUtility.DbStringModify(""));
            Assert.AreEqual("null", DatabaseUtility.DbStringModify("", false));
            Assert.AreEqual("null", DatabaseUtility.DbStringModify(null));

            // The select form carries its own comparison, because empty text has to match with is
            // null: in SQL, = null matches no row.
            Assert.AreEqual(" = 'O''Neil'", DatabaseUtility.DbStringSelect("O'Neil", Oracle));
            Assert.AreEqual(" is null", DatabaseUtility.DbStringSelect("", Oracle));
            Assert.Throws<Exception>(() => DatabaseUtility.DbStringSelect("x", DatabaseUtilityConstant.DatabaseMake.unspecified));
        }
    }
}
