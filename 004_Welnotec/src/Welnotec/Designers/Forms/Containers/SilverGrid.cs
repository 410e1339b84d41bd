/*
 * Arranges child components in a grid of typed rows and columns, with cell position and span
 * stored per child, and exports that arrangement as a row-by-row print layout. Reading uses the
 * same pattern as the other containers: BeforeRead clears Children and subscribes to the private
 * ChildRead event, ReadChildInfo raises it once per child, and ReadComplete unsubscribes. Export
 * sorts the children by row and then column and scales the non-fixed row and column sizes to
 * percentages. It then walks the sorted children through an occupancy matrix to add empty cells
 * wherever no child or earlier span covers a slot.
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
using Welnotec.Designers.Forms.Containers.Internals;
using Decisions.Silverlight.UI.Forms;
using System.Xml.Serialization;
using TorveNor.Design.Page.Layouts;
using TorveNor.Design.Page;

namespace Welnotec.Designers.Forms.Containers
{
    public class SilverGrid : SilverContainerBase, IBeforeRead, IReadComplete, IFormContainer, IPrintExport
    {
        private SilverGridColumn[] columns;
        private SilverGridRow[] rows;
        private List<SilverGridChildInfo> children;
        private double innerMargin;
        private double outerMargin;

        /// <summary>
        /// Column definitions: a Fixed column keeps its size as an absolute width, and any other
        /// layout type is treated as a relative weight when the grid is exported.
        /// </summary>
        [PropertyClassification(0, "Columns", new string[] { "Layout" })]
        [WritableValue]
        public SilverGridColumn[] Columns
        {
            get
            {
                this.BeforeGetColumns();
                return this.columns;
            }
            set
            {
                // ShouldSetColumns returns true for every value, so the setter stores the value
                // and raises the change notification even when the same array is assigned again.
                if (!this.ShouldSetColumns(value))
                {
                    return;
                }
                this.SetColumns(value);
                this.OnPropertyChanged("Columns");
            }
        }

        private void SetColumns(SilverGridColumn[] value)
        {
            this.columns = value;
        }

        private bool ShouldSetColumns(SilverGridColumn[] value)
        {
            return true;
        }

        private void BeforeGetColumns()
        {
        }

        [PropertyClassification(1, "Rows", new string[] { "Layout" })]
        [WritableValue]
        public SilverGridRow[] Rows
        {
            get
            {
                this.BeforeGetRows();
                return this.rows;
            }
            set
            {
                // Like Columns, this setter always stores the value and notifies, because
                // ShoulSetRows returns true.
                if (!this.ShoulSetRows(value))
                {
                    return;
                }
                this.SetRows(value);
                this.OnPropertyChanged("Rows");
            }
        }

        private void SetRows(SilverGridRow[] value)
        {
            this.rows = value;
        }

        private bool ShoulSetRows(SilverGridRow[] value)
        {
            return true;
        }

        private void BeforeGetRows()
        {
        }

        public List<SilverGridChildInfo> Children
        {
            get => children;
            private set => children = value;
        }

        /// <summary>
        /// Returns a new array on each access, so the base class works with a snapshot of the child
        /// list.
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
                // An exact double comparison decides whether to notify, so only a real change
                // raises InnerMargin.
                if (this.innerMargin == value)
                {
                    return;
                }

                this.innerMargin = value;
                this.OnPropertyChanged("InnerMargin");
            }
        }

        [WritableValue]
        [PropertyClassification(1, "Outer Margin", new string[] { "Margins" })]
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

        public SilverGrid()
        {
            Children = new List<SilverGridChildInfo>();
        }

        // Implement BeforeRead and ReadComplete method pattern to read children from design time file
        public void BeforeRead()
        {
            // Removes children from any earlier read before the event starts adding new ones.
            Children.Clear();

            this.ChildRead += OnChildRead;
        }

        private void OnChildRead(SilverGridChildInfo obj)
        {
            Children.Add(obj);
        }

        public void ReadComplete()
        {
            this.ChildRead -= OnChildRead;
        }

        /// <summary>
        /// Filters to IFormComponent children, so child objects of other types do not appear in
        /// this view.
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
            IEnumerable<ExportLayoutGridColumn> columns = null;
            ExportDimension[] rowsheights = null;
            var comparer = new ChildComparer();
            // Sorting by row and then column is required, because the loop below builds each row
            // left to right and closes a row as soon as a child from a later row appears.
            IEnumerable<SilverGridChildInfo> children = this.Children.OrderBy(c => c, comparer).ToArray();

            // Non-fixed sizes become shares of their sum: with columns Fixed 100, 1 and 3, the sum
            // is 4, so the exported widths are 100 fixed, 25 percent and 75 percent. The division
            // runs only for non-fixed entries, so a zero sum when every column is fixed is never
            // used.
            var totalPercent = this.Columns.Where(c => c.LayoutType != LayoutElementType.Fixed).Sum(c => c.RequestedSize);
            columns = this.Columns.Select(c => new ExportLayoutGridColumn
            {
                RequestedWidth = new ExportDimension((c.LayoutType == LayoutElementType.Fixed ? ExportDimensionType.Fixed : ExportDimensionType.Percentage),
                c.LayoutType == LayoutElementType.Fixed ? c.RequestedSize : ((c.RequestedSize * 100) / totalPercent))
            }).ToArray();

            // Row heights are scaled the same way, using only the non-fixed rows for the sum.
            totalPercent = this.Rows.Where(r => r.LayoutType != LayoutElementType.Fixed).Sum(r => r.RequestedSize);
            rowsheights = this.Rows.Select(r => new ExportDimension((r.LayoutType == LayoutElementType.Fixed ? ExportDimensionType.Fixed : ExportDimensionType.Percentage),
                r.LayoutType == LayoutElementType.Fixed ? r.RequestedSize : ((r.RequestedSize * 100) / totalPercent))).ToArray();

            // Indexed as [column, row], with true marking a slot already covered by a child or by
            // one of its spans. Empty filler cells are added only where a slot is still false.
            bool[,] matrix = new bool[this.Columns.Length, this.Rows.Length];
            for (int i = 0; i < matrix.GetLength(0); i++)
            {
                for (int j = 0; j < matrix.GetLength(1); j++)
                    matrix[i, j] = false;
            }

            List<ExportLayoutGridRow> rows = new List<ExportLayoutGridRow>();
            List<ExportLayoutGridCell> row = new List<ExportLayoutGridCell>();

            //creating all the row by row.
            int currRow = 0;
            int lastCol = 0;
            foreach (var child in children)
            {
                // Marks every slot the child spans, clipped to the defined grid. Later rows then
                // skip slots that a row span from above already fills.
                for (int i = child.Column; i <= (child.Column + child.ColumnSpan - 1) && i < matrix.GetLength(0); i++)
                    for (int j = child.Row; j <= (child.Row + child.RowSpan - 1) && j < matrix.GetLength(1); j++)
                        matrix[i, j] = true;

                //if child is on another row, iterate over all columns from lastCol.
                //if cells are not present (false), add "empty" cell.
                if (child.Row != currRow)
                {
                    // Closing the current row: every column from lastCol to the end that is still
                    // free gets an empty one-by-one cell. When currRow is past the defined rows, a
                    // filler cell is added for each column.
                    for (int i = lastCol; i < matrix.GetLength(0); i++)
                        if (currRow >= matrix.GetLength(1) || !matrix[i, currRow])
                            row.Add(new ExportLayoutGridCell() { ColumnSpan = 1, RowSpan = 1, Content = new ExportText() { Id = Guid.NewGuid().ToString(), Text = "" } });

                    // A row index beyond the defined Rows gets a null height, which leaves its
                    // height unset.
                    rows.Add(new ExportLayoutGridRow() { RequestedHeight = rowsheights == null || rowsheights.Length <= currRow ? null : rowsheights[currRow], Cells = row.ToArray() });
                    row = new List<ExportLayoutGridCell>();
                    currRow++;
                    //if there are lots of empty rows in between just add empty cells
                    for (; child.Row > currRow; currRow++)
                    {
                        // Rows with no child of their own get filler cells only in columns not
                        // covered by a span from an earlier row.
                        for (int i = 0; i < matrix.GetLength(0); i++)
                            if (currRow >= matrix.GetLength(1) || !matrix[i, currRow])
                                row.Add(new ExportLayoutGridCell() { ColumnSpan = 1, RowSpan = 1, Content = new ExportText() { Id = Guid.NewGuid().ToString(), Text = "" } });

                        rows.Add(new ExportLayoutGridRow() { RequestedHeight = rowsheights == null || rowsheights.Length <= currRow ? null : rowsheights[currRow], Cells = row.ToArray() });
                        row = new List<ExportLayoutGridCell>();
                    }
                    // The loop above leaves currRow equal to this child's row, so the scan of the
                    // new row starts again from column 0.
                    lastCol = 0;
                }

                //if child is not right after lastCol, add an empty cell
                for (int i = lastCol; (i < child.Column) && (i < matrix.GetLength(0)); i++)
                    if (currRow >= matrix.GetLength(1) || !matrix[i, currRow])
                        row.Add(new ExportLayoutGridCell() { ColumnSpan = 1, RowSpan = 1, Content = new ExportText() { Id = Guid.NewGuid().ToString(), Text = "" } });

                //export child
                var childElement = new ExportLayoutGridCell() { ColumnSpan = child.ColumnSpan, RowSpan = child.RowSpan };
                // Content comes from the child's own export when it implements IPrintExport;
                // otherwise it stays null and the placeholder below is used.
                if (child.Child is IPrintExport)
                    childElement.Content = (child.Child as IPrintExport).Export(context);
                if (childElement.Content == null) //not printable child
                {
                    // The placeholder keeps the cell at the child's size when the child is an
                    // IFormComponent; otherwise it uses the 42 by 42 default. Example with 3
                    // columns: child A at row 0 column 1 gets one filler cell before it. Child B
                    // at row 1 column 0, spanning 2 columns, first closes row 0 with a filler cell
                    // in column 2, so row 0 has 3 cells and row 1 has only B.
                    double width = 42, height = 42;
                    if (child.Child is IFormComponent)
                    {
                        width = (child.Child as IFormComponent).RequestedWidth;
                        height = (child.Child as IFormComponent).RequestedHeight;
                    }
                    childElement.Content = new ExportText() { Text = string.Empty, Width = new ExportDimension(ExportDimensionType.Fixed, width), Height = new ExportDimension(ExportDimensionType.Fixed, height) };
                }

                row.Add(childElement);
                // lastCol is set to the first column after this child's span, where the next gap
                // check starts.
                lastCol = child.Column + child.ColumnSpan;
            }
            // The last open row is always added, so a grid with no children still exports one
            // empty row 0. Columns after the last child in this row get no filler cells.
            rows.Add(new ExportLayoutGridRow() { RequestedHeight = rowsheights == null || rowsheights.Length <= currRow ? null : rowsheights[currRow], Cells = row.ToArray() });

            //adding remaining empty rows
            while (this.Rows.Length - 1 > currRow)
            {
                currRow++;
                // Defined rows after the last child's row are added with no cells; with 4 rows and
                // the last child in row 1, rows 2 and 3 are appended here.
                rows.Add(new ExportLayoutGridRow() { RequestedHeight = rowsheights == null || rowsheights.Length <= currRow ? null : rowsheights[currRow], Cells = new ExportLayoutGridCell[0] });
            }

            return new ExportLayoutGrid() { Rows = rows.ToArray(), Columns = columns.ToArray() };
        }

        #region CHILDREN_READ_SAVE
        protected override void SaveChildInfo(WriteStream stream, SilverContainerChildInfo child, string prefix)
        {
            base.SaveChildInfo(stream, child, prefix);
            SilverGridChildInfo gridChild = child as SilverGridChildInfo;
            if (gridChild != null)
            {
                // Writes position and span under keys built from the prefix ("p_column",
                // "p_column_span", "p_row", "p_row_span" for the prefix "p"), matching what
                // ReadChildInfo reads.
                stream.Add(string.Format("{0}_column", prefix), gridChild.Column);
                stream.Add(string.Format("{0}_column_span", prefix), gridChild.ColumnSpan);
                stream.Add(string.Format("{0}_row", prefix), gridChild.Row);
                stream.Add(string.Format("{0}_row_span", prefix), gridChild.RowSpan);
            }
        }

        private event Action<SilverGridChildInfo> ChildRead;

        protected override void ReadChildInfo(ReadStream stream, object child, string prefix)
        {
            base.ReadChildInfo(stream, child, prefix);
            // The grid values are read only while something is subscribed, so a read outside the
            // BeforeRead/ReadComplete window skips them.
            if (ChildRead != null)
            {
                int column = stream.GetValue<int>(string.Format("{0}_column", prefix));
                int columnSpan = stream.GetValue<int>(string.Format("{0}_column_span", prefix));
                int row = stream.GetValue<int>(string.Format("{0}_row", prefix));
                int rowSpan = stream.GetValue<int>(string.Format("{0}_row_span", prefix));

                ChildRead(new SilverGridChildInfo(child, column, columnSpan, row, rowSpan));
            }
        }

        /// <summary>
        /// Orders children by row first and by column within the same row; Export depends on this
        /// order to build rows in sequence.
        /// </summary>
        private class ChildComparer : Comparer<SilverGridChildInfo>
        {
            public override int Compare(SilverGridChildInfo x, SilverGridChildInfo y)
            {
                int rowx = x.Row;
                int rowy = y.Row;
                if (rowx == rowy)
                {
                    int colx = x.Column;
                    int coly = y.Column;
                    return colx.CompareTo(coly);
                }

                return rowx.CompareTo(rowy);
            }
        }
        #endregion
    }
}
