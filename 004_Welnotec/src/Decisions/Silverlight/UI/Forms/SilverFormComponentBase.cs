/*
 * Supplies the shared base for form components: change notification, persistence of a component
 * id, tab order and name, and requested sizes with optional minimums and maximums. Setters store a
 * field and raise PropertyChanged with the property name, and many of them skip the event when the
 * value is unchanged. Sizes use NaN for not set, and the SetMinSize and SetMaxSize switches either
 * fill the minimum and maximum sizes from the current height and width or clear them. Help message
 * keys can be typed directly or picked, and picking copies the selected key into HelpMessageKey.
 */
using System;
using System.Threading;
using System.ComponentModel;
using System.Linq;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using TorveNor.Design.ConfigurationStorage;
using TorveNor.ServiceLayer;
using TorveNor.Design.ConfigurationStorage.Attributes;
using TorveNor.Design.Properties;
using TorveNor.Design.Properties.Attributes;
using TorveNor.Design.Flow;
using System.Drawing;

namespace Decisions.Silverlight.UI.Forms
{
	/// <summary>
	/// Subclasses raise notifications through OnPropertyChanged and may override Read, Save,
	/// TabOrder, ComponentName and the requested size properties.
	/// </summary>
	public abstract class SilverFormComponentBase : IFormComponent, INotifyPropertyChanged, IWritable
	{
        public const string COMMON_CATEGORY = "Common";
       

        //Need to implement these properties to make it serializable

        #region Properties

        private string oldName;
        private string name;
        private int tabOrder;
        /// <summary>
        /// Switches that decide whether minimum and maximum sizes are in use; toggling them also
        /// rewrites those sizes.
        /// </summary>
        private bool setMinSize;
        private bool setMaxSize;
        #endregion
            //Need to implement to make it a bindable object
            #region INotifyPropertyChanged Members

