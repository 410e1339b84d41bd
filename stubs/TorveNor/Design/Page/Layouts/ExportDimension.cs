// Stand-in for the platform framework's size of a print layout element: not the maker's code.

namespace TorveNor.Design.Page.Layouts
{
    public partial class ExportDimension
    {
        public ExportDimensionType Type { get; set; }
        public double Value { get; set; }

        public ExportDimension() { }

        public ExportDimension(ExportDimensionType type, double value)
        {
            Type = type;
            Value = value;
        }

        public static ExportDimension FromPixels(int pixels)
        {
            return new ExportDimension(ExportDimensionType.Pixels, pixels);
        }
    }
}
