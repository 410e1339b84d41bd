// Stand-in for the platform framework's contract of objects that save and read their own values:
// not the maker's code. ObjectGraphSerializer calls Save after writing the [WritableValue]
// members and Read after filling them.
namespace TorveNor.Design.ConfigurationStorage
{
    public interface IWritable
    {
        void Read(ReadStream stream);
        void Save(WriteStream stream);
    }
}
