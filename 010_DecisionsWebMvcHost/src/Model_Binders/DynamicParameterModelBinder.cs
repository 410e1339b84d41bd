/*
 * Binds a request value as a DateTime when DateTime.Parse accepts its raw text, and otherwise as
 * that raw string. A missing or empty value binds to null.
 */
using System;
using System.Web.Mvc;

using Decisions.Web.Mvc.Host.Helpers;
using TorveNor;
using System.Collections.Concurrent;

namespace Decisions.Web.Mvc.Host.Model_Binders
{
    public class DynamicParameterModelBinder : IModelBinder
    {
        public object BindModel(ControllerContext controllerContext, ModelBindingContext bindingContext)
        {
            string modelName = bindingContext.ModelName;
            ValueProviderResult valueResult = bindingContext.ValueProvider.GetValue(modelName);

            if (valueResult == null || string.IsNullOrEmpty(valueResult.AttemptedValue))
                return null;
            
            try
            {
                // Parsing follows the current thread culture. Any failure is swallowed so the
                // string fallback below applies.
                return DateTime.Parse(valueResult.AttemptedValue);
            }
            catch (Exception)
            { }
            return valueResult.AttemptedValue;
        }
    }
}
