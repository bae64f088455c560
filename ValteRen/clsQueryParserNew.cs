using System;
using System.Collections.Generic;
using System.Collections;
using System.Text.RegularExpressions;

namespace ValteRen
{
    /// <summary>
    /// This class provides parsing methods for Beacon database queries to ensure that queries can be
    /// run on the Global VB and Microsoft platforms.
    /// </summary>
    public class clsQueryParserNew
    {
        #region Syntax Constants

        public const string COMMA = ",";
        public const string LEFT_BRACKET = "(";
        public const string RIGHT_BRACKET = ")";

        public const string SQL_SELECT_DISTINCT = "SELECT DISTINCT";
        public const string SQL_SELECT = "SELECT";
        public const string SQL_DELETE_FROM = "DELETE FROM";
        public const string SQL_INSERT_INTO = "INSERT INTO";
        public const string SQL_VALUES = "VALUES";
        public const string SQL_UPDATE = "UPDATE";
        public const string SQL_SET = "SET";
        public const string SQL_AS = "AS";
        public const string SQL_CAST = "CAST";
        public const string SQL_AS_CHAR = "AS CHAR";
        public const string SQL_AS_DATETIME = "AS DATETIME";
        public const string SQL_INTO = "INTO";
        public const string SQL_FROM = "FROM";
        public const string SQL_ON = "ON";
        public const string SQL_WHERE = "WHERE";
        public const string SQL_EXISTS = "EXISTS";
        public const string SQL_GROUP_BY = "GROUP BY";
        public const string SQL_HAVING = "HAVING";
        public const string SQL_ORDER_BY = "ORDER BY";
        public const string SQL_ASC = "ASC";
        public const string SQL_DESC = "DESC";
        public const string SQL_NOT = "NOT";
        public const string SQL_NOT_IN = "NOT IN";
        public const string SQL_IN = "IN";
        public const string SQL_AND = "AND";
        public const string SQL_OR = "OR";
        public const string SQL_NOT_LIKE = "NOT LIKE";
        public const string SQL_LIKE = "LIKE";
        public const string SQL_IS_NOT_NULL = "IS NOT NULL";
        public const string SQL_IS_NULL = "IS NULL";
        public const string SQL_UNION = "UNION";
        public const string SQL_ROWNUM = "ROWNUM";
        public const string SQL_CASE = "CASE";
        public const string SQL_WHEN = "WHEN";
        public const string SQL_THEN = "THEN";
        public const string SQL_ELSE = "ELSE";
        public const string SQL_END = "END";

        // GVB supported functions
        public const string SQL_COUNT = "COUNT";
        public const string SQL_AVG = "AVG";
        public const string SQL_MAX = "MAX";
        public const string SQL_MIN = "MIN";
        public const string SQL_SUM = "SUM";
        public const string SQL_ABS = "ABS";
        public const string SQL_FLOOR = "FLOOR";
        public const string SQL_ROUND = "ROUND";
        public const string SQL_LOWER = "LOWER";
        public const string SQL_UPPER = "UPPER";
        public const string SQL_LTRIM = "LTRIM";
        public const string SQL_RTRIM = "RTRIM";

        // Oracle functions requiring mapping
        public const string ORACLE_TO_CHAR = "TO_CHAR";
        public const string ORACLE_TO_DATE = "TO_DATE";
        public const string ORACLE_TRIM = "TRIM";
        public const string ORACLE_INSTR = "INSTR";
        public const string SQL_INSTR = "CHARINDEX";
        public const string ORACLE_SUBSTR = "SUBSTR";
        public const string SQL_SUBSTR = "SUBSTRING";
        public const string ORACLE_LENGTH = "LENGTH";
        public const string SQL_LENGTH = "LEN";

        // JOIN constants
        public const string ORACLE_OUTER_JOIN = "(+)";
        public const string INNER_JOIN = "INNER JOIN";
        public const string LEFT_OUTER_JOIN = "LEFT OUTER JOIN";
        public const string RIGHT_OUTER_JOIN = "RIGHT OUTER JOIN";

        #endregion

        #region Private Class Variables

