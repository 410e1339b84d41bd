/*
 * Reads a TimeSpan from the console, with the action's current answer as the default, and posts it
 * through ProcessTimespanAction under the action's unique name and entity id. Service errors are
 * logged and rethrown.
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
    class GetTimeSpanActionHandler : BaseCommonAction<GetTimeSpanAction>
    {
        private static Log log = new Log(nameof(GetTimeSpanActionHandler));
        public override void Execute(Dictionary<string, Argument> args, TextReader input, TextWriter output)
        {

            output.WriteLine(this._entityAction.Title);
            output.WriteLine();
            output.WriteLine(this._entityAction.Label);

            // Unboxing the returned object to TimeSpan throws if it is null or of another type.
            TimeSpan result = (TimeSpan)UIHelper.AskForInput(typeof(TimeSpan), "value", this._entityAction.CurrentAnswer, input, output);
            if (log.IsDebugEnabled)
                log.LogDebug(null, "invoking portable action callback operation");
            try
            {
                ApiHelper.CommonActionService.ProcessTimespanAction(
                    this._userContext,
                    this._entityAction.ActionUniqueName,
                    this._entityId,
                    result);
            }
            catch (Exception ex)
            {
                // Only the service call is guarded; the log entry is written before the exception
                // is rethrown.
                if (log.IsErrorEnabled)
                    log.LogError(null, ex, "error invoking portable action callback operation");
                throw;
            }
        }
    }
}
