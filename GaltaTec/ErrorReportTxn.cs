namespace GaltaTec
{
	/// <summary>
	/// Summary description for ErrorReportTxn.
	/// </summary>
	public class ErrorReportTxn
    {
	}
}
