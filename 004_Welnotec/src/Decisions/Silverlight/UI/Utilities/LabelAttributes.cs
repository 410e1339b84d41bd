namespace Decisions.Silverlight.UI.Utilities
{
    /// <summary>
    /// Font settings of a label, edited by the label attributes editor; a new instance holds the
    /// theme's defaults.
    /// </summary>
    public class LabelAttributes
    {
    }
}
