/*
 * Collects a title, a description and a file and posts them as one TitleDescriptionAndFile. When
 * the action has a current answer, the stored file is downloaded first and offered as the default
 * alongside the current title and description. Without one, all three prompts start empty. The
 * result goes through ProcessTitleDescriptionAndFileAction, and service failures are logged and
 * rethrown.
 */
using Decisions.CLI.UI;
using Decisions.CLI.Host.Utilities;

using TorveNor;
using TorveNor.Data.DataTypes;
using TorveNor.ServiceLayer.Actions.Common;
using System;
using System.Collections.Generic;
using System.IO;
using TorveNor.ServiceLayer.Actions;

namespace Decisions.CLI.Host.Actions.Common
{
    class GetTitleDescriptionAndFileActionHandler : BaseCommonAction<GetTitleDescriptionAndFileAction>
    {
        private static Log log = new Log(nameof(GetTitleDescriptionAndFileActionHandler));
        public override void Execute(Dictionary<string, Argument> args, TextReader input, TextWriter output)
        {
            // Stays null when there is no current answer, since nothing is downloaded in that
            // case.
            FileData currentFile = null;
            // The download runs before the title and label are printed, so a failed fetch ends
            // Execute before any prompt appears.
            if (this._entityAction.CurrentAnswer != null)
            {
                output.WriteLine("downloading default file");
                currentFile = ApiHelper.CommonActionService.FetchTitleDescriptionAndFileActionFile(this._userContext, this._entityAction.ActionUniqueName, this._entityId);
                output.WriteLine("download complete successfully.");
            }

            output.WriteLine(this._entityAction.Title);
            output.WriteLine();
            output.WriteLine(this._entityAction.Label);
            output.WriteLine();

            TitleDescriptionAndFile result = new TitleDescriptionAndFile();
            // The current title and description go straight in as defaults, and the downloaded
            // file becomes the default for the path prompt.
            if (this._entityAction.CurrentAnswer != null)
            {
                result.Title = UIHelper.AskForString("title", this._entityAction.CurrentAnswer.Title, input, output);
                result.Description = UIHelper.AskForString("description", this._entityAction.CurrentAnswer.Description, input, output);
                result.File = (FileData)UIHelper.AskForInput(typeof(FileData), "file path", currentFile, input, output);
            }
            else
            {
                output.WriteLine("there is no default value");
                result.Title = UIHelper.AskForString("title", input, output);
                result.Description = UIHelper.AskForString("description", input, output);
                // This AskForInput overload takes no default, so the user must supply a file path.
                result.File = (FileData)UIHelper.AskForInput(typeof(FileData), "file path", input, output);
            }

            if (log.IsDebugEnabled)
                    log.LogDebug(null, "invoking portable action callback operation");
            // Only the service call sits in the try block; download and prompt errors are not
            // logged here.
            try
            {
                ApiHelper.CommonActionService.ProcessTitleDescriptionAndFileAction(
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
