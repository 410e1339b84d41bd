// Stand-in for the platform framework's theme label style (a font with text-block settings): not
// the maker's code.
namespace TorveNor.ServiceLayer.Services.Theme
{
    public partial class ThemeLabel : ThemeFont
    {
        public double Width { get; set; } = double.NaN;
        public double Height { get; set; } = double.NaN;
        public string Visibility { get; set; }
        public double Opacity { get; set; } = 1.0d;
        public string Cursor { get; set; }
        public string Foreground { get; set; }
        public double LineHeight { get; set; } = double.NaN;
        public string Text { get; set; }
        public bool Underlined { get; set; }
        public string TextWrapping { get; set; }
        public string TextAlignment { get; set; }
        public string TextTrimming { get; set; }
        public string VerticalAlignment { get; set; }
        public string HorizontalAlignment { get; set; }
    }
}
