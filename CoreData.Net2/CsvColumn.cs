using System;

namespace CoreData.Net2
{
	public class CsvColumn
	{
		private		string  _value   = "";
	
		/// <summary>
		/// Constructor
		/// </summary>
		public CsvColumn(string	value)
		{
			_value   = value;
		}

		public CsvColumn()
		{ }

		public override string ToString()
		{
			string   tmpValue = "";
			bool     quote    = false;

			// Search for a comma we need to quote it when it appears
			//
			if (_value.IndexOf(',') != -1)  { quote = true;}

			// Search for a new line we need to quote it when it appears
			//
			if (_value.IndexOf('\n') != -1)  { quote = true;}

			// Scan for quotes we need to
			//
			tmpValue = _value ;
			if (tmpValue.IndexOf ('"') != -1)
			{
				quote = true;
				tmpValue = tmpValue.Replace("\"","\"\"");
			}

            if (quote) { tmpValue = "\"" + tmpValue + "\""; }
			return tmpValue;
		}


		public string Value
		{
			get {return _value;}
			set {_value = value;}
		}


	}// CsvColumn
}// CoreData.Net2
