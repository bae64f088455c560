// Stand-in for System.Data.OracleClient.OracleDataAdapter (Oracle's client is not on this machine):
// fills DataSets and DataTables from an OracleCommand.
using System.Data.Common;

namespace System.Data.OracleClient
{
    public sealed class OracleDataAdapter : DbDataAdapter
    {
        public OracleDataAdapter() { }

        public OracleDataAdapter(OracleCommand selectCommand)
        {
            SelectCommand = selectCommand;
        }

        public OracleDataAdapter(string selectCommandText, OracleConnection selectConnection)
            : this(new OracleCommand(selectCommandText, selectConnection)) { }

        public OracleDataAdapter(string selectCommandText, string selectConnectionString)
            : this(new OracleCommand(selectCommandText, new OracleConnection(selectConnectionString))) { }

        public new OracleCommand SelectCommand
        {
            get { return (OracleCommand)base.SelectCommand; }
            set { base.SelectCommand = value; }
        }
    }
}
