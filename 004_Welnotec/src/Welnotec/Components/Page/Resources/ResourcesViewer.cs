/*
 * Holds the settings for a part driven by a chosen entities report: which report to use, and the
 * column names for the id, the short type name, the entity name and the hidden flag, plus whether
 * a hidden link is shown. Each setter compares first and raises change notification only when the
 * value actually changes, so assigning the current value is a no-op.
 */
using System;
using Decisions.Silverlight.UI.Controls;
using TorveNor.Design.ConfigurationStorage.Attributes;
using TorveNor.Design.ConfigurationStorage;
using TorveNor.Design.Properties;

namespace Welnotec.Components.Page.Resources
{
	public class ResourcesViewer : SilverPart
	{
		/// <summary>
		/// The report id starts as an empty string rather than null. The field names start with
		/// fixed column names that can be overridden in the editor.
		/// </summary>
		string entitiesReportId = string.Empty;
		string idFieldName = "id";
		string shortTypeNameFieldName = "entity_type_short_name";
		string entityFieldName = "entity_name";
		string hiddenFieldName = "hidden";
		bool showHiddenLink = false;

		/// <summary>
		/// The editor is named by an assembly-qualified type name string, so renaming or moving
		/// that picker type breaks this reference without any compile error.
		/// </summary>
		[PropertyEditorAttribute("Welnotec.Components.Page.ReportViewer.ReportPicker, welnotec.components.page, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null")]
		[PropertyClassification(0, "Entities report", new string[] { "Reports"} )]
		[WritableValue]
		public string EntitiesReportId
		{
			get
			{
				return this.entitiesReportId;
			}
			set
			{
				if ( this.entitiesReportId == value ) return;
				this.entitiesReportId = value;
				this.OnPropertyChanged( "EntitiesReportId" );
			}
		}

		[WritableValue]
		[PropertyClassification(10, "ID field name", new string[] { "Reports", "Fields - Actions" })]
		public string IdFieldName
		{
			get
			{
				return this.idFieldName;
			}
			set
			{
				if (this.idFieldName == value ) return;
				this.idFieldName = value;
				this.OnPropertyChanged( "IdFieldName" );
			}
		}

		[WritableValue]
		[PropertyClassification(11, "Short type name field name", new string[] { "Reports", "Fields - Actions" })]
		public string ShortTypeNameFieldName
		{
			get
			{
				return this.shortTypeNameFieldName;
			}
			set
			{
				if ( this.shortTypeNameFieldName == value ) return;
				this.shortTypeNameFieldName = value;
				this.OnPropertyChanged( "ShortTypeNameFieldName" );
			}
		}

		[WritableValue]
		[PropertyClassification(12, "Entity field name", new string[] { "Reports", "Fields - Display" })]
		public string EntityFieldName
		{
			get
			{
				return this.entityFieldName;
			}
			set
			{
				if ( this.entityFieldName == value ) return;
				this.entityFieldName = value;
				this.OnPropertyChanged( "EntityFieldName" );
			}
		}

		[PropertyClassification(13, "Show Hidden Link", new string[] { "Reports", "Fields - Display" })]
		[WritableValue]
		public bool ShowHiddenLink
		{
			get { return showHiddenLink; }
			set
			{
				if ( this.showHiddenLink == value ) return;
				showHiddenLink = value;
				OnPropertyChanged("ShowHiddenLink");
			}
		}



		/// <summary>
		/// Its visibility in the editor is keyed to the ShowHiddenLink value.
		/// </summary>
		[WritableValue]
		[PropertyHiddenByValue( "ShowHiddenLink", true, false )]
		[PropertyClassification(14, "Hidden field name", new string[] { "Reports", "Fields - Display" })]
		public string HiddenFieldName
		{
			get
			{
				return this.hiddenFieldName;
			}
			set
			{
				if ( this.hiddenFieldName == value ) return;
				this.hiddenFieldName = value;
				this.OnPropertyChanged( "HiddenFieldName" );
			}
		}
	}
}
