namespace Melsario.MelsarioCommandService {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.Xml;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.18408")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="CommandWebServiceSoap", Namespace="http://www.melsario.com/")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(QueryResult))]
    public partial class CommandWebService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback LogoutOperationCompleted;
        
        private System.Threading.SendOrPostCallback LoginOperationCompleted;
        
        private System.Threading.SendOrPostCallback clearCacheInSpaceOperationCompleted;
        
        private System.Threading.SendOrPostCallback swapSpaceContentsOperationCompleted;
        
        private System.Threading.SendOrPostCallback copySpaceContentsOperationCompleted;
        
        private System.Threading.SendOrPostCallback copySpaceOperationCompleted;
        
        private System.Threading.SendOrPostCallback copyCatalogDirectoryOperationCompleted;
        
        private System.Threading.SendOrPostCallback resetPasswordOperationCompleted;
        
        private System.Threading.SendOrPostCallback addUserToSpaceOperationCompleted;
        
        private System.Threading.SendOrPostCallback listUsersInSpaceOperationCompleted;
        
        private System.Threading.SendOrPostCallback removeUserFromSpaceOperationCompleted;
        
        private System.Threading.SendOrPostCallback addGroupToSpaceOperationCompleted;
        
        private System.Threading.SendOrPostCallback removeGroupFromSpaceOperationCompleted;
        
        private System.Threading.SendOrPostCallback listGroupsInSpaceOperationCompleted;
        
        private System.Threading.SendOrPostCallback listGroupAclsInSpaceOperationCompleted;
        
        private System.Threading.SendOrPostCallback addAclToGroupInSpaceOperationCompleted;
        
        private System.Threading.SendOrPostCallback removeAclFromGroupInSpaceOperationCompleted;
        
        private System.Threading.SendOrPostCallback addUserToGroupInSpaceOperationCompleted;
        
        private System.Threading.SendOrPostCallback removeUserFromGroupInSpaceOperationCompleted;
        
        private System.Threading.SendOrPostCallback listUsersInGroupInSpaceOperationCompleted;
        
        private System.Threading.SendOrPostCallback listUserGroupMembershipOperationCompleted;
        
        private System.Threading.SendOrPostCallback listProxyUsersOperationCompleted;
        
        private System.Threading.SendOrPostCallback listOpenIDsOperationCompleted;
        
        private System.Threading.SendOrPostCallback addOpenIDOperationCompleted;
        
        private System.Threading.SendOrPostCallback removeOpenIDOperationCompleted;
        
        private System.Threading.SendOrPostCallback setUserDefaultSpaceOperationCompleted;
        
        private System.Threading.SendOrPostCallback listReleasesOperationCompleted;
        
        private System.Threading.SendOrPostCallback getUserReleaseOperationCompleted;
        
        private System.Threading.SendOrPostCallback setUserReleaseOperationCompleted;
        
        private System.Threading.SendOrPostCallback enableUserOperationCompleted;
        
        private System.Threading.SendOrPostCallback unlockUserOperationCompleted;
        
        private System.Threading.SendOrPostCallback deleteUserOperationCompleted;
        
        private System.Threading.SendOrPostCallback enableAccountOperationCompleted;
        
        private System.Threading.SendOrPostCallback addProxyUserOperationCompleted;
        
        private System.Threading.SendOrPostCallback removeProxyUserOperationCompleted;
        
        private System.Threading.SendOrPostCallback listCreatedUsersOperationCompleted;
        
        private System.Threading.SendOrPostCallback listManagedUsersOperationCompleted;
        
        private System.Threading.SendOrPostCallback listAllowedIpsOperationCompleted;
        
        private System.Threading.SendOrPostCallback addAllowedIpOperationCompleted;
        
        private System.Threading.SendOrPostCallback removeAllowedIpOperationCompleted;
        
        private System.Threading.SendOrPostCallback listAllowedIPAddrsForAccountOperationCompleted;
        
        private System.Threading.SendOrPostCallback addAllowedIPAddrForAccountOperationCompleted;
        
