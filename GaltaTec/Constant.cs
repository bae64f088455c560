// Written from its callers (LicenseCheck.cs, RegistrySetting.cs): the first commit uses
// Constant (from a CoreTransaction namespace) but does not contain it.
namespace GaltaTec
{
  public class Constant
  {
    // Licence service that LicenseCheck.TransactionUrl starts with (the port of the licence service
    // reference's default setting); callers set TransactionUrl to reach another one.
    public const string DEFAULT_INTERNAL_SERVICE_URL = "http://localhost:4370/Service.asmx";

    // Its ToString() is sent to the licence server as the software identifier.
    public enum SoftwareIdentifier
    {
      Unidentified
    }

    // Local reads the licence from the user's registry without a server; Call_Home asks the
    // licence server.
    public enum License_Type
    {
      Local,
      Call_Home
    }
  }
}
