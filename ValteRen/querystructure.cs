/*
 * Splits a query string into an ordered list of pieces, each tagged with its character offset in
 * the query: literal text, and #KEY# markers whose keys come from the master sequence's
 * configuration elements. The public DecomposeQuery seeds the list with the whole query, then, key
 * by key, splits each remaining text piece around that key's marker. SubstituteLexicals turns
 * matching markers into text that carries a replacement value and color, and shifts later offsets
 * to match. RandomizeColors can first give each substitution a distinct color.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text.RegularExpressions;
namespace ValteRen
{
    public class clsQueryStructure : object
    {
        public clsMasterSequence mastersequence = null;
        public string name = "";
        public string query = "";
        public string querywithlexicalssubstituted = "";

        public void SubstituteLexicals()
        {
            if (string.IsNullOrEmpty(query))
            {
                querywithlexicalssubstituted = "";
                return;
            }
        }
		public List<clsQueryLexical> DecomposeQuery(string query)
		{
            if (mastersequence == null || string.IsNullOrEmpty(query))
            {
                return null;
            }

			List<clsQueryLexical> querycomponents = new List<clsQueryLexical>();

            clsQueryLexical q = new clsQueryLexical();
            q.queryproper = query;
            querycomponents.Add(q);

            if(mastersequence != null)
            {

                // Keys are applied in turn, and each later key only splits text pieces, so markers
                // found by earlier keys stay whole.
                foreach (clsConfigurationElement ce in mastersequence.ConfigurationElement)
				{
					string sLexicalSplitter = "#" + ce.Key + "#";
					if (query.ToUpper().Contains(sLexicalSplitter.ToUpper()))
					{
                        DecomposeQuery(querycomponents, sLexicalSplitter);
					} 
				}
            }
            return querycomponents;
		} 
		private List<clsQueryLexical> DecomposeQuery(string query, string lexicalsplitter, int startposition)
		{
			if(string.IsNullOrEmpty(query))
			{
				return null;
			}
			// The split ignores case, so literal parts keep their original case.
			string[] sComponents = Regex.Split(query, Regex.Escape(lexicalsplitter), RegexOptions.IgnoreCase);
			List<clsQueryLexical> querycomponents = new List<clsQueryLexical>();

			// processing lexicalsplitter at beginning
			bool inescapesequence = false;
			int nPosition = startposition;
			if (query.ToUpper().StartsWith(lexicalsplitter.ToUpper()))
			{
				clsQueryLexical lexical = new clsQueryLexical();
				lexical.name = lexicalsplitter;
				lexical.position = nPosition;
				querycomponents.Add(lexical);

				if (query.ToUpper() == lexicalsplitter.ToUpper()) 
				{
					return querycomponents;
				}
				nPosition += lexicalsplitter.Length;
			}

            int nLoop = 0;
            foreach (string c in sComponents)
            {
				// The empty part before a leading marker or after a trailing marker is skipped.
				if (c.Length == 0 && ((nLoop == 0 && querycomponents.Count > 0) || nLoop == sComponents.Length - 1))
				{
					nLoop++;
					continue;
				}
				clsQueryLexical queryproper = new clsQueryLexical();
				int nPreviousNameLength = 0;
				int nPreviousPosition = 0;
				clsQueryLexical previousposition = null;
				if (querycomponents.Count > 0)
				{
					previousposition = querycomponents[querycomponents.Count-1];
					nPreviousPosition = previousposition.position;
					if (!string.IsNullOrEmpty(previousposition.name))
					{
						nPreviousNameLength = previousposition.name.Length;
					}
					else
					{
						nPreviousNameLength = previousposition.queryproper.Length;
					}
				}
		
				queryproper.queryproper = c;
				inescapesequence = queryproper.queryproper.EndsWith("\\") ;
				queryproper.position = nPosition;
				nPosition += queryproper.queryproper.Length;
				querycomponents.Add(queryproper);

                // A marker follows every piece except the last, and follows the last one too when
                // the query ends with the marker.
                if (nLoop < sComponents.Length-1 || query.ToUpper().EndsWith(lexicalsplitter.ToUpper()))
                { // just skip adding the lexical at the END of the query string
                    clsQueryLexical lexical = new clsQueryLexical();
                    // The backslash moves from the text into the marker's name, so "\#X#" starts
                    // one character earlier. SubstituteLexicals then leaves it alone, because it
                    // compares names against the plain marker.
                    if (inescapesequence)
                    {
                        lexical.name = @"\" + lexicalsplitter;
						queryproper.queryproper = queryproper.queryproper.Substring(0, queryproper.queryproper.Length - 1);
                        lexical.position = nPosition - 1;
                    }
                    else
                    {
                        lexical.name = lexicalsplitter;
						lexical.position = nPosition;
                    }
                    nPosition += lexicalsplitter.Length;
                    querycomponents.Add(lexical);
                }


			   nLoop++;
            }
            return querycomponents;
		}
		/// <summary>
		/// Replaces each text piece that contains the splitter, in place, with the pieces it splits
		/// into. Marker pieces, which have a name, are not split again.
		/// </summary>
		private void DecomposeQuery(List<clsQueryLexical> querycomponents,
			string lexicalsplitter)
		{
			if (querycomponents == null  || querycomponents.Count == 0 || string.IsNullOrEmpty(lexicalsplitter))
			{
				return;
			}
		
			for (int i = 0; i < querycomponents.Count; i++)
			{
				clsQueryLexical a = querycomponents[i];
				if (string.IsNullOrEmpty(a.name))
				{
                    // query proper
                    List<clsQueryLexical> newQueryComponents = DecomposeQuery(a.queryproper, lexicalsplitter, a.position);
					// Text without the splitter comes back as one unchanged piece and is kept as
					// it is.
					if(newQueryComponents != null && (newQueryComponents.Count > 1 || newQueryComponents[0].queryproper != a.queryproper))
					{
						foreach (clsQueryLexical ql in newQueryComponents)
						{
							// After the inserts, i points at the original piece, which is then
							// removed.
							querycomponents.Insert(i++, ql);
						}
						querycomponents.RemoveAt(i);
					}
				}
			}
		}
        /// <summary>
        /// Draws a random color for each entry and redraws until that color passes against every
        /// entry in the list. This includes the entry itself and entries still at their default
        /// black.
        /// </summary>
        public static void RandomizeColors(List<clsQueryLexical> lexicalsubstitutions)
        {
            if (lexicalsubstitutions == null)
            {
                return;
            }

            Random r = new Random();
            foreach (clsQueryLexical ql in lexicalsubstitutions)
            {
                bool bGoodColor = true;
                do
                {
                    bGoodColor = true;
                    int red = r.Next(0, 0xC0);
                    int green = r.Next(0, 0xC0);
                    int blue = r.Next(0, 0xC0);

                    foreach (clsQueryLexical ql2 in lexicalsubstitutions)
                    {
                        int red2 = ql2.color.R;
                        int green2 = ql2.color.G;
                        int blue2 = ql2.color.B;
                        // Squared distance to each entry must be at least 2048, and squared
                        // distance from black must be below 49152. Example: (100,100,100) is 30000
                        // from black, so it passes if every entry's color is at least 2048 away.
                        int distance = (int) (Math.Pow(red - red2, 2) + Math.Pow(green - green2, 2) + Math.Pow(blue - blue2, 2));
                        int distance2 = (int) (Math.Pow(red, 2) + Math.Pow(green, 2) + Math.Pow(blue, 2));
                        bGoodColor = bGoodColor && distance >= 2048 && distance2 < 49152;
                        if (!bGoodColor)
                        {
                            break;
                        }
                    }
                    if (bGoodColor)
                        ql.color = Color.FromArgb(red, green, blue);
                } while (!bGoodColor);
            }
        }

        /// <summary>
        /// Turns each component whose name equals "#name#" of a substitution, ignoring case, into
        /// text. Its name is cleared so later passes skip it, its text becomes the lexical, and its
        /// color is copied.
        /// </summary>
        public static void SubstituteLexicals(List<clsQueryLexical> querycomponents,
            List<clsQueryLexical> lexicalsubstitutions)
        {
            if (querycomponents == null || lexicalsubstitutions == null)
            {
                return;
            }
 
            foreach (clsQueryLexical l in lexicalsubstitutions)
            {
                string sLexical = "#" + l.name + "#";

                if (string.IsNullOrEmpty(l.lexical))
                {
                    l.lexical = "";
                }

                // Example: "#DB#" (4 characters) replaced by "PROD_DB" (7) gives +3, which is
                // added to the position of every later component. An empty lexical gives a
                // negative shift.
                int nLexicalDifferenceInLength = l.lexical.Length - sLexical.Length;

                for (int i = 0; i < querycomponents.Count; i++)
                {
                    clsQueryLexical queryposition = querycomponents[i];
                    if (queryposition.name.ToUpper() == sLexical.ToUpper())
                    {
                        queryposition.name = "";
                        queryposition.queryproper = l.lexical;
                        queryposition.color = l.color;
                        queryposition.lexicalsubstituted = true;
                        
                        // since we enlarged the string, must bump the position of each 
                        // component that comes after this one by this amount.
                        for (int j = i + 1; j < querycomponents.Count; j++)
                        {
                            querycomponents[j].position += nLexicalDifferenceInLength;
                        }
                    }
                }
            }

        }


    }
    /// <summary>
    /// One piece of a decomposed query: text when name is empty, otherwise a marker.
    /// </summary>
    public class clsQueryLexical
    {
        public bool lexicalsubstituted = false;
        public Color color = Color.Black;
        /// <summary>
        /// Character offset of this piece in the query, adjusted as substitutions change the
        /// lengths of earlier pieces.
        /// </summary>
        public int position = 0;
        /// <summary>
        /// Marker text including the # signs, with a leading backslash for an escaped marker, and
        /// empty for text pieces. In a substitution list it holds the bare key instead.
        /// </summary>
        public string name = "";
        public string lexical = "";
        public string queryproper = "";

        public clsQueryLexical()
        {
        }
    }
}
