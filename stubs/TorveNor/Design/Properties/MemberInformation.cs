// Stand-in for the platform framework's description of the member an editor edits: not the
// maker's code. The parts only pass it on.
namespace TorveNor.Design.Properties
{
    public partial class MemberInformation
    {
    }
}
