// Stand-in for the platform's report tile: not the maker's code.
namespace TorveNor.Design.Report.Tiles
{
    public partial class Tile
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public object TileDataInformation { get; set; }
    }
}
