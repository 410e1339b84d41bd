/*
 * Gathers several small types used for URL and data views. Two models hold the choices for
 * building a copyable run address, one for flows and one for pages or reports, each with fixed
 * option lists for display type, embed type, size and credential. A third model holds the choices
 * for calling an element as a service. Helper.GetBaseUri derives the site's base address from the
 * current request, and DataGrid pairs report column info with rows. Apart from GetBaseUri, none of
 * these types computes anything.
 */
using TorveNor.Design.Flow;
using Decisions.Web.Mvc.Host.Properties;
using TorveNor.Design.Flow.Mapping;
using System.Web;

using System.Collections.Generic;
using TorveNor.Design.Properties;
using TorveNor.Design.Properties.Attributes;
using TorveNor.Design.Properties.Providers;
using TorveNor.Design.ConfigurationStorage;
using TorveNor.Design;
using TorveNor;
using System;
using TorveNor.Design.ConfigurationStorage.Attributes;
using TorveNor.Design.ConfigurationStorage.Interfaces;
using Decisions.Web.Mvc.Host.Infrastructure;
using TorveNor.Design.Report.Service.Comunication;

namespace Decisions.Web.Mvc.Host.Models
{
    /// <summary>
    /// FlowId, Alias, EditingContext and DisplayType correspond by name to the arguments of
    /// RunFlowActionHandler's two methods. The model itself builds no URL.
    /// </summary>
    public class CopyFlowUrlModel
    {
        private string flowId;
        private string folderId;
        private string alias;
        private string editingContext;
        private string displayType;
        private string embedType;
        private string credential;
        private bool autoRestartOnComplete;

        /// <summary>
        /// These are kept independent of Credential. The model neither requires them nor clears
        /// them when another credential option is chosen.
        /// </summary>
        private string sessionValue;
        private string userId;
        private string password;

        /// <summary>
        /// Both default to 0 until set. Nothing here ties them to SelectedSizeType, so they keep
        /// their values whatever size option is chosen.
        /// </summary>
        private double height;
        private double width;

        private string selectedSizeType;

        /// <summary>
        /// Each entry is a pair of strings. The array is null until set, so readers must allow for
        /// there being none.
        /// </summary>
        private KeyValuePair<string, string>[] namedSessions;

        /// <summary>
        /// The option lists are public fields, not properties, and each instance builds its own
        /// arrays, which any holder can change. DisplyTypeOptions includes "HTML", the one value
        /// the run-URL builders test for. "Auto" and "Silverlight" send those builders down their
        /// .aspx branches.
        /// </summary>
        public string[] DisplyTypeOptions = new string[] { "Auto", "Silverlight", "HTML" };
        public string[] EmbedTypeOptions = new string[] { "Sharepoint", "Website", "Direct url" };
        public string[] SizeOptions = new string[] { "Auto", "Specify", "Maximum" };
        /// <summary>
        /// DisplayType, EmbedType, SelectedSizeType and Credential are free strings. Nothing checks
        /// that they hold one of these listed options.
        /// </summary>
        public string[] CredentialOptions = new string[] { "Login", "UserId/PW", "Named Session(list)", "Guest" };
        
        public string FlowId
        {
            get { return this.flowId; }
            set { this.flowId = value; }
        }

        public string FolderId
        {
            get { return this.folderId; }
            set { this.folderId = value; }
        }

        public string Alias
        {
            get { return this.alias; }
            set { this.alias = value; }
        }

        public string EditingContext
        {
            get { return this.editingContext; }
            set { this.editingContext = value; }
        }

        public string DisplayType
        {
            get { return this.displayType; }
            set { this.displayType = value; }
        }

        public string EmbedType
        {
            get { return this.embedType; }
            set { this.embedType = value; }
        }

        public string Credential
        {
            get { return this.credential; }
            set { this.credential = value; }
        }
        public bool AutoRestartOnComplete
        {
            get { return this.autoRestartOnComplete; }
            set { this.autoRestartOnComplete = value; }
        }

        public string SessionValue
        {
            get { return this.sessionValue; }
            set { this.sessionValue = value; }
        }

        public string UserID
        {
            get { return this.userId; }
            set { this.userId = value; }
        }

        public string Password
        {
            get { return this.password; }
            set { this.password = value; }
        }

        public double Height
        {
            get { return height; }
            set { this.height = value; }
        }

        public double Width
        {
            get { return this.width; }
            set { this.width = value; }
        }
        public string SelectedSizeType
        {
            get { return this.selectedSizeType; }
            set { this.selectedSizeType = value; }
        }

        public KeyValuePair<string,string>[] NamedSessions
        {
            get { return this.namedSessions; }
            set { this.namedSessions = value; }
        }
    }

    /// <summary>
    /// Same layout as CopyFlowUrlModel, but keyed by EntityId, adding a Heading and leaving out
    /// alias, editing context and auto-restart. EntityId and FolderId correspond by name to the ids
    /// taken by the page and report URL builders.
    /// </summary>
    public class CopyPageAndReportUrlModel
    {
        private string entityId;
        private string folderId;
        private string displayType;
        private string embedType;
        private string credential;
        private string heading;

        private string sessionValue;
        private string userId;
        private string password;

        private double height;
        private double width;

        private string selectedSizeType;

        private KeyValuePair<string,string>[] namedSessions;

