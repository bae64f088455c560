/*
 * Holds the data of one panel revision: its own ID, the owning panel's ID, a MELRADEX panel ID, a
 * revision number and description, four dates, a comment, user IDs, the last edit time and editor,
 * and a deleted flag. Every property stores and returns its field unchanged, with no checks. The
 * object is a plain carrier that other code fills and reads.
 */
using System;

namespace BeaconRCM
{
    public class PanelRevision
    {
        private int revisionID;
        private int panelID;
        private int melradexPanelID;
        /// <summary>
        /// Kept exactly as set; unlike TagRevision.RevisionNumber, the getter here does not
        /// uppercase it.
        /// </summary>
        private string revisionNumber = null;
        private string revisionDescription = null;
        /// <summary>
        /// The four dates are value types, so an unset date reads as DateTime.MinValue rather than
        /// null.
        /// </summary>
        private System.DateTime revisionDate;
        private System.DateTime approvedDate;
        private System.DateTime forecastDate;
        /// <summary>
        /// construtionDate backs the ConstructionDate property.
        /// </summary>
        private System.DateTime construtionDate;
        private string comment = null;
        /// <summary>
        /// melradexUserID and userID are separate integer IDs stored side by side, and nothing here
        /// links them.
        /// </summary>
        private int melradexUserID;
        private int userID;
        private System.DateTime lastEdit;
        private int lastEditUserID;
        /// <summary>
        /// Deleted starts false, and setting it only changes this flag.
        /// </summary>
        private bool deleted = false;
        private string melraDexUserName = null;

        #region Properties

        public int RevisionID
        {
            get { return revisionID; }
            set { revisionID = value; }
        }

        public int PanelID
        {
            get { return panelID; }
            set { panelID = value; }
        }

        public int MELRADEXPanelID
        {
            get { return melradexPanelID; }
            set { melradexPanelID = value; }
        }

        public string RevisionNumber
        {
            get { return revisionNumber; }
            set { revisionNumber = value; }
        }

        public string RevisionDescription
        {
            get { return revisionDescription; }
            set { revisionDescription = value; }
        }

        public System.DateTime RevisionDate
        {
            get { return revisionDate; }
            set { revisionDate = value; }
        }

        public System.DateTime ApprovedDate
        {
            get { return approvedDate; }
            set { approvedDate = value; }
        }

        public System.DateTime ForecastDate
        {
            get { return forecastDate; }
            set { forecastDate = value; }
        }

        public System.DateTime ConstructionDate
        {
            get { return construtionDate; }
            set { construtionDate = value; }
        }

        public string Comment
        {
            get { return comment; }
            set { comment = value; }
        }

        public int MELRADEXUserID
        {
            get { return melradexUserID; }
            set { melradexUserID = value; }
        }

        public int UserID
        {
            get { return userID; }
            set { userID = value; }
        }

        public System.DateTime LastEdit
        {
            get { return lastEdit; }
            set { lastEdit = value; }
        }

        public int LastEditUserID
        {
            get { return lastEditUserID; }
            set { lastEditUserID = value; }
        }

        public bool Deleted
        {
            get { return deleted; }
            set { deleted = value; }
        }

        public string MELRADEXUserName
        {
            get { return melraDexUserName; }
            set { melraDexUserName = value; }
        }
        #endregion
        public WiringPanel GetWiringPanel()
        {
            throw new Exception("PanelRevision::GetWiringPanel() - not implemented.");
        }
    }
}
