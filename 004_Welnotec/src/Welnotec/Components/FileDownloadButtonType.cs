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
namespace Welnotec.Components
{
    /// <summary>
    /// Numbered from 1, so a zeroed field is Default, neither Link nor Button.
    /// </summary>
    public enum FileDownloadButtonType
    {
        Default = 0,
        Link = 1,
        Button = 2
    }
}