        /// <summary>
        /// Static and shared across all parser instances, so concurrent parses interfere with each
        /// other. It maps underscored # substitution text back to the original text and is cleared
        /// at the end of every ParseQuery.
        /// </summary>
        private static Hashtable changedExpressions = new Hashtable();

        /// <summary>
        /// Token list supplied by the caller. Parse passes it to ExtractListItems, which strips
        /// outer brackets from its own copy.
        /// </summary>
        private List<string> _tokens;

        #endregion

        #region Public Class Properties

        // Keywords are used for both tokens and expressions
        private static List<string> _queries;
        private static List<string> _functions;
        private static List<string> _keywords;
        private static List<string> _allKeywords;
        private static List<string> _operators;

        /// <summary>
        /// All keywords including GVB functions and Oracle functions.
        /// </summary>
        public static List<string> AllKeywords
        {
            get
            {
                InitializeKeywords();
                return _allKeywords;
            }
        }

        /// <summary>
        /// Keywords that starts a SQL query section.
        /// </summary>
        public static List<string> QueryKeywords
        {
            get
            {
                InitializeKeywords();
                return _queries;
            }
        }

        /// <summary>
        /// Keywords that marks the beginning of a new section in a SQL query.
        /// </summary>
        public static List<string> Keywords
        {
            get
            {
                InitializeKeywords();
                return _keywords;
            }
        }

        /// <summary>
        /// SQL functions that are available under GVB.
        /// </summary>
        public static List<string> Functions
        {
            get
            {
                InitializeKeywords();
                return _functions;
            }
        }

        /// <summary>
        /// Main conditional expression operators.
        /// </summary>
        public static List<string> Operators
        {
            get
            {
                InitializeKeywords();
                return _operators;
            }
        }



        #endregion

        #region Constructors

        /// <summary>
        /// Constructor that takes the input query as a List of tokens.
        /// </summary>
        /// <param name="queryTokens">A list of tokens from a SQL query</param>
        public clsQueryParserNew(List<string> queryTokens)
        {
            this._tokens = queryTokens;
        }

        #endregion

        #region Public Class Methods

        /// <summary>
        /// Parses the tokens into a valid SQL query, handling each part of a UNION query separately.
        /// </summary>
        /// <returns>The query string generated from the tokens</returns>
        public string Parse()
        {
            // extract select lists from UNION queries
            List<List<string>> selects = ExtractListItems(_tokens, SQL_UNION);

            // parse each part of UNION query
            List<string> parsedSelects = new List<string>();
            foreach (List<string> select in selects)
            {
                // A bracketed part of a UNION is parsed on its own, without its outer brackets.
                if (selects.Count > 1 && select.Count > 0 && select[0].Equals(LEFT_BRACKET))
                {
                    parsedSelects.Add(new clsQueryParserNew(select).Parse());
                    continue;
                }
                clsQueryParserQuery queryParser = new clsQueryParserQuery(select);
                parsedSelects.Add(queryParser.Parse());
            }

            // join parsed UNION queries
            string result = string.Join(" " + SQL_UNION + " ", parsedSelects.ToArray());

            try
            {
                // Restores the spaces in substitution text that were replaced with underscores
                // during tokenizing. Any exception from the replacement is swallowed on purpose,
                // and the result is returned unrestored.
                foreach (string exp in changedExpressions.Keys)
                {
                    result = result.Replace(exp, (string)changedExpressions[exp]);
                }
            }
            catch
            {
                //just don't want to bother the user with this
            }

            return result;
        }

        /// <summary>
        /// This method ensures that backets are matched in the query.
        /// </summary>
        /// <param name="bracketDepth">A reference to the bracketDepth variable</param>
        public static void CheckMatchedBrackets(int bracketDepth)
        {
            // Throws for both more opening and more closing brackets; the depth must be exactly
            // zero.
            if (bracketDepth != 0)
            {
                throw new Exception("Mismatched number of brackets.");
            }
        }

