/*
 * Fetches the file currently attached to a file action, prints the prompt and lets the user give a
 * file path, then uploads the resulting FileData through ProcessFileAction. The fetch happens
 * before any prompt text is printed, so if it throws, Execute ends before the user is asked
 * anything.
 */
using Decisions.CLI.Host.Utilities;
using Decisions.CLI.UI;
using TorveNor;
using TorveNor.Data.DataTypes;
using System;
using System.Collections.Generic;
using System.IO;
using TorveNor.ServiceLayer.Actions.Common;

namespace Decisions.CLI.Host.Actions.Common
{
    class GetFileActionHandler : BaseCommonAction<GetFileAction>
    {
        private static Log log = new Log(nameof(GetFileActionHandler));
        /// <summary>
        /// Scales a byte count by 1024 using integer division, so 1536 gives "1 KB", 1048575 gives
        /// "1023 KB" and 1048576 gives "1 MB"; anything below 1024, negatives included, stays in
        /// bytes.
        /// </summary>
        private string GetSizeString(long size)
        {
            if (size<1024)
            {
                return string.Format("{0} bytes", size);
            }
            else if (size < 1024 * 1024)
            {
                return string.Format("{0} KB", size/1024);
            }
            return string.Format("{0} MB", size/1024/1024);
        }

        public override void Execute(Dictionary<string, Argument> args, TextReader input, TextWriter output)
        {
            output.WriteLine("downloading default file...");
            // This fetch sits outside the try block, so its exceptions propagate without the error
            // log entry.
            FileData currentFile = ApiHelper.CommonActionService.FetchFileActionFile(this._userContext, this._entityAction.ActionUniqueName, this._entityId);
            output.WriteLine("downloading complete successfully.");

            output.WriteLine(this._entityAction.Title);
            output.WriteLine();
            output.WriteLine(this._entityAction.Label);

            // The fetched file is passed as the default; the returned object is cast to FileData.
            FileData result = (FileData)UIHelper.AskForInput(typeof(FileData), "file path", currentFile, input, output);
            if (log.IsDebugEnabled)
                log.LogDebug(null, "invoking portable action callback operation");
            try
            {
                ApiHelper.CommonActionService.ProcessFileAction(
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
