/*
 * Seeds the store on first use: when LicenseObjectUtility reports the database as uninitialized,
 * it persists one user, one license and one error report, each with fixed values, and it does
 * nothing on later runs.
 */
namespace GaltaTec
{
    /// <summary>
    /// Summary description for transaction.
    /// </summary>
    public class InitializeDatabaseTxn : LicenseTransaction
    {
        public override void LicenseProcess()
        {
            if(!LicenseObjectUtility.IsDatabaseInitialized())
            {
                WebUser webUser = new WebUser();
                webUser.Username.value = "Placeholder";
                webUser.persist();

                WebLicense license = new WebLicense();
                license.MachineCode.value = "Placeholder";
                license.ModuleCode.value = "00000";
                license.persist();

                WebErrorReport errorReport = new WebErrorReport();
                errorReport.Description.value = "Placeholder";
                errorReport.persist();
            }
        }
    }
}
