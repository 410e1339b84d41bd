/*
 * Names the format expected of input text: general, number, decimal, currency, email address, SSN
 * or custom.
 */
using Decisions.Silverlight.UI.Controls.Matrix;
using System;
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
    /// <summary>
    /// Specifies the text formatting you are using on your input data. 
    /// </summary>
    public enum TextType
    {
        /// <summary>
        /// General is 0, the value of an unset field.
        /// </summary>
        General,
        Number,
        Decimal,
        Currency,
        EmailAddress,
        /// <summary>
        /// Members have no explicit numbers, so adding one before Custom shifts Custom's value from
        /// 6.
        /// </summary>
        SSN,
        Custom
    }
}
