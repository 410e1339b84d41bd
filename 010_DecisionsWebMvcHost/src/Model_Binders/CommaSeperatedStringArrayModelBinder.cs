/*
 * Binds a request value to a string array by splitting its raw text on commas, without trimming;
 * "a,,b" gives three items, one of them empty. A missing or empty value binds to null.
 */
using Decisions.Web.Mvc.Host;
using System;
using System.Web;
using System.Web.Mvc;

namespace Decisions.Web.Mvc.Host.Model_Binders
{
    public class CommaSeperatedStringArrayModelBinder : IModelBinder
    {
        public object BindModel(ControllerContext controllerContext, ModelBindingContext bindingContext)
        {
            string modelName = bindingContext.ModelName;
            ValueProviderResult valueResult = bindingContext.ValueProvider.GetValue(modelName);


            if (valueResult == null || string.IsNullOrEmpty(valueResult.AttemptedValue))
                return null;

            return valueResult.AttemptedValue.Split(',');

        }
    }
}
