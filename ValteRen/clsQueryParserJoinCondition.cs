/*
 * Represents one join comparison of the form table.field operator table.field, built only through
 * GetJoinCondition, which rejects incomplete parts. Left and Right split their text into table and
 * field, Operator accepts only values found in clsQueryParserNew.Operators, and Swap mirrors the
 * condition. Ordering compares fields and operator only, while equality compares the full text
 * including tables.
 */
using System;

namespace ValteRen
{
    public class clsQueryParserJoinCondition : IComparable
    {
        private const string SEPARATOR = ".";

        #region - Properties -

        public string LeftTable
        {
            get
            {
                return _leftTable;
            }
        }
        public string LeftField
        {
            get
            {
                return _leftField;
            }
        }
        public string Left
        {
            get
            {
                return GetTableField(_leftTable, _leftField);
            }
            set
            {
                SetTableField(ref _leftTable, ref _leftField, value);
            }
        }

        public string RightTable
        {
            get
            {
                return _rightTable;
            }
        }
        public string RightField
        {
            get
            {
                return _rightField;
            }
        }
        public string Right
        {
            get
            {
                return GetTableField(_rightTable, _rightField);
            }
            set
            {
                SetTableField(ref _rightTable, ref _rightField, value);
            }
        }
        
        public string Operator
        {
            get
            {
                return _operator;
            }
            set
            {
                // An operator not in the list is stored as empty, which makes GetJoinCondition
                // return null.
                if (clsQueryParserNew.Operators.Contains(value))
                {
                    _operator = value;
                }
                else
                {
                    _operator = string.Empty;
                }
            }
        }

        /// <summary>
        /// The backing fields start empty, so the getters never return null.
        /// </summary>
        private string _operator = string.Empty;
        private string _leftTable = string.Empty;
        private string _leftField = string.Empty;
        private string _rightTable = string.Empty;
        private string _rightField = string.Empty;

        #endregion

        #region - Constructor -

		/// <summary>
		/// The constructor is private, so outside code must go through GetJoinCondition; the
		/// setters run left, then right, then operator.
		/// </summary>
		private clsQueryParserJoinCondition(string left, string right, string op)
		{
			Left = left;
			Right = right;
			Operator = op;
		}
        /// <summary>
        /// Get the join condition.
        /// </summary>
        public static clsQueryParserJoinCondition GetJoinCondition(string left, string right, string op)
        {
            clsQueryParserJoinCondition joinConditionNew = new clsQueryParserJoinCondition(left, right, op);

            // All five parts must be non-empty: left "Orders.Id" with right "Items" leaves
            // RightField empty, so null is returned.
            if (!string.IsNullOrEmpty(joinConditionNew.LeftTable) && !string.IsNullOrEmpty(joinConditionNew.LeftField)
                && !string.IsNullOrEmpty(joinConditionNew.RightTable) && !string.IsNullOrEmpty(joinConditionNew.RightField)
                && !string.IsNullOrEmpty(joinConditionNew.Operator))
            {
                return joinConditionNew;
            }
            else
            {
                return null;
            }
        }

        #endregion

        private static string GetTableField(string table, string field)
        {
            return (table + SEPARATOR + field);
        }
        private static void SetTableField(ref string table, ref string field, string value)
        {
            // Both parts are cleared first, so a value that fails to split never leaves the old
            // table or field behind.
            table = string.Empty;
            field = string.Empty;

            string[] arrTableField = value.Split(new string[] { SEPARATOR }, StringSplitOptions.RemoveEmptyEntries);
            // Empty pieces are dropped and only the first two kept: "Orders.CustId" gives Orders
            // and CustId, "db.T.F" gives db and T, and "Orders" alone leaves both empty; a null
            // value throws at Split.
            if (arrTableField.Length >= 2)
            {
                table = arrTableField[0];
                field = arrTableField[1];
            }
        }
        /// <summary>
        /// Swap the table and field.
        /// </summary>
        public void Swap()
        {
            Swap(ref _leftTable, ref _rightTable);
            Swap(ref _leftField, ref _rightField);
            // Mirroring inequalities keeps the meaning after the sides trade places, so "A.x <
            // B.y" becomes "B.y > A.x"; = and other operators are left as they are.
            switch (_operator)
            {
                case "<":
                    this._operator = ">";
                    break;
                case "<=":
                    this._operator = ">=";
                    break;
                case ">":
                    this._operator = "<";
                    break;
                case ">=":
                    this._operator = "<=";
                    break;
            }            
        }
        /// <summary>
        /// Swap the table or the field.
        /// </summary>
        /// <param name="left"></param>
        /// <param name="right"></param>
        private void Swap(ref string left, ref string right)
        {
            string strTmp = left;
            left = right;
            right = strTmp;
        }

        #region - IComparable Members -

        public int CompareTo(object obj)
        {
            // A null or any other type throws instead of sorting, since null fails the is test.
            if (!(obj is clsQueryParserJoinCondition))
            {
                throw new Exception("Object to be compared is not of type clsQueryParserJoin.");
            }

            clsQueryParserJoinCondition joinConditionToCompare = (clsQueryParserJoinCondition)obj;

            // Tables are not part of the key, so A.x = B.y and C.x = D.y compare as 0; the
            // comparison uses string.CompareTo, which is culture-sensitive.
            string thisCondition = this.LeftField + this.Operator + this.RightField;
            string compareCondition = joinConditionToCompare.LeftField + joinConditionToCompare.Operator + joinConditionToCompare.RightField;

            return thisCondition.CompareTo(compareCondition);
        }

        #endregion

        public override bool Equals(object obj)
        {
            if (!(obj is clsQueryParserJoinCondition))
            {
                throw new Exception("Object to be compared is not of type clsQueryParserJoinCondition.");
            }
            clsQueryParserJoinCondition joinConditionToCompare = (clsQueryParserJoinCondition)obj;

            // Equality uses ToString, which includes the tables, so two conditions can compare as
            // 0 yet not be equal.
            return this.ToString().Equals(joinConditionToCompare.ToString());
        }

        public override string ToString()
        {
            return (Left + " " + Operator + " " + Right);
        }
    }
}
