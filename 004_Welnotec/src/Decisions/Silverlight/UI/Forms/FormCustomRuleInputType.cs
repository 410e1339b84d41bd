namespace Decisions.Silverlight.UI.Forms
{
    public enum FormCustomRuleInputType
    {
        /// <summary>
        /// Implicit values start at 0, so InputData is the default for an unset field.
        /// </summary>
        InputData,
        Form,
        LastPostbackButton,
        PostbackButtonsList,
        // The kinds of inputs the web portal's rule runner fills.
        FormElement,
        ChoiceMacro,
        Component,
        FormData
    }
    /// <summary>
    /// Ignore is 0, so a field that was never set behaves as Ignore.
    /// </summary>
    public enum CustomRuleNonHandledBehavior
    {
        Ignore,
        ValidationWarn,
        ValidationError,
        HardBreak
    }
}
