using System;
using System.Collections;
using System.IO;


namespace CoreData.Net2
{
	public class CsvFile
	{
			private ArrayList		_row     = new ArrayList();
			private string			_file    = "";
		


		/// <summary>
		/// Contructor
		/// </summary>
		public CsvFile ()
		{

		}

		/// <summary>
		/// Contructor
		/// </summary>
		public CsvFile(string file, bool isReadOnly)
		{
			_file = file;
			Open(isReadOnly);
		
		}

		/// <summary>
		/// Contructor
		/// </summary>
		public CsvFile (string file)
		{
			_file = file;
			Open(false);
		}

		/// <summary>
		/// Contructor
		/// </summary>
		public CsvFile (string	file, bool isReadOnly, bool isNewFile)
		{
			_file = file;
		}


		/// <summary>
		/// Contructor
		/// </summary>
		public CsvFile(Stream stream)
		{
			OpenEx (stream);
		}


		public override string ToString()
		{
			string returnString = string.Empty;

			for (int i = 0 , n = _row.Count ; i < n; ++i)
			{
				returnString = returnString + ((CsvRow)_row[i]).ToString( ) +'\n';
			}
		
			return returnString;
		
		}

		public void  Write()
		{
            FileStream      fileStream   = new FileStream(_file,
                FileMode.Create,
                FileAccess.Write);
            StreamWriter    streamWriter = new StreamWriter(fileStream);
            // Rows end with CRLF, the line end ReadLine looks for.
            streamWriter.NewLine = "\r\n";

            for (int i = 0, n = _row.Count; i < n; ++i)
            {
                streamWriter.WriteLine (((CsvRow)_row[i]).ToString( ) );
            }

            streamWriter.Close();
            fileStream.Close();
		}


		private void Open(bool isReadOnly)
		{
			FileAccess	fileAccess = FileAccess.ReadWrite;
			if (isReadOnly) { fileAccess = FileAccess.Read;}

			FileStream		stream   = new FileStream(_file, 
				FileMode.Open,
													  fileAccess );
			OpenEx (stream);
			stream.Close();

		}

		private void OpenEx(Stream	stream)
		{
			StreamReader          streamReader = new StreamReader(stream);
			string                csvData      = streamReader.ReadToEnd();
			string                line         = "";
			int                   position     =  0;
			bool                  bContinue    = true;

			while (bContinue)
			{
				
				if ((line = ReadLine (csvData, ref position)) != null)
				{
					CsvRow  csvRow = new CsvRow(line);
					_row.Add(csvRow);
				}
				else
				{
					bContinue = false;
				}
			}

			// close stream
			streamReader.Close();
		}

		/// <summary>
		/// Read one line form csv data
		/// </summary>
		private  string ReadLine(string	data, ref int	position)
		{
			string	    line = null;
			if (position < data.Length)
			{
				int       end       = position;
				bool      inQuotes  = false;
				while (end < data.Length && (inQuotes || data[end] != '\n'))
				{
					// a quote opens a quoted value only where a value starts (or right after a
					// closing quote, for an escaped ""); inside an unquoted value it is text
					if (data[end] == '"' && (inQuotes || end == position || data[end - 1] == ',' || data[end - 1] == '"')) { inQuotes = !inQuotes; }
					end++;
				}
				line = data.Substring(position, end - position);
				position = (end < data.Length) ? end + 1 : data.Length;
				if (line.EndsWith("\r"))
				{
					line = line.Substring(0, line.Length - 1);
				}

			}
			return line;
		}



		public int RowCount
		{
			get {return _row.Count;}
		}

		// The number of columns is determined by looking at the row that has the most columns
		//
		public int MaxColumnCount
		{
			get
			{
				// Look at longest row
				int      nRow=0;
				CsvRow   row;
				for (int i = 0,n = _row.Count ; i < n; ++i)
				{
					row = (CsvRow)_row[i];
					if (row.ColumnCount > nRow) {nRow = row.ColumnCount;}
				}
				return nRow;
			}

		}

		/*	
		 * The cell function is basically a simpler version of the
		 * Columns(num).Value function.
		 * Of course the same result can be obtained by 
		 * just doing Row(num).Column(num)
		 */
		public string Cell(int row, int column)
		{
			string String = "";
			if (row < _row.Count)
			{
				String = ((CsvRow)_row[row]).Column(column);
			}
			return String;
		}

		public CsvRow Row(int index)
		{
			CsvRow returnRow = null;
			if (index < _row.Count)
			{
				returnRow = (CsvRow)_row[index];
			}
			return returnRow;
		}

		public void Add(CsvRow row)
		{
			_row.Add(row);
		}


	}// CsvFile
}// CoreData.Net2
