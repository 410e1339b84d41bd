/*
 * Names the numeric type a numeric box outputs its value as: double, int or decimal.
 */
using TorveNor;
using TorveNor.Design.Flow;
using TorveNor.Design.Flow.CoreSteps.SubFlow;
using TorveNor.Design.Properties;
using TorveNor.Design.Properties.Attributes;
using TorveNor.Design.Properties.ViewModel;
using TorveNor.Design.Properties.ViewModel.Validation;
using TorveNor.Design.Properties.ViewModel.Validation.Impl;
using TorveNor.Design.ViewModel;
using TorveNor.ServiceLayer.Actions.Persistable;
using TorveNor.Utilities.Data;
using TorveNor.Utilities.Reflection;
namespace Welnotec.Components
{
    public enum NumericBoxOutputType
    {
        /// <summary>
        /// OutputAsDouble is 0, so a field left at its default value selects double output.
        /// </summary>
        OutputAsDouble = 0,
        OutputAsInt = 1,
        OutputAsDecimal = 2
    }
}
