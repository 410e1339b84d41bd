// Stand-in for the platform framework's EmailAddress: not the maker's code.
namespace TorveNor.Design.Properties
{
    public partial class EmailAddress
    {
    }
}
