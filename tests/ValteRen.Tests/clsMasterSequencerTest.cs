/*
 * Tests for clsMasterSequencer's status trimming. Each test builds a master element tree by hand,
 * hangs it on the sequencer's clsmastersequence, calls reduceQueryStatuses or
 * reduceElementStatuses with a keep count, and then checks the trimmed array. The query test first
 * calls the method before any elements exist, so the empty case is covered.
 */
using System;
using NUnit.Framework;
using ValteRen;

namespace ValteRen
{
    [TestFixture]
    public class clsMasterSequencerTest
    {
        /// <summary>
        /// Type string given to the fake master element in TestReduceQueryStatuses.
        /// </summary>
        private const string MASTER_ELEMENT_TYPE_QUERY_STATUS = "query status";

        [Test]
        public void TestReduceQueryStatuses()
        {
            // A null argument with no master sequence set must still let reduceQueryStatuses
            // return quietly.
            clsMasterSequencer sequencer = new clsMasterSequencer(null);

            //don't choke on electing to keep zero query status elements.
            try
            {
                sequencer.reduceQueryStatuses(3);
            }
            catch (Exception)
            {
                // Any exception from the call fails the test at once. Assert.Fail's own exception
                // is raised inside the catch, outside the try, so it is not swallowed.
                Assert.Fail();
            }

            // make a fake set of query element...
            sequencer.clsmastersequence = new clsMasterSequence();
            // One slot, filled at the end once the element is fully built.
            sequencer.clsmastersequence.MasterElement = new clsMasterElement[1];

            clsMasterElement newElement = new clsMasterElement();
            newElement.Type = MASTER_ELEMENT_TYPE_QUERY_STATUS;
            newElement.QueryStatus = new clsQueryStatusElement();
            newElement.QueryStatus.arrayofQueryStatusList = new clsQueryStatusList[1];
            newElement.QueryStatus.arrayofQueryStatusList[0] = new clsQueryStatusList();
            // Four statuses share one name; the two at 2:03:21 have equal times, which covers ties
            // when trimming.
            newElement.QueryStatus.arrayofQueryStatusList[0].QueryStatus = new clsQueryStatus[4];

            clsQueryStatus status = new clsQueryStatus();
            status.Name = "TEST 1";
            status.StartTime = "12/3/2010 2:03:24 PM";

            // Entries are stored newest first except for the two at 2:03:21. Only the count is
            // checked later, not which entries remain.
            newElement.QueryStatus.arrayofQueryStatusList[0].QueryStatus[0] = status;

            status = new clsQueryStatus();
            status.Name = "TEST 1";
            status.StartTime = "12/3/2010 2:03:21 PM";

            newElement.QueryStatus.arrayofQueryStatusList[0].QueryStatus[1] = status;

            status = new clsQueryStatus();
            status.Name = "TEST 1";
            status.StartTime = "12/3/2010 2:03:21 PM";

            newElement.QueryStatus.arrayofQueryStatusList[0].QueryStatus[2] = status;

            status = new clsQueryStatus();
            status.Name = "TEST 1";
            status.StartTime = "12/3/2010 2:03:20 PM";

            newElement.QueryStatus.arrayofQueryStatusList[0].QueryStatus[3] = status;

            sequencer.clsmastersequence.MasterElement[0] = newElement;
            try
            {
                // Four statuses with a keep count of 3, so exactly one entry must be dropped.
                sequencer.reduceQueryStatuses(3);
            }
            catch
            {
                Assert.Fail();
            }
            // Keeping 3 of 4 must leave exactly three entries in the array.
            Assert.AreEqual(3, newElement.QueryStatus.arrayofQueryStatusList[0].QueryStatus.Length);
        }

        [Test]
        public void ReduceElementStatusesToZeroKeepsTheNewest()
        {
            clsMasterSequencer sequencer = new clsMasterSequencer(null);
            clsMasterElement element = new clsMasterElement();
            element.ElementStatusList = new clsElementStatusList();
            element.ElementStatusList.ElementStatus = new clsElementStatus[2];
            // Both statuses share a Filter value, and the older one comes first, so keeping the
            // newest means dropping index 0.
            element.ElementStatusList.ElementStatus[0] = new clsElementStatus { Filter = "example", StartTime = "12/3/2010 2:03:20 PM" };
            element.ElementStatusList.ElementStatus[1] = new clsElementStatus { Filter = "example", StartTime = "12/3/2010 2:03:24 PM" };
            sequencer.clsmastersequence.MasterElement = new clsMasterElement[] { element };

            // As in reduceQueryStatuses, 0 keeps only the most current status.
            sequencer.reduceElementStatuses(0);

            Assert.AreEqual(1, element.ElementStatusList.ElementStatus.Length);
            // StartTime is compared as the exact stored text, so the surviving entry must be the
            // 2:03:24 object itself.
            Assert.AreEqual("12/3/2010 2:03:24 PM", element.ElementStatusList.ElementStatus[0].StartTime);
        }
    }
}
