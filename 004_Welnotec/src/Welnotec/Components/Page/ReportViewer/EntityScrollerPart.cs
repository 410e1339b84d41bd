/*
 * Holds the only setting of an entity scroller part: the id of the report that supplies its
 * entities, chosen through the report picker named by a type string. The id starts empty, and the
 * setter notifies only when the string actually changes.
 */
using Decisions.Silverlight.UI.Controls;
using TorveNor.Design.ConfigurationStorage.Attributes;
using TorveNor.Design.Properties;
using System;

namespace Welnotec.Components.Page.ReportViewer
{
    public class EntityScrollerPart : SilverPart
    {
        private string entitiesReportId = string.Empty;

        [PropertyClassification(0, "Entities report", new[] { "Reports" })]
        [PropertyEditor("Welnotec.Components.Page.ReportViewer.ReportPicker, welnotec.components.page, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null")]
        [WritableValue]
        public string EntitiesReportId
        {
            get
            {
                return entitiesReportId;
            }

            set
            {
                if (entitiesReportId == value)
                    return;
                entitiesReportId = value;
                OnPropertyChanged(nameof(EntitiesReportId));
            }
        }
    }
}
