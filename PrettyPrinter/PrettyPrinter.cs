using System;
using System.Collections;
using System.Windows.Forms;

namespace PrettyPrinter {
	public class PrettyPrinter {

		#region 'static & constant' variable declarations

		/// <summary>
		/// Bracketed text longer than this many characters is split and indented even when it holds
		/// no subquery.
		/// </summary>
		public const int _MAXBRACKETLENGTH = 80;
		private const string _NEWLINE = "\n";
		private const string _SPACE = " ";
		private const string _OPENROUNDBRACKET = "(";
		private const string _CLOSEROUNDBRACKET = ")";
		private const string _OPENSQUAREBRACKET = "[";
		private const string _CLOSESQUAREBRACKET = "]";
		private const string _SINGLEQUOTE = "'";
		private const string _DOUBLEQUOTE = "\"";
		private const string _CARRIAGERETURN = "\r";
		private const string _COMMA = ",";
		private const string _HASH = "#";
		private const string _TAB = "\t";
		private const string _TABSINC = "\t";

		protected static ArrayList newLineKeyWords = null;
		protected static ArrayList inlineKeyWords = null;
		protected static ArrayList lineTerminatingKeyWords = null;

		private static string _TABS = string.Empty;

		public enum tokenType {
			unspecified,
			generic,
			newlineKeyWord,
			inlineKeyWord,
			terminatingKeyWord,
			openBracket,
			closeBracket,
			nestedQueryTerminator,
			commaTerminating,
			hashTerminating,
			comment
		}

		#endregion 'static & constant' variable declarations

		#region initKeyWords

		/// <summary>
		/// This method initialises the expected array list of newline, inline
		/// and lineTerminating keywords.  This data is never 'Set' or 'Get' other
		/// than here which is a poor implementation (hardcoded), however the lack of
		/// c# knowledge and limited time precludes attempting a better implementation.
		/// (a better implementation would extract the keyword data from a configurable
		/// source, i.e. a file, a database etc.)
		/// </summary>
		public static void initKeyWords() {
			newLineKeyWords = new ArrayList();
			inlineKeyWords = new ArrayList();
			lineTerminatingKeyWords = new ArrayList();

			newLineKeyWords.Add("SELECT");
			newLineKeyWords.Add("INSERT");
			newLineKeyWords.Add("UPDATE");
			newLineKeyWords.Add("DELETE");
			newLineKeyWords.Add("FROM");
			newLineKeyWords.Add("WHERE");
			newLineKeyWords.Add("ORDER");
			newLineKeyWords.Add("GROUP");
			newLineKeyWords.Add("SET");
			newLineKeyWords.Add("UNION");

			inlineKeyWords.Add("LEFT");
			inlineKeyWords.Add("RIGHT");
			inlineKeyWords.Add("OUTER");
			inlineKeyWords.Add("INNER");
			inlineKeyWords.Add("ON");
			inlineKeyWords.Add("=");
			inlineKeyWords.Add("!=");
			inlineKeyWords.Add("<>");
			inlineKeyWords.Add(">=");
			inlineKeyWords.Add("<=");
			inlineKeyWords.Add(">");
			inlineKeyWords.Add("<");
			inlineKeyWords.Add("AS");
			inlineKeyWords.Add("INTO");
			inlineKeyWords.Add("(+)");
			inlineKeyWords.Add("ASC");
			inlineKeyWords.Add("DESC");
			inlineKeyWords.Add("NOT");

			lineTerminatingKeyWords.Add("DISTINCT");
			lineTerminatingKeyWords.Add("FROM");
			lineTerminatingKeyWords.Add("WHERE");
			lineTerminatingKeyWords.Add("JOIN");
			lineTerminatingKeyWords.Add("BY");
			lineTerminatingKeyWords.Add("AND");
			lineTerminatingKeyWords.Add("OR");
			lineTerminatingKeyWords.Add(",");
		}

		#endregion initKeyWords

		#region prettify methods
		/// <summary>
		/// This method is the public entry point to prettify an SQL query. 
		/// The 'systemnewline' parameter determines whether to use '\r\n' or '\n' as end of line characters.
		/// It first tokenizes the inputted query string and then calls untokenize to reformat the SQL.
		/// </summary>
		/// <param name="query">The query to prettify.</param>
		/// <returns>The formatted SQL string.</returns>
		public static string prettify(string query) {
			return prettify(query, false);
		}

