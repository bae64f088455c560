/*
 * Collects loops judged invalid during an audit. Each loop is added together with its
 * recommendation in the inherited list, so both sit at the same index as long as nothing else
 * changes either list.
 */
namespace BeaconRCM
{
	public class LoopAudit : BeaconRCM.Audit
	{
		/// <summary>
		/// A list of loops that have been deemed invalid during the audit
		/// </summary>
		private System.Collections.ArrayList invalidLoops;

		public System.Collections.ArrayList InvalidLoops
		{
			get
			{
				return this.invalidLoops;
			}
			set
			{
				this.invalidLoops=value;
			}
		}

		public LoopAudit() 
		{
			this.invalidLoops = new System.Collections.ArrayList();
		}
    public void AddInvalidLoop(Loop invalidLoop, Recommendation recommendation)
    {
			if (this.InvalidLoops == null)
			{
				this.InvalidLoops = new System.Collections.ArrayList();
			}

			if (this.Recommendations == null)
			{
				this.Recommendations = new System.Collections.ArrayList();
			}

			// The cap counts loops only. Once 10000 loops are held, both the loop and its
			// recommendation are dropped without error, which keeps the two lists the same length.
			if (this.InvalidLoops.Count < MAX_ERRORS)
			{
				this.InvalidLoops.Add(invalidLoop);
				this.Recommendations.Add(recommendation);
			}

    }

	}
}
