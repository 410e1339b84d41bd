// Stand-in for the platform framework's file content value: not the maker's code.

namespace TorveNor.Data.DataTypes
{
    public partial class FileData
    {
    }
}
