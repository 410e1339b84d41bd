/*
 * Page part settings for adding a document, held as three on/off options: specify title, specify
 * description and existing documents.
 */
using Decisions.Silverlight.UI.Controls;

using TorveNor.Design.ConfigurationStorage.Attributes;
using TorveNor.Design.Properties;

namespace Welnotec.Components.Page
{
    public class AddDocumentPart : SilverPart
    {

        [WritableValue]
        [PropertyClassification(0, "Specify Title", new string[] { "Document" })]
        public bool SpecifyTitle
        {
            get
            {
                return specifyTitle; 
            }
            // All three flags start false. Each setter raises its notice on every write without
            // comparing the old and new values.
            set
            {
                specifyTitle = value;
                OnPropertyChanged("SpecifyTitle");
            }
        }

        bool specifyTitle = false;

        [PropertyClassification(1, "Specify Description", new string[] { "Document" })]
        [WritableValue]
        public bool SpecifyDescription
        {
            get 
            {
                return specifyDescription; 
            }
            set
            {
                specifyDescription = value;
                OnPropertyChanged("SpecifyDescription");
            }
        }

        bool specifyDescription = false;

        [PropertyClassification(2, "Existing Documents", new string[] { "Document" })]
        [WritableValue]
        public bool ExistingDocuments
        {
            get
            {
                return existingDocuments;
            }
            set
            {
                existingDocuments = value;
                OnPropertyChanged("ExistingDocuments");
            }
        }

        bool existingDocuments = false;
    }
}
