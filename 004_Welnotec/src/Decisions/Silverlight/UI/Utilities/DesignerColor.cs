namespace Decisions.Silverlight.UI.Utilities
{
    /// <summary>
    /// A colour picked in the designer: its kind and, for a gradient, the direction and the stops.
    /// </summary>
    public class DesignerColor
    {
        public string Type { get; set; }
        public double GradientDirection { get; set; }
        public DesignerGradient[] GradientDefinition { get; set; }
    }
}
