// Stand-in for System.Data.OracleClient.OracleDataAdapter (Oracle's client is not on this machine):
// fills DataSets and DataTables from an OracleCommand.
using System.Data.Common;

namespace System.Data.OracleClient
{
    public sealed class OracleDataAdapter : DbDataAdapter
    {
        public OracleDataAdapter(OracleCommand selectCommand)
        {
            SelectCommand = selectCommand;
        }
    }
}
