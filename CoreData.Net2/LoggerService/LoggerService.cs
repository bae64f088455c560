namespace CoreData.Net2.LoggerService
{
	using System.Diagnostics ;
	using System.Xml.Serialization ;

	using System.Web.Services ;
	using System.Web.Services.Protocols ;

	using System ;
	using System.ComponentModel ;


	/// <summary>
	///Web Service Loger Entry
	/// </summary>
	[DebuggerStepThroughAttribute()]
    [WebServiceBindingAttribute(Name="LoggerServiceSoap", Namespace="http://tempuri.org/")]
    [DesignerCategoryAttribute("code")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.4927")]
    public class LoggerService : SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback PostOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;


		public LoggerService() 
        {
            this.Url = CoreData.Net2.Properties.Settings.Default.UtilityNet2Library_LoggerService_LoggerService;
            if ((this.IsLocalFileSystemWebService(this.Url) == true)) {
                this.UseDefaultCredentials = true;
                this.useDefaultCredentialsSetExplicitly = false;
            }
            else {
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        public new string Url {
            get 
            {
                return base.Url;
            }
            set 
            {
                if ((((this.IsLocalFileSystemWebService(base.Url) == true) 
                            && (this.useDefaultCredentialsSetExplicitly == false)) 
                            && (this.IsLocalFileSystemWebService(value) == false)))
                {
                    base.UseDefaultCredentials = false;
                }
                base.Url = value;
            }
        }
        
        public new bool UseDefaultCredentials {
            get {
                return base.UseDefaultCredentials;
            }
            set {
                base.UseDefaultCredentials = value;
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        /// <remarks/>
        public event PostCompletedEventHandler PostCompleted;
        
        /// <summary>
        /// Post a message to the logger service
        /// </summary>
        /// <param name="message"></param>
        [SoapDocumentMethodAttribute("http://tempuri.org/Post", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public void Post(string message) {
            this.Invoke("Post", new object[] {
                        message});
        }
        
        /// <remarks/>
        public void PostAsync(string message) {
            this.PostAsync(message, null);
        }
        
        /// <remarks/>
        public void PostAsync(string message, object userState) {
            if ((this.PostOperationCompleted == null)) {
                this.PostOperationCompleted = new System.Threading.SendOrPostCallback(this.OnPostOperationCompleted);
            }
            this.InvokeAsync("Post", new object[] {
                        message}, this.PostOperationCompleted, userState);
        }
        
        private void OnPostOperationCompleted(object arg) {
            if ((this.PostCompleted != null)) {
                InvokeCompletedEventArgs invokeArgs = ((InvokeCompletedEventArgs)(arg));
                this.PostCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }
        
        private bool IsLocalFileSystemWebService(string url) {
            if (((url == null) 
                        || (url == string.Empty))) {
                return false;
            }
            System.Uri wsUri = new System.Uri(url);
            if (((wsUri.Port >= 1024) 
                        && (string.Compare(wsUri.Host, "localHost", System.StringComparison.OrdinalIgnoreCase) == 0))) {
                return true;
            }
            return false;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.4927")]
    public delegate void PostCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
}
