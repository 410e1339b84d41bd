/*
 * Renders a boolean model property as a select list with a "False" option first and a "True"
 * option second. The option matching the current value is selected, and the labels default to
 * "OFF" and "ON".
 */
using System;
using System.Linq.Expressions;
using System.Web;
using System.Web.Mvc;
using System.Web.Mvc.Html;

using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace System.Web.Mvc.Html
{
    public static class JqueryMobileExtension
    {
        public static MvcHtmlString FlipSwitchFor<TModel, TProperty>(
            this HtmlHelper<TModel> htmlHelper,
            Expression<Func<TModel, TProperty>> expression,
            object htmlAttributes, string trueText = "ON", string falseText = "OFF")
        {
            var metaData = ModelMetadata.FromLambdaExpression(expression, htmlHelper.ViewData);
            // The property must hold a bool or null; a null value counts as false, and any other
            // type fails the cast.
            bool value = (bool?)metaData.Model ?? false;

            List<SelectListItem> itemList = new List<SelectListItem>()
            {
               new SelectListItem()
               {
                   Text = falseText,
                   Value = "False",
                   Selected = !value
               },
                new SelectListItem()
               {
                   Text = trueText,
                   Value = "True",
                   Selected = value
               }


            };
            // Binding to the same expression means the posted "True" or "False" binds back to the
            // property.
            return htmlHelper.DropDownListFor(expression, itemList, htmlAttributes);
        }
    }


}
