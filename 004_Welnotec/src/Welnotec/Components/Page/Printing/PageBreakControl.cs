/*
 * A form component whose print export is a new page-break element on each call, whatever context
 * is passed in.
 */
using Decisions.Silverlight.UI.Forms;
using TorveNor.Design.ConfigurationStorage.Attributes;
using TorveNor.Design.Page;
using TorveNor.Design.Page.Layouts;

namespace Welnotec.Components.Page.Printing
{
	[Writable]
	public class PageBreakControl : SilverFormComponentBase, IPrintExport
	{
		#region Implementation of IPrintExport

		public ExportElement Export( PrintExportContext context )
		{
			return new ExportPageBreak();
		}

		#endregion
	}
}
