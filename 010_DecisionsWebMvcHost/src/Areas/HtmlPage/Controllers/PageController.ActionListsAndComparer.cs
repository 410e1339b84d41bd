/*
 * Holds static lookup data for the page controller and a comparer for ordering rows. Two lists
 * hold fully qualified action type names, the second being the mobile set, and a third holds
 * edit-action display names. A dictionary keyed by Type is shared by every controller instance.
 * The comparer parses a comma-separated sort spec into a field-to-direction map once, in its
 * constructor. Each Compare call then walks that map over two rows read as string-keyed
 * dictionaries, and the first field that differs decides the order.
 */
namespace Decisions.Web.Mvc.Host.Areas.HtmlPage.Controllers
{
    using System;
    using System.Collections;
    using System.Web.Mvc;

    public partial class PageController : Controller
    {
        /// <summary>
        /// Entries are fully qualified type names, not display names, so any lookup against them
        /// must use the full namespace-qualified string. The list is public, static and mutable, so
        /// any change to it is seen by every request in the process. SendEmailAction appears twice.
        /// </summary>
        public static System.Collections.Generic.List<string> actionToBeShown = new System.Collections.Generic.List<string>() { "TorveNor.ServiceLayer.Actions.Common.ApproveRejectAction", "TorveNor.ServiceLayer.Actions.Common.ConfirmAction", "TorveNor.ServiceLayer.Actions.Common.OkAction", "TorveNor.ServiceLayer.Actions.Common.ConfirmGoToFolderAction", "TorveNor.ServiceLayer.Actions.Common.DeleteEntityAction", "TorveNor.ServiceLayer.Actions.Common.DisplayMethodReturnAction", "TorveNor.ServiceLayer.Actions.Common.DisplayStringAction", "TorveNor.ServiceLayer.Actions.Common.NavigateToFolderAction", "TorveNor.ServiceLayer.Actions.Common.DownloadFileAction", "TorveNor.ServiceLayer.Actions.Common.EditListAction", "TorveNor.ServiceLayer.Actions.Common.BaseGetDataActionOfstring", "TorveNor.ServiceLayer.Actions.Common.BaseSimpleGetDataActionOfstring", "TorveNor.ServiceLayer.Actions.Common.GetBoolAction", "TorveNor.ServiceLayer.Actions.Common.GetDateTimeAction", "TorveNor.ServiceLayer.Actions.Common.GetDecimalAction", "TorveNor.ServiceLayer.Actions.Common.GetFileAction", "TorveNor.ServiceLayer.Actions.Common.GetIntAction", "TorveNor.ServiceLayer.Actions.Common.GetNullableDecimalAction", "TorveNor.ServiceLayer.Actions.Common.GetStringAction", "TorveNor.ServiceLayer.Actions.Common.GetStringGoToFolderAction", "TorveNor.ServiceLayer.Actions.Common.GetTimeSpanAction", "TorveNor.ServiceLayer.Actions.Common.GetTitleAndDescriptionAction", "TorveNor.ServiceLayer.Actions.Common.GetTitleDescriptionAndFileAction", "TorveNor.ServiceLayer.Actions.Common.GoToFolderPageAction", "TorveNor.ServiceLayer.Actions.Common.AddEnumSelectionAction", "TorveNor.ServiceLayer.Actions.Common.AddObjectSelectionAction", "TorveNor.ServiceLayer.Actions.Common.AddStringSelectionAction", "TorveNor.ServiceLayer.Actions.Common.MakeEnumSelectionAction", "TorveNor.ServiceLayer.Actions.Common.MakeObjectSelectionAction", "TorveNor.ServiceLayer.Actions.Common.MakeSelectionAction", "TorveNor.ServiceLayer.Actions.Common.MakeStringSelectionAction", "TorveNor.ServiceLayer.Actions.Common.RemoveEnumSelectionAction", "TorveNor.ServiceLayer.Actions.Common.RemoveObjectSelectionAction", "TorveNor.ServiceLayer.Actions.Common.AddObjectSearchAction", "TorveNor.ServiceLayer.Actions.Common.AddStringSearchAction", "TorveNor.ServiceLayer.Actions.Common.MakeSelectionSearchAction", "TorveNor.ServiceLayer.Actions.Common.MakeStringSelectionSearchAction", "TorveNor.ServiceLayer.Actions.Common.RemoveObjectSearchAction", "TorveNor.ServiceLayer.Actions.Common.RemoveStringSearchAction", "TorveNor.ServiceLayer.Actions.Common.OpenFileAction", "TorveNor.ServiceLayer.Actions.Common.OpenUrlAction", "TorveNor.ServiceLayer.Actions.Common.AddEntityAction", "TorveNor.ServiceLayer.Actions.Common.EditEntityAction", "TorveNor.ServiceLayer.Actions.Common.EditObjectAction", "TorveNor.ServiceLayer.Actions.Common.EditProviderAction", "TorveNor.ServiceLayer.Actions.Common.ReorderItemAction", "TorveNor.ServiceLayer.Actions.Common.SelectAccountsAction", "TorveNor.ServiceLayer.Actions.Common.SelectEntityAction", "TorveNor.ServiceLayer.Actions.Common.SelectFolderAction", "TorveNor.ServiceLayer.Actions.Common.SelectGroupsAction", "TorveNor.ServiceLayer.Actions.Common.SendEmailAction", "TorveNor.ServiceLayer.Actions.Common.SimpleAction", "TorveNor.ServiceLayer.Services.Assignments.AssignToAccountsAction", "TorveNor.ServiceLayer.Services.Assignments.AssignToFolderPermissionsAction", "TorveNor.ServiceLayer.Services.Assignments.AssignToGroupsAction", "TorveNor.ServiceLayer.Services.ConfigurationStorage.CopyRunFlowUrlToClipboardAction", "TorveNor.ServiceLayer.Services.ConfigurationStorage.OpenFlowInNewWindowAction", "TorveNor.ServiceLayer.Services.ConfigurationStorage.RunFlowAction", "TorveNor.ServiceLayer.Services.ConfigurationStorage.RunFlowFromInputAction", "TorveNor.ServiceLayer.Actions.Common.EditContactAction", "TorveNor.Design.Form.RunFlowWithFormAction", "TorveNor.ServiceLayer.Actions.Common.SendEmailAction", "TorveNor.ServiceLayer.Actions.Common.SendPortalUrlAction", "TorveNor.ServiceLayer.Services.Folder.AddRootFolderWithBehavior", "TorveNor.ServiceLayer.Actions.Common.YesNoAction", "TorveNor.ServiceLayer.Actions.Common.OkCancelAction", "TorveNor.ServiceLayer.Services.Relations.ViewRelationsAction", "TorveNor.ServiceLayer.Services.Folder.EditFolderGroupPermission" };

