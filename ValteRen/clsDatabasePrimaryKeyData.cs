using System.Xml.Serialization;
using System.Collections;

namespace ValteRen
{
	// **************************************************************************************
	// Source: clsDatabasePrimaryKeysData
	// Description: A list of entries in a table used for entering data in a table. In order
	// to be valid, the integer array or the string array or both must not be null.
	// **************************************************************************************
	[System.Xml.Serialization.XmlRoot("DatabasePrimaryKeyData")]
	public class clsDatabasePrimaryKeyData
	{
		public string primaryKeyName;

		/// <summary>
		/// Serialized under this array element name. Callers expect this array, the string array or
		/// both to be non-null.
		/// </summary>
		[System.Xml.Serialization.XmlArray("DatabasePrimaryKeyValues")]
		public int [] primaryKeyValues;

		[System.Xml.Serialization.XmlArray("DatabasePrimaryKeyValuesStrings")]
		public string [] primaryKeyValuesStrings;

		/// <summary>
		/// Removes duplicate strings. The result order follows Hashtable enumeration, not the
		/// original order. Throws if the array is null.
		/// </summary>
		public void makeValuesStringsDistinct()
		{
			Hashtable ht = new Hashtable();

			foreach(string v in primaryKeyValuesStrings)
				if(!ht.ContainsKey(v))
					ht.Add(v, 1);

			// This allocation is replaced on the next line. The array that matters comes from
			// ToArray.
			primaryKeyValuesStrings = new string[ht.Keys.Count];
			ArrayList addList = new ArrayList(ht.Keys);
			primaryKeyValuesStrings = (string[])addList.ToArray(typeof(string));
		}

		/// <summary>
		/// Same as the string version, for integers. The order is not kept, so {3,1,3} can come
		/// back as {1,3} or {3,1}.
		/// </summary>
		public void makeValuesDistinct()
		{
			Hashtable ht = new Hashtable();

			foreach(int v in primaryKeyValues)
				if(!ht.ContainsKey(v))
					ht.Add(v, 1);

			primaryKeyValues = new int[ht.Keys.Count];
			ArrayList addList = new ArrayList(ht.Keys);
			primaryKeyValues = (int[])addList.ToArray(typeof(int));
		}

		/// <summary>
		/// Both arrays must be non-null, or the first null one throws.
		/// </summary>
		public void makeAllValuesDistinct()
		{
			makeValuesDistinct();
			makeValuesStringsDistinct();
		}
	}
}
