/*
 * Reads a line of text, with the action's current answer as the default, and posts it through
 * ProcessTextAction under the action's unique name and entity id. Service errors are logged and
 * rethrown.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Decisions.CLI.Host.Utilities;
using Decisions.CLI.UI;
using TorveNor;
using TorveNor.ServiceLayer.Actions.Common;

namespace Decisions.CLI.Host.Actions.Common
{
    class GetStringActionHandler : BaseCommonAction<GetStringAction>
    {
        private static Log log = new Log(nameof(GetStringActionHandler));
        public override void Execute(Dictionary<string, Argument> args, TextReader input, TextWriter output)
        {

            output.WriteLine(this._entityAction.Title);
            output.WriteLine();
            output.WriteLine(this._entityAction.Label);

            // AskForString returns a string directly, so unlike the typed handlers there is no
            // cast that could throw.
            string result = UIHelper.AskForString("value", this._entityAction.CurrentAnswer, input, output);
            if (log.IsDebugEnabled)
                log.LogDebug(null, "invoking portable action callback operation");
            try
            {
                ApiHelper.CommonActionService.ProcessTextAction(
                    this._userContext,
                    this._entityAction.ActionUniqueName,
                    this._entityId,
                    result);
            }
            catch (Exception ex)
            {
                // The bare throw keeps the original stack trace, so the caller sees the service's
                // own exception.
                if (log.IsErrorEnabled)
                    log.LogError(null, ex, "error invoking portable action callback operation");
                throw;
            }
        }
    }
}