        /// <summary>
        /// Parses a SQL query into a List of identified tokens.
        /// </summary>
        /// <param name="inputQuery">The input SQL query as a string</param>
        /// <returns>An list of SQL query tokens</returns>
        public static string ParseQuery(string inputQuery)
        {
            // Tokenizes the query first, then rewrites it; comments are dropped and Oracle
            // function names are mapped along the way.
            List<string> queryTokens = CleanQuery(inputQuery);
            clsQueryParserNew beaconParser = new clsQueryParserNew(queryTokens);
            string result = beaconParser.Parse();
            // Cleared here rather than in Parse, which also runs for every sub-query, and even
            // when nothing was changed, so mappings never carry over to the next query.
            changedExpressions.Clear();
            return result;
        }

        #endregion

        #region Private Class Methods

        /// <summary>
        /// Initializes the defined SQL keywords for classifying tokens.
        /// </summary>
        private static void InitializeKeywords()
        {
            // Only _keywords is tested; the other lists are set in the same block, so they are
            // never null once it has run. Without a lock, two threads can both run it on first
            // use.
            if (_keywords == null)
            {
                _queries = new List<string>(new string[] { SQL_SELECT_DISTINCT, 
                SQL_SELECT, SQL_DELETE_FROM, SQL_INSERT_INTO, SQL_UPDATE });


                _keywords = new List<string>(new string[] {SQL_INSERT_INTO,
                SQL_VALUES, SQL_UPDATE, SQL_SET, SQL_SELECT_DISTINCT, SQL_SELECT, SQL_INTO, SQL_DELETE_FROM, SQL_FROM, SQL_WHERE,
                SQL_GROUP_BY, SQL_HAVING, SQL_ORDER_BY});


                // Multi-word entries such as GROUP BY, IS NOT NULL and LEFT OUTER JOIN must be
                // listed here, because TokenizeQuery joins at most three words when it looks for a
                // keyword.
                _allKeywords = new List<string>(new string[] {SQL_INSERT_INTO,
                SQL_VALUES, SQL_UPDATE, SQL_SET, SQL_SELECT_DISTINCT, SQL_SELECT, SQL_AS, SQL_INTO, SQL_DELETE_FROM, SQL_FROM, SQL_ON,
                SQL_WHERE, SQL_EXISTS, SQL_GROUP_BY, SQL_HAVING, SQL_ORDER_BY, SQL_ASC, SQL_DESC, SQL_NOT_IN, SQL_IN,
                SQL_NOT, SQL_AND, SQL_OR, SQL_NOT_LIKE, SQL_LIKE, SQL_IS_NOT_NULL, SQL_IS_NULL, SQL_COUNT, SQL_AVG,
                SQL_MAX, SQL_MIN, SQL_SUM, ORACLE_TO_CHAR, ORACLE_TO_DATE, ORACLE_TRIM, SQL_ABS, SQL_FLOOR, SQL_ROUND,
                SQL_LOWER, SQL_UPPER, SQL_LTRIM, SQL_RTRIM, ORACLE_INSTR, SQL_INSTR, ORACLE_SUBSTR,
                SQL_SUBSTR, ORACLE_LENGTH, SQL_LENGTH, SQL_UNION, SQL_ROWNUM,
                INNER_JOIN,
                LEFT_OUTER_JOIN,
                RIGHT_OUTER_JOIN});

                // IN and NOT IN are listed as functions so that a bracketed value list after them
                // is grouped as one item by ExtractConditions.
                _functions = new List<string>(new string[] {SQL_COUNT, SQL_AVG, SQL_MAX, SQL_MIN, SQL_SUM,
                SQL_ABS, SQL_FLOOR, SQL_ROUND, SQL_LOWER, SQL_UPPER, SQL_LTRIM, SQL_RTRIM, 
                SQL_INSTR, SQL_SUBSTR, SQL_LENGTH,
                SQL_IN, SQL_NOT_IN});

                _operators = new List<string>(new string[] { "=", "<>", "<", "<=", ">", ">=" });
            }
        }
        /// <summary>
        /// Identifies if a token is any kind of string literal.
        /// </summary>
        /// <param name="value">The token to classify</param>
        /// <returns>True if the token is a string literal, False otherwise</returns>
        private static bool IsStringLiteral(string value)
        {
            // A single apostrophe on its own counts as a literal, since it both starts and ends
            // with a quote.
            return (value.StartsWith("'") && value.EndsWith("'")) || IsSubstitution(value);
        }

