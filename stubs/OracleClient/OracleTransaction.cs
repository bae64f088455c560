// Stand-in for System.Data.OracleClient.OracleTransaction (Oracle's client is not on this machine):
// a MariaDB transaction through MySqlConnector.
using System.Data.Common;
using MySqlConnector;

namespace System.Data.OracleClient
{
    public sealed class OracleTransaction : DbTransaction
    {
        private readonly OracleConnection connection;
        internal readonly MySqlTransaction Inner;

        internal OracleTransaction(OracleConnection connection, MySqlTransaction inner)
        {
            this.connection = connection;
            Inner = inner;
        }

        public new OracleConnection Connection { get { return connection; } }

        protected override DbConnection DbConnection { get { return connection; } }

        public override IsolationLevel IsolationLevel { get { return Inner.IsolationLevel; } }

        /// <summary>
        /// A MySqlException from MariaDB is rethrown as OracleException, the type the public class
        /// throws for server errors.
        /// </summary>
        public override void Commit()
        {
            try { Inner.Commit(); }
            catch (MySqlException e) { throw OracleException.From(e); }
        }

        public override void Rollback()
        {
            try { Inner.Rollback(); }
            catch (MySqlException e) { throw OracleException.From(e); }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) Inner.Dispose();
            base.Dispose(disposing);
        }
    }
}
