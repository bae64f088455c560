/*
 * Reads and writes string values under one GaltaTec registry key. The key is opened in the local
 * machine hive, or in the current user hive for a local license type. Every registry failure is
 * swallowed: reads then return an empty string and writes do nothing.
 */
using System;
using CoreData.Net2;
using Microsoft.Win32;


namespace GaltaTec
{
  public class RegistrySetting
  {
    static string IXVOTOR_KEY = @"Software\GaltaTec";
    static public string LICENSE_KEY = "preferences1";
    static public string SECRET = "preferences2";
    static public string LICENSE_EMAIL = "preferences3";
    static public string CURRENT_VERSION = "currentVersion";
    private RegistryKey _reg;

    public RegistrySetting()
    {
      try
      {
        // Opened writable, and created when absent; creating it in the machine hive may fail
        // without administrator rights, leaving _reg null.
        _reg = Registry.LocalMachine.OpenSubKey(IXVOTOR_KEY, true);
        if (_reg == null)
        {
          _reg = Registry.LocalMachine.CreateSubKey(IXVOTOR_KEY);
        }
      }
      catch
      {
      }
    }
    public RegistrySetting(Constant.License_Type licenseType)
      : this()
    {
      // The base constructor has already opened the machine-hive key; for a local license that
      // handle is replaced with the user-hive one.
      if (licenseType.Equals(Constant.License_Type.Local))
      {
        try
        {
          _reg = Registry.CurrentUser.OpenSubKey(IXVOTOR_KEY, true);
          if (_reg == null)
          {
            _reg = Registry.CurrentUser.CreateSubKey(IXVOTOR_KEY);
          }
        }
        catch
        {
        }
      }
    }
    public string ReadString(string name)
    {
      string result = String.Empty;
      try
      {
        // A null _reg or a value that is not a string throws, and the exception is caught, so the
        // result is empty.
        result = (string)_reg.GetValue(name);
      }
      catch
      {
      }
      if (result == null)
      {
        result = String.Empty;
      }
      return result;
    }
    public void WriteString(string name, string value)
    {
      try
      {
        _reg.SetValue(name, value);
      }
      catch
      {
      }
    }
  }

}
