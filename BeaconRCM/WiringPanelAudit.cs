/*
 * Collects wiring panels judged invalid during an audit. Each panel is added with its
 * recommendation to the inherited list, up to MAX_ERRORS panels.
 */
namespace BeaconRCM
{
	public class WiringPanelAudit : Audit
	{
		private System.Collections.ArrayList invalidPanels;
		public System.Collections.ArrayList InvalidPanels
		{
			get
			{
				return this.invalidPanels;
			}
			set
			{
				this.invalidPanels=value;
			}
		}

		public WiringPanelAudit() 
		{
			this.invalidPanels = new System.Collections.ArrayList();
		}
    public void AddInvalidPanel(WiringPanel invalidPanel, Recommendation recommendation)
    {
			if (this.InvalidPanels == null)
			{
				this.InvalidPanels = new System.Collections.ArrayList();
			}

			if (this.Recommendations == null)
			{
				this.Recommendations = new System.Collections.ArrayList();
			}

			// Once 10000 panels are held, further calls drop both arguments. The InvalidPanels
			// null check above re-creates the list if the setter stored null.
			if (this.InvalidPanels.Count < MAX_ERRORS)
			{
				this.InvalidPanels.Add(invalidPanel);
				this.Recommendations.Add(recommendation);
			}

    }

	}
}
