/*
 * Asks for a title and a description and posts both together as one TitleAndDescription. When the
 * action has a current answer, each of its non-null fields is offered as that prompt's default.
 * Without one, a notice is printed and both prompts start empty. The result goes through
 * ProcessTitleAndDescriptionAction, and failures are logged and rethrown.
 */
using Decisions.CLI.Host.Utilities;
using Decisions.CLI.UI;
using TorveNor;
using TorveNor.ServiceLayer.Actions.Common;
using System;
using System.Collections.Generic;
using System.IO;
using TorveNor.ServiceLayer.Actions;

namespace Decisions.CLI.Host.Actions.Common
{
    class GetTitleAndDescriptionActionHandler : BaseCommonAction<GetTitleAndDescriptionAction>
    {
        private static Log log = new Log(nameof(GetTitleAndDescriptionActionHandler));
        public override void Execute(Dictionary<string, Argument> args, TextReader input, TextWriter output)
        {
            output.WriteLine(this._entityAction.Title);
            output.WriteLine();
            output.WriteLine(this._entityAction.Label);
            output.WriteLine();

            // A fresh object is always built, so the answer holds only what the user enters at
            // these prompts.
            TitleAndDescription result = new TitleAndDescription();
            if (this._entityAction.CurrentAnswer != null)
            {
                // The choice is made per field: a current answer with a title but a null
                // description offers the title as a default and asks for the description without
                // one.
                if (this._entityAction.CurrentAnswer.Title == null)
                    result.Title = UIHelper.AskForString("title", input, output);
                else
                    result.Title = UIHelper.AskForString("title", this._entityAction.CurrentAnswer.Title, input, output);
                if (this._entityAction.CurrentAnswer.Description == null)
                    result.Description = UIHelper.AskForString("description", input, output);
                else
                    result.Description = UIHelper.AskForString("description", this._entityAction.CurrentAnswer.Description, input, output);
            }
            else
            {
                // With no current answer at all, the user is told there is nothing to keep before
                // both plain prompts.
                output.WriteLine("there is no default value");
                result.Title = UIHelper.AskForString("title", input, output);
                result.Description = UIHelper.AskForString("description", input, output);
            }

            if (log.IsDebugEnabled)
                log.LogDebug(null, "invoking portable action callback operation");
            // Only the service call is guarded; exceptions from the prompts propagate without the
            // error log.
            try
            {
                ApiHelper.CommonActionService.ProcessTitleAndDescriptionAction(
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
