/*
 * NUnit test pinning AuditUtility.IsIntermRevision: "a", "b" and "1a1" must count as interim
 * revisions, while "1" and "1a" must not.
 */
using NUnit.Framework;
using BeaconRCM;

namespace BeaconRCM
{
    [TestFixture]
    class AuditUtilityTest
    {
        [Test]
        public void TestIsIntermRevision()
        {
            Assert.IsTrue(AuditUtility.IsIntermRevision("a"));
            Assert.IsTrue(AuditUtility.IsIntermRevision("b"));
            Assert.IsTrue(AuditUtility.IsIntermRevision("1a1"));
            Assert.IsTrue(!AuditUtility.IsIntermRevision("1"));
            Assert.IsTrue(!AuditUtility.IsIntermRevision("1a"));
        }

    }

}
