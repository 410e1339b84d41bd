/*
 * Declares the designer settings of a tree control whose data value is a string. The control can
 * take the selected node as static input or from a folder picker, and it can limit the tree to an
 * optional root folder. The overrides of StaticInput and DefaultValue forward to the base class
 * and only add designer attributes. Each root folder setter returns early when the value is
 * unchanged, so a change notification is raised only when the stored value really changes.
 */
using TorveNor.Design.ConfigurationStorage.Attributes;
using TorveNor.Design.Properties;
using TorveNor.Design.Properties.Attributes;
using Decisions.Silverlight.UI.Forms;

namespace Welnotec.Components.Navigation
{
    public sealed class NavigationTreeFormControl : DataContentBase<object, string>
    {
        #region Parameters
        /// <summary>
        /// Starts false, so a new control has no root folder restriction until the option is turned
        /// on.
        /// </summary>
        private bool specifyRootFolder = false;
        /// <summary>
        /// Turning SpecifyRootFolder off does not clear this field, so a previously picked folder
        /// is kept and comes back when the option is turned on again.
        /// </summary>
        private string rootFolderId = string.Empty;
        #region Properties
        /// <summary>
        /// The getter and setter pass straight through to the base class; the override exists only
        /// to attach the classification and write attributes.
        /// </summary>
        [WritableValue]
        [PropertyClassification(2, "Provide Selected Node", new string[] { "Data" })]
        public override bool StaticInput { get => base.StaticInput; set => base.StaticInput = value; }

        /// <summary>
        /// Passes through to the base value like StaticInput, but the folder picker editor makes
        /// the selected node a folder id string.
        /// </summary>
        [PropertyHiddenByValue("StaticInput", true)]
        [WritableValue]
        [PropertyClassification(3, "Selected Node", new string[] { "Data" })]
        [FolderPickerEditor]
        public override string DefaultValue { get => base.DefaultValue; set => base.DefaultValue = value; }

        [WritableValue]
        [PropertyClassification(10, "Specify root folder", new string[] { "Navigation Tree" })]
        public bool SpecifyRootFolder
        {
            get => specifyRootFolder;
            set 
            {
                // Skipping equal values keeps repeated assignments from raising redundant change
                // notifications.
                if (specifyRootFolder == value)
                {
                    return;
                }
                specifyRootFolder = value;
                OnPropertyChanged("SpecifyRootFolder");
            }
        }

        /// <summary>
        /// The root folder picker is hidden while SpecifyRootFolder is false, so it is shown only
        /// when the option is checked.
        /// </summary>
        [WritableValue]
        [PropertyClassification(20, "Root folder", new string[] { "Navigation Tree" })]
        [PropertyHiddenByValue("SpecifyRootFolder", false)]
        [FolderPickerEditor]
        public string RootFolderId
        {
            get => rootFolderId;
            set 
            {
                if (rootFolderId == value)
                {
                    return;
                }
                rootFolderId = value;
                OnPropertyChanged("RootFolderId");
            }
        }
        #endregion
        #endregion
    }
}