        private System.Threading.SendOrPostCallback removeAllowedIPAddrForAccountOperationCompleted;
        
        private System.Threading.SendOrPostCallback setVariableInSpaceOperationCompleted;
        
        private System.Threading.SendOrPostCallback addUserOperationCompleted;
        
        private System.Threading.SendOrPostCallback executeQueryInSpaceOperationCompleted;
        
        private System.Threading.SendOrPostCallback queryMoreOperationCompleted;
        
        private System.Threading.SendOrPostCallback beginDataUploadOperationCompleted;
        
        private System.Threading.SendOrPostCallback setDataUploadOptionsOperationCompleted;
        
        private System.Threading.SendOrPostCallback uploadDataOperationCompleted;
        
        private System.Threading.SendOrPostCallback finishDataUploadOperationCompleted;
        
        private System.Threading.SendOrPostCallback isDataUploadCompleteOperationCompleted;
        
        private System.Threading.SendOrPostCallback getDataUploadStatusOperationCompleted;
        
        private System.Threading.SendOrPostCallback isJobCompleteOperationCompleted;
        
        private System.Threading.SendOrPostCallback getJobStatusOperationCompleted;
        
        private System.Threading.SendOrPostCallback publishDataOperationCompleted;
        
        private System.Threading.SendOrPostCallback isPublishingCompleteOperationCompleted;
        
        private System.Threading.SendOrPostCallback getPublishingStatusOperationCompleted;
        
        private System.Threading.SendOrPostCallback getVariablesForSpaceOperationCompleted;
        
        private System.Threading.SendOrPostCallback getDirectoryContentsOperationCompleted;
        
        private System.Threading.SendOrPostCallback getDirectoryPermissionsOperationCompleted;
        
        private System.Threading.SendOrPostCallback setDirectoryPermissionOperationCompleted;
        
        private System.Threading.SendOrPostCallback setDirectoryPermissionsOperationCompleted;
        
        private System.Threading.SendOrPostCallback copyFileOrDirectoryOperationCompleted;
        
        private System.Threading.SendOrPostCallback copyFileOperationCompleted;
        
        private System.Threading.SendOrPostCallback deleteFileOrDirectoryOperationCompleted;
        
        private System.Threading.SendOrPostCallback renameFileOrDirectoryOperationCompleted;
        
        private System.Threading.SendOrPostCallback createNewDirectoryOperationCompleted;
        
        private System.Threading.SendOrPostCallback checkAndCreateDirectoryOperationCompleted;
        
        private System.Threading.SendOrPostCallback getLoadStatusOperationCompleted;
        
        private System.Threading.SendOrPostCallback createNewSpaceOperationCompleted;
        
        private System.Threading.SendOrPostCallback deleteSpaceOperationCompleted;
        
        private System.Threading.SendOrPostCallback copyCustomSubjectAreaOperationCompleted;
        
        private System.Threading.SendOrPostCallback listCustomSubjectAreasOperationCompleted;
        
        private System.Threading.SendOrPostCallback getSubjectAreaContentOperationCompleted;
        
        private System.Threading.SendOrPostCallback createSubjectAreaOperationCompleted;
        
        private System.Threading.SendOrPostCallback renameSubjectAreaOperationCompleted;
        
        private System.Threading.SendOrPostCallback setSubjectAreaPermissionsOperationCompleted;
        
        private System.Threading.SendOrPostCallback getSubjectAreaPermissionsOperationCompleted;
        
        private System.Threading.SendOrPostCallback setSubjectAreaDescriptionOperationCompleted;
        
        private System.Threading.SendOrPostCallback getSubjectAreaDescriptionOperationCompleted;
        
        private System.Threading.SendOrPostCallback setSubjectAreaOperationCompleted;
        
        private System.Threading.SendOrPostCallback deleteSubjectAreaOperationCompleted;
        
        private System.Threading.SendOrPostCallback listSpacesOperationCompleted;
        
        private System.Threading.SendOrPostCallback deleteLastDataFromSpaceOperationCompleted;
        
        private System.Threading.SendOrPostCallback deleteAllDataFromSpaceOperationCompleted;
        
