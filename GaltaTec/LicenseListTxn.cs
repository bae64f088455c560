/*
 * Returns the keys of all license records from WebLicense.FindAll as one comma-separated string in
 * ListOfPk.
 */
namespace GaltaTec
{
    /// <summary>
    /// Summary description for License.
    /// </summary>
    public class LicenseListTxn : LicenseTransaction
    {
        #region Global Variables
		
		[CoreData.Net2.TransactionType(IsInput=false, IsOutput=true)]
		public CoreData.Net2.ObjectString ListOfPk;
		
		#endregion
		
		#region Public Methods

        public override void LicenseProcess()
        {
            System.Collections.ArrayList licenseList = WebLicense.FindAll();
            // The capacity is only a size hint of four characters per row.
            System.Text.StringBuilder sb = new System.Text.StringBuilder(licenseList.Count * 4);
            bool first = true;
            foreach(System.Collections.Hashtable hash in licenseList)
            {
                // Keys of zero or below are skipped and add no comma, so rows with keys 0, 3 and 7
                // give "3,7"; an empty list gives an empty string.
                int pk = (int)hash["pk"];
                if(pk > 0)
                {
                    if(first)
                    {
                        first = false;
                    }
                    else
                    {
                        sb.Append(',');
                    }
                    sb.Append(pk.ToString());
                }
            }
            this.ListOfPk.value = sb.ToString();
        }
		
		#endregion
	}
}
