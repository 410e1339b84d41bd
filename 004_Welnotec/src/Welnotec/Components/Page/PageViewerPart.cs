/*
 * Describes a part that shows another page, chosen by either its id or its name according to
 * Specify, with a message and a minimum width for the not-found case. Every setter except
 * MessageMinimumWidth raises change notification on each assignment, even when the value is
 * unchanged.
 */
using Decisions.Silverlight.UI.Controls;
using TorveNor.Design.ConfigurationStorage;
using TorveNor.Design.ConfigurationStorage.Attributes;
using TorveNor.Design.Properties;
using Welnotec.Editors.Attributes;
using TorveNor.ServiceLayer;
using TorveNor.ServiceLayer.Services.ConfigurationStorage;

namespace Welnotec.Components.Page
{
	public class PageViewerPart : SilverPart
	{
		string pageId;
		PageInput pageInput;
		string pageName;

		string pageNotFoundMessage;

		/// <summary>
		/// PageId and PageName share order 1 and the label "Page". The visibility of each is keyed
		/// to a different PageInput value of Specify.
		/// </summary>
		[PropertyClassification(1, "Page", new string[] { "Page Settings" })]
		[PropertyHiddenByValue("Specify", PageInput.PageName, true)]
        [WritableValue]
		[ElementRegistrationPickerEditor(ElementType.InterfaceEntity)]
		public string PageId
		{
			get { return pageId; }
			set
			{
				pageId = value;
				OnPropertyChanged("PageId");
			}
		}

		[PropertyClassification(0, "Specify", new string[] { "Page Settings" })]
        [WritableValue]
        public PageInput Specify
		{
			get { return pageInput; }
			set
			{
				pageInput = value;
				OnPropertyChanged("Specify");
			}
		}

		[PropertyClassification(1, "Page", new string[] { "Page Settings"})]
		[PropertyHiddenByValue("Specify", PageInput.PageId, true)]
		[WritableValue]
		public string PageName
		{
			get { return pageName; }
			set
			{
				pageName = value;
				OnPropertyChanged("PageName");
			}
		}

		[WritableValue]
		[PropertyClassification(3, "Page Not Found Message", new string[]{"Page Settings"})]
		public string PageNotFoundMessage
		{
			get { return pageNotFoundMessage; }
			set
			{
				pageNotFoundMessage = value;
				OnPropertyChanged("PageNotFoundMessage");
			}
		}

		[WritableValue]
		[PropertyClassification(4, "Message Minimum Width", new string[] { "Page Settings" })]
		public int MessageMinimumWidth
		{
			// This is an auto-property, so changes here raise no property-changed notification.
			get;
			set;
		}
	}
}
