/*
 * Extends the component model with a SilverPart slot; the constructor passes everything to the
 * base, so Part stays null until it is assigned.
 */
using Decisions.Silverlight.UI.Controls;
using Decisions.Silverlight.UI.Forms;

namespace Decisions.Web.Mvc.Host.Areas.HtmlPage.Models
{
	public class SilverPartWrapperModel : SilverlightComponentModel
	{
		public SilverPartWrapperModel( object component, SilverlightComponentModel copyFromModel = null ) : base( component, copyFromModel )
		{
		}

		public SilverPart Part { get; set; }
	}
}
