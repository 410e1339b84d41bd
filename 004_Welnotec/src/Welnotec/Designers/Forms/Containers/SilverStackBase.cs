/*
 * Abstract base for containers that stack their children in order, with a fill mode and inner and
 * outer margins as editable layout properties. Each child is kept only as a reference, with no
 * position, so the order of the Children list is the order in which the children were read.
 * Reading uses BeforeRead to clear the list and subscribe to the private ChildRead event.
 * ReadChildInfo then wraps each child and raises the event, and ReadComplete unsubscribes. Saving
 * adds nothing beyond what the base container writes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TorveNor;
using TorveNor.Data;
using TorveNor.Data.DataTypes;
using TorveNor.Design;
using TorveNor.Design.Properties;
using TorveNor.Design.ConfigurationStorage.Attributes;
using TorveNor.ServiceLayer;
using TorveNor.Design.ConfigurationStorage;
using Decisions.Silverlight.UI.Forms;
using Decisions.Silverlight.UI.Forms.GeneralTypes;

namespace Welnotec.Designers.Forms.Containers
{
    public abstract class SilverStackBase : SilverContainerBase, IBeforeRead, IReadComplete, IFormContainer
    {
        /// <summary>
        /// Backing value for FillMode; the setter raises a change only when the mode actually
        /// differs.
        /// </summary>
        private SilverStackFillMode fillMode;
        private List<SilverStackChildInfo> children;
        private double innerMargin;
        private double outerMargin;

        [WritableValue]
        [PropertyClassification(0, "Children size mode", new string[] { "Layout" })]
        public SilverStackFillMode FillMode
        {
            get
            {
                return fillMode;
            }
            set
            {
                if (fillMode == value)
                {
                    return;
                }

                fillMode = value;
                OnPropertyChanged("FillMode");
            }
        }

        /// <summary>
        /// The list order is the stacking order; it is filled only through OnChildRead while a read
        /// is in progress.
        /// </summary>
        public List<SilverStackChildInfo> Children
        {
            get => children;
            private set => children = value;
        }

        /// <summary>
        /// Hands the base class a new array copy on each access, not the live list.
        /// </summary>
        protected override SilverContainerChildInfo[] ChildrenInfo => this.Children.ToArray();

        [WritableValue]
        [PropertyClassification(0, "Inner Margin", new string[] { "Margins" })]
        public double InnerMargin
        {
            get
            {
                return this.innerMargin;
            }
            set
            {
                // An exact equality test skips the notification when the same margin is assigned
                // again.
                if (this.innerMargin == value)
                {
                    return;
                }

                this.innerMargin = value;
                this.OnPropertyChanged("InnerMargin");
            }
        }

        [PropertyClassification(1, "Outer Margin", new string[] { "Margins" })]
        [WritableValue]
        public double OuterMargin
        {
            get
            {
                return this.outerMargin;
            }
            set
            {
                if (this.outerMargin == value)
                {
                    return;
                }

                this.outerMargin = value;
                this.OnPropertyChanged("OuterMargin");
            }
        }

        public SilverStackBase()
        {
            Children = new List<SilverStackChildInfo>();
        }

        // Implement BeforeRead and ReadComplete method pattern to read children from design time file
        public void BeforeRead()
        {
            // Clears children from any earlier read; an unpaired second BeforeRead would subscribe
            // twice and add each child twice.
            Children.Clear();

            this.ChildRead += OnChildRead;
        }

        private void OnChildRead(SilverStackChildInfo obj)
        {
            Children.Add(obj);
        }

        public void ReadComplete()
        {
            this.ChildRead -= OnChildRead;
        }

        /// <summary>
        /// Only children that implement IFormComponent appear in this view, in stacking order.
        /// </summary>
        IFormComponent[] IFormContainer.Children
        {
            get
            {
                return this.Children.Select(x => x.Child).OfType<IFormComponent>().ToArray();
            }
        }

        #region CHILDREN_READ_SAVE
        protected override void SaveChildInfo(WriteStream stream, SilverContainerChildInfo child, string prefix)
        {
            // No extra keys are written, since a stack child carries nothing but its place in the
            // list.
            base.SaveChildInfo(stream, child, prefix);
        }

        /// <summary>
        /// Has a subscriber only between BeforeRead and ReadComplete; raising it is what appends a
        /// child.
        /// </summary>
        private event Action<SilverStackChildInfo> ChildRead;

        protected override void ReadChildInfo(ReadStream stream, object child, string prefix)
        {
            base.ReadChildInfo(stream, child, prefix);
            // Outside the read window the wrapper is never created, so the child is not added to
            // Children.
            if (ChildRead != null)
                ChildRead(new SilverStackChildInfo(child));
        }
        #endregion
    }
}
