namespace CoreData.Net2
{
     ///////////////////////////////////////////////////////////////////////////////
    //
    // ITransaction interface only provides methods that Transaction uses
    // internally. Used internally for reflection and processing on both
    // the client and server.
    //
    public interface ITransaction
    {
        /// <summary>
        /// Runs the transaction after it has been rebuilt from XML.
        /// </summary>
        void Process();
    }
}
