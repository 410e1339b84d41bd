/*
 * Describes one output of a form data flow. Its type, name and list flag are shown read-only and
 * its nullability is hidden, but all are persisted. Ignore and FormDataName are the editable
 * behaviour settings, and FormDataName's visibility depends on the Ignore value. Only the Ignore
 * and FormDataName setters raise PropertyChanged; the four information setters store their value
 * silently.
 */
using System;
using System.Collections.Generic;

using TorveNor;
using TorveNor.Data.Annotations;
using TorveNor.Data.ORMapper;
using TorveNor.Design.ConfigurationStorage.Attributes;
using TorveNor.Design.Flow.Mapping;
using TorveNor.Design.Properties;
using TorveNor.Design.Properties.Attributes;
using System.ComponentModel;

namespace Decisions.Silverlight.UI.Forms
{
    [CategoryClassification(10, new string[] { "Information" })]
    [CategoryClassification(20, new string[] { "Behaviour" })]
    [Writable]
    public class FormDataFlowOutput : INotifyPropertyChanged
    {
        // These fields describe the output's data and are shown read-only in the editor.
        private DecisionsType type;
        private string name;
        private bool isList;
        private bool canBeNull;
        private string formDataName;

        // ReadonlyEditor stops edits in the editor, while WritableValue still saves and loads the
        // value.
        [PropertyClassification(20, "Output Type", new string[] { "Information" })]
        [ReadonlyEditor]
        [WritableValue]
        public DecisionsType OutputType
        {
            get
            {
                return this.type;
            }
            set
            {
                this.type = value;
            }
        }

        [PropertyClassification(10, "Output Name", new string[] { "Information" })]
        [ReadonlyEditor]
        [WritableValue]
        public string OutputName
        {
            get
            {
                return this.name;
            }
            set
            {
                this.name = value;
            }
        }

        [PropertyClassification(30, "Is List", new string[] { "Information" })]
        [ReadonlyEditor]
        [WritableValue]
        public bool IsList
        {
            get
            {
                return this.isList;
            }
            set
            {
                this.isList = value;
            }
        }

        [WritableValue]
        [PropertyHidden]
        public bool CanBeNull
        {
            get
            {
                return this.canBeNull;
            }
            set
            {
                this.canBeNull = value;
            }
        }

        // Defaults to false, so an output is used unless it is switched off.
        private bool ignore = false;
        [PropertyClassification(10, "Ignore Output", new string[] { "Behaviour" })]
        [WritableValue]
        public bool Ignore
        {
            get
            {
                return this.ignore;
            }
            set
            {
                // Raising Ignore lets the editor recheck FormDataName's visibility, which depends
                // on this value.
                if (this.ignore == value)
                    return;
                this.ignore = value;
                this.OnPropertyChanged("Ignore");
            }
        }

        // FormDataName is shown or hidden according to the Ignore value.
        [PropertyClassification(20, "Form Data Name", new string[] { "Behaviour" })]
        [PropertyHiddenByValue("Ignore", true, true)]
        [WritableValue]
        public string FormDataName
        {
            get
            {
                return this.formDataName;
            }
            set
            {
                if (this.formDataName == value)
                    return;
                this.formDataName = value;
                this.OnPropertyChanged("FormDataName");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        private void OnPropertyChanged(string propertyName)
        {
            // Copies nothing; it raises the event only when at least one handler is attached.
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
