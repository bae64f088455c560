/*
 * Wraps an array of report definitions in one container object.
 */
namespace ValteRen
{
    public class clsReportList
    {
        public clsReport[] Report;
    }
}
