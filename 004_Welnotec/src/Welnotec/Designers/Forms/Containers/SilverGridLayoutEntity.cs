/*
 * Base for grid rows and columns with size limits and a resize type that raise change events only
 * on real changes. A size that is unset is stored as null and read as NaN, so NaN is the way to
 * clear one.
 */
using System;
using System.ComponentModel;
using Decisions.Silverlight.UI.Controls;
using TorveNor.Design.ConfigurationStorage.Attributes;
using TorveNor.Design.Properties;

namespace Welnotec.Designers.Forms.Containers
{
    [WritableAttribute]
    public abstract class SilverGridLayoutEntity : INotifyPropertyChanged
    {
        [PropertyHiddenAttribute]
        [WritableValueAttribute]
        public Guid Id { get; set; }

        /// <summary>
        /// Null means unset; the getter maps it to NaN and the setter maps NaN back to null.
        /// </summary>
        double? minSize;
        [WritableValueAttribute]
        public virtual double MinSize
        {
            get { return minSize.HasValue ? minSize.Value : Double.NaN; }
            set
            {
                // The second check is needed because NaN never equals NaN, so clearing an already
                // unset size would otherwise raise an event each time.
                if (minSize.HasValue && minSize.Value == value) return;
                if (Double.IsNaN(value) && !minSize.HasValue) return;
                minSize = Double.IsNaN(value) ? null : value;
                OnPropertyChanged("MinSize");
            }
        }

        double? maxSize;
        [WritableValueAttribute]
        public virtual double MaxSize
        {
            get { return maxSize.HasValue ? maxSize.Value : Double.NaN; }
            set
            {
                if (maxSize.HasValue && maxSize.Value == value) return;
                if (Double.IsNaN(value) && !maxSize.HasValue) return;
                maxSize = Double.IsNaN(value) ? null : value;
                OnPropertyChanged("MaxSize");
            }
        }

        /// <summary>
        /// Starts at 20. Setting 20 again raises nothing, setting NaN clears it with one event, and
        /// a further NaN is ignored.
        /// </summary>
        double? requestedSize = 20;
        [WritableValueAttribute]
        public virtual double RequestedSize
        {
            get { return requestedSize.HasValue ? requestedSize.Value : Double.NaN; }
            set
            {
                if (requestedSize.HasValue && requestedSize.Value == value) return;
                if (Double.IsNaN(value) && !requestedSize.HasValue) return;
                requestedSize = Double.IsNaN(value) ? null : value;
                OnPropertyChanged("RequestedSize");
            }
        }

        /// <summary>
        /// Starts as Resize; equal assignments are skipped without an event.
        /// </summary>
        Welnotec.Designers.Forms.Containers.Internals.LayoutElementType layoutType = Welnotec.Designers.Forms.Containers.Internals.LayoutElementType.Resize;
        [PropertyClassification(0, "Resize type", new string[] { "Layout" })]
        [WritableValueAttribute]
        public Welnotec.Designers.Forms.Containers.Internals.LayoutElementType LayoutType
        {
            get { return this.layoutType; }
            set 
            { 
                if(this.layoutType == value)
                    return;

                this.layoutType = value;
                this.OnPropertyChanged("LayoutType");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
