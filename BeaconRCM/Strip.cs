using System;

namespace BeaconRCM
{
	/// <summary>
	/// Summary description for Strip.
	/// </summary>
	public class Strip : IComparable
	{
		#region Fields

		private int stripID;
		private string stripName;

        private string category;

        private int melradexStripID;
        private int panelID;
        private string project;

        private DateTime approvedDate;
        private DateTime forecastedImplementation;
        private string comment;
        private int userID;
        private DateTime lastEdit;
        private int lastEditUserID;
        private int ignoreAudit;
        private short deletedState;
        private DateTime lastAudit;
        private string melraDexUserName;
		#endregion Fields

		#region Constructors

		public Strip()
		{
		}

		#endregion Constructors

		#region Methods


		public override bool Equals(object obj)
		{
			// A null or non-Strip obj is not equal; names are compared as strings, nulls allowed.
			// No GetHashCode override is shown to match this Equals.
			Strip strip = obj as Strip;
			if (strip == null)
				return false;
			return string.Equals(this.StripName, strip.StripName);
		}


		public void Copy( Strip source )
		{
		}

        public int CompareTo(object obj)
        {
            // A null argument sorts first.
            if (obj == null)
                return -1;

            Strip strip = (Strip)obj;

            // Ordering is by StripName with culture-sensitive comparison. A null StripName on this
            // instance throws.
            return this.StripName.CompareTo(strip.StripName);
        }



		#endregion Methods



		#region Accessors

		/// <summary>
		/// Primary key field from Strip table.
		/// </summary>
		public int StripID
		{
			get
			{
				return stripID;
			}
			set
			{
				stripID = value;
			}
		}


		public string StripName
		{
			get
			{
				return stripName;
			}
			set
			{
				stripName = value;
			}
		}

        // Moved out of Panel table.  PID Drawing Report only shows last IFC strip
        // Previously in Panel table, we only selected the last IFC panel and therefore it's category, vane vs discrete
        public string Category
        {
            get
            {
                return category;
            }
            set
            {
                category = value;
            }
        }

		public int MELRADEXStripID
		{
			get
			{
				return melradexStripID;
			}
			set
			{
				melradexStripID = value;
			}
		}


        public int PanelID
        {
            get
            {
                return panelID;
            }
            set
            {
                panelID = value;
            }
        }


        public string Project
        {
            get
            {
                return project;
            }
            set
            {
                project = value;
            }

        }




		public DateTime ApprovedDate
		{
			get
			{
				return approvedDate;
			}
			set
			{
				approvedDate = value;
			}
		}

		public DateTime ForecastedImplementation
		{
			get
			{
				return forecastedImplementation;
			}
			set
			{
				forecastedImplementation = value;
			}
		}

		public string Comment
		{
			get
			{
				return comment;
			}
			set
			{
              comment = value;
			}
		}

		public int UserID
		{
			get
			{
				return userID;
			}
			set
			{
				userID = value;
			}
		}

		public DateTime LastEdit
		{
			get
			{
				return lastEdit;
			}
			set
			{
				lastEdit = value;
			}
		}

		public int LastEditUserID
		{
			get
			{
				return lastEditUserID;
			}
			set
			{
				lastEditUserID = value;
			}
		}

		public int IgnoreAudit
		{
			get
			{
				return ignoreAudit;
			}
			set
			{
				ignoreAudit = value;
			}
		}

		public short DeletedState
		{
			get
			{
				return deletedState;
			}
			set
			{
				deletedState = value;
			}
		}


		/// <summary> New RCM audit </summary>
		public DateTime LastAudit
		{
			get
			{
				return lastAudit;
			}
			set
			{
				lastAudit = value;
			}
		}



        /// <summary>
        /// MELRADEX User Name
        /// </summary>
        public string MELRADEXUserName
        {
            get
            {
                return melraDexUserName;
            }
            set
            {
                melraDexUserName = value;
            }
        }




		#endregion Accessors



    }
}
