/*
 * Keeps child components at free left/top positions on a canvas, saves and reloads those
 * positions, and builds a print export layout from them. During a read, BeforeRead clears the list
 * and subscribes OnChildRead to the private ChildRead event. Each ReadChildInfo call then raises
 * that event, so the child is added to Children. ReadComplete unsubscribes. Export calls
 * FillChildrenForExporting to pair each form component with its rectangle, then turns every
 * printable child into a fixed-size element placed at its rounded position.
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
using System.Drawing;
using Decisions.Silverlight.UI.Forms;
using TorveNor.Design.Page.Layouts;
using TorveNor.Design.Page;

namespace Welnotec.Designers.Forms.Containers
{
    public class SilverCanvas : SilverContainerBase, IBeforeRead, IReadComplete, IFormContainer, IPrintExport
    {
        /// <summary>
        /// Holds one entry per child, each pairing the child object with its left and top offsets;
        /// it is filled only through OnChildRead while a read is in progress.
        /// </summary>
        private List<SilverCanvasChildInfo> children;

        public List<SilverCanvasChildInfo> Children
        {
            get => children;
            private set => children = value;
        }

        /// <summary>
        /// Returns a fresh array copy, so the base class sees a snapshot and cannot change this
        /// list through it.
        /// </summary>
        protected override SilverContainerChildInfo[] ChildrenInfo => this.Children.ToArray();

        public SilverCanvas()
        {
            Children = new List<SilverCanvasChildInfo>();
        }

        // Implement BeforeRead and ReadComplete method pattern to read children from design time file
        public void BeforeRead()
        {
            // Clearing first keeps children from an earlier read out of the new list; each
            // BeforeRead should be paired with one ReadComplete, because a second subscription
            // would add every child twice.
            Children.Clear();

            this.ChildRead += OnChildRead;
        }

        private void OnChildRead(SilverCanvasChildInfo obj)
        {
            Children.Add(obj);
        }

        public void ReadComplete()
        {
            // After this, ReadChildInfo still builds entries, but with no subscriber they are
            // dropped and Children stays as the read left it.
            this.ChildRead -= OnChildRead;
        }

        /// <summary>
        /// Exposes only the children that are IFormComponent; other child objects in the list are
        /// left out of the array.
        /// </summary>
        IFormComponent[] IFormContainer.Children
        {
            get
            {
                return this.Children.Select(x => x.Child).OfType<IFormComponent>().ToArray();
            }
        }

        public ExportElement Export(PrintExportContext context)
        {
            // Each tuple holds a component and its rectangle in canvas coordinates, taken from the
            // stored left/top and the component's own requested size.
            List<Tuple<IFormComponent, RectangleF>> forExport = new List<Tuple<IFormComponent, RectangleF>>();
            FillChildrenForExporting(forExport);

            List<ExportLayoutCanvasChild> exportChildren = new List<ExportLayoutCanvasChild>();
            ExportElement childExport;
            foreach (var child in forExport)
            {
                childExport = null;
                if (child.Item1 is IPrintExport)
                    childExport = (child.Item1 as IPrintExport).Export(context);

                // A child is skipped when it is not IPrintExport or when its Export returns null.
                if (childExport == null) //not printable child
                    continue;

                childExport.Width = new ExportDimension(ExportDimensionType.Fixed, child.Item2.Width);
                childExport.Height = new ExportDimension(ExportDimensionType.Fixed, child.Item2.Height);
                // The stored offsets are doubles and are rounded to whole units with Math.Round's
                // default to-even rule, so 10.5 becomes 10 and 11.5 becomes 12.
                exportChildren.Add(new ExportLayoutCanvasChild() { Content = childExport, Left = (int)Math.Round(child.Item2.Left), Top = (int)Math.Round(child.Item2.Top) });
            }

            ExportLayoutCanvas canvas = new ExportLayoutCanvas();
            canvas.Children = exportChildren.ToArray();
            // The canvas takes this container's own requested size, not the bounds of its
            // children.
            canvas.Width = new ExportDimension(ExportDimensionType.Fixed, this.RequestedWidth);
            canvas.Height = new ExportDimension(ExportDimensionType.Fixed, this.RequestedHeight);

            return canvas;
        }

        private void FillChildrenForExporting(List<Tuple<IFormComponent, RectangleF>> output)
        {
            foreach (var child in this.Children)
            {
                // Entries that are null, have a null child, or have a child that is not an
                // IFormComponent are left out.
                if (child == null || child.Child == null || !(child.Child is IFormComponent)) //not printable child
                    continue;

                output.Add(new Tuple<IFormComponent, RectangleF>(child.Child as IFormComponent, new RectangleF((float)child.Left, (float)child.Top, (float)(child.Child as IFormComponent).RequestedWidth, (float)(child.Child as IFormComponent).RequestedHeight)));
            }
        }

        #region CHILD_READ_SAVE
        protected override void SaveChildInfo(WriteStream stream, SilverContainerChildInfo child, string prefix)
        {
            base.SaveChildInfo(stream, child, prefix);
            SilverCanvasChildInfo canvasChild = child as SilverCanvasChildInfo;
            if (canvasChild == null)
                return;

            // The keys are built from the prefix, so the prefix "c0" stores "c0_left" and
            // "c0_top"; ReadChildInfo must use the same key format.
            stream.Add(string.Format("{0}_left", prefix), canvasChild.Left);
            stream.Add(string.Format("{0}_top", prefix), canvasChild.Top);
        }

        /// <summary>
        /// Has a subscriber only between BeforeRead and ReadComplete, and that subscriber is what
        /// adds read children to Children.
        /// </summary>
        private event Action<SilverCanvasChildInfo> ChildRead;

        protected override void ReadChildInfo(ReadStream stream, object child, string prefix)
        {
            base.ReadChildInfo(stream, child, prefix);
            // Both offsets are read on every call, even when nothing is subscribed to ChildRead.
            double left = stream.GetValue<double>(string.Format("{0}_left", prefix));
            double top = stream.GetValue<double>(string.Format("{0}_top", prefix));
            SilverCanvasChildInfo canvasChild = new SilverCanvasChildInfo(child, left, top);

            if (ChildRead != null)
                ChildRead(canvasChild);
        }
        #endregion
    }
}
