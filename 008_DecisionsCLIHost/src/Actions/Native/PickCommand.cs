/*
 * Completes a selection from the list shown last, using the label given as the single argument.
 * The label is turned into an index by `LabelMaker`, and `UIHelper` passes the chosen item to that
 * list's pick target.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Decisions.CLI.Host.Utilities;
using Decisions.CLI.UI;
using Decisions.CLI.UI.Interfaces;

namespace Decisions.CLI.Host.Actions.Native
{
    class PickCommand : ICommand
    {
        #region ICommand Members

        public string Name
        {
            get { return "pick"; }
        }

        public string GetUsage()
        {
            return "pick -<label>";
        }

        public void Execute(Dictionary<string, Argument> args, TextReader input, TextWriter output)
        {
            if (args.Count == 0)
                throw new Exception("you must pick a label");

            if (args.Count > 1)
                throw new Exception("you cannot pick more than one label");

            // The label is the argument's key, and any value attached to it is ignored.
            var label = System.Linq.Enumerable.First(args.Keys);
            var index = LabelMaker.GetIndex(label);
            UIHelper.PickFromLastList(index, input, output);
        }
        #endregion
    }
}
