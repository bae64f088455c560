/*
 * Resolves a transaction type by name inside the GaltaTec namespace, so "LoginTxn" becomes
 * GaltaTec.LoginTxn; an unknown name yields null.
 */
namespace GaltaTec
{
    /// <summary>
    /// Summary description for LicenseTransactionTypeLibrary.
    /// </summary>
    public class LicenseTransactionTypeLibrary : CoreData.Net2.TypeLibrary
    {
        #region Public Methods

        public override System.Type GetTypeFromLibrary(string type)
        {
            return (System.Type.GetType("GaltaTec." + type));
        }

        #endregion
    }
}
