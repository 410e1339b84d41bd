/*
 * Names the comment options: default comments, quick comments, or allowing a document to be added.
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
    public enum ShowCommentsOptions
    {
        /// <summary>
        /// DefaultComment is 0, so an unset field selects it.
        /// </summary>
        DefaultComment = 0,
        QuickComment = 1,
        AllowAddDoc = 2
    }
}
