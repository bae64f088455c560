/*
 * Collects loop revisions judged invalid during an audit. Each one is added with its
 * recommendation to the inherited list, up to MAX_ERRORS revisions.
 */
namespace BeaconRCM
{
	public class LoopRevisionAudit : Audit
	{
		/// <summary>
		/// A list of loop revisions that have been deemed invalid during the audit
		/// </summary>
		private System.Collections.ArrayList invalidLoopRevisions;

		public System.Collections.ArrayList InvalidLoopRevisions
		{
			get
			{
				return this.invalidLoopRevisions;
			}
			set
			{
				this.invalidLoopRevisions=value;
			}
		}

		public LoopRevisionAudit() 
		{
			this.invalidLoopRevisions = new System.Collections.ArrayList();
		}
    public void AddInvalidLoopRevision(LoopRevision invalidLoopRevision, Recommendation recommendation)
    {
			if (this.invalidLoopRevisions == null)
			{
				this.invalidLoopRevisions = new System.Collections.ArrayList();
			}

			// Past 10000 revisions, both arguments are dropped without error. Recommendations
			// needs no null check here because the base getter creates the list on read.
			if (this.invalidLoopRevisions.Count < MAX_ERRORS)
			{
				this.invalidLoopRevisions.Add(invalidLoopRevision);
				this.Recommendations.Add(recommendation);
			}
    }
		
	}
}
