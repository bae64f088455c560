using System;
using System.Collections;

namespace ValteRen
{
    /// <summary>
	/// Implements a recordset (as different from a datareader ['cause this can handle operations a datareader cannot.]).
	/// </summary>
	internal class clsRecord
	{
        private const string sException = "(rec) - ";
        public ArrayList arrayFields = new ArrayList();

        /// <summary>
        /// A field is always added, even for null data; its data and type are left unset when
        /// objData is null.
        /// </summary>
        public void Add(string sName,
			object objData,
			Type typeData)
		{
			clsField f = new clsField();

			f.sName	= sName;

			if(objData != null)
			{
				f.objData   = objData;
				f.typeData  = typeData;
			}// End if()

			// Make sure and add (even if data is null).
			arrayFields.Add(f);
		}

		/// <summary>
		/// Looks up a field by name ignoring case and returns the first match. A missing name sets
		/// the error outputs and then still throws.
		/// </summary>
		public object Field(string sName,
			ref bool bError, ref string sError)
        {
            bError = false;
            sError = "";

            for(int i = 0; i < arrayFields.Count; i++) 
            {
                clsField f = (clsField) arrayFields[i];

                if(f.sName.ToLower()==sName.ToLower())
                {
                    return f.objData;
                }// End if()
            }// End for()

            bError = true;
            sError = "Field " + sName + " not found";
            throw new clsRecordsetException(sException + sError);
		}

		/// <summary>
		/// Index must be in 0..Count-1; otherwise the error outputs are set and the method throws.
		/// </summary>
		public object Field(int nField,
			ref bool bError, ref string sError)
        {
            if (nField >= 0 && nField < arrayFields.Count)
            {
                bError = false;
                sError = "";

                clsField f = (clsField)arrayFields[nField];

                return f.objData;
            }

            bError = true;
            sError = "Field index is out of range.";
            throw new clsRecordsetException(sException + sError);
        }
	}
}
