// Stand-in for System.Data.OleDb.OleDbDataAdapter (Windows OLE DB): Fill through the stand-in
// OleDbCommand (DbDataAdapter does the rest).
using System.Data.Common;

namespace Jet
{
    public sealed class OleDbDataAdapter : DbDataAdapter
    {
        public OleDbDataAdapter(OleDbCommand selectCommand)
        {
            SelectCommand = selectCommand;
        }

        public OleDbDataAdapter(string selectCommandText, OleDbConnection selectConnection)
        {
            SelectCommand = new OleDbCommand(selectCommandText, selectConnection);
        }
    }
}
