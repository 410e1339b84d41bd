/*
 * Defines a configurable page part: a form component whose settings are stored as writable values
 * and edited in a designer property grid, with each setter raising a property-changed notification
 * through the base class. Most look-and-feel settings are nullable booleans edited with three
 * labels, so an unset value is a choice of its own beside yes and no. The part hides the base
 * class's requested height properties and shows designer height properties in their place. Those
 * keep their own values, use NaN for not set, and pass real values down to the base, which clamps
 * them and notifies.
 */
using System;
using Decisions.Silverlight.UI.Forms;
using TorveNor.Design.Properties.Attributes;
using TorveNor.Design.Properties;
using TorveNor.Design.ConfigurationStorage.Attributes;

namespace Decisions.Silverlight.UI.Controls
{
    /// <summary>
    /// Unlike the equality-guarded base setters such as TabOrder and the requested sizes, each
    /// setter here raises its notification even when the new value equals the old one, so listeners
    /// can be called without a real change.
    /// </summary>
    public class SilverPart : SilverFormComponentBase
    {
        private string title;
        private string folderDataName;
        private bool isCollapsed;
        /// <summary>
        /// The nullable settings start as null, which is neither yes nor no; each of their editors
        /// receives the default label first, then the yes and no labels.
        /// </summary>
        private bool? hasDarkTheme;
        private bool? actionsAsIcons;
        private bool? showShadow;
        private bool? hideTitleBar;
        private bool? actionsOnTitlebar;
        private bool? hasSmallTitlebar;
        private bool? hideActionMenu;
        private bool? isClosable;
        private bool? isCollapsable;
        private bool? isBorderVisible;
        private bool? isTransparent;
        private bool useCustomTitle;

        /// <summary>
        /// Labels passed to every SilverPartPropertyEditor below, in the argument order default,
        /// true, false.
        /// </summary>
        private const string DEFAULT_STRING = "Use portal settings";
        private const string TRUE_STRING = "Yes";
        private const string FALSE_STRING = "No";

        /// <summary>
        /// Title carries WritableValue but no PropertyClassification, unlike the other settings
        /// here.
        /// </summary>
        [WritableValue]
        public string Title
        {
            get { return title; }
            set 
            {
                title = value;
                OnPropertyChanged("Title");
            }
        }
        /// <summary>
        /// Its visibility in the grid depends on UseCustomTitle, which is referenced by the name
        /// string given to PropertyHiddenByValue; renaming that property means changing this string
        /// too.
        /// </summary>
        [PropertyClassification(1, "Folder data name", "Settings")]
        [WritableValue]
        [PropertyHiddenByValue("UseCustomTitle", false, true)]
        public string FolderDataName
        {
            get { return folderDataName; }
            set
            {
                folderDataName = value;
                OnPropertyChanged("FolderDataName");
            }
        }

        /// <summary>
        /// A plain bool, so unlike the nullable settings it has no unset state.
        /// </summary>
        [PropertyClassification(10, "Is collapsed", "Settings")]
        [WritableValue]
        public bool IsCollapsed
        {
            get { return isCollapsed; }
            set
            {
                isCollapsed = value;
                OnPropertyChanged("IsCollapsed");
            }
        }

        

        /// <summary>
        /// New parts start as BaseContent until another type is assigned.
        /// </summary>
        private SilverPartType silverPartType = SilverPartType.BaseContent;
        [PropertyClassification(0, "Part Type", "Settings")]
        [WritableValue]
        public SilverPartType SilverPartType
        {
            get { return silverPartType; }
            set
            {
                silverPartType = value;
                OnPropertyChanged("SilverPartType");
            }
        }

        [WritableValue]
        [PropertyClassification(1, "Use Dark Theme", "Settings")]
        [SilverPartPropertyEditor(DEFAULT_STRING, TRUE_STRING, FALSE_STRING)]
        public bool? HasDarkTheme
        {
            get { return hasDarkTheme; }
            set
            {
                hasDarkTheme = value;
                OnPropertyChanged("HasDarkTheme");
            }
        }

