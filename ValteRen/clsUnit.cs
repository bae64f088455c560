/*
 * Represents a plant unit with its plant and area identity and loads all such units from the
 * database. DepthFirstUnits builds one query joining plant, area and unit tables, optionally
 * limited to an engineering project's scope. It runs the query on Oracle or SQL Server and hands
 * the reader to DepthFirstAdd, which turns each row into a clsUnit. The query orders rows by plant
 * name, area name and unit number, so the list runs plant by plant, then area by area within each
 * plant.
 */
using System.Web;
using System.Xml.Serialization;
using System.Data.OracleClient;
using System.Data.Common;
using System.Data.SqlClient;
using BeaconRCM;
using System.Collections.Generic;

namespace ValteRen
{
    public class clsUnit
    {
        public const string primarykey = "plant_area_unit.unit_id";
        public int nPlantID = -1;                                      // Plant.Plant_ID
        public int nAreaID = -1;                                        // PLANT_AREA.Area_ID
        public int nID = -1;                                        // PLANT_AREA_UNIT.Unit_ID
        public string sPlantName;                                       // PLANT.Plant_Name
        public string sAreaName;                                        // PLANT_AREA.AREA_NAME
        public string sID;                                        // PLANT_AREA_UNIT.Unit_ID
        public string sName;                                        // PLANT_AREA_UNIT.UNIT_NAME
        public string sNumber;                                      // PLANT_AREA_UNIT.UNIT_NUM
        public bool selected = false;
        /// <summary>
        /// A new unit has id -1 in both numeric and string form and an empty name.
        /// </summary>
        public clsUnit()
        {
            nID = -1;
            sID = "-1";
            sName = "";
        }

        public clsUnit Clone()
        {
            clsUnit newun = new clsUnit();
            newun.nPlantID = nPlantID;
            newun.nAreaID = nAreaID;
            newun.nID = nID;
            newun.sPlantName = sPlantName;
            newun.sAreaName = sAreaName;
            newun.sName = sName;
            newun.sNumber = sNumber;
            return newun;
        }

        /// <summary>
        /// A null list gives null and an empty list gives a new empty list; each unit is copied
        /// through Clone.
        /// </summary>
        public static List<clsUnit> CloneList(List<clsUnit> units)
        {
            if (units == null)
                return null;
            List<clsUnit> clone = new List<clsUnit>();
            foreach (clsUnit unit in units)
                clone.Add(unit.Clone());
            return clone;
        }

        /// <summary>
        /// Returns null for a connection that is neither Oracle nor SQL Server. A project above 1
        /// joins engineering_scope_level and keeps only units at scope level 2 for that project,
        /// while 1 or less lists units from every project.
        /// </summary>
        public static List<clsUnit> DepthFirstUnits(DbConnection con, int project)
        {
            List<clsUnit> units = new List<clsUnit>();
            string selectstr = "";
            // Drops rows whose plant name, area name or unit number is null or a single space, and
            // plants named DEFAULT in any letter case.
            selectstr = "select plant.plant_id, plant_area.area_id, plant_area_unit.unit_id, plant.plant_name, plant_area.area_name, plant_area_unit.unit_num, plant_area_unit.unit_name from plant, plant_area, plant_area_unit" + (project > 1 ? ", engineering_scope_level" : "") + " where plant.plant_id = plant_area.plant_id and plant.plant_id = plant_area_unit.plant_id and plant_area.area_id = plant_area_unit.area_id and plant_name is not null and plant_name not like ' ' and area_name is not null and area_name not like ' ' and unit_num is not null and unit_num not like ' '" + (project > 1 ? " and engineering_scope_level.eng_proj_id = " + project.ToString() + " and engineering_scope_level.unit_id = plant_area_unit.unit_id and engineering_scope_level.scope_level = 2" : "") + " and upper(plant_name) <> 'DEFAULT' order by plant_name, area_name, unit_num";
            if(con is OracleConnection)
            {
                // The using block disposes the reader after DepthFirstAdd has read every row.
                using (OracleDataReader unitsdata = BeaconRCM.DatabaseUtility.ExecuteQuery(selectstr, (OracleConnection)con))
                    DepthFirstAdd(unitsdata, units);
            }
            else if (con is SqlConnection)
            {
                using (SqlDataReader unitsdata = BeaconRCM.DatabaseUtility.ExecuteQuery_SqlServer(selectstr, (SqlConnection)con))
                    DepthFirstAdd(unitsdata, units);
            }
            else
                return null;
            return units;
        }

        /// <summary>
        /// Any other reader type adds nothing. Each row is read with the helper set for its
        /// provider and appended in query order.
        /// </summary>
        private static void DepthFirstAdd(DbDataReader unitsdata, List<clsUnit> units)
        {
            if (!(unitsdata is OracleDataReader) && !(unitsdata is SqlDataReader))
                return;
            while (unitsdata.Read())
            {
                clsUnit unit = new clsUnit();
                if (unitsdata is OracleDataReader)
                {
                    unit.nPlantID = DatabaseUtility.DbInt((OracleDataReader)unitsdata, "plant_id");
                    unit.nAreaID = DatabaseUtility.DbInt((OracleDataReader)unitsdata, "area_id");
                    unit.nID = DatabaseUtility.DbInt((OracleDataReader)unitsdata, "unit_id");
                    unit.sPlantName = DatabaseUtility.DbString((OracleDataReader)unitsdata, "plant_name");
                    unit.sAreaName = DatabaseUtility.DbString((OracleDataReader)unitsdata, "area_name");
                    unit.sNumber = DatabaseUtility.DbString((OracleDataReader)unitsdata, "unit_num");
                    unit.sName = DatabaseUtility.DbString((OracleDataReader)unitsdata, "unit_name");
                }
                else if (unitsdata is SqlDataReader)
                {
                    unit.nPlantID = DatabaseUtility.DbInt_SqlServer((SqlDataReader)unitsdata, "plant_id");
                    unit.nAreaID = DatabaseUtility.DbInt_SqlServer((SqlDataReader)unitsdata, "area_id");
                    unit.nID = DatabaseUtility.DbInt_SqlServer((SqlDataReader)unitsdata, "unit_id");
                    unit.sPlantName = DatabaseUtility.DbString_SqlServer((SqlDataReader)unitsdata, "plant_name");
                    unit.sAreaName = DatabaseUtility.DbString_SqlServer((SqlDataReader)unitsdata, "area_name");
                    unit.sNumber = DatabaseUtility.DbString_SqlServer((SqlDataReader)unitsdata, "unit_num");
                    unit.sName = DatabaseUtility.DbString_SqlServer((SqlDataReader)unitsdata, "unit_name");
                }
                units.Add(unit);
            }
        }
	}
}
