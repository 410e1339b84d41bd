// The host's part for the Melsario module, and no more: the flow engine that loads the module
// can't be had. Each start loads the module (calls Initialize on its IInitializable classes),
// then does one command:
//   toolbox                        lists the steps the registered factories offer
//   run STEP [NAME=VALUE ...]      runs the toolbox step labelled STEP with those inputs
//                                  (reportFilters: "COLUMN OPERATOR VALUE;..." makes Filters)
//   settings [NAME=VALUE ...]      shows the settings' actions and values; with values, edits
//                                  them through the "Edit Settings" action and saves them
// The settings live in the data folder (TORVENOR_DATAFOLDER, default "data" beside the program).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Melsario.MelsarioCommandService;
using TorveNor.Design.Flow;
using TorveNor.Design.Flow.Service;
using TorveNor.ServiceLayer;
using TorveNor.ServiceLayer.Actions;
using TorveNor.ServiceLayer.Actions.Common;

namespace Melsario.Example
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            foreach (Type type in typeof(MelsarioStepFactory).Assembly.GetTypes().Where(t => typeof(IInitializable).IsAssignableFrom(t)))
            {
                ((IInitializable)Activator.CreateInstance(type)).Initialize();
                Console.WriteLine("initialized " + type.FullName);
            }

            string command = args.Length > 0 ? args[0] : "toolbox";
            var values = args.Skip(command == "run" ? 2 : 1).Select(a => a.Split(new[] { '=' }, 2))
                .ToDictionary(p => p[0], p => p[0] == "reportFilters" ? (object)Filters(p[1]) : p[1]);

            if (command == "toolbox")
                foreach (var entry in Toolbox())
                    Console.WriteLine("{0}: {1} ({2})", string.Join("/", entry.Value.Nodes), entry.Value.Name, entry.Value.StepId);
            else if (command == "run")
            {
                var entry = Toolbox().First(e => e.Value.Name == args[1]);
                var step = (IStep)entry.Key.CreateStep(entry.Value.Nodes, entry.Value.StepId);
                ResultData result = step.Run(new StepStartData(values));
                Console.WriteLine("exit: " + result.ExitPointName);
                foreach (var output in result.Data)
                    Console.WriteLine("{0}: {1}", output.Key, Show(output.Value));
                return result.ExitPointName == "Done" ? 0 : 1;
            }
            else if (command == "settings")
            {
                MelsarioIntegrationSettings settings = ModuleSettingsAccessor<MelsarioIntegrationSettings>.Instance;
                BaseActionType[] actions = settings.GetActions(null, new EntityActionType[0]);
                Console.WriteLine("actions: " + string.Join(", ", actions.Select(a => a.Name)));
                if (values.Count > 0)
                {
                    var edit = actions.OfType<EditEntityAction>().First(a => a.Name == "Edit Settings");
                    foreach (var value in values)
                        edit.EntityType.GetProperty(value.Key).SetValue(settings, value.Value);
                    ModuleSettingsAccessor<MelsarioIntegrationSettings>.SaveSettings();
                }
                Console.WriteLine("MelsarioAPIUrl: " + settings.MelsarioAPIUrl);
            }
            return 0;
        }

        /// <summary>Every step of every registered factory, walking its toolbox categories.</summary>
        private static List<KeyValuePair<IFlowEntityFactory, FlowStepToolboxInformation>> Toolbox()
        {
            var steps = new List<KeyValuePair<IFlowEntityFactory, FlowStepToolboxInformation>>();
            foreach (IFlowEntityFactory factory in FlowEditService.GetModuleBasedFlowStepFactories())
                foreach (string root in factory.GetRootCategories(null, null))
                    foreach (string sub in factory.GetSubCategories(new[] { root }, null, null))
                        foreach (var info in factory.GetStepsInformation(new[] { root, sub }, null, null))
                            steps.Add(new KeyValuePair<IFlowEntityFactory, FlowStepToolboxInformation>(factory, info));
            return steps;
        }

        private static Filter[] Filters(string text)
        {
            return text.Split(';').Select(f => f.Split(new[] { ' ' }, 3))
                .Select(f => new Filter { Column = f[0], Operator = f[1], Value = f[2] }).ToArray();
        }

        private static string Show(object value)
        {
            if (value is IEnumerable && !(value is string))
                return "[" + string.Join("; ", ((IEnumerable)value).Cast<object>().Select(Show)) + "]";
            if (value is Exception)
                return value.GetType().Name + ": " + ((Exception)value).Message;
            if (value == null || value.GetType().Namespace != typeof(UserSpace).Namespace)
                return Convert.ToString(value);
            return string.Join(" ", value.GetType().GetProperties().Select(p => p.Name + "=" + p.GetValue(value)));
        }
    }
}