        [PropertyClassification(2, "Shadow Is Visible", "Settings")]
        [WritableValue]
        [SilverPartPropertyEditor(DEFAULT_STRING, TRUE_STRING, FALSE_STRING)]
        public bool? ShowShadow 
        {
            get { return showShadow; }
            set
            {
                showShadow = value;
                OnPropertyChanged("ShowShadow");
            }
        }


        [WritableValue]
        [PropertyClassification(3, "Hide Actions Menu", "Settings")]
        [SilverPartPropertyEditor(DEFAULT_STRING, TRUE_STRING, FALSE_STRING)]
        public bool? HideActionMenu
        {
            get { return hideActionMenu; }
            set
            {
                hideActionMenu = value;
                OnPropertyChanged("HideActionMenu");
            }
        }

        [SilverPartPropertyEditor(DEFAULT_STRING, TRUE_STRING, FALSE_STRING)]
        [WritableValue]
        [PropertyClassification(4, "Show Actions as Icons", "Settings")]
        public bool? ActionsAsIcons
        {
            get { return actionsAsIcons; }
            set
            {
                actionsAsIcons = value;
                OnPropertyChanged("ActionsAsIcons");
            }
        }

        [WritableValue]
        [SilverPartPropertyEditor(DEFAULT_STRING, TRUE_STRING, FALSE_STRING)]
        [PropertyClassification(5, "Hide Titlebar", "Settings")]
        public bool? HideTitleBar
        {
            get { return hideTitleBar; }
            set
            {
                hideTitleBar = value;
                OnPropertyChanged("HideTitleBar");
            }
        }

        /// <summary>
        /// This setting and ActionsOnTitlebar both name HideTitleBar, so their visibility follows
        /// the title bar setting.
        /// </summary>
        [PropertyClassification(6, "Use Small Titlebar", "Settings")]
        [PropertyHiddenByValue("HideTitleBar", true, true)]
        [WritableValue]
        [SilverPartPropertyEditor(DEFAULT_STRING, TRUE_STRING, FALSE_STRING)]
        public bool? HasSmallTitleBar
        {
            get { return hasSmallTitlebar; }
            set
            {
                hasSmallTitlebar = value;
                OnPropertyChanged("HasSmallTitleBar");
            }
        }

        [WritableValue]
        [PropertyClassification(7, "Show Titlebar Controls", "Settings")]
        [PropertyHiddenByValue("HideTitleBar", true, true)]
        [SilverPartPropertyEditor(DEFAULT_STRING, TRUE_STRING, FALSE_STRING)]
        public bool? ActionsOnTitlebar
        {
            get { return actionsOnTitlebar; }
            set
            {
                actionsOnTitlebar = value;
                OnPropertyChanged("ActionsOnTitlebar");
            }
        }

        /// <summary>
        /// The property name IsSilverPartClosable differs from the field name isClosable; the
        /// notification string has to match the property name, not the field.
        /// </summary>
        [PropertyClassification(8, "Is Closable", "Settings")]
        [WritableValue]
        [SilverPartPropertyEditor(DEFAULT_STRING, TRUE_STRING, FALSE_STRING)]
        public bool? IsSilverPartClosable
        {
            get { return isClosable; }
            set
            {
                isClosable = value;
                OnPropertyChanged("IsSilverPartClosable");
            }
        }


        [PropertyClassification(9, "Is Collapsable", "Settings")]
        [WritableValue]
        [SilverPartPropertyEditor(DEFAULT_STRING, TRUE_STRING, FALSE_STRING)]
        public bool? IsSilverPartCollapsable
        {
            get { return isCollapsable; }
            set
            {
                isCollapsable = value;
                OnPropertyChanged("IsSilverPartCollapsable");
            }
        }

        [PropertyClassification(11, "Border Visible", "Settings")]
        [WritableValue]
        [SilverPartPropertyEditor(DEFAULT_STRING, TRUE_STRING, FALSE_STRING)]
        public bool? IsBorderVisible
        {
            get { return isBorderVisible; }
            set
            {
                isBorderVisible = value;
                OnPropertyChanged("IsBorderVisible");
            }
        }


