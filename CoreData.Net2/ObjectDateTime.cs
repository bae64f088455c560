/*
 * Wraps a date-time member that is stored in SQL as a fixed 20-character string rather than a
 * native date type. The DateTime lives in _object. The string property formats it with the long
 * pattern and parses it back. Serialization and deserialization both go through that string, so
 * XML and the database see the same text. New instances start at the current local time.
 */
using System;
using System.Xml;

namespace CoreData.Net2
{
	public class ObjectDateTime : ObjectData
	{
		public static string DateFormatString = "yyyyMMddHHmmss";

		/// <summary>
		/// Exactly 20 characters long, matching char(20) and the length FromString requires; the
		/// six trailing digits are fractions of a second.
		/// </summary>
		public static string DateLongFormatString = "yyyyMMddHHmmssffffff";

		public override string getSqlType()
		{
			return "char(20)";
		}

		public override System.Data.SqlDbType getDbType()
		{
			return System.Data.SqlDbType.Char;
		}

		public override int getDbSize()
		{
			return 20;
		}

		public override CDObject createCopy()
		{
			ObjectDateTime result = new ObjectDateTime( this.objectName );

			result.value = value;

			return result; 
		}		

		public override void serialize(XmlDocument doc, XmlElement element) 
		{
			if ( IsXmlAttribute )
			{
				element.SetAttribute( objectName, value );
			}
			else
			{
				XmlElement newElement = objectXml.addElementEx( doc, element, objectName, value );
				newElement.SetAttribute( CDTypeAttribute, CDTypeDateTime );
			}
		}
		
		public override void deserialize(XmlNode node)
		{
			if ( IsXmlAttribute )
			{
				// Goes through the value setter, which may flag the member dirty; the state is
				// reset to new right after.
				value = node.Attributes[ objectName ].Value;
			}
			else
			{
	            value = objectXml.getStringByName( node, objectName );
			}
			
			objectState = ObjectState.StateNew;
		}

		public ObjectDateTime( string strName ) : base( strName )
		{
			// A fresh member holds the current time, not MinValue.
			_object   = DateTime.Now;
		}
		
		public ObjectDateTime( string strName, Context context ) : base( strName, context )
		{
			_object   = DateTime.Now;
		}

		public DateTime dateTime
		{
			get
            {
				DateTime date = DateTime.MinValue;

				if ( _object != null )
				{
					date = (DateTime) _object;
				}

				return date;
			}
			set
			{
				if ( _object == null || (DateTime)_object != value )
				{
					_object = value;
					objectState = ObjectState.StateDirty;
				}
			}
		}

		public string value
		{
			get
            {
                return dateTime.ToString( DateLongFormatString );
			}
			// Compares only down to the millisecond, so values that differ in finer fractions of a
			// second do not count as a change.
			set
			{
				DateTime dateValue = FromString( value );

				if ( ((DateTime)_object).Year != dateValue.Year ||
					 ((DateTime)_object).Month != dateValue.Month ||
					 ((DateTime)_object).Day != dateValue.Day ||
					 ((DateTime)_object).Hour != dateValue.Hour ||
					 ((DateTime)_object).Minute != dateValue.Minute ||
					 ((DateTime)_object).Second != dateValue.Second ||
					 ((DateTime)_object).Millisecond != dateValue.Millisecond )
				{
					_object = dateValue;
					objectState = ObjectState.StateDirty;
				}
			}
		}

		public static DateTime StringToDateTime( string value )
		{
			return FromString( value );
		}

		/// <summary>
		/// Reads fixed positions: year 0-3, month 4-5, day 6-7, hour 8-9, minute 10-11, second
		/// 12-13 and milliseconds 14-16. Digits 17-19 are ignored. Null or any length other than 20
		/// gives MinValue.
		/// </summary>
		private static DateTime FromString( string value )
		{
			if ( value != null && value.Length == DateLongFormatString.Length )
			{
				int year = Utility.intParse( value.Substring( 0, 4 ) );
				int month = Utility.intParse( value.Substring( 4, 2 ) );
				int day = Utility.intParse( value.Substring( 6, 2 ) );
				int hour = Utility.intParse( value.Substring( 8, 2 ) );
				int minute = Utility.intParse( value.Substring( 10, 2 ) );
				int second = Utility.intParse( value.Substring( 12, 2 ) );
				int millisecond = Utility.intParse( value.Substring( 14, 3 ) );

				return new DateTime( year, month, day, hour, minute, second, millisecond );
			}
			
			return DateTime.MinValue;
		}

		/// <summary>
		/// Uses MinValue as the empty marker, which the string property still formats as 20
		/// characters.
		/// </summary>
		public void set_valueNull()
		{
			_object = DateTime.MinValue;
			objectState = ObjectState.StateDirty;
		}		
	}
}
