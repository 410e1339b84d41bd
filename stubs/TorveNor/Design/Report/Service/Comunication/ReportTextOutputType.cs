// Stand-in for the platform framework's ReportTextOutputType: not the maker's code.
namespace TorveNor.Design.Report.Service.Comunication
{
    public enum ReportTextOutputType
    {
        AsHtml,
        Blurb,
        Chart,
        Chart_Plot,
        Default,
        HTML,
        Html,
        List,
        Matrix,
        MatrixMode,
        ReportHTMLCells,
        Text,
        Text_Only,
        Tile
    }
}
