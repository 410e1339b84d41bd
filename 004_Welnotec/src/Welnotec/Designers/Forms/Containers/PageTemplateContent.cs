using Decisions.Silverlight.UI.Forms;
using TorveNor.Design.Page;
using TorveNor.Design.ConfigurationStorage.Attributes;
using TorveNor.Design.Page.Layouts;

namespace Welnotec.Designers.Forms.Containers
{
	/// <summary>
	/// Print template placeholder marking where page content goes, sized from the requested size.
	/// </summary>
	public sealed class PageTemplateContent : SilverFormComponentBase, IPrintExport
	{
		#region Implementation of IPrintExport

		/// <summary>
		/// Creates a representation of the object that will be put into a print layout.
		/// </summary>
		/// <param name="context">The context.</param>
		/// <returns>
		/// The element to be used in a print layout.
		/// </returns>
		public ExportElement Export( PrintExportContext context )
		{
			// Requested sizes are truncated to whole pixels by the int cast, so 120.9 becomes 120.
			ExportTemplateContent element = new ExportTemplateContent(){
				Width = ExportDimension.FromPixels((int)this.RequestedWidth),
				Height = ExportDimension.FromPixels((int)this.RequestedHeight)
			};

			return element;
		}
		#endregion
	}
}
