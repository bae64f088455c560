/*
 * NUnit fixture with one explicit test that runs the master element combining routine on local
 * files.
 */
using NUnit.Framework;

namespace ValteRen
{
    [TestFixture]
    public class clsUtilityTest
    {
        [Explicit("Needs the bqs master element files in a developer's own folder (C:\\Documents and Settings\\...), which do not ship.")]
        [Test]
        public void TestCombineMasterElements()
        {
            // No assertions: the test passes unless this call throws.
            clsUtility.CombineMasterElements(clsUtility.GetMasterElementFiles(), @"C:\Documents and Settings\belnotor\Desktop\Master Queries\Master Queries", "AllMasterElements.xml");
        }
    }
}
