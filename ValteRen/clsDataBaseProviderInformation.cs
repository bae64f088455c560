/*
 * Holds a credential record (source, username and password) that XML serialization reads and
 * writes under a DataBaseProviderInformation root, and copies single records or whole arrays of
 * them field by field.
 */
namespace ValteRen
{
    [System.Xml.Serialization.XmlRoot("DataBaseProviderInformation")]
    public class clsDataBaseProviderInformation
    {
        public string CredentialSource;
        
        public string Password;

        public string Username;

        public clsDataBaseProviderInformation Clone()
        {
            clsDataBaseProviderInformation information = new clsDataBaseProviderInformation();
            information.CredentialSource = CredentialSource;
            information.Password = Password;
            information.Username = Username;
            return information;
        }

        /// <summary>
        /// Returns null, not an empty array, for null or zero-length input. Otherwise each slot is
        /// cloned on its own, so the new array has the same length and order, and a null slot makes
        /// its Clone call throw.
        /// </summary>
        public static clsDataBaseProviderInformation[] CloneList(clsDataBaseProviderInformation[] providers)
        {
            if (providers == null || providers.Length == 0)
            {
                return null;
            }

            clsDataBaseProviderInformation[] newlist = new clsDataBaseProviderInformation[providers.Length];
            for (int x = 0; x < providers.Length; x++)
            {
                newlist[x] = providers[x].Clone();
            }

            return newlist;
        }
    }
}
