// Stand-in for System.Data.OracleClient.OracleType (Oracle's client is not on this machine): the Oracle data
// types the project declares parameters with, and those a reader's schema table gives as ProviderType;
// the stand-in uses a parameter's type to shape its output value.
namespace System.Data.OracleClient
{
    public enum OracleType
    {
        Blob = 2, Clob = 4, DateTime = 6, Number = 13, Raw = 15, VarChar = 22, Int32 = 28,
    }
}
