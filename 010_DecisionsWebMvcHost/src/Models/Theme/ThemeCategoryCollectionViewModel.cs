/*
 * Resolves dynamic member access within one theme category. A member name is tried first as a
 * control name, then as a sub-category, so one step can reach either a control view or a deeper
 * category. The collection keeps the brushes handed to it, which include those of every nested
 * sub-category.
 */
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using TorveNor.ServiceLayer.Services.Theme;

namespace Decisions.Web.Mvc.Host.Models.Theme
{
    public class ThemeCategoryCollectionViewModel : DynamicObject
    {
        // 
        // fields
        // 

        private string _categoryName = null;
        private IEnumerable<ThemeBrush> _categoryBrushes = null;
        private ThemeData _themeData = null;

        // 
        // constructor(s)
        //
        
        public ThemeCategoryCollectionViewModel(string categoryName, IEnumerable<ThemeBrush> categoryBrushes, ThemeData themeData)
        {
            if (string.IsNullOrWhiteSpace(categoryName))
                throw new ArgumentNullException("categoryName");
            if (categoryBrushes == null)
                throw new ArgumentNullException("themeBrushes");
            if (themeData == null)
                throw new ArgumentNullException("themeData");

            this._categoryName = categoryName;
            this._categoryBrushes = categoryBrushes;
            this._themeData = themeData;
        }

        //
        // override(s)
        //

        public override bool TryGetMember(GetMemberBinder binder, out object result)
        {
            // Controls win over sub-categories of the same name, and the search covers every brush
            // held here, including brushes of deeper sub-categories.
            var controlBrushes = this._categoryBrushes.Where(b => string.Equals(b.Control, binder.Name));
            if (controlBrushes.Count() != 0)
            {
                result = new ThemeControlViewModel(controlBrushes, this._themeData);
                return true;
            }

            // For category Form and member Dialog, this matches brushes in Form.Dialog or in any
            // Form.Dialog.X, using an ordinal prefix test.
            var subCategoryName = string.Format("{0}.{1}", this._categoryName, binder.Name);
            var subCategoryBrushes = this._categoryBrushes.Where(b => string.Equals(b.Category, subCategoryName)
                || (b.Category != null && b.Category.StartsWith(subCategoryName + ".", StringComparison.Ordinal)));
            if (subCategoryBrushes.Count() > 0)
            {
                result = new ThemeCategoryCollectionViewModel(subCategoryName, subCategoryBrushes, this._themeData);
                return true;
            }

            // With neither match, the base lookup reports failure, which makes the dynamic access
            // throw at run time.
            return base.TryGetMember(binder, out result);
        }
    }
}
