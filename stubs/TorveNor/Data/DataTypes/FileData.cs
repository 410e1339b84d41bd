// Stand-in for the platform framework's FileData: not the maker's code.
namespace TorveNor.Data.DataTypes
{
    public partial class FileData
    {
    }
}
