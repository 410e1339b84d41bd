/*
 * Sets up the MVC host application: filters, routes, model binders, the mobile display mode,
 * script and style bundles, and the per-request portal settings and user identity.
 * Application_Start wires everything once, checking for the KnownTypes folder before bundles are
 * registered. Each request then runs Application_BeginRequest, which loads the HTML portal
 * settings into static fields the first time only, and Application_AuthenticateRequest, which can
 * sign a guest in for an assignment and turns the forms ticket name into a DecisionsPrincipal.
 * Unhandled errors end in Application_Error, which renders the common error page through
 * PageController.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Web.Optimization;
using System.Web.Routing;
using System.Web.Security;
using System.Web.WebPages;
using Decisions.Web.Mvc.Host.Areas.HtmlPage.Controllers;
using Decisions.Web.Mvc.Host.Model_Binders;
using TorveNor.ServiceLayer.Services.Portal;
using TorveNor.Net;
using Decisions.Web.Mvc.Host.Filters;
using TorveNor.ServiceLayer.Services.Accounts;
using TorveNor.ServiceLayer.Services.Assignments;
using TorveNor.ServiceLayer.Utilities;
using Decisions.Web.MVC.Host.Controllers;
using Decisions.Web.Security;
using System.Security.Principal;
using System.IO;
using System.ServiceModel;
using Microsoft.Win32;
using Decisions.Web.Mvc.Host.Helpers;

namespace Decisions.Web.MVC.Host
{
    // Note: For instructions on enabling IIS6 or IIS7 classic mode, 
    // visit http://go.microsoft.com/?LinkId=9394801

    public class MvcApplication : System.Web.HttpApplication
    {
        public const string MOBILE_VIEW_NAME = "Mobile";
        private const string WEB_HOST_REGISTRY_KEY = @"SOFTWARE\Decisions\Web Host";
        private const string WEB_HOST_LOCAL_PATH_REGISTRY_VALUE = @"WebHostLocalPath";

        /// <summary>
        /// These static settings stay null until the first request reaches
        /// Application_BeginRequest, which fills all nine from one HTML portal settings call. A
        /// null enableHtmlPortal is what triggers that load.
        /// </summary>
        public static bool? enableHtmlPortal;
        public static bool? preferHtmlPortal;
        public static bool? showSilverlightActions;
        public static bool? showSilverlightPageOptionsAlways;
        public static bool? showSilverlight;
        public static string silverlightPageNamePrefix;
        public static string silverlightPageNameSuffix;
        public static string htmlPageNamePrefix;
        public static string htmlPageNameSuffix;
        public static bool showSpinnerForFlowRuntime = false;

        #region ShowDeveloperLevelErrors
        public static bool ShowDeveloperLevelErrors = false;
        #endregion

        public static bool IsMobileReqest = false;

        /// <summary>
        /// Adds the session fault filter before the standard HandleErrorAttribute and then
        /// registers the mobile display mode. Call this once per start-up, because each call
        /// inserts another display mode at the front of the list.
        /// </summary>
        public static void RegisterGlobalFilters(GlobalFilterCollection filters)
        {
            filters.Add(new HandleInvalidUserSessionException());
            filters.Add(new HandleErrorAttribute());

            EvaluateDisplayMode();
        }

        public static void RegisterRoutes(RouteCollection routes)
        {
            // Keeps requests for .axd handler resources out of MVC routing so their handlers serve
            // them directly.
            routes.IgnoreRoute("{resource}.axd/{*pathInfo}");

            // Routes are tried in order, so these specific patterns must stay ahead of the Default
            // route at the end. The catch-all parameter takes every remaining segment: "Path/A/B"
            // gives folder = "A/B" and nav = Path on Home/Index.
            routes.MapRoute(
                 "Navigate to Path",                                           // Route name
                 "Path/{*folder}",                           // URL with parameters
                 new { controller = "Home", action = "Index", nav = HomeController.FolderNavType.Path }  // Parameter defaults
            );

            // Same as the path route, but the tail is treated as a folder id: "Id/123" gives
            // folder = "123" and nav = Id.
            routes.MapRoute(
                 "Navigate to Folder Id",                                           // Route name
                 "Id/{*folder}",                           // URL with parameters
                 new { controller = "Home", action = "Index", nav = HomeController.FolderNavType.Id }  // Parameter defaults
            );

            // "API/Script" with no service name falls back to serviceName = "DataTypes", so
            // API/Script/DataTypes and API/Script reach the same result.
            routes.MapRoute(
                "API Scripts",
                "API/Script/{serviceName}",
                new { controller = "API", action = "Script", serviceName = "DataTypes" }
            );

            // MVC route to handle server-side logical folder navigation
            routes.MapRoute(
                "Folder default",
                "Folder/{*id}",
                new { controller = "Folder", action = "Index", id = UrlParameter.Optional }
            );
            
            // Traditional route to handle ImageUrls in CSS referencing Image handler by URL
            routes.MapRoute(
                "Traditional CSS image resource link handler",
                "js/ImageHandler.ashx",
                new { controller = "Theme", action = "Image" }
            );


            // The catch-all controller/action/id pattern must stay last, or it would match URLs
            // meant for the routes above it.
            routes.MapRoute(
                "Default",                                           // Route name
                "{controller}/{action}/{id}",                           // URL with parameters
                new { controller = "Home", action = "Index", id = UrlParameter.Optional }  // Parameter defaults
            );
        }
        
        /// <summary>
        /// Every string[] action parameter in the application is bound through this binder. A
        /// second Add for the same type throws, so this must run only once.
        /// </summary>
        public static void RegisterModelBinders(ModelBinderDictionary modelBinders)
        {
            modelBinders.Add(typeof(String[]), new CommaSeperatedStringArrayModelBinder());
        }

        protected void Application_Start()
        {
            // Area routes are registered first, so they sit in the route table ahead of the routes
            // added by RegisterRoutes, including Default.
            AreaRegistration.RegisterAllAreas();

            // Adds a value provider so action parameters can be bound from JSON request bodies as
            // well as form and query values.
            ValueProviderFactories.Factories.Add(new JsonValueProviderFactory());

            RegisterGlobalFilters(GlobalFilters.Filters);
            RegisterRoutes(RouteTable.Routes);
            RegisterModelBinders(ModelBinders.Binders);

            // Looks for the KnownTypes folder under ~/SL/Instances first and falls back to
            // ~/Instances. If neither exists, start-up fails with FileNotFoundException before
            // DynamicKnownTypes is initialised.
            String KnownTypesPath = System.Web.HttpContext.Current.Server.MapPath("~/SL/Instances/Decisions.CONTROLINSTANCE/KnownTypes");
            if (!Directory.Exists(KnownTypesPath))
                KnownTypesPath = System.Web.HttpContext.Current.Server.MapPath("~/Instances/Decisions.CONTROLINSTANCE/KnownTypes");
            if (!Directory.Exists(KnownTypesPath))
                throw new FileNotFoundException("KnownTypes");

            DynamicKnownTypes.GetInstance().Initialize(KnownTypesPath);

            // Bundle registration runs last and any exception is caught here, so a failure cannot
            // stop the application from starting. If RegisterMobileBundles throws, RegisterBundles
            // is skipped for the rest of the run.
            try
            {
                RegisterMobileBundles(BundleTable.Bundles);
                RegisterBundles(BundleTable.Bundles);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Reads the install path from HKLM\SOFTWARE\Decisions\Web Host. A missing key and a
        /// missing value raise plain Exceptions with different messages. A value stored as a
        /// non-string type makes the cast throw instead.
        /// </summary>
        public static String GetWebHostLocalPath()
        {
            RegistryKey pKey = Registry.LocalMachine.OpenSubKey(WEB_HOST_REGISTRY_KEY);
            if (pKey == null)
                throw new Exception("error, web host is not installed");
            String pPath = (String)pKey.GetValue(WEB_HOST_LOCAL_PATH_REGISTRY_VALUE);
            if (pPath == null)
                throw new Exception("error, web host is not properly installed");

            return pPath;
        }

        protected void Application_BeginRequest(object sender, EventArgs e)
        {
            // Runs on every request, before the settings check below.
            ServiceClientsAspNetHelper.Setup();

            // Only the first request with enableHtmlPortal still null calls the portal settings
            // service. Later requests reuse the static values until the application restarts.
            if (enableHtmlPortal == null)
            {

                PortalSettingsServiceClient portalSettingsService = new PortalSettingsServiceClient();
                HTMLPortalSettings htmlPortalSettings = portalSettingsService.GetHtmlPortalSettings();

                enableHtmlPortal = htmlPortalSettings.EnableHtmlPortal;
                htmlPageNamePrefix = htmlPortalSettings.HtmlPageNamePrefix;
                htmlPageNameSuffix = htmlPortalSettings.HtmlPageNameSuffix;
                preferHtmlPortal = htmlPortalSettings.PreferHtmlPortal;
                showSilverlightActions = htmlPortalSettings.ShowSilverlightActions;
                showSilverlightPageOptionsAlways = htmlPortalSettings.ShowSilverlightPageOptionsAlways;
                silverlightPageNamePrefix = htmlPortalSettings.SilverlightPageNamePrefix;
                silverlightPageNameSuffix = htmlPortalSettings.SilverlightPageNameSuffix;
                showSilverlight = htmlPortalSettings.ShowSilverLight;
            }

        }

        /// <summary>
        /// this event runs every time a request is submitted to the controller.  We are handling authentication
        /// with dependency injection, and this is the best place to initialize an abstract user context.  This happens
        /// after the default mvc authentication, which is used to provide a session on any request.  We are using
        /// our "UserName" property in the authentication ticket to determine what the user context should be.
        /// </summary>
        protected void Application_AuthenticateRequest(object sender, EventArgs e)
        {
            // The guest branch is tried only for requests that are not already signed in. It reads
            // the portal settings from the service on each such request.
            if (!Request.IsAuthenticated)
            {
                PortalSettingsServiceClient portalSettingsService = new PortalSettingsServiceClient();
                PortalSettings portalSettings = portalSettingsService.GetPortalSettings();
                if (portalSettings.EnableGuestAccount)
                {
                    // The test looks for "RunAssignment" anywhere in the absolute URI, ignoring
                    // case, and also needs an AssignmentId query value. For example,
                    // /Home/RunAssignment?AssignmentId=42 qualifies; the same path without
                    // AssignmentId does not.
                    if (Request.Url.AbsoluteUri.IndexOf("RunAssignment", StringComparison.OrdinalIgnoreCase) > -1
                        && Request.QueryString["AssignmentId"] != null)
                    {
                        // Any failure while checking or logging in the guest is swallowed, so the
                        // request goes on unauthenticated.
                        try
                        {
                            GuestUserContext guestUserContext = new GuestUserContext();
                            AssignmentServiceClient cltAssignmentService = new AssignmentServiceClient();
                            string sAssignmentId = Request["AssignmentId"];
                            // The guest is signed in only when the assignment service reports that
                            // the "GUEST ACCOUNT" account is assigned to this assignment.
                            bool canAccessAssignment = cltAssignmentService.IsAccountEffectivelyAssignedTo(guestUserContext, "GUEST ACCOUNT", sAssignmentId);
                            // SetAuthCookie only writes a response cookie and leaves Context.User
                            // unchanged. Request.IsAuthenticated therefore stays false for this
                            // request, and the guest identity takes effect from the next request
                            // that sends the cookie. "GUEST\t" splits into "GUEST" and an empty
                            // field, which matches the GUEST case below.
                            if (canAccessAssignment)
                            {
                                // get the guest session and create authentication ticket
                                var userId = "GUEST\t";

                                // generate new forms authentication cookie
                                FormsAuthentication.SetAuthCookie(userId, false);

                                //login as guest
                                AccountServiceClient accountService = new AccountServiceClient();
                                SessionUserContext sessionUserContext = null;
                                sessionUserContext = accountService.LoginUser(guestUserContext);

                                // huge hack -- we are storing the session id in our own cookie as well, as the new decisionssessionid.
                                System.Web.HttpContext.Current.Response.Cookies.Add(new System.Web.HttpCookie("DecisionsSessionID", sessionUserContext.SessionValue));
                            }
                        }
                        catch (Exception)
                        { }
                    }
                }
            }
            // The ticket name is a tab-separated record whose first field names the kind of user
            // context: "UPC\tuser\tpassword[\tname]", "SUC\tsessionValue[\tname]", "GUEST\t", or
            // "FBC$<id>".
            if (Request.IsAuthenticated)
            {
                var userData = Context.User.Identity.Name;

                if (!String.IsNullOrEmpty(userData))
                {
                    var userDataArray = userData.Split(new char[] { '\x09' });

                    AbstractUserContext userContext = null;

                    var name = (String)null;
                    var user = (String)null;

                    if (userDataArray.Length > 0)
                    {
                        switch (userDataArray[0])
                        {
                            case "UPC":
                                // A UPC ticket must carry at least three fields, or this indexing
                                // throws. A display name is read only when a non-empty fourth
                                // field is present.
                                userContext = new PasswordCredentialsUserContext() { UserID = userDataArray[1], Password = userDataArray[2] };
                                user = userDataArray[1];
                                if (userDataArray.Length > 3 && !String.IsNullOrEmpty(userDataArray[3]))
                                    name = userDataArray[3];

                                break;

                            case "SUC":
                                // For SUC the session value doubles as the user name. A non-empty
                                // third field is read as the display name.
                                userContext = new SessionUserContext() { SessionValue = userDataArray[1] };
                                user = userDataArray[1];

                                if (userDataArray.Length > 2 && !String.IsNullOrEmpty(userDataArray[2]))
                                    name = userDataArray[2];

                                break;

                            case "GUEST":
                                userContext = new GuestUserContext();
                                user = "GUEST";
                                break;

                            default:
                                // The Facebook callback (001's FacebookCredentialsHandler) signs in as "FBC$<facebook id>".
                                if (userDataArray[0].StartsWith("FBC$"))
                                {
                                    // Strips the four-character "FBC$" prefix, so "FBC$12345"
                                    // gives user "12345". A first field that matches no case and
                                    // lacks this prefix leaves both user and userContext null, and
                                    // they are passed on as null.
                                    user = userDataArray[0].Substring(4);
                                    userContext = new FacebookCredentialsUserContext() { FacebookID = user };
                                }
                                break;
                        }

                        // huge hack -- we are storing the session id in our own cookie as well, as the new decisionssessionid
                        if (userContext is SessionUserContext)
                            Response.Cookies.Add(new System.Web.HttpCookie("DecisionsSessionID", ((SessionUserContext)userContext).SessionValue));

                        // Replaces the forms principal with one that carries the user context
                        // built above, so later code reads the context from Context.User.
                        DecisionsIdentity dsi = new DecisionsIdentity(TorveNor.ServiceClientFactory.InstanceName, user, userContext);
                        Context.User = new DecisionsPrincipal(dsi);
                    }
                    else
                    {
                        //no user data in the authentication ticket, clear the user
                        Context.User = null;
                    }
                }
            }
        }

        protected void Application_Error(object sender, EventArgs e)
        {
            // ClearError must come before rendering, or ASP.NET's own custom error handling would
            // take over the response. The exception itself goes to the action as a route value.
            Exception exc = Server.GetLastError();
            // Clear the error from the server's memory so that custom errors are not bypassed
            Server.ClearError();
            // Set up the ErrorController to respond to the request
            RouteData rd = new RouteData();
            rd.Values.Add("controller", "Error");
            rd.Values.Add("action", "CommonErrorPage");
            rd.Values.Add("exception", exc);
            // Because the controller is built directly, the "Error" controller value does not
            // choose the class. PageController runs the action named in the route data.
            IController controller = new PageController();
            controller.Execute(new RequestContext(new HttpContextWrapper(Context), rd));

        }

        private static void EvaluateDisplayMode()
        {
            // Inserting at index 0 makes the "Mobile" mode checked before the default modes, so a
            // view such as Index.Mobile.cshtml wins whenever the condition holds.
            DisplayModeProvider.Instance.Modes.Insert(0, new DefaultDisplayMode(MOBILE_VIEW_NAME)
            {
                ContextCondition = (ctx) =>
                {
                    // GetOverriddenBrowser returns the browser override set for the request, or
                    // the real browser when there is none.
                    var overrideBrowser = System.Web.WebPages.BrowserHelpers.GetOverriddenBrowser(ctx);
                    // The condition is true for any mobile device, or for a user agent containing
                    // "iPad" or "Mobile" in any case. An iPad user agent therefore gets mobile
                    // views even though its IsMobileDevice is false.
                    if (overrideBrowser != null && (overrideBrowser.IsMobileDevice || ((ctx.Request.UserAgent != null) && (ctx.Request.UserAgent.IndexOf("iPad", StringComparison.OrdinalIgnoreCase) >= 0 || ctx.Request.UserAgent.IndexOf(MOBILE_VIEW_NAME, StringComparison.OrdinalIgnoreCase) >= 0))))
                        return true;

                    return false;
                }
            });
        }

        private bool RunSetupClientFactory()
        {
            String[] fileExtensionToIgnore =
            {
                ".png",".jpg",".css",".js",".gif",".bmp"
            };


            var currentPath = Request.Url.AbsoluteUri;
            var returnFlag = true;

            if (currentPath.LastIndexOf(".") > 0)
            {
                var fileExtension = currentPath.Substring(currentPath.LastIndexOf('.'), (currentPath.Length - currentPath.LastIndexOf('.')));

                if (!String.IsNullOrEmpty(fileExtension) && fileExtensionToIgnore.Contains(fileExtension.ToLower()))
                {
                    returnFlag = false;
                }
            }

            return returnFlag;
        }

        private void RegisterMobileBundles(BundleCollection bundles)
        {
            // Bundles used by the mobile views. Some script files appear in more than one bundle,
            // because each bundle is served as its own unit.
            bundles.Add(new ScriptBundle("~/bundles/combinedjsRunAction").Include(
                "~/Scripts/jquery.mousewheel.js",
                "~/Scripts/jquery.unobtrusive-ajax.js",
                "~/Scripts/Decisions.Layout.js",
                "~/Scripts/DigitsEditor/jquery.numeric.js",
                "~/Scripts/jquery.jstree.js",
                "~/Scripts/Decisions.Components.js",
                "~/Scripts/local_events.js",
                "~/Scripts/Decisions.Container.Helper.js",
                "~/Scripts/jqGrid/grid.locale-en.js",
                "~/Scripts/jqGrid/jquery.jqGrid.src.js",
                "~/Scripts/jqGrid/jquery.jqGrid.fluid.js",
                "~/Scripts/jqGrid/jqgrid.helper.js"
            ));

            bundles.Add(new ScriptBundle("~/bundles/combinedjsCommon").Include(
                "~/Scripts/jquery.mobile-1.3.0.js",
                "~/Scripts/jquery.cookie.js",
                "~/Scripts/pubsub.js",
                "~/Scripts/Decisions.NavigationItemStorage.js",
                "~/Scripts/Decisions.ClientEvents.js",
                "~/Scripts/site.js",
                "~/Scripts/navigation-mobile.js",
                "~/Scripts/actionhandlers.js",
                "~/Scripts/jquery.menu.js",
                "~/Scripts/Decisions.Logging.js"
            ));

            bundles.Add(new ScriptBundle("~/bundles/combinedjsformobilemvc").Include(
                "~/Scripts/jquery.mousewheel.js",
                "~/Scripts/jquery.menu.js",
                "~/Scripts/init.js",
                "~/Scripts/Decisions.Logging.js",
                "~/Scripts/Decisions.Layout.js",
                "~/Scripts/Decisions.Components.js",
                "~/Scripts/local_events.js",
                "~/Scripts/Decisions.Container.Helper.js",
                "~/Scripts/jquery.unobtrusive-ajax.js"
            ));

            bundles.Add(new ScriptBundle("~/bundles/combinedjsformobile").Include(
                "~/Scripts/DigitsEditor/jquery.numeric.js",
                "~/Scripts/jquery.mobile-1.3.0.js",
                "~/Scripts/jquery.cookie.js",
                "~/Scripts/pubsub.js",
                "~/Scripts/Decisions.NavigationItemStorage.js",
                "~/Scripts/jquery.linq.min.js",
                "~/Scripts/Decisions.ClientEvents.js",
                "~/Scripts/site.js",
                "~/Scripts/navigation-mobile.js",
                "~/Scripts/actionhandlers.js",
                "~/Scripts/jquery.jstree.js"
            ));

            // Keeps jQuery UI and its dialog extension in a separate bundle from the mobile
            // scripts.
            bundles.Add(new ScriptBundle("~/bundles/combinedjsformobilejqueryui").Include(
                "~/Scripts/jQuery.UI/jquery-ui-1.10.3.custom.js",
                "~/Scripts/jquery.dialog.extra.js"
            ));

            bundles.Add(new StyleBundle("~/Content/combinedcssRunAction").Include(
                "~/Content/jquery.autocomplete.css",
                "~/Content/jstree-default.css",
                "~/Content/jqGrid/ui.jqgrid.css"
            ));

            // combinedcssCommon and combinedcssformobile share the same three jQuery UI and jQuery
            // Mobile stylesheets. combinedcssformobile adds the autocomplete and tree styles on
            // top.
            bundles.Add(new StyleBundle("~/Content/combinedcssCommon").Include(
                "~/Content/jQuery.UI/jquery-ui.css",
                "~/Content/jquery.mobile-1.3.0.css",
                "~/Content/jquery.mobile.structure-1.3.0.css"
            ));

            bundles.Add(new StyleBundle("~/Content/combinedcssformobile").Include(
                "~/Content/jQuery.UI/jquery-ui.css",
                "~/Content/jquery.mobile-1.3.0.css",
                "~/Content/jquery.mobile.structure-1.3.0.css",
                "~/Content/jquery.autocomplete.css",
                "~/Content/jstree-default.css"
            ));
        }

        public static void RegisterBundles(BundleCollection bundles)
        {
            // This two-argument IncludeDirectory takes every .css directly in ~/Content, not in
            // its subfolders, so a new stylesheet dropped there joins this bundle.
            var allStyles = new StyleBundle("~/Content/bundledcss").IncludeDirectory("~/Content", "*.css");
            var jqueryStyles = new StyleBundle("~/Content/jquerybundledcss").Include(
                "~/Content/jquery-ui-1.8.16.custom.css",
                "~/Content/jQuery.UI/jquery-ui.css",
                "~/Content/jquery.ui.theme.css",
                "~/Content/jqGrid/ui.jqgrid.css");

            var coreStyles = new StyleBundle("~/Content/commonbundledcss").Include(
                "~/Content/jquery-ui-1.8.16.custom.css",
                "~/Content/jquery.ui.spinner.css",
                "~/Content/token-input-facebook.css",
                "~/Content/jquery.ui.theme.css",
                "~/Content/jQuery.UI/jquery-ui.css",
                "~/Content/jqGrid/ui.jqgrid.css",
                "~/Content/jquery.autocomplete.css");

            var jqgridLocaljs = new ScriptBundle("~/Scripts/jqgridLocaljs").Include(
                "~/Scripts/jqGrid/grid.locale-en.js");

            var jqgridSourcejs = new ScriptBundle("~/Scripts/jqgridSourcejs").Include(
                "~/Scripts/jqGrid/jquery.jqGrid.src.js");

            var jqgridFluidjs = new ScriptBundle("~/Scripts/jqgridFluidjs").Include(
                "~/Scripts/jqGrid/jquery.jqGrid.fluid.js");

            var jqgridHelperjs = new ScriptBundle("~/Scripts/jqgridHelperjs").Include(
                "~/Scripts/jqGrid/jqgrid.helper.js");

            var jqueryHistoryJs = new ScriptBundle("~/Scripts/jqueryhistory.js").Include(
                "~/Scripts/jquery.history.js");

            var pubsubJs = new ScriptBundle("~/Scripts/pubsubjs").Include(
                "~/Scripts/pubsub.js");

            var DecisionsClientEventsJs = new ScriptBundle("~/Scripts/DecisionsClientEventsjs").Include(
                "~/Scripts/Decisions.ClientEvents.js");

            var actionHandlersJs = new ScriptBundle("~/Scripts/actionhandlersjs").Include(
                "~/Scripts/actionhandlers.js");

            var dataTypeJs = new ScriptBundle("~/Scripts/datatypejs").Include(
                "~/Scripts/Lib/Decisions/DataTypes.js");

            var jqNumJs = new ScriptBundle("~/Scripts/jquerynumjs").Include(
                "~/Scripts/DigitsEditor/jquery.numeric.js");

            var reportHelperjs = new ScriptBundle("~/Scripts/reporthelperjs").Include(
                "~/Scripts/report-helper.js");

            var navigationJs = new ScriptBundle("~/Scripts/navigationjs").Include(
                "~/Scripts/navigation.js");

            var matrixHelperjs = new ScriptBundle("~/Scripts/matrixhelperjs").Include(
                "~/Scripts/matrix_helper.js");

            var decisionsLayoutComponentjs = new ScriptBundle("~/Scripts/DecisionsLayoutComponentjs").Include(
                "~/Scripts/Decisions.Layout.js",
                "~/Scripts/Decisions.Components.js");

            var decisionsComponentsjs = new ScriptBundle("~/Scripts/DecisionsComponentsjs").Include(
                "~/Scripts/Decisions.Components.js");

            var localEventsDecisionsContainerHelperjs = new ScriptBundle("~/Scripts/Local_EventsDecisionsContainerHelperjs").Include(
                "~/Scripts/local_events.js",
                "~/Scripts/Decisions.Container.Helper.js");

            // Carries the same four jqGrid files as the four single-file jqGrid bundles above, in
            // the same order, for pages that load them together.
            var jqgridBundlejs = new ScriptBundle("~/Scripts/jqgridbundlejs").Include(
                "~/Scripts/jqGrid/grid.locale-en.js",
                "~/Scripts/jqGrid/jquery.jqGrid.src.js",
                "~/Scripts/jqGrid/jquery.jqGrid.fluid.js",
                "~/Scripts/jqGrid/jqgrid.helper.js");

            var CKEditorBundlejs = new ScriptBundle("~/Scripts/ckEditorbundlejs").Include(
                "~/Scripts/CKEditor/ckeditor.js",
                "~/Scripts/CKEditor/config.js",
                "~/Scripts/CKEditor/build-config.js",
                "~/Scripts/CKEditor/lang/en.js");

            // Starts with jQuery itself, so the plugins after it in this bundle find it already
            // loaded.
            var commonBundlejs = new ScriptBundle("~/Scripts/commonbundlejs").Include(
                "~/Scripts/jquery-1.7.1.min.js",
                "~/Scripts/jQuery.UI/jquery-ui.js",
                "~/Scripts/jquery.mousewheel.js",
                "~/Scripts/jquery.cookie.js",
                "~/Scripts/jquery.history.js",
                "~/Scripts/jquery.jstree.js",
                "~/Scripts/jquery.menu.js",
                "~/Scripts/jquery.dialog.extra.js");

            var decisionsApiBundlejs = new ScriptBundle("~/Scripts/decisionsapijs").Include(
                "~/Scripts/Lib/Decisions/*.js");

            // Only the bundles passed to Add here are registered in the collection and can be
            // served.
            bundles.Add(matrixHelperjs);
            bundles.Add(decisionsLayoutComponentjs);
            bundles.Add(decisionsComponentsjs);
            bundles.Add(localEventsDecisionsContainerHelperjs);
            bundles.Add(allStyles);
            bundles.Add(jqueryStyles);
            bundles.Add(jqueryHistoryJs);
            bundles.Add(pubsubJs);
            bundles.Add(jqgridLocaljs);
            bundles.Add(jqgridSourcejs);
            bundles.Add(jqgridFluidjs);
            bundles.Add(jqgridHelperjs);
            bundles.Add(commonBundlejs);
            bundles.Add(jqgridBundlejs);
            bundles.Add(CKEditorBundlejs);

            // The trailing wildcard picks up every jquery.mobile file in the folder whatever its
            // version suffix, for both this style bundle and the script bundle below.
            bundles.Add(new StyleBundle("~/Content/mobilecss").Include(
                "~/Content/jquery.mobile*")
            );

            bundles.Add(new ScriptBundle("~/bundles/jquerymobile").Include(
                "~/Scripts/jquery.mobile*")
            );
        }
    }
}
