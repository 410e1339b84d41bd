/*
 * Reads a component's value from posted form data by the component's DataName and converts it to
 * the data type TD. It falls back to the component's DefaultValue when DataName is empty or the
 * form has no entry under it.
 */
using System;
using System.Web;
using System.Web.Mvc;
using TorveNor.Utilities;

using TorveNor.ComponentData;
using Decisions.Web.Mvc.Host;
using Newtonsoft.Json;
using Decisions.Web.Mvc.Host.Areas.HtmlPage.Models;
using Welnotec.Components;

namespace Decisions.Web.Mvc.Host.Helpers
{
    public static class FormHelper
    {

        public static TD GetDataFromModel<T,TD>(this TypedSilverlightComponentModel<T> model)
            where T:DataContentBase<object,TD>
        {
            if (!string.IsNullOrEmpty(model.TypedComponent.DataName))
            {
                object val;
                if (model.FormData.TryGetValue(model.TypedComponent.DataName, out val))
                {
                    var convertedVal = val;
                    if (typeof(TD).IsNullable())
                    {
                        var baseType = typeof(TD).GetInnerType();
                        // For a nullable target, an empty string becomes null and IConvertible
                        // values are converted to the inner type; for example "5" for int? becomes
                        // 5. Other values pass through unchanged.
                        convertedVal = (val as string) == string.Empty ? null : val is IConvertible ? Convert.ChangeType(val, baseType, null) : convertedVal;
                    }
                    else
                    {
                        convertedVal = val is IConvertible ? Convert.ChangeType(val, typeof(TD), null) : val;
                    }
                    // A null result gives default(TD). A value that was neither converted nor of
                    // type TD fails this cast.
                    return convertedVal == null?default(TD): (TD)convertedVal;
                }
            }
            return model.TypedComponent.DefaultValue;
        }
    }
}
