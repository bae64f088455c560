/*
 * Holds a 32-bit integer field mapped to SqlDbType.Int with a size of 4 bytes, written to XML as
 * decimal text in an attribute or in a child element tagged with the int type. Both constructors
 * start the value at 0, and the clear method also stores 0, so none of this class's own members
 * leaves the slot null. Reading from XML sets _object directly and leaves the field new, while the
 * value setter marks it dirty only when the number changes.
 */
using System.Data;
using System.Xml;

namespace CoreData.Net2
{
	/// <summary>
	/// Summary description for a 4-byte preecision int type which maps to Int
	/// and integer in various database systems
	/// </summary>
	public class ObjectInt : ObjectData
	{
		public override string  getSqlType()                                                   
		{
			return CDTypeInt                ;
		}
		public override SqlDbType   getDbType()                                                 
		{
			return SqlDbType.Int            ;
		}
		public override int     getDbSize()                                               
		{
			return 4                        ;
		}

		public override CDObject createCopy()
		{
			ObjectInt objNew =  new ObjectInt(objectName);
			objNew.value = value ;
			return objNew;
		}

		public override void serialize(XmlDocument doc,  XmlElement element)
		{
            if (IsXmlAttribute)
            {
                element.SetAttribute(objectName,  _object.ToString())                     ;
            }
            else
            {
                XmlElement objElement = objectXml.addElementEx(doc, element, objectName,  _object.ToString());
                objElement.SetAttribute(CDTypeAttribute,  CDTypeInt)                                     ;
            }
		}

		public override void deserialize(XmlNode node)
		{
			if (IsXmlAttribute)
			{
				_object          =   Utility.intParse(node.Attributes[objectName].Value)                         ;
			}
			else
			{
				_object          =   objectXml.getIntByName(node, objectName)                   ;
			}
			objectState      =   ObjectState.StateNew                           ;
		}

		/// <summary>
		/// Same as deserialize, except that the element lookup goes through the objectXml hint
		/// variant with indexHint; the attribute form ignores the hint.
		/// </summary>
		public override void deserializeWithHint(XmlNode node, int indexHint)
		{
            if (IsXmlAttribute)
            {
				_object          =   Utility.intParse(node.Attributes[objectName].Value)                         ;
            }
            else
            {
				_object          =   objectXml.getIntByNameWithHint(node, objectName, indexHint);
            }
			objectState      =        ObjectState.StateNew                           ;
		}

		public ObjectInt(string strName) : base(strName) 
		{
			int intValue   =   0                     ;
			_object        =   intValue              ;
		
		}

		public ObjectInt(string strName, Context context) : base(strName, context) 
		{
			int intValue   =   0                     ;
			_object        =   intValue              ;
		}

		public int value
		{
			get
			{
				int intValue;
				if (_object == null)
				{
					intValue = 0;
				}
				else
				{
					intValue = (int) _object;
				}
				return intValue;
			}
			set
			{
				// Assigning the number already stored leaves objectState untouched, so writing 5
				// over 5 keeps a clean field clean; a null slot always takes the value and turns
				// dirty.
				if (_object == null || ((int) _object != value))
				{
					_object     =   value                    ;
					objectState =   ObjectState.StateDirty   ;
				}
			}
		}
		public void set_valueNull()
		{
			// A cleared integer is stored as 0 and marked dirty unconditionally, so it serializes
			// as 0, the same text as an explicit zero.
			int intValue   =   0                     ;
			_object        =   intValue              ;
			objectState    =   ObjectState.StateDirty;
		}
	}
}
