namespace Decisions.Redirector
{
    public partial class Director
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
