using System;
using System.Collections;
using ValteRen;

namespace ValteRen
{
	public class clsQueryParser
	{
		const string SQL_SELECT = "select";
		const string SQL_FROM = "from";
		const string SQL_ON = "on";
		const string SQL_WHERE = "where";
		const string SQL_ORDER = "order";
		const string ORACLE_OUTER_JOIN = "+";
		const string SQL_AND = "and";
		const string LEFT_OUTER_JOIN = "left outer join";
		const string RIGHT_OUTER_JOIN = "right outer join";
		const string SQL_IN = "in";
		const string SQL_NOT = "not";
		const string SQL_NOT_IN = "not in";
		const string SQL_OR = "or";
		const string SQL_COUNT = "count";
		const string SQL_GROUP = "group";
		const string SQL_GROUP_BY = "group by";
		const string SQL_TO_CHAR = "to_char";
		const string SQL_UNION = "union";
		const string SQL_ROWNUM = "rownum";

		public ArrayList keyWords = new ArrayList();
		private const bool DEBUG_MODE = true;

		/// <summary>
		/// All keyword strings that are parsed and recognized by parser are set here
		/// </summary>
		private void initializeKeyWords()
		{
			keyWords.Add(SQL_SELECT);
			keyWords.Add(SQL_FROM);
			keyWords.Add(SQL_ON);
			keyWords.Add(SQL_WHERE);
			keyWords.Add(SQL_ORDER);
			keyWords.Add(SQL_GROUP_BY);
			keyWords.Add(SQL_UNION);
		}

		const string ROWNUM_COUNT = "rownumCount";


		/// <summary>
		/// cleanQuery removes code comments and replaces certain tokens in 
		/// preparation for parsing
		/// </summary>
		/// <param name="inputQuery"> The query to parse </param>
		/// <returns> The cleaned query string</returns>
		public static string cleanQuery(string inputQuery)
		{
			char prevChar = ' ';
			string inputQuery_noComments = "";
			bool commentsOn = false;
			char currentChar;

			//remove comment section, code should flow from one word to the next
            foreach (char c in inputQuery)
            {

                currentChar = c;

                if (currentChar.Equals('*') && prevChar.Equals('/'))
                {

                    ///turn on remove comments
                    commentsOn = true;

                    ///remove prevChar from code
                    inputQuery_noComments = inputQuery_noComments.Remove(inputQuery_noComments.Length - 1);
                    prevChar = ' ';

                }
                else if (currentChar.Equals('/') && prevChar.Equals('*'))
                {

                    ///turn on keep comments
                    commentsOn = false;

                    ///the closing '*' was never copied
                    prevChar = ' ';
                }
                else
                {

                    ///copy character if commentsOn is false
                    if (!commentsOn)
                    {

                        ///add current character to store
                        inputQuery_noComments += currentChar;

                    }

                    ///Set prevChar equal to currentChar for next character processing
                    prevChar = currentChar;

                }   ///end else-addition
            }

			//replace "<=" and other key tokens such as= 
			inputQuery_noComments = inputQuery_noComments.Replace("< =", "<=");
			inputQuery_noComments = inputQuery_noComments.Replace("> =", ">=");
			// The leading space makes "(+)" a token of its own once the query is split on spaces.
			// Later its parentheses are stripped, leaving "+", which parseQueryObject reads as the
			// outer-join marker.
			inputQuery_noComments = inputQuery_noComments.Replace("(+)", " (+)");
			// Padding every "=" turns "<=" into "< = ", so the two lines below must run after it
			// to re-join them. For example, "a<=b" becomes "a< = b" here and then "a<= b".
			inputQuery_noComments = inputQuery_noComments.Replace("=", " = ");
			inputQuery_noComments = inputQuery_noComments.Replace("< =", "<=");
			inputQuery_noComments = inputQuery_noComments.Replace("> =", ">=");

			//special case 'to_char' 
			inputQuery_noComments = inputQuery_noComments.Replace("to_char(", "to_char (");

			//special case ')))' 
			inputQuery_noComments = inputQuery_noComments.Replace(")))", ") ) )");

			//windows newlines 
			inputQuery_noComments = inputQuery_noComments.Replace("\n", " ");
			inputQuery_noComments = inputQuery_noComments.Replace("\r", " ");

			//Tabs
			inputQuery_noComments = inputQuery_noComments.Replace("\t", " ");
			
			return inputQuery_noComments;
		}


