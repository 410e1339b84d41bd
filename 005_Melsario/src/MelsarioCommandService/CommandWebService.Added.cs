// Generated members of the proxy that the other pieces of CommandWebService use and lack, in
// wsdl.exe's form: the backing fields of the events declared with explicit accessors, the
// local-file check of the constructor and Url, and the Login and Logout operations.
namespace Melsario.MelsarioCommandService {
    
    
    public partial class CommandWebService : System.Web.Services.Protocols.SoapHttpClientProtocol {
                private listGroupsInSpaceCompletedEventHandler q;
        private listGroupAclsInSpaceCompletedEventHandler r;
        private addAclToGroupInSpaceCompletedEventHandler s;
        private removeAclFromGroupInSpaceCompletedEventHandler t;
        private addUserToGroupInSpaceCompletedEventHandler u;
        private removeUserFromGroupInSpaceCompletedEventHandler v;
        private listUsersInGroupInSpaceCompletedEventHandler w;
        private listUserGroupMembershipCompletedEventHandler x;
        private listProxyUsersCompletedEventHandler y;
        private listOpenIDsCompletedEventHandler z;
        private addOpenIDCompletedEventHandler aa;
        private removeOpenIDCompletedEventHandler ab;
        private setUserDefaultSpaceCompletedEventHandler ac;
        private listReleasesCompletedEventHandler ad;
        private getUserReleaseCompletedEventHandler ae;
        private setUserReleaseCompletedEventHandler af;
        private enableUserCompletedEventHandler ag;
        private unlockUserCompletedEventHandler ah;
        private deleteUserCompletedEventHandler ai;
        private enableAccountCompletedEventHandler aj;
        private addProxyUserCompletedEventHandler ak;
        private removeProxyUserCompletedEventHandler al;
        private listCreatedUsersCompletedEventHandler am;
        private listManagedUsersCompletedEventHandler an;
        private listAllowedIpsCompletedEventHandler ao;
        private addAllowedIpCompletedEventHandler ap;
        private removeAllowedIpCompletedEventHandler aq;
        private listAllowedIPAddrsForAccountCompletedEventHandler ar;
        private addAllowedIPAddrForAccountCompletedEventHandler at;
        private removeAllowedIPAddrForAccountCompletedEventHandler au;
        private setVariableInSpaceCompletedEventHandler av;
        private addUserCompletedEventHandler aw;
        private executeQueryInSpaceCompletedEventHandler ax;
        private queryMoreCompletedEventHandler ay;
        private beginDataUploadCompletedEventHandler az;
        private setDataUploadOptionsCompletedEventHandler ba;
        private uploadDataCompletedEventHandler bb;
        private finishDataUploadCompletedEventHandler bc;
        private isDataUploadCompleteCompletedEventHandler bd;
        private getDataUploadStatusCompletedEventHandler be;
        private isJobCompleteCompletedEventHandler bf;
        private getJobStatusCompletedEventHandler bg;
        private publishDataCompletedEventHandler bh;
        private isPublishingCompleteCompletedEventHandler bi;
        private getPublishingStatusCompletedEventHandler bj;
        private getVariablesForSpaceCompletedEventHandler bk;
        private getDirectoryContentsCompletedEventHandler bl;
        private getDirectoryPermissionsCompletedEventHandler bm;
        private setDirectoryPermissionCompletedEventHandler bn;
        private setDirectoryPermissionsCompletedEventHandler bo;
        private copyFileOrDirectoryCompletedEventHandler bp;
        private copyFileCompletedEventHandler bq;
        private deleteFileOrDirectoryCompletedEventHandler br;
        private renameFileOrDirectoryCompletedEventHandler bs;
        private createNewDirectoryCompletedEventHandler bt;
        private checkAndCreateDirectoryCompletedEventHandler bu;
        private getLoadStatusCompletedEventHandler bv;
        private createNewSpaceCompletedEventHandler bw;
        private deleteSpaceCompletedEventHandler bx;
        private copyCustomSubjectAreaCompletedEventHandler bz;
        private listCustomSubjectAreasCompletedEventHandler ca;
        private getSubjectAreaContentCompletedEventHandler cb;
        private createSubjectAreaCompletedEventHandler cc;
        private renameSubjectAreaCompletedEventHandler cd;
        private setSubjectAreaPermissionsCompletedEventHandler ce;
        private getSubjectAreaPermissionsCompletedEventHandler cf;
        private setSubjectAreaDescriptionCompletedEventHandler cg;
        private getSubjectAreaDescriptionCompletedEventHandler ch;
        private setSubjectAreaCompletedEventHandler ci;
        private deleteSubjectAreaCompletedEventHandler cj;
        private listSpacesCompletedEventHandler ck;
        private deleteLastDataFromSpaceCompletedEventHandler cl;
        private deleteAllDataFromSpaceCompletedEventHandler cm;
        private executeScheduledReportCompletedEventHandler cn;
        private exportReportToPNGCompletedEventHandler co;
        private exportReportToPDFCompletedEventHandler cp;
        private exportReportToPPTCompletedEventHandler cq;
        private exportReportToXLSCompletedEventHandler cr;
        private exportReportToCSVCompletedEventHandler cs;
        private exportReportToRTFCompletedEventHandler ct;
        private getExportDataCompletedEventHandler cu;
        private setSpaceSSOPasswordCompletedEventHandler cv;
        private extractSalesforceDataCompletedEventHandler cw;
        private getSpaceJNLPFileCompletedEventHandler cx;
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.melsario.com/Logout", RequestNamespace="http://www.melsario.com/", ResponseNamespace="http://www.melsario.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void Logout(string token) {
            this.Invoke("Logout", new object[] {
                        token});
        }
        
        /// <remarks/>
        public void LogoutAsync(string token) {
            this.LogoutAsync(token, null);
        }
        
        /// <remarks/>
        public void LogoutAsync(string token, object userState) {
            if ((this.LogoutOperationCompleted == null)) {
                this.LogoutOperationCompleted = new System.Threading.SendOrPostCallback(this.OnLogoutOperationCompleted);
            }
            this.InvokeAsync("Logout", new object[] {
                        token}, this.LogoutOperationCompleted, userState);
        }
        
        private void OnLogoutOperationCompleted(object arg) {
            if ((this.LogoutCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.LogoutCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.melsario.com/Login", RequestNamespace="http://www.melsario.com/", ResponseNamespace="http://www.melsario.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string Login(string username, string password) {
            object[] results = this.Invoke("Login", new object[] {
                        username,
                        password});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void LoginAsync(string username, string password) {
            this.LoginAsync(username, password, null);
        }
        
        /// <remarks/>
        public void LoginAsync(string username, string password, object userState) {
            if ((this.LoginOperationCompleted == null)) {
                this.LoginOperationCompleted = new System.Threading.SendOrPostCallback(this.OnLoginOperationCompleted);
            }
            this.InvokeAsync("Login", new object[] {
                        username,
                        password}, this.LoginOperationCompleted, userState);
        }
        
        private void OnLoginOperationCompleted(object arg) {
            if ((this.LoginCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.LoginCompleted(this, new LoginCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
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
}