        /// <summary>
        /// Parses the query string into tokens.
        /// </summary>
        /// <param name="inputQuery">The query string to be parsed</param>
        /// <returns>A list of tokens as strings</returns>
        private static List<string> CleanQuery(string inputQuery)
        {
            //holds the query as we process it
            List<string> result = new List<string>();
            //will hold our split strings of the query
            List<string> Queries = new List<string>();


            //remove all comments
            string TempString = Regex.Replace(inputQuery, @"(/\*([^*]|[\r\n]|(\*+([^*/]|[\r\n])))*\*+/)", " ");

            //remove all ' ' from query alter any # found between quotes
            List<string> queryTokens = CleanQueryByLiterals(TempString, '\'');

            //split the remaining parts on strings enclosed in #
            foreach (string queryToken in queryTokens)
            {
                string testString = queryToken;
                // This is only a rough check for a whole quoted literal. A bare apostrophe, such
                // as one left by an unbalanced quote, also passes it.
                if (testString.StartsWith("'") && testString.EndsWith("'"))
                {
                    Queries.Add(testString);
                }
                else
                {
                    Queries.AddRange(CleanQueryByLiterals(testString, '#'));
                }
            }

            // Literals and substitutions stay as single tokens; only the remaining text is broken
            // up into words.
            foreach (string thisString in Queries)
            {
                string testString = thisString;
                if (IsStringLiteral(testString))
                {
                    result.Add(testString);
                }
                else
                {
                    result.AddRange((List<string>)TokenizeQuery(testString));
                }
            }

            return result;
        }

        private static List<string> CleanQueryByLiterals(string query, char quoteChar)
        {

            List<string> queryTokens = new List<string>();
            // Splitting on the quote character alternates between outside and inside quotes. When
            // the text begins with a quote, the first piece is an empty literal.
            bool Literal = query.StartsWith(quoteChar.ToString());
            // With a doubled quote character, an escaped quote in SQL, an empty piece appears
            // between two literal pieces, which are joined back together below.
            string[] queries = query.Split(quoteChar);
            bool joinNext = false;

            foreach (string stringValue in queries)
            {
                string tempString = stringValue;
                if (Literal)
                {
                    if (quoteChar == '#')
                    {
                        // Only text that holds spaces is recorded, so Parse can restore them.
                        if (tempString.Contains(" ") && !changedExpressions.ContainsKey(tempString.Replace(' ', '_')))
                        {
                            changedExpressions.Add(tempString.Replace(' ', '_'), tempString);
                        }

                        // Spaces inside # markers become underscores so the substitution survives
                        // the split on spaces in TokenizeQuery.
                        tempString = tempString.Replace(' ', '_');
                    }

                    // Wraps the piece in its quotes again. An unterminated quote still produces a
                    // wrapped literal for the trailing text.
                    tempString = quoteChar + tempString + quoteChar;
                }
                else if (quoteChar == '\'' && tempString.Length == 0 && queryTokens.Count > 0)
                {
                    // An empty piece between two literals is a doubled quote, so the next literal
                    // is joined to the previous one.
                    joinNext = true;
                    Literal = !Literal;
                    continue;
                }
                Literal = !Literal;
                if (joinNext)
                {
                    queryTokens[queryTokens.Count - 1] += tempString;
                    joinNext = false;
                }
                else
                {
                    queryTokens.Add(tempString);
                }
            }

            return queryTokens;
        }

        /// <summary>
        /// Identifies if a string expression is a query substitution clause (encased in pound signs).
        /// </summary>
        /// <param name="expression">The expression to identify</param>
        /// <returns>True if the expression is a substitution clause, otherwise False.</returns>
        public static bool IsSubstitution(string expression)
        {
            return expression.StartsWith("#") && expression.EndsWith("#");
        }

