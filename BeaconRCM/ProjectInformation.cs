/*
 * Plain data holder for one project: its dates, names, identifiers, comment and contact list.
 * Public constants sit alongside as shared values. No member checks or converts what it stores,
 * and ToString returns the project name, so string conversion shows that name.
 */
using System;
using System.Collections;


namespace BeaconRCM
{
	/// <summary>
	/// Summary description for ProjectInformation.
	/// </summary>
	public class ProjectInformation
	{
        #region Constructors (1) 

        public ProjectInformation()
        {
        }

        #endregion Constructors 

        #region Fields (14) 

        /// <summary>
        /// Sentinel id of -1 for the all-projects choice, kept apart from real ids, with
        /// ALL_PROJECTS as its text.
        /// </summary>
        public const int ALL_PROJECTS_ID = -1;
        public const string ALL_PROJECTS = "All Projects";
        public const string PROJECT_NUMBER_ZALDAVIO = "UDF_C22";

        /// <summary>
        /// Initialised at declaration so a new object has an empty, non-null list, though the
        /// setter can still assign null.
        /// </summary>
        private ArrayList   contactList = new ArrayList();
        /// <summary>
        /// The date fields hold DateTime.MinValue until set, since the constructor assigns nothing.
        /// </summary>
        private DateTime asBuiltDate;

        private DateTime closureDate;

        private string comment;

        private DateTime constructionDate;

        private DateTime creationDate;

        private DateTime engineeringEndDate;

        /// <summary>
        /// Zero until set, as are the other int fields.
        /// </summary>
        private int id;

        private string longName;

        private string projectName;

        private int melradexProjectID;

        #endregion Fields 

        #region Methods (1) 

        /// <summary>
        /// Returns null when ProjectName has never been set.
        /// </summary>
        public override string ToString()
        {
            return ProjectName;
        }

        #endregion Methods 

        #region Accessors (11) 

        public DateTime AsBuiltDate
        {
            get { return asBuiltDate; }
            set { asBuiltDate = value; }
        }

        public DateTime ClosureDate
        {
            get { return closureDate; }
            set { closureDate = value; }
        }

        public string Comment
        {
            get { return comment; }
            set { comment = value; }
        }

        public DateTime ConstructionDate
        {
            get { return constructionDate; }
            set { constructionDate = value; }
        }

        public DateTime CreationDate
        {
            get { return creationDate; }
            set { creationDate = value; }
        }

        public ArrayList ContactList
        {
            get
            {
                return contactList;
            }
            set
            {
                contactList = value;
            }
        }

        public DateTime EngineeringEndDate
        {
            get { return engineeringEndDate; }
            set { engineeringEndDate = value; }
        }

        /// <summary>
        /// Primary key for Project table
        /// </summary>
        public int ID
        {
            get { return id; }
            set { id = value; }
        }

        public string LongName
        {
            get { return longName; }
            set { longName = value; }
        }

        public string ProjectName
        {
            get { return projectName; }
            set { projectName = value; }
        }


        /// <summary>
        /// MELRADEXProjectID
        /// </summary>
        public int MELRADEXProjectID
        {
            get { return melradexProjectID; }
            set { melradexProjectID = value; }
        }

        #endregion Accessors 
	}
}
