/*
 * A configurable button with one required URL setting, stored as a plain string.
 */
using TorveNor.Design.ConfigurationStorage.Attributes;
using TorveNor.Design.Properties;
using TorveNor.Utilities.validation.Rules;
using Decisions.Silverlight.UI.Forms;
using Decisions.Silverlight.UI.Controls;
using Welnotec.Components.Page.Components;

namespace Welnotec.Components.Page
{
    public class OpenURL : ConfigurableButton
    {
        #region Parameters
        private string url;
        #endregion

        #region Properties
        [PropertyClassification(0, "URL", new string[] { "URL Settings" })]
        [WritableValue]
        [RequiredProperty("URL can not be null")]
        public string Url
        {
            get { return url; }
            set
            {
                // No equality check or format validation is done here; every assignment raises a
                // notification, and emptiness is left to the RequiredProperty rule.
                url = value;
                OnPropertyChanged("Url");
            }
        }


        #endregion

    }
}
