/*
 * Decides whether a caller's address is accepted: any address starting with "192.168." passes, and
 * so does an exact match with either of two fixed addresses.
 */
namespace GaltaTec
{
	/// <summary>
	/// Summary description for LicenseTransactionUtility.
	/// </summary>
    public class LicenseTransactionUtility
    {
		public static bool IsValidAddress(string ipAddress)
		{
			bool isValidAddress = false;
			// A null address throws here, so the calling transaction ends with an error status.
			if(ipAddress.StartsWith("192.168.", System.StringComparison.Ordinal))
			{
				isValidAddress = true;
			}
			else
			if(ipAddress.CompareTo("203.0.113.10") == 0)
			{
				isValidAddress = true;
			}
			else
			if(ipAddress.CompareTo("127.0.0.1") == 0)
			{
				isValidAddress = true;
			}
			return isValidAddress;
		}
	}
}
