// Generated members of the proxy that the other pieces of CommandWebService use and lack, in
// wsdl.exe's form: the backing fields of the events declared with explicit accessors, the
// local-file check of the constructor and Url, and the Login and Logout operations.
namespace Melsario.MelsarioCommandService {
    
    
    public partial class CommandWebService : System.Web.Services.Protocols.SoapHttpClientProtocol {
                /// <summary>
                /// Each field holds the combined delegate of one completion event of the proxy. It
                /// is null until the first handler is added, and the event's accessors add handlers
                /// to it and remove them from it.
                /// </summary>
                private listGroupsInSpaceCompletedEventHandler listGroupsInSpaceCompletedHandler;
        private listGroupAclsInSpaceCompletedEventHandler listGroupAclsInSpaceCompletedHandler;
        private addAclToGroupInSpaceCompletedEventHandler addAclToGroupInSpaceCompletedHandler;
        private removeAclFromGroupInSpaceCompletedEventHandler removeAclFromGroupInSpaceCompletedHandler;
        private addUserToGroupInSpaceCompletedEventHandler addUserToGroupInSpaceCompletedHandler;
        private removeUserFromGroupInSpaceCompletedEventHandler removeUserFromGroupInSpaceCompletedHandler;
        private listUsersInGroupInSpaceCompletedEventHandler listUsersInGroupInSpaceCompletedHandler;
        private listUserGroupMembershipCompletedEventHandler listUserGroupMembershipCompletedHandler;
        private listProxyUsersCompletedEventHandler listProxyUsersCompletedHandler;
        private listOpenIDsCompletedEventHandler listOpenIDsCompletedHandler;
        private addOpenIDCompletedEventHandler addOpenIDCompletedHandler;
        private removeOpenIDCompletedEventHandler removeOpenIDCompletedHandler;
        private setUserDefaultSpaceCompletedEventHandler setUserDefaultSpaceCompletedHandler;
        private listReleasesCompletedEventHandler listReleasesCompletedHandler;
        private getUserReleaseCompletedEventHandler getUserReleaseCompletedHandler;
        private setUserReleaseCompletedEventHandler setUserReleaseCompletedHandler;
        private enableUserCompletedEventHandler enableUserCompletedHandler;
        private unlockUserCompletedEventHandler unlockUserCompletedHandler;
        private deleteUserCompletedEventHandler deleteUserCompletedHandler;
        private enableAccountCompletedEventHandler enableAccountCompletedHandler;
        private addProxyUserCompletedEventHandler addProxyUserCompletedHandler;
        private removeProxyUserCompletedEventHandler removeProxyUserCompletedHandler;
        private listCreatedUsersCompletedEventHandler listCreatedUsersCompletedHandler;
        private listManagedUsersCompletedEventHandler listManagedUsersCompletedHandler;
        private listAllowedIpsCompletedEventHandler listAllowedIpsCompletedHandler;
        private addAllowedIpCompletedEventHandler addAllowedIpCompletedHandler;
        private removeAllowedIpCompletedEventHandler removeAllowedIpCompletedHandler;
        private listAllowedIPAddrsForAccountCompletedEventHandler listAllowedIPAddrsForAccountCompletedHandler;
        private addAllowedIPAddrForAccountCompletedEventHandler addAllowedIPAddrForAccountCompletedHandler;
        private removeAllowedIPAddrForAccountCompletedEventHandler removeAllowedIPAddrForAccountCompletedHandler;
        private setVariableInSpaceCompletedEventHandler setVariableInSpaceCompletedHandler;
        private addUserCompletedEventHandler addUserCompletedHandler;
        private executeQueryInSpaceCompletedEventHandler executeQueryInSpaceCompletedHandler;
        private queryMoreCompletedEventHandler queryMoreCompletedHandler;
        private beginDataUploadCompletedEventHandler beginDataUploadCompletedHandler;
        private setDataUploadOptionsCompletedEventHandler setDataUploadOptionsCompletedHandler;
        private uploadDataCompletedEventHandler uploadDataCompletedHandler;
        private finishDataUploadCompletedEventHandler finishDataUploadCompletedHandler;
        private isDataUploadCompleteCompletedEventHandler isDataUploadCompleteCompletedHandler;
        private getDataUploadStatusCompletedEventHandler getDataUploadStatusCompletedHandler;
        private isJobCompleteCompletedEventHandler isJobCompleteCompletedHandler;
        private getJobStatusCompletedEventHandler getJobStatusCompletedHandler;
        private publishDataCompletedEventHandler publishDataCompletedHandler;
        private isPublishingCompleteCompletedEventHandler isPublishingCompleteCompletedHandler;
        private getPublishingStatusCompletedEventHandler getPublishingStatusCompletedHandler;
        private getVariablesForSpaceCompletedEventHandler getVariablesForSpaceCompletedHandler;
        private getDirectoryContentsCompletedEventHandler getDirectoryContentsCompletedHandler;
        private getDirectoryPermissionsCompletedEventHandler getDirectoryPermissionsCompletedHandler;
        private setDirectoryPermissionCompletedEventHandler setDirectoryPermissionCompletedHandler;
        private setDirectoryPermissionsCompletedEventHandler setDirectoryPermissionsCompletedHandler;
        private copyFileOrDirectoryCompletedEventHandler copyFileOrDirectoryCompletedHandler;
        private copyFileCompletedEventHandler copyFileCompletedHandler;
        private deleteFileOrDirectoryCompletedEventHandler deleteFileOrDirectoryCompletedHandler;
        private renameFileOrDirectoryCompletedEventHandler renameFileOrDirectoryCompletedHandler;
        private createNewDirectoryCompletedEventHandler createNewDirectoryCompletedHandler;
        private checkAndCreateDirectoryCompletedEventHandler checkAndCreateDirectoryCompletedHandler;
        private getLoadStatusCompletedEventHandler getLoadStatusCompletedHandler;
        private createNewSpaceCompletedEventHandler createNewSpaceCompletedHandler;
        private deleteSpaceCompletedEventHandler deleteSpaceCompletedHandler;
        private copyCustomSubjectAreaCompletedEventHandler copyCustomSubjectAreaCompletedHandler;
        private listCustomSubjectAreasCompletedEventHandler listCustomSubjectAreasCompletedHandler;
        private getSubjectAreaContentCompletedEventHandler getSubjectAreaContentCompletedHandler;
        private createSubjectAreaCompletedEventHandler createSubjectAreaCompletedHandler;
        private renameSubjectAreaCompletedEventHandler renameSubjectAreaCompletedHandler;
        private setSubjectAreaPermissionsCompletedEventHandler setSubjectAreaPermissionsCompletedHandler;
        private getSubjectAreaPermissionsCompletedEventHandler getSubjectAreaPermissionsCompletedHandler;
        private setSubjectAreaDescriptionCompletedEventHandler setSubjectAreaDescriptionCompletedHandler;
        private getSubjectAreaDescriptionCompletedEventHandler getSubjectAreaDescriptionCompletedHandler;
        private setSubjectAreaCompletedEventHandler setSubjectAreaCompletedHandler;
        private deleteSubjectAreaCompletedEventHandler deleteSubjectAreaCompletedHandler;
        private listSpacesCompletedEventHandler listSpacesCompletedHandler;
        private deleteLastDataFromSpaceCompletedEventHandler deleteLastDataFromSpaceCompletedHandler;
        private deleteAllDataFromSpaceCompletedEventHandler deleteAllDataFromSpaceCompletedHandler;
        private executeScheduledReportCompletedEventHandler executeScheduledReportCompletedHandler;
        private exportReportToPNGCompletedEventHandler exportReportToPNGCompletedHandler;
        private exportReportToPDFCompletedEventHandler exportReportToPDFCompletedHandler;
        private exportReportToPPTCompletedEventHandler exportReportToPPTCompletedHandler;
        private exportReportToXLSCompletedEventHandler exportReportToXLSCompletedHandler;
        private exportReportToCSVCompletedEventHandler exportReportToCSVCompletedHandler;
        private exportReportToRTFCompletedEventHandler exportReportToRTFCompletedHandler;
        private getExportDataCompletedEventHandler getExportDataCompletedHandler;
        private setSpaceSSOPasswordCompletedEventHandler setSpaceSSOPasswordCompletedHandler;
        private extractSalesforceDataCompletedEventHandler extractSalesforceDataCompletedHandler;
        /// <summary>
        /// Like the fields above, this one is private, so code outside the class reaches it only
        /// through its event.
        /// </summary>
        private getSpaceJNLPFileCompletedEventHandler getSpaceJNLPFileCompletedHandler;
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.melsario.com/Logout", RequestNamespace="http://www.melsario.com/", ResponseNamespace="http://www.melsario.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void Logout(string token) {
            // Invoke blocks until the SOAP response arrives. The attribute above makes this a
            // document/literal wrapped call, so the request element is named Logout and carries
            // one child named token. A SOAP fault comes back as a thrown SoapException, and the
            // empty result array is ignored.
            this.Invoke("Logout", new object[] {
                        token});
        }
        
