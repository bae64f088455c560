/*
 * Holds one on/off switch per result category for callers to test when choosing which entries to
 * show; Clone copies all nine switches into a new object, so a copy can be changed without
 * affecting the original.
 */
namespace ValteRen.Datasheet_Transformer
{
    public class clsDataPortalFilter
    {
        public bool showall = false;
        public bool showallsuccessful = false;
        public bool showcautions = false;
        public bool showerrors = false;
        public bool shownochanges = false;
        public bool shownoproblems = false;
        public bool shownotconverted = false;
        public bool showoverwrites = false;
        public bool showwarnings = false;

        /// <summary>
        /// Every flag is copied, so the clone starts equal to this filter.
        /// </summary>
        public clsDataPortalFilter Clone()
        {
            clsDataPortalFilter filter = new clsDataPortalFilter();
            filter.showall = showall;
            filter.showallsuccessful = showallsuccessful;
            filter.showcautions = showcautions;
            filter.showerrors = showerrors;
            filter.shownochanges = shownochanges;
            filter.shownoproblems = shownoproblems;
            filter.shownotconverted = shownotconverted;
            filter.showoverwrites = showoverwrites;
            filter.showwarnings = showwarnings;
            return filter;
        }
    }
}
