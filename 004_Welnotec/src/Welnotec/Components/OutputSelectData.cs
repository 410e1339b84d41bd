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
    /// SingleSelect is 0 and is the default selection.
    /// </summary>
    public enum OutputSelectionType
    {
        /// <summary>
        /// The output data of the select will only hold one selected file/directory
        /// </summary>
        /// <remarks>Currently both Output types only apply for filepicker components</remarks>
        SingleSelect = 0,
        /// <summary>
        /// The output data of the select will include a collection of files/directories
        /// </summary>
        /// <remarks>Currently both Output types only apply for filepicker components</remarks>
        MultipleSelect = 1
    }

    /// <summary>
    /// Numbered from 1, so 0 matches neither FileData nor FileReference.
    /// </summary>
    public enum OutputType
    {
        FileData = 1,
        FileReference = 2
    }
}
