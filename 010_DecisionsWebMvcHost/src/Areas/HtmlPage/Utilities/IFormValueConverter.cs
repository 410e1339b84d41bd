/*
 * Contract for turning a form's string value into an object of the given DecisionsType.
 */
using System;
using System.Web;
using TorveNor.Design.Flow.Mapping;

namespace Decisions.Web.Mvc.Host.Areas.HtmlPage.Utilities
{
    public interface IFormValueConverter
    {
        object Convert(string value, DecisionsType targetType);
    }
}
