/*
 * A configurable button with one folder setting. The setting is picked with a folder editor, is
 * marked required, and is stored through ChangeProperty under the name "Folder".
 */
using TorveNor;
using TorveNor.Design.ConfigurationStorage.Attributes;
using TorveNor.Design.Flow;
using TorveNor.Design.Properties;
using TorveNor.Design.Properties.Attributes;
using TorveNor.ServiceLayer;
using TorveNor.ServiceLayer.Services.Folder;
using TorveNor.ServiceLayer.Utilities;
using TorveNor.Utilities.validation.Rules;
using Decisions.Silverlight.UI.Forms;
using Decisions.Silverlight.UI.Controls;
using Welnotec.Components.Page.Components;

namespace Welnotec.Components.Page
{
    public class NavigateToFolder : ConfigurableButton
    {
        #region Parameters
        /// <summary>
        /// Null until a folder is picked; the RequiredProperty rule on Folder reports the message
        /// while it is unset.
        /// </summary>
        private string folder;
        #endregion

        #region Properties
        [RequiredProperty("Please Pick Folder")]
        [FolderPickerEditor]
        [WritableValue]
        [PropertyClassification(0, "Folder", new string[] { "Folder Settings" })]
        public string Folder
        {
            get { return folder; }
            // The string passed to ChangeProperty must match the property name so the change is
            // reported under the right property.
            set { this.ChangeProperty(ref folder, value, "Folder"); }
        }
        #endregion
    }

}
