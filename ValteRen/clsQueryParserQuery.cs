/*
 * Rewrites one tokenized SQL statement into new SQL text. Parse must run ExtractComponents,
 * ProcessComponents and OutputComponents in that order, because each stage reads the fields the
 * one before it filled. Tokens are grouped under the clause keyword that precedes them at bracket
 * depth 0, and bracketed subqueries are parsed recursively through clsQueryParserNew. Processing
 * rewrites certain functions, lifts WHERE conditions that link two FROM aliases into a join list,
 * turns ROWNUM bounds into TOP and orders the joins into a chain, and output emits each non-empty
 * clause as a header line and an expression line in clsQueryParserNew.Keywords order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace ValteRen
{
    public class clsQueryParserQuery
    {
        /// <summary>
        /// _queryType holds one of these values. Only Delete changes the output, by deciding
        /// whether the table list prints under DELETE FROM or under FROM. The value stays Undefined
        /// when no statement keyword is present.
        /// </summary>
        public enum QueryType
        {
            Delete,
            Insert,
            Select,
            Update,
            Undefined
        }

        private const string COMMA = ", ";
        /// <summary>
        /// Alias given to an unaliased subquery in FROM, numbered per query from 1, so the first
        /// one becomes TABLE_EXPR_1.
        /// </summary>
        private const string ALIAS_PREFIX = "TABLE_EXPR_";

        private QueryType _queryType;
        private bool _selectDistinct = false;
        /// <summary>
        /// 0 means no TOP; a ROWNUM condition in WHERE sets it, and GetSelectHeader prints it only
        /// when it is above 0.
        /// </summary>
        private int _selectTop = 0;

        /// <summary>
        /// Maps each clause keyword to the raw tokens that follow it. A keyword seen again at depth
        /// 0 gets a fresh list, so only its last occurrence survives.
        /// </summary>
        private Hashtable _componentLists;
        /// <summary>
        /// Clause contents as items, each item a token list; OutputComponent joins the tokens with
        /// spaces and the items with COMMA.
        /// </summary>
        private List<List<string>> _selectList;
        private List<List<string>> _insertList;
        private List<List<string>> _valueList;
        private List<List<string>> _updateList;
        private List<List<string>> _setList;
        private List<List<string>> _intoList;
        private List<List<string>> _fromList;
        private List<List<string>> _groupList;
        private List<List<string>> _orderList;
        /// <summary>
        /// Join conditions moved out of WHERE; once this list is non-empty it is printed in place
        /// of the FROM items.
        /// </summary>
        private List<clsQueryParserJoin> _joinList;
        /// <summary>
        /// Nested condition tree from ExtractConditions holding strings, List&lt;string&gt; items
        /// and sub-ArrayLists, which are the three shapes OutputComponent(ArrayList) renders.
        /// </summary>
        private ArrayList _whereList;
        private ArrayList _havingList;
        /// <summary>
        /// First token after INSERT INTO; the remaining tokens of that clause become _insertList.
        /// </summary>
        private string _insertTable;

        private List<string> _tokens;

        /// <summary>
        /// Every list starts empty, so a clause that never appears renders as an empty string and
        /// OutputComponents skips it; the token list is kept as given, not copied.
        /// </summary>
        public clsQueryParserQuery(List<string> queryTokens)
        {
            _tokens = queryTokens;
            _componentLists = new Hashtable();
            _selectList = new List<List<string>>();
            _insertList = new List<List<string>>();
            _valueList = new List<List<string>>();
            _updateList = new List<List<string>>();
            _setList = new List<List<string>>();
            _intoList = new List<List<string>>();
            _fromList = new List<List<string>>();
            _groupList = new List<List<string>>();
            _orderList = new List<List<string>>();
            _joinList = new List<clsQueryParserJoin>();
            _whereList = new ArrayList();
            _havingList = new ArrayList();
            _insertTable = string.Empty;
        }

        /// <summary>
        /// The stages share state only through the fields: ExtractComponents fills _componentLists,
        /// ProcessComponents turns that into the clause lists and joins, and OutputComponents
        /// renders those lists.
        /// </summary>
        public string Parse()
        {
            ExtractComponents();
            ProcessComponents();
            return OutputComponents();
        }

        /// <summary>
        /// Tokens before the first keyword belong to no clause and are dropped. Example: SELECT a
        /// FROM t WHERE ( x = 1 ) gives SELECT:[a], FROM:[t] and WHERE:[(, x, =, 1, )], with the
        /// brackets kept as ordinary tokens.
        /// </summary>
        private void ExtractComponents()
        {
            List<string> keywords = clsQueryParserNew.Keywords;
            string currentKeyword = string.Empty;
            int bracketLevel = 0;
            for(int i = 0; i < _tokens.Count; i++)
            {
                string token = _tokens[i];
                string nextToken = string.Empty;
                // At the last token nextToken stays empty, so the SELECT test below simply fails.
                if (i < (_tokens.Count - 1))
                {
                    nextToken = _tokens[i + 1];
                }

                if(token.Equals("("))
                {
                    if (nextToken.Equals("SELECT") ||
                        nextToken.Equals("SELECT DISTINCT"))
                    {
                        // ExtractSection takes i by reference so it can move the loop past the
                        // subquery's tokens. The rewritten subquery then continues as one
                        // bracketed token and never changes bracketLevel.
                        List <string> bracketSection = clsQueryParserNew.ExtractSection(_tokens, ref i);
                        clsQueryParserNew query = new clsQueryParserNew(bracketSection);
                        token = "(" + query.Parse() + ")";
                    }
                    else
                    {
                        bracketLevel++;
                    }
                }
                else if (token.Equals(")"))
                {
                    bracketLevel--;
                }

                // Keywords count only at depth 0, so a keyword inside ordinary brackets stays part
                // of the current clause.
                if (bracketLevel == 0 && keywords.Contains(token))
                {
                    currentKeyword = token;
                    _componentLists[currentKeyword] = new List<string>();
                }
                else if (!string.IsNullOrEmpty(currentKeyword))
                {
                    List<string> expression = (List<string>)_componentLists[currentKeyword];
                    expression.Add(token);
                }
            }
            // A balanced statement ends with bracketLevel at 0; the final depth is handed to
            // CheckMatchedBrackets.
            clsQueryParserNew.CheckMatchedBrackets(bracketLevel);
        }

        /// <summary>
        /// Clauses are handled in Keywords order, not in statement order. WHERE join detection
        /// reads _fromList through FromListContains, so it finds joins only if FROM is handled
        /// first. The join, FROM and select passes after the loop need every clause already in
        /// place.
        /// </summary>
        private void ProcessComponents()
        {
            _queryType = QueryType.Undefined;
            foreach(string keyword in clsQueryParserNew.Keywords)
            {
                if(_componentLists.ContainsKey(keyword))
                {
                    List<string> expression = (List<string>)_componentLists[keyword];
                    // Function rewrites run on the raw clause tokens before ExtractListItems or
                    // ExtractConditions splits them.
                    ProcessFunctions(expression);

                    switch(keyword)
                    {
                        case "SELECT":
                        case "SELECT DISTINCT":
                            _queryType = QueryType.Select;
                            _selectList = clsQueryParserNew.ExtractListItems(expression);
                            // Both SELECT forms share this case; the flag later chooses the header
                            // in GetSelectHeader.
                            _selectDistinct = keyword.Equals("SELECT DISTINCT");
                            break;
                        case "INTO":
                            _intoList = clsQueryParserNew.ExtractListItems(expression);
                            break;
                        case "DELETE FROM":
                            _queryType = QueryType.Delete;
                            _fromList = clsQueryParserNew.ExtractListItems(expression);
                            break;
                        case "FROM":
                            _fromList = clsQueryParserNew.ExtractListItems(expression);
                            break;
                        case "INSERT INTO":
                            _queryType = QueryType.Insert;
                            // An empty INSERT INTO clause leaves _insertTable empty and
                            // _insertList unchanged.
                            if(expression.Count > 0)
                            {
                                _insertTable = expression[0];
                                expression.RemoveAt(0);
                                _insertList = clsQueryParserNew.ExtractListItems(expression);
                            }
                            break;
                        case "VALUES":
                            _valueList = clsQueryParserNew.ExtractListItems(expression);
                            break;
                        case "UPDATE":
                            _queryType = QueryType.Update;
                            _updateList = clsQueryParserNew.ExtractListItems(expression);
                            break;
                        case "SET":
                            _setList = clsQueryParserNew.ExtractListItems(expression);
                            break;
                        case "WHERE":
                            _whereList = clsQueryParserNew.ExtractConditions(expression);
                            // false marks the top level as outside any OR, so the whole condition
                            // may be taken as a join.
                            ProcessWhereList(_whereList, false);
                            break;
                        case "GROUP BY":
                            _groupList = clsQueryParserNew.ExtractListItems(expression);
                            break;
                        case "HAVING":
                            // HAVING is only split into conditions and is never scanned for joins
                            // or ROWNUM.
                            _havingList = clsQueryParserNew.ExtractConditions(expression);
                            break;
                        case "ORDER BY":
                            _orderList = clsQueryParserNew.ExtractListItems(expression);
                            ProcessOrderList();
                            break;
                    }
                }
            }
            // Joins are ordered first; ProcessFromList then copies table names into them by alias
            // and moves substitutions into WHERE.
            ProcessJoinList();
            ProcessFromList();
            ValidateSelectList();
        }

        /// <summary>
        /// Walking backwards means a nested call later in the list, such as SUBSTRING inside TRIM,
        /// is rewritten before the call around it. Tokens inserted at or after i also never shift
        /// the positions still to visit.
        /// </summary>
        private void ProcessFunctions(List<string> expression)
        {
            for(int i = expression.Count - 1; i >= 0; i--)
            {
                string token = expression[i];
                if (token != null)
                {
                    switch (token)
                    {
                        case "CHARINDEX":
                            ProcessInStrFunction(expression, i);
                            break;
                        case "SUBSTRING":
                            ProcessSubStrFunction(expression, i);
                            break;
                        case "TO_CHAR":
                            ProcessToCharFunction(expression, i);
                            break;
                        case "TO_DATE":
                            ProcessToDateFunction(expression, i);
                            break;
                        case "TRIM":
                            ProcessTrimFunction(expression, i);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Only a single-argument call is rewritten: the name becomes CAST and AS CHAR is inserted
        /// at last, the end position that ExtractArguments reports. Calls with any other argument
        /// count are left as written.
        /// </summary>
        private void ProcessToCharFunction(List<string> expression, int index)
        {
            int first = index;
            int last = index;
            List<List<string>> arguments = clsQueryParserNew.ExtractArguments(expression, "TO_CHAR", ref first, ref last);

            if (arguments.Count == 1)
            {
                expression[first] = "CAST";
                expression.Insert(last, "AS CHAR");
            }
        }

        /// <summary>
        /// The name becomes CAST and AS DATETIME is appended to the first argument, so TO_DATE(d,
        /// f) starts as CAST(d AS DATETIME ...). ReplaceArguments then writes the argument lists
        /// back between first and last with a count of 1. It runs even when no arguments were
        /// found.
        /// </summary>
        private void ProcessToDateFunction(List<string> expression, int index)
        {
            int first = index;
            int last = index;
            List<List<string>> arguments = clsQueryParserNew.ExtractArguments(expression, "TO_DATE", ref first, ref last);

            if (arguments.Count > 0)
            {
                expression[first] = "CAST";
                arguments[0].Add("AS DATETIME");
            }

            clsQueryParserNew.ReplaceArguments(expression, arguments, first, last, 1);
        }

        /// <summary>
        /// The name token stays CHARINDEX and only the order of the first two arguments changes; a
        /// third argument keeps its place.
        /// </summary>
        private void ProcessInStrFunction(List<string> expression, int index)
        {
            int first = index;
            int last = index;
            List<List<string>> arguments = clsQueryParserNew.ExtractArguments(expression, "CHARINDEX", ref first, ref last);

            //Swap string and search argument
            if (arguments.Count >= 2)
            {
                List<string> swap = arguments[0];
                arguments[0] = arguments[1];
                arguments[1] = swap;
            }

            clsQueryParserNew.ReplaceArguments(expression, arguments, first, last, 3);
        }

        /// <summary>
        /// Missing arguments are filled in one step after another, so SUBSTRING(s) becomes
        /// SUBSTRING(s, 1, LEN(s)) and SUBSTRING(s, 3) becomes SUBSTRING(s, 3, LEN(s)).
        /// </summary>
        private void ProcessSubStrFunction(List<string> expression, int index)
        {
            int first = index;
            int last = index;
            double d = 0;
            List<List<string>> arguments = clsQueryParserNew.ExtractArguments(expression, "SUBSTRING", ref first, ref last);

            string[] defaults;
            List<string> newExpression;

            //Add start
            if (arguments.Count == 1)
            {
                defaults = new string[] { "1" };
                arguments.Add(new List<string>(defaults));
            }

            //Add length
            if (arguments.Count == 2)
            {
                // LEN ( ) with the first argument's tokens inserted at index 2 yields LEN ( s ).
                defaults = new string[] { "LEN", "(", ")" };
                newExpression = new List<string>(defaults);
                newExpression.InsertRange(2, arguments[0]);
                arguments.Add(newExpression);
            }
            //Accomodate Oracle's behaviour with invalid values for length
            else if (arguments.Count > 2 &&
                        (arguments[2].Count > 1 || !double.TryParse(arguments[2][0].ToString(), out d)))
            {
                // Tracing a length n: inserting n at index 1 gives CASE n WHEN -1 THEN 0 ELSE END,
                // and inserting it again before END gives CASE n WHEN -1 THEN 0 ELSE n END. A
                // single numeric token such as 5 skips this branch and stays as it is.
                defaults = new string[] { "CASE", "WHEN", "-1", "THEN", "0", "ELSE", "END" };
                newExpression = new List<string>(defaults);
                newExpression.InsertRange(1, arguments[2]);
                newExpression.InsertRange(newExpression.Count - 1, arguments[2]);
                arguments[2] = newExpression;
            }

            clsQueryParserNew.ReplaceArguments(expression, arguments, first, last, 3);
            
        }

        /// <summary>
        /// Only the single-argument form changes. Take TRIM at first and its closing bracket at
        /// last. The ) is inserted at last first, so the two inserts at first + 2 cannot shift it.
        /// RTRIM is inserted after ( at the same index, so it lands in front of it. The result:
        /// TRIM ( x ) becomes LTRIM ( RTRIM ( x ) ).
        /// </summary>
        private void ProcessTrimFunction(List<string> expression, int index)
        {
            int first = index;
            int last = index;
            List<List<string>> arguments = clsQueryParserNew.ExtractArguments(expression, "TRIM", ref first, ref last);

            if (arguments.Count == 1)
            {
                expression[first] = "LTRIM";
                expression.Insert(last, ")");
                expression.Insert(first + 2, "(");
                expression.Insert(first + 2, "RTRIM");
            }
        }

        /// <summary>
        /// After condensing, the first join seeds the chain and ProcessJoins links the rest onto
        /// it. The chain must start from a join with exactly one left condition table and must
        /// absorb every other join, or an exception stops parsing. On success _joinList becomes
        /// that ordered chain; an empty list is left alone.
        /// </summary>
        private void ProcessJoinList()
        {
            CondenseJoinList();

            if (_joinList.Count > 0)
            {
                List<clsQueryParserJoin> matched = new List<clsQueryParserJoin>();
                List<clsQueryParserJoin> unMatched = new List<clsQueryParserJoin>();

                matched.Add(_joinList[0]);
                for (int i = 1; i < _joinList.Count; i++)
                {
                    unMatched.Add(_joinList[i]);
                }

                ProcessJoins(matched, unMatched);
                if (matched.Count > 0 && matched[0].LeftConditionsTables.Count != 1)
                {
                    throw new Exception("Could not find a single starting table for the JOIN conditions.");
                }
                else if (unMatched.Count > 0)
                {
                    throw new Exception("Could not match all the table joins.");
                }

                _joinList = matched;
            }
            
        }

        /// <summary>
        /// Orients each join so the alias used by more joins sits on the left, then sorts, merges
        /// the joins that Merge accepts, and sorts the result. Example: for a-b and b-c, b appears
        /// in two joins and a in one, so a-b is swapped to b-a while b-c stays, putting the shared
        /// table on the left of both.
        /// </summary>
        private void CondenseJoinList()
        {
            if (_joinList.Count > 0)
            {
                clsQueryParserJoin join;
                foreach (clsQueryParserJoin temp in _joinList)
                {
                    join = temp;
                    // The count checks both sides of every join, so a swap does not change the
                    // counts used for later joins.
                    if (JoinTableCount(_joinList, join.LeftAlias) < JoinTableCount(_joinList, join.RightAlias))
                    {
                        join.Swap();
                    }
                }

                _joinList.Sort();

                List<clsQueryParserJoin> condensedList = new List<clsQueryParserJoin>();
                foreach (clsQueryParserJoin temp in _joinList)
                {
                    join = temp;
                    AddJoin(condensedList, join);
                }

                condensedList.Sort();

                _joinList = condensedList;
            }
        }

        /// <summary>
        /// Runs MatchJoins twice per pass and swaps every unmatched join in between, so each join
        /// is tried in both orientations and ends the pass in its first one. Passes repeat while
        /// the chain grows and joins remain. When matching is stuck, one fallback applies: a left
        /// join whose right alias is already in the chain and which has one left table gets
        /// Swap(true) and moves to the end, or else the first join that Split breaks up adds the
        /// split-off part. Looping stops when nothing is unmatched, no fallback applies, or the
        /// fallback's text repeats the previous round's.
        /// </summary>
        private void ProcessJoins(List<clsQueryParserJoin> matched, List<clsQueryParserJoin> unmatched)
        {
            clsQueryParserJoin subSegment = null;
            bool stopSubSegment;
            do
            {
                string subSegmentKey = string.Empty;
                if (subSegment != null)
                {
                    subSegmentKey = subSegment.ToString();
                }

                bool joinFound;
                int unMatchedCount;
                clsQueryParserJoin unmatchedJoin;
                do
                {
                    // unMatchedCount holds matched.Count before the pass; a changed count means a
                    // join was linked.
                    unMatchedCount = matched.Count;

                    for (int i = 0; i < 2; i++)
                    {
                        MatchJoins(matched, unmatched);
                        foreach (clsQueryParserJoin temp in unmatched)
                        {
                            unmatchedJoin = temp;
                            unmatchedJoin.Swap();
                        }
                    }

                    joinFound = (unMatchedCount != matched.Count && unmatched.Count > 0);
                } while (joinFound);

                subSegment = null;
                foreach (clsQueryParserJoin temp in unmatched)
                {
                    unmatchedJoin = temp;
                    if (unmatchedJoin.JoinType == clsQueryParserJoin.JoinTypeEnum.Left &&
                        JoinTableCount(matched, unmatchedJoin.RightAlias) > 0 &&
                        unmatchedJoin.LeftConditionsTables.Count == 1)
                    {
                        unmatchedJoin.Swap(true);
                        subSegment = unmatchedJoin;
                        // The loop breaks right after changing unmatched, so the foreach never
                        // resumes over the modified list.
                        unmatched.Remove(unmatchedJoin);
                        unmatched.Add(unmatchedJoin);
                        break;
                    }
                    else
                    {
                        subSegment = unmatchedJoin.Split();
                        if (subSegment != null)
                        {
                            unmatched.Add(subSegment);
                            break;
                        }
                    }
                }

                stopSubSegment = (unmatched.Count > 0 && subSegment != null && !subSegmentKey.Equals(subSegment.ToString()));
            } while (stopSubSegment);
        }

        /// <summary>
        /// A join counts once even when the table is on both of its sides; matching goes through
        /// TableContains.
        /// </summary>
        private int JoinTableCount(List<clsQueryParserJoin> joins, string table)
        {
            int count = 0;
            foreach (clsQueryParserJoin join in joins)
            {
                if (clsQueryParserNew.TableContains(join.LeftConditionsTables, table) ||
                    clsQueryParserNew.TableContains(join.RightConditionsTables, table))
                {
                    count++;
                }
            }

            return count;
        }

        /// <summary>
        /// Rebuilds the chain's left and right table lists, then tries each unmatched join from the
        /// end so that RemoveAt(i) never skips one. A placed join adds its right tables only when
        /// it is inserted, but its left tables in both cases, so later joins in the same pass can
        /// attach to them. Repeats while the chain grows and joins remain.
        /// </summary>
        private void MatchJoins(List<clsQueryParserJoin> matched, List<clsQueryParserJoin> unmatched)
        {
            bool stopJoin;
            do
            {
                int matchedCount = matched.Count;
                List<string> leftTableList = new List<string>();
                List<string> rightTableList = new List<string>();

                foreach (clsQueryParserJoin join in matched)
                {
                    leftTableList.AddRange(join.LeftConditionsTables);
                    rightTableList.AddRange(join.RightConditionsTables);
                }

                int insertAfter;
                clsQueryParserJoin prospectiveJoin;
                for (int i = unmatched.Count - 1; i >= 0; i--)
                {
                    prospectiveJoin = unmatched[i];
                    // MatchJoin returns an insert position of 0 or more, -1 when the join was
                    // merged into an existing one, or -2 when it fits nowhere yet.
                    insertAfter = MatchJoin(matched, prospectiveJoin, leftTableList, rightTableList);
                    if (insertAfter >= -1)
                    {
                        if(insertAfter >= 0)
                        {
                            matched.Insert(insertAfter, prospectiveJoin);
                            rightTableList.AddRange(prospectiveJoin.RightConditionsTables);                        
                        }

                        leftTableList.AddRange(prospectiveJoin.LeftConditionsTables);
                        unmatched.RemoveAt(i);
                    }
                }

                stopJoin = (matchedCount != matched.Count && unmatched.Count > 0);
            } while (stopJoin);
        }

        /// <summary>
        /// Walks the chain in order. currentTableList holds every table of the joins up to i, and
        /// unusedTableList holds the right tables not yet introduced. Position i qualifies when the
        /// join's right alias is new to the chain or equals this entry's, and when every left
        /// condition table is already available and not introduced later.
        /// </summary>
        private int MatchJoin(List<clsQueryParserJoin> matched, clsQueryParserJoin join, List<string> leftTableList, List<string> rightTableList)
        {
            List<string> currentTableList = new List<string>();
            List<string> unusedTableList = new List<string>(rightTableList);
            clsQueryParserJoin currentJoin;

            for (int i = 0; i < matched.Count; i++)
            {
                currentJoin = matched[i];
                currentTableList.AddRange(currentJoin.LeftConditionsTables);
                currentTableList.AddRange(currentJoin.RightConditionsTables);

                unusedTableList.Remove(clsQueryParserNew.StripQuotes(currentJoin.RightAlias));

                if (!clsQueryParserNew.TableContains(rightTableList, join.RightAlias) ||
                    clsQueryParserNew.TableEquals(currentJoin.RightAlias, join.RightAlias))

                {
                    bool valid = true;
                    foreach (string table in join.LeftConditionsTables)
                    {
                        if (!clsQueryParserNew.TableContains(currentTableList, table) ||
                            clsQueryParserNew.TableContains(unusedTableList, table))
                        {
                            valid = false;
                            break;
                        }
                    }

                    if (valid)
                    {
                        // Merge may absorb the join into this entry, giving -1; otherwise the join
                        // goes right after entry i. Example: a chain [A→B] with left table A and
                        // right table B, and a join B→C whose left table is B. At i=0
                        // currentTableList is [A, B], the unused list is empty and C is new, so
                        // unless Merge takes the join the result is 1.
                        if (currentJoin.Merge(join))
                        {
                            return -1;
                        }
                        else
                        {
                            return i + 1;
                        }
                    }
                }
            }

            // When no position fits, a join with one left table that touches the chain only
            // through the left tables may go in front as the new start (0); anything else waits
            // (-2).
            if (join.LeftConditionsTables.Count == 1 &&
                (clsQueryParserNew.TableContains(leftTableList, join.LeftAlias) ||
                clsQueryParserNew.TableContains(leftTableList, join.RightAlias)) &&
                !clsQueryParserNew.TableContains(rightTableList, join.LeftAlias) &&
                !clsQueryParserNew.TableContains(rightTableList, join.RightAlias))          
            {
                return 0;
            }
            else
            {
                return -2;
            }
        }

        /// <summary>
        /// Runs after the joins are ordered, so the TABLE_EXPR aliases added here were not
        /// available to FromListContains during WHERE processing.
        /// </summary>
        private void ProcessFromList()
        {
            int aliasCount = 0;
            foreach(List<string> from in _fromList)
            {
                for (int i = from.Count - 1; i >= 0; i--)
                {
                    //Move substitutions from the from list to the where list
                    if (clsQueryParserNew.IsSubstitution(from[i]))
                    {
                        // Scanning backwards keeps RemoveAt(i) from skipping the next token. Each
                        // substitution goes to the front of _whereList as a plain string, which
                        // OutputComponent(ArrayList) emits as it is.
                        _whereList.Insert(0, from[i]);
                        from.RemoveAt(i);
                    }
                }

                //Parenthesis with no alias
                if(from.Count == 1 && from[0].StartsWith("(SELECT"))
                {
                    aliasCount++;
                    from.Add(ALIAS_PREFIX + aliasCount.ToString());
                }

                // Only an item of exactly two tokens, read as table then alias, fills in join
                // table names. A join whose left alias matches takes the left table and is not
                // checked for the right.
                if(from.Count == 2 && _joinList.Count > 0)
                {
                    //Add alias/table from the from to the join
                    for (int i = 0; i < _joinList.Count; i++)
                    {
                        clsQueryParserJoin join = _joinList[i];
                        if (clsQueryParserNew.TableEquals(join.LeftAlias, from[1]))
                        {
                            join.LeftTable = from[0];
                        }
                        else if (clsQueryParserNew.TableEquals(join.RightAlias, from[1]))
                        {
                            join.RightTable = from[0];
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Recursive. At each level, unless the list sits next to an OR, GetJoin tries to read it
        /// as a join; when both aliases are FROM items, the join moves to _joinList and leaves
        /// WHERE. Otherwise a ROWNUM bound becomes TOP: ROWNUM &lt; 11 gives 10, ROWNUM &lt;= 10
        /// gives 10 and ROWNUM = 1 gives 1. Anything else is searched for nested condition lists.
        /// </summary>
        private void ProcessWhereList(ArrayList list, bool orCondition)
        {
            if (list.Count > 0)
            {
                clsQueryParserJoin join = null;
               
                if (!orCondition)
                {
                    join = clsQueryParserJoin.GetJoin(list);
                }
                if (FromListContains(join))
                {
                    //Add Join to the list of joins
                    _joinList.Add(join);
                    //Remove Join from the where list
                    clsQueryParserNew.RemoveCondition(_whereList, list);
                }
                else if (
                    list.Count == 3 && 
                    list[0].ToString().Equals("ROWNUM") && 
                    (list[1].ToString().Equals("<") || list[1].ToString().Equals("<=") || (list[1].ToString().Equals("=") && list[2].ToString().Equals("1"))) &&
                    int.TryParse(list[2].ToString(), out _selectTop))
                {
                    //Strip out Oracle style select top parameter
                    if (list[1].ToString().Equals("<"))
                    {
                        // < n admits n - 1 rows, so the bound drops by one.
                        _selectTop--;
                    }
                    clsQueryParserNew.RemoveCondition(_whereList, list);
                }
                else
                {
                    //Condition isn't a join condition so iterate over every
                    //condition in the list looking for sub conditions
                    for (int i = list.Count - 1; i >= 0; i--)
                    {
                        // A recursive call can remove entries from this list through
                        // RemoveCondition, so i is checked against the current Count; walking
                        // backwards keeps the earlier indices valid.
                        if (i < list.Count && list[i] is ArrayList)
                        {
                            // A condition joined to its neighbours by OR is not turned into a
                            // join, because lifting it out would change which rows the OR admits.
                            bool orSubCondition = IsOrKeyword(list, i - 1) || IsOrKeyword(list, i + 1);
                            ProcessWhereList((ArrayList)list[i], orSubCondition);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Each FROM item's last token is taken as its alias, so a bare table name serves as its
        /// own alias. Returns true only when both join aliases are found, possibly in different
        /// items; a null join gives false.
        /// </summary>
        private bool FromListContains(clsQueryParserJoin join)
        {
            bool leftFound = false;
            bool rightFound = false;

            if (join != null)
            {
                string alias;
                foreach (List<string> from in _fromList)
                {
                    alias = from[from.Count - 1];
                    if (clsQueryParserNew.TableEquals(alias, join.LeftAlias))
                    {
                        leftFound = true;
                    }
                    if (clsQueryParserNew.TableEquals(alias, join.RightAlias))
                    {
                        rightFound = true;
                    }
                }
            }

            return (leftFound ? rightFound : false);
        }

        /// <summary>
        /// Bounds are checked here, so callers may pass i - 1 or i + 1 at either end of the list.
        /// </summary>
        private bool IsOrKeyword(ArrayList list, int index)
        {
            return (index > -1 && index < list.Count && list[index] is string && list[index].Equals("OR"));
        }

        /// <summary>
        /// Merges the join into the set of joins based on the left and right columns/schemas.
        /// If the merge is unsuccessful the join will be added as a new join.
        /// </summary>
        /// <param name="joins"></param>
        /// <param name="join"></param>
        private void AddJoin(List<clsQueryParserJoin> joins, clsQueryParserJoin join)
        {
            bool success = false;
            foreach(clsQueryParserJoin existingJoin in joins)
            {
                success = existingJoin.Merge(join);
                if (success)
                {
                    break;
                }
            }
            // The first existing join that accepts the merge stops the search, so list order
            // decides which join absorbs it.
            if (!success)
            {
                joins.Add(join);
            }
        }

        /// <summary>
        /// Removes one ASC token per item and leaves DESC. It then keeps only the first of any
        /// items that ListContains finds equal, so ORDER BY a ASC, a prints a once.
        /// </summary>
        private void ProcessOrderList()
        {
            List<List<string>> orders = new List<List<string>>();
            foreach (List<string> order in _orderList)
            {
                order.Remove("ASC");

                if (!clsQueryParserNew.ListContains(orders, order))
                {
                    orders.Add(order);
                }
            }

            _orderList = orders;
        }

        /// <summary>
        /// For each select token with a table part from GetTable, that table must appear in some
        /// join when joins exist, or among the FROM items otherwise. The first miss returns false,
        /// and tokens without a table part are skipped.
        /// </summary>
        private bool ValidateSelectList()
        {
            string table;
            foreach(List<string> select in _selectList)
            {
                foreach(string item in select)
                {
                    table = clsQueryParserNew.GetTable(item);
                    if (!string.IsNullOrEmpty(table))
                    {
                        if ((_joinList.Count > 0 && JoinTableCount(_joinList, table) == 0) ||
                            (_joinList.Count == 0 && !clsQueryParserNew.TableContains(_fromList, table)))
                        {
                            return false;
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Each non-empty clause adds its header and its text as two lines in Keywords order, for
        /// example SELECT TOP 10, then a, b, then FROM, then t. A keyword with no case here, such
        /// as SELECT DISTINCT, keeps an empty expression and prints nothing. The SELECT case prints
        /// the DISTINCT form through GetSelectHeader.
        /// </summary>
        private string OutputComponents()
        {
            List<string> tokens = new List<string>();
            foreach(string component in clsQueryParserNew.Keywords)
            {
                string header = component;
                string expression = string.Empty;
                switch (component)
                {
                    case "SELECT":
                        header = GetSelectHeader();
                        expression = OutputComponent(_selectList);
                        break;
                    case "INTO":
                        expression = OutputComponent(_intoList);
                        break;
                    case "INSERT INTO":
                        expression = _insertTable + " " + OutputComponent(_insertList, true);
                        break;
                    case "VALUES":
                        expression = OutputComponent(_valueList, true);
                        break;
                    case "UPDATE":
                        expression = OutputComponent(_updateList);
                        break;
                    case "SET":
                        expression = OutputComponent(_setList);
                        break;
                    case "DELETE FROM":
                        // DELETE FROM and FROM both render the table list, and _queryType lets
                        // exactly one of them print.
                        if(_queryType == QueryType.Delete)
                        {
                            expression = OutputFromList();
                        }
                        break;
                    case "FROM":
                        if (_queryType != QueryType.Delete)
                        {
                            expression = OutputFromList();
                        }
                        break;
                    case "WHERE":
                        expression = OutputComponent(_whereList);
                        // If IsSubstitution accepts the rendered WHERE text, 0=0 is appended so
                        // that a condition follows it.
                        if (clsQueryParserNew.IsSubstitution(expression))
                        {
                            expression += " 0=0";
                        }
                        break;
                    case "GROUP BY":
                        expression = OutputComponent(_groupList);
                        break;
                    case "HAVING":
                        expression = OutputComponent(_havingList);
                        break;
                    case "ORDER BY":
                        expression = OutputComponent(_orderList);
                        break;
                }

                // Checking the trimmed text skips clauses that are only spaces, such as INSERT
                // INTO with no table, which renders as a single space.
                if (!string.IsNullOrEmpty(expression.Trim()))
                {
                    tokens.Add(header);
                    tokens.Add(expression.Trim());
                }
            }

            return string.Join(Environment.NewLine, tokens.ToArray());
        }

        /// <summary>
        /// A non-empty join chain replaces the FROM items entirely.
        /// </summary>
        private string OutputFromList()
        {
            string from = OutputComponent(_joinList);
            if (string.IsNullOrEmpty(from))
            {
                from = OutputComponent(_fromList);
            }

            return from;
        }

        private string OutputComponent(List<List<string>> list)
        {
            return OutputComponent(list, false);
        }

        /// <summary>
        /// Items [[a], [b, c]] render as a, b c, or as (a, b c) with brackets; an empty list stays
        /// empty, so no brackets appear.
        /// </summary>
        private string OutputComponent(List<List<string>> list, bool brackets)
        {
            List<string> expressions = new List<string>();
            foreach (List<string> item in list)
            {
                expressions.Add(string.Join(" ", item.ToArray()));
            }

            string expression = string.Join(COMMA, expressions.ToArray());
            if (brackets && !string.IsNullOrEmpty(expression))
            {
                expression = "(" + expression + ")";
            }
            return expression;
        }

        /// <summary>
        /// A list wrapping a single sublist is unwrapped first, so the outermost condition gets no
        /// extra brackets.
        /// </summary>
        private string OutputComponent(ArrayList list)
        {
          if (list.Count == 1 && list[0] is ArrayList)
            {
                return OutputComponent((ArrayList)list[0]);
            }

            List<string> expression = new List<string>();
            foreach (object item in list)
            {
                if(item is List<string>)
                {
                    expression.AddRange((List<string>)item);
                }
                else if (item is ArrayList)
                {
                    ArrayList itemList = (ArrayList)item;
                    string itemExpression = OutputComponent(itemList);

                    //Surround any sub ors and sub ands with brackets since brackets are
                    //being stripped out
                    if (itemList.Contains("AND") || itemList.Contains("OR"))
                    {
                        itemExpression = "(" + itemExpression + ")";
                    }
                    expression.Add(itemExpression);
                }
                else if (!string.IsNullOrEmpty((string)item))
                {
                    // Empty strings are dropped so they add no stray spaces.
                    expression.Add((string)item);
                }
            }

            return string.Join(" ", expression.ToArray());
        }

        /// <summary>
        /// The first join prints its full Expression and each later one only its RightExpression,
        /// so the chain order from ProcessJoinList decides the FROM text.
        /// </summary>
        private string OutputComponent(List<clsQueryParserJoin> list)
        {
            List<string> expression = new List<string>();
            foreach (clsQueryParserJoin join in list)
            {
                if (expression.Count == 0)
                {
                    expression.Add(join.Expression);
                }
                else
                {
                    expression.Add(join.RightExpression);
                }
            }

            return string.Join(" ", expression.ToArray());
        }

        /// <summary>
        /// DISTINCT comes before TOP, as in SELECT DISTINCT TOP 5.
        /// </summary>
        private string GetSelectHeader()
        {
            string select = "SELECT";
            if (_selectDistinct)
            {
                select = "SELECT DISTINCT";
            }

            if (_selectTop > 0)
            {
                select += " TOP " + _selectTop;
            }
            return select;
        }
    }
}
