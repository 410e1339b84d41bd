/*
 * Holds the designer settings of a button that downloads several files: caption, button style,
 * output format, file-reference choice and the file source. DataName and FileDatas are both hidden
 * by value of StaticInput with opposite final flags, so that flag decides which source the
 * designer offers. FileReferenceOutputType is likewise keyed on FileOutputType. Every setter
 * except the one for FileDatas raises a change notification for its own name.
 */
using System;
using TorveNor.Design.Properties.Attributes;
using TorveNor.Design.Properties;
using TorveNor.Design.FormFlow;
using TorveNor.Design.ConfigurationStorage.Attributes;
using TorveNor.Decisions.Design;
using TorveNor.Design.ConfigurationStorage;
using TorveNor.Data.DataTypes;
using TorveNor.ServiceLayer.Services.FileReference;
using Decisions.Silverlight.UI.Forms;



namespace Welnotec.Components
{
    public class SilverMultiFileDownload: ContentBase<object>
    {
        [WritableValue, RequiredProperty("Text can not be null")]
        [PropertyClassification(5, "Text", "Data")]
        public string Text
        {
            get
            {
                return text;
            }
            set
            {
                this.text = value;
                this.OnPropertyChanged("Text");
            }
        }

        [WritableValue]
        [PropertyClassification(6, "Select Button Type", "Data")]
        public FileDownloadButtonType ButtonType
        {
            get
            {
                // A field left at default(FileDownloadButtonType), as it is in every new instance,
                // reads back as Link.
                return (this.buttonType == default(FileDownloadButtonType)) ? FileDownloadButtonType.Link : buttonType;
            }
            set
            {
                // Assigning the current value returns early with no notification.
                if (buttonType == value)
                    return;
                this.buttonType = value;
                this.OnPropertyChanged("ButtonType");
            }
        }

        [WritableValue]
        [PropertyClassification(9, "File OutputType", "Data")]
        public OutputType FileOutputType
        {
            get
            {
                return this.fileOutputType;
            }
            set
            {
                // The value is stored without an equality check, so assigning the same value still
                // raises a notification.
                fileOutputType = value;
                this.OnPropertyChanged("FileOutputType");
            }
        }

        [PropertyClassification(10, "File", "Data")]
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
                fileReferenceOutputType = value;
                this.OnPropertyChanged("FileReferenceOutputType");
            }
        }

        [PropertyClassification(7, "Static Input", "Data")]
        [WritableValue]
        public bool StaticInput
        {
            get
            {
                return staticInput;
            }
            set
            {
                this.staticInput = value;
                this.OnPropertyChanged("StaticInput");
            }
        }

        [PropertyClassification(8, "Data Name", "Data")]
        [PropertyHiddenByValue("StaticInput", true, true)]
        [WritableValue]
        public string DataName
        {
            get
            {
                return dataName;
            }
            set
            {
                this.dataName = value;
                this.OnPropertyChanged("DataName");
            }
        }

        [PropertyClassification(8, "File", "Data")]
        [WritableValue]
        [PropertyHiddenByValue("StaticInput", true, false)]
        [MultiFilePickerEditor]
        public FileData[] FileDatas
        {
            get
            {
                return fileDatas;
            }
            set
            {
                fileDatas = value;
            }
        }

        /// <summary>
        /// New instances are captioned "Download". Text also carries a RequiredProperty rule
        /// against null.
        /// </summary>
        private string text = "Download";

        private FileDownloadButtonType buttonType;

        /// <summary>
        /// These are the defaults for the reference selector and the output format when nothing
        /// else is set.
        /// </summary>
        private FileReferenceOutputType fileReferenceOutputType = FileReferenceOutputType.Selectable;

        private OutputType fileOutputType = OutputType.FileData;

        private bool staticInput;

        private string dataName;

        private FileData[] fileDatas;

        private FileReference[] fileReferences;
    }
}
