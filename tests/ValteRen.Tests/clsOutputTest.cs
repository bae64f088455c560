/*
 * NUnit checks for clsOutput's spreadsheet column helpers: letters map to 1-based numbers as in
 * A=1, Z=26 and AA=27, numbers map back to letters, and getColumnsBetween lists the columns
 * strictly between two letters.
 */
using System;
using NUnit.Framework;
using ValteRen;
using System.Collections;

namespace ValteRen
{
    [TestFixture]
    public class clsOutputTest
    {
        [Test]
        public void TestValueOfExcelColumn()
        {
            Assert.AreEqual(1, clsOutput.valueOfExcelColumn("A"));
            Assert.AreEqual(26, clsOutput.valueOfExcelColumn("Z"));
            Assert.AreEqual(27, clsOutput.valueOfExcelColumn("AA"));
         
        }
        [Test]
        public void TestExcelColumnFromValue()
        {
            // BC is 2*26+3=55 and EBX is 5*676+2*26+24=3456, so EBZ, two columns further on, is
            // 3458.
            Assert.AreEqual("BC", clsOutput.excelColumnFromValue(55));
            Assert.AreEqual("EBX", clsOutput.excelColumnFromValue(3456));
            Assert.AreEqual("A", clsOutput.excelColumnFromValue(1));
            Assert.AreEqual("Z", clsOutput.excelColumnFromValue(26));
            Assert.AreEqual("EBZ", clsOutput.excelColumnFromValue(3458));
        }
        [Test]
        public void TestExcelColumns()
        {
            // Converting letters to a number and back must return the starting letters.
            Assert.AreEqual("RF", clsOutput.excelColumnFromValue(clsOutput.valueOfExcelColumn("RF")));
            Assert.AreEqual("G", clsOutput.excelColumnFromValue(clsOutput.valueOfExcelColumn("G")));
            Assert.AreEqual("YYY", clsOutput.excelColumnFromValue(clsOutput.valueOfExcelColumn("YYY")));
        }
        [Test]
        public void TestGetColumnsBetween()
        {
            ArrayList results = new ArrayList();
            results.Add("D");

            //Between C and E is just 'D'
            ArrayList colsBetween = clsOutput.getColumnsBetween("C", "E");
            // NUnit's AreEqual compares the two ArrayLists element by element, not by reference.
            Assert.AreEqual(results, colsBetween);

            colsBetween = clsOutput.getColumnsBetween("M", "BB");
            // M is 13 and BB is 54, so the columns strictly between them are 14 to 53, which makes
            // 40.
            Assert.AreEqual(40, colsBetween.Count);

            //No columns between A and A
            colsBetween = clsOutput.getColumnsBetween("A", "A");
            Assert.AreEqual(0, colsBetween.Count);
        }
    }
}
