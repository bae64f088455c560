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
            // A null or "None" name sorts last; two such collections compare equal.
            if(name == null || name.Equals("None"))
            {
                if(obj is clsMultiRunCollection && (((clsMultiRunCollection)obj).name == null || ((clsMultiRunCollection)obj).name.Equals("None")))
                {
                    return 0;
                }
                return 1;
            }

            if(obj is clsMultiRunCollection)
            {
                // Culture-sensitive string comparison; obj with a null or "None" name sorts
                // after this one.
                if(((clsMultiRunCollection)obj).name == null || ((clsMultiRunCollection)obj).name.Equals("None"))
                {
                    return -1;
                }
                return name.CompareTo(((clsMultiRunCollection)obj).name);
            }

            // Objects of any other type also sort before this one.
            return 1;
        }

        #endregion
    }
}