        /// <summary>
        /// Unlike the action lists, these entries are human-readable display names with spaces,
        /// such as "Edit Flow", so they can only be matched against action labels and not against
        /// type names.
        /// </summary>
        public static System.Collections.Generic.List<string> editActionsWhichNavigateToDesigner = new System.Collections.Generic.List<string>() { "Edit End Form", "Edit Form", "Edit Form Background", "Edit Page", "Edit Report", "Edit Flow", "Edit Agent Flow", "Edit Rule", "Edit TextMerge" };

        /// <summary>
        /// Holds the same names in the same order as actionToBeShown, except that
        /// GoToFolderPageAction and EditContactAction are left out. Adding an action that mobile
        /// should show means updating both collections. The readonly modifier fixes only the array
        /// reference; its elements can still be replaced.
        /// </summary>
        private static readonly string[] actionToBeShownMobile = new[] { "TorveNor.ServiceLayer.Actions.Common.ApproveRejectAction", "TorveNor.ServiceLayer.Actions.Common.ConfirmAction", "TorveNor.ServiceLayer.Actions.Common.OkAction", "TorveNor.ServiceLayer.Actions.Common.ConfirmGoToFolderAction", "TorveNor.ServiceLayer.Actions.Common.DeleteEntityAction", "TorveNor.ServiceLayer.Actions.Common.DisplayMethodReturnAction", "TorveNor.ServiceLayer.Actions.Common.DisplayStringAction", "TorveNor.ServiceLayer.Actions.Common.NavigateToFolderAction", "TorveNor.ServiceLayer.Actions.Common.DownloadFileAction", "TorveNor.ServiceLayer.Actions.Common.EditListAction", "TorveNor.ServiceLayer.Actions.Common.BaseGetDataActionOfstring", "TorveNor.ServiceLayer.Actions.Common.BaseSimpleGetDataActionOfstring", "TorveNor.ServiceLayer.Actions.Common.GetBoolAction", "TorveNor.ServiceLayer.Actions.Common.GetDateTimeAction", "TorveNor.ServiceLayer.Actions.Common.GetDecimalAction", "TorveNor.ServiceLayer.Actions.Common.GetFileAction", "TorveNor.ServiceLayer.Actions.Common.GetIntAction", "TorveNor.ServiceLayer.Actions.Common.GetNullableDecimalAction", "TorveNor.ServiceLayer.Actions.Common.GetStringAction", "TorveNor.ServiceLayer.Actions.Common.GetStringGoToFolderAction", "TorveNor.ServiceLayer.Actions.Common.GetTimeSpanAction", "TorveNor.ServiceLayer.Actions.Common.GetTitleAndDescriptionAction", "TorveNor.ServiceLayer.Actions.Common.GetTitleDescriptionAndFileAction", "TorveNor.ServiceLayer.Actions.Common.AddEnumSelectionAction", "TorveNor.ServiceLayer.Actions.Common.AddObjectSelectionAction", "TorveNor.ServiceLayer.Actions.Common.AddStringSelectionAction", "TorveNor.ServiceLayer.Actions.Common.MakeEnumSelectionAction", "TorveNor.ServiceLayer.Actions.Common.MakeObjectSelectionAction", "TorveNor.ServiceLayer.Actions.Common.MakeSelectionAction", "TorveNor.ServiceLayer.Actions.Common.MakeStringSelectionAction", "TorveNor.ServiceLayer.Actions.Common.RemoveEnumSelectionAction", "TorveNor.ServiceLayer.Actions.Common.RemoveObjectSelectionAction", "TorveNor.ServiceLayer.Actions.Common.AddObjectSearchAction", "TorveNor.ServiceLayer.Actions.Common.AddStringSearchAction", "TorveNor.ServiceLayer.Actions.Common.MakeSelectionSearchAction", "TorveNor.ServiceLayer.Actions.Common.MakeStringSelectionSearchAction", "TorveNor.ServiceLayer.Actions.Common.RemoveObjectSearchAction", "TorveNor.ServiceLayer.Actions.Common.RemoveStringSearchAction", "TorveNor.ServiceLayer.Actions.Common.OpenFileAction", "TorveNor.ServiceLayer.Actions.Common.OpenUrlAction", "TorveNor.ServiceLayer.Actions.Common.AddEntityAction", "TorveNor.ServiceLayer.Actions.Common.EditEntityAction", "TorveNor.ServiceLayer.Actions.Common.EditObjectAction", "TorveNor.ServiceLayer.Actions.Common.EditProviderAction", "TorveNor.ServiceLayer.Actions.Common.ReorderItemAction", "TorveNor.ServiceLayer.Actions.Common.SelectAccountsAction", "TorveNor.ServiceLayer.Actions.Common.SelectEntityAction", "TorveNor.ServiceLayer.Actions.Common.SelectFolderAction", "TorveNor.ServiceLayer.Actions.Common.SelectGroupsAction", "TorveNor.ServiceLayer.Actions.Common.SendEmailAction", "TorveNor.ServiceLayer.Actions.Common.SimpleAction", "TorveNor.ServiceLayer.Services.Assignments.AssignToAccountsAction", "TorveNor.ServiceLayer.Services.Assignments.AssignToFolderPermissionsAction", "TorveNor.ServiceLayer.Services.Assignments.AssignToGroupsAction", "TorveNor.ServiceLayer.Services.ConfigurationStorage.CopyRunFlowUrlToClipboardAction", "TorveNor.ServiceLayer.Services.ConfigurationStorage.OpenFlowInNewWindowAction", "TorveNor.ServiceLayer.Services.ConfigurationStorage.RunFlowAction", "TorveNor.ServiceLayer.Services.ConfigurationStorage.RunFlowFromInputAction", "TorveNor.Design.Form.RunFlowWithFormAction", "TorveNor.ServiceLayer.Actions.Common.SendEmailAction", "TorveNor.ServiceLayer.Actions.Common.SendPortalUrlAction", "TorveNor.ServiceLayer.Services.Folder.AddRootFolderWithBehavior", "TorveNor.ServiceLayer.Actions.Common.YesNoAction", "TorveNor.ServiceLayer.Actions.Common.OkCancelAction", "TorveNor.ServiceLayer.Services.Relations.ViewRelationsAction", "TorveNor.ServiceLayer.Services.Folder.EditFolderGroupPermission"};
        /// <summary>
        /// Because the field is static, one instance is shared by all PageController instances. It
        /// starts empty each time the process starts.
        /// </summary>
        private static System.Collections.Generic.Dictionary<Type, string> registeredView = new System.Collections.Generic.Dictionary<Type, string>();

