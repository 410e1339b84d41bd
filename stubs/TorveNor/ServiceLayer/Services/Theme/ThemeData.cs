// Stand-in for the platform framework's theme data: not the maker's code. A row of the stand-in
// store's "themes" table: the named colours, gradients, fonts, images, defaults and brushes of a
// theme, and its CSS.
using System;

namespace TorveNor.ServiceLayer.Services.Theme
{
    public partial class ThemeData
    {
        public ThemeData() { }

        /// <summary>A copy of the theme a brush came from.</summary>
        public ThemeData(ThemeData source)
        {
            Id = source.Id;
            Name = source.Name;
            Timestamp = source.Timestamp;
            Colors = source.Colors;
            Gradients = source.Gradients;
            Fonts = source.Fonts;
            Images = source.Images;
            Defaults = source.Defaults;
            Brushes = source.Brushes;
            Css = source.Css;
            MobileCss = source.MobileCss;
            StartColor = source.StartColor;
            StopColor = source.StopColor;
        }

        public string Id { get; set; }
        public string Name { get; set; }
        public DateTime Timestamp { get; set; }
        public ThemeColor[] Colors { get; set; } = new ThemeColor[0];
        public ThemeGradient[] Gradients { get; set; } = new ThemeGradient[0];
        public ThemeFont[] Fonts { get; set; } = new ThemeFont[0];
        public ThemeImage[] Images { get; set; } = new ThemeImage[0];
        public ThemeDefault[] Defaults { get; set; } = new ThemeDefault[0];
        public ThemeBrush[] Brushes { get; set; } = new ThemeBrush[0];
        public string Css { get; set; }
        public string MobileCss { get; set; }
        public string StartColor { get; set; }
        public string StopColor { get; set; }
    }
}
