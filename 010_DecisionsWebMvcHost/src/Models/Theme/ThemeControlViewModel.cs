/*
 * Represents one control's brushes within a theme and turns a dynamic property name such as Back
 * or Fore into a brush view model. A brush with a non-blank Color becomes a solid
 * ThemeColorBrushViewModel; any other brush becomes a ThemeGradientBrushViewModel, which looks up
 * its gradient by name.
 */
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using TorveNor.ServiceLayer.Services.Theme;

namespace Decisions.Web.Mvc.Host.Models.Theme
{
    public class ThemeControlViewModel : DynamicObject
    {
        //
        // fields
        //

        private IEnumerable<ThemeBrush> _controlBrushes = null;
        private ThemeData _themeData = null;

        //
        // constructor(s)
        //

        public ThemeControlViewModel(IEnumerable<ThemeBrush> controlBrushes, ThemeData themeData) {
            // The brushes are kept as passed, so a deferred query is re-run on every lookup.
            if (controlBrushes == null)
                throw new ArgumentNullException("themeBrushes");
            if (themeData == null)
                throw new ArgumentNullException("themeData");

            this._controlBrushes = controlBrushes;
            this._themeData = themeData;
        }

        // 
        // override(s)
        //

        public override bool TryGetMember(GetMemberBinder binder, out object result)
        {
            // check for brush w/ a property name
            // match the binder's name (i.e. Back, Fore, Middle)
            var controlBrushValue = this._controlBrushes
                .FirstOrDefault(b => string.Equals(b.Property, binder.Name));

            // Only the first brush with the requested property is used; later duplicates are
            // ignored.
            if (controlBrushValue != null)
            {
                if (!string.IsNullOrWhiteSpace(controlBrushValue.Color))
                    result = new ThemeColorBrushViewModel(controlBrushValue, this._themeData);
                else
                    result = new ThemeGradientBrushViewModel(controlBrushValue, this._themeData);

                return true;
                
            }
            else
            {
                // if no match on the binder's name, retrieve the 
                // brush w/ a property name of "Back"
                controlBrushValue = this._controlBrushes.Where(a => a.Property == "Back").FirstOrDefault();

                // Asking for Fore on a control that has only a Back brush therefore returns the
                // Back brush, so an unknown name fails only when the control has no Back brush
                // either.
                if (controlBrushValue != null)
                {
                    if (!string.IsNullOrWhiteSpace(controlBrushValue.Color))
                        result = new ThemeColorBrushViewModel(controlBrushValue, this._themeData);
                    else
                        result = new ThemeGradientBrushViewModel(controlBrushValue, this._themeData);

                    return true;                    
                }
                else
                    return base.TryGetMember(binder, out result);
            }
        }
    }
}
