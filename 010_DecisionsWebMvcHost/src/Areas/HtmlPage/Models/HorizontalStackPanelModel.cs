/*
 * Turns a horizontal stack container into a list of cell descriptions for rendering. The
 * constructor takes the container's requested size and passes it to Initialize. Initialize asks
 * the shared StackPanel layout routine to split the width among the children. It then records one
 * StackCellInfo per child, with its width, margins and position flags, and every cell gets the
 * container's full height. StackCellInfo is declared here and is also filled by the vertical stack
 * model.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Decisions.Silverlight.UI.Forms;
using Welnotec.Designers.Forms.Containers;
using Welnotec.Designers.Forms.Containers.Internals;
using Welnotec.Designers.Forms.Primitives;

namespace Decisions.Web.Mvc.Host.Areas.HtmlPage.Models
{
    public class HorizontalStackPanelModel
    {
        /// <summary>
        /// Position of the whole stack inside its parent. Initialize uses it to derive each cell's
        /// position flags.
        /// </summary>
        private SilverFormComponentPosition position;
        private SilverHorizontalStack SilverHorizontalStack { get; set; }
    
        public double ContainerWidth { get; set; }
        public double ContainerHeight { get; set; }

        /// <summary>
        /// Filled once by the constructor. It stays empty if the stack passed in is null.
        /// </summary>
        public List<StackCellInfo> stackCellInfos = new List<StackCellInfo>();
    
        /// <summary>
        /// With a null stack, ContainerWidth and ContainerHeight stay 0 and no cells are built.
        /// </summary>
        public HorizontalStackPanelModel(SilverHorizontalStack silverHorizontalStack, SilverFormComponentPosition position)
        {
            this.position = position;
            if (silverHorizontalStack != null)
            {
                ContainerWidth = silverHorizontalStack.RequestedWidth;
                ContainerHeight = silverHorizontalStack.RequestedHeight;
                SilverHorizontalStack = silverHorizontalStack;                        
                Initialize(new Size { Height = ContainerHeight, Width = ContainerWidth });
            }
        }

        private void Initialize(Size finalSize)
        {
            var siblingElements = SilverHorizontalStack.Children.Select(c => c.GetHorizontalCalcElement(LayoutElementType.StackComputing)).ToList();
            double width = finalSize.Width;
            // The width is passed by ref, so the routine may write back to it. Nothing reads that
            // value later: the overflow check uses finalSize.Width.
            var computeStackLayout = new StackPanel().ComputeRequiredSize(ref width, siblingElements, SilverHorizontalStack.FillMode);

            for (int i = 0; i < computeStackLayout.Count; i++)
            {
                var margin = new Margin();
                margin.Top = SilverHorizontalStack.OuterMargin;
                margin.Bottom = SilverHorizontalStack.OuterMargin;
                // Outer edges get OuterMargin, and each inner edge gets half of InnerMargin, so
                // neighbouring cells are InnerMargin apart. For example, with OuterMargin 10,
                // InnerMargin 8 and three children, the Left/Right margins are 10/4, 4/4 and 4/10.
                // A single child gets 10 on both sides.
                margin.Left = (i == 0) ? SilverHorizontalStack.OuterMargin : SilverHorizontalStack.InnerMargin / 2;
                margin.Right = (i == computeStackLayout.Count - 1) ? SilverHorizontalStack.OuterMargin : SilverHorizontalStack.InnerMargin / 2;
                // Keeps only the parent's vertical flags (Top, Middle, Bottom). The horizontal
                // flags come from GetHorizontalChildPosition, based on whether the cell is first
                // or last.
                var stackCellInfoPosition = position & (SilverFormComponentPosition.Top | SilverFormComponentPosition.Middle | SilverFormComponentPosition.Bottom);
                var childPosition = position.GetHorizontalChildPosition((i == 0), (i == (computeStackLayout.Count - 1)));
                SilverFormComponentPosition desiredSilverFormComponentPosition = stackCellInfoPosition | childPosition;
                
                // A horizontal stack is one row, so RowIndex is always 0 and ColIndex is the
                // child's order.
                stackCellInfos.Add(new StackCellInfo
                {
                    HasChild = true,
                    Child = computeStackLayout[i].StackChild,
                    ColIndex = i,
                    Height = finalSize.Height,
                    Width = computeStackLayout[i].FinalSize,
                    DesireSize = computeStackLayout[i].DesiredSize,
                    RowIndex = 0,
                    margin = margin,
                    Position = desiredSilverFormComponentPosition
                });
            }

            // If the computed widths add up to more than the container width, every cell's height
            // drops by 17. For example, widths 200 and 150 in a 300-wide container turn a height
            // of 400 into 383.
            if (stackCellInfos.Sum(c => c.Width) > finalSize.Width)
            {
                foreach (var item in stackCellInfos)
                {
                    item.Height = item.Height - 17; //Using when using bootstrap on table and rows ,compensating;
                }
            }
        }
    }

    /// <summary>
    /// Mutable description of one stack cell, built by both stack models. The two models set the
    /// same members. The size along the stack comes from the layout result, and the cross size
    /// comes from the container.
    /// </summary>
    public class StackCellInfo
    {
        public SilverStackChildInfo Child;
       
        public double MaxHeight { get; set; }
        public double MaxWidth { get; set; }
        public double MinHeight { get; set; }
        public double MinWidth { get; set; }
        public double Height { get; set; }
        public double DesireSize { get; set; }
        public double Width { get; set; }

        public int RowIndex { get; set; }
        public int ColIndex { get; set; }
        public Margin margin;
        public bool HasChild { get; set; }
        public SilverFormComponentPosition Position;
    }
}
