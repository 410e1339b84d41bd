/*
 * A container that collects its children while it is read from a stream and exposes them to
 * layout, form and print code. BeforeRead clears the list and subscribes to the private ChildRead
 * event. Each ReadChildInfo call then wraps a child and raises that event, and ReadComplete
 * unsubscribes.
 */
using System;
using System.Collections.Generic;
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
	public class SilverScrollBox : SilverContainerBase, IBeforeRead, IReadComplete, IFormContainer, IPrintExport
	{
		public List<SilverScrollBoxChildInfo> Children { get; private set; } = new List<SilverScrollBoxChildInfo>();

		protected override SilverContainerChildInfo[] ChildrenInfo => this.Children.ToArray();

		public void BeforeRead()
		{
			this.Children.Clear();
			// Calling BeforeRead twice without ReadComplete subscribes the handler twice, so each
			// child is then added twice.
			this.ChildRead += this.OnChildRead;
		}

		private void OnChildRead( SilverScrollBoxChildInfo obj )
		{
			this.Children.Add( obj );
		}

		public void ReadComplete()
		{
			this.ChildRead -= this.OnChildRead;
		}

		IFormComponent[] IFormContainer.Children
		{
			// Only children that implement IFormComponent are exposed to form code.
			get { return this.Children.Select( x => x.Child ).OfType<IFormComponent>().ToArray(); }
		}

		protected override void ReadChildInfo( ReadStream stream, object child, string prefix )
		{
			base.ReadChildInfo( stream, child, prefix );
			SilverScrollBoxChildInfo boxInfo = new SilverScrollBoxChildInfo( child );

			if ( this.ChildRead != null )
				this.ChildRead( boxInfo );
		}
		private event Action<SilverScrollBoxChildInfo> ChildRead;

		public ExportElement Export( PrintExportContext context )
		{
			// Only the first child is exported. If it is missing or is not an exporter, the result
			// is null, even when later children could export.
			IPrintExport childExport = this.Children.Select( x => x.Child ).FirstOrDefault() as IPrintExport;

			if ( childExport != null )
			{
				return childExport.Export( context );
			}
			return null;
		}
	}
}
