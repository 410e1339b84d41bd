/*
 * A content component with one text setting that starts as "Raise Event". It is stored through
 * ChangeProperty and checked by an EmptyStringRule at the break-of-flow level.
 */
using TorveNor;
using TorveNor.Design.ConfigurationStorage.Attributes;
using TorveNor.Design.Properties;
using TorveNor.ServiceLayer;
using TorveNor.Utilities.validation.Rules;

namespace Welnotec.Components
{
    [Writable]
    public class SilverEventHyperlink : ContentBase<object>
    {
        #region Parameters
        private string text = "Raise Event";
        #endregion

        #region Properties
        [EmptyStringRule(BreakLevel.BreakOFFlow)]
        [WritableValue]
        [PropertyClassification(1, "Text", new string[] { "Data" })]
        public string Text
        {
            get { return text; }
            set
            {
                // The string name passed here must match the property name for the change to be
                // reported under it.
                this.ChangeProperty(ref text, value, "Text");
            }
        }
        #endregion
    }

}
