/*
 * Collects panel revisions found invalid, each with a recommendation that is added to the
 * inherited Recommendations collection. The inherited MAX_ERRORS limit caps how many are kept.
 */
using System;
using System.Data.SqlClient;
using System.Collections;

namespace BeaconRCM
{
	/// <summary>
	/// Summary description for PanelRevisionAudit.
	/// </summary>
	public class PanelRevisionAudit : Audit
	{
        #region Constructors (1) 

        public PanelRevisionAudit()
		{
			invalidPanelRevisions = new ArrayList();
		}

        #endregion Constructors 

        #region Fields (1) 

        private ArrayList  invalidPanelRevisions;

        #endregion Fields 

        #region Methods (1) 

        public void AddInvalidPanelRevision( PanelRevision invalidPanelRevision, Recommendation recommendation )
		{
			// The setter can assign null, so the list is recreated here before anything is added
			// to it.
			if( invalidPanelRevisions == null )
			{
				invalidPanelRevisions = new ArrayList();
			}
			// Once the cap is reached, later calls drop both the revision and its recommendation,
			// so the two collections keep the same length.
			if( invalidPanelRevisions.Count < MAX_ERRORS )
			{
				invalidPanelRevisions.Add( invalidPanelRevision );

				Recommendations.Add( recommendation );
			}
		}

        #endregion Methods 

        #region Accessors (1) 

        // Arraylist of PanelRevision
		public ArrayList InvalidPanelRevisions
		{
			get
			{
				return invalidPanelRevisions;
			}
			set
			{
				invalidPanelRevisions = value;
			}
		}

		

        #endregion Accessors 
	}

}