        private System.Threading.SendOrPostCallback executeScheduledReportOperationCompleted;
        
        private System.Threading.SendOrPostCallback exportReportToPNGOperationCompleted;
        
        private System.Threading.SendOrPostCallback exportReportToPDFOperationCompleted;
        
        private System.Threading.SendOrPostCallback exportReportToPPTOperationCompleted;
        
        private System.Threading.SendOrPostCallback exportReportToXLSOperationCompleted;
        
        private System.Threading.SendOrPostCallback exportReportToCSVOperationCompleted;
        
        private System.Threading.SendOrPostCallback exportReportToRTFOperationCompleted;
        
        private System.Threading.SendOrPostCallback getExportDataOperationCompleted;
        
        private System.Threading.SendOrPostCallback setSpaceSSOPasswordOperationCompleted;
        
        private System.Threading.SendOrPostCallback extractSalesforceDataOperationCompleted;
        
        private System.Threading.SendOrPostCallback getSpaceJNLPFileOperationCompleted;
        
        private System.Threading.SendOrPostCallback getSpaceStatisticsOperationCompleted;
        
        private System.Threading.SendOrPostCallback modifyRealTimeConnectionInformationOperationCompleted;
        
        private System.Threading.SendOrPostCallback setUserPasswordOperationCompleted;
        
        private System.Threading.SendOrPostCallback clearDashboardCacheOperationCompleted;
        
        private System.Threading.SendOrPostCallback renameDashboardOperationCompleted;
        
        private System.Threading.SendOrPostCallback renameDashboardPageOperationCompleted;
        
        private System.Threading.SendOrPostCallback enableSourceInSpaceOperationCompleted;
        
        private System.Threading.SendOrPostCallback listLanguagesOperationCompleted;
        
        private System.Threading.SendOrPostCallback getLanguageForUserOperationCompleted;
        
        private System.Threading.SendOrPostCallback setLanguageForUserOperationCompleted;
        
        private System.Threading.SendOrPostCallback setSpaceNameOperationCompleted;
        
        private System.Threading.SendOrPostCallback setSpaceCommentsOperationCompleted;
        
        private System.Threading.SendOrPostCallback setEmailFromForSpaceOperationCompleted;
        
        private System.Threading.SendOrPostCallback setEmailSubjectForSpaceOperationCompleted;
        
        private System.Threading.SendOrPostCallback setBackgroundColorForSpaceOperationCompleted;
        
        private System.Threading.SendOrPostCallback setForegroundColorForSpaceOperationCompleted;
        
        private System.Threading.SendOrPostCallback setLogoForSpaceOperationCompleted;
        
        private System.Threading.SendOrPostCallback setDefaultLogoForSpaceOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;
        
        public CommandWebService() {
            this.Url = global::Melsario.Properties.Settings.Default.Melsario_MelsarioCommandService_CommandWebService;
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
        
        public event LogoutCompletedEventHandler LogoutCompleted;
        
        public event LoginCompletedEventHandler LoginCompleted;
        
        public event clearCacheInSpaceCompletedEventHandler clearCacheInSpaceCompleted;
        
        public event swapSpaceContentsCompletedEventHandler swapSpaceContentsCompleted;
        
        public event copySpaceContentsCompletedEventHandler copySpaceContentsCompleted;
        
        public event copySpaceCompletedEventHandler copySpaceCompleted;
        
        public event copyCatalogDirectoryCompletedEventHandler copyCatalogDirectoryCompleted;
        
        public event resetPasswordCompletedEventHandler resetPasswordCompleted;
        
        public event addUserToSpaceCompletedEventHandler addUserToSpaceCompleted;
        
        public event listUsersInSpaceCompletedEventHandler listUsersInSpaceCompleted;
        
        public event removeUserFromSpaceCompletedEventHandler removeUserFromSpaceCompleted;
        
        public event addGroupToSpaceCompletedEventHandler addGroupToSpaceCompleted;
        
        public event removeGroupFromSpaceCompletedEventHandler removeGroupFromSpaceCompleted;
    }
}
