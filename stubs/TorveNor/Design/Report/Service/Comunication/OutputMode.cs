// Stand-in for the platform framework's OutputMode: not the maker's code.
namespace TorveNor.Design.Report.Service.Comunication
{
    public enum OutputMode
    {
        Blurb,
        Grid,
        Text
    }
}
