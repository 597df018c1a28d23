namespace alteLio.AlteLio
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name = "PrintServiceSoap", Namespace = "http://tempuri.org/")]
    public partial class PrintService : System.Web.Services.Protocols.SoapHttpClientProtocol
    {
        private System.Threading.SendOrPostCallback GetDataOperationCompleted;

        private System.Threading.SendOrPostCallback heartbeatOperationCompleted;

        /// <remarks/>
        public event GetDataCompletedEventHandler GetDataCompleted;

        /// <remarks/>
        public event heartbeatCompletedEventHandler heartbeatCompleted;

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetData", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetData(string strKey)
        {
            object[] results = this.Invoke("GetData", new object[] {
                        strKey});
            return ((string)(results[0]));
        }

        /// <remarks/>
        public void GetDataAsync(string strKey)
        {
            if ((this.GetDataOperationCompleted == null))
            {
                this.GetDataOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetDataOperationCompleted);
            }
            this.InvokeAsync("GetData", new object[] {
                        strKey}, this.GetDataOperationCompleted, null);
        }

        private void OnGetDataOperationCompleted(object arg)
        {
            if ((this.GetDataCompleted != null))
            {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetDataCompleted(this, new GetDataCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/heartbeat", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string heartbeat()
        {
            object[] results = this.Invoke("heartbeat", new object[0]);
            return ((string)(results[0]));
        }

        /// <remarks/>
        public void heartbeatAsync()
        {
            if ((this.heartbeatOperationCompleted == null))
            {
                this.heartbeatOperationCompleted = new System.Threading.SendOrPostCallback(this.OnheartbeatOperationCompleted);
            }
            this.InvokeAsync("heartbeat", new object[0], this.heartbeatOperationCompleted, null);
        }

        private void OnheartbeatOperationCompleted(object arg)
        {
            if ((this.heartbeatCompleted != null))
            {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.heartbeatCompleted(this, new heartbeatCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
    }
}
