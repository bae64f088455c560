/*
 * Checks a username and password from an accepted address and sets IsAuthenticated when they
 * match. When the username is unknown, it instead makes sure an "admin" user exists.
 */
namespace GaltaTec
{
    /// <summary>
    /// Summary description for LoginTxn.
    /// </summary>
    public class LoginTxn : LicenseTransaction
    {
        #region Global Variables

        [CoreData.Net2.TransactionType(IsInput=true)]
        public CoreData.Net2.ObjectString Username;

        [CoreData.Net2.TransactionType(IsInput=true)]
        public CoreData.Net2.ObjectString Password;

        [CoreData.Net2.TransactionType(IsInput=true)]
        public CoreData.Net2.ObjectString IpAddress;

        /// <summary>
        /// Only ever set to true here, so a failed login leaves whatever value it already had.
        /// </summary>
        [CoreData.Net2.TransactionType(IsInput=false, IsOutput=true)]
        public CoreData.Net2.ObjectBool IsAuthenticated;

        #endregion
        #region Public Methods

        public override void LicenseProcess()
        {
            if (LicenseTransactionUtility.IsValidAddress(this.IpAddress.value))
            {
                WebUser webUser = WebUser.FindByName(this.Username.value.ToLower());
                if (webUser != null && webUser.pk != 0)
                {
                    // Both sides are lowercased, so the password match ignores case; the username
                    // was also lowercased for the lookup.
                    if (this.Password.value.ToLower().CompareTo(webUser.Password.value.ToLower()) == 0)
                    {
                        this.IsAuthenticated.value = true;
                    }
                }
                else
                {
                    // Reached for an unknown name, not for a wrong password; the admin account may
                    // be created, but the current login still fails.
                    webUser = WebUser.FindByName("admin");
                    if(webUser == null || webUser.pk == 0)
                    {
                        WebUser superUser = new WebUser();
                        superUser.Username.value = "admin";
                        superUser.Password.value = "<admin-password>";
                        superUser.RealName.value = "Administrator";
                        superUser.persist();
                    }
                }
            }
        }
		
        #endregion
    }
}
