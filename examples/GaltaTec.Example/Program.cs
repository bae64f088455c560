using System;
using System.Configuration;
using GaltaTec;

namespace GaltaTec.Example
{
  /// <summary>
  /// Checks the licence against the licence server named by the TransactionUrl setting and prints
  /// the result, ReturnCode and ReturnMessage. Without arguments no window is shown; with --gui the
  /// InternetWaitForm shows while the server is asked.
  /// </summary>
  public class Program
  {
    public static int Main(string[] args)
    {
      LicenseCheck check = new LicenseCheck();
      check.IsUsingGui = Array.IndexOf(args, "--gui") >= 0;
      check.TransactionUrl = ConfigurationManager.AppSettings["TransactionUrl"];
      bool result = check.CheckLicenseStatus(Constant.SoftwareIdentifier.Unidentified, Environment.UserName);
      Console.WriteLine("CheckLicenseStatus: " + result);
      Console.WriteLine("ReturnCode: " + check.ReturnCode);
      Console.WriteLine("ReturnMessage: " + check.ReturnMessage);
      return 0;
    }
  }
}