		/// <summary>
		/// parseQuery begins the traversal of the input query to generate the new query
		/// </summary>
		/// <param name="inputQuery"> The query to parse </param>
		/// <returns> The resulting query</returns>
		public static string parseQuery( string inputQuery )
		{
			//clean the query of comments, some white space
			inputQuery = cleanQuery( inputQuery );

			//initialized data structures 
			clsQueryParser parser = new clsQueryParser();				
			parser.initializeKeyWords();

			bool orderKeywordAdded = false;
			clsQueryParseObject parseObject = new clsQueryParseObject();//wraps all data structures needed to parse the query 
            string outputQuery = "";//building the output query
			// The query is split on single spaces only, so runs of spaces yield empty tokens. This
			// is why several branches below skip tokens of length zero.
			string[] _data = inputQuery.Split(new [] { ' ' });
			string currentKeyWord = "";//the keyword currently being observed 
			string endOfLexical = " ";//whitespace
			int endOfLexicalCount = 0;//ptr to number of tokens

			bool embeddedQuery = false;
			string embeddedQueryString = "";
			int startParanCount = 0;
			int endParanCount = 0;
			int embeddedStartCount = 0;
			int whereStartCount = 0;
			int embeddedEndCount = 0;
			int realEmbeddedEnd = 0;
			bool queryWasEmbeded = false;

			bool notOperatorPending = false;
			bool groupOperatorPending = false;

			bool operatorIsMarkedLessThan = false;
			bool operatorGreaterThan = false;
			string lastWord = "";
			string appendUninterpertedOutput = "";
			bool unionAppended = false;
			int tokenMarker = 0;
			string uninterpertedTokenBuffer = "";

			bool tokenBreakPredicate = true;

			Hashtable _uninterpretedLexicalsByKeyword = new Hashtable();

			string _workingTokenLexical;



			foreach (string currentToken in _data) {
				
				///Initial state for tokenizer automata
				tokenMarker++; ///initial: 0;
				
				
				
				///check if a previous combination of MS Sql and Oracle dictate the working token
				if( currentToken.StartsWith("#") && currentToken.EndsWith("#") ) {
					tokenBreakPredicate = true;
					if(_uninterpretedLexicalsByKeyword.ContainsKey(currentKeyWord)) 
					{
						_workingTokenLexical = (string) _uninterpretedLexicalsByKeyword[currentKeyWord];
						_workingTokenLexical = _workingTokenLexical + " " + currentToken;
						_uninterpretedLexicalsByKeyword.Remove(currentKeyWord);
						_uninterpretedLexicalsByKeyword.Add(currentKeyWord, _workingTokenLexical);
					}
					else
					{
						_workingTokenLexical = string.Empty;
						_workingTokenLexical = _workingTokenLexical + " " + currentToken;
						_uninterpretedLexicalsByKeyword.Add(currentKeyWord, _workingTokenLexical);
						
					}
					
				}
				else if(currentToken.StartsWith("#") && !currentToken.EndsWith("#")) {
					///state transition on a starting delimiter ("#")
					tokenBreakPredicate = false;					
					///indicate word doesn't fall at the end, it must be flanked by white space again.
					if(_uninterpretedLexicalsByKeyword.ContainsKey(currentKeyWord)) 
					{
						_workingTokenLexical = (string) _uninterpretedLexicalsByKeyword[currentKeyWord];
						_workingTokenLexical = _workingTokenLexical + " " + currentToken + " ";
						_uninterpretedLexicalsByKeyword.Remove(currentKeyWord);
						_uninterpretedLexicalsByKeyword.Add(currentKeyWord, _workingTokenLexical);
					}
					else
					{
						_workingTokenLexical = string.Empty;
						_workingTokenLexical = _workingTokenLexical + currentToken + " ";
						_uninterpretedLexicalsByKeyword.Add(currentKeyWord, _workingTokenLexical);
						
					}
				}
				else if( !currentToken.StartsWith("#") && currentToken.EndsWith("#") ) {
					///state transition to a terminating delimiter ("#")
					tokenBreakPredicate = true;
					if(_uninterpretedLexicalsByKeyword.ContainsKey(currentKeyWord)) 
					{
						_workingTokenLexical = (string) _uninterpretedLexicalsByKeyword[currentKeyWord];
						_workingTokenLexical = _workingTokenLexical + currentToken;
						_uninterpretedLexicalsByKeyword.Remove(currentKeyWord);
						_uninterpretedLexicalsByKeyword.Add(currentKeyWord, _workingTokenLexical);
					}
					else
					{
						_workingTokenLexical = string.Empty;
						_workingTokenLexical = _workingTokenLexical + currentToken;
						_uninterpretedLexicalsByKeyword.Add(currentKeyWord, _workingTokenLexical);
						
					}
				} else if( !tokenBreakPredicate ) {
					///state transition when token has previously been detected
					if(_uninterpretedLexicalsByKeyword.ContainsKey(currentKeyWord)) 
					{
						_workingTokenLexical = (string) _uninterpretedLexicalsByKeyword[currentKeyWord];
						_workingTokenLexical = _workingTokenLexical + currentToken + " ";
						_uninterpretedLexicalsByKeyword.Remove(currentKeyWord);
						_uninterpretedLexicalsByKeyword.Add(currentKeyWord, _workingTokenLexical);
					}
					else
					{
						_workingTokenLexical = string.Empty;
						_workingTokenLexical = _workingTokenLexical + currentToken + " ";
						_uninterpretedLexicalsByKeyword.Add(currentKeyWord, _workingTokenLexical);
						
					}
				}
				else {

					// This runs only until realEmbeddedEnd becomes non-zero. It fires when two or
					// more "(" fall across the previous and current token in a WHERE clause, and
					// it records the net open depth at that point.
					if(currentKeyWord.Trim().ToLower().Equals(SQL_WHERE) && realEmbeddedEnd == 0) {
						int cntMC = CountStringOccurrences(lastWord,"(");

						int cntCM = CountStringOccurrences(currentToken,"(");


						if((cntMC + cntCM) > 1) 
						{
							whereStartCount = startParanCount + CountStringOccurrences(currentToken,"(");
							embeddedEndCount = endParanCount + CountStringOccurrences(currentToken,")");
							realEmbeddedEnd = whereStartCount - embeddedEndCount;
						}

					}


					// These running totals give the current parenthesis depth as startParanCount -
					// endParanCount. Embedded-query detection and termination both rely on that
					// depth.
					startParanCount += CountStringOccurrences(currentToken,"(");
					endParanCount += CountStringOccurrences(currentToken,")");

					
					//remove ( ) paranthesis,tab spacing	
					string _currentToken;
					// count(*) keeps its parentheses; every other token has them stripped below.
					if (currentToken.ToLower().Contains("count(*)") || currentToken.ToLower().Contains("count (*)"))
					{
						_currentToken = currentToken.Replace("\t","");
					}
					else
					{
						
						
						
						// A token starting with ")" inside a subquery or a GROUP BY is marked so
						// the stripped parenthesis can be written back in front of the next word.
						if( (embeddedQuery && currentToken.StartsWith(")")) || (currentKeyWord.Equals(SQL_GROUP_BY) && currentToken.StartsWith(")") )) {
							operatorIsMarkedLessThan = true; 
							//boolean mark for building output query with ) or operatorIsMarkedLessThan
						}
						else if(embeddedQuery && currentToken.Contains(")")) {
							operatorGreaterThan = true;
						}

						// From here on, parentheses survive only through the
						// operatorIsMarkedLessThan and operatorGreaterThan flags.
						_currentToken = currentToken.Replace("(","").Replace(")","").Replace("\t","");;
						/// Remove and drop parathens from not embedded query

					}
					
					endOfLexicalCount = tokenMarker;

					// The last token gets no trailing space.
					if(endOfLexicalCount == _data.Length) {
						endOfLexical = "";
					}
					
					
					///remove quotes
					string _lexicalMatch = _currentToken.ToLower().Replace("\"","");

					//pass thru sql with minimal processing
					if(currentKeyWord.Trim().ToLower().Equals(SQL_UNION)) 
					{
						if(!unionAppended)
						{
							int idx0 = endOfLexicalCount;
							appendUninterpertedOutput = appendUninterpertedOutput + _lexicalMatch +" ";
							for(; idx0 < _data.Length; idx0++)
							{
								appendUninterpertedOutput = appendUninterpertedOutput + _data[idx0] +" ";
							}
							appendUninterpertedOutput = " union " + (parseQuery(appendUninterpertedOutput)) +" ";
							unionAppended = true;
						}
						
					}					
					//grammar: "not" is joined to the following token
					else if(_lexicalMatch.Trim().Equals(SQL_NOT.ToLower()) || _lexicalMatch.Trim().Equals(SQL_NOT.ToUpper())) {
						notOperatorPending = true;
					}
					else {
						if(notOperatorPending) {
							// An empty token from a double space is skipped without clearing the
							// pending "not".
							if(currentToken.Length == 0) {
								continue;
							}
							_lexicalMatch = "not " + _lexicalMatch;
							_currentToken = "not " + _currentToken;
							notOperatorPending = false;
						}

						//grammar: "group" is joined to the following token
						if(_lexicalMatch.Trim().Equals(SQL_GROUP.ToLower()) || _lexicalMatch.Trim().Equals(SQL_GROUP.ToUpper())) {
							groupOperatorPending = true;
						}
						else {
							if(groupOperatorPending) {
								if(currentToken.Length == 0) {
									continue;
								}
								_lexicalMatch = "group " + _lexicalMatch;
								_currentToken = "group " + _currentToken;
								groupOperatorPending = false;
							}

							if (embeddedQuery) {
								/// Ignore condition where the parameter passed is blank.
								if(currentToken.Length < 1) {
									continue;
								}
								// A subquery ends when the depth falls back to the level recorded
								// when it began, or when the input runs out. Its collected text is
								// then parsed recursively.
								if(endOfLexicalCount == _data.Length || embeddedStartCount >= (startParanCount - endParanCount) ) {
									// An OR at the closing point means the subquery text has
									// already ended, so OR itself is not appended.
									if( 
										SQL_OR.ToLower().Equals(_lexicalMatch) 
										|| SQL_OR.ToUpper().Equals(_lexicalMatch) 
										)  {
										currentKeyWord += "";
										if(currentKeyWord.Trim().ToLower().Equals(SQL_WHERE)) {
											parseSQLWhere(ref parseObject, "("+parseQuery(embeddedQueryString)+") ", true);
										}
										else if(currentKeyWord.Trim().ToLower().Equals(SQL_FROM)) {
											string _pessimisticMorsel = ""; int ctC = 0;
											// The first non-empty token after the subquery is
											// taken as its alias.
											while(tokenMarker + ctC < _data.Length && _pessimisticMorsel.Length == 0) {
												_pessimisticMorsel = _data[tokenMarker + ctC]; ctC++;
											}
											parseObject.From_ArrayList.Add("("+parseQuery(embeddedQueryString)+") "+_pessimisticMorsel);																					
										}
										else {
											throw new Exception("SQL parser is unable to handle this embedded case:"+embeddedQueryString+" for current keyword "+currentKeyWord);
										}
									}
									else {
										embeddedQueryString += _lexicalMatch ;
										
										currentKeyWord += "";
										if(currentKeyWord.Trim().ToLower().Equals(SQL_WHERE)) {
											parseSQLWhere(ref parseObject, "("+parseQuery(embeddedQueryString)+")", true);
										}
										else if(currentKeyWord.Trim().ToLower().Equals(SQL_FROM)) {
											string _pessimisticMorsel = ""; int ctC = 0;
											while(tokenMarker + ctC < _data.Length && _pessimisticMorsel.Length == 0) {
												_pessimisticMorsel = _data[tokenMarker + ctC]; ctC++;
											}
											// If the word after the subquery is GROUP or WHERE, it
											// starts the next clause and is not an alias.
											if( _pessimisticMorsel.ToLower().Equals(SQL_GROUP.ToLower()) ||
												_pessimisticMorsel.ToLower().Equals(SQL_WHERE.ToLower()) )
											{
												_pessimisticMorsel = "";
											}
											parseObject.From_ArrayList.Add("("+parseQuery(embeddedQueryString)+") "+_pessimisticMorsel);
											/// Add entire embeddedQuery to the from array...
										}
										else if(currentKeyWord.Trim().ToLower().Equals(SQL_UNION)) {
											
										}
										else {
											throw new Exception("SQL parser is unable to handle this inbedded case:"+embeddedQueryString+" for current keyword "+currentKeyWord);
										}
									}
									

									// Leaving subquery mode, the collected text is cleared so the
									// next subquery starts fresh.
									embeddedQuery = false;
									embeddedQueryString = "";
									operatorGreaterThan = false;
								}
								else  {	
									///likely this is an oracle/microsoft translation step							
									if(_lexicalMatch.ToLower().Equals(SQL_SELECT.ToLower())) {
										embeddedQueryString = embeddedQueryString + "(" + _lexicalMatch + " ";
									}
									else if(_lexicalMatch.ToLower().Equals(SQL_GROUP_BY.ToLower())) {
										embeddedQueryString = embeddedQueryString + " " + _lexicalMatch + " ";
									}
									else if(operatorIsMarkedLessThan) {
										embeddedQueryString = embeddedQueryString + ")" + _lexicalMatch + " ";
										operatorIsMarkedLessThan = false;
									}
									else {
										embeddedQueryString = embeddedQueryString + _lexicalMatch +" "; 
									}
									
									// A token that contained ")" without starting with one gets
									// the closing parenthesis written back after it.
									if(operatorGreaterThan) {
										embeddedQueryString += ")";
										operatorGreaterThan = false;
									}
								}
								if (currentToken.Trim().Length>0)
								{
									lastWord = currentToken;
								}

							}
							else {

								// Blank when the current token is the last one.
								string _nextToken = "";
								if(tokenMarker < _data.Length) {
									_nextToken = _data[tokenMarker];
								}
								//embeddedQuery not detected
								if(_lexicalMatch.Trim().Equals(SQL_IN.ToLower()) 
									|| _lexicalMatch.Trim().Equals(SQL_IN.ToUpper()) 
									|| _lexicalMatch.Trim().Equals(SQL_NOT_IN.ToUpper()) 
									|| _lexicalMatch.Trim().Equals(SQL_NOT_IN.ToLower()) 
									|| _lexicalMatch.Trim().Equals(SQL_UNION.ToUpper()) 
									|| _lexicalMatch.Trim().Equals(SQL_UNION.ToLower()) )
								{

									embeddedQuery = true;
									embeddedStartCount = startParanCount - endParanCount;
								}
								else if(tokenMarker < _data.Length) {
									///Embedded queries detected w/o IN clause
									string _thirdTemp = _nextToken.ToLower().Replace("(","").Replace(")","").Replace("\t","");
									// A subquery is also assumed when the next token, without
									// parentheses, is "select". This only applies after at least
									// one non-empty word has been seen.
									if(lastWord.Length != 0 && 
										
										_thirdTemp.Equals(SQL_SELECT)
										) { 

										embeddedQuery = true;
										embeddedStartCount = startParanCount - endParanCount;
									}
								}
								
								if(currentToken.Trim().Length > 0)	
								{
									lastWord = currentToken;
								}

								// Keywords only switch the current clause. Of them, only SELECT
								// and ON are written out here. FROM, WHERE, ORDER, UNION and GROUP
								// BY are emitted by parseQueryObject or the ORDER case.
								if(parser.keyWords.Contains(_lexicalMatch)) {
									currentKeyWord = _lexicalMatch;
									
									if(!currentKeyWord.ToLower().Equals(SQL_FROM) 
										&& !currentKeyWord.ToLower().Equals(SQL_WHERE) 
										&& !currentKeyWord.ToLower().Equals(SQL_ORDER) 
										&& !currentKeyWord.ToLower().Equals(SQL_UNION)  
										&& !currentKeyWord.ToLower().Equals(SQL_GROUP_BY)
										) {
										outputQuery = outputQuery + _currentToken + endOfLexical;
									}
								}
								else {
									switch(currentKeyWord) {
										case(SQL_SELECT):							
											// The argument that follows to_char is wrapped, so
											// "to_char (col)" becomes "cast (col as char)".
											if(queryWasEmbeded) {
												queryWasEmbeded = false;
												outputQuery = outputQuery + "(" + _currentToken + " as char)" + endOfLexical;
											} else {
												if(_currentToken.Equals(SQL_TO_CHAR)) {
													
													///set "CAST" for corresponding MySql
													outputQuery = outputQuery + "cast" + endOfLexical;
													queryWasEmbeded = true;
												}
												else {
													
													///Copy keyword as usual
													outputQuery = outputQuery + _currentToken + endOfLexical;
												}
											}
											// The first SELECT token is kept as the ordering
											// column for a rownum rewrite.
											if(uninterpertedTokenBuffer.Length == 0)
											{
												uninterpertedTokenBuffer = _currentToken;
											}
										break;
										
										case(SQL_FROM):
											// Pass-through SELECT fragments are flushed once, at
											// the first FROM token, so they land after the select
											// list.
											if(_uninterpretedLexicalsByKeyword.ContainsKey(SQL_SELECT))
											{
												outputQuery = outputQuery + " " + _uninterpretedLexicalsByKeyword[SQL_SELECT] + " ";
												_uninterpretedLexicalsByKeyword.Remove(SQL_SELECT);
											}
											parseObject.addTo_From(_currentToken);
											break;
											
										case(SQL_ON):
										case(SQL_UNION):
											//unused - ignored in query
										break;
										
										
										case(SQL_WHERE):
											//add the query from the current token to the "from" keyword
											if(parseObject.fromBuffer.Length > 0) {
												parseObject.From_ArrayList.Add(parseObject.fromBuffer);
												parseObject.fromBuffer = "";
											}
											
											String[] fragments;
											// Each WHERE token is split on lower-case and then
											// upper-case "and". Empty pieces, such as those left
											// by a bare "and" token, are skipped below.
											if(_currentToken.Equals(SQL_AND.ToLower())) { 
												fragments = System.Text.RegularExpressions.Regex.Split(_currentToken, SQL_AND.ToLower());
											}
											else {
												fragments = System.Text.RegularExpressions.Regex.Split(_currentToken, SQL_AND.ToLower()+" ");
											}

											foreach(string andedList in fragments ) {

												string[] conjunctiveFragments;
												if(andedList.Equals(SQL_AND.ToUpper())) { 
													conjunctiveFragments = System.Text.RegularExpressions.Regex.Split(andedList, SQL_AND.ToUpper());
												}
												else {
													conjunctiveFragments = System.Text.RegularExpressions.Regex.Split(andedList, SQL_AND.ToUpper()+" ");
												}

												foreach(string conjunctiveList in conjunctiveFragments) {
													string _workVariable = conjunctiveList;

													if(_workVariable.Length == 0) {
														continue;
													}
													parseSQLWhere(ref parseObject, _workVariable, false);
												}
											}
										break;
										
										case(SQL_ORDER):
											// The first ORDER token flushes the translated
											// FROM/WHERE/GROUP BY text before writing ORDER. The
											// following "by" and columns are then copied as they
											// are.
											if(!orderKeywordAdded) {
												outputQuery = outputQuery + parseQueryObject(parseObject, uninterpertedTokenBuffer,_uninterpretedLexicalsByKeyword) + " " + SQL_ORDER.ToUpper() + endOfLexical;
												orderKeywordAdded = true;
											}
											outputQuery = outputQuery + _currentToken + endOfLexical;
										break;
										
										case(SQL_GROUP_BY):
											if(operatorIsMarkedLessThan) {
												parseObject.groupByBuffer = parseObject.groupByBuffer + ")" + _currentToken + endOfLexical;
												operatorIsMarkedLessThan = false;
											}
											else
											{
												parseObject.groupByBuffer = parseObject.groupByBuffer + _currentToken + endOfLexical;
											}
											break;
										
										default:
												outputQuery = outputQuery + _currentToken + endOfLexical;
										break;
									}
								}
							}
						}
					}
				}
			}

			
			// Without an ORDER BY, the translated clauses still have to be written once at the
			// end.
			if(!orderKeywordAdded) {
				outputQuery += parseQueryObject(parseObject, uninterpertedTokenBuffer,_uninterpretedLexicalsByKeyword);
			}

			// Any UNION part always comes last.
			outputQuery += appendUninterpertedOutput;
			return outputQuery;
		}


