/*
 * Names how a folder button is shown: as a menu, or as a primary or secondary button.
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
    public enum FolderButtonType
    {
        /// <summary>
        /// Menu is first, value 0, so a default field holds Menu.
        /// </summary>
        Menu,
        Primary,
        Secondary
    }

}
