/*
 * Holds a byte array field that maps to an image column and travels through XML as lowercase hex
 * text. ToString encodes each byte as two characters through byteToString and nibbleToChar, and
 * deserialize reverses this through fromString, stringToByte and charToNibble. Both directions
 * read and write the inherited _object slot directly, while the public value property and the
 * clear method mark the field dirty. IsXmlAttribute decides whether the hex text goes into an
 * attribute or a child element.
 */
using System;
using System.Data;
using System.Xml;
using System.Text;

namespace CoreData.Net2
{
	public class ObjectBinary : ObjectData
	{
		public override string getSqlType()                                                   
		{
			return "image"                  ;
		}
		public override SqlDbType getDbType()                                                 
		{
			return SqlDbType.Image          ;
		}
		public override int getDbSize()                                               
		{
			return int.MaxValue              ;
		}
		public override CDObject createCopy()
		{
			ObjectBinary objNew =  new ObjectBinary(objectName);
			// The copy refers to the same byte array, and assigning through the setter leaves the
			// copy marked dirty.
			objNew.value = value ;
			return objNew;
		}

		public override void serialize(XmlDocument doc, XmlElement element)
		{
            if (IsXmlAttribute)
            {
                element.SetAttribute(objectName, ToString());
            }
            else
            {
                XmlElement objElement = objectXml.addElementEx(doc, element, objectName, ToString());
                objElement.SetAttribute(CDTypeAttribute, CDTypeBinary);
            }
		}

		public override void deserialize(XmlNode node)
		{
			if (IsXmlAttribute)
			{
				// fromString writes _object without touching objectState, so the state set below
				// is the one the field ends with; an empty string yields a zero-length array
				// rather than null.
				fromString(node.Attributes[objectName].Value);
			}
			else
			{
				fromString(objectXml.getStringByName(node, objectName));
			}
			objectState = ObjectState.StateNew;
		}

		/// <summary>
		/// constructor for ObjectBinary
		/// </summary>
		/// <param name="strName"> name of the object and does not map to a database
		/// field </param>
		public ObjectBinary(string strName) : base(strName) 
		{
		}

		public ObjectBinary(string strName, Context context) : base(strName, context)
		{
		}

		/// <summary>
		/// value - binary value
		/// </summary>
		public byte[] value
		{
			get
			{
				byte[] binaryValue = null;
				if (_object != null)
				{
					binaryValue = (byte[]) _object;
				}
				return binaryValue;
			}
			set
			{
				_object = value ;
				objectState = ObjectState.StateDirty;
			}
		}

		public void   set_valueNull()
		{
			_object = null;
			objectState = ObjectState.StateDirty;
		}

		private void  fromString(string strBinary)
		{

			// Expects an even-length string of digits and lowercase letters; each pair becomes one
			// byte, so "ab01" gives a two-byte array.
			_object = new Byte [strBinary.Length/2]               ;

			for (int indexer=0;  indexer < strBinary.Length; indexer += 2)
			{
				((byte[]) _object) [indexer/2] = (Byte) stringToByte(strBinary.Substring(indexer, 2));
			}
		}
		private byte  stringToByte (string strBinary)
		{
			return (Byte) (charToNibble(strBinary [0]) * 16 + charToNibble(strBinary [1]));
		}
		private int   charToNibble (char c)
		{
			int convertedChar =  0    ;
			// Digits sort below 'a' and map through c - '0'; letters map through c + 10 - 'a', so
			// 'a' gives 10 and 'f' gives 15, the inverse of nibbleToChar.
			if (c < 'a')
			{
				convertedChar =  c - '0' ;
			}
			else
			{
				convertedChar =  c + 10 - 'a' ;
			}
			return convertedChar      ;
		}

		public override string      ToString()
		{ 
			// A null value serializes to an empty string, which deserializes back to an empty
			// array, not to null.
			if (_object == null)
			{
				return    string.Empty                               ;
			}
			else
			{
				byte[]   binary        =   (byte[]) _object                                               ;
				StringBuilder    strBuild      =   new StringBuilder(binary.GetLength(0) * 2 + 1)                 ;

				for (int index =    0; index < binary.GetLength(0); index++)
				{
					strBuild.Append(byteToString(binary[index]))                 ;
				}
				return strBuild.ToString()                                 ;
			}
		}
		private string    byteToString (byte b)
		{
			string key       =             string.Empty ;
			// The high four bits come first: for 171, 171 >> 4 is 10, giving 'a', and 171 & 0x0f
			// is 11, giving 'b', so the byte becomes "ab".
			int partial      =            b >> 4        ;

			key              =              key + nibbleToChar(partial)  ;
			partial          =                     b & 0x0f              ;
			key              =                  key + nibbleToChar(partial);
			return key                                   ;
		}
		private char      nibbleToChar (int nibble)
		{
			char convertedNibble      =   '0'          ;
			if (nibble < 10)
			{
				convertedNibble       =   (char)(nibble + '0')               ;
			}
			else
			{
				convertedNibble       =   (char)(nibble - 10 + 'a')               ;
			}
			return convertedNibble                       ;
		}
	}
	  
}
