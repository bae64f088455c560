using System;
using System.Collections;
using System.Reflection;

namespace CoreData.Net2
{
	/// <summary>
	/// Each Dynamic table needs to resolve to a Type at runtime, so that the data is
	/// mapped back to the table. Runtime types are DynamicData, DynamicComboBoxData.
   /// The runtime type is different that the Type of the generated object.  The runtime
   /// type postfixes "Data" to the type name and merges the original type with the basic
   /// data type.
   /// 
   /// User developers must mainipluate object data in terms of the original type not the runtime
   /// type.  If not, the code will crash.
	/// </summary>
  public class DynamicData : ObjectUser
	{

      public ObjectString data;
      public ObjectInt columnPk;
      public ObjectInt hintHeight;

      public DynamicData (Context context) : base (context)
		{
		}


		public DynamicColumn GetColumn ()
		{
			return (DynamicColumn)ObjectUser.RestoreFromCache(ObjectContext, typeof(DynamicColumn), columnPk.value);
		}

      public ObjectData GetData()
      {
         ObjectString temp = new ObjectString ("data");
         temp.value = data.value;
         return (ObjectData) temp;
      }

      public DynamicComboBoxInfo GetComboBoxInfo()
      {
         DynamicComboBoxInfo info = null;

         DynamicColumn column = this.GetColumn();
         // Only ComboBox columns hold the "parentType,listName,pk,..." string this method parses.
         if ( column.displayType.value != (int)DynamicColumn.DisplayType.ComboBox)
         {
            throw new Exception("DynamicData.GetComboBoxInfo () cannot return this information because the DynamicColumn.DisplayType is not ComboBox.");
         }

         // An empty value is filled from the column default and written back into data, so the
         // default is stored on the object from then on.
         if (data.value.Length == 0)
         {
            // copy the information from the master data.
            data.value = column.defaultValue.value;
         }

         // Needs at least two parts; an empty or single-part value throws
         // IndexOutOfRangeException. Example: "Shop,items,4,9" gives parent "Shop", list "items",
         // pks 4 and 9.
         string[] parts = data.value.Split(new char[1]{','} );

         // first is parent type

         // second is list name

         // third is a comma delimted list of ints 
         info = new DynamicComboBoxInfo(parts[0], parts[1]);

         ArrayList pkList = new ArrayList(parts.Length - 2);
         for(int i = 2; i < parts.Length; i++)
         {
            pkList.Add(Utility.intParse (parts[i]));
         }

         info.PkList = pkList;
         return info;
      }

      /// <summary>
      /// Writes the same comma format that GetComboBoxInfo parses; an empty pk list leaves just
      /// "parentType,listName".
      /// </summary>
      private void PutComboBoxInfo(DynamicComboBoxInfo info)
      {
         string value = info.ParentType + "," + info.ListName;

         ArrayList pkList = info.PkList;
         for(int i = 0; i < pkList.Count; i++)
         {
            int pk = (int)pkList[i];
            value = value + "," + pk.ToString();
         }

         data.value = value;
      }


      /// <summary>
      /// Lists every item of the parent's named list, loaded from the column's masterPk object.
      /// Each list item type must have public fields name, description and originalPk.
      /// </summary>
      public ArrayList GetComboBoxAllValueList()
      {
         ArrayList objectList = new ArrayList ();

         DynamicComboBoxInfo info = this.GetComboBoxInfo ();

         // get the dynamic column for this master data
         DynamicColumn column = this.GetColumn();

         TypeLibrary lib = CDObject.GetTypeLibrary(info.ParentType);

         Type parentType = lib.GetTypeFromLibrary(info.ParentType);

         // get the data
         ObjectUser user = ObjectUser.RestoreFromCache(ObjectContext, parentType, column.masterPk.value);

         // make a native data value
         FieldInfo field = parentType.GetField(info.ListName);

         // cast this as an ObjectList
         ObjectList list = (ObjectList) field.GetValue(user);        

         for ( int i = 0; i < list.count; i++)
         {
            ObjectUser item = (ObjectUser)list[i];


            DynamicComboBoxValue boxValue = new DynamicComboBoxValue ();
            // get the pk
            boxValue.pk = item.pk;

            // get the name

            field = list.type.GetField("name");
            ObjectString name = (ObjectString)field.GetValue(item);
            boxValue.name = name.value;

            // get the description
            field = list.type.GetField("description");
            ObjectString description = (ObjectString)field.GetValue(item);
            boxValue.description = description.value;

            // get the original pk
            field = list.type.GetField("originalPk");
            ObjectInt originalPk = (ObjectInt)field.GetValue(item);
            boxValue.originalPk = originalPk.value;

            objectList.Add (boxValue);
         }

         return objectList;     
      }

      /// <summary>
      /// Like GetComboBoxAllValueList, but restores only the given pks, each of which must be an
      /// int.
      /// </summary>
      public ArrayList GetComboBoxSelectedValueList(ArrayList pkList)
      {
         ArrayList objectList = new ArrayList ();

         DynamicComboBoxInfo info = this.GetComboBoxInfo ();

         // get the dynamic column for this master data
         DynamicColumn column = this.GetColumn();

         TypeLibrary lib = CDObject.GetTypeLibrary(info.ParentType);

         Type parentType = lib.GetTypeFromLibrary(info.ParentType);

         // get the data
         ObjectUser user = ObjectUser.RestoreFromCache(ObjectContext, parentType, column.masterPk.value);

         // make a native data value
         FieldInfo field = parentType.GetField(info.ListName);

         // cast this as an ObjectList
         ObjectList list = (ObjectList) field.GetValue(user);         

         // constructor is never used below.
         ConstructorInfo constructor = list.type.GetConstructor(System.Type.EmptyTypes);

         for ( int i = 0; i < pkList.Count; i++)
         {
            ObjectUser item = ObjectUser.RestoreFromCache(ObjectContext, list.type, (int)(pkList[i]));

            DynamicComboBoxValue boxValue = new DynamicComboBoxValue ();
            // get the pk
            boxValue.pk = item.pk;

            // get the name

            field = list.type.GetField("name");
            ObjectString name = (ObjectString)field.GetValue(item);
            boxValue.name = name.value;

            // get the description
            field = list.type.GetField("description");
            ObjectString description = (ObjectString)field.GetValue(item);
            boxValue.description = description.value;

            // get the original pk
            field = list.type.GetField("originalPk");
            ObjectInt originalPk = (ObjectInt)field.GetValue(item);
            boxValue.originalPk = originalPk.value;


            objectList.Add (boxValue);
         }

         return objectList;     
      }

      /// <summary>
      /// Replaces only the pk part; the parent type and list name stay as they were.
      /// </summary>
      public void PutComboBoxSelectedPkList( ArrayList pkList)
      {
         DynamicComboBoxInfo info = this.GetComboBoxInfo ();
         info.PkList = pkList;

         this.PutComboBoxInfo(info);
      }
	}
}
