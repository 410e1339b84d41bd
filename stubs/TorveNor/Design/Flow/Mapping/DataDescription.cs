// Stand-in for the platform framework's DataDescription: not the maker's code.
namespace TorveNor.Design.Flow.Mapping
{
    public partial class DataDescription
    {
    }
}
