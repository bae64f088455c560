/*
 * Keeps a sequence definition as public arrays that XmlSerializer writes and reads: parameters,
 * master elements, configuration elements, groupings, tabs and multi-run collections. Each add
 * grows an array by exactly one slot, either by copying into a new array or through Array.Resize,
 * so the array reference changes on every add. Parameters are found by name plus index:
 * SetParameter replaces the first match or appends, while AddParameter always appends. Clone and
 * AuthorizedGroups hand out copies made by the element types' own Clone or CloneList methods.
 */
using System;
using System.Data.Common;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.Collections.Generic;

namespace ValteRen
{
    [XmlRoot("BeaconMasterSequence")]
    public class clsMasterSequence
    {
        #region WRITE DATA MEMBERS FROM HARDTOSERIALIZE CLASS TO DISK

        /// <summary>
        /// Stays null until the first SetParameter or AddParameter; the parameter methods below
        /// check for null before reading it.
        /// </summary>
        [XmlArray("Parameters")]
        public clsParameter[] arrayParameter;

        [XmlArray("MasterElements")]
        public clsMasterElement[] MasterElement;

        [XmlArray("ConfigurationElements")]
        public clsConfigurationElement[] ConfigurationElement;

        [XmlArray("GroupingElements")]
        public clsGrouping[] GroupingElement;

        /// <summary>
        /// Has no XmlArray attribute, so it serializes under the field name TabsElement.
        /// </summary>
        public clsTabsViewableGroups[] TabsElement;

        [XmlArray("MultiRunElements")]
        public clsMultiRunCollection[] MultiRunElements;

        #endregion
         
        #region DATA MEMBER ACCESS METHOD
        /// <summary>
        /// Appends configurationElement unless compare reports a match with an existing entry; null
        /// input does nothing, and ConfigurationElement must already be non-null because its length
        /// is read first.
        /// </summary>
        public void addConfigurationElement(clsConfigurationElement configurationElement)
        {
            if (configurationElement != null)
            {
                clsConfigurationElement[] oldElement = new clsConfigurationElement[ConfigurationElement.GetLength(0) + 1];

                for (int index = 0; index < ConfigurationElement.GetLength(0); index++)
                {
                    // The full duplicate scan runs on the first outer pass, so any match returns
                    // before anything is copied and the stored array stays as it was; with an
                    // empty array no compare happens and the element is simply added.
                    for (int j = 0; j < ConfigurationElement.GetLength(0); j++)
                    {
                        if (configurationElement.compare(ConfigurationElement[j]))
                        {
                            return; //don't add a configuration element that seems to
                            //already exist
                        }
                    }
                    oldElement[index] = ConfigurationElement[index];
                }
                // The new element takes the last slot: with two existing entries the new array has
                // three, and it lands at index 2.
                oldElement[ConfigurationElement.GetLength(0)] = configurationElement;
                ConfigurationElement = oldElement;

            }

        }

        /// <summary>
        /// Returns the first element whose Key equals key and whose Filter, or any entry of its
        /// FilterList, equals filter; returns null when none match. FilterList is read only when
        /// the key matches and the plain Filter does not.
        /// </summary>
        public clsConfigurationElement getConfigurationElement(string key, string filter)
        {           
            foreach (clsConfigurationElement aConfigurationElement in ConfigurationElement)
            {
                if (aConfigurationElement.Key.Equals(key))
                {
                    string currentFilter = aConfigurationElement.Filter;
                    
                    // A null Filter counts as empty, so passing string.Empty as filter finds
                    // elements that have no Filter set.
                    if (currentFilter==null)
                        currentFilter=string.Empty;
                    
                    if (currentFilter.Equals(filter))  //basic use of configuration element
                        return aConfigurationElement;
                    //if it's an advanced use of configuration element
                    else
                        foreach (string currentAdvancedFilter in aConfigurationElement.FilterList)
                        {
                            if (currentAdvancedFilter.Equals(filter))
                                return aConfigurationElement;
                        }
                }
            }
            return null;
        }

        #endregion

        #region MASTER SEQUENCER FUNCTIONS

        /// <summary>
        /// Returns the first position whose Name matches by == and whose Index compares equal under
        /// String.Compare, or -1 when the array is null or nothing matches; two null indexes
        /// compare equal.
        /// </summary>
        public int FindParameter(string name, string index)
        {
            if (arrayParameter == null)
                return -1;
            for (int i = 0; i < arrayParameter.Length; ++i)
            {
                if (arrayParameter[i].Name == name
                    && String.Compare(arrayParameter[i].Index, index) == 0)
                    return i;
            }
            return -1;
        }

        public string GetParameter(string name, string index)
        {
            int i = FindParameter(name, index);
            if (i >= 0)
                return arrayParameter[i].Value ;
            else
                return null;
        }

        /// <summary>
        /// Replaces the first entry with this name and index with a fresh clsParameter, or grows
        /// the array by one and puts it last; for example, three entries with no match become four,
        /// and the new one sits at index 3.
        /// </summary>
        public void SetParameter(string name, string index, string value)
        {
            int i = FindParameter(name, index);
            if (i < 0)
            {
                if (arrayParameter != null)
                {
                    Array.Resize<clsParameter>(ref arrayParameter, arrayParameter.Length + 1);
                }
                else
                {
                    arrayParameter = (clsParameter[])Array.CreateInstance(typeof(clsParameter), 1);
                }
                i = arrayParameter.Length - 1;
            }
            clsParameter p = new clsParameter();
            p.Name = name;
            p.Index = index;
            p.Value = value;
            arrayParameter[i] = p;
        }

