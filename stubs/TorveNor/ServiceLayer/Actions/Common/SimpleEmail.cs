// Stand-in for the platform's plain e-mail message: not the maker's code.
namespace TorveNor.ServiceLayer.Actions.Common
{
    public partial class SimpleEmail
    {
        public string To { get; set; }
        public string Subject { get; set; }
        public string TextBody { get; set; }
        public string HtmlBody { get; set; }
    }
}
