/*
 * Gives the base model a typed view: the constructor accepts only a T, and TypedComponent casts
 * Component back to T, which yields null if Component is null.
 */
using Decisions.Silverlight.UI.Forms;
using TorveNor.ServiceLayer.Services.Folder;
using TorveNor.ServiceLayer.Utilities;

namespace Decisions.Web.Mvc.Host.Areas.HtmlPage.Models
{
	public class TypedSilverlightComponentModel<T> : SilverlightComponentModel where T : SilverFormComponentBase
	{
		public TypedSilverlightComponentModel( T component, SilverlightComponentModel copyFromModel = null ) : base( component, copyFromModel )
		{
		}

		public T TypedComponent
		{
			get
			{
				return Component as T;
			}
		}
	}
}
