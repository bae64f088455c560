using System;
using System.Xml.Serialization;

namespace ValteRen
{
    /// <summary>
    /// Instances sort by name through CompareTo, with unnamed or "None" collections placed last.
    /// </summary>
    [XmlRoot("MultiRunCollection")]
    public class clsMultiRunCollection : IComparable
    {
        public string name;
        [XmlArray("MultiRuns")]
        public clsMultiRun[] multiRuns;
        #region IComparable Members

        /// <summary>
        /// A collection without a name, or named "None", sorts after everything else.
        /// </summary>
        /// <param name="obj">The clsMultiRunCollection to compare with.</param>
        /// <returns>The result of comparing name with the given collection's name.</returns>
        public int CompareTo(object obj)
        {
            // Checked before obj, so a null or "None" name returns 1 even when compared with
            // itself.
            if(name == null || name.Equals("None"))
            {
                return 1;
            }

            if(obj is clsMultiRunCollection)
            {
                // Ordinal culture-sensitive string comparison; a null name on obj makes this
                // return 1.
                return name.CompareTo(((clsMultiRunCollection)obj).name);
            }

            // Objects of any other type also sort before this one.
            return 1;
        }

        #endregion
    }
}