        /// <summary>
        /// Orders rows that are Dictionary&lt;string, object&gt; instances, for example in
        /// ArrayList.Sort or Array.Sort, by one or more named fields, each with its own direction.
        /// </summary>
        internal class RowCollectionComparer : IComparer
        {
            private string _direction;
            private string _sortOnField;
            private System.Collections.Generic.Dictionary<string, string> fieldsCollection;
            int lastIndex = 0;

            public RowCollectionComparer(string direction, string sortOnField)
            {
                fieldsCollection = new System.Collections.Generic.Dictionary<string, string>();
                // RemoveEmptyEntries drops parts left by doubled or trailing commas, such as
                // "A,,B,". Parts are not trimmed, so in "Name@asc, Date" the second key is " Date"
                // with a leading space.
                var parts = sortOnField.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                foreach (var s in parts)
                {
                    // Any part not ending in "@asc" becomes descending, including one with no
                    // suffix. For example, "Name@asc,Date@desc,Size" maps Name to asc, Date to
                    // desc and Size to desc. A repeated field keeps the direction of its last
                    // occurrence.
                    if (s.EndsWith("@asc"))
                        fieldsCollection[s.Replace("@asc", "")] = "asc";
                    else
                        fieldsCollection[s.Replace("@desc", "")] = "desc";
                }

                _direction = direction;
                _sortOnField = sortOnField;
            }

