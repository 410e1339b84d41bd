/*
 * Report viewer part adding nothing to ReportViewerPart beyond an empty constructor.
 */
namespace Welnotec.Components.Page.ReportViewer
{
    public class BlurbReportViewer : ReportViewerPart
    {
        public BlurbReportViewer() 
        {
        }
    }
}
