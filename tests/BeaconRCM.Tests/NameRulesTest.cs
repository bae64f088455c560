/*
 * Checks that a unit's ordered component list both splits a loop or tag name into its fields
 * (ParseName) and judges those fields by each component's size, character type and required flag
 * (NameIsValid). The units are built in memory from Numeric, Alpha and AlphaNumeric components.
 * ParseName gives null when the text does not follow the layout at all, while NameIsValid reports
 * rule breaks in fields that did come apart. SearchSqlTest reuses these builders.
 */
using System.Collections.Generic;
using NUnit.Framework;

namespace BeaconRCM
{
    /// <summary>
    /// Loop and tag names against a unit's naming rules (LoopUtility / TagUtility NameIsValid, ParseName).
    /// The units use only components whose check needs no database.
    /// </summary>
    [TestFixture]
    public class NameRulesTest
    {
        /// <summary>
        /// Every component made here is Required, so a name lacking any of them fails validation.
        /// Prefix is the text expected before the component's value, and Size is the length checked
        /// by NameIsValid: a five-character value fails a size of 4.
        /// </summary>
        internal static NameComponent Component(NameComponent.NameOrder attribute, string prefix, int size, NameComponent.NameType format)
        {
            NameComponent component = new NameComponent(attribute);
            component.Prefix = prefix;
            component.Size = size;
            component.Format = format;
            component.Required = true;
            return component;
        }

        // Area (2 digits), "-" unit number (2 digits), "-" loop number (4 digits): "10-20-0042".
        private static Unit LoopUnit()
        {
            Unit unit = new Unit();
            unit.UnitNumber = "20";
            unit.LoopComponents = new List<NameComponent> {
                Component(NameComponent.NameOrder.AreaName, "", 2, NameComponent.NameType.Numeric),
                Component(NameComponent.NameOrder.UnitNumber, "-", 2, NameComponent.NameType.Numeric),
                Component(NameComponent.NameOrder.LoopNumber, "-", 4, NameComponent.NameType.Numeric) };
            return unit;
        }

        // Component prefix (letters), "-" tag number (alphanumeric): "PT-01A".
        internal static Unit TagUnit()
        {
            // Internal, like Component, because SearchSqlTest starts from this unit and adds its
            // own loop components.
            Unit unit = new Unit();
            unit.UnitNumber = "20";
            unit.TagComponents = new List<NameComponent> {
                Component(NameComponent.NameOrder.ComponentPrefix, "", 2, NameComponent.NameType.Alpha),
                Component(NameComponent.NameOrder.TagNumber, "-", 3, NameComponent.NameType.AlphaNumeric) };
            return unit;
        }

        [Test]
        public void LoopNameParsesIntoComponentsAndIsValid()
        {
            // Each later component begins with its "-" prefix, so the text splits as 10, -20 and
            // -0042, and only the values land in the fields. GetName joins values and prefixes
            // again, so the last assertion checks the round trip.
            Loop loop = LoopUtility.ParseName("10-20-0042", LoopUnit());

            Assert.AreEqual("10", loop.AreaName);
            Assert.AreEqual("20", loop.UnitNumber);
            Assert.AreEqual("0042", loop.LoopNumber);
            Assert.IsTrue(LoopUtility.NameIsValid(loop));
            Assert.AreEqual("10-20-0042", LoopUtility.GetName(loop));
        }

        [Test]
        public void LoopNameBreakingTheRulesIsRejected()
        {
            Unit unit = LoopUnit();

            // A letter in a numeric component, a component too long, a missing required one.
            Assert.IsFalse(LoopUtility.NameIsValid(LoopUtility.ParseName("10-20-00A2", unit)));
            // Setting LoopNumber after a good parse isolates the size rule: 0042 passed, and five
            // digits then exceed the size of 4.
            Loop tooLong = LoopUtility.ParseName("10-20-0042", unit);
            tooLong.LoopNumber = "00042";
            Assert.IsFalse(LoopUtility.NameIsValid(tooLong));
            // With the loop number absent, a required component is missing, so the name is
            // refused.
            Assert.IsFalse(LoopUtility.NameIsValid(LoopUtility.ParseName("10-20", unit)));
            // No unit, no rules: never valid.
            Assert.IsFalse(LoopUtility.NameIsValid(new Loop()));
        }

        [Test]
        public void LoopNameNotFollowingTheLayoutDoesNotParse()
        {
            // A slash is not the "-" prefix the layout expects, empty text has nothing to split,
            // and a null unit gives no layout; each case returns null rather than a partly filled
            // Loop.
            Assert.IsNull(LoopUtility.ParseName("10/20/0042", LoopUnit()));
            Assert.IsNull(LoopUtility.ParseName("", LoopUnit()));
            Assert.IsNull(LoopUtility.ParseName("10-20-0042", null));
        }

        [Test]
        public void TagNameParsesIntoComponentsAndIsValid()
        {
            Tag tag = TagUtility.ParseName("PT-01A", TagUnit());

            Assert.AreEqual("PT", tag.ComponentPrefix);
            Assert.AreEqual("01A", tag.TagNumber);
            Assert.IsTrue(TagUtility.NameIsValid(tag));
        }

        [Test]
        public void TagNameBreakingTheRulesIsRejected()
        {
            Unit unit = TagUnit();

            // A digit in the Alpha prefix fails validation, and PT alone lacks the required tag
            // number. A plus where "-" is expected fails already in ParseName, so that case is
            // asserted null.
            Assert.IsFalse(TagUtility.NameIsValid(TagUtility.ParseName("P1-01A", unit)));
            Assert.IsFalse(TagUtility.NameIsValid(TagUtility.ParseName("PT", unit)));
            Assert.IsNull(TagUtility.ParseName("PT+01A", unit));
            Assert.IsFalse(TagUtility.NameIsValid(new Tag()));
        }
    }
}