            /// <summary>
            /// Fields are tried in the order the dictionary enumerates them, and each field only
            /// matters when every earlier one compared equal. Rows must be Dictionary&lt;string,
            /// object&gt;: any other type becomes null through the cast and throws
            /// NullReferenceException. A row lacking a sort field throws KeyNotFoundException.
            /// </summary>
            public int Compare(object x, object y)
            {
                int result = -1;
                foreach (var keyValue in fieldsCollection)
                {
                    result = -1;
                    var xValue = (x as System.Collections.Generic.Dictionary<string, object>)[keyValue.Key];
                    var yValue = (y as System.Collections.Generic.Dictionary<string, object>)[keyValue.Key];
                    // A pair of nulls ends the comparison at once with 0.
                    if (xValue == null && yValue == null)
                        return 0;
                    // A null x returns 1 and a null y returns -1, so nulls always sort after
                    // non-null values, whatever the direction.
                    if (xValue == null)
                        return 1;
                    if (yValue == null)
                        return -1;

                    // System.Collections.Comparer compares two strings with the current thread
                    // culture's rules; other values go through IComparable.CompareTo, so two
                    // values of unrelated types can throw. For descending order the arguments are
                    // swapped rather than the result negated: with x "apple" and y "banana", asc
                    // gives a negative result and puts x first, while desc compares "banana" to
                    // "apple", gets a positive result and puts x after y.
                    if (keyValue.Value == "asc")
                        result = new Comparer(System.Threading.Thread.CurrentThread.CurrentCulture).Compare(xValue, yValue);
                    else
                        result = new Comparer(System.Threading.Thread.CurrentThread.CurrentCulture).Compare(yValue, xValue);

                    // A non-zero result settles the order; a zero moves on to the next field, for
                    // example Date breaking a tie on Name.
                    if (result != 0)
                        return result;
                }

                // Reached only when every field compared equal and none held nulls, or when no
                // fields were parsed.
                return 0;
            }
        }
    }
}
