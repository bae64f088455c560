using System;
using System.Collections;

namespace TagCheckerTool
{
    /// <summary>
    /// Values kept for the whole session: the tags approved so far (Export -> Approved Tags) and
    /// the audit results marked as ignored. One instance per program run.
    /// </summary>
    public class BeaconSystemVaribales
    {
        private static BeaconSystemVaribales beaconSystemVaribales = null;

        private ArrayList allApprovedTagsList = new ArrayList();
        private ArrayList ignoredAuditObjects = new ArrayList();

        private BeaconSystemVaribales()
        {
        }

        public static BeaconSystemVaribales getBeaconSystemVaribales()
        {
            if (beaconSystemVaribales == null)
            {
                beaconSystemVaribales = new BeaconSystemVaribales();
            }
            return beaconSystemVaribales;
        }

        public ArrayList AllApprovedTagsList
        {
            get { return allApprovedTagsList; }
        }

        public ArrayList IgnoredAuditObjects
        {
            get { return ignoredAuditObjects; }
        }
    }
}
