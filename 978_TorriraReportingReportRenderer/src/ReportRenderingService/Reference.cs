using System;
using System.Diagnostics;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;
namespace Torrira.Reporting.ReportRenderer.ReportRenderingService
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.3190.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="ReportingServiceSoap", Namespace="http://www.torrira.com/")]
    public partial class ReportingService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback ConvertHTMLToPrintablePDFOperationCompleted;
        
        private System.Threading.SendOrPostCallback ConvertHTMLToPDFOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;
        
        /// <remarks/>
        public ReportingService() {
            this.Url = global::Torrira.Reporting.ReportRenderer.Properties.Settings.Default.Torrira_Reporting_ReportRenderer_ReportRenderingService_ReportingService;
            if ((this.IsLocalFileSystemWebService(this.Url) == true)) {
                this.UseDefaultCredentials = true;
                this.useDefaultCredentialsSetExplicitly = false;
            }
            else {
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        public new string Url {
            get {
                return base.Url;
            }
            set {
                if ((((this.IsLocalFileSystemWebService(base.Url) == true) 
                            && (this.useDefaultCredentialsSetExplicitly == false)) 
                            && (this.IsLocalFileSystemWebService(value) == false))) {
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
        public event ConvertHTMLToPrintablePDFCompletedEventHandler ConvertHTMLToPrintablePDFCompleted;
        
        /// <remarks/>
        public event ConvertHTMLToPDFCompletedEventHandler ConvertHTMLToPDFCompleted;
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.torrira.com/ConvertHTMLToPrintablePDF", RequestNamespace="http://www.torrira.com/", ResponseNamespace="http://www.torrira.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] ConvertHTMLToPrintablePDF(string _htmlContent) {
            object[] results = this.Invoke("ConvertHTMLToPrintablePDF", new object[] {
                        _htmlContent});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        public void ConvertHTMLToPrintablePDFAsync(string _htmlContent) {
            this.ConvertHTMLToPrintablePDFAsync(_htmlContent, null);
        }
        
        /// <remarks/>
        public void ConvertHTMLToPrintablePDFAsync(string _htmlContent, object userState) {
            if ((this.ConvertHTMLToPrintablePDFOperationCompleted == null)) {
                this.ConvertHTMLToPrintablePDFOperationCompleted = new System.Threading.SendOrPostCallback(this.OnConvertHTMLToPrintablePDFOperationCompleted);
            }
            this.InvokeAsync("ConvertHTMLToPrintablePDF", new object[] {
                        _htmlContent}, this.ConvertHTMLToPrintablePDFOperationCompleted, userState);
        }
        
        private void OnConvertHTMLToPrintablePDFOperationCompleted(object arg) {
            if ((this.ConvertHTMLToPrintablePDFCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ConvertHTMLToPrintablePDFCompleted(this, new ConvertHTMLToPrintablePDFCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.torrira.com/ConvertHTMLToPDF", RequestNamespace="http://www.torrira.com/", ResponseNamespace="http://www.torrira.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] ConvertHTMLToPDF(string _htmlContent) {
            object[] results = this.Invoke("ConvertHTMLToPDF", new object[] {
                        _htmlContent});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        public void ConvertHTMLToPDFAsync(string _htmlContent) {
            this.ConvertHTMLToPDFAsync(_htmlContent, null);
        }
        
        /// <remarks/>
        public void ConvertHTMLToPDFAsync(string _htmlContent, object userState) {
            if ((this.ConvertHTMLToPDFOperationCompleted == null)) {
                this.ConvertHTMLToPDFOperationCompleted = new System.Threading.SendOrPostCallback(this.OnConvertHTMLToPDFOperationCompleted);
            }
            this.InvokeAsync("ConvertHTMLToPDF", new object[] {
                        _htmlContent}, this.ConvertHTMLToPDFOperationCompleted, userState);
        }
        
        private void OnConvertHTMLToPDFOperationCompleted(object arg) {
            if ((this.ConvertHTMLToPDFCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ConvertHTMLToPDFCompleted(this, new ConvertHTMLToPDFCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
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
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.3190.0")]
    public delegate void ConvertHTMLToPrintablePDFCompletedEventHandler(object sender, ConvertHTMLToPrintablePDFCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.3190.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class ConvertHTMLToPrintablePDFCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal ConvertHTMLToPrintablePDFCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public byte[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((byte[])(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.3190.0")]
    public delegate void ConvertHTMLToPDFCompletedEventHandler(object sender, ConvertHTMLToPDFCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.3190.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class ConvertHTMLToPDFCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal ConvertHTMLToPDFCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public byte[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((byte[])(this.results[0]));
            }
        }
    }
}
