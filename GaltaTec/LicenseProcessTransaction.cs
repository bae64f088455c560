/*
 * Sends transaction data to the license web service through one Service proxy shared by all
 * instances. The proxy is created on the first call and rebuilt after Url changes.
 */
namespace GaltaTec
{
    /// <summary>
    /// Summary description for LicenseProcessTransaction.
    /// </summary>
    public class LicenseProcessTransaction : CoreData.Net2.ProcessTransaction
    {
        ///////////////////////////////////////////////////////////////////////////
        // class
        #region class

        #region Url
        
        public static string Url
        {
            get
            {
                return _url;
            }
            set
            {
                _url = value;
                // Dropping the cached proxy makes the next ProcessViaWebService call build a new
                // one pointed at the new address.
                _service = null;
            }
        }
        
        #endregion
        #endregion
        #region Public Methods
        
        public override string ProcessViaWebService(string data)
        {
            if(_service == null)
            {
                _service = new GaltaTec.IxvotorLicenseServiceReference.Service(); 
                // This replaces the address that the Service constructor took from the settings.
                _service.Url = _url;
            }
            return _service.Process(data);
        }

        #endregion
        #region Static Data

        private static GaltaTec.IxvotorLicenseServiceReference.Service _service = null;
        private static string _url = "http://localhost/IxvotorLicenseService/Service.asmx";

        #endregion
    }
}
