/*
 * Models a named grouping of master element names with display settings and an access-control
 * list, serialized as a Grouping element. The copy constructor and Clone copy every field. Both
 * pass the element array through clsGlobal.CopyStringArray and the tags through
 * clsAccessControlTag.CloneList, and CloneList applies Clone across an array. Equals and
 * GetHashCode compare by field values. swapElements reorders element names in place, and Sort
 * orders groupings by name through clsGroupingComparer. addUserToAccessList grows the tag array by
 * one.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Xml.Serialization;

namespace ValteRen
{
    [XmlRoot("Grouping")]
    public class clsGrouping
    {
        public String Name;
        public String CountOnly;
        public String Analysis;
        public String Description;
        public String NavTab;
        public String humanFriendlyName;
        public String isTab;

        /// <summary>
        /// Serialized as an ElementList element wrapping one child per element name.
        /// </summary>
        [XmlArray(ElementName = "ElementList")]
        public String[] MasterElements;
        [XmlArray(ElementName = "AccessControlTags")]
        public clsAccessControlTag[] AccessControlTag;

        public clsGrouping()
        {

        }

        /// <summary>
        /// other must not be null, since every field is read from it.
        /// </summary>
        public clsGrouping(clsGrouping other)
        {
            Name = other.Name;
            CountOnly = other.CountOnly;
            Analysis = other.Analysis;
            Description = other.Description;
            NavTab = other.NavTab;
            humanFriendlyName = other.humanFriendlyName;
            MasterElements = clsGlobal.CopyStringArray(other.MasterElements);
            AccessControlTag = clsAccessControlTag.CloneList(other.AccessControlTag);
            isTab = other.isTab;
        }

        /// <summary>
        /// Requires the exact same runtime type, so a subclass instance never equals a clsGrouping;
        /// AccessControlTag takes no part in equality.
        /// </summary>
        public override bool Equals(Object obj)
        {
            // Check for null values and compare run-time types.
            if (obj == null || GetType() != obj.GetType())
                return false;

            // Compare values to the actual properties of the objects
            clsGrouping other = (clsGrouping)obj;
            if (Name == other.Name && CountOnly == other.CountOnly && Description == other.Description && MasterElements == other.MasterElements && isTab == other.isTab && NavTab == other.NavTab && humanFriendlyName == other.humanFriendlyName)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Sums the hash codes of non-null fields, counting null as zero; the addition wraps on
        /// overflow under the default unchecked context.
        /// </summary>
        public override int GetHashCode()
        {
            int hashResult = 0;
            if (Name != null)
                hashResult = hashResult + Name.GetHashCode();
            if (CountOnly != null)
                hashResult = hashResult + CountOnly.GetHashCode();
            if (Description != null)
                hashResult = hashResult + Description.GetHashCode();
            if (MasterElements != null)
                hashResult = hashResult + MasterElements.GetHashCode();
            if (isTab != null)
                hashResult = hashResult + isTab.GetHashCode();
            if (Analysis != null)
                hashResult = hashResult + Analysis.GetHashCode();
            if (NavTab != null)
                hashResult = hashResult + NavTab.GetHashCode();
            if (humanFriendlyName != null)
                hashResult = hashResult + humanFriendlyName.GetHashCode();
            if (isTab != null)
                hashResult = hashResult + isTab.GetHashCode();
            return hashResult;
        }

        public clsGrouping Clone()
        {
            clsGrouping newg = new clsGrouping();
            newg.Name = Name;
            newg.CountOnly = CountOnly;
            newg.Analysis = Analysis;
            newg.Description = Description;
            newg.NavTab = NavTab;
            newg.humanFriendlyName = humanFriendlyName;
            newg.isTab = isTab;

            newg.MasterElements = clsGlobal.CopyStringArray(MasterElements);
            newg.AccessControlTag = clsAccessControlTag.CloneList(AccessControlTag);
            return newg;
        }

        /// <summary>
        /// Both a null and an empty array return null, never a zero-length array; a null element
        /// inside the array throws when Clone is called on it.
        /// </summary>
        public static clsGrouping[] CloneList(clsGrouping[] groupingelements)
        {
            if (groupingelements == null || groupingelements.Length == 0)
                return null;
            clsGrouping[] clone = new clsGrouping[groupingelements.Length];
            for (int count = 0; count < groupingelements.Length; count++)
                clone[count] = groupingelements[count].Clone();
            return clone;
        }

        /// <summary>
        /// Swaps in place; both indexes must lie within MasterElements.
        /// </summary>
        public void swapIndexes(int index1, int index2)
        {
            String holder = MasterElements[index1];
            MasterElements[index1] = MasterElements[index2];
            MasterElements[index2] = holder;
        }
        /// <summary>
        /// Keeps the last position of each name by exact match, then swaps them; returns false with
        /// no change if either name is missing. Passing the same name twice swaps a slot with
        /// itself and returns true.
        /// </summary>
        public bool swapElements(String element1, String element2)
        {
            int index1 = -1, index2 = -1;
            for (int count = 0; count < MasterElements.Length; count++)
            {
                if (MasterElements[count].Equals(element1))
                    index1 = count;
                if (MasterElements[count].Equals(element2))
                    index2 = count;
            }
            if (index1 == -1 || index2 == -1)
                return false;
            swapIndexes(index1, index2);
            return true;
        }

        /// <summary>
        /// Sorting a List copy leaves the passed array in its original order; the result is a new
        /// array.
        /// </summary>
        public static clsGrouping[] Sort(clsGrouping[] groupings)
        {
            List<clsGrouping> sorter = new List<clsGrouping>(groupings);
            clsGroupingComparer gpc = new clsGroupingComparer();
            sorter.Sort(gpc);
            return sorter.ToArray();
        }

        /// <summary>
        /// Rebuilds the tag array one slot larger, so 2 tags become 3 with user last. Each existing
        /// tag is replaced by a new one that holds just its AuthorizedUser.
        /// </summary>
        public void addUserToAccessList(String user)
        {
            if (AccessControlTag != null)
            {
                clsAccessControlTag[] actags = new clsAccessControlTag[AccessControlTag.Length + 1];
                for (int i = 0; i < AccessControlTag.Length; i++)
                {
                    actags[i] = new clsAccessControlTag();
                    actags[i].AuthorizedUser = AccessControlTag[i].AuthorizedUser;
                }
                actags[actags.Length - 1] = new clsAccessControlTag();
                actags[actags.Length - 1].AuthorizedUser = user;
                AccessControlTag = actags;
            }
            else
            {
                AccessControlTag = new clsAccessControlTag[1];
                AccessControlTag[0] = new clsAccessControlTag();
                AccessControlTag[0].AuthorizedUser = user;
            }
        }
    }

    public class clsGroupingComparer : System.Collections.Generic.IComparer<clsGrouping>
    {
        /// <summary>
        /// Nulls and then empty names sort first; otherwise names compare upper-cased, so "alpha"
        /// and "ALPHA" are equal.
        /// </summary>
        public int Compare(clsGrouping x, clsGrouping y)
        {
            if (x == null && y == null)
                return 0;
            else if (x == null)
                return -1;
            else if (y == null)
                return 1;
            else if (String.IsNullOrEmpty(x.Name) && String.IsNullOrEmpty(y.Name))
                return 0;
            else if (String.IsNullOrEmpty(x.Name))
                return -1;
            else if (String.IsNullOrEmpty(y.Name))
                return 1;
            return x.Name.ToUpper().CompareTo(y.Name.ToUpper());
        }
    }
}
