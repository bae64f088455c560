using System;
using System.Collections;

namespace ValteRen
{
    [NUnit.Framework.TestFixture]
    public class clsBeaconStockTest
    {
         /// <summary>
         /// Builds two key columns of three values each and expects one condition per row index,
         /// pairing the i-th values: 11 with 22, 33 with 44, 55 with 66, joined by "or" inside one
         /// pair of parentheses after a leading " and".
         /// </summary>
         [NUnit.Framework.TestAttribute]           // Note the square brackets
        public void Test1()
        {
            NUnit.Framework.Assert.AreEqual(1, 1);
            NUnit.Framework.Assert.AreEqual(26, 26);

            int[] panelId = new int[3];
            panelId[0]=11;
            panelId[1]=33;
            panelId[2]=55;


            int[] panelId2 = new int[3];
            panelId2[0]=22;
            panelId2[1]=44;
            panelId2[2]=66;


            clsDatabasePrimaryKeyData[] primarykeys = new clsDatabasePrimaryKeyData[2];
            clsDatabasePrimaryKeyData primaryKeyOne = new clsDatabasePrimaryKeyData();
            primaryKeyOne.primaryKeyName= "panel_id";
            primaryKeyOne.primaryKeyValues = panelId;
            primaryKeyOne.primaryKeyValuesStrings= new string[0];
            clsDatabasePrimaryKeyData primaryKeyTwo = new clsDatabasePrimaryKeyData();
            primaryKeyTwo.primaryKeyName= "panel_id2";
            primaryKeyTwo.primaryKeyValues = panelId2;
            primaryKeyTwo.primaryKeyValuesStrings=new string[0];
            primarykeys[0]=primaryKeyOne;
            primarykeys[1]=primaryKeyTwo;
            System.Collections.Hashtable htcustom= new Hashtable();
            string result;

            System.Collections.Hashtable hashTableWhereArgs = clsBeaconStock.generateWhereClauseConditions(
                "panel", primarykeys, htcustom, DatabaseConstructor.DatabaseType.Oracle);

                foreach (string key in hashTableWhereArgs.Keys)
                {
                    // Only the first entry of each hashtable value is compared, and every key must
                    // give the same text. If the returned table is empty, no clause is compared.
                    result = ((ArrayList)hashTableWhereArgs[key])[0].ToString();
                    System.Console.WriteLine("RESULT:"+result);

                    NUnit.Framework.Assert.AreEqual(result, " and ((panel_id = '11' and panel_id2 = '22') or (panel_id = '33' and panel_id2 = '44') or (panel_id = '55' and panel_id2 = '66'))");
                }

        }

         /// <summary>
         /// Fifty keys on Access fill exactly one group of fifty, so no empty group follows it.
         /// </summary>
         [NUnit.Framework.TestAttribute]
        public void FullAccessGroupHasNoEmptyGroupAfterIt()
        {
            clsDatabasePrimaryKeyData key = new clsDatabasePrimaryKeyData();
            key.primaryKeyName = "panel_id";
            key.primaryKeyValues = new int[50];
            key.primaryKeyValuesStrings = new string[0];
            for (int i = 0; i < 50; i++)
                key.primaryKeyValues[i] = i;

            ArrayList groups = (ArrayList)clsBeaconStock.generateWhereClauseConditions(
                "panel", new clsDatabasePrimaryKeyData[] { key }, new Hashtable(), DatabaseConstructor.DatabaseType.MS_Access)["panel"];

            NUnit.Framework.Assert.AreEqual(1, groups.Count);
            NUnit.Framework.StringAssert.EndsWith("(panel_id = '49'))", (string)groups[0]);
        }

         /// <summary>
         /// A null entry in the key list is passed over, in the middle or at the end, and every row
         /// keeps its clause.
         /// </summary>
         [NUnit.Framework.TestAttribute]
        public void NullKeyEntryIsSkipped()
        {
            clsDatabasePrimaryKeyData one = new clsDatabasePrimaryKeyData();
            one.primaryKeyName = "panel_id";
            one.primaryKeyValues = new int[] { 11, 33 };
            one.primaryKeyValuesStrings = new string[0];
            clsDatabasePrimaryKeyData two = new clsDatabasePrimaryKeyData();
            two.primaryKeyName = "panel_id2";
            two.primaryKeyValues = new int[] { 22, 44 };
            two.primaryKeyValuesStrings = new string[0];

            ArrayList groups = (ArrayList)clsBeaconStock.generateWhereClauseConditions(
                "panel", new clsDatabasePrimaryKeyData[] { one, null, two, null }, new Hashtable(), DatabaseConstructor.DatabaseType.Oracle)["panel"];

            NUnit.Framework.Assert.AreEqual(new[] { " and ((panel_id = '11' and panel_id2 = '22') or (panel_id = '33' and panel_id2 = '44'))" }, groups.ToArray());
        }
    }
}
