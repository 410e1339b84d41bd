/*
 * Carries one rendered component together with the page context around it: folder, page name, user
 * context, form background and form state. A model for a nested component can be built from its
 * parent's model through the copy constructor, which passes that context down and works out the
 * parent container from the source model.
 */
using System.Collections.Generic;
using System.Linq;
using Decisions.Silverlight.Misc;
using Decisions.Silverlight.UI.Controls;
using Decisions.Silverlight.UI.Forms;
using TorveNor.ServiceLayer;
using TorveNor.ServiceLayer.Services.ConfigurationStorage;
using TorveNor.ServiceLayer.Services.Folder;
using TorveNor.ServiceLayer.Utilities;

namespace Decisions.Web.Mvc.Host.Areas.HtmlPage.Models
{
	public class SilverlightComponentModel
	{
		public object Component { get; private set; }
		public IFormContainer ParentContainer { get; set; }

		public string FolderId { get; set; }
		public FolderViewData Folder { get; set; }

		public string CurrentPageName { get; set; }

		public AbstractUserContext UserContext { get; set; }

		public string FormBackgroundId { get; set; }

		public bool IsForm { get; set; }
		public Dictionary<string, object> FormData { get; set; }

		/// <summary>
		/// A regular SilverPart.
		/// </summary>
		/// <param name="component"></param>
		/// <param name="copyFromModel">Copies all available info from another model.</param>
		public SilverlightComponentModel( object component, SilverlightComponentModel copyFromModel = null )
		{
			// Defaults are set first, so a model built without copyFromModel is a non-form with no
			// form data and no parent container.
			this.IsForm = false;
			this.FormData = null;
			this.Component = component;
			this.ParentContainer = null;

			if ( copyFromModel != null )
			{
				this.Folder = copyFromModel.Folder;
				this.FolderId = copyFromModel.FolderId;
				this.CurrentPageName = copyFromModel.CurrentPageName;
				this.UserContext = copyFromModel.UserContext;
				this.FormBackgroundId = copyFromModel.FormBackgroundId;

				this.IsForm = copyFromModel.IsForm;
				// FormData is assigned by reference, so the source model and the new model share
				// one dictionary.
				this.FormData = copyFromModel.FormData;

				// If the source model's component is itself a container, it becomes the parent;
				// otherwise the source's parent is inherited. For example, a model copied from a
				// container's model points at that container, and a model copied from that child
				// keeps the same container.
				ParentContainer = ( copyFromModel.Component as IFormContainer ) ?? copyFromModel.ParentContainer;
			}
		}
	}
}
