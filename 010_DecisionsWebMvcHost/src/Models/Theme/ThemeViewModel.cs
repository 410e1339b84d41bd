/*
 * Root of the dynamic theme lookup. A member name picks a top-level category, so
 * theme.Form.Button.Back walks through category, control and brush in turn.
 */
using System;
using System.Dynamic;
using System.Linq;
using TorveNor.ServiceLayer.Services.Theme;

namespace Decisions.Web.Mvc.Host.Models.Theme
{
    public class ThemeViewModel : DynamicObject
    {
        public ThemeViewModel(ThemeData themeData)
        {
            if (themeData == null)
                throw new ArgumentNullException("themeData");
            this._themeData = themeData;
        }

        // 
        // fields
        //

        private ThemeData _themeData = null;

        // 
        // override(s)
        // 

        public override bool TryGetMember(GetMemberBinder binder, out object result)
        {
            string subCategoryId = $"{binder.Name}.";
            // Form also gathers brushes from Form.Dialog, but not from FormExtra, because of the
            // trailing dot.
            var categoryBrushes = this._themeData.Brushes.Where(b => string.Equals(b.Category, binder.Name) || b.Category.StartsWith(subCategoryId));

            if (categoryBrushes.Count() > 0)
            {
                result = new ThemeCategoryCollectionViewModel(binder.Name, categoryBrushes, this._themeData);
                return true;
            }

            return base.TryGetMember(binder, out result);
        }
    }
}
