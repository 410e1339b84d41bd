/*
 * Design-time settings for a hyperlink open-URL button whose visible text is the component name.
 * Both Text and ComponentName write the same base value and raise change events for both names, so
 * anything bound to either one refreshes.
 */
namespace Welnotec.Components.OpenURLComponents
{
    public class SilverHyperLinkButtonOpenURL : BaseOpenURL<object>
    {
        [TorveNor.Design.ConfigurationStorage.Attributes.WritableValue]
        [TorveNor.Design.Properties.PropertyClassification(1, "Text", "Common")]
        [TorveNor.Utilities.validation.Rules.EmptyStringRule(TorveNor.BreakLevel.Warning)]
        public string Text
        {
            get { return this.ComponentName; }
            set { this.ComponentName = value;
                // Both names are raised because they expose the same stored value.
                this.OnPropertyChanged("ComponentName");
                this.OnPropertyChanged("Text"); }
        }
        /// <summary>
        /// Hides the base property with new, so the paired events fire only when the property is
        /// set through a reference typed as this class; a write through a base-typed reference
        /// skips them.
        /// </summary>
        [TorveNor.Design.ConfigurationStorage.Attributes.WritableValue]
        [TorveNor.Design.Properties.PropertyClassification(0, "Name", "Common")]
        
        public new string ComponentName
        {
            get { return base.ComponentName; }
            set
            {
                base.ComponentName = value;
                this.OnPropertyChanged("ComponentName");
                this.OnPropertyChanged("Text");
            }
        }
        
    }
}
