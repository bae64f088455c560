/*
 * Collects strip revisions found invalid, each with a recommendation that is added to the
 * inherited Recommendations collection. The inherited MAX_ERRORS limit caps how many are kept.
 */
using System;
using System.Data.SqlClient;
using System.Collections;

namespace BeaconRCM
{
	/// <summary>
	/// Summary description for StripRevisionAudit.
	/// </summary>
	public class StripRevisionAudit : Audit
	{
		#region Fields

		private ArrayList invalidStripRevisions;

		#endregion Fields

		#region Constructors

		public StripRevisionAudit()
		{
			invalidStripRevisions = new ArrayList();
		}

		#endregion Constructors

		#region Accessors

		// Arraylist of StripRevision
		public ArrayList InvalidStripRevisions
		{
			get
			{
				return invalidStripRevisions;
			}
			set
			{
				invalidStripRevisions = value;
			}
		}

	

		#endregion Accessors

		#region Methods

		public void AddInvalidStripRevision( StripRevision invalidStripRevision, Recommendation recommendation )
		{
			// The setter can assign null, so the list is recreated before adding.
			if( invalidStripRevisions == null )
			{
				invalidStripRevisions = new ArrayList();
			}
			// Past the cap, both the revision and its recommendation are dropped, so the two
			// collections stay the same length.
			if( invalidStripRevisions.Count < MAX_ERRORS )
			{
				invalidStripRevisions.Add( invalidStripRevision );

				Recommendations.Add( recommendation );
			}
		}

		#endregion Methods
	}

}
