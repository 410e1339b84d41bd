/*
 * Contract for a cell that is given its data, measures itself within an available size and exposes
 * DesiredSize.
 */
using System.Drawing;
using System.Web;
using System.Web.UI;

namespace Decisions.Web.Mvc.Host.Areas.HtmlPage.Models
{
    public interface IMeasureCell
    {
        void SetCellData(CellInfo cellInfo);
        void Measure(Size availableSize);
        Size DesiredSize { get; set; }
    }
}
