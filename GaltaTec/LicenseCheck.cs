/*
 * Checks a license key stored in the registry against this machine and the clock, and fetches or
 * stores license keys. CheckLicenseStatus resets the per-call state and gets a key in one of two
 * ways. A local license type reads it from the registry; otherwise SendRetrieveTransaction asks
 * the service, either directly or while a modal wait form holds this instance.
 * RegistryLicenseStatus then confirms the key. Save accepts a key only when its machine code,
 * volume serial and secret fragment match this computer, and stores it in the 176-character layout
 * that RegistryLicenseStatus checks. Keys and secrets are always written through the Code encoder.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using CoreData.Net2;

using System.IO;

namespace GaltaTec
{
  public class LicenseCheck
  {
    /// <summary>
    /// These type-library objects are static, so every LicenseCheck instance shares one processor,
    /// and Initialize registers them only once per process.
    /// </summary>
    static LicenseProcessTransaction _processor = new LicenseProcessTransaction();
    static LicenseObjectTypeLibrary _typeObject = new LicenseObjectTypeLibrary();
    static LicenseTransactionTypeLibrary _typeTransaction = new LicenseTransactionTypeLibrary();
    static ThisTypeLibrary _typeBase = new ThisTypeLibrary();
    /// <summary>
    /// Static, so the registration in Initialize happens once no matter how many instances are
    /// created.
    /// </summary>
    static bool _isInitialized = false;

    bool _isUsingGui = true;
    string _transactionUrl = Constant.DEFAULT_INTERNAL_SERVICE_URL;
    Constant.SoftwareIdentifier _softwareIdentifier = Constant.SoftwareIdentifier.Unidentified;
    string _userIdentifier = String.Empty;
    bool _sendResult = false;
    bool _isCancelled = false;

    bool _isNewLicense = true;
    
    // Local variables
    RegistrySetting _registry = new RegistrySetting();
    /// <summary>
    /// Int32.MinValue marks "no response yet"; 3 is the only code the retrieval paths treat as
    /// success.
    /// </summary>
    int _returnCode = Int32.MinValue;
    string _returnMessage = String.Empty;
    string _keyCode = String.Empty;
    string _optionString = String.Empty;
    /// <summary>
    /// Set once an expiry message box has been shown, so each instance shows at most one.
    /// </summary>
    bool expiryShown = false;

    /// <summary>
    /// Decoded stored-key length: two 14-digit dates, each followed by 2 filler characters (32),
    /// 128 characters of the issued key, and a 16-character secret fragment (14+2+14+2+128+16 =
    /// 176).
    /// </summary>
    public int LICENSE_LENGTH = 176;

    private void Initialize()
    {
      if (!_isInitialized)
      {
        // The flag is set first, so a failure while registering below is not retried on a later
        // call.
        _isInitialized = true;
        Logger.LogFile = "GaltaTec.log";
        Logger.LogPath = @"c:\tmp";
        Logger.LogFile = "ccTestSupportLibrary.log";
        _typeObject.IsTypeServerSide = false;
        _typeTransaction.IsTypeServerSide = false;
        _typeBase.IsTypeServerSide = false;
        _typeObject.Processor = _processor;
        _typeTransaction.Processor = _processor;
        _typeBase.Processor = _processor;
        CDObject.AddTypeLibrary(_typeObject);
        CDObject.AddTypeLibrary(_typeTransaction);
        CDObject.AddTypeLibrary(_typeBase);
      }
    }
    public bool CheckLicenseStatus(Constant.SoftwareIdentifier softwareIdentifier, string userIdentifier)
    {
      return CheckLicenseStatus(softwareIdentifier, userIdentifier, String.Empty);
    }
    /// <summary>
    /// The _keyCode parameter hides the field of the same name, so the field is assigned through
    /// this._keyCode.
    /// </summary>
    public bool CheckLicenseStatus(Constant.SoftwareIdentifier softwareIdentifier, string userIdentifier, string _keyCode)
    {
      bool result = false;
      _softwareIdentifier = softwareIdentifier;
      _userIdentifier = userIdentifier;

      _isCancelled = false;
      _returnCode = Int32.MinValue;
      _returnMessage = String.Empty;
      this._keyCode = _keyCode;
      _optionString = String.Empty;

      // Try to use a service
      InternetWaitForm licenseForm;
      // A local license keeps its key under the current user's registry hive, so the store is
      // reopened for that type.
      if (licenseType.Equals(Constant.License_Type.Local))
      {
        _registry = new RegistrySetting(Constant.License_Type.Local);
      }
      try
      {
        if (_isUsingGui)
        {
          // The form is given this instance; after the dialog closes, the result is read from
          // _sendResult, which SendRetrieveTransaction sets.
          licenseForm = new InternetWaitForm(this);
          licenseForm.ShowDialog();
          result = _sendResult;
        }
        else
        {
          result = SendRetrieveTransaction();
        }
      }
      catch (Exception)
      {

      }
      // A Cancel call during the dialog overrides any success recorded before it.
      if (_isCancelled)
      {
        result = false;
      }

      // Confirm the retrieved license against the registry
      if (result)
      {
        bool isLicensed = false;
        string status = String.Empty;
        // A retrieved key is not enough on its own; the stored registry copy must also pass the
        // date, machine, serial and secret checks.
        RegistryLicenseStatus(ref isLicensed, ref status);
        result = isLicensed;
      }

      return result;
    }
    public void Cancel()
    {
      // Also clears the key and options, so a later read of KeyCode or OptionString after
      // cancelling returns empty strings.
      _isCancelled = true;
      _returnCode = Int32.MinValue;
      _returnMessage = String.Empty;
      _keyCode = String.Empty;
      _optionString = String.Empty;
    }
    public bool SendRetrieveTransaction()
    {
      bool result = false;
      _sendResult = false;
      _returnCode = Int32.MinValue;
      _returnMessage = String.Empty;
      Initialize();
      if (licenseType.Equals(Constant.License_Type.Local))
      {
        // With no key supplied, the stored one is reused and the license is marked as not new.
        // Save then decodes it with the V1 scheme instead of V0.
        if (KeyCode.Length == 0)
        {
          _keyCode = _registry.ReadString(RegistrySetting.LICENSE_KEY);
          _isNewLicense = false;
        }
        // The local path never contacts the service; it reports the same success code (3) that the
        // service uses.
        _returnCode = 3;
        result = true;
        _sendResult = true;
      }
      else
      {
        // Url is static, so this sets the endpoint for every transaction the processor sends.
        LicenseProcessTransaction.Url = _transactionUrl;

        // Create transaction and populate
        RetrieveLicenseTxn txn = new RetrieveLicenseTxn();
        txn.UserIdentifier.value = _userIdentifier;
        txn.SoftwareIdentifier.value = _softwareIdentifier.ToString();
        txn.Data.value = MachineCode;

        // Send the transaction
        txn.SendTransaction();

        // Update return status
        if (!_isCancelled)
        {
          _returnCode = txn.ResponseCode.value;
          _returnMessage = txn.ResponseText.value;

          // Deal with license
          if (txn.ResponseCode.value == 3)
          {
            _keyCode = txn.KeyCode.value;
            _optionString = txn.OptionString.value;
            result = true;
            _sendResult = true;
          }
          // An error status in the first list slot replaces the return code with Int32.MinValue
          // and the message with the error's text.
          if (txn.statusList.count > 0 && txn.statusList[0] is TransactionStatusError)
          {
            _returnCode = Int32.MinValue;
            _returnMessage = ((TransactionStatusError)txn.statusList[0]).Message.value;
          }
        }
      }
      return result;
    }
    /// <summary>
    /// Sends a database-initialization transaction to the configured URL; any exception is
    /// swallowed, so the caller gets no failure signal.
    /// </summary>
    public void InitializeDatabase()
    {
      try
      {
        Initialize();
        LicenseProcessTransaction.Url = _transactionUrl;
        InitializeDatabaseTxn txn = new InitializeDatabaseTxn();
        txn.SendTransaction();
      }
      catch (Exception)
      {
      }
    }
    public bool CheckOptionFlag(string optionName)
    {
      bool result = false;
      return result;
    }
    #region Properties

    #region License Type
    private Constant.License_Type licenseType = Constant.License_Type.Call_Home;
    public Constant.License_Type LicenseType
    {
      get { return licenseType; }
      set
      {
        licenseType = value;
        // Changing the type reopens the registry store, so later reads and writes go to the hive
        // for that type.
        _registry = new RegistrySetting(licenseType);
      }
    }
    #endregion

    #region IsUsingGui
    public bool IsUsingGui
    {
      get { return _isUsingGui; }
      set { _isUsingGui = value; }
    }
    #endregion
    #region TransactionUrl
    public string TransactionUrl
    {
      get { return _transactionUrl; }
      set { _transactionUrl = value; }
    }
    #endregion
    #region IsNewLicense
    public bool IsNewLicense
    {
      get { return _isNewLicense; }
    }
    #endregion
    #region ModuleCode
    public string ModuleCode
    {
      get
      {
        string result = String.Empty;
        string licenseCode = _registry.ReadString(RegistrySetting.LICENSE_KEY);
        if (licenseCode.Length > 0)
        {
          // The key is stored in encoded form and must be decoded before its length and offsets
          // mean anything.
          licenseCode = new Code().decode(licenseCode, Code.CODE_ALPHAUPPER_V1);
        }
        if (licenseCode.Length == LICENSE_LENGTH)
        {
          // Offset 96 is 32 + 64, which falls inside the issued-key block stored at 32–159; the 64
          // characters taken here are issued-key characters 64–127.
          result = licenseCode.Substring((3 * 32), 64);
        }
        return result;
      }
    }
    #endregion
    #region GetOptionValue
    public string GetOptionValue(string valueName)
    {
      string result = String.Empty;
      return result;
    }
    #endregion
    #region OptionString
    public string OptionString
    {
      get { return _optionString; }
    }
    #endregion
    #region KeyCode
    public string KeyCode
    {
      get { return _keyCode; }
    }
    #endregion
    #region ReturnCode
    public int ReturnCode
    {
      get { return _returnCode; }
    }
    #endregion
    #region ReturnMessage
    public string ReturnMessage
    {
      get { return _returnMessage; }
    }
    #endregion
    #endregion

    #region Local functions
    /// <summary>
    /// Produces a fixed 14-digit yyyyMMddHHmmss string, e.g. 2 March 2021 09:05:07 becomes
    /// "20210302090507"; StringToDate reverses it.
    /// </summary>
    private string DateToString(DateTime date)
    {
      string result = String.Empty;
      int year = date.Year;
      int month = date.Month;
      int day = date.Day;
      int hour = date.Hour;
      int minute = date.Minute;
      int second = date.Second;
      result = year.ToString("d4") +
               month.ToString("d2") +
               day.ToString("d2") +
               hour.ToString("d2") +
               minute.ToString("d2") +
               second.ToString("d2");
      return result;
    }
    /// <summary>
    /// Returns DateTime.MinValue when the input is shorter than 14 characters or when the parsed
    /// parts form no valid date, for example month 13.
    /// </summary>
    public static DateTime StringToDate(string date)
    {
      DateTime result = DateTime.MinValue;
      if (date.Length > 13)
      {
        int year = Utility.intParse(date.Substring(0, 4));
        int month = Utility.intParse(date.Substring(4, 2));
        int day = Utility.intParse(date.Substring(6, 2));
        int hour = Utility.intParse(date.Substring(8, 2));
        int minute = Utility.intParse(date.Substring(10, 2));
        int second = Utility.intParse(date.Substring(12, 2));
        try
        {
          result = new DateTime(year, month, day, hour, minute, second, new System.Globalization.GregorianCalendar());
        }
        catch (Exception)
        {
        }
      }
      return result;
    }
    private void CreateNewSecret()
    {
      // Secret layout (48 chars): 14-digit UTC timestamp plus "00" (positions 0–15), a
      // 16-character fragment (16–31), then 16 filler characters. Here both the fragment and the
      // filler are random.
      string secret = DateToString(DateTime.UtcNow) + "00";
      byte[] randomBytes = new byte[32];
      using (RandomNumberGenerator generator = RandomNumberGenerator.Create())
      {
        generator.GetBytes(randomBytes);
      }
      for (int i = 0; i < 32; i++)
      {
        // Value % 25 yields 0–24, so each character is a letter from 'a' to 'y'.
        secret += (char)('a' + (randomBytes[i] % 25));
      }
      _registry.WriteString(RegistrySetting.SECRET, new Code().encode(secret, Code.CODE_ALPHAUPPER_V1));
    }
    /// <summary>
    /// Builds a secret whose fragment (positions 16–31) is copied from characters 160–175 of the
    /// V0-decoded license. This lets Save's secret comparison pass for that license.
    /// </summary>
    public void SaveSecretFromLicense(string localLicense)
    {
      string license = new Code().decode(localLicense, Code.CODE_ALPHAUPPER_V0);
      string secret = DateToString(DateTime.UtcNow) + "00";
      secret += license.Substring(160, 16);
      Random random = new Random((int)DateTime.UtcNow.Ticks);
      for (int i = 0; i < 16; i++)
      {
        // Random.Next excludes the upper bound, so these letters run from 'a' to 'y'.
        secret += (char)random.Next((int)'a', (int)'z');
      }
      _registry.WriteString(RegistrySetting.SECRET, new Code().encode(secret, Code.CODE_ALPHAUPPER_V1));
    }
    private void LicenseExpiryMessage(TimeSpan spanExpiry)
    {
      if (!expiryShown)
      {
        // Days is the whole-day part of the span: 2–30 gives the plural message, 1, 0 and
        // negatives get their own wording, and more than 30 shows nothing and leaves the flag
        // unset.
        if (spanExpiry.Days <= 30 && spanExpiry.Days >= 2)
        {
          System.Windows.Forms.MessageBox.Show("Beacon license is set to expire in " + spanExpiry.Days + " days.");
          expiryShown = true;
        }
        else if (spanExpiry.Days == 1)
        {
          System.Windows.Forms.MessageBox.Show("Beacon license is set to expire in " + spanExpiry.Days + " day.");
          expiryShown = true;
        }
        else if (spanExpiry.Days == 0)
        {
          System.Windows.Forms.MessageBox.Show("Beacon license is set to expire today.");
          expiryShown = true;
        }
        else if (spanExpiry.Days < 0)
        {
          System.Windows.Forms.MessageBox.Show("Beacon license has expired.");
          expiryShown = true;
        }
      }
    }
    public void RegistryLicenseStatus(ref bool isLicensed, ref string status)
    {
      isLicensed = false;

      string secret = _registry.ReadString(RegistrySetting.SECRET);
      // A missing secret is created on demand. Any stored key was built around an earlier secret,
      // so it will then normally fail the secret comparison below.
      if (secret.Length < 1)
      {
        CreateNewSecret();
        secret = _registry.ReadString(RegistrySetting.SECRET);
      }

      secret = new Code().decode(secret, Code.CODE_ALPHAUPPER_V1);

      string license = _registry.ReadString(RegistrySetting.LICENSE_KEY);
      if (license.Length > 0)
      {
        license = new Code().decode(license, Code.CODE_ALPHAUPPER_V1);
      }

      // Decoded sizes must be exactly 176 and 48; anything else, including an empty or undecodable
      // value, is reported as invalid.
      if (license.Length != LICENSE_LENGTH || secret.Length != 48)
        status = "GaltaTec key is invalid.";
      else
      {
        // Check the dates
        DateTime dateOfKey = StringToDate(license.Substring(0, 14));
        // dateOfKey is the creation date stored at positions 0–13. A creation date more than 24
        // hours in the future, or more than 365 days in the past, fails this check.
        TimeSpan spanValidDays = DateTime.UtcNow - dateOfKey;
        bool pass1 = true;
        // 24 hours leeway
        if (spanValidDays.Ticks < 0)
        {
          if (spanValidDays.TotalMinutes < -24 * 60)
          {
            pass1 = false;
          }
        }
        // 365 days allowance
        else if (spanValidDays.TotalDays > 365)
        {
          pass1 = false;
        }

        if (!pass1)
        {
          status = "GaltaTec detected the computer date was set back.";
        }
        else
        {
          DateTime licenseExpire = StringToDate(license.Substring(16, 14));
          TimeSpan spanExpiry = licenseExpire - DateTime.UtcNow;
          // The expiry date is stored at positions 16–29. An expiry more than 400 days away is
          // treated like an expired one: the key is erased and a new secret is written.
          if (spanExpiry.Days < 0 || spanExpiry.Days > 400)
          {
            _registry.WriteString(RegistrySetting.LICENSE_KEY, String.Empty);
            CreateNewSecret();
            status = "GaltaTec key has expired.";
          }
          else
          {
            LicenseExpiryMessage(spanExpiry);
            // Check the machine code
            bool isMachineValid = true;
            string machine = MachineCodeInternalNoMac();
            // The stored key holds the issued key's first 46 characters at positions 32–77. These
            // must equal the machine code minus its trailing "xx"; the comparison is made a second
            // time before failing.
            if (machine.Length != 48 || license.Substring(32, 46).CompareTo(machine.Substring(0, 46)) != 0)
            {
              machine = MachineCodeInternalNoMac();
              if (machine.Length != 48 || license.Substring(32, 46).CompareTo(machine.Substring(0, 46)) != 0)
              {
                status = "GaltaTec machine code does not match.";
                isMachineValid = false;
              }
            }
            if (isMachineValid)
            {
              bool pass2 = false;
              string machineSerial = GetVolumeSerial();
              // Positions 80–95 hold issued-key characters 48–63, which must equal the 16-digit
              // system volume serial.
              if (license.Substring(80, 16).CompareTo(machineSerial) == 0)
              {
                pass2 = true;
              }
              if (!pass2)
              {
                status = "GaltaTec key trouble.";
              }
              else
              {
                // Try asserting the secret
                if (secret.Substring(0, 14).CompareTo(license.Substring(0, 14)) != 0 ||
                    secret.Substring(16, 16).CompareTo(license.Substring(160, 16)) != 0)
                {
                  CreateNewSecret();
                  status = "GaltaTec key was tampered with.";
                }
                else
                {
                  isLicensed = true;
                  // Rewrites the key and secret with fresh filler while the date and fragment
                  // characters that are compared stay unchanged.
                  UpdateLicenseData(license, secret);
                  // Rounds up partial days unless the fraction is below 0.1: 10.2 days reports 11,
                  // and 10.05 reports 10.
                  int daysRemaining = (int)(spanExpiry.TotalDays + 0.9);
                  status = "GaltaTec is licensed for " + daysRemaining.ToString() + " days.";
                }
              }
            }
          }
        }
      }
    }
    private void UpdateLicenseData(string license, string secret)
    {
      // Check secret
      if (license.Length != LICENSE_LENGTH || secret.Length != 48)
      {
        _registry.WriteString(RegistrySetting.LICENSE_KEY, String.Empty);
        CreateNewSecret();
      }
      else
      {
        // Perturb license a little and store
        Random random = new Random((int)DateTime.UtcNow.Ticks);
        char licence1 = (char)random.Next((int)'a', (int)'z');
        char licence2 = (char)random.Next((int)'a', (int)'z');
        char licence3 = (char)random.Next((int)'a', (int)'z');
        char licence4 = (char)random.Next((int)'a', (int)'z');
        // Only positions 14–15 and 30–31 are replaced; no check compares those characters, so the
        // key still validates.
        license =
          license.Substring(0, 14) +
          licence1 +
          licence2 +
          license.Substring(16, 14) +
          licence3 +
          licence4 +
          license.Substring(32);
        _registry.WriteString(RegistrySetting.LICENSE_KEY, new Code().encode(license, Code.CODE_ALPHAUPPER_V1));
        // Perturb secret a little
        char secret1 = (char)random.Next((int)'a', (int)'z');
        char secret2 = (char)random.Next((int)'a', (int)'z');
        // The secret's first 14 characters are taken from the key's creation date, which is the
        // prefix RegistryLicenseStatus compares.
        secret =
          license.Substring(0, 14) +
          secret1 +
          secret2 +
          secret.Substring(16, 16);
        for (int i = 0; i < 16; i++)
        {
          secret += (char)random.Next((int)'a', (int)'z');
        }
        _registry.WriteString(RegistrySetting.SECRET, new Code().encode(secret, Code.CODE_ALPHAUPPER_V1));
      }
    }
    #endregion

    [DllImport("kernel32.dll", EntryPoint = "GetVolumeInformation")]
    private static extern long GetVolumeInformation(
       string PathName,
       StringBuilder VolumeNameBuffer,
       UInt32 VolumeNameSize,
       ref UInt32 VolumeSerialNumber,
       ref UInt32 MaximumComponentLength,
       ref UInt32 FileSystemFlags,
       StringBuilder FileSystemNameBuffer,
       UInt32 FileSystemNameSize
       );

    /// <summary>
    /// isOkay is only ever set to true, so the caller must pass it in as false. Each failure sets
    /// _isCancelled and a status message instead.
    /// </summary>
    public void Save(
      string licenseCode,
      ref bool isOkay,
      ref string status)
    {
      status = String.Empty;

      // Check secret
      string secret = _registry.ReadString(RegistrySetting.SECRET);
      if (secret.Length < 1)
      {
        CreateNewSecret();
        secret = _registry.ReadString(RegistrySetting.SECRET);
      }
      secret = new Code().decode(secret, Code.CODE_ALPHAUPPER_V1);

      string licence = String.Empty;
      // A freshly issued key arrives in the V0 encoding; a key that SendRetrieveTransaction reused
      // from the registry is in V1.
      if (_isNewLicense)
      {
        licence = new Code().decode(licenseCode, Code.CODE_ALPHAUPPER_V0);
      }
      else
      {
        licence = new Code().decode(licenseCode, Code.CODE_ALPHAUPPER_V1);
      }

      // Save non Y2K38 compliant dependent dates in case the new licence is issued before the customer
      // uses this machine with the existing license
      string license = _registry.ReadString(RegistrySetting.LICENSE_KEY);
      if (license.Length > 0)
      {
        license = new Code().decode(license, Code.CODE_ALPHAUPPER_V1);
        DateTime datePreserved = StringToDate(license.Substring(0, 14));
        // Characters 144–157 of the incoming key are its creation date. When a key is already
        // stored, that key's creation date replaces them, so the date carried forward is the older
        // one.
        licence = licence.Substring(0, 144) + DateToString(datePreserved) + licence.Substring(158);
      }

      // Verify the license
      if (licence.Length != LICENSE_LENGTH || secret.Length != 48)
      {
        status = "GaltaTec key cannot be saved;  invalid license code.";
        _isCancelled = true;
      }
      else
      {

        // Verify the license
        string machine = MachineCodeInternalNoMac();
        // The issued key's first 46 characters must equal the machine code, excluding its final
        // "xx".
        if (machine.Length != 48 || licence.Substring(0, 46).CompareTo(machine.Substring(0, 46)) != 0)
        {
          status = "GaltaTec key cannot be saved;  machine code does not match.";
          _isCancelled = true;
        }
        else
        {
          bool pass1 = false;
          string machineSerial = GetVolumeSerial();
          if (licence.Substring(48, 16).CompareTo(machineSerial) == 0)
          {
            pass1 = true;
          }
          if (!pass1)
          {
            status = "GaltaTec key cannot be saved;  key trouble.";
            _isCancelled = true;
          }
          else
          {
            // Try asserting the secret
            if (secret.Substring(16, 16).CompareTo(licence.Substring(160, 16)) != 0)
            {
              CreateNewSecret();
              status = "GaltaTec key cannot be saved;  license was tampered with.";
              _isCancelled = true;
            }
            else
            {
              // Check that the creation date is recent
              DateTime licenseCreated = StringToDate(licence.Substring(144, 14));
              TimeSpan spanDifference = DateTime.UtcNow - licenseCreated;
              // Creation date at 144–157; more than 399 whole days before now rejects the key.
              if (spanDifference.Days > 399)
              {
                status = "GaltaTec key cannot be saved;  the license is too old.";
                _isCancelled = true;
              }
              else
              {
                // The date at 128–141 encodes a duration counted from 1 January of year 1. For
                // example, "00010401000000" gives 90 days (31+28+31); more than 399 is rejected.
                DateTime licenseExpire = StringToDate(licence.Substring(128, 14));
                DateTime licenseBase = DateTime.MinValue;
                spanDifference = licenseExpire - licenseBase;
                if (spanDifference.Days > 399)
                {
                  status = "GaltaTec key cannot be saved;  invalid license duration.";
                  _isCancelled = true;
                }
                else
                {
                  // The expiry is the creation date plus the duration's whole days.
                  DateTime end = licenseCreated;
                  end = end.AddDays(spanDifference.Days);
                  // Lays out the stored key: creation date, "xx", expiry, "yy", the issued key's
                  // first 128 characters, and the secret fragment, 176 characters in all.
                  license =
                    DateToString(licenseCreated) +
                    "xx" +
                    DateToString(end) +
                    "yy" +
                    licence.Substring(0, 128) +
                    secret.Substring(16, 16);
                  _registry.WriteString(RegistrySetting.LICENSE_KEY, new Code().encode(license, Code.CODE_ALPHAUPPER_V1));
                  // Perturb license and secret a little and store
                  UpdateLicenseData(license, secret);
                  status = "GaltaTec key saved okay.";
                  isOkay = true;
                }
              }
            }
          }
        }
      }
    }

    private string GetVariable16(string name)
    {
      // Pads to a fixed 16 characters. A short or missing variable is filled from the hex digits:
      // "PC" gives "PC0123456789abcd", and an unset variable gives "0123456789abcdef".
      string temp = Environment.GetEnvironmentVariable(name) + "0123456789abcdef";
      return temp.Substring(0, 16);
    }
    private string GetVolumeSerial()
    {
      // Stays 16 zeros when SystemDrive is not set.
      string result = "0000000000000000";
      string driveLetter = Environment.GetEnvironmentVariable("SystemDrive");
      if (driveLetter != null && driveLetter.Length > 0)
      {
        UInt32 serNum = 0;
        UInt32 maxCompLen = 0;
        StringBuilder VolLabel = new StringBuilder(256);
        UInt32 VolFlags = 0;
        StringBuilder FSName = new StringBuilder(256);
        string Drive = driveLetter[0] + @":\";
        long ret = GetVolumeInformation(Drive, VolLabel, (UInt32)VolLabel.Capacity, ref serNum, ref maxCompLen, ref VolFlags, FSName, (UInt32)FSName.Capacity);
        // Left-pads the decimal serial to 16 digits, e.g. 1234567890 becomes "0000001234567890". A
        // UInt32 has at most 10 digits, so the value always fits.
        result = result + Convert.ToString(serNum);
        result = result.Substring(result.Length - 16);
      }
      return result;
    }
    public string MachineCode
    {
      get
      {
        string result = String.Empty;
        string serialVolume = GetVolumeSerial();
        // Check secret
        string secret = _registry.ReadString(RegistrySetting.SECRET);
        // Creates a secret if none exists. The 16-character fragment sent here is what Save later
        // expects at the end of the issued key.
        if (secret.Length < 1)
        {
          CreateNewSecret();
          secret = _registry.ReadString(RegistrySetting.SECRET);
        }
        secret = new Code().decode(secret, Code.CODE_ALPHAUPPER_V1);

        // The fragment is taken from positions 16–31, so at least 32 decoded characters are
        // needed; otherwise an empty machine code is returned.
        if (secret.Length >= (48 - 16))
        {
          // Machine code (48) plus serial (16) plus secret fragment (16) gives 80 characters,
          // encoded with V0.
          result = new Code().encode(MachineCodeInternalNoMac() + serialVolume + secret.Substring(16, 16), Code.CODE_ALPHAUPPER_V0);
        }
        return result;
      }
    }
    /// <summary>
    /// Yields 48 characters: the domain and computer name padded to 16 each and lowercased, then
    /// the executable's UTC creation time (14 digits) and "xx".
    /// </summary>
    private string MachineCodeInternalNoMac()
    {
      string result = String.Empty;
      result =
        GetVariable16("userdomain").ToLower() +
        GetVariable16("computername").ToLower();
      // Get file creation date and time
      FileInfo fileBeacon = new FileInfo(Utility.validPath(AppDomain.CurrentDomain.BaseDirectory) + "BeaconBQS.exe");
      DateTime date = new DateTime();
      date = fileBeacon.CreationTimeUtc;
      result = result + DateToString(date) + "xx";
      return result;
    }
  }
}
