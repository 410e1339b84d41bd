/*
 * Reads a decimal from the console, with the action's current answer as the default, and posts it
 * through ProcessDecimalAction. Service errors are logged and rethrown.
 */
using Decisions.CLI.UI;
using Decisions.CLI.Host.Utilities;
using TorveNor;
using System;
using System.Collections.Generic;
using System.IO;
using TorveNor.ServiceLayer.Actions.Common;

namespace Decisions.CLI.Host.Actions.Common
{
    class GetDecimalActionHandler : BaseCommonAction<GetDecimalAction>
    {
        private static Log log = new Log(nameof(GetDecimalActionHandler));
        public override void Execute(Dictionary<string, Argument> args, TextReader input, TextWriter output)
        {
            output.WriteLine(this._entityAction.Title);
            output.WriteLine();
            output.WriteLine(this._entityAction.Label);

            // The object returned by AskForInput must unbox to decimal; a null or any other type
            // throws.
            decimal result = (decimal)UIHelper.AskForInput(typeof(decimal), "value", this._entityAction.CurrentAnswer, input, output);
            if (log.IsDebugEnabled)
                log.LogDebug(null, "invoking portable action callback operation");
            // Only the service call is guarded, so input errors reach the caller without this log
            // entry.
            try
            {
                ApiHelper.CommonActionService.ProcessDecimalAction(this._userContext, this._entityAction.ActionUniqueName, this._entityId, result);
            }
            catch (Exception ex)
            {
                if (log.IsErrorEnabled)
                    log.LogError(null, ex, "error invoking portable action callback operation");
                throw;
            }
        }
    }
}
