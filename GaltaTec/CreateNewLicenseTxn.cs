/*
 * Checks the inputs for a new license and, when every check passes, stores a new manually created
 * license record and returns its key in LicensePk. When any check fails, nothing is written and no
 * status or response is set, so the caller only sees that LicensePk was left as it was.
 */
namespace GaltaTec
{
    /// <summary>
    /// Summary description for License.
    /// </summary>
    public class CreateNewLicenseTxn : LicenseTransaction
    {
        #region Global Variables

        /// <summary>
        /// Must trim to exactly 192 characters or to nothing; the empty value is accepted here but
        /// not in LicensePutTxn.
        /// </summary>
        [CoreData.Net2.TransactionType(IsInput=true)]
        public CoreData.Net2.ObjectString MachineCode;

        [CoreData.Net2.TransactionType(IsInput=true)]
        public CoreData.Net2.ObjectString ModuleCode;

        [CoreData.Net2.TransactionType(IsInput=true)]
        public CoreData.Net2.ObjectString UserIdentifier;

        [CoreData.Net2.TransactionType(IsInput=true)]
        public CoreData.Net2.ObjectString SoftwareIdentifier;

        /// <summary>
        /// Accepted only from 1 to 365, so 365 passes and 366 fails.
        /// </summary>
        [CoreData.Net2.TransactionType(IsInput=true)]
        public CoreData.Net2.ObjectInt NumberOfDay;
        
        [CoreData.Net2.TransactionType(IsInput=true)]
        public CoreData.Net2.ObjectString OptionString;

        [CoreData.Net2.TransactionType(IsInput=true)]
        public CoreData.Net2.ObjectString IpAddress;

        [CoreData.Net2.TransactionType(IsInput=false, IsOutput=true)]
        public CoreData.Net2.ObjectInt LicensePk;

        #endregion
        #region Public Methods

        public override void LicenseProcess()
        {
            // Lengths are checked after Trim, yet the untrimmed values are the ones stored below;
            // a null field makes Trim throw, which Process turns into an error status.
            if( (this.MachineCode.value.Trim().Length == 192 || this.MachineCode.value.Trim().Length == 0) &&
                this.ModuleCode.value.Trim().Length == 64 &&
                this.UserIdentifier.value.Trim().Length > 0 &&
                this.SoftwareIdentifier.value.Trim().Length > 0 &&
                this.NumberOfDay.value > 0 &&
                this.NumberOfDay.value < 366 &&
                LicenseTransactionUtility.IsValidAddress(this.IpAddress.value) )
            {
                WebLicense license = new WebLicense();

                license.CreateDate.dateTime = System.DateTime.Now;
                license.IsDeleted.value = false;
                license.IsLicensed.value = true;
                license.IsManual.value = true;
                license.KeyCode.value = string.Empty;
                license.MachineCode.value = this.MachineCode.value;
                license.ModuleCode.value = this.ModuleCode.value;
                license.NumberOfDay.value = this.NumberOfDay.value;
                license.OptionString.value = this.OptionString.value;
                // MinValue stays until RetrieveLicenseTxn stamps the real retrieval time.
                license.RetrieveDate.dateTime = System.DateTime.MinValue;
                license.SoftwareIdentifier.value = this.SoftwareIdentifier.value;
                license.UserIdentifier.value = this.UserIdentifier.value;
                license.persist();

                this.LicensePk.value = license.pk;
            }
        }
        
        #endregion
    }
}
