// AppConfig: the program's settings file (Beacon.exe.config, beside the program in the working
// directory, as frmMain checks it), written here from its callers in ConfigurationUtility:
// the <appSettings> <add key="..." value="..."/> entries are read by GetValue and written by SetValue.
using System;
using System.IO;
using System.Xml;

namespace BeaconRCM
{
    public class AppConfig
    {
        /// <summary>
        /// Has a single member, Local, which is also ConfigType's default; nothing in this class
        /// reads ConfigType.
        /// </summary>
        public enum LocalOrRemote
        {
            Local
        }

        public const string FILE_NAME = "Beacon.exe.config";

        public LocalOrRemote ConfigType = LocalOrRemote.Local;

        /// <summary>
        /// Re-reads the file on every call. A missing file, a missing key or an add element without
        /// a value attribute all yield an empty string.
        /// </summary>
        public string GetValue(string key)
        {
            XmlElement entry = FindEntry(Load(), key);
            return entry == null ? "" : entry.GetAttribute("value");
        }

        /// <summary>
        /// When several add elements share the key, only the first one found is changed. A missing
        /// appSettings section or a missing file is created, and the whole document is written back
        /// to FILE_NAME.
        /// </summary>
        public void SetValue(string key, string value)
        {
            XmlDocument document = Load();
            XmlElement entry = FindEntry(document, key);
            if (entry == null)
            {
                XmlElement settings = (XmlElement)document.DocumentElement.SelectSingleNode("appSettings");
                if (settings == null)
                    settings = (XmlElement)document.DocumentElement.AppendChild(document.CreateElement("appSettings"));
                entry = (XmlElement)settings.AppendChild(document.CreateElement("add"));
                entry.SetAttribute("key", key);
            }
            entry.SetAttribute("value", value);
            document.Save(FILE_NAME);
        }

        /// <summary>
        /// A missing file gives an in-memory document with a bare configuration root; that document
        /// reaches disk only when SetValue saves it.
        /// </summary>
        private static XmlDocument Load()
        {
            XmlDocument document = new XmlDocument();
            if (File.Exists(FILE_NAME))
                document.Load(FILE_NAME);
            else
                document.AppendChild(document.CreateElement("configuration"));
            return document;
        }

        private static XmlElement FindEntry(XmlDocument document, string key)
        {
            // Key comparison is exact and case-sensitive, and the first match in document order
            // wins, across every appSettings section.
            foreach (XmlElement entry in document.DocumentElement.SelectNodes("appSettings/add"))
                if (entry.GetAttribute("key") == key)
                    return entry;
            return null;
        }
    }
}
