/*
 * Turns a SilverGrid into flat layout data: a final width per column, one GridViewRowInfo per row
 * and one GridViewCellInfo per emitted cell. The constructor runs the whole pipeline once. Measure
 * builds LayoutElement lists for columns and rows, raises row heights to fit child minimum heights
 * through CompareRowChildSize, and sizes both against the container with
 * LayoutCalculation.DoSizeCalc or fallbacks. Initialize then walks the sorted grid children to
 * emit cells with spans, margins and edge positions. The public lists are the output, and nothing
 * recomputes them if ContainerWidth or ContainerHeight changes later.
 */
using Decisions.Silverlight.UI.Forms;
using Welnotec.Designers.Forms.Containers;
using Welnotec.Designers.Forms.Containers.Internals;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace Decisions.Web.Mvc.Host.Areas.HtmlPage.Models
{
    public class GridViewModel
    {
        private SilverFormComponentPosition position;
        private SilverGrid silverGrid;
        private int columnCount;
        private int rowCount;
        private double containerWidth;
        private double containerHeight;

        private SilverGrid SilverGrid
        {
            get
            {
                return this.silverGrid;
            }
            set
            {
                this.silverGrid = value;
            }
        }

        /// <summary>
        /// Per-child size tuples supplied by the caller. Only Item2 (matched against a row index),
        /// Item5 (treated as a minimum height) and Item6 (compared with the row maximum) are read
        /// here. The constructor replaces this empty list with its argument, which may be null.
        /// </summary>
        private List<Tuple<int, int, double, double, double, double>> childSize = new List<Tuple<int, int, double, double, double, double>>();
        /// <summary>
        /// Filled by Initialize in row-major order, with one entry for each item of a sorted row
        /// that is not the "taken" marker. The list stays empty when the grid passed in was null.
        /// </summary>
        public List<GridViewCellInfo> gridViewCellInfos = new List<GridViewCellInfo>();
        /// <summary>
        /// One entry per row produced by SortGridChildren, added after that row's cells.
        /// </summary>
        public List<GridViewRowInfo> gridViewRowInfos = new List<GridViewRowInfo>();
        /// <summary>
        /// Final column widths in column order, taken from the sized column LayoutElements.
        /// </summary>
        public List<double> gridColumnWidth = new List<double>();

        /// <summary>
        /// position is stored before the null check, so with a null grid the model still carries
        /// it, but all output lists stay empty and both container sizes stay 0. Measure must run
        /// after ContainerWidth, ContainerHeight and childSize are set, because it reads all three.
        /// </summary>
        public GridViewModel(SilverGrid silverGrid, List<Tuple<int, int, double, double, double, double>> childSize, SilverFormComponentPosition position)
        {
            this.position = position;

            if (silverGrid == null) return;

            this.SilverGrid = silverGrid;
            ContainerWidth = silverGrid.RequestedWidth;
            ContainerHeight = silverGrid.RequestedHeight;
            this.childSize = childSize;
            this.Measure();
        }

        #region Properties

        private int ColumnCount
        {
            get
            {
                return this.columnCount;
            }
            set
            {
                this.columnCount = value;
            }
        }
        private int RowCount
        {
            get
            {
                return this.rowCount;
            }
            set
            {
                this.rowCount = value;
            }
        }
        public double ContainerWidth
        {
            get
            {
                return this.containerWidth;
            }
            set
            {
                this.containerWidth = value;
            }
        }
        public double ContainerHeight
        {
            get
            {
                return this.containerHeight;
            }
            set
            {
                this.containerHeight = value;
            }
        }
        #endregion

        /// <summary>
        /// Expects rows and cols already sized, with FinalSize set, by Measure. In the sorted
        /// result, the string "taken" only advances the column index and emits no cell. A
        /// SilverGridChildInfo yields a cell holding that child with its spans, margins and
        /// position. Any other item yields an empty 1x1 cell.
        /// </summary>
        private void Initialize(List<LayoutElement> rows, List<LayoutElement> cols)
        {
            ColumnCount = cols.Count;
            RowCount = rows.Count;

            foreach (var col in cols)
                gridColumnWidth.Add(col.FinalSize);

            int rowIndex = 0;
            var result = Utilities.HtmlHelperExtensions.SortGridChildren(null, SilverGrid.Children, SilverGrid.Columns.Length, SilverGrid.Rows.Length);

            foreach (var rowItems in result)
            {
                // The row index is clamped into the grid's row range, so extra rows in the sorted
                // result reuse the last row's layout. With 3 rows, index 4 maps to Rows[2]. The
                // match is by Id string against the elements built in Measure.
                var layoutRow = rows.Where(r => r.Id == SilverGrid.Rows[Math.Max(0, Math.Min(SilverGrid.Rows.Length - 1, rowIndex))].Id.ToString()).FirstOrDefault();

                GridViewRowInfo rowInfo = new GridViewRowInfo();
                // Every row spans the full container width; only its height values come from the
                // sized row element.
                rowInfo.MinWidth = rowInfo.MaxWidth = rowInfo.Width = ContainerWidth;

                rowInfo.Height = layoutRow.FinalSize;
                rowInfo.MaxHeight = layoutRow.MaxSize;
                rowInfo.MinHeight = layoutRow.MinSize;

                // Layout types other than the three listed leave LayoutType at its default.
                switch (layoutRow.Type)
                {
                    case LayoutElementType.Fixed:
                        rowInfo.LayoutType = LayoutElementType.Fixed;
                        break;
                    case LayoutElementType.Fill:
                        rowInfo.LayoutType = LayoutElementType.Fill;
                        break;
                    case LayoutElementType.Auto:
                        rowInfo.LayoutType = LayoutElementType.Auto;
                        break;
                }

                int columnIndex = 0;
                string lastEntry = string.Empty;
                foreach (var item in rowItems)
                {
                    var takenStr = item as string;
                    if (!string.IsNullOrEmpty(takenStr))
                    {
                        // A "taken" marker still occupies a column slot. The index must advance so
                        // later items stay aligned with their columns.
                        if (takenStr == "taken")
                        {
                            columnIndex++;
                            continue;
                        }
                    }
                    // Unlike the row lookup, this indexes Columns with columnIndex directly,
                    // without clamping.
                    var layoutCol = cols.Where(c => c.Id == SilverGrid.Columns[columnIndex].Id.ToString()).FirstOrDefault();
                    var cellInfo = new GridViewCellInfo();
                    cellInfo.RowIndex = rowIndex;
                    cellInfo.ColIndex = columnIndex;
                    cellInfo.Width = layoutCol.FinalSize;
                    cellInfo.MaxWidth = layoutCol.MaxSize;
                    cellInfo.MinWidth = layoutCol.MinSize;
                    var child = item as SilverGridChildInfo;
                    if (child != null)
                    {
                        cellInfo.HasChild = true;
                        cellInfo.Child = child;
                        cellInfo.RowSpan = child.RowSpan;
                        cellInfo.ColSpan = child.ColumnSpan;
                        int left = child.Column;
                        int top = child.Row;
                        int right = left + child.ColumnSpan - 1;
                        int bottom = top + child.RowSpan - 1;

                        // Edges on the grid border get OuterMargin, and inner edges get half of
                        // InnerMargin, so two neighbours together leave one full InnerMargin.
                        // Example: with InnerMargin 10, OuterMargin 4 and 3 columns, a child at
                        // column 1 with ColumnSpan 2 has right = 1 + 2 - 1 = 2, the last column,
                        // so Left = 5 and Right = 4.
                        cellInfo.margin = new Margin();
                        cellInfo.margin.Left = left == 0 ? SilverGrid.OuterMargin : SilverGrid.InnerMargin / 2;
                        cellInfo.margin.Top = top == 0 ? SilverGrid.OuterMargin : SilverGrid.InnerMargin / 2;
                        cellInfo.margin.Right = right == cols.Count - 1 ? SilverGrid.OuterMargin : SilverGrid.InnerMargin / 2;
                        cellInfo.margin.Bottom = bottom == rows.Count - 1 ? SilverGrid.OuterMargin : SilverGrid.InnerMargin / 2;
                        // Passes whether the child touches the first or last column and the first
                        // or last row, then ORs the horizontal and vertical results into one flag
                        // value.
                        cellInfo.Position = position.GetHorizontalChildPosition(left == 0, right == ColumnCount - 1) | position.GetVerticalChildPosition(top == 0, bottom == RowCount - 1);
                    }
                    else
                    {
                        cellInfo.HasChild = false;
                        cellInfo.RowSpan = 1;
                        cellInfo.ColSpan = 1;
                    }
                    // This is set for empty cells too, so every cell carries its column's layout
                    // type.
                    cellInfo.LayoutType = layoutCol.Type;
                    columnIndex++;
                    gridViewCellInfos.Add(cellInfo);
                }
                rowIndex++;
                gridViewRowInfos.Add(rowInfo);
            }
            return;
        }

        /// <summary>
        /// Column and row elements get indices 0, 1, 2 and so on from counters bumped inside
        /// Select. ToList runs the projection at once, so each index matches the element's
        /// position. Row desired sizes are raised before sizing so the layout calculation sees
        /// them.
        /// </summary>
        private void Measure()
        {
            int colIndex = 0;
            int rowIndex = 0;
            var cols = this.SilverGrid.Columns.Select(silverGridColumn => new LayoutElement(silverGridColumn, silverGridColumn.Id.ToString(), silverGridColumn.LayoutType, silverGridColumn.RequestedSize, silverGridColumn.MinSize, silverGridColumn.MaxSize, colIndex++)).ToList();
            var rows = this.SilverGrid.Rows.Select(silverGridRow => new LayoutElement(silverGridRow, silverGridRow.Id.ToString(), silverGridRow.LayoutType, silverGridRow.RequestedSize, silverGridRow.MinSize, silverGridRow.MaxSize, rowIndex++)).ToList();
            rows = this.CompareRowChildSize(rows);

            try
            {
                // A NaN, infinite or zero width leaves nothing to distribute, so each column keeps
                // its desired size. Otherwise DoSizeCalc fits the columns into the width.
                if (double.IsNaN(this.ContainerWidth) || double.IsPositiveInfinity(this.ContainerWidth) || this.ContainerWidth == 0)
                {
                    foreach (var layoutElement in cols)
                    {
                        layoutElement.FinalSize = layoutElement.DesiredSize;
                    }
                }
                else
                    cols = LayoutCalculation.DoSizeCalc(this.ContainerWidth, cols);
            }
            catch (Exception ex)
            {
                // If sizing throws, the width is split evenly: 300 across 3 columns gives 100
                // each.
                if (cols.Count > 0)
                {
                    foreach (var layoutElement in cols)
                    {
                        layoutElement.FinalSize = ContainerWidth / cols.Count;
                    }
                }
            }

            try
            {
                // Rows follow the same rules against ContainerHeight.
                if (double.IsNaN(this.ContainerHeight) || double.IsPositiveInfinity(this.ContainerHeight) || this.ContainerHeight == 0)
                {
                    foreach (var layoutElement in rows)
                    {
                        layoutElement.FinalSize = layoutElement.DesiredSize;
                    }
                }
                else
                    rows = LayoutCalculation.DoSizeCalc(this.ContainerHeight, rows);
            }
            catch (Exception ex)
            {
                // On failure rows get equal shares of ContainerHeight; for example, 120 over 4
                // rows gives 30 each.
                if (rows.Count > 0)
                {
                    foreach (var layoutElement in rows)
                    {
                        layoutElement.FinalSize = ContainerHeight / rows.Count;
                    }
                }
            }

            this.Initialize(rows, cols);
        }

        /// <summary>
        /// Raises each row's DesiredSize to at least a minimum. That minimum is the larger of the
        /// row's MinSize and the biggest Item5 among childSize entries whose Item2 equals the row
        /// index, and a NaN MinSize or DesiredSize is replaced. Example: desired 20, MinSize 10 and
        /// child entries with Item5 of 15 and 30 give a minimum of 30, so DesiredSize becomes 30.
        /// The element's MinSize is left unchanged, and the same list instance is returned.
        /// </summary>
        private List<LayoutElement> CompareRowChildSize(List<LayoutElement> rows)
        {
            foreach (var layoutElement in rows)
            {
                var designedRowHeight = layoutElement.DesiredSize;
                var minRowHeight = layoutElement.MinSize;

                var minHeight = 0.0;
                if (this.childSize != null && this.childSize.Any(t => t.Item2 == layoutElement.Index))
                {
                    var maxItem = this.childSize.Where(t => t.Item2 == layoutElement.Index).OrderByDescending(r => r.Item5).FirstOrDefault();
                    if (maxItem != null)
                        minHeight = maxItem.Item5;
                }

                if (minRowHeight < minHeight || double.IsNaN(minRowHeight))
                {
                    minRowHeight = minHeight;
                }

                var maxRowHeight = layoutElement.MaxSize;
                var maxHeight = 0.0;
                if (this.childSize != null && this.childSize.Any(t => t.Item2 == layoutElement.Index))
                {
                    var maxItem = this.childSize.Where(t => t.Item2 == layoutElement.Index).OrderByDescending(r => r.Item6).FirstOrDefault();
                    if (maxItem != null)
                        maxHeight = maxItem.Item6;
                }

                if (maxRowHeight < maxHeight || double.IsNaN(maxRowHeight))
                {
                    maxRowHeight = maxHeight;
                }

                if (designedRowHeight < minRowHeight || double.IsNaN(designedRowHeight))
                {
                    layoutElement.DesiredSize = minRowHeight;
                }
            }

            return rows;
        }
    }

    /// <summary>
    /// One grid slot emitted by Initialize. Width, MinWidth and MaxWidth come from its column, and
    /// the indices come from its position in the walk; Initialize does not set the height members.
    /// Child, margin and Position are filled only when HasChild is true; otherwise they stay null
    /// or default and both spans are 1.
    /// </summary>
    public class GridViewCellInfo
    {
        public LayoutElementType LayoutType;
        public SilverGridChildInfo Child;
        public Margin margin;
        public SilverFormComponentPosition Position;
        private double maxHeight;
        private double maxWidth;
        private double minHeight;
        private double minWidth;
        private double height;
        private double width;
        private int rowIndex;
        private int colIndex;
        private int rowSpan;
        private int colSpan;
        private bool hasChild;

        public double MaxHeight
        {
            get
            {
                return this.maxHeight;
            }
            set
            {
                this.maxHeight = value;
            }
        }
        public double MaxWidth
        {
            get
            {
                return this.maxWidth;
            }
            set
            {
                this.maxWidth = value;
            }
        }
        public double MinHeight
        {
            get
            {
                return this.minHeight;
            }
            set
            {
                this.minHeight = value;
            }
        }
        public double MinWidth
        {
            get
            {
                return this.minWidth;
            }
            set
            {
                this.minWidth = value;
            }
        }
        public double Height
        {
            get
            {
                return this.height;
            }
            set
            {
                this.height = value;
            }
        }
        public double Width
        {
            get
            {
                return this.width;
            }
            set
            {
                this.width = value;
            }
        }
        public int RowIndex
        {
            get
            {
                return this.rowIndex;
            }
            set
            {
                this.rowIndex = value;
            }
        }
        public int ColIndex
        {
            get
            {
                return this.colIndex;
            }
            set
            {
                this.colIndex = value;
            }
        }
        public int RowSpan
        {
            get
            {
                return this.rowSpan;
            }
            set
            {
                this.rowSpan = value;
            }
        }
        public int ColSpan
        {
            get
            {
                return this.colSpan;
            }
            set
            {
                this.colSpan = value;
            }
        }
        public bool HasChild
        {
            get
            {
                return this.hasChild;
            }
            set
            {
                this.hasChild = value;
            }
        }
    }

    /// <summary>
    /// Space on each side of a child, set by Initialize from the grid's outer and inner margins.
    /// </summary>
    public class Margin
    {
        private double top;
        private double left;
        private double right;
        private double bottom;

        public double Top
        {
            get
            {
                return this.top;
            }
            set
            {
                this.top = value;
            }
        }
        public double Left
        {
            get
            {
                return this.left;
            }
            set
            {
                this.left = value;
            }
        }
        public double Right
        {
            get
            {
                return this.right;
            }
            set
            {
                this.right = value;
            }
        }
        public double Bottom
        {
            get
            {
                return this.bottom;
            }
            set
            {
                this.bottom = value;
            }
        }
    }
    
    /// <summary>
    /// Size limits of one row. Its width values all equal the container width, and its height
    /// values come from the sized row element.
    /// </summary>
    public class GridViewRowInfo
    {
        public LayoutElementType LayoutType;
        private double maxHeight;
        private double maxWidth;
        private double minHeight;
        private double minWidth;
        private double height;
        private double width;

        public double MaxHeight
        {
            get
            {
                return this.maxHeight;
            }
            set
            {
                this.maxHeight = value;
            }
        }

        public double MaxWidth
        {
            get
            {
                return this.maxWidth;
            }
            set
            {
                this.maxWidth = value;
            }
        }

        public double MinHeight
        {
            get
            {
                return this.minHeight;
            }
            set
            {
                this.minHeight = value;
            }
        }

        public double MinWidth
        {
            get
            {
                return this.minWidth;
            }
            set
            {
                this.minWidth = value;
            }
        }

        public double Height
        {
            get
            {
                return this.height;
            }
            set
            {
                this.height = value;
            }
        }

        public double Width
        {
            get
            {
                return this.width;
            }
            set
            {
                this.width = value;
            }
        }
    }
}
