/*
 * Finds the computed values where a report's "Total" row meets each requested subtotal column, and
 * returns each as an AggregationView. The method is a lazy iterator, so nothing is searched until
 * the caller enumerates the result.
 */
using System.Collections.Generic;
using System.Linq;
using TorveNor.Design.Report;
using TorveNor.Design.Report.Matrix;
using TorveNor.Design.Report.SubcalcFields;

namespace Decisions.Web.Mvc.Host.Areas.HtmlPage.Models
{
    public class GridHelper
    {
        /// <summary>
        /// Returns an empty sequence if Aggregations is null or has no Group row named "Total".
        /// subTotalFields must be non-null once enumeration starts. Subtotals with no matching
        /// column are skipped, and a subtotal that matches several intersection cells yields one
        /// view per cell.
        /// </summary>
        public IEnumerable<AggregationView> GetTotalAggregations(Output Aggregations, List<SubCalcFieldDefinition> subTotalFields)
        {
            if(Aggregations != null)
            {
                // If several Group dimensions are named "Total", the last one in Rows is used.
                DataDimension columnBase = Aggregations.Rows.LastOrDefault(item => item.DimensionType == DataDimensionType.Group && item.Name == "Total");
                if(columnBase != null)
                {
                    foreach (var subTotal in subTotalFields)
                    {
                        // A column matches on its Name equalling the subtotal's OutputName, and
                        // only the first such column is used.
                        DataDimension rowBase = Aggregations.Columns.FirstOrDefault(item => item.Name == subTotal.OutputName);
                        if (rowBase != null)
                        {
                            foreach (var intersetionData in Aggregations.IntersectionData)
                            {
                                if (intersetionData.Column.DimensionId == rowBase.DimensionId && intersetionData.Row.DimensionId == columnBase.DimensionId)
                                {
                                    yield return new AggregationView(subTotal, intersetionData.ComputedValue);
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
