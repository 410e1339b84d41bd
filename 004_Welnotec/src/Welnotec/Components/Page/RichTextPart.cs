/*
 * A rich-text part whose print export passes its stored markup through unchanged as HTML text.
 */
using Decisions.Silverlight.UI.Controls;
using TorveNor.Design.ConfigurationStorage.Attributes;
using TorveNor.Design.Page;
using TorveNor.Design.Page.Layouts;
using TorveNor.Design.Properties;
using TorveNor.Design.Properties.Attributes;

namespace Welnotec.Components.Page
{
    public class RichTextPart : SilverPart, IPrintExport
	{
		string richText;

		[WritableValue]
		[PropertyClassification(0, "Rich Text", new string[] { "Label" })]
		[RichTextInputEditor]
		public string RichText
		{
			get { return richText; }
			set
			{
				richText = value;
				OnPropertyChanged("RichText");
			}
		}

		#region Implementation of IPrintExport

		public ExportElement Export( PrintExportContext context )
		{
			// The component id is converted to a string for the element id, and RichText goes in
			// as it is, including null.
			ExportHtmlText element = new ExportHtmlText(){
				HtmlText = this.RichText,
				Id = this.ComponentId.ToString()
			};

			return element;
		}

		#endregion
	}
}
