// Stand-in for the platform framework's file data type: not the maker's code.
namespace TorveNor.Data.DataTypes
{
    public partial class FileData
    {
        public string FileName { get; set; }
        public byte[] Contents { get; set; }
        public string FileType { get; set; }
        private long? length;

        /// <summary>The size in bytes: as set, for file headers sent without their contents; else the contents' size.</summary>
        public long Length { get { return length ?? (Contents == null ? 0 : Contents.Length); } set { length = value; } }
    }
}
