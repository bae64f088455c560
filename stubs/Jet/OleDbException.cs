// Stand-in for System.Data.OleDb.OleDbException (Windows OLE DB): the error a Jet/Excel stand-in
// call raises, with its message and ErrorCode (E_FAIL, as OLE DB reports most provider errors).
using System;
using System.Data.Common;

namespace Jet
{
    [Serializable]
    public sealed class OleDbException : DbException
    {
        private const int E_FAIL = unchecked((int)0x80004005);

        public OleDbException(string message)
            : base(message, E_FAIL)
        {
        }

        public OleDbException(string message, Exception innerException)
            : base(message, innerException)
        {
            HResult = E_FAIL;
        }
    }
}
