/*
 * Chooses whether a page is given by its name or by its id.
 */
using TorveNor;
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
namespace Welnotec.Components.Page
{
    public enum PageInput
    {
        /// <summary>
        /// PageName holds 0, so a field left unset selects the page name rather than the id.
        /// </summary>
        PageName = 0,
        PageId = 1
    }
}
