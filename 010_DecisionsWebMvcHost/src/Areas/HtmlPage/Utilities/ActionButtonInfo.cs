/*
 * Wraps one action, either a full BaseActionType or a compact ActionHeader, together with an
 * optional override, and exposes the values used to draw its button. Each display property reads
 * from the override only when the override exists and has OverrideDisplayInfo set; otherwise it
 * reads from the action. ActionButtonGroupInfo bundles buttons under one label with a fresh GUID
 * id. It reports whether the group needs a context menu and whether every button counts as
 * primary.
 */
using TorveNor.ServiceLayer.Actions;
using Welnotec.Components.Page;
using System;
using System.Linq;

namespace Decisions.Web.Mvc.Host.Areas.HtmlPage.Utilities
{
    public sealed class ActionButtonInfo
    {
        /// <summary>
        /// Only one of Action and ActionHeader is set by a constructor, and the display properties
        /// check Action first.
        /// </summary>
        public BaseActionType Action { get; private set; }
        public ActionHeader ActionHeader { get; set; }
        public ActionButtonOverride Override { get; private set; }
        /// <summary>
        /// With an active override, the category is the override's category when ShowInCategory is
        /// set and an empty string otherwise.
        /// </summary>
        public string Category
        {
            get
            {
                // Defaults back to the Action if there is nothing listed in the Override Category or there's no Override Action at all.
                if (Override == null || !Override.OverrideDisplayInfo)
                {
                    if (Action != null) return Action.Category;
                    if (ActionHeader != null) return ActionHeader.Ca;
                }

                return Override.ShowInCategory ? Override.OverridedCategory : string.Empty;
            }
        }
        public string Label
        {
            get
            {
                if (Override == null || !Override.OverrideDisplayInfo)
                {
                    if (Action != null) return Action.Name;
                    if (ActionHeader != null) return ActionHeader.Nm;
                }
                return Override.OverridedActionName;
            }
        }
        public int SortIndex
        {
            get
            {
                if (Override == null || !Override.OverrideDisplayInfo)
                {
                    if (Action != null) return Action.Order;
                    if (ActionHeader != null) return ActionHeader.Or;
                }
                return Override.OverridedSortIndex;
            }
        }
        /// <summary>
        /// An override of type InheritFromAction also falls back to the action. Primary and
        /// Secondary map directly, and any other override type hides the button.
        /// </summary>
        public ActionDisplayType DisplayType
        {
            get
            {
                if (Override == null || !Override.OverrideDisplayInfo || Override.OverridedType == ActionButtonOverrideType.InheritFromAction)
                {
                    if (Action != null) return Action.DisplayType;
                    if (ActionHeader != null) return ActionHeader.DisplayType;
                }
                if (Override.OverridedType == ActionButtonOverrideType.Primary) return ActionDisplayType.Primary;
                if (Override.OverridedType == ActionButtonOverrideType.Secondary) return ActionDisplayType.Secondary;

                return ActionDisplayType.Hidden;

            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="action"></param>
        /// <param name="override"></param>
        public ActionButtonInfo(BaseActionType action, ActionButtonOverride @override)
        {
            // Both constructors reject a null action; a null override is allowed and means the
            // button shows the action's own values.
            if (action == null) throw new ArgumentNullException("action");

            this.Action = action;
            this.Override = @override;
        }

        public ActionButtonInfo(ActionHeader action, ActionButtonOverride @override)
        {
            if (action == null) throw new ArgumentNullException("action");

            this.ActionHeader = action;
            this.Override = @override;
        }
    }

    public sealed class ActionButtonGroupInfo
    {
        public string Id { get; private set; }
        public string Label { get; private set; }
        public ActionButtonInfo[] Buttons { get; private set; }

        public int SortOrder { get; set; }

        /// <summary>
        /// True only when the group holds two or more buttons; a single button or a null array gets
        /// no context menu.
        /// </summary>
        public bool hasContextmenu => Buttons != null && Buttons.Count() > 1;

        /// <summary>
        /// When set, this value is used in place of every button's own display type for the
        /// IsPrimary check.
        /// </summary>
        public ActionDisplayType? DisplayTypeOverride { get; private set; }

        public ActionButtonGroupInfo(string label, ActionButtonInfo[] buttons, ActionDisplayType? displayTypeOverride = null)
        {
            this.Label = label;
            this.Buttons = buttons;
            this.DisplayTypeOverride = displayTypeOverride;

            // Create a unique id to relate this div and the context menu under it.
            this.Id = Guid.NewGuid().ToString();
        }

        /// <summary>
        /// Returns true if all of the action buttons in this group are primary actions.
        /// </summary>
        public bool IsPrimary
        {
            get
            {
                // All returns true for an empty array, so a group with no buttons counts as
                // primary.
                return Buttons.All(a => (DisplayTypeOverride ?? a.DisplayType) == ActionDisplayType.Primary);
            }
        }
    }
}
