/*
 * Carries a list of plants as a single object.
 */
using System.Collections.Generic;

namespace ValteRen
{
    public class clsPlantAreaUnit
    {
        public List<clsPlant> plants;
    }
}
