/*
 * Loads the license whose key is given in LicensePk and copies its stored fields, one at a time,
 * into the LicenseObject output.
 */
namespace GaltaTec
{
    /// <summary>
    /// Summary description for License.
    /// </summary>
    public class LicenseGetTxn : LicenseTransaction
    {
        #region Global Variables

        [CoreData.Net2.TransactionType(IsInput=true)]
        public CoreData.Net2.ObjectInt LicensePk;

        /// <summary>
        /// Filled in place rather than replaced, so an instance must already exist before
        /// LicenseProcess runs; if it is null, the first copy throws and Process records that as an
        /// error status.
        /// </summary>
        [CoreData.Net2.TransactionType(IsInput=false, IsOutput=true)]
        public WebLicense LicenseObject;

        #endregion
        #region Public Methods

        public override void LicenseProcess()
        {
            // Unlike CreateNewLicenseTxn and LicensePutTxn, no input or address check happens
            // before this read.
            WebLicense webLicense = (WebLicense)CoreData.Net2.ObjectUser.RestoreFromCache(LicenseObjectUtility.StaticContext, typeof(WebLicense), this.LicensePk.value);
            LicenseObject.CreateDate.value = webLicense.CreateDate.value;
            LicenseObject.IsDeleted.value = webLicense.IsDeleted.value;
            LicenseObject.IsLicensed.value = webLicense.IsLicensed.value;
            LicenseObject.IsManual.value = webLicense.IsManual.value;
            LicenseObject.KeyCode.value = webLicense.KeyCode.value;
            LicenseObject.MachineCode.value = webLicense.MachineCode.value;
            LicenseObject.ModuleCode.value = webLicense.ModuleCode.value;
            LicenseObject.NumberOfDay.value = webLicense.NumberOfDay.value;
            LicenseObject.OptionString.value = webLicense.OptionString.value;
            LicenseObject.RetrieveDate.value = webLicense.RetrieveDate.value;
            LicenseObject.SoftwareIdentifier.value = webLicense.SoftwareIdentifier.value;
            LicenseObject.UserIdentifier.value = webLicense.UserIdentifier.value;
        }

        #endregion
	}
}
