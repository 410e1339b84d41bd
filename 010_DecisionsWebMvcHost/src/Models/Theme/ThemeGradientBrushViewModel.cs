/*
 * Presents a gradient brush as an enumerable of break view models, each with an offset and a
 * color, so a view can loop over the stops or take the first or last one. The brush names a
 * gradient, which is found in the theme's Gradients list the first time Gradient is read. ToString
 * renders the whole brush as its first break's color.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using TorveNor.ServiceLayer.Services.Theme;

namespace Decisions.Web.Mvc.Host.Models.Theme
{
    public partial class ThemeGradientBreakViewModel : AbstractThemeColorModel
    {
        // 
        // fields
        //

        private ThemeGradientBreak _themeGradientBreak = null;

        // 
        // property(s)
        //

        public double Offset 
        {
            get
            {
                return this._themeGradientBreak.Offset;
            }
        }
    }

    public class ThemeGradientBrushViewModel : IEnumerable<ThemeGradientBreakViewModel>
    {
        // 
        // fields
        //

        private ThemeBrush _themeBrush = null;
        private ThemeData _themeData = null;
        private Lazy<ThemeGradient> _gradient = null;

        // 
        // property(s)
        //

        public ThemeGradient Gradient
        {
            get
            {
                return this._gradient.Value;
            }
        }

        /// <summary>
        /// First and Last enumerate the breaks afresh and are null when the gradient has no breaks.
        /// </summary>
        public ThemeGradientBreakViewModel First
        {
            get
            {
                return this.FirstOrDefault();
            }
        }

        public ThemeGradientBreakViewModel Last
        {
            get
            {
                return this.LastOrDefault();
            }
        }

        //
        // constructor(s)
        //

        public ThemeGradientBrushViewModel(ThemeBrush themeBrush, ThemeData themeData)
        {
            if (themeBrush == null)
                throw new ArgumentNullException("themeBrush");
            if (themeData == null)
                throw new ArgumentNullException("themeData");

            // The lambda reads _themeBrush and _themeData, which are assigned only below. This
            // works because the lambda first runs when Gradient is read, after the constructor has
            // finished. First throws InvalidOperationException when no gradient has the brush's
            // name.
            this._gradient = new Lazy<ThemeGradient>(() =>
            {
                return _themeData.Gradients.First(g => string.Equals(g.Name, this._themeBrush.Gradient));
            });

            this._themeBrush = themeBrush;
            this._themeData = themeData;
        }

        // 
        // explicit interface implementation(s)
        //

        IEnumerator<ThemeGradientBreakViewModel> IEnumerable<ThemeGradientBreakViewModel>.GetEnumerator()
        {
            // Each enumeration builds new break view models, so two passes yield distinct objects.
            return this.Gradient.Gradients
                .Select(gs => new ThemeGradientBreakViewModel(gs, this._themeData))
                .GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return ((IEnumerable<ThemeGradientBreakViewModel>)this)
                .GetEnumerator();
        }

        // 
        // override(s)
        //

        public override string ToString()
        {
            return this.First.ToString();
        }

        public string ToString(bool hex)
        {
            return this.First.ToString(hex);
        }
    }
}
