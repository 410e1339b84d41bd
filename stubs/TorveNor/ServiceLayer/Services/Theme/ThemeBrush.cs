// Stand-in for the platform framework's theme brush: not the maker's code. A brush paints one
// property of a control of a category, with a named colour or gradient of its theme.
namespace TorveNor.ServiceLayer.Services.Theme
{
    public partial class ThemeBrush
    {
        public string Category { get; set; }
        public string Control { get; set; }
        public string Property { get; set; }
        public string Color { get; set; }
        public string Gradient { get; set; }

        /// <summary>The theme the brush was read from (set by ThemeServiceClient).</summary>
        [Newtonsoft.Json.JsonIgnore]
        public ThemeData Theme { get; set; }

        public ThemeData GetMetaData()
        {
            return Theme;
        }
    }
}
