/*
 * Reads a bool from the console and sends it to the server as the answer to a bool action. Execute
 * prints the title, a blank line and the label, asks for the value with CurrentAnswer as the
 * default, then calls ProcessBoolAction with the action's unique name and entity id.
 */
using Decisions.CLI.Host.Utilities;
using Decisions.CLI.UI;
using TorveNor;
using System;
using System.Collections.Generic;
using System.IO;
using TorveNor.ServiceLayer.Actions.Common;

namespace Decisions.CLI.Host.Actions.Common
{
    class GetBoolActionHandler : BaseCommonAction<GetBoolAction>
    {
        private static Log log = new Log(nameof(GetBoolActionHandler));
        public override void Execute(Dictionary<string, Argument> args, TextReader input, TextWriter output)
        {
            output.WriteLine(this._entityAction.Title);
            output.WriteLine();
            output.WriteLine(this._entityAction.Label);

            // AskForInput returns object; unboxing throws if it returns null or anything other
            // than a bool.
            bool result = (bool)UIHelper.AskForInput(typeof(bool), "value", this._entityAction.CurrentAnswer, input, output);
            if (log.IsDebugEnabled)
                log.LogDebug(null, "invoking portable action callback operation");
            try
            {
                ApiHelper.CommonActionService.ProcessBoolAction(this._userContext, this._entityAction.ActionUniqueName, this._entityId, result);
            }
            catch (Exception ex)
            {
                // Failures are logged, then rethrown with a bare throw, which keeps the original
                // stack trace for the caller.
                if (log.IsErrorEnabled)
                    log.LogError(null, ex, "error invoking portable action callback operation");
                throw;
            }
        }
    }
}
