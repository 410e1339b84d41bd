// Stand-in for the platform's column of a report grid: not the maker's code.
using TorveNor.Utilities.Data;
namespace TorveNor.Design.Report.Service.Comunication
{
    public partial class ReportColumnInfo
    {
        public string Title { get; set; }
        public string FieldName { get; set; }
        public string FullTypeName { get; set; }
        public TextAlignment Alignment { get; set; }
        public TextWrapping Wrapping { get; set; }
        public bool AllowSort { get; set; }
        public SortOrder SortingOrder { get; set; }
        public bool AllowGroup { get; set; }
        public int Width { get; set; }
        public bool IsVisible { get; set; } = true;
        public bool IsHidden { get; set; }
        public DateTimeFormat DateTimeFormat { get; set; }
    }
}