		public static string prettify(string query, bool systemnewline) {
			if((query == null) || (query == string.Empty)) {
				MessageBox.Show("Query string is empty.");
				return string.Empty;
			}

			// Keyword lists are filled lazily on first use, so callers need not call initKeyWords
			// themselves.
			if((newLineKeyWords == null) || (0 == newLineKeyWords.Count) ||
				(inlineKeyWords == null) || (0 == inlineKeyWords.Count) ||
				(lineTerminatingKeyWords == null) || (0 == lineTerminatingKeyWords.Count)) {
				initKeyWords();
			}

			// The query string is first tokenized in 'tokenize'
			ArrayList tokenList = tokenize(query.Trim());
			if(tokenList == null) {
				MessageBox.Show("Cannot tokenize query string.");
				return string.Empty;
			}

			// The tokenized query string is then prettified here
			string prettyQuery = untokenize(tokenList, systemnewline);
			// An empty result also covers an unbalanced bracket found while untokenizing.
			if((prettyQuery == null) || (prettyQuery == string.Empty)) {
				MessageBox.Show("Cannot prettify query string from token list.");
				return string.Empty;
			}

			return prettyQuery;
		}
		#endregion prettify methods

		#region tokenize
		/// <summary>
		/// This method tokenizes the given string into an ArrayList.
		/// It can detect types in escaped quotes, brackets, comments and general words
		/// </summary>
		/// <param name="query">The query string to tokenize.</param>
		protected static ArrayList tokenize(string query) {
			if((query == null) || (query == string.Empty)) {
				return null;
			}
			
			ArrayList tokenList = new ArrayList();

			int start = 0;
			char quoteType = ' ';
			char openType = ' ';
			char closeType = ' ';
			int count = 0;

			bool tokenizeAgainFlag = false;
			bool continueOnNewLineFlag = false;
			string token = string.Empty;

			ArrayList innerQueryTokenList = null;

			query.Trim();

			int i = 0;

			// Start tokenizing the query string
			while(i < query.Length) {
				
				// If the token is a space then just add the previous string
				// If query random string empty space then add
				if(isWhiteSpace(query[i]) || (query[i] == _COMMA[0]) || continueOnNewLineFlag) { 
					continueOnNewLineFlag = false;

					// Add a prior random string as a token if exists
					if(i > 0) {
						// A token that follows a comma starts at that comma, because start was
						// left on it; the comma is emitted as its own token so it is never glued
						// to the next word.
						if(query[start] == _COMMA[0]) {
							tokenList.Add(_COMMA);
							start = start + 1;
						}
						try {
							tokenList.Add(query.Substring(start, i - start));
						} catch {
							return null;
						}

						// Tokenize again if the string needs it
						if(tokenizeAgainFlag) {
							token = (string) tokenList[tokenList.Count - 1];
							if(needsMoreTokenization(token)) {
								// Recursive call to tokenize() if the brackets are large
								innerQueryTokenList = tokenize(token.Substring(1, token.Length - 2));
								if(innerQueryTokenList == null) {
									return null;
								}

								// Contract the inner tokens and add outer brackets as tokens
								tokenList.RemoveAt(tokenList.Count - 1);
								tokenList.Add(token[0].ToString());
								tokenList.AddRange(innerQueryTokenList);
								tokenList.Add(token[token.Length - 1].ToString());
							}
							tokenizeAgainFlag = false;
						}
						// The comma that ended this token is emitted separately and skipped; a
						// comma as the very last character makes the whole tokenize fail.
						if(query[i] == _COMMA[0]) {
							tokenList.Add(_COMMA);
							i = i + 1;
							if(i >= query.Length) {
								return null;
							}
						}
					}

					// Get any whitespace in between tokens
					while(isWhiteSpace(query[i])) {
						i = i + 1;
						if(i >= query.Length) {
							i--;
							break;
						}
					}
					start = i;
				} 

				// Should ignore words with brackets and quotes in them for now
				if(isQuote(query[i])) {
					try {
						quoteType = query[i];
						// Quoted text is skipped as a unit so spaces, commas and brackets inside a
						// literal do not split it; an unclosed quote runs past the end and the
						// caught exception turns into null.
						do {
							i++;
						} while(query[i] != quoteType);
					} catch {
						return null;
					}
				}

				// If the current char is an open bracket
				if((query[i] == _OPENROUNDBRACKET[0]) || (query[i] == _OPENSQUAREBRACKET[0])) {
					if(query[i] == _OPENROUNDBRACKET[0]) {
						openType = _OPENROUNDBRACKET[0];
						closeType = _CLOSEROUNDBRACKET[0];
					}else {
						openType = _OPENSQUAREBRACKET[0];
						closeType = _CLOSESQUAREBRACKET[0];
					}

					count = 1;

					// Only the bracket kind that opened is counted, so "(" inside "[...]" or the
					// reverse does not affect nesting; an unbalanced bracket returns null.
					while(count > 0) {
						i = i + 1;
						if(i >= query.Length) {
							return null;
						}
						if(query[i] == openType) {
							count = count + 1;
						}
						if(query[i] == closeType) {
							count = count - 1;
						}
					}
					tokenizeAgainFlag = true;
				}
                
				// If its a comment (first ignore)
				if((i < query.Length - 1) && (query[i] == '/') && (query[i + 1] == '*')) {
					i = i + 2;
					if(i >= query.Length) {
						return null;
					}

					while(i < query.Length) {

						if((i < query.Length - 1) && (query[i] == '*') && (query[i + 1] == '/')) {
							// Leaves i on the closing '/'; the i++ at the end of the loop then
							// moves past it so the comment ends up as one token.
							i = i + 1;
							break;
						}
				
						i = i + 1;
					}
					if(i >= query.Length) {
						return null;
					}
					// newline after comment token
					continueOnNewLineFlag = true;
				}

				// If it is an SQL*Plus scanner #hash# symbols ignore all
				if(query[i] == _HASH[0]) {
					try {
						do {
							i++;
						} while(query[i] != _HASH[0]);
					} catch {
						return null;
					}
					//newline after hash token
					continueOnNewLineFlag = true;
				}
				i++;
			}

			// i can step past the end when a comment or hash marker closes on the last character;
			// that case is treated as a failure.
			if(i > query.Length) {
				return null;
			}

			// Add the final token, if it is not a white space
			if(!(isWhiteSpace(query[i - 1]))) {
				try {
					tokenList.Add(query.Substring(start, i - start));
				} catch {
					return null;
				}
			}

			// Tokenize again if final token (e.g. bracket) needs to
			if(tokenizeAgainFlag) {
				token = (string) tokenList[tokenList.Count - 1];
				if(needsMoreTokenization(token)) {
					// Recursive call to tokenize() if the brackets are large
					innerQueryTokenList = tokenize(token.Substring(1, token.Length - 2));
					if(innerQueryTokenList == null) {
						return null;
					}
									
					// Contract the inner tokens and add outer brackets as tokens
					tokenList.RemoveAt(tokenList.Count - 1);
					tokenList.Add(token[0].ToString());
					tokenList.AddRange(innerQueryTokenList);
					tokenList.Add(token[token.Length - 1].ToString());
				}
			}
            
			return tokenList;
		}
		#endregion tokenize

