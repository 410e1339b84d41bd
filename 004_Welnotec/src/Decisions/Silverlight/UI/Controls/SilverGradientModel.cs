/*
 * Keeps an observable list of gradient stops and a DesignerColor in step, so that any change to
 * the list or to a single stop rebuilds the colour. Assigning GradientStops, or adding or removing
 * stops, moves the model's PropertyChanged handler onto the current stops. It also refreshes the
 * first and last flags on each stop and raises change events. Those flags are what IsOffsetValid
 * uses to decide which neighbours bound a stop's offset. No colour is built while DesignerColor is
 * null, so it must be set before stop changes have any effect on it.
 */
using System.Collections.Generic;
using Decisions.Silverlight.UI.Utilities;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Linq;
using System.Collections.Specialized;

namespace Decisions.Silverlight.UI.Controls
{
    public class SilverGradientModel : INotifyPropertyChanged
    {
        int index;
        private ObservableCollection<SilverGradientStop> gradientStops;
        private DesignerColor designerColor;
        bool copyFrom;

        public ObservableCollection<SilverGradientStop> GradientStops
        {
            get { return this.gradientStops; }
            // Handlers are detached from the old list and its stops before the new list is wired
            // up, so a replaced list stops driving this model.
            set
            {
                if (this.gradientStops != null)
                {
                    this.gradientStops.CollectionChanged -= OnGradientStopsCollectionChanged;
                    foreach (DesignerGradient gradient in this.gradientStops.Cast<DesignerGradient>())
                    {
                        gradient.PropertyChanged -= this.OnSilverGradientModelPropertyChanged;
                    }
                }

                this.gradientStops = value;
                
                if (this.gradientStops != null)
                {
                    this.gradientStops.CollectionChanged += OnGradientStopsCollectionChanged;
                    foreach (DesignerGradient gradient in this.gradientStops.Cast<DesignerGradient>())
                    {
                        gradient.PropertyChanged += this.OnSilverGradientModelPropertyChanged;
                    }

                    this.UpdateDesignerGradientsProperties();
                }

                this.OnPropertyChanged("GradientStops");
                this.OnPropertyChanged("CanRemoveGradient");
            }
        }

        /// <summary>
        /// Add and Remove keep the per-stop subscriptions in step with the collection. Replace only
        /// refreshes the flags and the colour, and other actions do nothing here.
        /// </summary>
        private void OnGradientStopsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                foreach (DesignerGradient gradient in e.NewItems.Cast<DesignerGradient>())
                {
                    gradient.PropertyChanged += this.OnSilverGradientModelPropertyChanged;
                }

                this.UpdateDesignerGradientsProperties();
            }
            else if (e.Action == NotifyCollectionChangedAction.Remove)
            {
                foreach (DesignerGradient gradient in e.OldItems.Cast<DesignerGradient>())
                {
                    gradient.PropertyChanged -= this.OnSilverGradientModelPropertyChanged;
                }

                this.UpdateDesignerGradientsProperties();
            }
            else if (e.Action == NotifyCollectionChangedAction.Replace)
            {
                this.UpdateDesignerGradientsProperties();
            }
        }

        /// <summary>
        /// Offsets must stay strictly ordered between neighbours. For stops at 0, 0.5 and 1, moving
        /// the middle stop to 0.7 passes, while 1.0 fails because it must be strictly less than the
        /// next offset. A stop that is both first and last is always valid.
        /// </summary>
        internal bool IsOffsetValid(SilverGradientStop gradientStop, double newValue)
        {
            bool isValid = true;
            int index = this.GradientStops.IndexOf(gradientStop);

            if (!gradientStop.IsFirst)
            {
                isValid &= newValue > this.GradientStops[index - 1].Offset;
            }

            if(!gradientStop.IsLast)
            {
                isValid &= newValue < this.GradientStops[index + 1].Offset;
            }

            return isValid;
        }

        /// <summary>
        /// Only the colours are swapped; both stops keep their offsets and positions in the list.
        /// </summary>
        internal void SwitchColors(int firstIndex, int secondIndex)
        {
            var color = this.GradientStops[firstIndex].Color;

            this.GradientStops[firstIndex].Color = this.GradientStops[secondIndex].Color;
            this.GradientStops[secondIndex].Color = color;
        }

        private void OnSilverGradientModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            this.UpdateDesignerColor();
        }

        /// <summary>
        /// The flags are set by position, so they must be recomputed after every insert or removal,
        /// or IsOffsetValid would index past the list ends.
        /// </summary>
        private void UpdateDesignerGradientsProperties()
        {
            for (int i = 0; i < this.GradientStops.Count; i++)
            {
                var gradientStop = this.GradientStops[i];

                gradientStop.IsFirst = i == 0;
                gradientStop.IsLast = i == this.GradientStops.Count - 1;
            }

            this.OnPropertyChanged("CanRemoveGradient");
            this.UpdateDesignerColor();
        }

        /// <summary>
        /// A new DesignerColor is built rather than mutating the current one: Type and
        /// GradientDirection are copied and the stops are snapshotted into an array. Assigning it
        /// through the property raises "DesignerColor" for listeners.
        /// </summary>
        private void UpdateDesignerColor()
        {
            if (this.designerColor == null)
                return;

            DesignerColor newDesignerColor = new DesignerColor()
            {
                Type = this.designerColor.Type,
                GradientDirection = this.designerColor.GradientDirection,
                GradientDefinition = this.gradientStops.ToArray<SilverGradientStop>()
            };

            this.DesignerColor = newDesignerColor;
        }

        public DesignerColor DesignerColor
        {
            get { return this.designerColor; }
            set 
            { 
                this.designerColor = value;
                this.OnPropertyChanged("DesignerColor");
            }
        }

        /// <summary>
        /// A plain stored value with no effect on the gradient logic in this class.
        /// </summary>
        public int Index
        {
            get { return this.index; }
            set { this.index = value; }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        private void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
