/*
 * Holds a user's account details and turns a password into a hash string with HashPassword. The
 * properties store and return their fields unchanged, with no checks.
 */
using System;
using System.Text;
using System.Security.Cryptography;
using System.Data;

namespace BeaconRCM
{
    public class User
    {
        private int id;
        private string userName = null;
        /// <summary>
        /// password is stored as given, and nothing here hashes it when it is set.
        /// </summary>
        private string password = null;
        private string firstName = null;
        private string lastName = null;
        private string email = null;
        private int group;
        /// <summary>
        /// spiusername is an int, and the MELRADEXUserName property exposes it as an int, not as
        /// text.
        /// </summary>
        private int spiusername;
        private int spiid;
        private string inusername = null;
        private string inusernote = null;

        public static bool Verify(string inUserName, string inPassword)
        {
            string strEncryptedPassword = HashPassword(inPassword);
            throw new Exception("Not Implemented Yet!");
        }

        /// <summary>
        /// Hashes the ASCII bytes of the password with MD5 and returns the 16-byte digest as 32
        /// uppercase hex digits. BitConverter gives pairs such as "0A-1B-..." and the dashes are
        /// then removed. Characters outside ASCII are encoded as '?' before hashing, and a null
        /// password throws.
        /// </summary>
        public static string HashPassword(string pass)
        {
            MD5CryptoServiceProvider md5Hasher = new MD5CryptoServiceProvider();

            byte[] passBytes = System.Text.Encoding.ASCII.GetBytes(pass);
            passBytes = md5Hasher.ComputeHash(passBytes);

            return BitConverter.ToString(passBytes).Replace("-", "");
        }

        #region Properties

        public int ID
        {
            get { return id; }
            set { id = value; }
        }

        public string Username
        {
            get { return userName; }
            set { userName = value; }
        }

        public string Password
        {
            get { return password; }
            set { password = value; }
        }

        public string FirstName
        {
            get { return firstName; }
            set { firstName = value; }
        }

        public string LastName
        {
            get { return lastName; }
            set { lastName = value; }
        }

        public string Email
        {
            get { return email; }
            set { email = value; }
        }

        public int Group
        {
            get { return group; }
            set { group = value; }
        }

        public int MELRADEXUserName
        {
            get { return spiusername; }
            set { spiusername = value; }
        }

        /// <summary>
        /// MELRADEXId reads and writes the spiid field.
        /// </summary>
        public int MELRADEXId
        {
            get { return spiid; }
            set { spiid = value; }
        }

        public string InUserName
        {
            get { return inusername; }
            set { inusername = value; }
        }

        public string InUserNote
        {
            get { return inusernote; }
            set { inusernote = value; }
        }
        #endregion
    }
}