            private PropertyChangedEventHandler propertyChanged;
            public event PropertyChangedEventHandler PropertyChanged
            {
                add
                {
                    // Adds the handler without a lock: it reads the current delegate, builds the
                    // combined one, and swaps it in with CompareExchange only if the field still
                    // holds what was read. If another thread changed the field in between, the
                    // loop retries with the newer value, so no subscription is lost.
                    PropertyChangedEventHandler handler = propertyChanged;
                    PropertyChangedEventHandler assumed;
                    do
                    {
                        assumed = handler;
                        PropertyChangedEventHandler combined = (PropertyChangedEventHandler)Delegate.Combine(assumed, value);
                        handler = System.Threading.Interlocked.CompareExchange(ref propertyChanged, combined, assumed);
                    } while (handler != assumed);
                }
                remove
                {
                    // Removal uses the same compare-and-swap retry as add; Delegate.Remove returns
                    // the list unchanged when the handler is not subscribed, so removing an
                    // unknown handler leaves the list as it was.
                    PropertyChangedEventHandler handler = propertyChanged;
                    PropertyChangedEventHandler assumed;
                    do
                    {
                        assumed = handler;
                        PropertyChangedEventHandler removed = (PropertyChangedEventHandler)Delegate.Remove(assumed, value);
                        handler = System.Threading.Interlocked.CompareExchange(ref propertyChanged, removed, assumed);
                    } while (handler != assumed);
                }
            }
            /// <summary>
            /// A helper method that creates an event for when a property is changed.
            /// </summary>
            /// <param name="propertyName">The property name</param>
            protected void OnPropertyChanged(string propertyName)
            {
                // With no subscribers the field is null and nothing is raised; the sender is
                // always this component.
                if (propertyChanged != null)
                {
                    propertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
            /// <summary>
            /// Changes a property if the new value is different from the old value. 
            /// Raises a INotifyPropertyChanged event for each particular property affected.
            /// </summary>
            /// <typeparam name="T">
            /// The type of the property to change
            /// </typeparam>
            /// <param name="property">
            /// The property to change
            /// </param>
            /// <param name="value">
            /// The new value of the property
            /// </param>
            /// <param name="propertiesToUpdate">
            /// A series of strings to represent the properties that need to be updated
            /// </param>
            protected bool ChangeProperty<T>(ref T property, T value, params string[] propertiesToUpdate)  
            {
                // Uses the static object.Equals, so two nulls count as equal and the method
                // returns false without raising anything.
                if (Equals(property, value)) return false;
                property = value;

                // A null array of names is treated as empty, so the value is still assigned and
                // true is returned with no events; otherwise the names are raised in the given
                // order.
                foreach (var prop in propertiesToUpdate ?? new string[] { })
                    OnPropertyChanged(prop);

                return true;
            }
            #endregion

            private string mvcViewName = string.Empty;

            [PropertyHidden]
            public string MVCViewName
            {
                get
                {
                    // An unset or whitespace name falls back to the runtime type name plus View,
                    // so a SilverPart yields SilverPartView; setting whitespace stores it, but the
                    // getter still returns the fallback.
                    if (string.IsNullOrWhiteSpace(mvcViewName))
                        return string.Format("{0}View", GetType().Name);
                    return mvcViewName;
                }
                set
                {
                    if (mvcViewName == value)
                        return;

                    mvcViewName = value;
                    OnPropertyChanged("MVCViewName");
                }
            }

            #region IWritable Members

            public virtual void Read(ReadStream stream)
            {
                // ComponentId is optional in the stream, and when it is absent the current id
                // stays. If the resulting id is Guid.Empty, a new Guid replaces it, so a component
                // read without a stored id still ends up with a non-empty one.
                if (stream.ContainsValue("ComponentId"))
                    this.ComponentId = stream.GetValue<Guid>("ComponentId");
                if (this.ComponentId == Guid.Empty)
                {
                    this.ComponentId = Guid.NewGuid();
                }
            }

            public virtual void Save(WriteStream stream)
            {
                // Writes only ComponentId, under the same key Read looks for; an override that
                // skips this base call leaves the id out of the stream.
                stream.Add("ComponentId", this.ComponentId);
            }

            #endregion

            #region Implementation of IFormComponent

            /// <summary>
            /// Can be set only by this class and its subclasses; after Read it is never Guid.Empty.
            /// </summary>
            [PropertyHidden]
            public Guid ComponentId { get; protected set; }

            [PropertyClassification(0, "Tab Index", "Tab Navigation")]
            [WritableValue]
            public virtual int TabOrder
            {
                get { return this.tabOrder; }
                set
                {
                    if (this.tabOrder == value)
                        return;

                    this.tabOrder = value;
                    OnPropertyChanged("TabOrder");
                }
            }

            [PropertyClassification(0, "Name", COMMON_CATEGORY)]
            [WritableValue]
            public virtual string ComponentName
            {
                get { return name; }
                set
                {
                    if (name == value)
                        return;

                    // oldName holds the previous name only while the ComponentName notification
                    // runs and is reset to null afterwards, so code in this class that reads it
                    // during that notification sees the name being replaced.
                    oldName = name;
                    name = value;
                    OnPropertyChanged("ComponentName");
                    oldName = null;
                }
            }


            [PropertyClassification(0, "Set Min Size", "Size", "Minimum")]
            [WritableValue]
            public bool SetMinSize
            {
                get { return this.setMinSize; }
                set
                {
                    // The flag is stored before the sizes change, and the SetMinSize event fires
                    // last, after any minimum size events. Turning it on seeds only the minimums
                    // that are still NaN from the current height and width: with a height of 300,
                    // a NaN minimum height becomes 300 and an existing 150 is kept. Turning it off
                    // sets both minimums to NaN.
                    this.setMinSize = value;
                    if (value)
                    {
                        if (double.IsNaN(this.RequestedMinHeight)) this.RequestedMinHeight = this.RequestedHeight;
                        if (double.IsNaN(this.RequestedMinWidth)) this.RequestedMinWidth = this.RequestedWidth;
                    }
                    else
                    {
                        this.RequestedMinHeight = double.NaN;
                        this.RequestedMinWidth = double.NaN;
                    }
                    OnPropertyChanged("SetMinSize");
                }
            }

            [PropertyClassification(0, "Set Max Size", "Size", "Maximum")]
            [WritableValue]
            public bool SetMaxSize
            {
                get { return this.setMaxSize; }
                set
                {
                    // Mirrors SetMinSize, but for the maximum height and width.
                    this.setMaxSize = value;
                    if (value)
                    {
                        if (double.IsNaN(this.RequestedMaxHeight)) this.RequestedMaxHeight = this.RequestedHeight;
                        if (double.IsNaN(this.RequestedMaxWidth)) this.RequestedMaxWidth = this.RequestedWidth;
                    }
                    else
                    {
                        this.RequestedMaxHeight = double.NaN;
                        this.RequestedMaxWidth = double.NaN;
                    }
                    OnPropertyChanged("SetMaxSize");
                }
            }

        /// <summary>
        /// All sizes start as NaN, meaning not set; Math.Max in the height and width setters lets
        /// NaN through unchanged.
        /// </summary>
        private double requestedMinHeight = double.NaN;
        private double requestedMaxHeight = double.NaN;
        private double requestedHeight = double.NaN;
        private double requestedMinWidth = double.NaN;
        private double requestedMaxWidth = double.NaN;
        private double requestedWidth = double.NaN;
        private double availableWidth = double.NaN;
        private double availableHeight = double.NaN;

        [PropertyHiddenByValue("SetMinSize", true, false)]
        [PropertyClassification(20, "Minimum Height", "Size", "Minimum")]
        [WritableValue]
        public virtual double RequestedMinHeight
        {
            get { return this.requestedMinHeight; }
            set
            {
                // Because NaN never equals NaN, assigning NaN over NaN passes this check and
                // raises the event again; the same holds for the other size setters.
                if (this.requestedMinHeight == value)
                    return;
                this.requestedMinHeight = value;
                OnPropertyChanged("RequestedMinHeight");
            }
        }

        [PropertyHiddenByValue("SetMinSize", true, false)]
        [PropertyClassification(10, "Minimum Width", "Size", "Minimum")]
        [WritableValue]
        public virtual double RequestedMinWidth
        {
            get { return this.requestedMinWidth; }
            set
            {
                if (this.requestedMinWidth == value)
                    return;
                this.requestedMinWidth = value;
                OnPropertyChanged("RequestedMinWidth");
            }
        }

        [PropertyHiddenByValue("SetMaxSize", true, false)]
        [PropertyClassification(20, "Maximum Height", "Size", "Maximum")]
        [WritableValue]
        public virtual double RequestedMaxHeight
        {
            get { return this.requestedMaxHeight; }
            set
            {
                if (this.requestedMaxHeight == value)
                    return;
                this.requestedMaxHeight = value;
                OnPropertyChanged("RequestedMaxHeight");
            }
        }

        [PropertyHiddenByValue("SetMaxSize", true, false)]
        [PropertyClassification(10, "Maximum Width", "Size", "Maximum")]
        [WritableValue]
        public virtual double RequestedMaxWidth
        {
            get { return this.requestedMaxWidth; }
            set
            {
                if (this.requestedMaxWidth == value)
                    return;
                this.requestedMaxWidth = value;
                OnPropertyChanged("RequestedMaxWidth");
            }
        }

        [PropertyClassification(20, "Height", "Size")]
        [WritableValue]
        public virtual double RequestedHeight
        {
            get { return this.requestedHeight; }
            set
            {
                // Heights below 10 are raised to 10 before the comparison (4 becomes 10), so the
                // stored height is never under 10 unless it is NaN. The minimum and maximum
                // notifications are raised too, even though their fields do not change, so their
                // listeners are called as well.
                value = Math.Max(10, value);
                if (this.requestedHeight == value)
                    return;
                this.requestedHeight = value;
                OnPropertyChanged("RequestedHeight");
                OnPropertyChanged("RequestedMinHeight");
                OnPropertyChanged("RequestedMaxHeight");
            }
        }

        [PropertyClassification(10, "Width", "Size")]
        [WritableValue]
        public virtual double RequestedWidth
        {
            get { return this.requestedWidth; }
            set
            {
                // The same clamp to at least 10 and the same three notifications as
                // RequestedHeight, applied to width.
                value = Math.Max(10, value);
                if (this.requestedWidth == value)
                    return;
                this.requestedWidth = value;
                OnPropertyChanged("RequestedWidth");
                OnPropertyChanged("RequestedMinWidth");
                OnPropertyChanged("RequestedMaxWidth");
            }
        }

        private string helpMessageKey;

        [PropertyHiddenByValue("PickHelpMessageKey", true, true)]
        [WritableValue]
        [PropertyClassification(0, "Help Message Key", "Help")]
        public string HelpMessageKey
        {
            get { return this.helpMessageKey; }
            set
            {
                // Typed keys are stored as given; while picking is on, SelectedHelpMessageKey also
                // writes this field.
                this.helpMessageKey = value;
                OnPropertyChanged("HelpMessageKey");
            }
        }
        private bool pickHelpMessageKey;

        [PropertyClassification(1, "Pick Help Message Key", "Help")]
        [WritableValue]
        public bool PickHelpMessageKey
        {
            get { return this.pickHelpMessageKey; }
            set
            {
                // Also raises AllHelpMessageKeys, the name the SelectedHelpMessageKey editor takes
                // its choices from, so listeners of that list are called when picking is switched.
                this.pickHelpMessageKey = value;
                OnPropertyChanged("PickHelpMessageKey");
                OnPropertyChanged("AllHelpMessageKeys");
            }
        }

        private string selectedHelpMessageKey;

        [PropertyClassification(2, "Help Message Key", "Help")]
        [SelectStringEditor("AllHelpMessageKeys", SelectStringEditorType.DropdownList, true)]
        [PropertyHiddenByValue("PickHelpMessageKey", true, false)]
        [WritableValue]
        public string SelectedHelpMessageKey
        {
            get { return this.selectedHelpMessageKey; }
            set
            {
                this.selectedHelpMessageKey = value;
                // Copies into the help key only while picking is on, and writes the field
                // directly, so no HelpMessageKey notification is raised: selecting a key sets both
                // values, but only SelectedHelpMessageKey is announced. Turning picking on later
                // does not copy an earlier selection.
                if(PickHelpMessageKey)
                    this.helpMessageKey = value;
                OnPropertyChanged("SelectedHelpMessageKey");
            }
        }
		#endregion

        private string[] allHelpMessageKeys;
	}
}
