/*
 * Holds a text field mapped to an ntext column and written to XML either as an attribute or as a
 * child element tagged with the string type. Constructors and the clear method store an empty
 * string, and the setter turns null into an empty string, so this class's own members keep the
 * value non-null. Deserialization writes _object directly and marks the field new; only the setter
 * and the clear method mark it dirty.
 */
using System;
using System.Data;
using System.Xml;

namespace CoreData.Net2
{
	public class ObjectString : ObjectData
	{
		public override string getSqlType()                                                   
		{
			return "ntext"                  ;
		}
		public override SqlDbType getDbType()                                                 
		{
			return SqlDbType.NText          ;
		}
		public override int getDbSize()                                               
		{
			// Size reported with the NText type, equal to 2^30 - 1.
			return 1073741823               ;
		}

		public override CDObject createCopy()
		{
			ObjectString objNew =  new ObjectString(objectName);
			objNew.value = value ;
			return objNew;
		}

		public override void serialize(XmlDocument doc, XmlElement element)
		{
            if (IsXmlAttribute)
            {
			    element.SetAttribute(objectName, _object.ToString())                          ;
            }
            else
            {
			    XmlElement objElement = objectXml.addElementEx(doc, element, objectName,  (String) _object)     ;
			    objElement.SetAttribute(CDTypeAttribute, CDTypeString)                                ;
            }
		}

		public override void deserialize(XmlNode node)
		{
			if (IsXmlAttribute)
			{
				_object =  node.Attributes[objectName].Value                                ;
			}
			else
			{
				 _object =  objectXml.getStringByName(node, objectName)                       ;
			}
			objectState =  ObjectState.StateNew                                       ;
		}

		public override void deserializeWithHint(XmlNode node, int indexHint)
		{
            if (IsXmlAttribute)
            {
				_object =  node.Attributes[objectName].Value                                ;
            }
            else
            {
			    // The hint variant passes indexHint to the objectXml lookup; the attribute form
			    // ignores it.
			    _object          =   objectXml.getStringByNameWithHint(node, objectName, indexHint)      ;
            }
			objectState      =   ObjectState.StateNew                                       ;
		}

		public ObjectString(string strName) : base(strName) 
		{
			string str =  string.Empty    ;
			_object    =  str             ;
		
		}

		public ObjectString(string strName, Context context) : base(strName, context)
		{
			string str =  string.Empty    ;
			_object    =  str             ;
		}

		/// <summary>
		/// value - string value
		/// </summary>
		public string value
		{
			get
			{
				string strValue;
				if (_object == null)
				{
					strValue =  string.Empty          ;
				}
				else
				{
					strValue =  (String) _object      ;
				}
				return strValue                       ;
			}
			set
			{
				if (value == null)
				{
					value    =  string.Empty          ;
				}
				// The comparison is case-sensitive, so changing "abc" to "ABC" marks the field
				// dirty while assigning "abc" again does not; null has already become an empty
				// string at this point.
				if (_object == null || String.Compare((String) _object, value, false) != 0)
				{
					_object  =  value                 ;
					objectState =  ObjectState.StateDirty ;
				}
			}
		}

		public void   set_valueNull()
		{
			// Clearing stores an empty string rather than null and marks the field dirty even if
			// it was already empty.
			string str   =   string.Empty    ;
			_object      =   str             ;
			objectState  =   ObjectState.StateDirty ;
            
		}
	}
}
