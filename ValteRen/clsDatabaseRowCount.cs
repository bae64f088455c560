/*
 * Holds one table's serialized row count, row hashes, primary-key columns and column schema, and
 * builds composite string keys from the key columns. generateStringKeys walks row positions,
 * taking how many there are from the first primary-key entry. At each position it joins the value
 * from every key entry with colons. getSchemaForColumn looks up the schema entry for a column
 * name.
 */
using System;
using System.Web;
using System.Xml.Serialization;
using System.Collections;

namespace ValteRen
{
    [XmlRoot("DatabaseRowCount")]
    public class clsDatabaseRowCount
    {
        public String tableName;
        public String rowCount;
        public String[] rowHashValues;
        /// <summary>
        /// Each entry holds one key column's values, indexed by row position, either as integers or
        /// as strings; generateStringKeys reads all entries in parallel.
        /// </summary>
        [XmlArray(ElementName = "DatabasePrimaryKeyData")]
        public clsDatabasePrimaryKeyData[] PrimaryKeyDataList;
        [XmlArray(ElementName = "DatabaseSchemaData")]
        public clsDatabaseSchemaData[] SchemaDataList;

        /// <summary>
        /// Builds one key per row position. For example, two key columns holding [5,6] and
        /// ["a","b"] give "5:a" and "6:b". PrimaryKeyDataList must be non-null with at least one
        /// entry, because the loop bound is read from entry 0 only. An entry with neither array
        /// long enough adds an empty part, leaving adjacent colons.
        /// </summary>
        public ArrayList generateStringKeys()
        {
            ArrayList ret = new ArrayList();
            //The very first Primary Key has the number of PK found.
            for (int count = 0; (PrimaryKeyDataList[0].primaryKeyValues != null && count < PrimaryKeyDataList[0].primaryKeyValues.Length) || (PrimaryKeyDataList[0].primaryKeyValuesStrings != null && count < PrimaryKeyDataList[0].primaryKeyValuesStrings.Length); count++)
            {
                String temp = String.Empty;
                for (int count2 = 0; count2 < PrimaryKeyDataList.Length; count2++)
                {
                    //First check the ints, then the strings.
                    if (PrimaryKeyDataList[count2].primaryKeyValues != null && PrimaryKeyDataList[count2].primaryKeyValues.Length > count)
                    {
                        temp = temp + PrimaryKeyDataList[count2].primaryKeyValues[count];
                    }
                    else if (PrimaryKeyDataList[count2].primaryKeyValuesStrings != null && PrimaryKeyDataList[count2].primaryKeyValuesStrings.Length > count)
                    {
                        temp = temp + PrimaryKeyDataList[count2].primaryKeyValuesStrings[count];
                    }
                    //Look for the last item because we want to finish the composite key.
                    if (count2 + 1 == PrimaryKeyDataList.Length)
                    {
                        //Add nothing since it is the last item.
                    }
                    else
                    {
                        // Separators go between parts only, so n key columns give n-1 colons.
                        temp = temp + ":";
                    }
                }
                ret.Add(temp);
            }
            return ret;
        }

        /// <summary>
        /// Linear, case-sensitive exact match that returns the first hit; gives null when
        /// SchemaDataList is null or no entry matches.
        /// </summary>
        public clsDatabaseSchemaData getSchemaForColumn(String column)
        {
            if (SchemaDataList != null)
            {
                foreach (clsDatabaseSchemaData data in SchemaDataList)
                {
                    if (data.fieldName.Equals(column))
                        return data;
                }
            }
            return null;
        }
    }
}
