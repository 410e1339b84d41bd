// Stand-in for the platform framework's text alignment of report columns and grids: not the
// maker's code.
namespace TorveNor.Design.Report
{
    public enum TextAlignment
    {
        Left,
        Center,
        Right
    }
}
