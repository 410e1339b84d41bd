/*
 * Declares where selection data comes from, which column a row link goes on, and how a grid
 * behaves, from display only to inline or property grid editing.
 */
using System;
using System.ComponentModel;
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
    public enum DataFrom
    {
        Object = 0,
        ContextProviderId = 1
    }

    public enum RowLinkType
    {
        [Description("First Column")]
        FirstColumn = 0,
        [Description("Last Column")]
        LastColumn = 1,
        /// <summary>
        /// Shown as "Each Column" through its Description, though the member name is AllColumns.
        /// </summary>
        [Description("Each Column")]
        AllColumns = 2,
        [Description("Add Column")]
        AddColumn = 3
    }

    public enum GridMode
    {
        /// <summary>
        /// InfoOnly is 0, the value of an unset field.
        /// </summary>
        InfoOnly = 0,
        SingleSelect = 1,
        MultipleSelect = 2,
        InlineEdit = 3,
        PropertyGridEdit = 4,
        OutputAll = 5
    }
}
