/*
 * Describes one grid column for a property designer, with attributes sorting its settings into
 * Field Information, Column Information and Formatting and tying some settings' visibility to
 * other properties. Assigning EditedField drives most of the state. It copies the chosen field
 * into FieldName and Title, then looks up the field's type in the parallel Fields and FieldTypes
 * arrays to fill FullTypeName. FullTypeName decides IsDateTime, and the visibility of
 * DateTimeFormat is tied to IsDateTime. Only Title, CanSort and EditedField raise PropertyChanged;
 * the auto-properties and DateTimeFormat do not.
 */
using TorveNor.Data.ORMapper;
using TorveNor.Design.Properties;
using TorveNor.Design.Properties.Attributes;
using System;
using System.Linq;
using System.ComponentModel;
using TorveNor;
using TorveNor.Design.ConfigurationStorage.Attributes;
using TorveNor.Design.Report;
using TorveNor.ServiceLayer.CustomFunctions;
using TorveNor.Utilities.Data;

namespace Welnotec.Components
{
    [ValidationRules]
    [CategoryClassification(0, "Field Information")]
    [CategoryClassification(2, "Formatting")]
    [Writable]
    [CategoryClassification(1, "Column Information")]
    public class GridColumn : INotifyPropertyChanged
    {
        string title;

        [WritableValue]
        [PropertyClassification(0, "Title", "Column Information")]
        [RequiredProperty("Column Title is required")]
        public string Title
        {
            get { return title; }
            set
            {
                title = value;
                OnPropertyChanged("Title");
            }
        }

        [WritableValue]
        [PropertyHidden]
        public string FieldName { get; set; }

        [WritableValue]
        [PropertyClassification(2, "Is Visible", "Column Information")]
        public bool IsVisible { get; set; }       

        [WritableValue]
        [PropertyClassification(3, "Can Group", "Column Information")]
        public bool CanGroup { get; set; }       

        bool canSort = false;
        [PropertyClassification(4, "Can Sort", "Column Information")]
        [WritableValue]
        public bool CanSort
        {
            get
            {
                return canSort;
            }
            set
            {
                // The notification is raised only on a real change, so setting CanSort to its
                // current value stays silent.
                if (canSort != value)
                {
                    canSort = value;
                    OnPropertyChanged("CanSort");
                }
            }
        }

        /// <summary>
        /// The visibility of OrderBy is tied to the value of CanSort.
        /// </summary>
        [WritableValue]
        [PropertyHiddenByValue("CanSort", false, true)]
        [PropertyClassification(5, "Sort Order", "Column Information")]
        public SortOrder OrderBy { get; set; }

        [PropertyClassification(6, "Width", "Column Information")]
        [WritableValue]
        public int Width { get; set; }

        [WritableValue]
        [PropertyHidden]
        public string FullTypeName { get; set; }

        /// <summary>
        /// InFieldEditMode picks whether EditedField reads its own backing field or FieldName.
        /// Unlike its neighbours, it has no WritableValue attribute.
        /// </summary>
        [PropertyHidden]
        public bool InFieldEditMode { get; set; }

        /// <summary>
        /// FieldTypes must line up with Fields: entry i is the type name of field i. The
        /// EditedField setter relies on this alignment.
        /// </summary>
        [PropertyHidden]
        public string[] FieldTypes { get; set; }

        [PropertyHidden]
        public string[] Fields { get; set; }

        string editedField;
        [PropertyClassification(0, "Field Name", "Field Information")]
        [RequiredProperty("Select field from list")]
        [PropertyHiddenByValue("InFieldEditMode", false, true)]
        [SelectStringEditor("Fields", SelectStringEditorType.ComboBox, true)]
        public string EditedField
        {
            get
            {
                // Outside edit mode, the getter falls back to FieldName, so a column that has only
                // FieldName set still shows its field.
                if (InFieldEditMode)
                return editedField;
                else return FieldName;
            }
            set
            {
                editedField = value;
                FieldName = editedField;
                // Any custom Title is replaced by the field name each time a field is picked.
                Title = editedField;

                // Array.IndexOf throws ArgumentNullException when Fields is null, so Fields must
                // be set first. FieldTypes must also be at least as long as Fields. Example: with
                // Fields {"Id","Created"} and FieldTypes {"System.Int32","System.DateTime"},
                // picking "Created" gives index 1 and FullTypeName "System.DateTime". A name not
                // in the list leaves FullTypeName unchanged.
                int index = Array.IndexOf<string>(Fields, editedField);
                if (index >= 0)
                {                    
                    FullTypeName = FieldTypes[index];
                }
                
                OnPropertyChanged("EditedField");
                // IsDateTime is computed from FullTypeName, which may have just changed, so its
                // notification is raised here too.
                OnPropertyChanged("IsDateTime");
            }
        }

        public override string ToString()
        {
            // Returns null when no title has been set.
            return Title;
        }

        [PropertyHidden]
        public bool IsDateTime
        {
            get
            {
                // This is a substring test, so any type name containing "System.DateTime", such as
                // a nullable DateTime's full name, counts as a date.
                if (FullTypeName != null && FullTypeName.Contains("System.DateTime"))
                    return true;
                else return false;
            }
        }

        private DateTimeFormat dateTimeFormat;
        [PropertyClassification(0, "Format", "Formatting")]
        [PropertyHiddenByValue("IsDateTime", false, true)]
        [WritableValue]
        public DateTimeFormat DateTimeFormat
        {
            get { return dateTimeFormat; }
            set
            {
                // No change notification is raised for the format.
                dateTimeFormat = value;                
            }
        }
        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged with the given name only when at least one handler is attached.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion
    }
}
