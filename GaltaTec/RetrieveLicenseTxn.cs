/*
 * Issues a key for the license found by software and user identifier: it decodes the caller's
 * Data, builds a key string from that text and the license, encodes it as KeyCode and saves it
 * back on the record. Response code 6 reports a missing or deleted license, and 3 reports success.
 */
namespace GaltaTec
{
    /// <summary>
    /// Summary description for RetrieveLicense.
    /// </summary>
    public class RetrieveLicenseTxn : LicenseTransaction
    {
        #region Global Variables
		
        [CoreData.Net2.TransactionType(IsInput=true)]
        public CoreData.Net2.ObjectString SoftwareIdentifier;

        [CoreData.Net2.TransactionType(IsInput=true)]
        public CoreData.Net2.ObjectString UserIdentifier;

        [CoreData.Net2.TransactionType(IsInput=true)]
        public CoreData.Net2.ObjectString Data;
		
        [CoreData.Net2.TransactionType(IsInput=false, IsOutput=true)]
        public CoreData.Net2.ObjectString KeyCode;

        [CoreData.Net2.TransactionType( IsInput=false, IsOutput=true)]
        public CoreData.Net2.ObjectString OptionString;

        #endregion

        #region Public Methods

        public override void LicenseProcess()
        {
            WebLicense license = WebLicense.FindBySoftwareAndUserIdentifier(this.SoftwareIdentifier.value, this.UserIdentifier.value);
            if(license == null || license.pk == 0)
            {
                this.ResponseCode.value = 6;
                this.ResponseText.value = "The license could not be found.";
            }
            else
            if(license.IsDeleted.value == true)
            {
                this.ResponseCode.value = 6;
                this.ResponseText.value = "The license was deleted.";
            }
            else
            {
                license.RetrieveDate.dateTime = System.DateTime.Now;
                // Saved before decoding, so the retrieval time stays recorded even when the steps
                // below throw.
                license.persist();

                // The decoded text must hold at least 80 characters, because characters 0 to 63
                // and 64 to 79 are taken; shorter text throws, and Process records an error.
                string decoded = new CoreData.Net2.Code().decode(this.Data.value, 3);
                string machineCode = decoded.Substring(0, 64);
                string moduleCode = license.ModuleCode.ToString();
                System.DateTime expirationDate = System.DateTime.MinValue;
                // Days are added to DateTime.MinValue, so 30 days gives 0001-01-31, which is
                // written below as 00010131000000.
                expirationDate = expirationDate.AddDays(license.NumberOfDay.value);

                string responseKey = machineCode + 
                    moduleCode + 
                    expirationDate.ToString("yyyyMMddHHmmss") + 
                    "00" +
                    System.DateTime.UtcNow.ToString("yyyyMMddHHmmss") +
                    "11" +
                    decoded.Substring(64, 16);

                this.KeyCode.value = new CoreData.Net2.Code().encode(responseKey, 3);
                this.OptionString.value = license.OptionString.value;

                // The encoded Data, not the decoded machine code, is what gets stored as
                // MachineCode.
                license.MachineCode.value = this.Data.value;
                license.UserIdentifier.value = this.UserIdentifier.value;
                license.KeyCode.value = this.KeyCode.value;
                license.IsLicensed.value = true;
                license.persist();

                // Reached only when every step above has succeeded; a thrown error leaves no
                // response code.
                this.ResponseCode.value = 3;
                this.ResponseText.value = "The license was retrieved successfully.";
            }
        }

        #endregion
    }
}
