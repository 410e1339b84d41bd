/*
 * Defines an abstract button that shows either text or an image; SelectedButtonType decides which
 * of the Text and Image settings the grid shows, and each setter raises its notification.
 */
using System;
using TorveNor.ServiceLayer.Services.Image;
using TorveNor.Design.ConfigurationStorage.Attributes;
using TorveNor.Design.Properties;
using TorveNor.Design.Properties.Attributes;

namespace Welnotec.Components.Page.Components
{
    public abstract class ConfigurableButton : ContentBase<object>
    {
        /// <summary>
        /// Public field behind SelectedButtonType; assigning it directly skips the
        /// SelectedButtonType notification, which only the property setter raises.
        /// </summary>
        public ButtonType selectedButtonType;
        string text;

        /// <summary>
        /// Text is marked required; its visibility and that of Image both depend on
        /// ButtonType.Image, with opposite flags.
        /// </summary>
        [RequiredProperty("Text can not be null")]
        [PropertyClassification(2, "Text", "Component Settings")]
        [PropertyHiddenByValue("SelectedButtonType", ButtonType.Image, true)]
        [WritableValue]
        public string Text
        {
            get { return this.text; }
            set
            {
                this.text = value;
                OnPropertyChanged("Text");
            }
        }
        ImageInfo image;
        [PropertyClassification(2, "Image", "Component Settings")]
        [WritableValue]
        [PropertyHiddenByValue("SelectedButtonType", ButtonType.Image, false)]
        public ImageInfo Image
        {
            get { return image; }
            set
            {
                image = value;
                OnPropertyChanged("Image");
            }
        }
        [PropertyClassification(1, "Select Button Type", "Component Settings")]
        [WritableValue]
        public ButtonType SelectedButtonType
        {
            get { return selectedButtonType; }
            set
            {
                selectedButtonType = value;
                OnPropertyChanged("SelectedButtonType");
            }
        }

    }
}
