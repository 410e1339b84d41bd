// Stand-in for the platform's report or folder node of the report picker: not the maker's code.
namespace TorveNor.Design.Report.Service.Comunication
{
    public partial class ReportForTree
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public bool IsReport { get; set; }
        public bool IsDefault { get; set; }
        public ReportForTree[] Children { get; set; } = new ReportForTree[0];
    }
}
