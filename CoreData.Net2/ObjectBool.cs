/*
 * Wraps a single boolean member value for the data layer. It maps to a SQL bit column, builds the
 * default and nullability clauses for a column definition, and moves the value to and from XML as
 * either an attribute or a typed child element. The value lives in the inherited _object field.
 * Setters flag the member dirty only on a real change, while deserialization leaves it marked new.
 */
using System;
using System.Xml;

namespace CoreData.Net2
{
	public class ObjectBool : ObjectData
	{
		bool _defaultValue = false;

		public override string getSqlType()
		{
			return "bit";
		}

		public override System.Data.SqlDbType getDbType()
		{
			return System.Data.SqlDbType.Bit;
		}

		public override int getDbSize()
		{
			return 1;
		}

		public override CDObject createCopy()
		{
			ObjectBool result = new ObjectBool( this.objectName );

			result.value = value;

			return result; 
		}		

		public override object DefaultValue()
		{
			return _defaultValue;
		}

		/// <summary>
		/// Overwrites the current value with the new default too, and from then on the column is
		/// declared not null with a default. A value that is not a boolean makes the cast throw.
		/// </summary>
		public override void SetDefaultValue( object value )
		{
			_hasDefaultValue = true;
			_defaultValue = (bool) value;
			_object = _defaultValue;
		}
		
		/// <summary>
		/// Example: a default of true gives " default 1 ", a default of false gives " default 0 ",
		/// and no default gives an empty string.
		/// </summary>
		public override string GetSqlDefaultClause()
		{
			string result = String.Empty;

			if ( _hasDefaultValue )
			{
				string tempValue = "0";
				
				if ( _defaultValue )
				{
					tempValue = "1";
				}

				result = " default " + tempValue + " ";
			}

			return result;
		}

		/// <summary>
		/// A member with a default is declared not null, since every row then gets a value; without
		/// one the column accepts null.
		/// </summary>
		public override string GetSqlNullableClause()
		{
			string result = " null ";

			if ( _hasDefaultValue )
			{
				result = " not null ";
			}

			return result;
		}

		public override void serialize(XmlDocument doc, XmlElement element) 
		{
			if ( IsXmlAttribute )
			{
				element.SetAttribute( objectName, _object.ToString() ); 
			}
			else
			{
				XmlElement newElement = objectXml.addElementEx( doc, element, objectName, _object.ToString() );
				newElement.SetAttribute( CDTypeAttribute, CDTypeBool );
			}
		}
		
		/// <summary>
		/// With a default, a missing attribute or child element falls back to that default. Without
		/// one, the value is read directly, and the attribute or element is expected to exist.
		/// </summary>
		public override void deserialize(XmlNode node)
		{
			if ( _hasDefaultValue )
			{
				if ( IsXmlAttribute )
				{
					if ( objectXml.existAttributeByName( node, objectName ) )
					{
						_object = Utility.boolParse( node.Attributes[ objectName ].Value );
					}
					else
					{
						_object = _defaultValue;
					}
				}
				else
				{
					if ( objectXml.existNodeByName( node, objectName ) )
					{
						_object = objectXml.getBoolByName( node, objectName );
					}
					else
					{
						_object = _defaultValue;
					}
				}
			}
			else
			{
				if ( IsXmlAttribute )
				{
					_object = Utility.boolParse( node.Attributes[ objectName ].Value );
				}
				else
				{
	            	_object = objectXml.getBoolByName( node, objectName );
				}
			}
			
			objectState = ObjectState.StateNew;
		}

		/// <summary>
		/// Unlike deserialize, a missing attribute falls back to the default whether or not one was
		/// set. The element case hands the default and the position hint to the XML helper.
		/// </summary>
		public override void deserializeWithHint(XmlNode node, int indexHint)
		{
			if ( IsXmlAttribute )
			{
				if ( objectXml.existAttributeByName( node, objectName ) )
				{
					_object = Utility.boolParse( node.Attributes[ objectName ].Value );
				}
				else
				{
					_object = _defaultValue;
				}
			}
			else
			{
	            _object = objectXml.getBoolByNameWithHint( node, objectName, indexHint, _defaultValue );
			}
			
			objectState = ObjectState.StateNew;
		}
		
		/// <summary>
		/// Starts from false unless a default is already flagged by the time this body runs.
		/// </summary>
		public ObjectBool( string strName ) : base( strName )
		{
			bool tempValue = false;
			if ( _hasDefaultValue )
			{
				tempValue = _defaultValue;
			}
			_object = tempValue;
		}
		
		public ObjectBool( string strName, Context context ) : base( strName, context )
		{
			bool tempValue = false;
			if ( _hasDefaultValue )
			{
				tempValue = _defaultValue;
			}
			_object = tempValue;
		}

		/// <summary>
		/// Reading falls back to the default while _object is null. Writing the value already held
		/// leaves the state untouched.
		/// </summary>
		public bool value
		{
			get
            {
				bool result = _defaultValue;

				if ( _object != null )
				{
					result = (bool) _object;
				}

				return result;
			}
			set
			{
				if ( _object == null || (bool)_object != value )
				{
					_object = value;
					objectState = ObjectState.StateDirty;
				}
			}
		}

		/// <summary>
		/// Stores false rather than null, so the getter then returns false, and always marks the
		/// member dirty.
		/// </summary>
		public void set_valueNull()
		{
			_object = false;
			objectState = ObjectState.StateDirty;
		}		
	}
}