		/// <summary>
		/// @param parseObject 
		/// @param s
		/// @param addAsWhole
		/// 
		/// @description parseSQLWhere() 
		/// *  function to parse current element of where 
		/// *  clause contents to where_ArrayList
		/// </summary>
		public static void parseSQLWhere(ref clsQueryParseObject parseObject, String s, Boolean addAsWhole)
		{
			//cannot parse strings of size 0
			if(s.Length < 1) {
				return;
			}
			else  if(s.Equals(")") || s.Equals("(")) {
				parseObject.addTo_Where(s);
			}
			else if(addAsWhole) {
				parseObject.addTo_Where(s);
			}
			else {
				String[] pieces = s.Split( '=' );
				// "a==b" style input splits into three pieces and is re-added as operand, "=" and
				// operand.
				if(pieces.Length == 3) { ///case of deleted operation
					parseObject.addTo_Where(pieces[0]);
					parseObject.addTo_Where("=");
					parseObject.addTo_Where(pieces[2]);
				}
				else if(pieces.Length > 1 && !(s.Equals("="))) {
					
					parseObject.addTo_Where(s);
					
					
				}
				else {
					parseObject.addTo_Where(s);
				}
			}
		}


		/// <summary>
		/// @param parseObject 
		/// @param firstSelectColumn
		/// @param lexicalsByKeyword - Hashtable of Strings
		/// 						The relevant strings from the query to add back to the parsed output,
		///							mostly attached to kewords not covered by this EBNF.
		/// 
		/// @description parseQueryObject() parses the initial List<String> objects up to 3 sub-levels deep and translates the words 
		/// * from Microsoft SQL into Oracle SQL
		/// * ( :  ) denotes a modified Microsoft sql word to translate to Oracle
		/// * 
		/// * test.companyname + '' as abc	=	test.companyname || '' as abc
		/// * 
		/// * 
		/// * Special objects within the new query - 
		/// * 	*
		/// * 		SELECT *
		/// * 		FROM
		/// * 		asp_company c LEFT OUTER JOIN
		/// * 		asp_companycontact '+' cc ON cc.sy_parentof_asp_company '+' = c.sy_ident_asp_company '+' AND
		/// * 		cc.sy_isactive_asp_companycontact '+' = 1
		/// * 		WHERE 
		/// * 		c.sy_ident_asp_company '+' in ( c.sy_ident_asp_company '+' )
		/// * 
		/// * 	| - Note the variable "lexicalsByKeyword" is a highly special hashtable of keywordString / String and  
		/// * 		this is a string built (so-far-word-for-word) that appended BEFORE the new generated query output.
		/// * 		This empty alphanumeric string begins 
		/// * 	- "ORDER BY" is also a special clause here that must be written after generating through a seperate algorithm
		/// * 		a set of solutions (PRODUCT OF SUMS/OR's written in conjunctive normal form)... 
		/// * 		Highly EBNF
		/// * 	- rouge paranthesis and affects
		/// * 		Also note the intricacies of embedded queries... must write the embedded query 
		/// * 		using this query for the new semantics, not the old query keeping.
		/// * 
		/// * 		Doing a simple replace on the "+" operator is not enough because the + operator is too rouge (has alot 
		/// * 		of critical/semantic areas inside query) .
		/// * 
		/// * * Parse operational footprint analysis
		/// 		lexicalsByKeyword keeps word for word the clauses as highly robust string alphanumeric sets to then 
		/// *		preppend and re-add to the query during this re-parsing.
		/// * 		. This set preserves the word for word strings from the new parsed tokenization path
		/// * 		. next it translates the piece, adds the parsed matrix,  
		/// * 		. at the exit point prepends non-used (native) pieces
		/// * 			. The re-prepended pieces are noted as "uninterpertedTokensPlaceholders
		/// *		- This preserves the original pieces while translating the critical path, and preppends the critical clauses
		/// *			"uninterpreted"/ "un-noted-up-with-critical-path-only path" text to complete a valid merge point
		/// 
		/// * END OF Parse operational footprint analysis
		/// 
		/// </summary>
		public static string parseQueryObject(clsQueryParseObject parseObject, string firstSelectColumn, Hashtable lexicalsByKeyword)
		{
			//result	
			string myOutput = "";
			// One-based position in the WHERE list, compared with its Count to find the last
			// token.
			int where_ArrayKeeper = 0;
			// parser_state is 0 for the left operand, 1 for the operator, 2 for the right operand
			// and 3 once a plain condition is complete.
			int parser_state = 0;
			string onClause = "";

			string left = "";
			string right = "";

			//utility collections
			Hashtable leftLikeUtility = new Hashtable();
			Hashtable whereUtility = new Hashtable();

			ArrayList finialClausesToClear = new ArrayList();
			ArrayList joinByPairs = new ArrayList();
			ArrayList rowNumFollowup = new ArrayList();


			//oracle join state
			clsQueryJoinObject.leftorRightJoinType leftorRight = clsQueryJoinObject.leftorRightJoinType.left;
			
			int joinObjectsBegun = 0;
			int leftJoinCount = 0;
			
			//Complete traversal of all lexical tokens
			if(parseObject.fromBuffer.Length > 0) {
				parseObject.From_ArrayList.Add(parseObject.fromBuffer);
				parseObject.fromBuffer = "";
			}



			//iterate through the Where-clause Lexical Tokens
			foreach (string myLx in parseObject.Where_ArrayList)
			{
				where_ArrayKeeper++;
				// After a "+" seen behind the left operand, the count advances on every token. At
				// 3, the right operand has been read and the join is emitted.
				if(joinObjectsBegun > 0)
					joinObjectsBegun++;
								
				/*

				1)determine if match is "+"
				2)if its a + match
						2b) then determine if left or right
						3c) mark off that join has begun
				3) else (match is sop)
					 addToWhere
				4)if next token is + join status is marked begun 
					4a) addTofromLeft and and addTofromRight
				*/
				if(myLx.Equals(ORACLE_OUTER_JOIN)) {				
					if(left.Length == 0 && right.Length == 0) {
						throw new Exception("Found a join without a join table.");
					}
					else if(left.Length != 0 && right.Length == 0) {
						leftorRight = clsQueryJoinObject.leftorRightJoinType.right;
						joinObjectsBegun = 1;

					}
					else {
						clsQueryJoinObject joinToNext = new clsQueryJoinObject(left.ToLower().Replace("\"",""), onClause.ToLower(), right.Replace("\"",""), leftorRight);
						joinByPairs.Add(joinToNext);						
						left = "";					
						right = "";					
						onClause = "";						
						parser_state = 0;
					}
				}
				//parser_state < 2 -- used to keep or for finalClausesToClear, this guarentees 
				// all "OR" operations are premuted into system correctly, starting with E0
				// its close to or at a low at E0 and no linking op has occured > and < 3 is for
				// LHS and RHS selectors .
				else if(myLx.Equals(SQL_OR.ToUpper()) || myLx.Equals(SQL_OR.ToLower()) ) {
					onClause = onClause + myLx + " ";	
					finialClausesToClear.Add(onClause);
					left = "";					
					right = "";					
					onClause = "";						
					parser_state = 0;
				}
				else {
					// Reaching state 3 outside a join means a plain condition is complete, so it
					// goes to the WHERE output.
					if(parser_state == 3 && joinObjectsBegun == 0) {
						finialClausesToClear.Add(onClause);
						left = "";					
						right = "";					
						onClause = "";	
						parser_state = 0;
					}
					//append rownum row as Row_Num Over ...
					//after we receive all standard matches, we will look for errant tokens and process them
					else if(where_ArrayKeeper == parseObject.Where_ArrayList.Count && joinObjectsBegun != 3)	{
						if(onClause.Trim().StartsWith(SQL_ROWNUM)) {
							RowNumObject _rowNum = parseRowNum(firstSelectColumn, onClause + myLx + " ");
							rowNumFollowup.Add(_rowNum);
							finialClausesToClear.Add(_rowNum.whereString);
							onClause = "";
						}
						else
						{
							onClause = onClause + myLx + " ";	
							finialClausesToClear.Add(onClause);
						}
						continue;
					}
					
		
					
					
					onClause = onClause + myLx + " ";	
					

					if(parser_state == 0) { //origin op
						// The table alias is the part before the first '.', with parentheses
						// removed. For example, "(c.id" gives "c".
						string _tableAliasFinder = myLx.Replace("(", "").Replace(")","");
						left = _tableAliasFinder.Split('.')[0];
					}
					if(parser_state == 2) {///right
						string _tableAliasFinder = myLx.Replace("(", "").Replace(")","");
						right = _tableAliasFinder.Split('.')[0];
					}
					if(joinObjectsBegun == 3)
					{
						
						clsQueryJoinObject joinToNext = new clsQueryJoinObject(left.ToLower().Replace("\"",""), onClause.ToLower(), right.Replace("\"",""), leftorRight);
						joinByPairs.Add(joinToNext);
						left = "";					
						right = "";					
						onClause = "";						
						parser_state = 0;
						leftorRight = clsQueryJoinObject.leftorRightJoinType.left;
						joinObjectsBegun = 0;
					}
					else
						parser_state++;
				}
			}
			
			
			
			//Splits: "asp_company as v0 asp_user" style clauses" into their equivalent key-left value right, because a JVM interpertation
			//*not .NET. will not pick up this peice.
			foreach(string myLx in parseObject.From_ArrayList) {

				// Each FROM entry is indexed by its lower-cased, unquoted text. A two-word entry
				// is also indexed by its alias, so join operands like "c" resolve to "asp_company
				// c".
				string lexicalToken = myLx.Replace("\"","").ToLower();
				if(!leftLikeUtility.ContainsKey(lexicalToken)) {
					leftLikeUtility.Add(lexicalToken, myLx);
				}

				string[] _addingInflow = lexicalToken.Split(' ');

				if(_addingInflow.Length == 2) {
					if(_addingInflow[1].Length > 0) {
						if(!leftLikeUtility.ContainsKey(_addingInflow[1])) {
							leftLikeUtility.Add(_addingInflow[1], myLx);
						}
					}
				}
			}

			///finishes the traversal of all From-clause Lexical Tokens
			///by taking everything in add_From list and putting it
			///into the final from_join query output format 
			
			Hashtable bufferByFromMap = new Hashtable();
			string currentK = "";
			ArrayList mappedKillList = new ArrayList();
			
			// A FROM entry starting with SELECT is a subquery. The entry after it, its alias, is
			// mapped back to it, and both are taken out of the plain FROM list.
			foreach (string myLx in parseObject.From_ArrayList) {
				if(myLx.Length == 0)
					continue;
				
				if(currentK.Length > 0) {
					bufferByFromMap.Add(myLx, currentK);
					mappedKillList.Add(currentK);
					mappedKillList.Add(myLx);
					currentK = "";
				}
				
				// An exception thrown while checking an entry is swallowed and the entry is
				// treated as a plain table.
				try {
					string _myLx = myLx.Replace("(", "").Trim();
					if(_myLx.Split(' ')[0].ToLower().Equals(SQL_SELECT)) 
					{
						currentK = myLx;
					}
				}
				catch {}
				
			}
			
			foreach(string _mykl in mappedKillList) {
				parseObject.From_ArrayList.Remove(_mykl); 
			}

			// The rownum table's FROM entry, found by its name or by its alias as in "panel p",
			// becomes its numbered subquery, which then reads from that entry.
			foreach(RowNumObject _rowNum in rowNumFollowup) {
				string _fromEntry = (string) leftLikeUtility[_rowNum.tableName.Replace("\"","").ToLower()];
				int _at = parseObject.From_ArrayList.IndexOf(_fromEntry);
				if(_at >= 0)
					parseObject.From_ArrayList[_at] = _rowNum.selectString.Replace("from " + _rowNum.tableName + ")", "from " + _fromEntry + ")");
			}
			
			rowNumFollowup = new ArrayList();

			Hashtable tableRefsUtility = new Hashtable();
			myOutput = myOutput + SQL_FROM.ToUpper() + " ";

			int _refCounter = 0; 
			ArrayList usedRefsByName = new ArrayList();

			string _incomingTypeToResolve2 = "";
			int mapIndexCount = 0;
			// Joins are ordered into chains before being written, so each ON clause refers only to
			// tables already introduced.
			joinByPairs = sortJoinData(joinByPairs);
			string _rightSave = "";
			bool readySwitch = false;
			ArrayList booleanCorrelationWatcherCasee = new ArrayList();
			foreach (clsQueryJoinObject _incoming in joinByPairs)
			{
				mapIndexCount++;
				if(!usedRefsByName.Contains(_incoming.leftString))
					usedRefsByName.Add(_incoming.leftString.ToLower());


				if(!usedRefsByName.Contains(_incoming.rightString))
					usedRefsByName.Add(_incoming.rightString.ToLower());

				booleanCorrelationWatcherCasee.Add(_incoming.rightString.Trim().ToLower());

				// Join operands are aliases, so they are looked up as full FROM entries. An
				// unknown alias gives just " ".
				string _incomingTypeToResolve1 = (string) leftLikeUtility[_incoming.leftString.ToLower()] + " ";

				// When the left table matches the previous join's left table, it is not repeated.
				// The next join then continues from the earlier left suffix.
				if(_incomingTypeToResolve1.Equals(_incomingTypeToResolve2))
				{
					_incomingTypeToResolve1 = "";
					readySwitch = true;
				}
				else if(booleanCorrelationWatcherCasee.Contains(_incomingTypeToResolve1.Trim().ToLower()))
				{
					_incomingTypeToResolve1 = "";
				}
				else if(_incomingTypeToResolve2.Length != 0)
				{
					booleanCorrelationWatcherCasee.Clear();
					booleanCorrelationWatcherCasee.Add(_incoming.rightString.Trim().ToLower());
				}

				string _incomingTypeToResolve3 = (string) leftLikeUtility[_incoming.rightString.ToLower()] + " ";				
				if(_incomingTypeToResolve1.Length != 0)
					_incomingTypeToResolve2 = _incomingTypeToResolve1;

				if(_incomingTypeToResolve1.Trim().Length > 0 && !usedRefsByName.Contains(_incomingTypeToResolve1.Trim().ToLower().Replace("(", "").Replace(")", "").Replace("\"", "") )) {
					usedRefsByName.Add(_incomingTypeToResolve1.Trim().ToLower().Replace("(", "").Replace(")", "").Replace("\"", ""));
				}

				if(_incomingTypeToResolve1.Trim().Length > 0 && !usedRefsByName.Contains(_incomingTypeToResolve3.Trim().ToLower().Replace("(", "").Replace(")", "").Replace("\"", "") )) {
					usedRefsByName.Add(_incomingTypeToResolve3.Trim().ToLower().Replace("(", "").Replace(")", "").Replace("\"", ""));
				}


				//if we have two or more joins, because of the second join "," will be necessary
				if(mapIndexCount > 1 && _incomingTypeToResolve1.Trim().Length > 0) {
					myOutput += ",";
				}

				
				// Each repeat of a table raises its count. A count above zero makes correlationAdd
				// give that occurrence a "__n" alias suffix.
				if(!tableRefsUtility.ContainsKey(_incomingTypeToResolve3)) {
					tableRefsUtility.Add(_incomingTypeToResolve3,0);
				}
				else {
					int val = (int) tableRefsUtility[_incomingTypeToResolve3];
					val++;
					tableRefsUtility.Remove(_incomingTypeToResolve3);
					tableRefsUtility.Add(_incomingTypeToResolve3,val);
				}                

				if(_incomingTypeToResolve1.Length > 0) {
					if(!tableRefsUtility.ContainsKey(_incomingTypeToResolve1)) {
						tableRefsUtility.Add(_incomingTypeToResolve1,0);
					}
					else {
						int val = (int) tableRefsUtility[_incomingTypeToResolve1];
						val++;
						tableRefsUtility.Remove(_incomingTypeToResolve1);
						tableRefsUtility.Add(_incomingTypeToResolve1,val);
					}                
				}
                
				string corrected_incomingTypeToResolve1;
				string correlationAdditionLeft = "";

				// correlationAddition receives only the suffix, such as "__1". It is passed to
				// updateCorrelatedOn so the ON clause names the renamed alias.
				corrected_incomingTypeToResolve1 = correlationAdd(tableRefsUtility, ref correlationAdditionLeft, _incomingTypeToResolve1);
                
				if(readySwitch)
				{
					correlationAdditionLeft = _rightSave;
					readySwitch = false;
				}
				
				_rightSave = correlationAdditionLeft;

				string corrected_incomingTypeToResolve3 = _incomingTypeToResolve3;
				string correlationAdditionRight = "";
				corrected_incomingTypeToResolve3 = correlationAdd(tableRefsUtility, ref correlationAdditionRight, _incomingTypeToResolve3);	                
				string updateOnClauseToOutgoingString = updateCorrelatedOn(_incoming.onString, correlationAdditionLeft, correlationAdditionRight,  _incomingTypeToResolve3, _incomingTypeToResolve1);                                				

                
				if(_incoming.joinType == clsQueryJoinObject.leftorRightJoinType.left) 
				{
					// When the left side is a subquery alias, the subquery text is written in its
					// place and the subquery is counted so the FROM list check below stays
					// balanced.
					if(bufferByFromMap.ContainsKey(_incomingTypeToResolve1.Trim())) 
					{
						myOutput = myOutput + bufferByFromMap[_incomingTypeToResolve1.Trim()] + " ";
						bufferByFromMap.Remove(_incomingTypeToResolve1.Trim());
						corrected_incomingTypeToResolve1 = "";
						leftJoinCount++;
					}
					myOutput = myOutput + corrected_incomingTypeToResolve1 + LEFT_OUTER_JOIN.ToUpper() + " " + corrected_incomingTypeToResolve3 + SQL_ON.ToUpper() + " " + updateOnClauseToOutgoingString;
				}
				else
				{
					if(bufferByFromMap.ContainsKey(_incomingTypeToResolve1.Trim())) {
						myOutput = myOutput + bufferByFromMap[_incomingTypeToResolve1.Trim()] + " ";
						bufferByFromMap.Remove(_incomingTypeToResolve1.Trim());
						corrected_incomingTypeToResolve1 = "";
						leftJoinCount++;
					}
					myOutput = myOutput + corrected_incomingTypeToResolve1 + RIGHT_OUTER_JOIN.ToUpper() + " " + corrected_incomingTypeToResolve3 + SQL_ON.ToUpper() + " " + updateOnClauseToOutgoingString;
				}
			}

			Boolean _proceedToWhere = false;
			if(joinByPairs.Count > 0) {
				_proceedToWhere = true;
			}
			// If fewer references were used than there are FROM entries, tables not in any join
			// remain, so a comma separates them from the join chain.
			if(usedRefsByName.Count < (parseObject.From_ArrayList.Count + leftJoinCount) && joinByPairs.Count > 0)
			{
				myOutput += ",";
				_proceedToWhere = false;
			}
			
			// Subqueries not consumed by a join go back into the FROM list as their text followed
			// by their alias.
			foreach (string ak in bufferByFromMap.Keys) {
				parseObject.From_ArrayList.Add(bufferByFromMap[ak]);
				parseObject.From_ArrayList.Add(ak);
			}

			foreach (string myLx in parseObject.From_ArrayList) {
				
				_refCounter++;
				///if clause is part of list, then we wont add it
				ArrayList usedAliasList = new ArrayList();
				
				foreach(string ak in leftLikeUtility.Keys) {
					if(((string) leftLikeUtility[ak]).Equals(myLx))
						usedAliasList.Add(ak);
				}
				
				bool containAlias = false;
				foreach(string _testKeys in usedAliasList) {
					if(usedRefsByName.Contains(_testKeys)) {
						containAlias = true;
						break;
					}
				}
				
				
				
				// Tables already written by a join, whether by full name or by alias, are skipped.
				if(!usedRefsByName.Contains(
					myLx.ToLower().Replace("(", "").Replace(")", "").Replace("\"","")
					) 
					&& !containAlias
					
					
				) {
					
					
					

					if(_proceedToWhere) {
						myOutput += ",";
						_proceedToWhere = false;
					}
					
					//the FROM values must not have commas in between them, and during a join (oracle looking) one, rmuwmcmrs a table in the from clause
					if(_refCounter == parseObject.From_ArrayList.Count) {
						myOutput = myOutput + myLx + " ";
					}
					else {
						myOutput = myOutput + myLx + ",";
					}
				}
			}
			
			// Skipped trailing tables can leave a dangling comma. It is removed here.
			if(myOutput.EndsWith(",")) {
				myOutput = myOutput.TrimEnd(',') + " ";
			}

			if(lexicalsByKeyword.ContainsKey(SQL_FROM)){
				myOutput = myOutput + " " + lexicalsByKeyword[SQL_FROM] + " ";
			}


			if(parseObject.groupByBuffer.Trim().Length > 0) {
				myOutput = myOutput + " " + SQL_GROUP_BY.ToUpper() + " " + parseObject.groupByBuffer;
			}


			bool whereTokenAdded = false;
			int sqlwherecounter = 0;
			foreach (string myLx in finialClausesToClear) {
				sqlwherecounter++;

				// whereUtility is never filled, so every collected condition is written.
				if(whereUtility.ContainsKey(myLx.ToLower().Replace("\"","")) ) {
					//don't add to where in the result set
				}
				else {			
					if(!whereTokenAdded) {
						myOutput = myOutput + SQL_WHERE.ToUpper() + " ";
						whereTokenAdded = true;
					}
			
					// Conditions are joined with "and", except after the last one and after one
					// that already ends in OR.
					string[] _clauseWords = myLx.Trim().Split(' ');
					string _clauseLastWord = _clauseWords[_clauseWords.Length - 1];
					if(sqlwherecounter == finialClausesToClear.Count || _clauseLastWord.Equals(SQL_OR.ToUpper()) || _clauseLastWord.Equals(SQL_OR.ToLower()) ) {
						myOutput = myOutput + myLx + " ";
					
					}
					else {
						myOutput = myOutput + myLx + " and ";					
					}
				}
			}
			
			//add uninterperted word for word tokens after the combined key-value string match
			if(lexicalsByKeyword.ContainsKey(SQL_WHERE)){
				myOutput = myOutput + " " + lexicalsByKeyword[SQL_WHERE] + " ";
			}

			return myOutput.Trim();
		}


