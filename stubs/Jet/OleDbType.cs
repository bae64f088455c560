// Stand-in for System.Data.OleDb.OleDbType (Windows OLE DB): the parameter types the project names.
namespace Jet
{
    public enum OleDbType
    {
        Double = 5,
        Date = 7,
    }
}
