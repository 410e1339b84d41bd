/*
 * Describes a designed form page: its root component, designed size, background, title and rule
 * arrays. Read restores values from a stream by key, and each optional key is checked first, so an
 * absent key leaves the property as it was. ReadComplete runs after reading and copies the
 * designed size onto the root component. Save writes only the root's type name and the root
 * itself, so the other properties are not written by this class.
 */
using Decisions.Silverlight.UI.Forms;
using TorveNor;
using TorveNor.Design;
using TorveNor.Design.ConfigurationStorage;
using TorveNor.ServiceLayer.Services.Folder;
using FormCustomRule = Decisions.Silverlight.UI.Forms.FormCustomRule;
using FormVisibilityRule = Decisions.Silverlight.UI.Forms.FormVisibilityRule;

namespace Decisions.Web.Mvc.Host.Areas.HtmlPage.Models
{
	public sealed class SilverlightPageViewModel : IWritable, IReadComplete
	{
		private FolderViewData _ViewData;
		private string _FolderId;
		private string _PageName;
		private string _FormBackgroundId;
		private SilverFormComponentBase _Root;
		private bool _HasAllViews;
		private double _DesignedWidth;
		private double _DesignedHeight;
		private FormCustomRule[] _CustomRules;
		private FormVisibilityRule[] _VisibilityRules;
		private bool _HasVisibilityRules;
		private string _FormTitle;
		private string[] _RunOutcomeRulesAtStartup;
		private bool _IsSLPage;
		private string _NavigationBehaviour;

		public FolderViewData ViewData { get => _ViewData; set => _ViewData = value; }
		public string FolderId { get => _FolderId; set => _FolderId = value; }
		public string PageName { get => _PageName; set => _PageName = value; }
		public string FormBackgroundId { get => _FormBackgroundId; set => _FormBackgroundId = value; }
		public SilverFormComponentBase Root { get => _Root; set => _Root = value; }
		public bool HasAllViews { get => _HasAllViews; set => _HasAllViews = value; }
		public double DesignedWidth { get => _DesignedWidth; set => _DesignedWidth = value; }
		public double DesignedHeight { get => _DesignedHeight; set => _DesignedHeight = value; }
		public FormCustomRule[] CustomRules { get => _CustomRules; set => _CustomRules = value; }
		public FormVisibilityRule[] VisibilityRules { get => _VisibilityRules; set => _VisibilityRules = value; }
		public bool HasVisibilityRules { get => _HasVisibilityRules; set => _HasVisibilityRules = value; }
		public string FormTitle { get => _FormTitle; set => _FormTitle = value; }
		public string[] RunOutcomeRulesAtStartup { get => _RunOutcomeRulesAtStartup; set => _RunOutcomeRulesAtStartup = value; }
		public bool IsSLPage { get => _IsSLPage; set => _IsSLPage = value; }
		public string NavigationBehaviour { get => _NavigationBehaviour; set => _NavigationBehaviour = value; }
		/// <summary>
		/// Width and height fall back to NaN when their keys are absent; ReadComplete treats NaN as
		/// "leave the root's size alone".
		/// </summary>
		public void Read(ReadStream stream)
		{
				DesignedWidth = stream.GetValue("designerWidth", double.NaN);
				DesignedHeight = stream.GetValue("designerHeight", double.NaN);
				if (stream.ContainsValue("FormBackgroundId"))
				{
					this.FormBackgroundId = stream.GetValue<string>("FormBackgroundId");
				}
				// Save stores the root's assembly-qualified type name, which is resolved here so
				// that the root can be read back as that type. The as cast makes Root null if the
				// result is not a SilverFormComponentBase.
				if(stream.ContainsValue("rootType")){
					string rootType = stream.GetValue<string>("rootType");
					System.Type type = TorveNor.Utilities.TypeUtilities.FindTypeByFullName(rootType, true);
					this.Root = stream.GetValue("root", type) as SilverFormComponentBase;
				}
				if (stream.ContainsValue("FormBackgroundId"))
				{
					this.FormBackgroundId = stream.GetValue<string>("FormBackgroundId");
				}
				// The rule arrays are read only when their keys exist; otherwise they keep their
				// current value, which is null on a new instance.
				if (stream.ContainsValue("CustomRules"))
				{
					CustomRules = stream.GetValue<FormCustomRule[]>("CustomRules", new FormCustomRule[0]);
				}
				if (stream.ContainsValue("VisibilityRules"))
				{
					VisibilityRules = stream.GetValue<FormVisibilityRule[]>("VisibilityRules", new FormVisibilityRule[0]);
				}
				if (stream.ContainsValue("HasVisibilityRules"))
				{
					HasVisibilityRules = stream.GetValue<bool>("HasVisibilityRules", false);
				}
				if (stream.ContainsValue("FormTitle"))
				{
					this.FormTitle = stream.GetValue<string>("FormTitle");
				}
				if (stream.ContainsValue("RunOutcomeRulesAtStartup"))
				{
					this.HasVisibilityRules = stream.GetValue<bool>("HasVisibilityRules", false);
				}
				if (stream.ContainsValue("RunOutcomeRulesAtStartup"))
				{
					this.RunOutcomeRulesAtStartup = stream.GetValue<string[]>("RunOutcomeRulesAtStartup", new string[0]);
				}
		}

		/// <summary>
		/// The designed size is applied only when Root exists and the value is finite. For example,
		/// designerWidth 800 with no designerHeight sets RequestedWidth to 800 and leaves
		/// RequestedHeight untouched.
		/// </summary>
		public void ReadComplete()
		{
			if (Root != null && !double.IsNaN(DesignedWidth) && !double.IsInfinity(DesignedWidth))
				Root.RequestedWidth = DesignedWidth;
			if (Root != null && !double.IsNaN(DesignedHeight) && !double.IsInfinity(DesignedHeight))
				Root.RequestedHeight = DesignedHeight;
		}

		/// <summary>
		/// With a null Root nothing is written, so a later Read leaves Root unset. The designed
		/// size, rules and title are not written here.
		/// </summary>
		public void Save(TorveNor.Design.ConfigurationStorage.WriteStream stream)
		{
			SilverFormComponentBase root = this.Root;

			if (root != null)
			{
				// The type name goes in first so that Read can find the type needed to rebuild
				// "root".
				stream.Add("rootType", root.GetType().AssemblyQualifiedName);
				stream.Add("root", root);
			}
		}
	}
}
