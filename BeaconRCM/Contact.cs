/*
 * Holds one contact's details as plain settable values with no checks on any of them. The string
 * fields start as null and ID starts at zero until a caller sets them.
 */
namespace BeaconRCM
{
    public class Contact
    {
        private int id;
        private string name = null;
        private string phoneNumber = null;
        private string email = null;
        private string position = null;
        private string comment = null;

        #region Properties

        /// <summary>
        /// Setting any property only stores the value, so a phone number or email in any form is
        /// accepted as given.
        /// </summary>
        public int ID
        {
            get { return id; }
            set { id = value; }
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public string PhoneNumber
        {
            get { return phoneNumber; }
            set { phoneNumber = value; }
        }

        public string Email
        {
            get { return email; }
            set { email = value; }
        }

        public string Position
        {
            get { return position; }
            set { position = value; }
        }

        public string Comment
        {
            get { return comment; }
            set { comment = value; }
        }
        #endregion
    }
}
