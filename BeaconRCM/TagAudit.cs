/*
 * Collects tags judged invalid during an audit. Each tag is added with its recommendation to the
 * inherited list until MAX_ERRORS tags are held.
 */
namespace BeaconRCM
{
		public class TagAudit : Audit
		{
			private System.Collections.ArrayList invalidTags;

			public System.Collections.ArrayList InvalidTags
			{
				get
				{
					return this.invalidTags;
				}
				set
				{
					this.invalidTags=value;
				}
			}

			public TagAudit() 
			{
				this.invalidTags = new System.Collections.ArrayList();
			}
      public void AddInvalidTag(Tag invalidTag, Recommendation recommendation)
      {
				if (this.InvalidTags == null)
				{
					this.InvalidTags = new System.Collections.ArrayList();
				}

				if (this.Recommendations == null)
				{
					this.Recommendations = new System.Collections.ArrayList();
				}

				// At the cap, both the tag and its recommendation are discarded without error, so
				// the 10001st call adds nothing.
				if (this.InvalidTags.Count < MAX_ERRORS)
				{
					this.InvalidTags.Add(invalidTag);
					this.Recommendations.Add(recommendation);
				}
      }
		}
}
