// Stand-in for System.Data.OleDb.OleDbTransaction (Windows OLE DB): a transaction on the SQLite file
// that stands in for the Access database.
using System.Data;
using System.Data.Common;

namespace Jet
{
    public sealed class OleDbTransaction : DbTransaction
    {
        private readonly OleDbConnection _connection;
        private readonly DbTransaction _inner;

        internal OleDbTransaction(OleDbConnection connection, DbTransaction inner)
        {
            _connection = connection;
            _inner = inner;
        }

        internal DbTransaction Inner
        {
            get { return _inner; }
        }

        public new OleDbConnection Connection
        {
            // The connection is returned even after Commit or Rollback, unlike OleDbTransaction,
            // whose Connection becomes null once the transaction is no longer valid.
            get { return _connection; }
        }

        protected override DbConnection DbConnection
        {
            get { return _connection; }
        }

        public override IsolationLevel IsolationLevel
        {
            get { return _inner.IsolationLevel; }
        }

        public override void Commit()
        {
            _inner.Commit();
        }

        public override void Rollback()
        {
            _inner.Rollback();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _inner.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
