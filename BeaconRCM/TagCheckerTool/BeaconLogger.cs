using BeaconRCM;
using System;
using System.IO;
using System.Text;

namespace TagCheckerTool
{
    public class BeaconLogger
    {
        public static bool encrypted = false;
        private static FileStream _stream = null;
        private static StreamWriter _writer = null;
        private static string _logFile = "BeaconLog.log";
        private static string _logPath = @".\";
        private static string _sourceName = "";

        private BeaconLogger()
        {
        }

        ~BeaconLogger()
        {
            CleanUp();
        }

        private static void CleanUp()
        {
            if (_writer != null)
            {
                _writer.Close();
                _writer = null;
            }
            if (_stream != null)
            {
                _stream.Close();
                _stream = null;
            }
        }

        public static void post(string message)
        {
            string datestamp = System.DateTime.Now.ToString("yyyy-MM-dd-HH:mm:ss");
            post(message, true, datestamp, null, null, null, null, null);
        }

        /// <summary>
        /// Post a message to the event log.
        /// </summary>
        /// <param name="message">The message to put into the log.</param>
        /// <param name="newline">Whether or not the message should create an empty line at the end. Defautl is true.</param>
        /// <param name="datestamp">A datestamp to prepend to the message. If null or empty, will NOT prepend a datestamp.</param>
        /// <param name="folderpath">The list of folders in which to place the log file.</param>
        /// <param name="filename">The name of the file</param>
        /// <param name="encoding">what type of encoding to use</param>
        /// <param name="initializationvector">what initialization vector to use if encrypting or decrypting</param>
        /// <param name="key">what key to use if encrypting or decrypting</param>
        public static void post(string message, bool newline, string datestamp, string folderpath, string filename, System.Text.Encoding encoding, string initializationvector, string key)
        {
            if (string.IsNullOrEmpty(folderpath))
            {
                folderpath = LogPath;
            }


            if (string.IsNullOrEmpty(filename))
            {
                filename = LogFile;
            }


            string filePath = System.IO.Path.Combine(folderpath, filename);
            if (string.IsNullOrEmpty(filePath))
            {
                return;
            }

            if (_sourceName.Length != 0)
            {
                message = _sourceName + " " + message;
            }

            if (!string.IsNullOrEmpty(datestamp))
            {
                message = datestamp + " " + message;
            }

            if (newline)
            {
                message = message + System.Environment.NewLine;
            }
            try
            {
                string text = "";
                try
                {
                    text = Krypto.DecryptFile(filePath, encoding, initializationvector, key);// first decrypt what is already there
                }
                catch (Exception e)
                {
                    ;
                }
                text = text + message;// and combine with teh new message
                if (encrypted)
                {
                    Krypto.EncryptToFile(text, filePath, encoding, initializationvector, key);
                }
                else
                {
                    if (encoding == null)
                    {
                        File.WriteAllText(filePath, text);// will be unencrypted
                    }
                    else
                    {
                        File.WriteAllText(filePath, text, encoding);// will be unencrypted
                    }
                }
            }
            catch (Exception e)
            {
                string message_1 = e.Message;
            }
        }

        public static string validPath(string path)
        {
            string location = path;
            if (location.Substring(location.Length - 1) != @"\")
                location += @"\";
            return location;
        }

        #region properties
        public static string LogFile
        {
            get { return _logFile; }

            set
            {
                _logFile = value;
                CleanUp();
            }
        }

        public static string LogPath
        {
            get { return _logPath; }

            set
            {
                _logPath = value;
                CleanUp();
            }
        }

        public static string SourceName
        {
            get { return _sourceName; }

            set { _sourceName = value; }
        }
        #endregion

    }
}
