/*
 * Chooses whether text that doesn't fit is wrapped or clipped.
 */
using TorveNor.Design.Properties.Attributes;
using TorveNor;
using TorveNor.Design.Flow.CoreSteps.SubFlow;
using TorveNor.Design.Properties;
using TorveNor.Design.Properties.ViewModel;
using TorveNor.Design.Properties.ViewModel.Validation;
using TorveNor.Design.Properties.ViewModel.Validation.Impl;
using TorveNor.Design.ViewModel;
using TorveNor.ServiceLayer.Actions.Persistable;
using TorveNor.Utilities.Data;
using TorveNor.Utilities.Reflection;
namespace Welnotec.Components
{
    public enum TextBehaviour
    {
        /// <summary>
        /// Wrap is 0, so it is the value of any field not set.
        /// </summary>
        Wrap,
        Clip
    }
}
