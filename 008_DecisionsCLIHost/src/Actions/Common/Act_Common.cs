/*
 * Lets a console user pick a value for a server-side selection action, either from the action's
 * fixed list of choices or from search results. The fixed-choice and string handlers turn the
 * action's Choices into display items, mark the current selection, and hand the list plus a picker
 * object to UIHelper.PickFromList. The picker posts the chosen value back through
 * ApiHelper.CommonActionService and prints a confirmation. The search handler instead installs its
 * own command line, whose results feed a picker that either commits the choice or, on a null pick,
 * reinstalls that same search line.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using TorveNor;
using Decisions.CLI.UI;
using Decisions.CLI.Host.Utilities;
using Decisions.CLI.Host.Interfaces;
using TorveNor.ServiceLayer.Services.Folder;
using TorveNor.ServiceLayer.Actions.Common;

namespace Decisions.CLI.Host.Actions.Common
{
    class MakeSelectionActionHandler : BaseCommonAction<TorveNor.ServiceLayer.Actions.Common.MakeObjectSelectionAction>
    {
        private TorveNor.Log log = new TorveNor.Log(typeof(MakeSelectionActionHandler));

        /// <summary>
        /// Posts the picked value for the fixed-choice handler. userContext, actionId and entityID
        /// are captured at construction because Pick receives only the item and the console
        /// streams.
        /// </summary>
        private class MakeSelectionItemPick : IPick<String>
        {
            private TorveNor.ServiceLayer.Utilities.AbstractUserContext userContext;
            private string actionId;
            private string entityID;
            private TorveNor.Log log = new TorveNor.Log(typeof (MakeSelectionActionHandler.MakeSelectionItemPick));
            public MakeSelectionItemPick(TorveNor.ServiceLayer.Utilities.AbstractUserContext userContext, string actionId, string entityID)
            {
                this.userContext = userContext;
                this.actionId = actionId;
                this.entityID = entityID;
            }
            /// <summary>
            /// A null item skips the service call and the confirmation, but the command line is
            /// still reset. On a service failure the reset runs before the rethrow, so both
            /// outcomes leave the command line reset. The confirmation prints only once the service
            /// call has returned.
            /// </summary>
            public void Pick(DisplayItem<string> item, TextReader input, TextWriter output)
            {
                if (item != null)
                {
                    try
                    {
                        ApiHelper.CommonActionService.ProcessMakeSelectionAction(userContext,actionId, entityID, item.Value);
                    }
                    catch (Exception ex)
                    {
                        if (log.IsErrorEnabled)
                            log.LogError(null, ex, "error invoking portable action callback operation");
                        UIHelper.ResetCommandLine();
                        throw;
                    }
                    output.WriteLine("you have selected item [{0}]", item.Text);
                }
                UIHelper.ResetCommandLine();
            }
        }

        public override void Execute(Dictionary<string, Argument> args, TextReader input, TextWriter output)
        {
            // Items keep the order of Choices. The choice whose Id equals CurrentSelection becomes
            // currentItem and is passed as PickFromList's last argument; if no Id matches it stays
            // null, and if several match the last one wins. For example, Ids "a", "b", "c" with
            // CurrentSelection "b" give three items with currentItem on "b".
            List<DisplayItem<string>> itemsList = new List<DisplayItem<string>>();
            DisplayItem<string> currentItem = null;
            foreach (TorveNor.ServiceLayer.Actions.Common.ActionSelectionItem item in _entityAction.Choices)
            {
                if (item.Id == _entityAction.CurrentSelection)
                {
                    currentItem = new DisplayItem<string>(item.Id, item.DisplayText);
                    itemsList.Add(currentItem);
                }
                else
                {
                    itemsList.Add(new DisplayItem<string>(item.Id, item.DisplayText));
                }
            }

            UIHelper.PickFromList(itemsList.ToArray(), new MakeSelectionItemPick(_userContext,_entityAction.ActionUniqueName, _entityId), null, null, input, output, currentItem);
        }
    }

    class MakeSelectionSearchActionHandler : BaseCommonAction<TorveNor.ServiceLayer.Actions.Common.MakeSelectionSearchAction>
    {
        static TorveNor.Log log = new TorveNor.Log("MakeSelectionSearchActionHandler");

        /// <summary>
        /// Commits a search result. It keeps the SearchCommandLine that produced the list, so a
        /// null pick can hand control back to that search instead of ending the selection.
        /// </summary>
        private class ItemPick : IPick<String>
        {
            private TorveNor.ServiceLayer.Utilities.AbstractUserContext userContext;
            private TorveNor.ServiceLayer.Actions.Common.MakeSelectionSearchAction action;
            private string entityID;
            private ICommandLine searchCommandLine;
            public ItemPick(TorveNor.ServiceLayer.Utilities.AbstractUserContext userContext, TorveNor.ServiceLayer.Actions.Common.MakeSelectionSearchAction action, string entityID, ICommandLine searchCommandLine)
            {
                this.userContext = userContext;
                this.action = action;
                this.entityID = entityID;
                this.searchCommandLine = searchCommandLine;
            }
            public void Pick(DisplayItem<string> item, TextReader input, TextWriter output)
            {
                // A null item reinstalls the search command line and returns without resetting.
                // The next input is then treated as new search text for the same user context,
                // action and entity.
                if (item == null)
                {
                    UIHelper.SetCurrentCommandLine(searchCommandLine);
                    return;
                }

                try
                {
                    ApiHelper.CommonActionService.ProcessMakeSelectionSearchAction(userContext, action.ActionUniqueName, entityID, item.Value);
                }
                catch
                {
                    UIHelper.ResetCommandLine();
                    throw;
                }

                output.WriteLine("you have selected item [{0}]", item.Text);
                UIHelper.ResetCommandLine();
                
            }
        }


        /// <summary>
        /// Receives each line typed while the search is active. Execute runs the search and moves
        /// the user into the result list; the three fields are what both the search call and the
        /// resulting ItemPick need.
        /// </summary>
        private class SearchCommandLine : ICommandLine
        {
            private TorveNor.ServiceLayer.Utilities.AbstractUserContext userContext;
            private MakeSelectionSearchAction action;
            private string entityID;
            public SearchCommandLine(TorveNor.ServiceLayer.Utilities.AbstractUserContext userContext, MakeSelectionSearchAction action, string entityID)
            {
                this.userContext = userContext;
                this.action = action;
                this.entityID = entityID;
            }
            public string Prompt
            {
                get { return "seach"; }
            }
            /// <summary>
            /// Null text is a caller error and throws. Empty text ends the selection by resetting
            /// the command line, with no service call. Any other text runs the server search and
            /// lists the results.
            /// </summary>
            public void Execute(string searchText, TextReader input, TextWriter output)
            {
                if (searchText == null)
                    throw new ArgumentNullException("searchText");
                if (searchText != String.Empty)
                {
                    ActionSelectionItem[] results = null;
                    try
                    {
                        results = ApiHelper.CommonActionService.SearchMakeSelectionSearchActionItems(userContext, action.ActionUniqueName, entityID, searchText);
                    }
                    catch (Exception ex)
                    {
                        if (log.IsErrorEnabled)
                            log.LogError(null, ex, "error invoking portable action callback operation");
                        UIHelper.ResetCommandLine();
                        throw;
                    }
                    List<DisplayItem<String>> itemsList = new List<DisplayItem<string>>();
                    foreach (ActionSelectionItem item in results)
                    {
                        itemsList.Add(new DisplayItem<string>(item.Id, item.DisplayText));
                    }
                    // The search line is reset before the list is shown. A null pick from the
                    // ItemPick, which receives this instance, reinstalls it, so the user can
                    // search, back out of the results and search again.
                    UIHelper.ResetCommandLine();
                    UIHelper.PickFromList(itemsList.ToArray(), new ItemPick(this.userContext, this.action, this.entityID, this), "Type in the letter of the item that you want to select.  Hit enter to get back to search.", null, input, output);
                }
                else
                {
                    UIHelper.ResetCommandLine();
                }
            }
        }

        /// <summary>
        /// Does no searching itself: it prints the instructions, installs a new SearchCommandLine
        /// and returns. The search and the selection happen later, when text reaches that command
        /// line.
        /// </summary>
        public override void Execute(Dictionary<string, Argument> args, TextReader input, TextWriter output)
        {
            output.WriteLine("input search text (or hit enter to exit selection)");
            SearchCommandLine cl = new SearchCommandLine(_userContext, _entityAction, _entityId);
            UIHelper.SetCurrentCommandLine(cl);

        }
    }

    class MakeStringSelectionActionHandler : BaseCommonAction<MakeStringSelectionAction>
    {
        static TorveNor.Log log = new TorveNor.Log(typeof(MakeStringSelectionActionHandler));
        /// <summary>
        /// Same shape as the fixed-choice picker, and it posts the picked item's Value through the
        /// same ProcessMakeSelectionAction call.
        /// </summary>
        private class MakeStringSelectionItemPick : IPick<String>
        {
            private TorveNor.ServiceLayer.Utilities.AbstractUserContext userContext;
            private string actionId;
            private string entityID;
            private TorveNor.Log log = new TorveNor.Log(typeof(MakeStringSelectionActionHandler.MakeStringSelectionItemPick));
            public MakeStringSelectionItemPick(TorveNor.ServiceLayer.Utilities.AbstractUserContext userContext, string actionId, string entityID)
            {
                this.userContext = userContext;
                this.actionId = actionId;
                this.entityID = entityID;
            }
            public void Pick(DisplayItem<string> item, TextReader input, TextWriter output)
            {
                if (item != null)
                {
                    try
                    {
                        ApiHelper.CommonActionService.ProcessMakeSelectionAction(userContext, actionId, entityID, item.Value);
                    }
                    catch (Exception ex)
                    {
                        if (log.IsErrorEnabled)
                            log.LogError(null, ex, "error invoking portable action callback operation");
                        UIHelper.ResetCommandLine();
                        throw;
                    }
                    output.WriteLine("you have selected item [{0}]", item.Text);
                }
                UIHelper.ResetCommandLine();
            }

        }

        public override void Execute(Dictionary<string, Argument> args, TextReader input, TextWriter output)
        {
            List<DisplayItem<string>> itemsList = new List<DisplayItem<string>>();
            DisplayItem<string> currentItem = null;
            // Choices and CurrentSelection are read from the action; the order and preselection
            // rules are the same as the fixed-choice handler.
            foreach (TorveNor.ServiceLayer.Actions.Common.ActionSelectionItem item in _entityAction.Choices)
            {
                if (item.Id == _entityAction.CurrentSelection)
                {
                    currentItem = new DisplayItem<string>(item.Id, item.DisplayText);
                    itemsList.Add(currentItem);
                }
                else
                {
                    itemsList.Add(new DisplayItem<string>(item.Id, item.DisplayText));
                }
            }

            UIHelper.PickFromList(itemsList.ToArray(), new MakeStringSelectionItemPick(_userContext, _entityAction.ActionUniqueName, _entityId), null, null, input, output, currentItem);
        }
    }

}
