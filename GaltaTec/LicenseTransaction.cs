/*
 * Base for every license transaction here: the sealed Process refuses to run outside a server-side
 * context and otherwise calls the subclass's LicenseProcess.
 */
namespace GaltaTec
{
    /// <summary>
    /// Summary description for LicenseTransaction.
    /// </summary>
    public abstract class LicenseTransaction : CoreData.Net2.Transaction
    {
        #region Global Variables
		
        /// <summary>
        /// Shared outputs that subclasses may set; RetrieveLicenseTxn uses them to report success
        /// or failure.
        /// </summary>
        [CoreData.Net2.TransactionType(IsInput=false, IsOutput=true)]
        public CoreData.Net2.ObjectInt ResponseCode;

        [CoreData.Net2.TransactionType(IsInput=false, IsOutput=true)]
        public CoreData.Net2.ObjectString ResponseText;

        #endregion

        #region Public Methods

        public abstract void LicenseProcess();

        public sealed override void Process()
		{
            try
            {
                if(!ObjectContext.IsContextServerSide)
                {
                    throw new System.Exception("LicenseTransaction.Process () cannot be called from the client side.");
                }
                this.LicenseProcess();
            }
            catch(System.Exception exc)
            {
                // Every exception, including the client-side refusal above, ends up here as an
                // error status that carries only its message.
                statusList.addObject(new CoreData.Net2.TransactionStatusError(exc.Message));
            }
		}
		
		#endregion
    }
}
