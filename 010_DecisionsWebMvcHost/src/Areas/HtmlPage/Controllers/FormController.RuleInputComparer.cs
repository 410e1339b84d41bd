/*
 * Two custom rule inputs are treated as equal when their input types match and so do their names:
 * the form data name for FormData inputs, the form input name otherwise. The hash uses the same
 * chosen name, so equal inputs hash alike in sets and dictionaries.
 */
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;
using System.Xml;
using Decisions.Silverlight.UI.Forms;
using TorveNor;
using TorveNor.Design.Properties;
using TorveNor.ServiceLayer;
using TorveNor.ServiceLayer.Actions.Forms;
using TorveNor.ServiceLayer.DataSave;
using TorveNor.Utilities;
using TorveNor.Utilities.DataTypes;
using Decisions.Web.Mvc.Host.Models.Forms;
using TorveNor.ServiceLayer.Security.AccessToken;
using TorveNor.ServiceLayer.Utilities;
using Formatting = System.Xml.Formatting;


namespace Decisions.Web.Mvc.Host.Areas.HtmlPage.Controllers
{
    public partial class FormController : Controller
    {
    }

    internal sealed class FormCustomRuleInputDataComparer : IEqualityComparer<FormCustomRuleInput>
    {
        public bool Equals(FormCustomRuleInput x, FormCustomRuleInput y)
        {
            if (x == null && y == null)
                return true;
            if (x == null || y == null)
                return false;
            // The type is compared first, because it decides which name is compared.
            if (!Equals(x.InputType, y.InputType))
                return false;
            // For example, two FormData inputs with the same FormDataName but different
            // FormInputName are equal.
            if (x.InputType == FormCustomRuleInputType.FormData)
                return x.FormDataName == y.FormDataName;
            // A null name here equals only another null name.
            return x.FormInputName == y.FormInputName;
        }
        public int GetHashCode(FormCustomRuleInput obj)
        {
            // A null input hashes to 0, and a null name hashes like an empty one.
            return obj != null ? ((obj.InputType == FormCustomRuleInputType.FormData ? obj.FormDataName : obj.FormInputName) ?? string.Empty).GetHashCode() : 0;
        }
    }
}