        /// <remarks/>
        public void LogoutAsync(string token) {
            // Passes a null userState, so the completions of calls made this way cannot be told
            // apart by their state.
            this.LogoutAsync(token, null);
        }
        
        /// <remarks/>
        public void LogoutAsync(string token, object userState) {
            // The callback delegate is created on the first asynchronous call and reused
            // afterwards, so every asynchronous Logout shares one completion path.
            if ((this.LogoutOperationCompleted == null)) {
                this.LogoutOperationCompleted = new System.Threading.SendOrPostCallback(this.OnLogoutOperationCompleted);
            }
            // InvokeAsync returns at once. When the response or an error arrives, the callback is
            // posted through the synchronization context captured at this call, so on a UI thread
            // it runs on that thread.
            this.InvokeAsync("Logout", new object[] {
                        token}, this.LogoutOperationCompleted, userState);
        }
        
        /// <summary>
        /// Receives the completion arguments boxed as object; with no LogoutCompleted subscriber
        /// the outcome, an error included, is dropped.
        /// </summary>
        private void OnLogoutOperationCompleted(object arg) {
            if ((this.LogoutCompleted != null)) {
                // The cast holds because InvokeAsync hands its callback an
                // InvokeCompletedEventArgs.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Logout returns nothing, so the plain AsyncCompletedEventArgs carries only the
                // error, the cancel flag and the caller's userState.
                this.LogoutCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.melsario.com/Login", RequestNamespace="http://www.melsario.com/", ResponseNamespace="http://www.melsario.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string Login(string username, string password) {
            // The same wrapped call with two children, username then password in that order; the
            // response's return value comes back as the first element of the results array.
            object[] results = this.Invoke("Login", new object[] {
                        username,
                        password});
            // The cast gives null when the service returns no value; a fault has already thrown
            // before this line.
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void LoginAsync(string username, string password) {
            this.LoginAsync(username, password, null);
        }
        
        /// <remarks/>
        public void LoginAsync(string username, string password, object userState) {
            // Created once on first use and reused afterwards, as for Logout.
            if ((this.LoginOperationCompleted == null)) {
                this.LoginOperationCompleted = new System.Threading.SendOrPostCallback(this.OnLoginOperationCompleted);
            }
            // Username and password go in the same order as in the synchronous Login.
            this.InvokeAsync("Login", new object[] {
                        username,
                        password}, this.LoginOperationCompleted, userState);
        }
        
        /// <summary>
        /// Runs through the posted callback rather than on the request's worker thread, so a
        /// handler on a UI thread may touch controls.
        /// </summary>
        private void OnLoginOperationCompleted(object arg) {
            if ((this.LoginCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // LoginCompletedEventArgs receives the raw results array together with the error
                // and the cancel flag, so the handler reads the returned string from it; nothing
                // is unpacked here.
                this.LoginCompleted(this, new LoginCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        private bool IsLocalFileSystemWebService(string url) {
            // Null and empty URLs count as not local without parsing, which keeps new Uri from
            // throwing on them.
            if (((url == null) 
                        || (url == string.Empty))) {
                return false;
            }
            // A relative or malformed URL that is not empty makes this constructor throw
            // UriFormatException, so the check below is never reached for it.
            System.Uri wsUri = new System.Uri(url);
            // True only for the host name localhost, matched ignoring case, on a port of 1024 or
            // above. A localhost address on port 8080 gives true, the same host on the default
            // HTTP port 80 gives false, and a numeric loopback address on port 8080 gives false
            // because the host is compared as text.
            if (((wsUri.Port >= 1024) 
                        && (string.Compare(wsUri.Host, "localHost", System.StringComparison.OrdinalIgnoreCase) == 0))) {
                return true;
            }
            return false;
        }
    }
}
