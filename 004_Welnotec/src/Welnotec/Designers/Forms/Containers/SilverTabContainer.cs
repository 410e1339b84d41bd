/*
 * Tab container whose children each carry a tab index, with designer properties for the tab pages,
 * header placement and the default tab. The SaveChildInfo and ReadChildInfo overrides add a
 * per-child tab index beside what the base class stores for each child. BeforeRead clears the list
 * and subscribes the private ChildRead handler, ReadChildInfo raises it with each child it
 * receives, and ReadComplete unsubscribes.
 */
using Decisions.Silverlight.UI.Forms;
using TorveNor.Design.ConfigurationStorage;
using System.Collections.Generic;
using TorveNor.Design.ConfigurationStorage.Attributes;
using System;
using TorveNor.Design.Properties;
using TorveNor.Utilities;
using System.Linq;
using Welnotec.Designers.Forms.Containers;

namespace Welnotec.Designers.Forms.Containers
{
    public sealed class SilverTabContainer
        : SilverContainerBase, IBeforeRead, IReadComplete, IFormContainer
    {
        List<SilverTabChildInfo> children;
        string defaultTab = string.Empty;

        public SilverTabContainer()
        {
            this.Children = new List<SilverTabChildInfo>();
        }

        #region Child Management

        public List<SilverTabChildInfo> Children
        {
            get { return this.children; }
            private set { this.children = value; }
        }

        /// <summary>
        /// A new array copy of the list is built on each access.
        /// </summary>
        protected override SilverContainerChildInfo[] ChildrenInfo => this.Children.ToArray();

        public void BeforeRead()
        {
            this.Children.Clear();
            this.ChildRead += this.OnChildRead;
        }

        private void OnChildRead( SilverTabChildInfo obj )
        {
            this.Children.Add( obj );
        }

        public void ReadComplete()
        {
            this.ChildRead -= this.OnChildRead;
        }

        #endregion

        IFormComponent[] IFormContainer.Children
        {
            get
            {
                // Only children that are IFormComponent appear here; any others stay in Children
                // but are skipped.
                return this.Children
                    .Select( x => x.Child )
                    .OfType<IFormComponent>()
                    .ToArray();
            }
        }

        #region Save / Read overrides

        protected override void SaveChildInfo(WriteStream stream, SilverContainerChildInfo child, string prefix)
        {
            base.SaveChildInfo(stream, child, prefix);

            // Child info of any other type gets only the base entries and no tab index.
            if (!(child is SilverTabChildInfo))
                return;

            // With a prefix p, the index is stored under "p_tabIndex", the key ReadChildInfo reads
            // back.
            stream.Add(prefix + "_tabIndex", (child as SilverTabChildInfo).TabIndex);
        }

        private event Action<SilverTabChildInfo> ChildRead;

        protected override void ReadChildInfo(ReadStream stream, object child, string prefix)
        {
            base.ReadChildInfo(stream, child, prefix);

            // The base entries are read either way; the child is only added to Children while
            // subscribed.
            if (this.ChildRead != null)
            {
                // Data without the key reads as 0, placing the child at tab index 0.
                var idx = stream.GetValue<int>(prefix + "_tabIndex", 0);
                this.ChildRead(new SilverTabChildInfo(child, idx));
            }
        }

        #endregion

        #region Properties (Pages, HeadersPlacement, DefaultTab)

        [WritableValue]
        [PropertyClassification( 1, "Default tab", new[] { "Layout" } )]
        [DefaultTabEditor]
        public string DefaultTab
        {
            // Falls back to the first non-blank page header when the stored name matches no
            // header, so a renamed or removed tab never stays selected. Null Pages yields no
            // default.
            get
            {
                var allTabNames = (this.Pages ?? new TabPageInformation[0])
                     .Select( p => p.Header )
                     .Where( h => !string.IsNullOrWhiteSpace( h ) )
                     .ToArray();

                // Example: headers "General", " " and "Details" with a stored "Old" give
                // "General"; with no non-blank headers the result is null.
                if( allTabNames.Contains( this.defaultTab ) )
                    return this.defaultTab;
                else
                    return allTabNames.FirstOrDefault();
            }
            set
            {
                // Compares with the stored name, not the getter's fallback, so assigning the shown
                // fallback while another name is stored still changes the field and raises the
                // notification.
                if (this.defaultTab == value)
                    return;

                this.defaultTab = value;
                OnPropertyChanged("DefaultTab");
            }
        }

        private TabPageInformation[] pages;

        [WritableValue]
        [PropertyClassification( 0, "Tabs", new[] { "Layout" } )]
        public TabPageInformation[] Pages
        {
            get { return this.pages; }
            set
            {
                // Raises a change notification on every assignment, even when the same array is
                // set again.
                this.pages = value;
                this.OnPropertyChanged("Pages");
            }
        }

        private TabHeadersPlacement headersPlacement = TabHeadersPlacement.Top;
        [WritableValue]
        [PropertyClassification( 10, "Headers Placement", new[] { "Layout" } )]
        public TabHeadersPlacement HeadersPlacement
        {
            get
            {
                return this.headersPlacement;
            }
            set
            {
                this.ChangeProperty( ref this.headersPlacement, value, new[] { "TabHeadersPlacement" } );
            }
        }

        #endregion
    }
}