		/// <summary>
		/// @param joinData 
		///
		/// @description sortJoinData() 
		/// To make the SQL functional, the "ON" joins must be ordered. This brings the join chain of operation into line.
		/// 
		/// EBNF FOOTPRINT
		///	asp_user as v34 LEFT OUTER JOIN
		///asp_company as v0 ON v0.sy_ident_asp_company = v34.sy_ident_asp_user
		///asp_contract as v15 ON v15.sy_ident_asp_company = v0.sy_ident_asp_company LEFT OUTER JOIN
		///asp_vendor as v10 ON v10.sy_ident_asp_vendor = v15.sy_ident_asp_company
		///</summary>
		public static ArrayList sortJoinData(ArrayList joinData)
		{
			// results receives joins in chain order. watch holds those taken in this pass, and
			// watchSideB holds right tables already reached.
			ArrayList results = new ArrayList(); 
			ArrayList watch = new ArrayList();
			ArrayList watchSideB = new ArrayList();
			string chainOfjoin = "";
			
			// ArrayList.Sort needs the elements to be comparable with each other. The pre-sort
			// decides which join starts each chain.
			joinData.Sort();
			
			// Each pass starts a chain at the first remaining join and takes every join whose left
			// table is the chain start or an already joined right table. At least one join is
			// removed per pass, so the loop ends.
			while(joinData.Count > 0) {
                
				foreach(clsQueryJoinObject _in in joinData) {
					if(chainOfjoin.Length == 0) {
						chainOfjoin = _in.leftString;
						results.Add(_in);
						watchSideB.Add(_in.rightString);
						watch.Add(_in);
					}
					else if(_in.leftString.Equals(chainOfjoin) || watchSideB.Contains(_in.leftString)) { //we append one pair per traversal to keep
						//be on the safe side
						results.Add(_in);
						watchSideB.Add(_in.rightString);
						watch.Add(_in);						
					}
				}
                
                
				chainOfjoin = "";
				foreach(clsQueryJoinObject _cmpr in watch) {
					joinData.Remove(_cmpr);
				}
			}
			return results;
		}

