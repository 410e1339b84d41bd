/*
 * Renders stored forms and their components as MVC views. DisplayForm loads a form's serialized
 * definition from configuration storage and publishes its root and rules through the shared
 * Helpers.RulesData. It keeps the submitted values in TempData under the form id, then either
 * renders the chain of background forms or hands the root to DisplayComponent. DisplayComponent
 * wraps any component in a model of its own runtime type, chained to a parent model. It picks a
 * view by name, first from the registered view engines and then from areas announced by
 * IViewRegistration types, which an assembly scan finds and registeredView caches. The last two
 * helpers format dates and trim eight-digit color codes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;

using System.Reflection;
using System.Web.Mvc;
using Decisions.Silverlight.UI.Forms;
using Decisions.Web.Mvc.Host.Areas.HtmlPage.Models;
using Decisions.Web.Mvc.Host.Models;
using Decisions.Web.Security;
using TorveNor.ServiceLayer;
using Welnotec.Designers.Forms;
using Welnotec.Designers.Forms.Containers;
using Decisions.Web.Mvc.Host.CustomViewEngine;
using TorveNor;
using TorveNor.Utilities.Data;
using TorveNor.ServiceLayer.Services.ContextData;
using TorveNor.Design.ConfigurationStorage;
using ConfigStorage = TorveNor.ServiceLayer.Services.ConfigurationStorage;
using TorveNor.ComponentData.Overrides;

namespace Decisions.Web.Mvc.Host.Areas.HtmlPage.Controllers
{
    public partial class PageController : Controller
    {
        public ActionResult DisplayForm(string formId, DataPair[] formData)
        {
            var formModel = new SilverlightPageViewModel();
            // The current user context goes with the id, and the returned bytes are deserialized
            // into the freshly made model.
            byte[] vmBytes = new ConfigStorage.ConfigurationStorageServiceClient().GetConfigurationData(UserContextHolder.GetCurrentUserContext(), formId);
            ObjectGraphSerializer.Deserialize<SilverlightPageViewModel>(vmBytes, formModel);         
            // The form's definition and data, for the actions that submit it and run its rules.
            Decisions.Web.Mvc.Host.Helpers.Helpers.RulesData["Root"] = formModel.Root;
            // Custom rules stay null when the form has none, while visibility rules become an
            // empty list, so readers of RulesData must handle a null "CUSTOMRULES" entry.
            Decisions.Web.Mvc.Host.Helpers.Helpers.RulesData["CUSTOMRULES"] = formModel.CustomRules == null ? null : formModel.CustomRules.ToList();
            Decisions.Web.Mvc.Host.Helpers.Helpers.RulesData["VISIBILITYRULES"] = (formModel.VisibilityRules ?? new FormVisibilityRule[0]).ToList();
            // TempData keeps the posted values under the form id for the next request; a null
            // array is stored as an empty one.
            TempData[formId] = formData ?? new DataPair[0];

            

            // This model is the parent of every background model. Its FormData maps each DataPair
            // name to its output value, and ToDictionary throws on a duplicate or null name.
            SilverlightComponentModel formComponentModel = new SilverlightComponentModel(null)
            {
                UserContext = UserContextHolder.GetCurrentUserContext(),                
                IsForm = true,
                FormData = (formData ?? new DataPair[0]).ToDictionary(d => d.Name, d => d.OutputValue)
            };
            
            if (!string.IsNullOrEmpty(formModel.FormBackgroundId))
            {
                var backgroundFormId = formModel.FormBackgroundId;

                List<SilverlightComponentModel> bckgroundList = new List<SilverlightComponentModel>();
                // Seeding the set with the form itself and its first background stops a chain that
                // loops back. For example, form A with background B, whose background is A, stops
                // after loading B and leaves one entry in the list.
                HashSet<string> visitedFormIds = new HashSet<string> { formId, backgroundFormId };
                // Follows the FormBackgroundId chain one stored form at a time. The list runs from
                // the nearest background outward and ends at the first form whose background id is
                // empty or names a form already in the chain.
                while (true)
                {
                    var backgroundModel = new SilverlightPageViewModel();

                    byte[] bgVmBytes = new ConfigStorage.ConfigurationStorageServiceClient().GetConfigurationData(UserContextHolder.GetCurrentUserContext(), backgroundFormId);
                    ObjectGraphSerializer.Deserialize<SilverlightPageViewModel>(bgVmBytes, backgroundModel);

                    // This is the same construction as in DisplayComponent. The typed model for
                    // the root's runtime type is used when it has a (root, parent) constructor,
                    // otherwise the plain model, and each background gets formComponentModel as
                    // its parent.
                    Type modelType = typeof(TypedSilverlightComponentModel<>).MakeGenericType(backgroundModel.Root.GetType());
                    SilverlightComponentModel backgroundComponentModel = null;

                    var ctor = modelType.GetConstructor(new Type[]{backgroundModel.Root.GetType(),typeof(SilverlightComponentModel)});
                    if (ctor != null)
                    {
                        backgroundComponentModel = (SilverlightComponentModel)ctor.Invoke(new object[]{backgroundModel.Root, formComponentModel});
                    }
                    else
                    {
                        backgroundComponentModel = new SilverlightComponentModel(backgroundModel.Root, formComponentModel);
                    }
                    bckgroundList.Add(backgroundComponentModel);

                    if (string.IsNullOrEmpty(backgroundModel.FormBackgroundId) || !visitedFormIds.Add(backgroundModel.FormBackgroundId))
                    {
                        break;
                    }
                    backgroundFormId = backgroundModel.FormBackgroundId;
                }
                ViewBag.ParentModel = formComponentModel;
                ViewBag.FormId = formId;
                // The view receives the background models nearest first. The form's own root is
                // not rendered here; only its parent model and id travel in ViewBag.
                return View("_FormWithBackgroundView", bckgroundList.ToArray());
            }

            // Without a background, the root goes through DisplayComponent with a fresh parent.
            // FormBackgroundId is null or empty here, since the non-empty case has already
            // returned.
            return DisplayComponent(formModel.Root, new SilverlightComponentModel(null, null)
            {
                UserContext = UserContextHolder.GetCurrentUserContext(),
                IsForm = true,
                FormData = (formData ?? new DataPair[0]).ToDictionary(d=>d.Name, d=>d.OutputValue),
                FormBackgroundId = formModel.FormBackgroundId
            });
        }

        /// <summary>
        /// ChildActionOnly keeps this action from being reached by a URL, but DisplayForm calls it
        /// as an ordinary method, which the attribute does not affect.
        /// </summary>
        [ChildActionOnly]
        public ActionResult DisplayComponent(object component, SilverlightComponentModel parentModel, object layoutProperties = null, bool dontAppendMobileViewName = false, bool isDrillView = false)
        {
            //Show empty space
            if (component == null)
                return null;

            //if we got passed a container child info, then show the child instead.
            if (component is SilverContainerChildInfo)
                return DisplayComponent(((SilverContainerChildInfo)component).Child, parentModel, null, false);

            //Make sure that the parent model is set
            if (parentModel == null)
                parentModel = new SilverlightComponentModel(null){UserContext = UserContextHolder.GetCurrentUserContext()};

            // Properties are read through TypeDescriptor, so an anonymous object works: new {
            // Width = 10 } yields a dictionary where both "width" and "Width" find 10.
            // ViewData.Add throws if "LayoutProperties" is already present in this controller's
            // ViewData.
            if (layoutProperties != null)
            {
                PropertyDescriptorCollection propertyCollection = TypeDescriptor.GetProperties(layoutProperties);
                if (propertyCollection != null && propertyCollection.Count > 0)
                {
                    Dictionary<string, object> layoutPropsDictionary = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
                    foreach (PropertyDescriptor propertyDescriptor in propertyCollection)
                    {
                        object value = propertyDescriptor.GetValue(layoutProperties);
                        layoutPropsDictionary.Add(propertyDescriptor.Name, value);
                    }

                    ViewData.Add("LayoutProperties", layoutPropsDictionary);
                }
            }
           
            // isMobileRequest decides both the ".Mobile" view lookup and whether a component with
            // no view renders nothing instead of UnknownItemView.
            ViewBag.IsMobileRequest = isMobileRequest;

            //Create a model representation of this component
           
            Type modelType = typeof(TypedSilverlightComponentModel<>).MakeGenericType(component.GetType());
          
            SilverlightComponentModel componentModel = null;
            
            // TypedSilverlightComponentModel<T> of the component's runtime type is used when it
            // declares a (T, SilverlightComponentModel) constructor. Otherwise the code falls back
            // to the untyped model, so views get a typed model only where one exists.
            var ctor = modelType.GetConstructor(new Type[] { component.GetType(), typeof(SilverlightComponentModel) });
            if (ctor != null)
                componentModel = (SilverlightComponentModel)ctor.Invoke(new object[] { component, parentModel });
            else
                componentModel = new SilverlightComponentModel(component, parentModel);

            // Containers always look up their view without the ".Mobile" suffix, even on mobile
            // requests.
            if (component is SilverContainerBase)
            {
                dontAppendMobileViewName = true;
            }

            //Render it's view
            if (IsViewAvailable(component, dontAppendMobileViewName))
            {
                ViewBag.IsDrillView = isDrillView;
                // GetViewName never adds ".Mobile", so the suffix only affects the availability
                // check above.
                string viewName = GetViewName(component);
                // The context falls back to the signed-in identity's context, and the cast throws
                // if User.Identity is not a DecisionsIdentity.
                if (componentModel.UserContext == null)
                    componentModel.UserContext = ((DecisionsIdentity)User.Identity).UserContext;
                return View(viewName, componentModel);
            }
            else if (isMobileRequest)
            {
                // On a mobile request, a component without a view renders nothing rather than the
                // placeholder view.
                return null;
            }
            else
            {
                return View("UnknownItemView", componentModel);
            }
        }

        private string GetViewName(object model)
        {
            // Form components supply MVCViewName; any other type gives its name plus "View", so a
            // type Foo gives "FooView". That name is tried as a partial view against every
            // registered view engine.
            string viewName = model is SilverFormComponentBase ? ((SilverFormComponentBase)model).MVCViewName : string.Format("{0}View", model.GetType().Name);

            // Check to see if the current viewEngine is able to find the view specified on its own, before returning it.
            if (ViewEngines.Engines.Any(viewEngine => viewEngine.FindPartialView(ControllerContext, viewName, false).View != null))
            {
                return viewName;
            }

            // View was not found in the current ViewEngine
            // We need to see if there is a custom loaded view area that has been specified

            string viewAreaReference = FindRegisteredView(model.GetType());
            // When no engine finds the name, it becomes an area path: area "Extra" and "FooView"
            // give "~/Areas/Extra/FooView.cshtml". With no registered area, the path has an empty
            // segment, "~/Areas//FooView.cshtml".
            return string.Format("~/Areas/{0}/{1}.cshtml", viewAreaReference, viewName);
        }

        /// <summary>
        /// This mirrors GetViewName's lookup but adds the mobile suffix, so on a mobile request Foo
        /// is tried as "FooView.Mobile" unless the caller opts out. It returns true when any engine
        /// finds that partial view or a registered area exists for the type.
        /// </summary>
        public bool IsViewAvailable(object model, bool dontAppendMobileViewName = false)
        {
            string viewName = model is SilverFormComponentBase ? ((SilverFormComponentBase)model).MVCViewName : string.Format("{0}View", model.GetType().Name);
            if (isMobileRequest && !dontAppendMobileViewName)
            {
                viewName += ".Mobile";
            }

            // Check to see if the current viewEngine is able to find the view specified on its own, before returning it.
            if (ViewEngines.Engines.Any(viewEngine => viewEngine.FindPartialView(ControllerContext, viewName, false).View != null))
            {
                return true;
            }

            // View was not found in the current ViewEngine
            // We need to see if there is a custom loaded view area that has been specified

            string viewAreaName = FindRegisteredView(model.GetType());
            return !string.IsNullOrEmpty(viewAreaName);
        }

        public string FindRegisteredView(Type viewType)
        {
            // registeredView caches the area name per type; a null entry means the type was looked
            // up and no registration named it.
            if (registeredView.ContainsKey(viewType))
                return registeredView[viewType];

            // The placeholder is added before the scan. A type that no registration covers is
            // therefore cached as null, and later calls return at once instead of scanning again.
            registeredView.Add(viewType, null);
            // Find a registered view that is associated with this type
            Type type = typeof(IViewRegistration);

            // The scan covers every loaded assembly whose full name does not start with "System"
            // (any case) and collects non-interface types implementing IViewRegistration. Each is
            // created through its parameterless constructor, so Activator.CreateInstance throws
            // for a type that lacks one or is abstract.
            IEnumerable<Assembly> assemblies = AppDomain.CurrentDomain.GetAssemblies().ToList().Where(t => !t.FullName.StartsWith("System", StringComparison.OrdinalIgnoreCase));
            var types = assemblies.SelectMany(s => s.GetTypes()).Where(t => type.IsAssignableFrom(t) && !t.IsInterface);
            foreach (Type t in types)
            {
                Object viewsArea = Activator.CreateInstance(t);
                var viewsRegistered = viewsArea as IViewRegistration;
                if (viewsRegistered != null)
                {
                    var views = viewsRegistered.GetViewsAreaRegistration();
                    foreach (var k in views)
                    {
                        // Every mapping from every registration is written into the cache,
                        // overwriting earlier values and null placeholders, so one scan fills
                        // entries for other types too. When two registrations map the same type,
                        // the later one in scan order wins.
                        registeredView[k.Key] = k.Value;
                    }
                
                }
            }
            return registeredView[viewType];
        }

        /// <summary>
        /// Formatting uses the current culture, so month and day names and the '/' and ':'
        /// separators follow it. For a time of 14:07:09 in a culture with AM/PM designators,
        /// Time_Long gives "2:07:09 PM" and Time_Short gives "2:07 PM".
        /// </summary>
        private string DateTimeFormatting(DateTime dateTime, DateTimeFormat format)
        {
            switch (format)
            {
                // Date_Short yields only the two-digit day of the month, just as Month_Short
                // yields only the two-digit month.
                case DateTimeFormat.Date_Short:
                    return dateTime.ToString("dd");
                // DateAndTime_Short and DateAndTime_Long share the long date-and-time pattern.
                case DateTimeFormat.DateAndTime_Short:
                case DateTimeFormat.DateAndTime_Long:
                    return dateTime.ToString("dddd, MMMM dd, yyyy h:mm:ss tt");
                case DateTimeFormat.Date_Long:
                    return dateTime.ToString("dddd, MMMM dd, yyyy");
                case DateTimeFormat.Time_Long:
                    return dateTime.ToString("h:mm:ss tt");
                case DateTimeFormat.Month_Short:
                    return dateTime.ToString("MM");
                case DateTimeFormat.MonthDay_Long:
                    return dateTime.ToString("MMMM dd");
                case DateTimeFormat.MonthDay_Short:
                    return dateTime.ToString("MM/dd/yyyy");
                case DateTimeFormat.DateAndTime_Short_NumericFormat:
                    return dateTime.ToString("d/M/yyyy");
                case DateTimeFormat.DateAndTime_Short_NumericFormat_NoOffset:
                    return dateTime.ToString("d/M/yyyy h:mm tt");
                case DateTimeFormat.Time_Short:
                    return dateTime.ToString("h:mm tt");
                case DateTimeFormat.Year_Short:
                    return dateTime.ToString("yyyy");
                case DateTimeFormat.MonthYear_Long:
                    return dateTime.ToString("MMMM, yyyy");
                // Unlisted values use the same MM/dd/yyyy pattern as MonthDay_Short.
                default:
                    return dateTime.ToString("MM/dd/yyyy");
            }
        }

        /// <summary>
        /// Only a '#' followed by eight characters that parse as hex is changed. "#FF336699"
        /// becomes "#336699", dropping the two digits after '#', which are the alpha byte in the
        /// #AARRGGBB form. Any eight hex digits pass, since int.TryParse with HexNumber reads them
        /// as a raw 32-bit value, e.g. "FFFFFFFF" as -1.
        /// </summary>
        private string getSixDigitHexColorCode(string colorCode)
        {
            if (!string.IsNullOrEmpty(colorCode) && colorCode.StartsWith("#") && colorCode.Length == 9)
            {
                int val;
                bool result = int.TryParse(colorCode.Remove(0, 1), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out val);
                if (result)
                {
                    return colorCode.Remove(1, 2);
                }
            }
            // Everything else comes back unchanged, including null, "#336699" and "#GG336699".
            return colorCode;
        }
    }
}
