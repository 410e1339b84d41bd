// Stand-in for the platform framework's units of print layout sizes (both spellings the parts use): not the maker's code.

namespace TorveNor.Design.Page.Layouts
{
    public enum ExportDimensionType
    {
        Fixed,
        Percentage,
        Pixels,
        Pixel = Pixels
    }
}
