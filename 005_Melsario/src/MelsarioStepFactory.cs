/*
 * Builds toolbox entries and flow steps that each call one method of the web service proxy, and
 * hands out that proxy. The toolbox tree has one root category with one sub-category. The first
 * request for steps under that path reflects over the proxy's public methods. It fills a cached
 * entry list and an id-to-step map, and CreateStep later reads that map. Each step gets its target
 * from GetService, which keeps one static proxy and points it at the configured address on every
 * call. Initialize registers a new factory instance with the flow editor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TorveNor.Design.Flow;
using System.Reflection;
using System.ServiceModel;
using TorveNor.Design.Flow.Service;
using TorveNor.ServiceLayer;

namespace Melsario
{
    public class MelsarioStepFactory : IFlowEntityFactory, IInitializable
    {
        /// <summary>
        /// Filled on the first request for the sub-category's steps and returned as-is after that.
        /// </summary>
        private List<FlowStepToolboxInformation> stepInfo = new List<FlowStepToolboxInformation>();

        /// <summary>
        /// Maps toolbox ids to prebuilt steps. CreateStep returns these same instances, so every
        /// request for an id gets one shared step object.
        /// </summary>
        private Dictionary<string, IStep> stepsToId = new Dictionary<string, IStep>();

        public static Type ProxyType
        {
            get { return typeof(Melsario.MelsarioCommandService.CommandWebService); }
        }
        public string[] GetRootCategories(string flowId, string folderId)
        {
            return new string[] { "Melsario" };
        }

        public string[] GetSubCategories(string[] nodes, string flowId, string folderId)
        {
            // Only the exact one-element path naming the root yields the sub-category. Any other
            // path, including an empty array, gets none.
            if (nodes.Length == 1 && nodes[0] == "Melsario")
                return new string[] { "Advanced" };
            else
                return new string[] { };
        }

        public FlowStepToolboxInformation[] GetStepsInformation(string[] nodes, string flowId, string folderId)
        {
            if (nodes.Length == 2 && nodes[0] == "Melsario" && nodes[1] == "Advanced")
            {
                // Later calls return the cached list. The nodes array from the first call stays
                // stored in each entry.
                if (stepInfo.Count > 0)
                    return stepInfo.ToArray();

                MethodInfo[] methods = ProxyType.GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                foreach (MethodInfo i in methods)
                {
                    // Skips names ending in Async or Completed. The next check also skips property
                    // and event accessors and any method that takes or returns IAsyncResult, so
                    // mostly the plain synchronous calls become steps.
                    if (i.Name.EndsWith("Async") || i.Name.EndsWith("Completed"))
                        continue;
                    if (i.IsSpecialName || i.ReturnType == typeof(IAsyncResult) || i.GetParameters().Any(p => p.ParameterType == typeof(IAsyncResult)))
                        continue;

                    // The id "Melsario-" plus the method name links a toolbox entry to the step that
                    // CreateStep hands back. Overloads with the same name overwrite each other
                    // here but each still adds its own toolbox entry.
                    stepsToId["Melsario-" + i.Name] = new MelsarioWebServiceStep(ProxyType.FullName, i.Name, InvokeMethodStep.GetParmString(i));
                    stepInfo.Add(new FlowStepToolboxInformation(TidyName(i.Name), nodes, "Melsario-" + i.Name));
                }

                return stepInfo.ToArray();
            }
            else
                return new FlowStepToolboxInformation[] { };
        }

        /// <summary>
        /// Upper-cases the first character and each character after an underscore, and turns each
        /// underscore into a space. For example, "get_order_list" becomes "Get Order List". Null or
        /// empty input is returned unchanged.
        /// </summary>
        private string TidyName(string p)
        {
            List<char> chars = new List<char>();
            if (!string.IsNullOrEmpty(p))
            {
                bool first = true;
                foreach (char c in p.ToCharArray())
                {
                    if (first)
                    {
                        chars.Add(char.ToUpper(c));
                        first = false;
                        continue;
                    }
                    if (c == '_')
                    {
                        chars.Add(' ');
                        first = true;
                        continue;
                    }

                    chars.Add(c);
                }

                return new String(chars.ToArray());
            }
            else
                return p;
        }

        public IFlowEntity CreateStep(string[] nodes, string stepId)
        {
            // Returns null for ids this instance never built, which is every id until the step
            // list has been requested once.
            if (stepsToId.ContainsKey(stepId))
            {
                return stepsToId[stepId];
            }
            else
                return null;
        }

        public FlowStepToolboxInformation[] SearchSteps(string flowId, string folderId, string searchString, int maxRecords)
        {
            return new FlowStepToolboxInformation[0];
        }

        private static Melsario.MelsarioCommandService.CommandWebService melsarioCommandService = null;

        /// <summary>
        /// The proxy is created once; the current setting is applied to the cached proxy on each
        /// call.
        /// </summary>
        public static object GetService()
        {
            // The setting is read on every call, so a changed address takes effect on the next
            // step run without creating a new proxy.
            string url = ModuleSettingsAccessor<MelsarioIntegrationSettings>.Instance.MelsarioAPIUrl;

            if (melsarioCommandService == null)
            {
                Melsario.MelsarioCommandService.CommandWebService newService = new Melsario.MelsarioCommandService.CommandWebService();
                melsarioCommandService = newService;
            }
            if (melsarioCommandService.Url != url)
                melsarioCommandService.Url = url;
            return melsarioCommandService;
        }

        public void Initialize()
        {
            FlowEditService.RegisterModuleBasedFlowStepFactory(new MelsarioStepFactory());
        }
    }
}