        /// <summary>
        /// The same four option lists as the flow model, repeated rather than shared, so a change
        /// to one set does not reach the other.
        /// </summary>
        public string[] DisplyTypeOptions = new string[] { "Auto", "Silverlight", "HTML" };
        public string[] EmbedTypeOptions = new string[] { "Sharepoint", "Website", "Direct url"};
        public string[] SizeOptions = new string[] { "Auto", "Specify", "Maximum"};
        public string[] CredentialOptions = new string[] { "Login", "UserId/PW", "Named Session(list)", "Guest" };
        
        public string EntityId
        {
            get { return this.entityId; }
            set { this.entityId = value; }
        }

        public string FolderId
        {
            get { return this.folderId; }
            set { this.folderId = value; }
        }
        public string DisplayType
        {
            get { return this.displayType; }
            set { this.displayType = value; }
        }
        public string EmbedType
        {
            get { return this.embedType; }
            set { this.embedType = value; }
        }
        public string SelectedSizeType
        {
            get { return this.selectedSizeType; }
            set { this.selectedSizeType = value; }
        }
        public string Credential
        {
            get { return this.credential; }
            set { this.credential = value; }
        }
        public string Heading
        {
            get { return this.heading; }
            set { this.heading = value; }
        }
        public string SessionValue
        {
            get { return this.sessionValue; }
            set { this.sessionValue = value; }
        }
        public string UserID
        {
            get { return this.userId; }
            set { this.userId = value; }
        }
        public string Password
        {
            get { return this.password; }
            set { this.password = value; }
        }
        public double Height
        {
            get { return height; }
            set { this.height = value; }
        }

        public double Width
        {
            get { return this.width; }
            set { this.width = value; }
        }

        public KeyValuePair<string, string>[] NamedSessions
        {
            get { return this.namedSessions; }
            set { this.namedSessions = value; }
        }

    }
    /// <summary>
    /// Holds the element name, folder, endpoint, call kind, credential and output format chosen for
    /// a service call. It also carries the IsReport and ShouldGenerateService flags.
    /// </summary>
    public class ViewServiceCallAPI
    {
        private string elementName;
        private string folderId;
        private string endpoint;
        private string displayType;
        private string credential;
        private bool isReport;
        private string selectedRestData;

        private KeyValuePair<string,string>[] namedSessions;

        private string sessionValue;
        private string userId;
        private string password;
        private bool shouldGenerateService;
        /// <summary>
        /// Here DisplayTypeOptions lists call kinds (REST, SimpleHTTP, WCF, Webservice), not the
        /// Auto/Silverlight/HTML set used by the two URL models.
        /// </summary>
        public string[] DisplayTypeOptions = new string[] { "REST", "SimpleHTTP", "WCF", "Webservice" };
        public string[] RestDataOptions = new string[] { "XML", "JSON", "Raw" };
        public string[] CredentialOptions = new string[] { "Login", "UserId/PW", "Named Session(list)", "Guest"};
        /// <summary>
        /// Two format lists sit side by side, and the report list offers CSV and Excel instead of
        /// Raw. This class does not choose between them by IsReport.
        /// </summary>
        public string[] RestDataOptionsForReport = new string[] { "XML", "JSON", "CSV" , "Excel"   };
        public string ElementName
        {
            get { return this.elementName; }
            set { this.elementName = value; }
        }

        public string FolderId
        {
            get { return this.folderId; }
            set { this.folderId = value; }
        }

        public string EndPoint
        {
            get { return this.endpoint; }
            set { this.endpoint = value; }
        }
        public string DisplayType
        {
            get { return this.displayType; }
            set { this.displayType = value; }
        }
        public string Credential
        {
            get { return this.credential; }
            set { this.credential = value; }
        }
        public bool IsReport
        {
            get { return this.isReport; }
            set { this.isReport = value; }
        }
        public string SelectedRestData
        {
            get { return this.selectedRestData; }
            set { this.selectedRestData = value; }
        }
        public KeyValuePair<string, string>[] NamedSessions
        {
            get { return this.namedSessions; }
            set { this.namedSessions = value; }
        }

        public string SessionValue
        {
            get { return this.sessionValue; }
            set { this.sessionValue = value; }
        }
        public string UserID
        {
            get { return this.userId; }
            set { this.userId = value; }
        }
        public string Password
        {
            get { return this.password; }
            set { this.password = value; }
        }
        public bool ShouldGenerateService
        {
            get { return this.shouldGenerateService; }
            set { this.shouldGenerateService = value; }
        }

    }
    public class Helper
    {
        public static string GetBaseUri()
        {
            var request = HttpContext.Current.Request;
            if (request.ApplicationPath != null)
            {
                string[] pathSegments = request.ApplicationPath.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
                // For a site at the root, ApplicationPath "/" splits into no segments. Only scheme
                // and authority are then returned, with no trailing slash.
                if (pathSegments.Length == 0)
                    return string.Format("{0}://{1}", request.Url.Scheme, request.Url.Authority);
                return string.Format("{0}://{1}/{2}", request.Url.Scheme, request.Url.Authority, pathSegments[0]);
            }

            // A null application path yields an empty string rather than a partial address.
            return string.Empty;
        }
    }

    /// <summary>
    /// Holds a report's column descriptions and its rows, each row paired with a string. The two
    /// arrays are set independently, and nothing checks that they line up.
    /// </summary>
    public class DataGrid
    {
        private ReportColumnInfo[] columns;
        private Tuple<string,ReportRow>[] rows;

        public ReportColumnInfo[] Columns
        {
            get { return this.columns; }
            set { this.columns = value; }
        }
        public Tuple<string, ReportRow>[] Rows
        {
            get { return this.rows; }
            set { this.rows = value; }
        }
    }
}
