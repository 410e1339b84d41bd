/*
 * Records where a child sits in a grid: its column and row and how many of each it spans. The
 * values are fixed once constructed and the child itself is passed to the base.
 */
using TorveNor;
using TorveNor.Design.ConfigurationStorage.Attributes;
using TorveNor.Design.ConfigurationStorage.Serializers;
using TorveNor.Design.Properties;

namespace Welnotec.Designers.Forms.Containers
{
    public sealed class SilverGridChildInfo : SilverContainerChildInfo
    {
        public int Column { get; private set; }
        public int ColumnSpan { get; private set; }
        public int Row { get; private set; }
        public int RowSpan { get; private set; }

        public SilverGridChildInfo(object child, int column, int columnSpan, int row, int rowSpan) : base(child)
        {
            Column = column;
            ColumnSpan = columnSpan;
            Row = row;
            RowSpan = rowSpan;
        }
    }
}
