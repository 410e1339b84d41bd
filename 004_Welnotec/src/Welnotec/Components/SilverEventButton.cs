/*
 * A content component with one text setting that starts as "Raise Event". An EmptyStringRule at
 * the break-of-flow level applies to it.
 */
using TorveNor;
using TorveNor.Design.ConfigurationStorage.Attributes;
using TorveNor.Design.Properties;
using TorveNor.ServiceLayer;
using TorveNor.Utilities.validation.Rules;

namespace Welnotec.Components
{
    [Writable]
    public class SilverEventButton : ContentBase<object>
    {
        #region Parameters
        private string text = "Raise Event";
        #endregion

        #region Properties
        [EmptyStringRule(BreakLevel.BreakOFFlow)]
        [PropertyClassification(1, "Text", new string[] { "Data" })]
        [WritableValue]
        public string Text
        {
            get { return text; }
            set
            {
                // ChangeProperty stores the value and reports the change under "Text". No extra
                // check is done here.
                this.ChangeProperty(ref text, value, "Text");
            }
        }
        #endregion
    }

}
