/*
 * Works like the horizontal stack model, but along the vertical axis. StackPanel splits the
 * container's height among the children. Each child becomes a StackCellInfo with its computed
 * height and the full container width. A null stack leaves the sizes at 0 and the cell list empty.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Decisions.Silverlight.UI.Forms;
using Welnotec.Designers.Forms.Containers;
using Welnotec.Designers.Forms.Containers.Internals;
using Welnotec.Designers.Forms.Primitives;
using Size = System.Windows.Size;

namespace Decisions.Web.Mvc.Host.Areas.HtmlPage.Models
{
    public class VerticalStackPanelModel
    {
        private SilverFormComponentPosition position;
        private SilverVerticalStack SilverVerticalStack { get; set; }

        public double ContainerWidth { get; set; }
        public double ContainerHeight { get; set; }

        public List<StackCellInfo> stackCellInfos = new List<StackCellInfo>();

        public VerticalStackPanelModel(SilverVerticalStack silverVerticalStack, SilverFormComponentPosition position)
        {
            this.position = position;
            if (silverVerticalStack != null)
            {
                ContainerWidth = silverVerticalStack.RequestedWidth;
                ContainerHeight = silverVerticalStack.RequestedHeight;
                SilverVerticalStack = silverVerticalStack;
                Initialize(new Size { Height = ContainerHeight, Width = ContainerWidth });
            }
        }

        private void Initialize(Size finalSize)
        {
            var siblingElements = SilverVerticalStack.Children.Select(c => c.GetVerticalCalcElement(LayoutElementType.StackComputing)).ToList();
            double height = finalSize.Height;
            // The height is passed by ref, but the value written back is never read. The overflow
            // check below compares against finalSize.Height.
            var computeStackLayout = new StackPanel().ComputeRequiredSize(ref height, siblingElements, SilverVerticalStack.FillMode);


            for (int i = 0; i < computeStackLayout.Count; i++)
            {
                var margin = new Margin();
                margin.Left = SilverVerticalStack.OuterMargin;
                margin.Right = SilverVerticalStack.OuterMargin;
                // Top and bottom edges get OuterMargin, and the gaps between cells get half of
                // InnerMargin each. For example, with OuterMargin 6, InnerMargin 10 and two
                // children, the Top/Bottom margins are 6/5 and 5/6. Left and right are always
                // OuterMargin.
                margin.Top = (i == 0) ? SilverVerticalStack.OuterMargin : SilverVerticalStack.InnerMargin / 2;
                margin.Bottom = (i == computeStackLayout.Count - 1) ? SilverVerticalStack.OuterMargin : SilverVerticalStack.InnerMargin / 2;

                // Keeps only the parent's horizontal flags (Left, Center, Right).
                // GetVerticalChildPosition adds the vertical flags, based on whether the cell is
                // first or last.
                var stackCellInfoPosition = position & (SilverFormComponentPosition.Left | SilverFormComponentPosition.Center | SilverFormComponentPosition.Right);
                var childPosition = position.GetVerticalChildPosition((i == 0), (i == (computeStackLayout.Count - 1))) ;
                SilverFormComponentPosition desiredSilverFormComponentPosition =  stackCellInfoPosition | childPosition;
                
                // Both RowIndex and ColIndex are set to the child's index i, unlike the horizontal
                // model, where RowIndex is fixed at 0.
                stackCellInfos.Add(new StackCellInfo
                {
                    HasChild = true,
                    Child = computeStackLayout[i].StackChild,
                    ColIndex = i,
                    Width = finalSize.Width,
                    Height = computeStackLayout[i].FinalSize,
                    DesireSize = computeStackLayout[i].DesiredSize,
                    RowIndex = i,
                    margin = margin,
                    Position = desiredSilverFormComponentPosition
                });
            }

            // Total cell height is compared with the container height. When it is larger, every
            // cell's width drops by 17. For example, heights 250 and 100 in a 300-high container
            // turn a width of 500 into 483.
            if (stackCellInfos.Sum(c => c.Height) > finalSize.Height)
            {
                foreach (var item in stackCellInfos)
                {
                    item.Width = item.Width - 17; //Using when using bootstrap on table and rows ,compensating;
                }
            }    
        }
    }
}
