/*
 * Declares a form component holding the folder buttons shown in a folders bar, edited in the
 * designer under Display Info.
 */
using TorveNor.Design.Properties;
using TorveNor.Design.ConfigurationStorage.Attributes;
using TorveNor.Design.Properties.Attributes;
using Decisions.Silverlight.UI.Controls;
using Decisions.Silverlight.UI.Forms;

namespace Welnotec.Components.Page
{
    public class FoldersBar : SilverFormComponentBase
    {
        private GotoFolder[] folders;
        [WritableValue]
        [PropertyClassification(30, "Folders", new string[] { "Display Info" })]
        public GotoFolder[] Folders
        {
            get
            {
                return folders;
            }
            set
            {
                // Replacing the array raises a notice; changing an element in place does not.
                folders = value; 
                OnPropertyChanged("Folders");
            }
        }
    }
}
