/*
 * Records a child object held by a container together with its runtime type. SilverCanvasChildInfo
 * adds the child's left and top position on a canvas.
 */
using System;
using System.Windows;

namespace Welnotec.Designers.Forms.Containers
{
    public abstract class SilverContainerChildInfo
    {
        public SilverContainerChildInfo(object child)
        {
            Child = child;
            // A null child gives a null ChildType. ChildType is captured only here and does not
            // follow later changes to Child.
            ChildType = child == null ? null : child.GetType();
        }
        public Type ChildType { get; set; }
        public object Child { get; set; }
    }

    public sealed class SilverCanvasChildInfo : SilverContainerChildInfo
    {
        public double Left { get; private set; }
        public double Top { get; private set; }

        public SilverCanvasChildInfo(object child, double left, double top) : base(child)
        {
            Left = left;
            Top = top;
        }
    }
}
