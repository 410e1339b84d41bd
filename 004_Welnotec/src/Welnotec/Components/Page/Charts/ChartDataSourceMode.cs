/*
 * Chooses whether a chart takes its data from report subtotals or from a matrix, as the
 * Description texts say.
 */
using TorveNor;
using System.ComponentModel;
using TorveNor.Design.Flow;
using TorveNor.Design.Flow.Mapping;
using TorveNor.Design.Flow.Validations;
using TorveNor.Design.ViewModel;
using TorveNor.Design.ViewModel.Validation;

namespace Welnotec.Components.Page.Charts
{
    public enum ChartDataSourceMode
    {
        [Description("Use report subtotals")]
        Report,
        [Description("Use matrix")]
        Matrix
    }
}
