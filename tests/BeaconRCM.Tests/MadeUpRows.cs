using System;
using System.Data.OracleClient;

namespace BeaconRCM
{
    /// <summary>
    /// Rows the database tests make up in RCM and MELRADEX: statements whose values bind to :p0, :p1 ...
    /// in order, and a MELRADEX plant/area/unit with its naming conventions. TagCheckerTool.Tests links
    /// this file too.
    /// </summary>
    internal static class MadeUpRows
    {
        /// <summary>The source of the made-up ids; seeded apart, so that test runs started at once pick apart too.</summary>
        public static readonly Random Numbers = new Random(Guid.NewGuid().GetHashCode());

        public static void Run(OracleConnection connection, string sql, params object[] values)
        {
            using (OracleCommand command = Command(connection, sql, values))
                command.ExecuteNonQuery();
        }

        public static object Scalar(OracleConnection connection, string sql, params object[] values)
        {
            using (OracleCommand command = Command(connection, sql, values))
                return command.ExecuteScalar();
        }

        public static int CountRcm(string sql, params object[] values)
        {
            return Convert.ToInt32(Scalar(DatabaseUtility.ConnectToRCM(), sql, values));
        }

        public static OracleCommand Command(OracleConnection connection, string sql, object[] values)
        {
            OracleCommand command = new OracleCommand(sql, connection);
            for (int i = 0; i < values.Length; i++)
                command.Parameters.AddWithValue("p" + i, values[i]);
            return command;
        }

        /// <summary>A MELRADEX plant, area and unit, all with this id.</summary>
        public static void PlantUnit(int id, string plantName, string areaName, string unitNumber, string unitName)
        {
            OracleConnection melradex = DatabaseUtility.ConnectToMELRADEX();
            Run(melradex, "INSERT INTO plant (plant_id, plant_name) VALUES (:p0, :p1)", id, plantName);
            Run(melradex, "INSERT INTO plant_area (area_id, plant_id, area_name) VALUES (:p0, :p0, :p1)", id, areaName);
            Run(melradex, "INSERT INTO plant_area_unit (unit_id, area_id, plant_id, unit_num, unit_name) VALUES (:p0, :p0, :p0, :p1, :p2)",
                id, unitNumber, unitName);
        }

        /// <summary>One name component of the unit's names of this convention type (attribute id unit id * 100 + seq).</summary>
        public static void Convention(int unitId, int typeId, int seq, string attribute, string template, string prefix, int size)
        {
            OracleConnection melradex = DatabaseUtility.ConnectToMELRADEX();
            int attributeId = unitId * 100 + seq;
            Run(melradex, "INSERT INTO tag_convention_attributes (tag_conv_attr_id, tag_conv_type_id, tag_conv_attr_name, tag_conv_template, attr_len_min) VALUES (:p0, :p1, :p2, :p3, 1)",
                attributeId, typeId, attribute, template);
            Run(melradex, "INSERT INTO unit_tag_convention (unit_id, tag_conv_type_id, tag_conv_attr_id, seq_num, func_parm2, unit_preffix) VALUES (:p0, :p1, :p2, :p3, :p4, :p5)",
                unitId, typeId, attributeId, seq, size, prefix);
        }

        /// <summary>Removes the plant of PlantUnit with its units, the unit's conventions and the convention types numbered from the unit's id.</summary>
        public static void RemoveUnit(int id)
        {
            OracleConnection melradex = DatabaseUtility.ConnectToMELRADEX();
            Run(melradex, "DELETE FROM tag_convention_attributes WHERE tag_conv_attr_id IN (SELECT tag_conv_attr_id FROM unit_tag_convention WHERE unit_id = :p0)", id);
            Run(melradex, "DELETE FROM unit_tag_convention WHERE unit_id = :p0", id);
            Run(melradex, "DELETE FROM tag_convention_type WHERE tag_conv_type_id BETWEEN :p0 AND :p1", id, id + 1);
            Run(melradex, "DELETE FROM plant_area_unit WHERE plant_id = :p0", id);
            Run(melradex, "DELETE FROM plant_area WHERE area_id = :p0", id);
            Run(melradex, "DELETE FROM plant WHERE plant_id = :p0", id);
        }

        /// <summary>Adds the RCM equipment code unless it is there; true where it was added (for the test to remove).</summary>
        public static bool EquipmentCode(string code, CodeType type)
        {
            if (CountRcm("SELECT COUNT(*) FROM equipment_code WHERE equipment_code = :p0 AND code_type = :p1", code, (int)type) > 0)
                return false;
            Run(DatabaseUtility.ConnectToRCM(), "INSERT INTO equipment_code (equipment_code, description, code_type) VALUES (:p0, 'test code', :p1)", code, (int)type);
            return true;
        }

        /// <summary>A loop of the unit, its name components as the Loop Reservation page fills them.</summary>
        public static Loop NewLoop(Unit unit, string areaName, string measuredVar, string number)
        {
            Loop loop = new Loop();
            loop.Unit = unit;
            loop.PlantName = unit.PlantName;
            loop.UnitName = unit.UnitName;
            loop.UnitNumber = unit.UnitNumber;
            loop.AreaName = areaName;
            loop.LoopMeasuredVar = measuredVar;
            loop.LoopNumber = number;
            return loop;
        }
    }
}