        [WritableValue]
        [SilverPartPropertyEditor(DEFAULT_STRING, TRUE_STRING, FALSE_STRING)]
        [PropertyClassification(12, "Use Transparent Background", "Settings")]
        public bool? IsTransparent
        {
            get { return isTransparent; }
            set
            {
                isTransparent = value;
                OnPropertyChanged("IsTransparent");
            }
        }

        [WritableValue]
        [PropertyClassification(0, "Use Custom Title", "Settings")]
        public bool UseCustomTitle
        {
            get { return useCustomTitle; }
            set
            {
                useCustomTitle = value;
                OnPropertyChanged("UseCustomTitle");
            }
        }

        /// <summary>
        /// The three requested height overrides only delegate to the base class; PropertyHidden
        /// keeps them out of the grid so that the Designer height properties below are edited in
        /// their place.
        /// </summary>
        [PropertyHidden]
        public override double RequestedHeight
        {
            get
            {
                return base.RequestedHeight;
            }
            set
            {
                base.RequestedHeight = value;
            }
        }

        [PropertyHidden]
        public override double RequestedMaxHeight
        {
            get
            {
                return base.RequestedMaxHeight;
            }
            set
            {
                base.RequestedMaxHeight = value;
            }
        }

        [PropertyHidden]
        public override double RequestedMinHeight
        {
            get
            {
                return base.RequestedMinHeight;
            }
            set
            {
                base.RequestedMinHeight = value;
            }
        }

        /// <summary>
        /// NaN marks a designer value that was never set; the getters then fall back to another
        /// height instead of returning NaN.
        /// </summary>
        private double designerRequestedHeight = double.NaN;
        private double designerRequestedMinHeight = double.NaN;
        private double designerRequestedMaxHeight = double.NaN;

        [PropertyClassification(20, "Height", "Size")]
        [WritableValue]
        public double DesignerRequestedHeight
        {
            // Returns the designer's own value when set, otherwise the base RequestedHeight. The
            // two can differ: setting 5 stores 5 here while the base clamps its copy to 10, so
            // this getter reads 5 and RequestedHeight reads 10.
            get
            {
                if (double.IsNaN(designerRequestedHeight))
                    return RequestedHeight;
                return this.designerRequestedHeight;
            }
            set
            {
                // The field is stored first and only a real number is passed down; assigning NaN
                // clears the designer value but leaves the base RequestedHeight as it was.
                this.designerRequestedHeight = value;
                if (!double.IsNaN(designerRequestedHeight))
                    RequestedHeight = designerRequestedHeight;
            }
        }

        /// <summary>
        /// Hidden by SetMaxSize like the base RequestedMaxHeight, and it reuses that property's
        /// label and category.
        /// </summary>
        [WritableValue]
        [PropertyHiddenByValue("SetMaxSize", true, false)]
        [PropertyClassification(20, "Maximum Height", "Size", "Maximum")]
        public double DesignerRequestedMaxHeight
        {
            get
            {
                // Falls back to DesignerRequestedHeight, not to the base maximum: with no maximum
                // set and a designer height of 200, this returns 200 even if the base
                // RequestedMaxHeight is NaN.
                if (double.IsNaN(designerRequestedMaxHeight))
                    return DesignerRequestedHeight;
                return this.designerRequestedMaxHeight;
            }
            set
            {
                this.designerRequestedMaxHeight = value;
                // Passes only real numbers to the base maximum, which raises the
                // RequestedMaxHeight notification when the value changes; NaN leaves the base
                // value in place.
                if (!double.IsNaN(designerRequestedMaxHeight))
                    RequestedMaxHeight = designerRequestedMaxHeight;
            }
        }

        [WritableValue]
        [PropertyClassification(20, "Minimum Height", "Size", "Minimum")]
        [PropertyHiddenByValue("SetMinSize", true, false)]
        public double DesignerRequestedMinHeight
        {
            get
            {
                // Same fallback as the maximum: an unset minimum reports the designer height.
                if (double.IsNaN(designerRequestedMinHeight))
                    return DesignerRequestedHeight;
                return this.designerRequestedMinHeight;
            }
            set
            {
                designerRequestedMinHeight = value;
                if (!double.IsNaN(designerRequestedMinHeight))
                    RequestedMinHeight = designerRequestedMinHeight;
            }
        }

    }
}
