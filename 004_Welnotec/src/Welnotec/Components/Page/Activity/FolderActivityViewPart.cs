/*
 * Holds the design-time settings of a folder activity view: two report ids and five column names,
 * each a writable property in the Reports area of the property editor. Both report ids are edited
 * through a report picker named by an assembly-qualified type string. The field names are plain
 * strings, split into a display group and an actions group. Every setter returns early on an equal
 * value and otherwise stores it and raises a change notification under the property's own name, so
 * listeners only hear of real changes. Defaults come from the field initializers at the end of the
 * class.
 */
using Decisions.Silverlight.UI.Forms;
using TorveNor.Design.ConfigurationStorage.Attributes;
using TorveNor.Design.Properties;

namespace Welnotec.Components.Page.Activity
{
    public class FolderActivityViewPart : SilverFormComponentBase
    {
        /// <summary>
        /// The editor is named only by a type string, so renaming or moving the picker type breaks
        /// this binding without any compile error.
        /// </summary>
        [PropertyEditor("Welnotec.Components.Page.ReportViewer.ReportPicker, welnotec.components.page, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null")]
        [PropertyClassification(0, "Comments report", new[] { "Reports" })]
        [WritableValue()]
        public string CommentsReportId
        {
            get
            {
                return commentsReportId;
            }

            set
            {
                // String == is an ordinal, case-sensitive comparison, so reassigning the same id
                // raises no event, while an id that differs only in letter case does.
                if (commentsReportId == value)
                    return;

                commentsReportId = value;
                // nameof keeps the notification name in step with the property if it is renamed.
                OnPropertyChanged(nameof(CommentsReportId));
            }
        }

        [PropertyEditor("Welnotec.Components.Page.ReportViewer.ReportPicker, welnotec.components.page, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null")]
        [WritableValue()]
        [PropertyClassification(1, "All entities report", new[] { "Reports" })]
        public string AllEntitiesReportId
        {
            get
            {
                return allEntitiesReportId;
            }

            set
            {
                if (allEntitiesReportId == value)
                    return;
                allEntitiesReportId = value;
                OnPropertyChanged(nameof(AllEntitiesReportId));
            }
        }

        /// <summary>
        /// The three display field names share the Reports and Fields - Display groups and differ
        /// only by their order number.
        /// </summary>
        [WritableValue()]
        [PropertyClassification(10, "Date field name", new[] { "Reports", "Fields - Display" })]
        public string DateFieldName
        {
            get
            {
                return dateFieldName;
            }

            set
            {
                if (dateFieldName == value)
                    return;
                dateFieldName = value;
                OnPropertyChanged(nameof(DateFieldName));
            }
        }

        [WritableValue()]
        [PropertyClassification(11, "Author field name", new[] { "Reports", "Fields - Display" })]
        public string AuthorFieldName
        {
            get
            {
                return authorFieldName;
            }

            set
            {
                if (authorFieldName == value)
                    return;
                authorFieldName = value;
                OnPropertyChanged(nameof(AuthorFieldName));
            }
        }

        [WritableValue()]
        [PropertyClassification(12, "Details field name", new[] { "Reports", "Fields - Display" })]
        public string DetailsFieldName
        {
            get
            {
                return detailsFieldName;
            }

            set
            {
                if (detailsFieldName == value)
                    return;
                detailsFieldName = value;
                OnPropertyChanged(nameof(DetailsFieldName));
            }
        }

        /// <summary>
        /// The ID and short type name fields sit in a separate Fields - Actions group.
        /// </summary>
        [WritableValue()]
        [PropertyClassification(10, "ID field name", new[] { "Reports", "Fields - Actions" })]
        public string IdFieldName
        {
            get
            {
                return idFieldName;
            }

            set
            {
                if (idFieldName == value)
                    return;
                idFieldName = value;
                OnPropertyChanged(nameof(IdFieldName));
            }
        }

        [WritableValue()]
        [PropertyClassification(11, "Short type name field name", new[] { "Reports", "Fields - Actions" })]
        public string ShortTypeNameFieldName
        {
            get
            {
                return shortTypeNameFieldName;
            }

            set
            {
                if (shortTypeNameFieldName == value)
                    return;
                shortTypeNameFieldName = value;
                OnPropertyChanged(nameof(ShortTypeNameFieldName));
            }
        }

        /// <summary>
        /// Fixed default report ids, used until a designer picks other reports through the picker.
        /// </summary>
        string commentsReportId = "e51ebabc-b610-4e05-b8d7-3971b27a8917";
        string allEntitiesReportId = "1e67c51b-31c5-4538-b083-90446aec4ae2";
        /// <summary>
        /// Default column names, kept as plain strings with no check against the columns the chosen
        /// reports actually return.
        /// </summary>
        string idFieldName = "id";
        string shortTypeNameFieldName = "entity_type_short_name";
        string dateFieldName = "modified_date";
        string authorFieldName = "created_by";
        string detailsFieldName = "entity_description";
    }
}
