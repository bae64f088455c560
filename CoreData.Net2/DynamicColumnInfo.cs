/*
 * Carries the settings of one dynamic column as plain get/set properties. Every public constructor
 * passes its arguments to the private Constructor, so the shorter overloads fill in defaults:
 * TextBox display, not internal, user attribute 0 and an empty default value. Whatever the
 * overload, the column type starts as String and Data as a new ObjectString; callers change either
 * one afterwards through its setter.
 */
using System;

namespace CoreData.Net2
{
	/// <summary>
	/// A container for information about the dynamic column. Is passed from the user interface to create, update, and modify DynamicColumns.
	/// Prevents the underlying strucure of the DynamicColumns from being exposted for tampering.
	/// </summary>
	public  class DynamicColumnInfo
	{
		private string _name;
		private string _description;
		private DynamicColumn.DisplayType _displayType;
		private DynamicColumn.ColumnType _columnType;
		private CDObject _data;
		private string _defaultValue;
		/// <summary>
		/// The initializers here and on _userAttribute are overwritten by Constructor, which every
		/// overload calls.
		/// </summary>
		private bool _isInternal = false;
		private int _userAttribute = 0;

		public DynamicColumnInfo (string name, string description, DynamicColumn.DisplayType displayType, bool isInternal, int userAttribute, string defaultValue)
		{
			Constructor (name, description, displayType, isInternal, userAttribute, defaultValue);
		}

		public DynamicColumnInfo (string name, string description, DynamicColumn.DisplayType displayType, bool isInternal, int userAttribute)
		{
			Constructor (name, description, displayType, isInternal, userAttribute, "");
		}

		public DynamicColumnInfo (string name, string description, DynamicColumn.DisplayType displayType, bool isInternal)
		{
			Constructor (name, description, displayType, isInternal, 0, "");
		}

		public DynamicColumnInfo (string name, string description, DynamicColumn.DisplayType displayType)
		{
			Constructor (name, description, displayType, false, 0, "");
		}

		public DynamicColumnInfo ( string name, string description )
		{
		   Constructor (name, description, DynamicColumn.DisplayType.TextBox, false, 0, "");
		}

		/// <summary>
		/// Shared by all constructors; ColumnType and Data never come from parameters here, so a
		/// non-string column needs the setters called after construction.
		/// </summary>
		private void Constructor (string name, string description, DynamicColumn.DisplayType displayType, bool isInternal, int userAttribute, string defaultValue )
		{
			_name = name;
			_description = description;
			_displayType = displayType;
			_columnType = DynamicColumn.ColumnType.String;
			// This ObjectString gets an empty name, not the column's name.
			_data = new ObjectString ("");
			_isInternal = isInternal;
			_userAttribute = userAttribute;
			_defaultValue = defaultValue;
		}

		public string Name
		{
		   get { return _name; }
		   set { _name = value; }
		}

		public string Description
		{
		   get { return _description; }
		   set { _description = value; }
		}

		public DynamicColumn.DisplayType DisplayType
		{
		   get { return _displayType; }
		   set { _displayType = value; }
		}

		public DynamicColumn.ColumnType ColumnType
		{
		   get { return _columnType; }
		   set { _columnType = value; }
		}

		public CDObject Data
		{
		   get { return _data; }
		   set { _data = value; }
		}

		public bool isInternal
		{
			get { return _isInternal; }
			set { _isInternal = value; }
		}

		public int UserAttribute
		{
			get { return _userAttribute; }
			set { _userAttribute = value; }
		}
		
		/// <summary>
		/// Stays "" unless the six-argument constructor or this setter supplies a value.
		/// </summary>
		public string DefaultValue
	   {
		   get { return _defaultValue; }
		   set { _defaultValue = value; }
	   }
	}
}
