/*
 * Holds the design-time settings of a form element tied to a reference ID. DataNameRequired
 * decides whether the ID comes from a data name or is typed in directly; the two entry fields are
 * hidden by that same flag with opposite values.
 */
using System;
using System.Linq;
using TorveNor.Design.Form;
using TorveNor.Design.Properties;
using TorveNor.Design.Properties.Attributes;
using TorveNor.Design.Properties.Providers;
using TorveNor.Design.Validation.Rules;
using TorveNor.Design.ConfigurationStorage.Attributes;

namespace Welnotec.Components
{
    public class SilverContactEditor : ContentBase<Object>
    {
        /// <summary>
        /// Defaults to true, so a new element shows the Data Name field.
        /// </summary>
        private bool dataNameRequired = true;
        private string referenceID;
        private string dataName;
        private bool isReadonly;

        [PropertyClassification(0, "Reference ID from Data Name", new string[] { "Data" }), WritableValue()]
        public bool DataNameRequired
        {
            get { return dataNameRequired; }
            set
            {
                dataNameRequired = value;
                OnPropertyChanged("DataNameRequired");
            }
        }

        [PropertyClassification(1, "Reference ID", new String[] { "Data" }), WritableValue(), BooleanPropertyHidden("DataNameRequired", true)]
        public String ReferenceID
        {
            get { return referenceID; }
            set
            {
                referenceID = value;
                OnPropertyChanged("ReferenceID");
            }
        }

        [PropertyClassification(2, "Data Name", new String[] { "Data" }), WritableValue()]
        [BooleanPropertyHidden("DataNameRequired", false)]
        public String DataName
        {
            // A null field reads as "ReferenceID". The setter turns null into an empty string, so
            // after DataName = null the getter returns "" rather than "ReferenceID".
            get { return dataName ?? "ReferenceID"; }
            set
            {
                dataName = value ?? String.Empty;
                OnPropertyChanged("DataName");
            }
        }

        [PropertyClassification(3, "Read Only", new String[] { "Data" })]
        [WritableValue()]
        public bool IsReadonly
        {
            get { return isReadonly; }
            set
            {
                isReadonly = value;
                OnPropertyChanged("IsReadonly");
            }
        }


    }
}
