// Stand-in for the platform's extra filter of the element picker: only elements that carry every one of these element types: not the maker's code.
namespace TorveNor.ServiceLayer.Services.ConfigurationStorage
{
    public partial class IntersectFilter
    {
        public ElementType[] RequiredElementTypes { get; set; }
    }
}
