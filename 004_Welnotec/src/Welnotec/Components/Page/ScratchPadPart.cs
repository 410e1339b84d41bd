/*
 * Holds the settings for a scratch pad part: whether it auto-saves and how often, whether a save
 * button shows, the default rich text, and a hidden id. Every setter raises change notification on
 * each assignment, even for an unchanged value.
 */
using System;
using Decisions.Silverlight.UI.Controls;
using TorveNor.Design.ConfigurationStorage;
using TorveNor.Design.ConfigurationStorage.Attributes;
using TorveNor.Design.Properties;
using TorveNor.Design.Properties.Attributes;

namespace Welnotec.Components.Page
{
	public class ScratchPadPart : SilverPart
	{
		bool canAutoSave = true;

		public bool showSaveButton;

		/// <summary>
		/// The four-argument TimeSpan constructor takes days, hours, minutes and seconds, so the
		/// default interval is 10 seconds. Auto-save itself defaults to on.
		/// </summary>
		TimeSpan autoSaveDuration = new TimeSpan(0, 0, 0, 10);

		string defaultText;

		/// <summary>
		/// This property and AutoSaveDuration both have their visibility keyed to CanAutoSave.
		/// </summary>
		[WritableValue]
		[PropertyHiddenByValue("CanAutoSave", true, false)]
		[PropertyClassification(2, "Show Save Button", new string[] { "Behaviour" })]
		public bool ShowSaveButton
		{
			get { return showSaveButton; }
			set
			{
				showSaveButton = value;
				OnPropertyChanged("ShowSaveButton");
			}
		}

		[WritableValue]
		[PropertyClassification(0, "Can Auto Save", new string[] { "Behaviour" })]
		public bool CanAutoSave
		{
			get { return canAutoSave; }
			set
			{
				canAutoSave = value;
				OnPropertyChanged("CanAutoSave");
			}
		}

		[WritableValue]
		[RichTextInputEditor(true)]
		[PropertyClassification(0, "Default Text", new string[] { "Data" })]
		public string DefaultText
		{
			get { return defaultText; }
			set
			{
				defaultText = value;
				OnPropertyChanged("DefaultText");
			}
		}

		[WritableValue]
		[PropertyClassification(1, "Auto Save Duration", new string[] { "Behaviour" })]
		[PropertyHiddenByValue("CanAutoSave", true, false)]
		public TimeSpan AutoSaveDuration
		{
			get { return autoSaveDuration; }
			set
			{
				autoSaveDuration = value;
				OnPropertyChanged("AutoSaveDuration");
			}
		}

		/// <summary>
		/// Marked writable but hidden from the editor. As an auto-property, it raises no change
		/// notification.
		/// </summary>
		[WritableValue]
		[PropertyHidden]
		public string ScratchPadId
		{
			get;
			set;
		}
	}
}
