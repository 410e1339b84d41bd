// Stand-in for the platform framework's Tile: not the maker's code.
namespace TorveNor.Design.Report.Tiles
{
    public partial class Tile
    {
    }
}