        /// <summary>
        /// Evaluates whether any of the tokens in a two-dimensional List
        /// match the tokens in a one-dimensional List.
        /// </summary>
        /// <param name="list">The two-dimensional List to search</param>
        /// <param name="expression">The one-dimensional List to search for</param>
        /// <returns>True if a match is found, otherwise False.</returns>
        public static bool ListContains(List<List<string>> list, List<string> expression)
        {
            // The comparison ignores double quotes and case, so "T".X matches t.x.
            string expressionString = StripQuotes(string.Join(" ", expression.ToArray()));

            foreach (List<string> item in list)
            {
                string tempString = StripQuotes(string.Join(" ", item.ToArray()));

                if (tempString.Equals(expressionString, StringComparison.InvariantCultureIgnoreCase))
                    return true;
            }
            return false;
        }

        public static string StripQuotes(string table)
        {
            // Both removes double quotes and upper-cases, so the result can be used as a
            // case-insensitive key.
            return table.Replace("\"", "").ToUpper();
        }

        /// <summary>
        /// Looks through a list of SQL tables to see if a specified table exists.
        /// </summary>
        /// <param name="fromList">A list of SQL tables</param>
        /// <param name="table">The table to search for</param>
        /// <returns>True if the table exists in the list, otherwise False</returns>
        public static bool TableContains(List<List<string>> fromList, string table)
        {
            foreach (List<string> names in fromList)
            {
                // The last token of each entry is taken as the name, so for "TABLE alias" the
                // alias is what is compared. An empty entry throws.
                string tableName = names[names.Count - 1];

                if (TableEquals(tableName, table))
                {
                    return true;
                }
            }
            return false;
        }

        public static bool TableContains(List<string> tables, string table)
        {
            // The list must already hold stripped, upper-case names, because only the argument is
            // normalized.
            return tables.Contains(StripQuotes(table));
        }

        public static bool TableEquals(string table1, string table2)
        {
            return StripQuotes(table1).Equals(StripQuotes(table2));
        }

        /// <summary>
        /// Tokenizes the query into a List of tokenized strings
        /// </summary>
        /// <param name="inputQuery">The string input query</param>
        /// <returns>The tokenized queryList of tokenized strings</returns>
        private static List<string> TokenizeQuery(string inputQuery)
        {
            // results list
            List<string> tokens = new List<string>();

            // basic string replacements
            string query = inputQuery.Replace(LEFT_BRACKET, " " + LEFT_BRACKET + " ");
            query = query.Replace(RIGHT_BRACKET, " " + RIGHT_BRACKET + " ");
            query = query.Replace(COMMA, " " + COMMA + " ");
            // != is split around = here and rejoined below.
            query = query.Replace("=", " = ");
            query = Regex.Replace(query, @"\s+", " ");
            query = query.Replace("! =", "!=");
            query = query.Replace("< =", "<=");
            query = query.Replace("> =", ">=");
            query = query.Replace("( * )", "(*)");
            query = query.Replace("( + )", ORACLE_OUTER_JOIN);
            query = query.Replace(" .", ".");
            query = query.Replace(". ", ".");

            // split into each term
            string[] terms = query.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);

            // initialize looking ahead
            for (int i = 0; i < terms.Length; i++)
            {
                // Looks ahead for the longest match first, three words then two then one, so that
                // NOT IN is found before NOT. For "NOT IN (", at i on NOT, j=1 matches and i skips
                // past IN.
                for (int j = 2; j >= 0; j--)
                {
                    // Skips a word count that would run past the last term.
                    if (i < (terms.Length - j))
                    {
                        string key = string.Empty;

                        for (int k = i; k <= (i + j); k++)
                        {
                            // Keyword matching is case-insensitive, but tokens that are not
                            // keywords keep their original case.
                            key += terms[k].ToUpper() + " ";
                        }

                        //if the item added to the key = a keyword word then add word and value to use up tokens
                        //and go to next i
                        if (AllKeywords.Contains(key.Trim()))
                        {
                            // Matched keywords are stored upper-case and joined with single
                            // spaces, whatever spacing the input used.
                            tokens.Add(MapKeyword(key));
                            i += j;
                            break;
                        }

                        //IF NO KEYWORD then add the first item to tokens and go to next i
                        if (j == 0)
                        {
                            tokens.Add(terms[i]);
                        }
                    }
                }
            }

