using System;
using System.Collections;

namespace CoreData.Net2
{
	public class CsvRow
	{
		private		ArrayList		_column = new ArrayList();

		/// <summary>
		/// Constructor
		/// </summary>
		public CsvRow()
		{ }
		

		public CsvRow(string	line)
		{
			// Add a dummy comma to the end of the line just to make the parse easier.
			//
			if (line.Length > 0)
			{
                line = line + ",";
			}
			// Parse line
			//
			// find ',' pairs unless it is a quoted value
			//
			for (int i = 0; i < line.Length; )
			{
				if (line[i] == ',')
				{
					this.Add(new CsvColumn(""));
					i++;
				}
				else
				{
					// either a quoted value or cells are missing
					// need to look ahead for quote" quote or quote
					//
					if (line[i] == '"')
					{
						//
						// Scan for closing quote and treat
						// quote followed by quote as an escape sequence
						//
						//  Note start quote is i+1 and represents the actuall start of column value
						int endQuote = line.IndexOf("\"",i+1);
                        if (endQuote == -1)
                        {
                            // does not have end quote to close the value out.
                            return;
                        }
                        while (line[endQuote + 1] == '"')
                        {
                            // find next possible end quote.
                            endQuote = line.IndexOf("\"", endQuote + 2);
                            if (endQuote == -1)
                            {
                                // does not have end quote to close the value out.
                                return;
                            }
                        }
                        //
						// Found the end. now unescape the value.
						//
						//  We start at i which is the quote marking the start , 
						string sub = line.Substring(i+1, endQuote-i-1);
						string replace = "";
						for (int j = 0; j < sub.Length; )
						{
							if (sub[j] == '"')
							{
								if (sub[j+1] == '"')
								{
									// Escape sequence - scan past it 
									replace = replace + '"';
									j++;
								}
								else
								{
									//  Columns should not have unescaped quotes.
									//  Well, add the quote as Excel does.  
									replace = replace + '"';
								}
                            
							}
							else
							{
								replace = replace + sub[j];
							}
							j++;
						}
						_column.Add(new CsvColumn(replace));
						i = endQuote +2;

					}
					else
					{
						// find ',' and get substring to it.
						int    endData = line.IndexOf(",",i);
						_column.Add(new CsvColumn(line.Substring(i,endData-i)));
						i = endData + 1;
					}

				}

			}
		

		}

		public void Add(CsvColumn column)
		{
			_column.Add(column);
		}
        
		public int ColumnCount 
		{
			get{return _column.Count;}
		}

		public string Column(Object	o)
		{
			return Column((int) o);
		}

		public string Column(int column)
		{
			string	 tmpStr = "";
			if (column <_column.Count && column > -1)
			{
				tmpStr   = ((CsvColumn)_column[column]).Value;
			}
			return tmpStr;
		}

		public override string ToString()
		{
			string		 row       = "";
			string		 tmpStr    = "";
			bool		 firstColumn  =  true;
			CsvColumn    column;

			for (int i = 0, n= _column.Count; i < n; ++i)
			{
				column = (CsvColumn)_column[i];
				if (firstColumn) {firstColumn =  false;}
				else             {row = row + ",";}

				tmpStr = column.ToString();
				row = row + tmpStr;				
               
			}

			return  row;


		}
	}// CsvRow
}// CoreData.Net2