		/// <summary>
		/// @param onString 
		/// @param correlationAdditionLeft
		/// @param correlationAdditionRight
		/// @param rightString
		/// @param leftString
		/// 
		/// @description updateCorrelatedOn() performs in place updates foos
		/// * 
		/// </summary>
		private static string updateCorrelatedOn(string onString, string correlationAdditionLeft, string correlationAdditionRight, string rightString, string leftString)
		{
			//clean the right string first	

			string _mockString = rightString.Trim();
			// A FROM entry such as "asp_company c" is reduced to its alias "c" for matching
			// against the ON clause.
			string[] _splitOut = _mockString.Split(' '); ///might be two parameters
			if(_splitOut.Length == 2) {
				rightString = _splitOut[1];
			}


			string updatedOn;
			
			try {
				// Only qualifiers equal to the right or left table get the suffix. For example,
				// "c.id = cc.id" with right suffix "__1" becomes one where cc reads cc__1. A
				// quoted qualifier keeps its quotes around the suffixed name.
				if(correlationAdditionRight.Length > 0 || correlationAdditionLeft.Length > 0)
				{
					// The ON clause must be "x.col = y.col". Any other shape, such as one without
					// '=' or '.', throws, and the catch returns it unchanged.
					string[] eArr = onString.Split('=');
					string _rightSideNotes = eArr[1];
					string[] _rightSideDotToken = _rightSideNotes.Split('.');

					string _leftSideNotes = eArr[0];
					string[] _leftSideDotToken = _leftSideNotes.Split('.');

					string newRightSide = "";
					string newLeftSide = "";

					if(_rightSideDotToken[0].ToLower().Trim().Equals(rightString.ToLower().Trim())
						|| _rightSideDotToken[0].ToLower().Trim().Equals(rightString.ToLower().Trim().Replace("\"",""))) 
					{						
						if(_rightSideDotToken[0].Contains("\"")) {
							_rightSideDotToken[0] = "\"" + _rightSideDotToken[0].Replace("\"","").Trim() + correlationAdditionRight + "\"";
						}
						else {
							_rightSideDotToken[0] = _rightSideDotToken[0] + correlationAdditionRight;
						}

						newRightSide = newRightSide + _rightSideDotToken[0] + "." + _rightSideDotToken[1];
						eArr[1] = newRightSide;

						if(_leftSideDotToken[0].Contains("\"")) {
							newLeftSide = newLeftSide + "\"" + _leftSideDotToken[0].Replace("\"","").Trim() + correlationAdditionLeft + "\"" + "." + _leftSideDotToken[1] + "=" + eArr[1];
						}
						else {
							newLeftSide = newLeftSide + _leftSideDotToken[0].Trim() + correlationAdditionLeft + "." + _leftSideDotToken[1] + "=" + eArr[1];
						}

						updatedOn = newLeftSide;
					}
					else if(_leftSideDotToken[0].ToLower().Trim().Equals(leftString.ToLower().Trim())
						|| _leftSideDotToken[0].ToLower().Trim().Equals(leftString.ToLower().Trim().Replace("\"",""))) 
					{
						
						if(_leftSideDotToken[0].Contains("\"")) {
							_leftSideDotToken[0] = "\"" + _leftSideDotToken[0].Replace("\"","").Trim() + correlationAdditionLeft + "\"";
						}
						else {
							_leftSideDotToken[0] = _leftSideDotToken[0].Trim() + correlationAdditionLeft;
						}

						newLeftSide = newLeftSide + _leftSideDotToken[0] + "." + _leftSideDotToken[1];
						eArr[0] = newLeftSide;

						if(_rightSideDotToken[0].Contains("\"")) {
							newRightSide = newRightSide + eArr[0] + "=\"" + _rightSideDotToken[0].Replace("\"","").Trim() + correlationAdditionRight+"\"" + "." + _rightSideDotToken[1];
						}
						else {
							newRightSide = newRightSide + eArr[0] + "=" + _rightSideDotToken[0].Trim() + correlationAdditionRight + "." + _rightSideDotToken[1];
						}

						updatedOn = newRightSide;
					}
					else {
						updatedOn = onString;
					}

				}
				else {
					updatedOn = onString;
				}
			}
			catch {
				updatedOn = onString;
			}

			return updatedOn;
		}



