/*
 * Pairs a field name with an integer position, and looks up the position for a name in an
 * ArrayList of these pairs, ignoring case.
 */
using System;

namespace BeaconRCM
{
    public class IndexedFieldName
    {
        public IndexedFieldName()
        {
        }
        
        #region Properties
        public string FieldName
        {
            get { return fieldName; }
	        set { fieldName = value; }
        }
        
        public int Index
        {
            get { return index; }
	        set { index = value; }
        }
        
        #endregion

        #region Methods
        /// <summary>
        /// Scans the list in order and returns the first match, so with duplicate names the earlier
        /// entry wins. A name that is not present throws instead of returning a sentinel value.
        /// </summary>
        public static int FieldIndex(System.Collections.ArrayList fields, string field)
        {
            foreach (object o in fields)
            {
                IndexedFieldName name = (IndexedFieldName)o;
                if (name.FieldName.ToLower() == field.ToLower())
                    return name.Index;
            }
            throw new Exception("IndexedFieldName::FieldIndex - unable to find field " + field + ".");
        }
        #endregion

        private string fieldName;
        private int index;

    }
}