		#region auxiliary token methods
		/// <summary>
		/// This method if the character is whitespace.
		/// </summary>
		/// <param name="c">The character to check.</param>
		/// <returns>boolean true or false.</returns>
		protected static bool isWhiteSpace(char c) {
			if((c == _SPACE[0]) || (c == _TAB[0]) || (c == _NEWLINE[0]) || (c == _CARRIAGERETURN[0])) {
				return true;
			}
			return false;
		}

		/// <summary>
		/// This method if the character is a quote type.
		/// </summary>
		/// <param name="c">The character to check.</param>
		/// <returns>boolean true or false.</returns>
		protected static bool isQuote(char c) {
			if((c == _DOUBLEQUOTE[0]) || (c == _SINGLEQUOTE[0])) {
				return true;
			}
			return false;
		}

		/// <summary>
		/// This method if a token needs further tokenization.
		/// </summary>
		/// <param name="token">The token token to consider.</param>
		/// <returns>boolean true or false.</returns>
		private static bool needsMoreTokenization(string token) {	
			if((token == null) || (token == string.Empty)) {
				return false;
			}

			// The outer-join marker "(+)" is an inline keyword and must stay intact.
			if(token == "(+)") {
				return false;
			}

			// If the token does not start with an open bracket exit with flag = false.
			if(token[0] != _OPENROUNDBRACKET[0]) {
				return false;
			}

			int tokenLength = token.Length;
			// Two characters, "()", have no inner text to examine.
			if(tokenLength < 3) {
				return false;
			}

			// Consider the first word in the token
			string firstWord = token.Substring(1, tokenLength - 2).Trim();

			int k = 0;
			while(k < firstWord.Length) {
				if(isWhiteSpace(firstWord[k])) {
					break;
				}
				k = k + 1;
			}

			firstWord = firstWord.Substring(0, k);

			// If the first word in the token is a newline keyword or a nested query exit with flag = true.
			if(newLineKeyWords.Contains(firstWord.ToUpper()) || ((firstWord.Length > 0) && (firstWord[0] == _OPENROUNDBRACKET[0]))) {
				return true;
			}

			// If the bracket token is greater than a certain character size exit with flag = true.
			if(token.Length > _MAXBRACKETLENGTH) {
				return true;
			}

			return false;
		}
		#endregion tokenize auxiliary methods
		
