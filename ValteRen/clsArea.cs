/*
 * Holds one area record: its id and owning plant id (both -1 until set), name, units and a
 * selection flag.
 */
using System.Collections.Generic;

namespace ValteRen
{
    public class clsArea
    {
        public const string primarykey = "plant_area.area_id";

        public bool selected = false;
        public int id = -1;
        public int plant_id = -1;
        public List<clsUnit> units;
        public string name;

        public clsArea() { }
    }
}
