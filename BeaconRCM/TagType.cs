/*
 * Describes one tag type code. It is built either by hand from a code, description and CodeType,
 * or from a database row whose columns are looked up by the names in ColumnNames. When a row is
 * read, nullable columns holding DBNull keep their defaults. InBeacon and InMELRADEX start false
 * and change only through their setters.
 */
using System;
namespace BeaconRCM
{
	public class TagType
	{
		#region "Relative Column Numbers"
		/// <summary>
		/// The numbers are not used as ordinals here. Each member is turned into a column name
		/// through ToString, so every member's name must match a column in the reader's result.
		/// </summary>
		public enum ColumnNames
		{
			EQUIPMENT_CODE_ID=0,
			EQUIPMENT_CODE=1,
			DESCRIPTION=2,
			MELRADEX_USER=3,
			MELRADEX_CHG_DATE=4,
			PROC_ID=5,
			CODE_TYPE=6
		}
		#endregion
		#region "Fields"
		private int _ID = 0;
		private string _code = string.Empty;
		private string _description = string.Empty;
		private string _melradex_user = string.Empty;
		private DateTime? _melradex_chg_date = null;
		private int? _proc_id = null;
		private CodeType? _code_type = null;
		private bool _isMELRADEX = false;
		private bool _isBeacon = false;
		#endregion
		public TagType(string code, string description, CodeType codeType)
		{
			// A null or empty code throws ArgumentException. ID stays 0 until it is set.
			if(string.IsNullOrEmpty(code))
			{
				throw new ArgumentException("The parameter must not be an empty string or NULL.", "code");
			}
			this.Code = code;
			this.Description = description;
			this.CodeType = codeType;
		}
		
		public TagType(System.Data.Common.DbDataReader reader)
		{
			if(reader == null) { throw new ArgumentNullException("reader"); }
			// EQUIPMENT_CODE_ID, EQUIPMENT_CODE and CODE_TYPE are read without a DBNull check, so
			// the row must supply them. Convert.ToInt32 on DBNull throws InvalidCastException.
			_ID = Convert.ToInt32(reader[TagType.ColumnNames.EQUIPMENT_CODE_ID.ToString()]);
			_code = reader[TagType.ColumnNames.EQUIPMENT_CODE.ToString()].ToString();
			if(reader[TagType.ColumnNames.DESCRIPTION.ToString()] != System.DBNull.Value)
				_description = reader[TagType.ColumnNames.DESCRIPTION.ToString()].ToString();
			if(reader[TagType.ColumnNames.MELRADEX_USER.ToString()] != DBNull.Value) 
				_melradex_user = reader[TagType.ColumnNames.MELRADEX_USER.ToString()].ToString();
			if(reader[TagType.ColumnNames.MELRADEX_CHG_DATE.ToString()] != DBNull.Value) 
				_melradex_chg_date = (DateTime?)Convert.ToDateTime(reader[TagType.ColumnNames.MELRADEX_CHG_DATE.ToString()]);
			if(reader[TagType.ColumnNames.PROC_ID.ToString()] != DBNull.Value) 
				_proc_id = Convert.ToInt32(reader[TagType.ColumnNames.PROC_ID.ToString()]);
			// CODE_TYPE must arrive boxed as a decimal. The (decimal) unbox throws
			// InvalidCastException for any other boxed type, such as an int, before the value
			// reaches the cast to CodeType.
			_code_type = (CodeType)(decimal)reader[TagType.ColumnNames.CODE_TYPE.ToString()];
		}

		#region "Properties"
		public bool InBeacon
		{
			get { return _isBeacon; }
			set { _isBeacon = value;}
		}

		public bool InMELRADEX
		{
			get { return _isMELRADEX; }
			set { _isMELRADEX = value;}
		}

		public int ID
		{
			get { return _ID;}
			set { _ID = value;}
		}
		
		/// <summary>
		/// Setting null stores an empty string, so Code, Description and MELRADEXUser never return null.
		/// </summary>
		public string Code 
		{
			get { return _code; }
			set 
			{
				if(value == null){ value = string.Empty; }
				_code = value; 
			}
		}
		public string Description
		{
			get { return _description; }
			set 
			{
				if(value == null){ value = string.Empty; }
				_description = value; 
			}
		}
		public string MELRADEXUser
		{
			get { return _melradex_user; }
			set 
			{
				if(value == null){ value = string.Empty; }
				_melradex_user = value; 
			}
		}
		public DateTime? MELRADEXChangeDate
		{
			get { return _melradex_chg_date; }
			set { _melradex_chg_date = value; }
		}
		public int? ProcID
		{
			get { return _proc_id; }
			set { _proc_id = value; }
		}
		public CodeType? CodeType
		{
			get { return _code_type; }
			set { _code_type = value; }
		}
		#endregion

	}
}