		#region untokenize

		/// <summary>
		/// This method returns a string after formatting the token list.
		/// </summary>
		/// <param name="list">The query string of tokens to format.</param>
		/// <returns>The formatted string.</returns>
		protected static string untokenize(ArrayList list) {
			return untokenize(list, false);
		}

		private static string RemoveLeadingLonelyNewline(string s) {
			if (!string.IsNullOrEmpty(s)) {

				string painfulChange = s;

				// Strip out any spaces or tabs that might precede the query
				while (!string.IsNullOrEmpty(painfulChange) && (painfulChange.Substring(0, 1) == _SPACE || painfulChange.Substring(0, 1) == _TAB)) {
					painfulChange = painfulChange.Substring(1);
				}

				if (!string.IsNullOrEmpty(painfulChange) && (painfulChange.Substring(0, 1) == _CARRIAGERETURN || painfulChange.Substring(0, 1) == _NEWLINE
					|| painfulChange.IndexOf(Environment.NewLine) == 0)) {

					return s.TrimStart();
				}
				return s;
			}
			return s;
		}

		/// <summary>
		/// This method returns a string after formatting the token list,
		/// toggling system newline characters or just '\n' determined by the supplied parameter.
		/// </summary>
		/// <param name="list">The query string of tokens to format.</param>
		/// <returns>The formatted string.</returns>
		protected static string untokenize(ArrayList list, bool systemnewline) {
			string _newline = _NEWLINE;
			if (systemnewline) { _newline = Environment.NewLine; }
		
			if (list == null)
				return string.Empty;

			ArrayList bracketList = null;
			string newQuery = string.Empty;
			tokenType tt = tokenType.unspecified; 
			string token = string.Empty;
			char globalLastChar = '\0';
				
			for(int i = 0; i < list.Count; i++) {
				token = (string) list[i];
				
				if(newQuery.Length > 0) {
					globalLastChar = newQuery[newQuery.Length - 1];
				}

				if((token == null) || (token.Length == 0)) {
					continue;
				} else if(newLineKeyWords.Contains(token.ToUpper())) {
					// Newline keywords such as SELECT or FROM always begin a fresh line at the
					// current nesting depth.
					if(globalLastChar != _NEWLINE[0]) newQuery += (_newline);
					newQuery += (_TABS + token + _SPACE);
					tt = tokenType.newlineKeyWord;
					// FROM and WHERE are both newline and line-terminating keywords, so they stand
					// alone on their own line.
					if(lineTerminatingKeyWords.Contains(token.ToUpper())) {
						newQuery += (_newline);
						tt = tokenType.terminatingKeyWord;
					}
				} else if(inlineKeyWords.Contains(token.ToUpper())) {
					if(globalLastChar == _NEWLINE[0])
						newQuery += (_TABS + _TABSINC);
					newQuery = newQuery + token + _SPACE;
					tt = tokenType.inlineKeyWord;	
				} else if(lineTerminatingKeyWords.Contains(token.ToUpper())) {
					if((token == _COMMA)
						&& (tt != tokenType.comment)) {
						// An empty char array makes TrimEnd strip whitespace, pulling the comma
						// back against the preceding word; after a comment the preceding newline
						// is kept.
						newQuery = newQuery.TrimEnd(new char[] {});
					}
					if(globalLastChar == _NEWLINE[0])
						newQuery += (_TABS + _TABSINC);
					newQuery = newQuery + token + _newline;
					tt = tokenType.terminatingKeyWord;
				} else if(token[0] == _HASH[0]) {
					if(globalLastChar != _NEWLINE[0])
						newQuery += (_newline);
					newQuery = newQuery + _TABS + _TABSINC + token + _newline;
					tt = tokenType.hashTerminating;
				} else if(token == ")") {
					newQuery = newQuery + _TABS + _TABSINC + token + _SPACE;
					tt = tokenType.closeBracket;
				} else if(isComment(token)) {
					if(globalLastChar == _NEWLINE[0])
						newQuery += (_TABS + _TABSINC);
					newQuery += (token + _newline);
					tt = tokenType.comment;
				} else {		
					if((globalLastChar == _NEWLINE[0]) || (tt == tokenType.unspecified)) {
						newQuery += (_TABS + _TABSINC);
					} else if(tt == tokenType.newlineKeyWord) {
						newQuery += (_newline + _TABS + _TABSINC);
					}

					newQuery += (token + " ");					
					tt = tokenType.generic;
					
					// open bracket token ("( token ...")
					if(token == "(") {
						newQuery += (_newline);
						bracketList = getBracketedList(list, i);

						if((bracketList == null) || (0 == bracketList.Count)) {
							return string.Empty;
						}

						// _TABS is shared static state: the recursive call below indents one level
						// deeper, and the next line must undo exactly one _TABSINC, or every later
						// line of this and any later query keeps the extra indent.
						_TABS = _TABS + _TABSINC;
						// The inner result starts with a newline when the bracket opens with a
						// newline keyword such as SELECT; since "(" already ended its line, that
						// leading newline is dropped to avoid a blank line.
						newQuery += RemoveLeadingLonelyNewline(untokenize(bracketList, systemnewline));

						_TABS = _TABS.Substring(0, _TABS.Length - _TABSINC.Length);
						newQuery = newQuery + _newline;

						tt = tokenType.nestedQueryTerminator;
						// The nested call consumed bracketList.Count inner tokens; adding that
						// count lands i on the closing bracket, and the loop's i++ then steps past
						// it, so the closing ")" is never emitted by this branch.
						i = i + bracketList.Count;
					}
				}
			}
			// Removes a single leading "\n"; the output is never empty here because every token
			// path appends text.
			if(newQuery[0] == _NEWLINE[0]) {
				newQuery = newQuery.Substring(1, newQuery.Length - 1);	
			}
			
			return newQuery;
		}

