/*
 * Overwrites an existing license record with the values in LicenseObject after checking them and
 * the caller's address; when any check fails, it returns without writing or reporting anything.
 */
namespace GaltaTec
{
    /// <summary>
    /// Summary description for License.
    /// </summary>
    public class LicensePutTxn : LicenseTransaction
    {
        #region Global Variables

        [CoreData.Net2.TransactionType(IsInput=true)]
        public CoreData.Net2.ObjectInt LicensePk;

        [CoreData.Net2.TransactionType(IsInput=true)]
        public WebLicense LicenseObject;

        [CoreData.Net2.TransactionType(IsInput=true)]
        public CoreData.Net2.ObjectString IpAddress;
		
        #endregion
        #region Public Methods
        
        public override void LicenseProcess()
        {
            // Stricter than CreateNewLicenseTxn: the key must be positive and MachineCode must
            // trim to exactly 192 characters, with no empty value allowed, while NumberOfDay must
            // still be 1 to 365.
            if( this.LicensePk.value > 0 &&
                this.LicenseObject.MachineCode.value.Trim().Length == 192 &&
                this.LicenseObject.ModuleCode.value.Trim().Length == 64 &&
                this.LicenseObject.UserIdentifier.value.Trim().Length > 0 &&
                this.LicenseObject.SoftwareIdentifier.value.Trim().Length > 0 &&
                this.LicenseObject.NumberOfDay.value > 0 &&
                this.LicenseObject.NumberOfDay.value < 366 &&
                LicenseTransactionUtility.IsValidAddress(this.IpAddress.value) )
            {
                // The record is reloaded by key and only the editable fields are copied, so
                // CreateDate and RetrieveDate keep their stored values.
                WebLicense license = (WebLicense)CoreData.Net2.ObjectUser.RestoreFromCache(LicenseObjectUtility.StaticContext, typeof(WebLicense), this.LicensePk.value);
                license.IsDeleted.value = this.LicenseObject.IsDeleted.value;
                license.IsLicensed.value = this.LicenseObject.IsLicensed.value;
                license.IsManual.value = this.LicenseObject.IsManual.value;
                // KeyCode and MachineCode are replaced as sent, and a later RetrieveLicenseTxn on
                // this record overwrites them again.
                license.KeyCode.value = this.LicenseObject.KeyCode.value;
                license.MachineCode.value = this.LicenseObject.MachineCode.value;
                license.ModuleCode.value = this.LicenseObject.ModuleCode.value;
                license.NumberOfDay.value = this.LicenseObject.NumberOfDay.value;
                license.OptionString.value = this.LicenseObject.OptionString.value;
                license.SoftwareIdentifier.value = this.LicenseObject.SoftwareIdentifier.value;
                license.UserIdentifier.value = this.LicenseObject.UserIdentifier.value;
                license.persist();
            }
        }
        
        #endregion
	}
}
