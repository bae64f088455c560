/*
 * Collects strips that failed a check, each paired with a recommendation in the inherited
 * Recommendations list, up to the inherited MAX_ERRORS limit.
 */
using System;

namespace BeaconRCM
{
    public class StripAudit : Audit
    {
        private System.Collections.ArrayList invalidStrips;

        #region Properties

        public System.Collections.ArrayList InvalidStrips
        {
            get { return invalidStrips; }
            set { invalidStrips = value; }
        }

        #endregion

        public StripAudit()
            : base()
        {
            invalidStrips = new System.Collections.ArrayList();
        }

        public void AddInvalidStrip(Strip invalidStrip, Recommendation recommendation)
        {
            if (InvalidStrips == null)
                InvalidStrips = new System.Collections.ArrayList();
            if (Recommendations== null)
                Recommendations = new System.Collections.ArrayList();

            // Both lists grow together, so entries added here keep matching positions. Once the
            // limit is reached, further strips and their recommendations are dropped without
            // notice.
            if (InvalidStrips.Count < MAX_ERRORS)
            {
                InvalidStrips.Add(invalidStrip);
                Recommendations.Add(recommendation);
            }
        }
    }
}
