// Stand-in for the platform's action header; Ca, Nm, Or and Tp are the short names the portal scripts read: not the maker's code.
namespace TorveNor.ServiceLayer.Actions
{
    public partial class ActionHeader
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Category { get; set; }
        public int Order { get; set; }
        /// <summary>The full name of the action's type.</summary>
        public string Tp { get; set; }
        public ActionDisplayType DisplayType { get; set; }
        public string EntityTypeIdentifier { get; set; }
        public string[] EntityIds { get; set; } = new string[0];
        public bool IsGlobal { get; set; }
        public bool IsCreateElementAction { get; set; }
        public bool IsViewElementPreviewAction { get; set; }
        [Newtonsoft.Json.JsonIgnore] public string Ca { get { return Category; } set { Category = value; } }
        [Newtonsoft.Json.JsonIgnore] public string Nm { get { return Name; } set { Name = value; } }
        [Newtonsoft.Json.JsonIgnore] public int Or { get { return Order; } set { Order = value; } }
        public bool IsDefaultGridAction { get; set; }
    }
}
