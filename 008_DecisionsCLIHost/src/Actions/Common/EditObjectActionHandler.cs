/*
 * Opens the browser-based editor for an action that is bound only to the user context and the
 * action name, with no entity id, by registering a context key and launching EntityEdit.aspx with
 * that key URL-encoded.
 */
using System.Collections.Generic;
using System.IO;
using Decisions.CLI.UI;
using Decisions.CLI.UI.Interfaces;
using TorveNor.ServiceLayer.Actions;
using TorveNor.ServiceLayer.Actions.Common;
using TorveNor.ServiceLayer.Services.Folder;
using Decisions.CLI.Host.Utilities;
using TorveNor;
using TorveNor.ServiceLayer.Utilities;
using TorveNor.Data.DataTypes;
using Decisions.CLI.Host.Interfaces;
using System.Web;


namespace Decisions.CLI.Host.Actions.Common
{
    class EditObjectActionHandler : BaseCommonAction<EditObjectAction>
    {
        public override void Execute(Dictionary<string, Argument> args, TextReader input, TextWriter output)
        {
            string key = ApiHelper.CommonActionService.RegisterEditObjectActionContextID(_userContext, _entityAction.ActionUniqueName);

            string url = string.Format("{0}/EntityEdit.aspx?contextId={1}", Settings.SiteUrl, HttpUtility.UrlEncode(key));
            UIHelper.LaunchUrl(url, input, output);
        }
    }
}
