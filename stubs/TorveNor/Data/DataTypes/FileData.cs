// Stand-in for the platform framework's file data type: not the maker's code.
namespace TorveNor.Data.DataTypes
{
    public partial class FileData
    {
        public string FileName { get; set; }
        public byte[] Contents { get; set; }
        /// <summary>The size in bytes, for file headers sent without their contents.</summary>
        public long Length { get; set; }
    }
}
