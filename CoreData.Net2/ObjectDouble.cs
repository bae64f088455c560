using System;
using System.Data;
using System.Xml;
using static CoreData.Net2.Logger;

namespace CoreData.Net2
{
   /// <summary>
   /// A double value that is serialized to xml and stored in a float column.
   ///
   /// Usage:  ObjectDouble data = new ObjectDouble ("data");
   /// </summary>
   public class ObjectDouble : ObjectData
   {

      /// <summary>
      /// Static, so the setting applies to every ObjectDouble in the process.
      /// </summary>
      private static bool _isAllowNaN = false;

      public override string getSqlType()
      {
         return "float";
      }

      public override SqlDbType getDbType()
      {
         return SqlDbType.Float;
      }

      public override int getDbSize()
      {
         return 8;
      }

      public override CDObject createCopy()
      {
         ObjectDouble newObject = new ObjectDouble (objectName);
         newObject.value = value;
         return newObject;
      }

      /// <summary>
      /// Writes the value with ToString under the current culture, which deserialize must be able
      /// to parse back.
      /// </summary>
      public override void serialize(XmlDocument doc, XmlElement element)
      {
         if (IsXmlAttribute)
         {
            element.SetAttribute(objectName,_object.ToString ());
         }
         else
         {
            XmlElement newElement = objectXml.addElementEx(doc, element, objectName, _object.ToString ()); 
            newElement.SetAttribute (CDTypeAttribute, CDTypeDouble);
         }
      }

      public override void deserialize(XmlNode node)
      {
         if (IsXmlAttribute)
         {
            _object = Utility.doubleParse (node.Attributes[objectName].Value);
         }
         else
         {
            _object = objectXml.getDoubleByName (node, objectName);
         }
         // After reading, the state is New, not Clean.
         objectState = ObjectState.StateNew;
      }

      public override void deserializeWithHint(XmlNode node, int indexHint)
      {
         if (IsXmlAttribute)
         {
            _object = Utility.doubleParse (node.Attributes[objectName].Value);
         }
         else
         {
            _object = objectXml.getDoubleByNameWithHint (node, objectName, indexHint);
         }
         objectState = ObjectState.StateNew;
      }

      public ObjectDouble(string strName):base(strName)
      {
         double data = 0;
         _object = data;
      }


      public ObjectDouble(string strName, Context context):base(strName, context)
      {
         double data = 0;
         _object = data;
      }

      /// <summary>
      /// Returns 0 in place of NaN unless NaN is allowed, and 0 when no value has been set.
      /// </summary>
      public double value
      {
         get { 
         
            // set the default.
            double actualValue = 0;

            if (_object != null) // a very special case when object is not initialized
            {
               if (Double.IsNaN( (double)_object)) // is the current value a nan
               {                            
                  if (_isAllowNaN) // are we allowing nan
                  {                   
                     actualValue = (double)_object; // return the value
                  }
               }
               else // return the current value
               {
                  actualValue = (double)_object;
               }
            }

            return actualValue;

         }
         // Marks the object dirty only on a real change. NaN compared to NaN counts as unchanged,
         // because NaN != NaN would otherwise flag it every time.
         set
         {
            bool doAssignment = false;

            // very special case object is not initialized.
            if (_object != null)
            {
               // is the current value a nan
               if ( Double.IsNaN((double)_object) ) 
               {                                         
                  // is the new value also a NaN
                  if ( Double.IsNaN(value) )
                  {

                  }
                  else // else if we are writting a proper value.
                  {
                     // we want to record this change.
                     doAssignment = true;
                  }
               }
               else // else if the current value is not a NaN
               {

                  // is the new value a NaN
                  if ( Double.IsNaN(value) )
                  {
                     // we want to record this change
                     doAssignment = true;
                  }
                  else // else if the new value is a proper value so compare it.
                  {
                     if ( (double)_object != value ) // if they are not equal
                     {
                        // we want to record this change
                        doAssignment = true;
                     }
                  }
               }
            }
            else // global not yet initialized
            {
               doAssignment = true;
            }

            // do we need to record a new value
            if (doAssignment)
            {
               _object = value;
               objectState = ObjectState.StateDirty;
            }
         }
      }

      public double valueDisplay
      {
         get { return this.value; }
      }

      /// <summary>
      /// Stores NaN as null only when NaN is allowed, otherwise 0; it is always marked dirty.
      /// </summary>
      public void set_valueNull()
      {
         double data;

         if ( _isAllowNaN )
         {
            data = Double.NaN;
            _object = data;
         }
         else
         {
            data = 0;
            _object = data;
         }

         objectState = ObjectState.StateDirty;
      }

      public static bool IsAllowNaN
      {
         get { return _isAllowNaN; }
         set { _isAllowNaN = value; }
      }

   }
}
