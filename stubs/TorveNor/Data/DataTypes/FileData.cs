// Stand-in for the platform framework's file content value: not the maker's code.

namespace TorveNor.Data.DataTypes
{
    public partial class FileData
    {
        public string FileName { get; set; }
        public byte[] Contents { get; set; }
        public string FileType { get; set; }

        public long Length { get { return Contents == null ? 0 : Contents.Length; } }
    }
}
