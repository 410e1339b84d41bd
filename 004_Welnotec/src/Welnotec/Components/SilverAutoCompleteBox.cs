/*
 * A list data control with a string-array value. The inherited DefaultValue, Items and
 * StaticDefaultItem are hidden from the designer, and the list entries are supplied through
 * InputItems instead.
 */
using TorveNor.Design.ConfigurationStorage.Attributes;
using TorveNor.Design.Properties;
using Decisions.Silverlight.UI.Forms;

namespace Welnotec.Components
{
    [Writable]
    public class SilverAutoCompleteBox : ListSingleOutputDataContentBase<object, string[]>
    {
        #region Properties
        /// <summary>
        /// These auto-property overrides keep their own storage and do not call the base accessors,
        /// so values set on the base implementation are not seen here.
        /// </summary>
        [PropertyHidden]
        public override string[] DefaultValue { get; set; }

        [PropertyHidden]
        public override string[] Items { get; set; }

        [PropertyHidden]
        public override bool StaticDefaultItem { get; set; }

        private string[] inputItems;
        /// <summary>
        /// The attribute ties this setting's visibility to the inherited StaticListItems flag.
        /// </summary>
        [PropertyClassification(6, "List Items", new string[] { "Data" })]
        [WritableValue]
        [PropertyHiddenByValue("StaticListItems", true)]
        public string[] InputItems
        {
            get { return inputItems; }
            set
            {
                inputItems = value;
                OnPropertyChanged("InputItems");
            }
        }
        #endregion
    }
}
