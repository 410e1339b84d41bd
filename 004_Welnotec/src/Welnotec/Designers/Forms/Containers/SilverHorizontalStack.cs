using Decisions.Silverlight.UI.Forms;
using TorveNor.Design.Page;
using TorveNor.Design.ConfigurationStorage.Attributes;
using System.Linq;
using TorveNor.Design.Page.Layouts;
using System.Collections.Generic;

namespace Welnotec.Designers.Forms.Containers
{
	/// <summary>
	/// Sealed horizontal stack that exports its children into a horizontal print layout.
	/// </summary>
	public sealed class SilverHorizontalStack : SilverStackBase, IPrintExport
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
			// Null slots and children that cannot print are skipped, so the export may hold fewer
			// entries than Children.
			var childExporters = Children
										.Where( ( c ) => c != null )
										.Select( ( c ) => c.Child )
										.OfType<IPrintExport>();

			List<ExportElement> childExports = new List<ExportElement>();

			// Child order is kept; a child whose export returns null is dropped rather than
			// leaving a gap.
			foreach ( var childExporter in childExporters )
			{
				var childExport = childExporter.Export( context );
				if ( childExport != null )
				{
					childExports.Add( childExport );
				}
			}

			// Horizontal stack is made up of an export element that represents the horizontal layout combined with the export of all its children.
			var element = new ExportLayoutStackHorizontal
			{
				Children = childExports.ToArray()
			};
			// Always returns an element, even with no printable children.
			return element;
		}
		#endregion
	}
}
