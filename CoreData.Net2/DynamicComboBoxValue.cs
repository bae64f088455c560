using System;
using System.Collections;

namespace CoreData.Net2
{
    /// <summary>
    /// A single value of a dynamic combobox.
    /// </summary>
    public class DynamicComboBoxValue
    {
        /// <summary>
        /// The 0 default doubles as the "not found" value returned by FindNewComboPk.
        /// </summary>
        public int pk = 0;
        /// <summary>
        /// The key used with the parent pk in the "yp" lookup to find this value's pk in the list.
        /// </summary>
        public int originalPk = 0;
        public string name = "";
        public string description = "";

        public DynamicComboBoxValue()
        {
        }
    }

    /// <summary>
    /// Object containg information about a specific dynamic combobox. This class renamed from DynamicComboBoxValueList to DynamicComboBoxInfo
    /// because it was easily confused with another class called DynamicComboBoxValue.
    /// </summary>
    public class DynamicComboBoxInfo 
    {						
        string _parentType = null;				// Name of the master object type
        /// <summary>
        /// Starts as an empty list, not null, so callers can add to it at once; the setter can
        /// still put null in.
        /// </summary>
        ArrayList _pkList = new ArrayList();		// A list of pk nos for DynamicComboBoxValue objects	
        string _listName = null;		    // The reflected list name in master object type that holds the combobox data


        /// <summary>
        /// The two names together form the "yp" procedure name and the link table name, so their
        /// spelling must match the type library.
        /// </summary>
        public DynamicComboBoxInfo(string parentType, string listName)
        {
            this._parentType = parentType;
            this._listName = listName;
        }

        public string ParentType
        {
            get { return _parentType; }
            set { _parentType = value; }
        }

        public string ListName
        {
            get { return _listName; }
            set { _listName = value; }
        }

        public ArrayList PkList
        {
            get { return _pkList; }
            set { _pkList = value; }
        }
    }
}
