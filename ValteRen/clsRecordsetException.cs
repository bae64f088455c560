/*
 * Internal exception that carries only a message, passed straight to Exception.
 */
using System;

namespace ValteRen {
    class clsRecordsetException : Exception {
        public clsRecordsetException(string sMessage): base(sMessage){

        }
    }
}
