/*
 * Holds the designer settings for a file download component: the button text and style, where the
 * file comes from, and what kind of output it produces. StaticInput chooses between a file picked
 * at design time (FileContent) and a data name (DataName), which carry opposite
 * PropertyHiddenByValue settings on that flag. FileOutputType starts as FileData, and
 * FileReferenceOutputType, which starts as Selectable, is tied by attribute to FileOutputType
 * being FileReference. ButtonType reads Default as Link, and its setter skips unchanged values.
 */
using System;
using System.Linq;
using TorveNor;
using TorveNor.Data.ORMapper;
using TorveNor.Design.Flow.CoreSteps;
using TorveNor.ServiceLayer.Actions.Common;
using System.Xml.Serialization;
using TorveNor.Design.Properties;
using TorveNor.Utilities.FileIO;
using TorveNor.Design.Flow;
using Decisions.Silverlight.UI.Forms;
using TorveNor.Design.ConfigurationStorage.Attributes;
using TorveNor.Design.Properties.Attributes;
using TorveNor.Data.DataTypes;
using TorveNor.ServiceLayer.Services.FileReference;

namespace Welnotec.Components
{
    public class SilverFileDownload : ContentBase<object>
    {
        string text;
        FileDownloadButtonType buttonType;
        /// <summary>
        /// These two fields start with explicit values, while the enum-typed buttonType starts at
        /// its default and relies on the getter's fallback.
        /// </summary>
        OutputType fileOutputType = Welnotec.Components.OutputType.FileData;
        bool staticInput;
        string dataName;
        FileData fileContent;
        string directDownloadUrl;
        TorveNor.ServiceLayer.Services.FileReference.FileReference fileReference;
        FileReferenceOutputType fileReferenceOutputType = Welnotec.Components.FileReferenceOutputType.Selectable;

        [PropertyClassification(5, "Text", new string[] { "Data" })]
        [WritableValue]
        [RequiredProperty("Text can not be null")]
        public string Text
        {
            get
            {
                return this.text;
            }
            set
            {
                this.text = value;
                OnPropertyChanged("Text");
            }
        }

        [PropertyClassification(6, "Select Button Type", new string[] { "Data" })]
        [WritableValue]
        public FileDownloadButtonType ButtonType
        {
            get
            {
                // Default is read back as Link, but the field keeps Default.
                return buttonType == Welnotec.Components.FileDownloadButtonType.Default ? FileDownloadButtonType.Link : this.buttonType;
            }
            set
            {
                // The comparison uses the stored field, not the getter. Example: with Default
                // stored, setting Link is a real change and raises ButtonType, even though the
                // value read stays Link.
                if (this.buttonType == value)
                    return;
                this.buttonType = value;
                this.OnPropertyChanged("ButtonType");
            }
        }

        [WritableValue]
        [PropertyClassification(9, "File OutputType", new string[] { "Data" })]
        public OutputType FileOutputType
        {
            get
            {
                return fileOutputType;
            }
            set
            {
                // Stored and announced on every assignment, with no equality check like the one in
                // ButtonType.
                this.fileOutputType = value;
                OnPropertyChanged("FileOutputType");
            }
        }

        [PropertyClassification(7, "Static Input", new string[] { "Data" })]
        [WritableValue]
        public bool StaticInput
        {
            get
            {
                return this.staticInput;
            }
            set
            {
                // Switching StaticInput leaves both DataName and FileContent stored, whichever one
                // it hides.
                this.staticInput = value;
                OnPropertyChanged("StaticInput");
            }
        }

        [PropertyClassification(8, "Data Name", new string[] { "Data" })]
        [WritableValue]
        [PropertyHiddenByValue("StaticInput", true, true)]
        public string DataName
        {
            get
            {
                return this.dataName;
            }
            set
            {
                this.dataName = value;
                OnPropertyChanged("DataName");
            }
        }

        [PropertyClassification(8, "File", new string[] { "Data" })]
        [FilePickerEditor(FileType.Any)]
        [WritableValue]
        [PropertyHiddenByValue("StaticInput", true, false)]
        public FileData FileContent
        {
            get
            {
                return fileContent;
            }
            set
            {
                // Unlike the other setters here, this one raises no change notification.
                this.fileContent = value;
            }
        }

        [PropertyClassification(10, "File", new string[] { "Data" })]
        [WritableValue]
        [PropertyHiddenByValue("FileOutputType", OutputType.FileReference, false)]
        public FileReferenceOutputType FileReferenceOutputType
        {
            get
            {
                return this.fileReferenceOutputType;
            }
            set
            {
                // The value is kept even when FileOutputType is not FileReference. Only the
                // attribute ties it to that mode.
                this.fileReferenceOutputType = value;
                OnPropertyChanged("FileReferenceOutputType");
            }
        }
    }
}
