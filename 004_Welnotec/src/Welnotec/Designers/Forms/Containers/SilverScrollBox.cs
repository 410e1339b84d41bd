using System;
using System.Linq;
using System.Windows;
using Decisions.Silverlight.Misc;
using Decisions.Silverlight.UI.Forms;
using TorveNor.Design.ConfigurationStorage;
using TorveNor.Design.ConfigurationStorage.Attributes;
using TorveNor.Design.Page;
using TorveNor.Design.Page.Layouts;
using TorveNor.Design.Properties;

namespace Welnotec.Designers.Forms.Containers
{
	/// <summary>
	/// The silver scroll box.
	/// </summary>
	public class SilverScrollBox : SilverContainerBase, IPrintExport
	{
		/// <summary>
		/// Raises ChildRead after the base read, so subscribers see a child whose base info is
		/// already loaded.
		/// </summary>
		protected override void ReadChildInfo( ReadStream stream, object child, string prefix )
		{
			base.ReadChildInfo( stream, child, prefix );
			SilverScrollBoxChildInfo boxInfo = new SilverScrollBoxChildInfo( child );

			if ( this.ChildRead != null )
				this.ChildRead( boxInfo );
		}
		private event Action<SilverScrollBoxChildInfo> ChildRead;

		/// <summary>
		/// Prints only the first child slot; null is returned when there are no children or the
		/// first is not printable.
		/// </summary>
		public ExportElement Export( PrintExportContext context )
		{
			// A null ChildrenInfo is treated as empty.
			IPrintExport childExport = ( this.ChildrenInfo ?? new SilverContainerChildInfo[0] ).FirstOrDefault() as IPrintExport;

			if ( childExport != null )
			{
				return childExport.Export( context );
			}
			return null;
		}
	}
}