            return tokens;
        }

        /// <summary>
        /// Maps an Oracle SQL function to that desired for use in Access.
        /// </summary>
        /// <param name="word">The word to map</param>
        /// <returns>The mapped function</returns>
        private static string MapKeyword(string word)
        {
            string trimmedWord = word.Trim();
            string key = trimmedWord;

            // Only INSTR, SUBSTR and LENGTH are renamed. TO_CHAR, TO_DATE and TRIM pass through
            // unchanged, and the argument order is never changed.
            switch (key)
            {
                case ORACLE_INSTR:
                    return SQL_INSTR;
                case ORACLE_SUBSTR:
                    return SQL_SUBSTR;
                case ORACLE_LENGTH:
                    return SQL_LENGTH;
            }

            return trimmedWord;
        }

        /// <summary>
        /// Method to adjust the depth of encasing() bracket pairs
        /// </summary>
        /// <param name="bracketDepth">bracket depth reference</param>
        /// <param name="token">The token to adjust the depth from</param>
        private static void AdjustBracketDepth(ref int bracketDepth, string token)
        {
            // Only exact "(" and ")" tokens count, so brackets inside literals do not change the
            // depth.
            if (token.Equals(LEFT_BRACKET))
            {
                bracketDepth++;
            }
            else if (token.Equals(RIGHT_BRACKET))
            {
                bracketDepth--;
            }
        }

        /// <summary>
        /// This method identifies the arguements for the SQL function started at the given start
        /// index.  It can only be used for SQL functions with a maximum number of arguments,
        /// otherwise use the ExtractListItems method followed by the ExtractSection method.
        /// </summary>
        /// <param name="tokens">An list of SQL tokens</param>
        /// <param name="function">The function keyword</param>
        /// <param name="startIndex">The index of the start of the item extraction</param>
        /// <param name="endIndex">The index of the end of the item extraction</param>
        /// <returns>An list of arguments for the function</returns>
        public static List<List<string>> ExtractArguments(List<string> tokens, string function, ref int startIndex, ref int endIndex)
        {
            // get index of function start
            startIndex = tokens.IndexOf(function, startIndex);

            // check if function exists
            if (startIndex >= 0)
            {
                // get node within outer brackets
                endIndex = startIndex + 1;

                List<string> section = ExtractSection(tokens, ref endIndex);

                // get the list items
                return ExtractListItems(section);
            }
            else
            {
                // will happen with nested functions
                return new List<List<string>>();
            }
        }

        /// <summary>
        /// This method extracts a portion of a node that is enclosed with encasing()
        /// brackets.
        /// </summary>
        /// <param name="tokens">An list of SQL tokens</param>
        /// <param name="index">The index of the start of the item extraction</param>
        /// <returns>An list containing the extracted node portion</returns>
        public static List<string> ExtractSection(List<string> tokens, ref int index)
        {
            // item to build result
            List<string> result = new List<string>();

            // make sure it's an unescaped bracket
            if (tokens[index++].Equals(LEFT_BRACKET))
            {
                // bracket depth
                int bracketDepth = 1;

                // scan to the end of section
                while (index < tokens.Count)
                {
                    string token = tokens[index];

                    // adjust depth for new item
                    AdjustBracketDepth(ref bracketDepth, token);

                    // stop scanning at end of section
                    if (bracketDepth == 0)
                    {
                        break;
                    }

                    // add token to result
                    result.Add(token);

                    index++;
                }

                // ensure brackets are matched
                CheckMatchedBrackets(bracketDepth);
            }

            return result;
        }

