// Stand-in for the platform framework's alignments of printed text: not the maker's code.

namespace TorveNor.Design.Page.Layouts
{
    public enum ExportTextAlignment
    {
        Left,
        Center,
        Right
    }
}
