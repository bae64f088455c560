using System;

namespace ValteRen
{
    public class clsDataPortalSourceTargetFields
    {
        public int index = 0;

        public clsField source = null;
        public clsField target = null;

        //these fields are used to determine if data needs to be updated or not.
        public String sourcetable = "";
        public String sourcefield = "";
        public String sourcefield2 = "";
        public String destinationtable = "";
        public String destinationfield = "";
        public String destinationfield2 = "";

        //the primary output field created to update the field
        public String updatefield = "";

        //aliases used during the building of the queries used to convert the data.
        public String updatefieldalias = "";
        /// <summary>
        /// These hold the SQL aliases and fragments generated per field while the conversion
        /// queries are built.
        /// </summary>
        public String statustypetoosmall = "";
        public String conversionstatus = "";
        public String sqlfieldupdate = "";
        public String sqlfieldoverwrite = "";
        public String sqlfieldnochange = "";
        public String sqlfieldtypetoosmall = "";
        public String sqlfieldconversionstatus = "";
    }
}
