/*
 * Prints the title, a blank line and the label, then reads a DateTime through
 * UIHelper.AskForInput. The value is posted with the action's unique name and this handler's
 * entity id. A service failure is logged at error level and rethrown unchanged.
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
    /// <summary>
    /// Asks for a date and time, offering the current answer as the default; the answer goes out
    /// through ProcessDateTimeAction.
    /// </summary>
    class GetDateTimeActionHandler : BaseCommonAction<GetDateTimeAction>
    {
        private static Log log = new Log(nameof(GetDateTimeActionHandler));
        public override void Execute(Dictionary<string, Argument> args, TextReader input, TextWriter output)
        {

            output.WriteLine(this._entityAction.Title);
            output.WriteLine();
            output.WriteLine(this._entityAction.Label);

            // The current answer is the default offered at the prompt; unboxing the returned
            // object throws unless it is a DateTime.
            DateTime result = (DateTime)UIHelper.AskForInput(typeof(DateTime), "value", this._entityAction.CurrentAnswer, input, output);
            if (log.IsDebugEnabled)
                log.LogDebug(null, "invoking portable action callback operation");
            // Only the service call is guarded, so an error while reading input is not logged
            // here.
            try
            {
                ApiHelper.CommonActionService.ProcessDateTimeAction(
                    this._userContext,
                    this._entityAction.ActionUniqueName,
                    this._entityId,
                    result);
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
