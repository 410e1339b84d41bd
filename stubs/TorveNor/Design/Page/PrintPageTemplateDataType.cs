// Stand-in for the platform framework's values a page template can print: not the maker's code.

namespace TorveNor.Design.Page
{
    public enum PrintPageTemplateDataType
    {
        Page
    }
}
