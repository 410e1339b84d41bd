/*
 * Page part settings for adding comments: which comments to show and whether to use a rich text
 * editor.
 */
using Decisions.Silverlight.UI.Controls;

using TorveNor.Design.ConfigurationStorage.Attributes;
using TorveNor.Design.Properties;
using TorveNor.Design.Properties.Attributes;

namespace Welnotec.Components.Page
{
    public class AddCommentPart : SilverPart
    {
        [PropertyClassification(0, "Show Comments", new string[] { "Comment Settings" })]
        [WritableValue]
        public ShowCommentsOptions ShowComments
        {
            get
            {
                return showComments;
            }set
            {
                showComments = value;
                OnPropertyChanged("ShowComments");
            }
        }

        ShowCommentsOptions showComments;

        [WritableValue]
        [PropertyClassification(1, "Use Rich Text Editor", new string[] { "Comment Settings" })]
        public bool UseRichTextEditor
        {
            get
            {
                return useRichTextEditor;
            }set
            {
                useRichTextEditor = value;
                OnPropertyChanged("UseRichTextEditor");
            }
        }

        bool useRichTextEditor = false;
    }
}
