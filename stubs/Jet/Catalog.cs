// Stand-in for ADOX (Microsoft ADO Ext. for DDL and Security, a Windows COM library): Catalog.Create
// makes the empty Access database, here an empty SQLite file at the connection string's Data Source.
using System.IO;
using System.Runtime.InteropServices;
using Jet;

namespace ADOX
{
    public class Catalog
    {
        public object Create(string connectString)
        {
            string path = new OleDbConnectionStringBuilder(connectString).DataSource;
            if (File.Exists(path))
            {
                throw new COMException("Database already exists.", unchecked((int)0x80040E14));
            }
            using (OleDbConnection.OpenSqlite(path, false))
            {
            }
            return null;
        }
    }

    public class CatalogClass : Catalog
    {
    }
}
