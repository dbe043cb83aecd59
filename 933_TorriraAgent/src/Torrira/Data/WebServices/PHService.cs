namespace Torrira.Data.WebServices
{

    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="PHServiceSoap", Namespace="http://www.torrira.com/")]
    public class PHService : System.Web.Services.Protocols.SoapHttpClientProtocol {

        private System.Threading.SendOrPostCallback HasTorriraBridgeOperationCompleted;

        private System.Threading.SendOrPostCallback ProjectSelectionOperationCompleted;

        private System.Threading.SendOrPostCallback AgentSignOffOperationCompleted;

        private System.Threading.SendOrPostCallback AgentWaitOperationCompleted;

        private System.Threading.SendOrPostCallback AgentPauseOperationCompleted;

        private System.Threading.SendOrPostCallback AgentHangupOperationCompleted;

        private System.Threading.SendOrPostCallback AgentGetMessagesOperationCompleted;

        private System.Threading.SendOrPostCallback ConfirmRemoteSignOnOperationCompleted;

        private System.Threading.SendOrPostCallback ExecProntoCommandOperationCompleted;

        public PHService(string szProxy) 
        {
            this.Url = szProxy + "/PHService.asmx"; 
        }	
        public event HasTorriraBridgeCompletedEventHandler HasTorriraBridgeCompleted;

        public event ProjectSelectionCompletedEventHandler ProjectSelectionCompleted;

        public event AgentSignOffCompletedEventHandler AgentSignOffCompleted;
        public event AgentWaitCompletedEventHandler AgentWaitCompleted;
        public event AgentPauseCompletedEventHandler AgentPauseCompleted;
        public event AgentHangupCompletedEventHandler AgentHangupCompleted;

        public event AgentGetMessagesCompletedEventHandler AgentGetMessagesCompleted;

        public event ConfirmRemoteSignOnCompletedEventHandler ConfirmRemoteSignOnCompleted;

        public event ExecProntoCommandCompletedEventHandler ExecProntoCommandCompleted;

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.torrira.com/HasTorriraBridge", RequestNamespace="http://www.torrira.com/", ResponseNamespace="http://www.torrira.com/", Use= System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle= System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool HasTorriraBridge()
        {
            object[] results = this.Invoke("HasTorriraBridge", new object[0]);
            return ((bool)(results[0]));
        }

        public System.IAsyncResult BeginHasTorriraBridge(System.AsyncCallback callback, object asyncState)
        {
            return this.BeginInvoke("HasTorriraBridge", new object[0], callback, asyncState);
        }

        public bool EndHasTorriraBridge(System.IAsyncResult asyncResult)
        {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        public void HasTorriraBridgeAsync() 
        {
            this.HasTorriraBridgeAsync(null);
        }
        
        public void HasTorriraBridgeAsync(object userState) 
        {
            if ((this.HasTorriraBridgeOperationCompleted == null)) 
            {
                this.HasTorriraBridgeOperationCompleted = new System.Threading.SendOrPostCallback(this.OnHasTorriraBridgeOperationCompleted);
            }
            this.InvokeAsync("HasTorriraBridge", new object[0], this.HasTorriraBridgeOperationCompleted, userState);
        }
        
        private void OnHasTorriraBridgeOperationCompleted(object arg) 
        {
            if ((this.HasTorriraBridgeCompleted != null)) 
            {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.HasTorriraBridgeCompleted(this, new HasTorriraBridgeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.torrira.com/ProjectSelection", RequestNamespace="http://www.torrira.com/", ResponseNamespace="http://www.torrira.com/", Use= System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle= System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string ProjectSelection(uint _userId, string _sessionGuid, bool _remote, int _prontoNo, uint _workStationId, string _workStationName, string _workStationPhoneNo, string _csvProntoModuleIds, bool _forcedLogin) 
        {
            object[] results = this.Invoke("ProjectSelection", new object[] {
                    _userId,
                    _sessionGuid,
                    _remote,
                    _prontoNo,
                    _workStationId,
                    _workStationName,
                    _workStationPhoneNo,
                    _csvProntoModuleIds,
                    _forcedLogin});
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult BeginProjectSelection(uint _userId, string _sessionGuid, bool _remote, int _prontoNo, uint _workStationId, string _workStationName, string _workStationPhoneNo, string _csvProntoModuleIds, bool _forcedLogin, System.AsyncCallback callback, object asyncState) 
        {
            return this.BeginInvoke("ProjectSelection", new object[] {
                        _userId,
                        _sessionGuid,
                        _remote,
                        _prontoNo,
                        _workStationId,
                        _workStationName,
                        _workStationPhoneNo,
                        _csvProntoModuleIds,
                        _forcedLogin}, callback, asyncState);
        }
        
        public string EndProjectSelection(System.IAsyncResult asyncResult) 
        {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        public void ProjectSelectionAsync(uint _userId, string _sessionGuid, bool _remote, int _prontoNo, uint _workStationId, string _workStationName, string _workStationPhoneNo, string _csvProntoModuleIds, bool _forcedLogin) 
        {
            this.ProjectSelectionAsync(_userId, _sessionGuid, _remote, _prontoNo, _workStationId, _workStationName, _workStationPhoneNo, _csvProntoModuleIds, _forcedLogin, null);
        }
        
        public void ProjectSelectionAsync(uint _userId, string _sessionGuid, bool _remote, int _prontoNo, uint _workStationId, string _workStationName, string _workStationPhoneNo, string _csvProntoModuleIds, bool _forcedLogin, object userState) 
        {
            if ((this.ProjectSelectionOperationCompleted == null)) {
                this.ProjectSelectionOperationCompleted = new System.Threading.SendOrPostCallback(this.OnProjectSelectionOperationCompleted);
            }
            this.InvokeAsync("ProjectSelection", new object[] {
                        _userId,
                        _sessionGuid,
                        _remote,
                        _prontoNo,
                        _workStationId,
                        _workStationName,
                        _workStationPhoneNo,
                        _csvProntoModuleIds,
                        _forcedLogin}, this.ProjectSelectionOperationCompleted, userState);
        }
        
        private void OnProjectSelectionOperationCompleted(object arg) 
        {
            if ((this.ProjectSelectionCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ProjectSelectionCompleted(this, new ProjectSelectionCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.torrira.com/AgentSignOff", RequestNamespace="http://www.torrira.com/", ResponseNamespace="http://www.torrira.com/", Use= System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle= System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string AgentSignOff(uint _userId, uint _workStationId, string _sessId, string szDropCall)
        {
            object[] results = this.Invoke("AgentSignOff", new object[] {
                    _userId,
                    _workStationId,
                    _sessId,
                    szDropCall});
            return ((string)(results[0]));
        }

        public System.IAsyncResult BeginAgentSignOff(uint _userId, uint _workStationId, string _sessId, string szDropCall, AsyncCallback callback, object asyncState)
        {
            return this.BeginInvoke("AgentSignOff", new object[] { _userId, _workStationId, _sessId, szDropCall }, callback, asyncState);
        }

        public string EndAgentSignOff(System.IAsyncResult asyncResult)
        {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        public void AgentSignOffAsync(uint _userId, uint _workStationId, string _sessId, string szDropCall) 
        {
            this.AgentSignOffAsync(_userId, _workStationId, _sessId, szDropCall, null);
        }
        
        public void AgentSignOffAsync(uint _userId, uint _workStationId, string _sessId, string szDropCall, object userState) 
        {
            if ((this.AgentSignOffOperationCompleted == null)) {
                this.AgentSignOffOperationCompleted = new System.Threading.SendOrPostCallback(this.OnAgentSignOffOperationCompleted);
            }
            this.InvokeAsync("AgentSignOff", new object[] {
                        _userId,
                        _workStationId,
                        _sessId,
                        szDropCall}, this.AgentSignOffOperationCompleted, userState);
        }

        private void OnAgentSignOffOperationCompleted(object arg) 
        {
            if ((this.AgentSignOffCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.AgentSignOffCompleted(this, new AgentSignOffCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.torrira.com/AgentWait", RequestNamespace="http://www.torrira.com/", ResponseNamespace="http://www.torrira.com/", Use= System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle= System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string AgentWait(uint _userId, string _sessId) 
        {
            object[] results = this.Invoke("AgentWait", new object[] {
                    _userId,
                    _sessId});
            return ((string)(results[0]));
        }

        public System.IAsyncResult BeginAgentWait(uint _userId, string _sessId, System.AsyncCallback callback, object asyncState)
        {
            return this.BeginInvoke("AgentWait", new object[] {
                        _userId,
                        _sessId}, callback, asyncState);
        }
        
        public string EndAgentWait(System.IAsyncResult asyncResult) 
        {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }

        public void AgentWaitAsync(uint _userId, string _sessId)
        {
            this.AgentWaitAsync(_userId, _sessId, null);
        }
        
        public void AgentWaitAsync(uint _userId, string _sessId, object userState) 
        {
            if ((this.AgentWaitOperationCompleted == null)) {
                this.AgentWaitOperationCompleted = new System.Threading.SendOrPostCallback(this.OnAgentWaitOperationCompleted);
            }
            this.InvokeAsync("AgentWait", new object[] {
                        _userId,
                        _sessId}, this.AgentWaitOperationCompleted, userState);
        }

        private void OnAgentWaitOperationCompleted(object arg) 
        {
            if ((this.AgentWaitCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.AgentWaitCompleted(this, new AgentWaitCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.torrira.com/AgentPause", RequestNamespace="http://www.torrira.com/", ResponseNamespace="http://www.torrira.com/", Use= System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle= System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string AgentPause(uint _userId, string _sessId) 
        {
            object[] results = this.Invoke("AgentPause", new object[] {
                    _userId,
                    _sessId});
            return ((string)(results[0]));
        }

        public System.IAsyncResult BeginAgentPause(uint _userId, string _sessId, System.AsyncCallback callback, object asyncState)
        {
            return this.BeginInvoke("AgentPause", new object[] {
                        _userId,
                        _sessId}, callback, asyncState);
        }
        
        public string EndAgentPause(System.IAsyncResult asyncResult) 
        {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        public void AgentPauseAsync(uint _userId, string _sessId) 
        {
            this.AgentPauseAsync(_userId, _sessId, null);
        }
        
        public void AgentPauseAsync(uint _userId, string _sessId, object userState) 
        {
            if ((this.AgentPauseOperationCompleted == null)) {
                this.AgentPauseOperationCompleted = new System.Threading.SendOrPostCallback(this.OnAgentPauseOperationCompleted);
            }
            this.InvokeAsync("AgentPause", new object[] {
                        _userId,
                        _sessId}, this.AgentPauseOperationCompleted, userState);
        }

        private void OnAgentPauseOperationCompleted(object arg) 
        {
            if ((this.AgentPauseCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.AgentPauseCompleted(this, new AgentPauseCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.torrira.com/AgentHangup", RequestNamespace="http://www.torrira.com/", ResponseNamespace="http://www.torrira.com/", Use= System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle= System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string AgentHangup(uint _userId)
        {
            object[] results = this.Invoke("AgentHangup", new object[] {
                    _userId});
            return ((string)(results[0]));
        }

        public System.IAsyncResult BeginAgentHangup(uint _userId, System.AsyncCallback callback, object asyncState)
        {
            return this.BeginInvoke("AgentHangup", new object[] {
                        _userId}, callback, asyncState);
        }
        
        public string EndAgentHangup(System.IAsyncResult asyncResult) 
        {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        public void AgentHangupAsync(uint _userId) 
        {
            this.AgentHangupAsync(_userId, null);
        }
        
        public void AgentHangupAsync(uint _userId, object userState) 
        {
            if ((this.AgentHangupOperationCompleted == null)) {
                this.AgentHangupOperationCompleted = new System.Threading.SendOrPostCallback(this.OnAgentHangupOperationCompleted);
            }
            this.InvokeAsync("AgentHangup", new object[] {
                        _userId}, this.AgentHangupOperationCompleted, userState);
        }

        private void OnAgentHangupOperationCompleted(object arg) 
        {
            if ((this.AgentHangupCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.AgentHangupCompleted(this, new AgentHangupCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.torrira.com/AgentGetMessages", RequestNamespace="http://www.torrira.com/", ResponseNamespace="http://www.torrira.com/", Use= System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle= System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string AgentGetMessages(uint _userId)
        {
            object[] results = this.Invoke("AgentGetMessages", new object[] {
                    _userId});
            return ((string)(results[0]));
        }

        public System.IAsyncResult BeginAgentGetMessages(uint _userId, System.AsyncCallback callback, object asyncState)
        {
            return this.BeginInvoke("AgentGetMessages", new object[] {
                        _userId}, callback, asyncState);
        }
        
        public string EndAgentGetMessages(System.IAsyncResult asyncResult) 
        {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        public void AgentGetMessagesAsync(uint _userId) 
        {
            this.AgentGetMessagesAsync(_userId, null);
        }
        
        public void AgentGetMessagesAsync(uint _userId, object userState) 
        {
            if ((this.AgentGetMessagesOperationCompleted == null)) {
                this.AgentGetMessagesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnAgentGetMessagesOperationCompleted);
            }
            this.InvokeAsync("AgentGetMessages", new object[] {
                        _userId}, this.AgentGetMessagesOperationCompleted, userState);
        }

        private void OnAgentGetMessagesOperationCompleted(object arg) 
        {
            if ((this.AgentGetMessagesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.AgentGetMessagesCompleted(this, new AgentGetMessagesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.torrira.com/ConfirmRemoteSignOn", RequestNamespace="http://www.torrira.com/", ResponseNamespace="http://www.torrira.com/", Use= System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle= System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string ConfirmRemoteSignOn(uint _userId, bool _confirm) 
        {
            object[] results = this.Invoke("ConfirmRemoteSignOn", new object[] {
                    _userId,
                    _confirm});
            return ((string)(results[0]));
        }

        public System.IAsyncResult BeginConfirmRemoteSignOn(uint _userId, bool _confirm, System.AsyncCallback callback, object asyncState)
        {
            return this.BeginInvoke("ConfirmRemoteSignOn", new object[] {
                        _userId,
                        _confirm}, callback, asyncState);
        }
        
        public string EndConfirmRemoteSignOn(System.IAsyncResult asyncResult) 
        {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        public void ConfirmRemoteSignOnAsync(uint _userId, bool _confirm) 
        {
            this.ConfirmRemoteSignOnAsync(_userId, _confirm, null);
        }
        
        public void ConfirmRemoteSignOnAsync(uint _userId, bool _confirm, object userState) 
        {
            if ((this.ConfirmRemoteSignOnOperationCompleted == null)) {
                this.ConfirmRemoteSignOnOperationCompleted = new System.Threading.SendOrPostCallback(this.OnConfirmRemoteSignOnOperationCompleted);
            }
            this.InvokeAsync("ConfirmRemoteSignOn", new object[] {
                        _userId,
                        _confirm}, this.ConfirmRemoteSignOnOperationCompleted, userState);
        }

        private void OnConfirmRemoteSignOnOperationCompleted(object arg) 
        {
            if ((this.ConfirmRemoteSignOnCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ConfirmRemoteSignOnCompleted(this, new ConfirmRemoteSignOnCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.torrira.com/ExecProntoCommand", RequestNamespace="http://www.torrira.com/", ResponseNamespace="http://www.torrira.com/", Use= System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle= System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string ExecProntoCommand(uint _userId, string _command, string _pairParams) 
        {
            object[] results = this.Invoke("ExecProntoCommand", new object[] {
                    _userId,
                    _command,
                    _pairParams});
            return ((string)(results[0]));
        }

        public System.IAsyncResult BeginExecProntoCommand(uint _userId, string _command, string _pairParams, System.AsyncCallback callback, object asyncState)
        {
            return this.BeginInvoke("ExecProntoCommand", new object[] {
                        _userId,
                        _command,
                        _pairParams}, callback, asyncState);
        }
        
        public string EndExecProntoCommand(System.IAsyncResult asyncResult) 
        {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }

        public void ExecProntoCommandAsync(uint _userId, string _command, string _pairParams) 
        {
            this.ExecProntoCommandAsync(_userId, _command, _pairParams, null);
        }
        
        public void ExecProntoCommandAsync(uint _userId, string _command, string _pairParams, object userState) 
        {
            if ((this.ExecProntoCommandOperationCompleted == null)) {
                this.ExecProntoCommandOperationCompleted = new System.Threading.SendOrPostCallback(this.OnExecProntoCommandOperationCompleted);
            }
            this.InvokeAsync("ExecProntoCommand", new object[] {
                        _userId,
                        _command,
                        _pairParams}, this.ExecProntoCommandOperationCompleted, userState);
        }

        private void OnExecProntoCommandOperationCompleted(object arg) 
        {
            if ((this.ExecProntoCommandCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ExecProntoCommandCompleted(this, new ExecProntoCommandCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        public void CancelAsync(object userState) 
        {
            base.CancelAsync(userState);
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.torrira.com/ForceLogout", RequestNamespace="http://www.torrira.com/", ResponseNamespace="http://www.torrira.com/", Use= System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle= System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string ForceLogout(uint _userId, string _sessId)
        {
            object[] results = this.Invoke("ForceLogout", new object[] { _userId, _sessId});
            return ((string)(results[0]));
        }

        public System.IAsyncResult BeginForceLogout(uint _userId, string _sessId, System.AsyncCallback callback, object asyncState)
        {
            return this.BeginInvoke("ForceLogout", new object[] { _userId, _sessId }, callback, asyncState);
        }

        public string EndForceLogout(System.IAsyncResult asyncResult)
        {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
    }
}