        /// <summary>
        /// Builds a nested ArrayList of AND, OR and substitution tokens, each followed by lists of
        /// atoms. A bracketed group is parsed recursively into its own lists.
        /// </summary>
        public static System.Collections.ArrayList ExtractConditions(System.Collections.Generic.List<string> tokens)
        {
            // result of recursive condition generation
            ArrayList atoms = new ArrayList();
            // current atoms list
            ArrayList atomsList = new ArrayList();

            // go through each definition element
            for (int i = 0; i < tokens.Count; i++)
            {
                string token = tokens[i];
                string nextToken = string.Empty;

                // get next token, if it exists
                if (i < tokens.Count - 1)
                {
                    nextToken = tokens[i + 1];
                }

                // check token type
                if (token.Equals(SQL_AND) || token.Equals(SQL_OR) || IsSubstitution(token))
                {
                    //add the prior atoms to the result
                    AddList(atoms, atomsList);
                    // and start a fresh list
                    atomsList = new ArrayList();

                    //add operators to the list
                    atoms.Add(token);
                }
                else if (Functions.Contains(token) && nextToken.Equals(LEFT_BRACKET))
                {
                    // handle functions by grabbing bracketed items
                    i++;

                    // single function call - combine to one token
                    string[] s = { token, LEFT_BRACKET, RIGHT_BRACKET };
                    List<string> functionItem = new List<string>(s);

                    // extract the whole section
                    functionItem.InsertRange(2, ExtractSection(tokens, ref i));

                    // add the function item
                    atomsList.Add(functionItem);
                }
                else if (token.Equals(LEFT_BRACKET))
                {
                    // handle brackets by recursive call

                    // add the prior atoms to the result
                    AddList(atoms, atomsList);
                    // and start a fresh list
                    atomsList = new ArrayList();

                    List<string> section = ExtractSection(tokens, ref i);
                    ArrayList sectionConditions = ExtractConditions(section);
                    // The recursive results are added as a single list to the parent.
                    AddList(atoms, sectionConditions);
                }
                else if (!token.Equals(RIGHT_BRACKET))
                {
                    atomsList.Add(token);
                }
            }

            AddList(atoms, atomsList);

            return atoms;
        }

        /// <summary>
        /// This method extracts separate items from a comma-separated list.  It will
        /// not separate items with brackets or functions that contain commas.
        /// </summary>
        /// <param name="tokens">An list of SQL tokens</param>
        /// <returns>An list of list items</returns>
        public static List<List<string>> ExtractListItems(List<string> tokens)
        {
            return ExtractListItems(tokens, COMMA);
        }

        /// <summary>
        /// This method extracts separate items from a comma-separated list.  It will
        /// not separate items with brackets or functions that contain commas.
        /// </summary>
        /// <param name="tokens">An list of SQL tokens</param>
        /// <returns>An list of list items</returns>
        public static List<List<string>> ExtractListItems(List<string> tokens, string separator)
        {
            // results list with one item
            List<List<string>> result = new List<List<string>>();
            // The list always has at least one item, so empty input returns one empty item instead
            // of nothing.
            result.Add(new List<string>());

            int index = 0;
            int bracketDepth = 0;

            // remove outer brackets if they're present
            tokens = new List<string>(tokens);
            while (tokens.Count > 0 && tokens[0].Equals(LEFT_BRACKET) && tokens[tokens.Count - 1].Equals(RIGHT_BRACKET) && OuterBracketsMatch(tokens))
            {
                tokens.RemoveAt(0);
                tokens.RemoveAt(tokens.Count - 1);
            }

            // go through each token
            foreach (string token in tokens)
            {
                // adjust depth level
                AdjustBracketDepth(ref bracketDepth, token);

                // check for separator
                if (bracketDepth == 0 && token.Equals(separator))
                {
                    // create new item
                    result.Add(new List<string>());
                    index++;
                }
                else
                {
                    // add token to item
                    result[index].Add(token);
                }
            }

            // ensure brackets are matched
            CheckMatchedBrackets(bracketDepth);

            return result;
        }

        /// <summary>
        /// This method replaces the items in a node with the expected number and the given types.
        /// </summary>
        /// <param name="expression">An list containing the key expression terms</param>
        /// <param name="arguments">The feasible argument strings for this function</param>
        /// <param name="startIndex">The index of the function start in the list</param>
        /// <param name="endIndex">The index of the function end in the list</param>
        /// <param name="maxArguments">The maximum number of arguments for the given function</param>
        public static void ReplaceArguments(List<string> expression, List<List<string>> arguments, int startIndex, int endIndex, int maxArguments)
        {
            // ensure right number of tokens if possible
            if (arguments.Count > maxArguments)
            {
                arguments.RemoveRange(maxArguments, arguments.Count - maxArguments);
            }

            // check that empty result does not occur
            if (arguments.Count > 0)
            {
                // build the new arguments
                List<string> newArguments = new List<string>();
                foreach (List<string> argument in arguments)
                {
                    if (newArguments.Count > 0)
                    {
                        newArguments.Add(",");
                    }

                    newArguments.AddRange(argument);
                }

                // update expression with arguments
                expression.RemoveRange(startIndex + 2, endIndex - startIndex - 2);
                expression.InsertRange(startIndex + 2, newArguments);
            }
        }

