/*
 * Describes a video component whose source is either an uploaded file held as bytes or a URL.
 * PickVideoFile chooses between them, and each source property is hidden or shown by its value.
 * The bytes are persisted explicitly: Save writes them under "VideoData" after the base state, and
 * Read restores them from the same key, so the two key strings must stay identical. TabOrder is
 * hidden from the grid and kept in a local field.
 */
using TorveNor.Design.ConfigurationStorage.Attributes;
using TorveNor.Design.Properties;
using TorveNor.Design.Properties.Attributes;

namespace Welnotec.Components
{
    public sealed class SilverVideo : ContentBase<object>
    {
        private byte[] videoFile;
        private string videoURL;
        private int tabOrder;

        /// <summary>
        /// Explicitly false at creation; this flag decides which of VideoData and VideoURL the grid
        /// offers.
        /// </summary>
        private bool pickVideoFile = false;

        public override void Read(TorveNor.Design.ConfigurationStorage.ReadStream stream)
        {
            base.Read(stream);

            // The field is assigned directly, bypassing the VideoData setter and its notification;
            // whatever GetValue yields for an absent key is stored.
            this.videoFile = stream.GetValue<byte[]>("VideoData");
        }

        public override void Save(TorveNor.Design.ConfigurationStorage.WriteStream stream)
        {
            base.Save(stream);
            stream.Add("VideoData", this.videoFile);
        }


        [PropertyHidden]
        public override int TabOrder { get => tabOrder; set => tabOrder = value; }

        [PropertyClassification(1, "Pick Video File", new string[] { "Data" })]
        [WritableValue]
        public bool PickVideoFile
        {
            get
            {
                return this.pickVideoFile;
            }
            set
            {
                // ChangeProperty gets the field by reference together with the property name, so
                // the name string must match the property for bindings to see the change.
                this.ChangeProperty(ref this.pickVideoFile, value, "PickVideoFile");
            }
        }

        [PropertyClassification(1, "Video File", new string[] { "Data" })]
        [PropertyHiddenByValue("PickVideoFile", true, false)]
        [WritableValue]
        [FileContentPickerEditor(default(FileType))]
        public byte[] VideoData
        {
            get
            {
                return this.videoFile;
            }
            set
            {
                this.ChangeProperty(ref this.videoFile, value, "VideoData");
            }
        }

        [PropertyClassification(1, "Video URL", new string[] { "Data" })]
        [WritableValue]
        [PropertyHiddenByValue("PickVideoFile", true, true)]
        public string VideoURL
        {
            get
            {
                return this.videoURL;
            }
            set
            {
                this.ChangeProperty(ref this.videoURL, value, "VideoURL");
            }
        }
    }
}