		/// <summary>
		/// @param text
		/// @param pattern
		/// 
		/// @description countStringOccurrences() counts the number of string occurences indexOf(string, start) 
		/// 
		/// </summary>
		public static int CountStringOccurrences(string text, string pattern)
		{
			int count = 0; int i = 0;
			// Occurrences are counted without overlap. For example, "((" in "(((" counts 1.
			while ((i = text.IndexOf(pattern, i)) != -1)
			{
				i += pattern.Length;
				count++;
			}
			return count;
		}

		/// <summary>
		/// @param correlationWatch
		/// @param correlationAddition
		/// @param tableName
		/// 
		/// @description correlationAdd adds correct, unique correlation name for a table that is referenced more than once
		/// 
		/// </summary>
		private static string correlationAdd(Hashtable correlationWatch, ref string correlationAddition, string tableName)
		{
			string correlationTableName = tableName;
			// Only a table seen more than once gets a suffix. For example, "asp_company c " at
			// count 1 becomes "asp_company c__1 ", and correlationAddition gains "__1".
			if(correlationWatch.ContainsKey(tableName) && ((int) correlationWatch[tableName] > 0)) {
				string tempVar = tableName;
				string[] aliasCheck = tableName.Trim().Split(' ');
				if(aliasCheck.Length == 2 && aliasCheck[1].Length > 0) {
					tempVar = aliasCheck[1];
					correlationTableName = tempVar;
				}
				int nextToLastQuote = 0;
				// For a quoted name, the suffix goes inside the closing quote.
				if(correlationTableName.Contains("\"")) {
					nextToLastQuote = (correlationTableName.Trim().Length - 1);
					correlationTableName = correlationTableName.Trim().Insert(nextToLastQuote, "__" + correlationWatch[tableName] + " ");
					
				}
				else {
					correlationTableName = correlationTableName.Trim() + "__" + correlationWatch[tableName] + " ";
				}
				correlationTableName = aliasCheck[0] + " " + correlationTableName;
				correlationAddition = correlationAddition + "__" + correlationWatch[tableName];
			}

			return correlationTableName;
		}
        
		private static RowNumObject parseRowNum(string firstSelect, string rownumStatement)
		{
			// For example, a first select column "t.col," gives the table "t" and orders the row
			// numbers by "t.col".
			firstSelect = firstSelect.Replace(",", "");
			string tableName = firstSelect.Trim().Split('.')[0];

			
			return new RowNumObject() { 
					tableName = tableName,
					selectString = "(SELECT *, Row_Number() Over (Order By " + firstSelect + ") as rownumCount from " + tableName + ") as " + tableName + " ",
					whereString = rownumStatement.Replace(SQL_ROWNUM,ROWNUM_COUNT)
                };
		}

		public class RowNumObject 
		{
			public string selectString;
			public string whereString;
			public string tableName;
            
		}
	}
}
