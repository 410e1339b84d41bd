/*
 * A report viewer part that adds nothing to its base ReportViewerPart.
 */
using TorveNor.Design.ConfigurationStorage.Attributes;

namespace Welnotec.Components.Page.ReportViewer
{
    public class TextOutputReportViewer : ReportViewerPart
    {
    }
}
