using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Decisions.Silverlight.UI.Forms;
using TorveNor.Design.Page;
using TorveNor.Design.ConfigurationStorage.Attributes;
using TorveNor.Design.Page.Layouts;

namespace Welnotec.Designers.Forms.Containers
{
	/// <summary>
	/// Sealed vertical stack exporting its printable children in order into a vertical print
	/// layout.
	/// </summary>
	public sealed class SilverVerticalStack : SilverStackBase, IPrintExport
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
			// Null slots and non-printable children are skipped.
			var childExporters = Children
										.Where( ( c ) => c != null )
										.Select( ( c ) => c.Child )
										.OfType<IPrintExport>();

			List<ExportElement> childExports = new List<ExportElement>();

			// A child whose export returns null is dropped, so a stack of only such children
			// exports with an empty array.
			foreach ( var childExporter in childExporters )
			{
				var childExport = childExporter.Export( context );
				if ( childExport != null )
				{
					childExports.Add( childExport );
				}
			}

			// Vertical stack is made up of an export element that represents the vertical layout combined with the export of all its children.
			var element = new ExportLayoutStackVertical
			{
				Children = childExports.ToArray()
			};
			return element;
		}
		#endregion
	}
}
