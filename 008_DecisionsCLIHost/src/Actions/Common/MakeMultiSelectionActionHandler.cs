/*
 * Lets the user build a set of choices from the console by toggling items one at a time, then
 * sends the chosen ids to the server. Execute turns the action's Choices into display items, marks
 * those already in CurrentSelection and starts PickFromList with an ItemsPick. ItemsPick keeps the
 * running selection. Each non-null pick adds or removes an item and reopens the list with itself
 * as the handler, so the prompts nest until a null pick ends them. Only then does the final
 * selection go out through ProcessMakeMultiSelectionAction.
 */
using Decisions.CLI.Host.Utilities;
using Decisions.CLI.UI;
using TorveNor;
using TorveNor.ServiceLayer.Actions.Common;
using TorveNor.ServiceLayer.Utilities;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Decisions.CLI.Host.Interfaces;

namespace Decisions.CLI.Host.Actions.Common
{
    class MakeMultiSelectionActionHandler : BaseCommonAction<MakeMultiSelectionAction>
    {
        private static Log log = new Log(nameof(MakeMultiSelectionActionHandler));
        public override void Execute(Dictionary<string, Argument> args, TextReader input, TextWriter output)
        {

            var displayItems = new List<DisplayItem<string>>();
            var selection = new List<DisplayItem<string>>();
            foreach (ActionSelectionItem item in this._entityAction.Choices)
            {
                DisplayItem<string> displayItem = new DisplayItem<string>(item.Id, item.DisplayText);
                displayItems.Add(displayItem);
                // The same DisplayItem instance goes into both lists, so a later pick of a
                // pre-selected item matches its selection entry even under reference equality.
                if (this._entityAction.CurrentSelection.Contains(item.Id))
                    selection.Add(displayItem);
                
            }

            // The current selection is passed both to ItemsPick, as its starting state, and to
            // PickFromList, for display.
            UIHelper.PickFromList<string>(displayItems.ToArray(), new ItemsPick(this._userContext, this._entityAction, this._entityId, displayItems.ToArray(), selection.ToArray()), null, "select (you will be prompted for your next selection)", input, output, selection.ToArray());
        }

        /// <summary>
        /// Holds the selection between nested PickFromList rounds and posts it once the user
        /// confirms.
        /// </summary>
        private class ItemsPick : IPick<string>
        {
            private List<DisplayItem<string>> selection;
            private MakeMultiSelectionAction action;
            private AbstractUserContext userContext;
            private string entityID;
            private DisplayItem<string>[] sourceList;
            /// <summary>
            /// Starts true and turns false on the first real pick, telling an immediate confirm
            /// apart from one made after changes.
            /// </summary>
            private bool first;

            public ItemsPick(AbstractUserContext userContext, MakeMultiSelectionAction action, string entityID, DisplayItem<string>[] sourceList, DisplayItem<string>[] selection)
            {
                this.userContext = userContext;
                this.action = action;
                this.entityID = entityID;
                this.selection = new List<DisplayItem<string>>(selection);
                this.sourceList = sourceList;
                this.first = true;
            }
            
            public void Pick(DisplayItem<string> item, TextReader input, TextWriter output)
            {
                // A null item ends the loop, which the prompt presents as hitting enter to confirm
                // the selection.
                if (item == null)
                {
                    // When the user confirms before picking anything, nothing is sent, so the
                    // server keeps its current selection; the command line is still reset.
                    if (!this.first)
                    {
                        this.DisplayList(output);
                        try
                        {
                            ApiHelper.CommonActionService.ProcessMakeMultiSelectionAction(
                                this.userContext,
                                this.action.ActionUniqueName,
                                this.entityID, this.GetValues());
                        }
                        catch (Exception ex)
                        {
                            // The command line is reset before rethrowing, just as on the normal
                            // path.
                            if(log.IsErrorEnabled)
                                log.LogError(null, ex, "error invoking portable action callback operation");
                            UIHelper.ResetCommandLine();
                            throw;
                        }
                    }
                    UIHelper.ResetCommandLine();
                }
                else
                {
                    this.first = false;
                    // Picking an item toggles it: an item already selected is removed, any other
                    // is added. Picking A, then B, then A again leaves only B.
                    if (this.selection.Contains(item))
                    {
                        this.selection.Remove(item);
                    }
                    else
                    {
                        this.selection.Add(item);
                    }

                    // Reopening the list with this as handler nests each further pick inside the
                    // previous call, so the stack grows by one level per toggle until the
                    // confirming null pick.
                    UIHelper.PickFromList<string>(this.sourceList, this, "select another (or hit enter to confirm selection)", "select another", input, output, this.selection.ToArray());
                }
            }
            /// <summary>
            /// Maps the selected display items back to their choice ids, in the order they were
            /// selected.
            /// </summary>
            private string[] GetValues()
            {
                var results = new List<string>();
                foreach (var item in this.selection)
                {
                    results.Add(item.Value);
                }
                return results.ToArray();
            }

            /// <summary>
            /// Prints the selection as a comma-separated list: items A and B build "A, B, " and the
            /// trailing two characters are cut to give "A, B".
            /// </summary>
            private void DisplayList(TextWriter output)
            {
                var sb = new StringBuilder();
                foreach (var item in this.selection)
                {
                    sb.AppendFormat("{0}, ", item.Text);
                }
                // The trim is skipped when nothing is selected, since removing two characters from
                // an empty builder would throw; the output is then "you have selected []".
                if (this.selection.Count > 0)
                    sb.Remove(sb.Length - 2, 2);
                output.WriteLine("you have selected [{0}]", sb);
            }

        }
    }
}
