using System.Collections.Generic;
using System.IO;
using Decisions.CLI.Host.Actions.Native;
using Decisions.CLI.UI;
using TorveNor.ServiceLayer.Services.ConfigurationStorage;

namespace Decisions.CLI.Host.Utilities
{
    /// <summary>
    /// A component found in an assembly, registered the way the registercomponent command does it
    /// (an existing registration with the same name and class is updated).
    /// </summary>
    internal class AutoRegisterComponent
    {
        public AutoRegisterComponent(string name, string className, string folder)
        {
            Name = name;
            ClassName = className;
            Folder = folder;
        }

        public string Name { get; private set; }

        public string ClassName { get; private set; }

        public string Folder { get; private set; }

        public void Register(TextReader input, TextWriter output)
        {
            var args = new Dictionary<string, Argument>
            {
                { "name", new Argument("name", Name) },
                { "classname", new Argument("classname", ClassName) },
                { "type", new Argument("type", ElementType.InterfaceEntity.ToString()) },
                { "folder", new Argument("folder", Folder) }
            };
            new RegisterComponent().Execute(args, input, output);
        }
    }
}