        /// <summary>
        /// Checks that the first bracket closes at the last token.
        /// </summary>
        private static bool OuterBracketsMatch(List<string> tokens)
        {
            int depth = 0;
            for (int i = 0; i < tokens.Count - 1; i++)
            {
                AdjustBracketDepth(ref depth, tokens[i]);
                if (depth == 0)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Adds a list to another list if the list has a count greater than zero.
        /// </summary>
        /// <param name="list">The list to add to</param>
        /// <param name="listToAdd">The list to add</param>
        private static void AddList(ArrayList list, ArrayList listToAdd)
        {
            if (listToAdd.Count > 0)
            {
                list.Add(listToAdd);
            }
        }

        /// <summary>
        /// This method removes a condition object from a list of conditions.
        /// </summary>
        /// <param name="conditions">A list of condition lists, operators and expressions</param>
        /// <param name="item">The condition to remove</param>
        public static void RemoveCondition(ArrayList conditions, object item)
        {
            // from child conditions, get list containing this item
            ArrayList subCond = GetParentCondition(conditions, item);

            if (subCond != null)
            {
                // get index of item for inserting replacement
                int itemIndex = 0;
                for (int i = 0; i < subCond.Count; i++)
                {
                    if (ReferenceEquals(subCond[i], item))
                    {
                        itemIndex = i;
                        break;
                    }
                }

                // remove the condition and the prior operator
                subCond.RemoveAt(itemIndex);

                if (subCond.Count > 0)
                {
                    // When the last item was removed, the operator before it is dropped instead of
                    // the one after it.
                    if (itemIndex == subCond.Count)
                    {
                        itemIndex--;
                    }

                    if (subCond[itemIndex].ToString().Equals(SQL_AND) || subCond[itemIndex].ToString().Equals(SQL_OR))
                    {
                        subCond.RemoveAt(itemIndex);
                    }
                }

                // Works upward, removing a group that has become empty from its own parent. When
                // the top-level list empties, it finds no parent and the removal stops.
                if (subCond.Count == 0)
                {
                    // all subconditions have been removed, so remove this
                    RemoveCondition(conditions, subCond);
                }
            }
        }

        /// <summary>
        /// This method finds a list that directly contains the provided item within another
        /// nested conditions list, including the original list itself.
        /// </summary>
        /// <param name="conditions">A list containing conditions to search in</param>
        /// <param name="item">The item to find the parent list for</param>
        /// <returns>An list containing either the item or the parent list of the item</returns>
        private static ArrayList GetParentCondition(ArrayList conditions, object item)
        {
            // check for child if list
            foreach (object obj in conditions)
            {
                // check for parent list
                if (ReferenceEquals(obj, item))
                {
                    // The search is depth-first and returns the first list that directly holds the
                    // item.
                    return conditions;
                }

                // check child lists too
                if (obj is ArrayList)
                {
                    // extract child's child
                    ArrayList childItem = GetParentCondition((ArrayList)obj, item);

                    // check for sub condition
                    if (childItem != null)
                    {
                        return childItem;
                    }
                }
            }

            // failed to find item
            return null;
        }

        public static string GetTable(string term)
        {
            string[] parts = term.Split(new char[] { '.' });

            // Only a name with exactly one dot gives a table, for example "T".X gives T. Names
            // with no dot or with two dots, such as schema.table.col, give an empty string.
            if (parts.Length == 2)
            {
                return StripQuotes(parts[0]);
            }
            else
                return string.Empty;
        }

        #endregion
    }
}
