using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using GaltaTec;
using LicenseServerStandIn;
using NUnit.Framework;

namespace GaltaTec.Tests
{
  /// <summary>
  /// LicenseCheck against the refusing licence-server stand-in (run as its own process on
  /// loopback). LicenseCheck writes its secret to the registry, which Mono keeps in files; every
  /// test puts that folder back as it found it.
  /// </summary>
  [TestFixture]
  public class LicenseCheckTests
  {
    /// <summary>
    /// The machine-wide and the per-user registry locations; either may be missing, and
    /// RegistryEntries skips a missing one.
    /// </summary>
    static readonly string[] RegistryFolders = {
      "/etc/mono/registry",
      Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), ".mono/registry") };

    /// <summary>
    /// Tests LicenseCheck against a licence server started as a separate Mono process on a free
    /// loopback port, which answers with its REFUSAL_CODE and REFUSAL_TEXT. LicenseCheck keeps its
    /// key in the registry, and Mono stores the registry as files. Each test therefore records
    /// every file and folder under both registry roots first and deletes whatever was added
    /// afterwards. The tests cover a refusal with and without the wait form, a port where nothing
    /// listens, and keys that Save rejects.
    /// </summary>
    Process _server;
    string _serverUrl;
    HashSet<string> _registryBefore;

    [OneTimeSetUp]
    public void StartServer()
    {
      // A port is chosen first and then handed to the server on its command line.
      int port = FreePort();
      string exe = Path.Combine(TestContext.CurrentContext.TestDirectory, "LicenseServer.exe");
      ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + exe + "\" " + port);
      info.UseShellExecute = false;
      info.RedirectStandardOutput = true;
      _server = Process.Start(info);
      // The stand-in prints one line once it listens.
      StringAssert.Contains("listening", _server.StandardOutput.ReadLine());
      _serverUrl = "http://127.0.0.1:" + port + "/Service.asmx";
    }

    [OneTimeTearDown]
    public void StopServer()
    {
      // The check keeps teardown from throwing when the process has already exited.
      if (_server != null && !_server.HasExited)
      {
        _server.Kill();
        _server.WaitForExit();
      }
    }

    [SetUp]
    public void RememberRegistry()
    {
      _registryBefore = RegistryEntries();
    }

    [TearDown]
    public void RestoreRegistry()
    {
      List<string> added = new List<string>(RegistryEntries());
      // What remains are the paths created during the test.
      added.RemoveAll(_registryBefore.Contains);
      // Longest first, so files go before the folders holding them.
      added.Sort((a, b) => b.Length.CompareTo(a.Length));
      foreach (string path in added)
      {
        // Deleting a folder takes its contents with it, so a path may be gone by the time it comes
        // up; then neither check is true and it is skipped.
        if (File.Exists(path))
          File.Delete(path);
        else if (Directory.Exists(path))
          Directory.Delete(path, true);
      }
    }

    [Test]
    public void CheckLicenseStatus_RefusedByServer_IsFalseWithItsCodeAndMessage()
    {
      LicenseCheck check = new LicenseCheck();
      // With the GUI off the check makes the web call without showing the wait form.
      check.IsUsingGui = false;
      check.TransactionUrl = _serverUrl;

      // The refusal gives false, the server's code and text, and an empty key code.
      Assert.IsFalse(check.CheckLicenseStatus(Constant.SoftwareIdentifier.Unidentified, "tester"));
      Assert.AreEqual(LicenseServer.REFUSAL_CODE, check.ReturnCode);
      Assert.AreEqual(LicenseServer.REFUSAL_TEXT, check.ReturnMessage);
      Assert.AreEqual(String.Empty, check.KeyCode);
    }

    /// <summary>
    /// The timeout bounds a test whose wait form could otherwise keep it running.
    /// </summary>
    [Test, Timeout(120000)]
    public void CheckLicenseStatus_WithWaitForm_EndsWithTheRefusal()
    {
      // Without DISPLAY set the form cannot open, so the test is ignored instead of failing.
      if (Environment.GetEnvironmentVariable("DISPLAY") == null)
        Assert.Ignore("InternetWaitForm needs a display (run under xvfb-run).");
      LicenseCheck check = new LicenseCheck();
      check.TransactionUrl = _serverUrl;

      Assert.IsFalse(check.CheckLicenseStatus(Constant.SoftwareIdentifier.Unidentified, "tester"));
      Assert.AreEqual(LicenseServer.REFUSAL_CODE, check.ReturnCode);
      Assert.AreEqual(LicenseServer.REFUSAL_TEXT, check.ReturnMessage);
    }

    [Test]
    public void CheckLicenseStatus_ServerUnreachable_IsFalse()
    {
      LicenseCheck check = new LicenseCheck();
      check.IsUsingGui = false;
      // A port just released by FreePort has no listener, so the call cannot connect.
      check.TransactionUrl = "http://127.0.0.1:" + FreePort() + "/Service.asmx";

      Assert.IsFalse(check.CheckLicenseStatus(Constant.SoftwareIdentifier.Unidentified, "tester"));
      // Int32.MinValue is what ReturnCode holds when no reply arrived.
      Assert.AreEqual(Int32.MinValue, check.ReturnCode);
      Assert.AreEqual(String.Empty, check.KeyCode);
    }

    [TestCase("abc")]
    [TestCase("not a hexadecimal key at all")]
    public void Save_ShortOrMalformedKey_IsRefused(string key)
    {
      LicenseCheck check = new LicenseCheck();
      bool isOkay = false;
      string status = String.Empty;

      // Save reports its outcome through the ref arguments, not by throwing.
      check.Save(key, ref isOkay, ref status);

      Assert.IsFalse(isOkay);
      Assert.AreEqual("GaltaTec key cannot be saved;  invalid license code.", status);
      bool isLicensed = true;
      // A refused save leaves no licence in the registry: isLicensed, set to true beforehand,
      // comes back false.
      check.RegistryLicenseStatus(ref isLicensed, ref status);
      Assert.IsFalse(isLicensed);
    }

    static int FreePort()
    {
      TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
      listener.Start();
      // Port 0 lets the OS pick a free port; it is read from the bound endpoint and released by
      // Stop before being returned.
      int port = ((IPEndPoint)listener.LocalEndpoint).Port;
      listener.Stop();
      return port;
    }

    static HashSet<string> RegistryEntries()
    {
      HashSet<string> entries = new HashSet<string>();
      foreach (string folder in RegistryFolders)
      {
        if (Directory.Exists(folder))
          entries.UnionWith(Directory.GetFileSystemEntries(folder, "*", SearchOption.AllDirectories));
      }
      return entries;
    }
  }
}
