using System;
using TorveNor;
using TorveNor.ServiceLayer.Services.Portal;
using Decisions.Redirector.Models;

namespace Decisions.Redirector
{
    public partial class Director : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            PortalRedirect();
        }
        private void PortalRedirect()
        {
            // These flags stay false unless the settings say otherwise, so the script falls back
            // to the non-HTML choice.
            bool htmlPortalEnabled = false;
            bool htmlPortalPreferred = false;
            bool osSupportsHtml = false;
           
            //Get Html Portal Settings to get flags
            PortalSettingsServiceClient portalClient = new PortalSettingsServiceClient();
            HTMLPortalSettings htmlPortalSettings = portalClient.GetHtmlPortalSettings();
            htmlPortalEnabled = htmlPortalSettings.EnableHtmlPortal;
            htmlPortalPreferred = htmlPortalSettings.PreferHtmlPortal;
           

            //Check if User Agent is Mobile OS
            osSupportsHtml = ((Request.UserAgent != null) && ((Request.Browser.IsMobileDevice == true) || (Request.UserAgent.IndexOf("iPad", StringComparison.OrdinalIgnoreCase) >= 0) || (Request.UserAgent.IndexOf("Mobile", StringComparison.OrdinalIgnoreCase) >= 0)));
            
            //Get Decisions base URI; for when redirecting back
            string baseUri = Helper.GetBaseUri();
            // Empty means there is no original address to return to.
            string goToUri = string.Empty;

            #region "UserRedirectURL"
            if (string.IsNullOrEmpty(Request["orgURL"]))
            {   
                //Try to get the Friendly URL name from the URL directory
                try
                {
                    if (System.Web.HttpContext.Current.Request.Url.ToString().Split(new string[] { baseUri }, StringSplitOptions.RemoveEmptyEntries).Length > 0)
                    {
                        goToUri = System.Web.HttpContext.Current.Request.Url.ToString().Split(new string[] { baseUri }, StringSplitOptions.RemoveEmptyEntries)[0];  // Gets Everything to the left of the divisor which will be the friendlyname request and parameters
                    }
                    //Check to see if we've got the Default friendly name in use which refers to index stating we don't need to redirect.
                    if (goToUri.Equals("/Default.aspx", StringComparison.InvariantCultureIgnoreCase))
                    {
                        // An empty goToUri tells the page script that no original address needs
                        // restoring.
                        goToUri = string.Empty;
                    }
                }
                catch (Exception anyError)
                {
                    // A failure here only gets logged; the page still renders and redirects
                    // without an original address.
                    Log newLog = new Log("Redirector Page");
                    newLog.LogError(this,anyError);
                }             
            }
            else
            {
                string pageURL = Request["orgURL"];
                // If orgURL does not contain the base URI, the whole value is kept and then has to
                // pass IsLocalPath below.
                goToUri = pageURL.Split(new string[] { baseUri }, StringSplitOptions.RemoveEmptyEntries)[0];
                //Only a path below the Decisions base URI is accepted as the original address
                if (!IsLocalPath(goToUri))
                {
                    goToUri = string.Empty;
                }
            }
            #endregion

            #region "RedirectPortal"
            //use Javascript to redirect to HTMLPortal if mobileDevice and if the mobileHTMLTurned on
            this.Page.ClientScript.RegisterStartupScript(Page.GetType(), "checkHTML", "RedirectPortal('" + System.Web.HttpUtility.JavaScriptStringEncode(baseUri) + "','" + osSupportsHtml + "','" + htmlPortalPreferred + "','" + htmlPortalEnabled + "','" + System.Web.HttpUtility.JavaScriptStringEncode(goToUri) + "')", true);
            #endregion
        }

        /// <summary>
        /// Accepts "/" or a path starting with a single "/"; "//host" and "/\host" are rejected
        /// because browsers read both as another host.
        /// </summary>
        private static bool IsLocalPath(string path)
        {
            if (string.IsNullOrEmpty(path) || path[0] != '/')
            {
                return false;
            }
            return path.Length == 1 || (path[1] != '/' && path[1] != '\\');
        }
    }


     
}