		/// <summary>
		/// This method if a token is a 'comment-type' token.
		/// </summary>
		/// <param name="token">The token token to consider.</param>
		/// <returns>boolean true or false.</returns>
		protected static bool isComment(string token) {

			if((token == null) || (token == string.Empty)) {
				return false;
			}
			int tokenLength = token.Length;

			if(tokenLength >= 4) {
				if((token[0] == '/') && (token[1] == '*') && 
					(token[tokenLength - 2] == '*') && (token[tokenLength - 1] == '/')) {					return true;
				}else {							
					return false;
				}
			} else
				return false;
		}

		/// <summary>
		/// This method returns the bracketed token list (sub - query)
		/// </summary>
		/// <param name="list">The token list to from.</param>
		/// <param name="index">The index of the token list to search within.</param>
		/// <returns>An ArrayList of tokens which represent a bracketed query.</returns>
		protected static ArrayList getBracketedList(ArrayList list, int index) {
			if((list == null) || (0 == list.Count) || (index < 0) || (index >= list.Count)) {
				return null;
			}

			string bracketType = list[index].ToString();
			string invertedBracketType = string.Empty;
			int count = 1;
			int i = 0;

			if(bracketType == _OPENROUNDBRACKET) {
				invertedBracketType = _CLOSEROUNDBRACKET;
			}else {
				invertedBracketType = _CLOSESQUAREBRACKET;
			}

			while(count > 0) {
				i = i + 1;
				// Running off the end means the brackets never balance; null makes the caller give
				// up and return an empty string.
				if((index + i) >= list.Count) {
					return null;
				}
				if(list[index + i].ToString() == bracketType){
					count = count + 1;
				}
				if(list[index + i].ToString() == invertedBracketType) {
					count = count - 1;
				}

			}
			// Returns only the tokens strictly between the brackets, excluding both; e.g. for "( a
			// b )" at index 0 the loop stops at i = 3 and GetRange(1, 2) yields "a", "b".
			return list.GetRange(index + 1, i - 1);
		}

		#endregion untokenize

		#region testing / debugging

		/// <summary>
		/// This method prints the supplied token list to the console.
		/// </summary>
		/// <param name="list">The token list to print.</param>
		public static void printList(ArrayList list) {
			if(list == null)
				return;

			foreach(string token in list)
				Console.WriteLine("[" + token + "]");
			return;
		}

		#endregion testing / debugging

	}
}
