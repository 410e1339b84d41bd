/*
 * Editor component whose data is an ApprovalChain, built on DataContentBase with object as its
 * content type.
 */
using Decisions.Silverlight.UI.Controls;

using TorveNor.ServiceLayer.Actions.Common;
using TorveNor.ServiceLayer.Services;
using TorveNor.ServiceLayer.Services.ContextData;
using TorveNor.ServiceLayer.Services.Folder;
using TorveNor.ServiceLayer.Utilities;
using System.ComponentModel;
using TorveNor;
using TorveNor.Data.ORMapper;
using TorveNor.ServiceLayer.Services.Approvals;
using TorveNor.Design.Properties;
using System.Dynamic;
using TorveNor.Design.Properties.Attributes;
using TorveNor.Design.ConfigurationStorage.Attributes;

namespace Welnotec.Components
{
    public sealed class ApprovalChainEditor : DataContentBase<object,ApprovalChain>
    {
        /// <summary>
        /// Overrides DefaultValue only to replace its designer attributes. It is hidden while
        /// StaticInput is false and placed in the Data group instead of Common. Getting and setting
        /// pass straight to the base property.
        /// </summary>
        [PropertyHiddenByValueComparable(nameof(StaticInput), false)]
        [PropertyClassification(2, "Default Value", new string[] { "Data" })]
        [WritableValue]
        public override ApprovalChain DefaultValue
        {
            get
            {
                return base.DefaultValue;
            }
            set
            {
                base.DefaultValue = value;
            }
        }
    }
}
