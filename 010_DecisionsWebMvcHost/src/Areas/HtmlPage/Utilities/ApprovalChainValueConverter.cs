/*
 * Resolves a posted key to an ApprovalChain object registered with DynamicObjectContextProvider.
 * It throws for any target type other than the native ApprovalChain type.
 */
using System;
using TorveNor.ServiceLayer.Services.Approvals;
using TorveNor.Design.Flow.Mapping;

namespace Decisions.Web.Mvc.Host.Areas.HtmlPage.Utilities
{
    public sealed class ApprovalChainValueConverter : IFormValueConverter
    {
        public object Convert(string value, DecisionsType targetType)
        {
            if (!(targetType is DecisionsNativeType) || ((DecisionsNativeType)targetType).ToNativeType() != typeof(ApprovalChain))
                throw new InvalidOperationException("You can only use this converter to get a ApprovalChain value.");

            if (string.IsNullOrEmpty(value) == true)
                return null;

            // Returns null when nothing is registered under the key, or when the registered object
            // is not an ApprovalChain.
            return Host.Models.PropertyGrid.DynamicObjectContextProvider.GetRegisteredObject(value) as ApprovalChain;
        }
    }
}
