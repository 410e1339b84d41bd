/*
 * Turns an action that has a web form handler into a CLI command. The constructor derives the
 * command name and stores the handler's URL, and Execute opens that URL, ignoring any arguments.
 */
using TorveNor.ServiceLayer;
using TorveNor.ServiceLayer.Actions;
using TorveNor.ServiceLayer.Actions.Common;
using Decisions.CLI.Host.Utilities;
using Decisions.CLI.UI.Interfaces;
using Decisions.CLI.UI;
using TorveNor;
using System;
using System.Collections.Generic;
namespace Decisions.CLI.Host.Actions.Native
{
    class WebFormEntityActionCommand : ICommand
    {
        static Log log = new Log(typeof(CLIEntityActionCommand));
        string url;
        string name;
        public WebFormEntityActionCommand(BaseActionType action)
        {
            // Construction fails for a null action, an unnamed action, one without a web form
            // handler, or a handler with no URL. A constructed command therefore always has both a
            // name and a URL.
            if (action == null)
                throw new ArgumentNullException("action");
            if (action.Name == null)
                throw new ArgumentException("action has no name", "action");
            if (action.WebFormActionHandler == null)
                throw new ArgumentException(string.Format("action '{0}' has no webform handler", action.Name));
            if (action.WebFormActionHandler.Url == null)
                throw new ArgumentException("WebFormActionHandler.Url cannot be null", "action");

            // The command name is the action name in lowercase with spaces removed, so "Open Form"
            // becomes "openform".
            name = action.Name.ToLower().Replace(" ", "");
            url = action.WebFormActionHandler.Url;
        }

        #region ICommand Members

        public void Execute(Dictionary<string, Argument> args, System.IO.TextReader input, System.IO.TextWriter output)
        {
            UIHelper.LaunchUrl(url, input, output);
        }

        public string GetUsage()
        {
            return string.Empty;
        }

        public string Name
        {
            get { return name; }
        }

        #endregion
    }
}
