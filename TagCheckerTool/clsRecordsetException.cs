/*
 * Exception type that carries only a message, handed straight to Exception.
 */
using System;

namespace TagCheckerTool
{
    class clsRecordsetException : Exception
    {
        public clsRecordsetException(string sMessage)
            : base(sMessage)
        {
        }
    }
}
