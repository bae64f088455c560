//Project: every master sequence is a project.  
// defined in sp_Get_Next_ProjectNum; Beacon.mdb.  
//better to keep this light weight-- not include all MS properties.

namespace ValteRen
{
    public class clsEngineeringProject
    {
        public string sEngineerName;
        public string sProjectID;

        public clsEngineeringProject()
        {
            sEngineerName = "";
            sProjectID = "";
        }


        /// <summary>
        /// Column accessor: 0 gives the project ID, 1 the engineer name, and any other index gives
        /// "".
        /// </summary>
        public string Element(int nIndex)
        {
            switch (nIndex)
            {
                case 0:
                    return sProjectID;
                case 1:
                    return sEngineerName;
                default:
                    return "";
            }
        }

    }
}