        /// <summary>
        /// Collects clones of every entry with this name, whatever its index: local matches first
        /// in array order, then matches from clsGlobal.InjectionParameters. Returns null only when
        /// the local array is null or empty and InjectionParameters is null; otherwise it returns a
        /// list, possibly empty.
        /// </summary>
        public List<clsParameter> GetParameterList(string name)
        {
            if ((arrayParameter == null || arrayParameter.Length == 0) && clsGlobal.InjectionParameters == null)
            {
                return null;
            }

            List<clsParameter> results = new List<clsParameter>();

            if (arrayParameter != null && arrayParameter.Length != 0)
            {
                for (int i = 0; i < arrayParameter.Length; ++i)
                {
                    if (arrayParameter[i].Name == name)
                    {
                        clsParameter p = arrayParameter[i].Clone();
                        results.Add(p);
                    }
                }
            }

            if (clsGlobal.InjectionParameters != null)
            {
                foreach (clsParameter param in clsGlobal.InjectionParameters)
                {
                    clsParameter p = param;
                    if (p.Name == name)
                    {
                        results.Add(p.Clone());
                    }
                }
            }

            return results;
        }

        /// <summary>
        /// Always appends, even when an entry with the same name and index exists; FindParameter
        /// and GetParameter then see only the first of these, while GetParameterList returns all of
        /// them.
        /// </summary>
        public void AddParameter(string name, string index, string value)
        {
            if (arrayParameter == null)
            {
                arrayParameter = (clsParameter[])Array.CreateInstance(typeof(clsParameter), 1);
            }
            else
            {
                Array.Resize<clsParameter>(ref arrayParameter, arrayParameter.Length + 1);
            }
            int i = arrayParameter.Length - 1;
            clsParameter p = new clsParameter();
            p.Name = name;
            p.Index = index;
            p.Value = value;
            arrayParameter[i] = p;
        }

        /// <summary>
        /// Appends a copy of a control parameter to the master sequence as a new master element.
        /// </summary>
        /// <param name="controlparameter">the control parameter to append</param>
        /// <param name="donotupdatequerieslistview">whether the queries list view should be left unchanged</param>
        /// <param name="category">the category of the new master element</param>
        public void AddControlParameterToMasterSequence(clsControlParameterElement controlparameter, bool donotupdatequerieslistview, string category)
        {
            if (controlparameter == null)
                return;

            clsMasterElement newelement = new clsMasterElement();
            newelement.Type = ("control parameter");
            newelement.ControlParameter = controlparameter.Clone();
            // The flag is stored as the string "1" or "0", not as a bool.
            newelement.DoNotUpdateQueriesListview = donotupdatequerieslistview ? "1" : "0";
            newelement.Category = category;
            // MasterElement is passed by ref, so AppendElement can replace the array reference
            // stored here.
            clsMasterElement.AppendElement(ref MasterElement, newelement);
        }

        /// <summary>
        /// Copies parameters, master elements, configuration elements and groupings through their
        /// CloneList methods; TabsElement and MultiRunElements are not assigned and stay null in
        /// the new sequence.
        /// </summary>
        public clsMasterSequence Clone()
        {

            clsMasterSequence newsequence = new clsMasterSequence();
            newsequence.arrayParameter = clsParameter.CloneList(arrayParameter);
            newsequence.MasterElement = clsMasterElement.CloneList(MasterElement);
            newsequence.ConfigurationElement = clsConfigurationElement.CloneList(ConfigurationElement);
            newsequence.GroupingElement = clsGrouping.CloneList((GroupingElement));
            return newsequence;
        }

        /// <summary>
        /// Sorts the grouping collection data member into alphabetical order.
        /// </summary>
        public void SortGroupsByName()
        {
            GroupingElement = clsGrouping.Sort((GroupingElement));
        }

        /// <summary>
        /// Returns null when GroupingElement is null. Otherwise returns clones of the groups that
        /// clsAccessControlTag.Authorized accepts for accessibleuser, in stored order; the list may
        /// be empty.
        /// </summary>
        public List<clsGrouping> AuthorizedGroups(string accessibleuser)
        {
            //get if null:
            if (GroupingElement == null)
                return null;

            List<clsGrouping> returnGroups = new List<clsGrouping>();
            foreach (clsGrouping unauthorizedgroup in GroupingElement)
            {
                if (clsAccessControlTag.Authorized(unauthorizedgroup.AccessControlTag, accessibleuser))
                {
                    returnGroups.Add(unauthorizedgroup.Clone());
                }
            }
            return returnGroups;
        }

        /// <summary>
        /// Appends without a duplicate check; TabsElement must be non-null, and null input leaves
        /// the array unchanged.
        /// </summary>
        public void addTabsViewableElement(clsTabsViewableGroups tabsViewAbleElement)
        {
            if (tabsViewAbleElement != null)
            {
                clsTabsViewableGroups[] oldElement= new clsTabsViewableGroups[TabsElement.GetLength(0) + 1];

                for (int index = 0; index < TabsElement.GetLength(0); index++)
                {
                    oldElement[index] = TabsElement[index];
                }
                oldElement[TabsElement.GetLength(0)] = tabsViewAbleElement;
                TabsElement = oldElement;
            }
        }
        #endregion
    }
}
