/*
 * Models one SQL join between two table aliases. It is built from a parsed comparison that may
 * carry the Oracle (+) outer-join marker and is rendered back as INNER, LEFT OUTER or RIGHT OUTER
 * JOIN text. GetJoin builds a join from one record and turns right joins into left joins by
 * swapping sides. Merge folds further conditions on the same right table into a join, and Split
 * moves one condition whose left table is not LeftAlias into a new join. Swap reverses the sides,
 * type and conditions together, and CompareTo puts joins with fewer left tables first.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace ValteRen
{
    public class clsQueryParserJoin : IComparable
    {
        public enum JoinTypeEnum { Inner, Left, Right }

        #region properties

        public JoinTypeEnum JoinType;
        /// <summary>
        /// These conditions are combined with AND in the ON clause, and their distinct left tables
        /// drive Swap, Merge, Split and ordering.
        /// </summary>
        public List<clsQueryParserJoinCondition> ConditionList;

        public string Expression
        {
            get
            {
                return GetExpression(true);
            }
        }

        /// <summary>
        /// Join text without the leading left table, for appending after an earlier join in a
        /// chain.
        /// </summary>
        public string RightExpression
        {
            get
            {
                return GetExpression(false);
            }
        }

        private string JoinExpression
        {
            get
            {
                switch (JoinType)
                {
                    case JoinTypeEnum.Inner:
                        return "INNER JOIN";
                    case JoinTypeEnum.Left:
                        return "LEFT OUTER JOIN";
                    case JoinTypeEnum.Right:
                        return "RIGHT OUTER JOIN";
                    default:
                        return string.Empty;
                }
            }
        }

        /// <summary>
        /// Distinct left-side tables of all conditions in first-seen order, quotes stripped by
        /// clsQueryParserNew.StripQuotes. RightConditionsTables does the same for the right sides.
        /// </summary>
        public List<string> LeftConditionsTables
        {
            get
            {
                List<string> tables = new List<string>();
                foreach (clsQueryParserJoinCondition joinCondition in ConditionList)
                {
                    AddConditionTable(tables, joinCondition.LeftTable);
                }
                return tables;
            }
        }

        public List<string> RightConditionsTables
        {
            get
            {
                List<string> tables = new List<string>();
                foreach (clsQueryParserJoinCondition joinCondition in ConditionList)
                {
                    AddConditionTable(tables, joinCondition.RightTable);
                }
                return tables;
            }
        }

        #endregion

        #region members

        /// <summary>
        /// GetJoin and Split set only the aliases and leave these table names empty, so rendering
        /// falls back to the alias alone.
        /// </summary>
        public string LeftTable = string.Empty;
        public string RightTable = string.Empty;
        public string LeftAlias = string.Empty;
        public string RightAlias = string.Empty;

        /// <summary>
        /// The constructor is private, so joins can be created only through GetJoin and Split.
        /// </summary>
        private clsQueryParserJoin()
        {
            ConditionList = new List<clsQueryParserJoinCondition>();
        }

        #endregion

        #region private

        private void AddConditionTable(List<string> tables, string table)
        {
            string strippedTable = clsQueryParserNew.StripQuotes(table);
            if (!tables.Contains(strippedTable))
            {
                tables.Add(strippedTable);
            }
        }

        #endregion

        #region static
        
        /// <summary>
        /// Takes three or four strings, the first being the condition text. [expr, right, left] is
        /// an inner join, [expr, right, left, (+)] a left join and [expr, (+), right, left] a right
        /// join. Any other shape, any non-string item, or a condition that GetJoinCondition rejects
        /// gives null.
        /// </summary>
        public static clsQueryParserJoin GetJoin(ArrayList record)
        {
            if (record == null || record.Count < 3 || record.Count > 4)
            {
                return null;
            }

            foreach (object item in record)
            {
                if (!(item is string))
                {
                    return null;
                }
            }

            clsQueryParserJoin join = new clsQueryParserJoin();

            string leftExpression = record[0].ToString();
            string leftTable = string.Empty;
            string rightTable = string.Empty;
            if (record.Count == 3)
            {
                rightTable = record[1].ToString();
                leftTable = record[2].ToString();
                join.JoinType = JoinTypeEnum.Inner;
            }
            else
            {
                bool isLeftJoin = record[3].ToString().Equals("(+)");
                bool isRightJoin = record[1].ToString().Equals("(+)");
                if (isLeftJoin)
                {
                    rightTable = record[1].ToString();
                    leftTable = record[2].ToString();
                    join.JoinType = JoinTypeEnum.Left;
                }
                else if (isRightJoin)
                {
                    rightTable = record[2].ToString();
                    leftTable = record[3].ToString();
                    join.JoinType = JoinTypeEnum.Right;
                }
                else
                {
                    return null;
                }
            }

            clsQueryParserJoinCondition condition = clsQueryParserJoinCondition.GetJoinCondition(leftExpression, leftTable, rightTable);
            if (condition == null)
            {
                return null;
            }
            join.LeftAlias = condition.LeftTable;
            join.RightAlias = condition.RightTable;
            join.ConditionList.Add(condition);

            // A new right join has one condition and so one left table, which means Swap always
            // succeeds here. Every join from this method therefore ends up inner or left.
            if (join.JoinType == JoinTypeEnum.Right)
            {
                join.Swap();
            }

            return join;
        }

        #endregion

        #region public

        /// <summary>
        /// Adds another join's conditions when both share this right alias and all of the other
        /// join's conditions use one right table; otherwise it returns false without changing this
        /// join. An inner join with this join's aliases reversed is first swapped to line up.
        /// Merging in an inner join makes this join inner.
        /// </summary>
        public bool Merge(clsQueryParserJoin join)
        {
            if (JoinType == JoinTypeEnum.Inner && clsQueryParserNew.TableEquals(LeftAlias, join.RightAlias) && clsQueryParserNew.TableEquals(RightAlias, join.LeftAlias))
            {
                join.Swap();
            }
            if (!clsQueryParserNew.TableEquals(RightAlias, join.RightAlias) || join.RightConditionsTables.Count != 1)
            {
                return false;
            }

            if (join.JoinType == JoinTypeEnum.Inner)
            {
                JoinType = join.JoinType;
            }

            foreach (clsQueryParserJoinCondition condition in join.ConditionList)
            {
                // Duplicates are skipped using the condition type's own Equals.
                if (!ConditionList.Contains(condition))
                {
                    ConditionList.Add(condition);
                }
            }

            // LeftAlias becomes the left table used by the most conditions. With left tables A, B,
            // A it is A, at a count of 2; ties keep the first one seen, because the test is
            // strictly greater.
            string largestTable = string.Empty;
            int largestCount = 0;
            int count;
            foreach (string table in LeftConditionsTables)
            {
                count = TableCount(table);
                if (count > largestCount)
                {
                    largestCount = count;
                    largestTable = table;
                }
            }

            LeftAlias = largestTable;

            return true;
        }

        private int TableCount(string table)
        {
            int count = 0;
            foreach (clsQueryParserJoinCondition condition in ConditionList)
            {
                if (clsQueryParserNew.TableEquals(condition.LeftTable, table))
                {
                    count++;
                }
            }
            return count;
        }

        /// <summary>
        /// For LeftAlias A, RightAlias B, a left join and two conditions, this gives A LEFT OUTER
        /// JOIN B ON c1 AND c2, with each condition rendered by its own ToString. The leading A is
        /// dropped when includeLeftTable is false.
        /// </summary>
        private string GetExpression(bool includeLeftTable)
        {
            List<string> conditions = new List<string>();
            foreach (clsQueryParserJoinCondition condition in ConditionList)
            {
                conditions.Add(condition.ToString());
            }

            List<string> expressionList = new List<string>();
            if (includeLeftTable)
            {
                expressionList.Add(GetTableAlias(LeftTable, LeftAlias));
            }
            expressionList.AddRange(
                new string[] {
                    JoinExpression,
                    GetTableAlias(RightTable, RightAlias),
                    "ON",
                    string.Join(" AND ", conditions.ToArray())
                });

            return string.Join(" ", expressionList.ToArray());
        }

        /// <summary>
        /// Writes the table followed by the alias only when a table name is set and differs from
        /// the alias, ignoring case; otherwise it returns the alias alone.
        /// </summary>
        private string GetTableAlias(string table, string alias)
        {
            if (!string.IsNullOrEmpty(table) && !table.Equals(alias, StringComparison.InvariantCultureIgnoreCase))
            {
                return table + " " + alias;
            }
            else
            {
                return alias;
            }
        }

        /// <summary>
        /// Moves at most one condition, because the loop stops after the first add: the first
        /// condition whose left table is not LeftAlias. The new join takes that condition's aliases
        /// and this join's type, and is force-swapped so the condition's right side becomes its
        /// left. Null means every condition already uses LeftAlias.
        /// </summary>
        public clsQueryParserJoin Split()
        {
            List<clsQueryParserJoinCondition> splitConditions = new List<clsQueryParserJoinCondition>();
            string previousJoinTable = string.Empty;
            foreach (clsQueryParserJoinCondition condition in ConditionList)
            {
                if (clsQueryParserNew.TableEquals(LeftAlias, condition.LeftTable)) continue;

                if (clsQueryParserNew.TableEquals(previousJoinTable, condition.LeftTable) || string.IsNullOrEmpty(previousJoinTable))
                {
                    splitConditions.Add(condition);
                    previousJoinTable = condition.LeftTable;
                    break;
                }
            }
            if (splitConditions.Count > 0)
            {
                clsQueryParserJoin newJoin = new clsQueryParserJoin();
                foreach (clsQueryParserJoinCondition condition in splitConditions)
                {
                    ConditionList.Remove(condition);
                }
                newJoin.LeftAlias = splitConditions[0].LeftTable;
                newJoin.RightAlias = splitConditions[0].RightTable;
                newJoin.JoinType = JoinType;
                newJoin.ConditionList.AddRange(splitConditions);
                newJoin.Swap(true);
                return newJoin;
            }
            else
            {
                return null;
            }
        }

        public bool Swap()
        {
            return Swap(false);
        }

        /// <summary>
        /// Swaps only when all conditions share one left table, and swaps a left join only when
        /// forced. Tables, aliases and each condition are reversed together and Left and Right
        /// trade places; the return value says whether a swap happened.
        /// </summary>
        public bool Swap(bool force)
        {
            if ((force || JoinType != JoinTypeEnum.Left) && LeftConditionsTables.Count == 1)
            {
                string strTempTable = LeftTable;
                LeftTable = RightTable;
                RightTable = strTempTable;
                strTempTable = LeftAlias;
                LeftAlias = RightAlias;
                RightAlias = strTempTable;

                if (JoinType == JoinTypeEnum.Left)
                {
                    JoinType = JoinTypeEnum.Right;
                }
                else if (JoinType == JoinTypeEnum.Right)
                {
                    JoinType = JoinTypeEnum.Left;
                }

                foreach (clsQueryParserJoinCondition condition in ConditionList)
                    condition.Swap();

                return true;
            }
            return false;
        }

        #endregion

        #region ovverride

        /// <summary>
        /// Orders first by the count of distinct left tables, then by JoinType in the order Inner,
        /// Left, Right, then by the joined alias strings. So a join with one left table sorts
        /// before one with two. Any argument that is not a clsQueryParserJoin, null included,
        /// throws.
        /// </summary>
        public int CompareTo(object obj)
        {
            if (!(obj is clsQueryParserJoin))
            {
                throw new Exception("Object to be compared is not of type clsQueryParserJoin.");
            }

            clsQueryParserJoin b = (clsQueryParserJoin)obj;

            int myLeftTablesCount = this.LeftConditionsTables.Count;
            int otherLeftTablesCount = b.LeftConditionsTables.Count;
            if (myLeftTablesCount != otherLeftTablesCount)
            {
                return myLeftTablesCount.CompareTo(otherLeftTablesCount);
            }
            else if (this.JoinType != b.JoinType)
            {
                return this.JoinType.CompareTo(b.JoinType);
            }
            else
            {
                string myAliases = this.LeftAlias + this.RightAlias;
                string otherAliases = b.LeftAlias + b.RightAlias;
                return myAliases.CompareTo(otherAliases);
            }
        }

        /// <summary>
        /// Two joins are equal when their full rendered expressions match exactly; a non-join
        /// argument, null included, throws rather than returning false.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (!(obj is clsQueryParserJoin))
            {
                throw new Exception("Object to be compared is not of type clsQueryParserJoin.");
            }

            clsQueryParserJoin b = (clsQueryParserJoin)obj;

            return this.ToString().Equals(b.ToString());
        }

        public override string ToString()
        {
            return GetExpression(true);
        }

        #endregion

    }
}
