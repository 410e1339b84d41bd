/*
 * Holds the header trees and cells of a matrix report view, plus position helpers for laying the
 * headers out. MatrixInfo keeps top-level row and column headers in two lists. Each added header
 * gets its list position as Index and is linked to its predecessor through Previous and Next.
 * RowHeaderInfo and ColumnHeaderInfo nest children the same way and also set Parent and Level.
 * Cells are registered with the matrix and with their owning row and column headers, so a header
 * subtree can collect its cells. Breadth-first walks return either every header with the deepest
 * level or only the leaf headers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Decisions.Web.Mvc.Host.Areas.HtmlPage.Models;
using TorveNor.Design.ConfigurationStorage.Attributes;
using TorveNor.Design.Report;
using TorveNor.Design.Report.Matrix;
using TorveNor.Design.Report.Service.Comunication;
using TorveNor.ServiceLayer;
using TorveNor.ServiceLayer.Actions;
using TorveNor.ServiceLayer.Actions.Common;
using TorveNor.ServiceLayer.Actions.ContextReferences;
using TorveNor.ServiceLayer.Utilities;
using DSize = System.Drawing.Size;

namespace Decisions.Web.Mvc.Host.Areas.HtmlPage.Models
{
    public class MatrixInfo
    {
        private MatrixView _MatrixView;
        public MatrixView MatrixView
        {
            get => _MatrixView;
            set => _MatrixView = value;
        }

        private List<HeaderInfo> _rows;
        private List<HeaderInfo> _cols;
        private List<CellInfo> _cells;

		/// <summary>
		/// The lists are created here so that the Add methods and Clear never meet null. Cells has
		/// a public setter, so a caller can replace that list afterwards.
		/// </summary>
		public MatrixInfo()
        {
            Rows = new List<HeaderInfo>();
            Columns = new List<HeaderInfo>();
            Cells = new List<CellInfo>();
		}

        public List<HeaderInfo> Rows
        {
            get => _rows;
            private set => _rows = value;
        }

        public List<HeaderInfo> Columns
        {
            get => _cols;
            private set => _cols = value;
        }

        public List<CellInfo> Cells
        {
            get => _cells;
            set => _cells = value;
        }

        /// <summary>
        /// The header is bound to this matrix but not added anywhere; pass it to AddColumn or to a
        /// parent's AddColumn. Id is the dimension's hash code, so two headers built from the same
        /// dimension share an Id. A null dimension throws a NullReferenceException. Level stays 0
        /// from the HeaderInfo constructor.
        /// </summary>
        public ColumnHeaderInfo BuildColumn(string caption, DataDimension dimension)
        {
            var column = new ColumnHeaderInfo()
            {
                Owner = this,
				Dimension = dimension,
                Id = dimension.GetHashCode(),
                Caption = caption
            };

            return column;
        }


        /// <summary>
        /// Row counterpart of BuildColumn: it builds the header only, takes Id from the dimension's
        /// hash code and needs a non-null dimension.
        /// </summary>
        public RowHeaderInfo BuildRow(string caption, DataDimension dimension)
        {
            var row = new RowHeaderInfo()
            {
                Owner = this,
				Dimension = dimension,
                Id = dimension.GetHashCode(),
                Caption = caption
            };

            return row;
        }

        /// <summary>
        /// Only the matrix's three lists are emptied; cells already placed in headers' own Cells
        /// lists stay there.
        /// </summary>
        public void Clear()
        {
            Rows.Clear();
            Columns.Clear();
            Cells.Clear();
        }

        /// <summary>
        /// Appends at top level, so the column keeps a null Parent and its current Level.
        /// </summary>
        public void AddColumn(ColumnHeaderInfo column)
        {
            AddHeaderInfo(column, Columns);
        }

        public void AddRow(RowHeaderInfo row)
        {
            AddHeaderInfo(row, Rows);
        }

        /// <summary>
        /// Set OwningColumn and OwningRow before calling, because assigning them later does not add
        /// the cell to those headers' Cells. Calling twice with the same cell adds it twice to each
        /// list.
        /// </summary>
        public void AddCell(CellInfo cell)
        {
            if (cell.OwningColumn != null)
                cell.OwningColumn.Cells.Add(cell);

            if (cell.OwningRow != null)
                cell.OwningRow.Cells.Add(cell);

            Cells.Add(cell);
        }

        public void HideDimension(HeaderInfo headerInfo)
        {
            if (MatrixView == null)
            {
                return;
            }
        }

        /// <summary>
        /// Index is the list count before the add, so the first header gets 0. For example, the
        /// third header gets Index 2, its Previous becomes collection[1], and collection[1].Next
        /// points back to it. Links are made only within one list, so rows and columns form
        /// separate chains.
        /// </summary>
        private void AddHeaderInfo(HeaderInfo header, List<HeaderInfo> collection)
        {
            var index = header.Index = collection.Count;


            collection.Add(header);

            if (index > 0)
            {
                header.Previous = collection[index - 1];
                collection[index - 1].Next = header;
            }
        }

		/// <summary>
		/// Returns every row header, top level first, then each deeper level in breadth-first
		/// order. maxLevel receives the largest Level found.
		/// </summary>
		public List<HeaderInfo> GetAllRows(out int maxLevel)
		{
			return GetAllHeaders(Rows, out maxLevel);
		}

		public List<HeaderInfo> GetAllColumns(out int maxLevel)
		{
			return GetAllHeaders(Columns, out maxLevel);
		}

		/// <summary>
		/// Breadth-first walk: all top-level headers in order, then their children level by level.
		/// For rows A(B,C) and D, the result is A, D, B, C with maxLevel 1. An empty input gives an
		/// empty list and maxLevel 0.
		/// </summary>
		private List<HeaderInfo> GetAllHeaders(IEnumerable<HeaderInfo> headers, out int maxLevel)
		{
			maxLevel = 0;
			var list = new List<HeaderInfo>();
			var queue = new Queue<HeaderInfo>();
			foreach (var headerInfo in headers)
			{
				maxLevel = Math.Max(maxLevel, headerInfo.Level);
				queue.Enqueue(headerInfo);
			}

			while (queue.Count > 0)
			{
				var current = queue.Dequeue();
				list.Add(current);
				maxLevel = Math.Max(maxLevel, current.Level);
				if (current.Children.Count > 0)
				{
					foreach (var headerInfo in current.Children)
						queue.Enqueue(headerInfo);
				}
			}

			return list;
		}

		public List<HeaderInfo> GetFinalRows()
		{
			return GetFinalHeaders(Rows);
		}

		public List<HeaderInfo> GetFinalColumns()
		{
			return GetFinalHeaders(Columns);
		}

		/// <summary>
		/// Keeps only headers with no children, still in breadth-first order, so shallower leaves
		/// come before deeper ones. For A(B,C) and D, the result is D, B, C, not the left-to-right
		/// order B, C, D.
		/// </summary>
		private List<HeaderInfo> GetFinalHeaders(IEnumerable<HeaderInfo> headers)
		{
			var list = new List<HeaderInfo>();
			var queue = new Queue<HeaderInfo>();
			foreach (var headerInfo in headers)
			{
				queue.Enqueue(headerInfo);
			}

			while (queue.Count > 0)
			{
				var current = queue.Dequeue();
				if (current.Children.Count == 0)
				{
					list.Add(current);
				}
				else
				{
					foreach (var headerInfo in current.Children)
						queue.Enqueue(headerInfo);
				}
			}

			return list;
		}

		/// <summary>
		/// Cells lying under both the row subtree and the column subtree. The intersection changes
		/// only the fresh set returned by GetAllCells. The result is empty if either header's
		/// dimension is not GroupBy.
		/// </summary>
		public static HashSet<CellInfo> GetAllCells(HeaderInfo row, HeaderInfo column)
		{
			var rowCells = GetAllCells(row);
			rowCells.IntersectWith(GetAllCells(column));
			return rowCells;
		}

		/// <summary>
		/// For a GroupBy header, this is the union of its own Cells and the cells of every
		/// descendant reached through GroupBy children. A header of any other dimension type yields
		/// an empty set, so a non-GroupBy child adds nothing. The HashSet drops a cell reached by
		/// two paths. A null Dimension throws.
		/// </summary>
		public static HashSet<CellInfo> GetAllCells(HeaderInfo header)
		{
			var result = new HashSet<CellInfo>();
			if (header.Dimension.DimensionType == DataDimensionType.GroupBy)
			{
				foreach (var child in header.Children)
				{
					foreach (var cell in GetAllCells(child))
						result.Add(cell);
				}

				foreach (var cell in header.Cells)
					result.Add(cell);
			}

			return result;
		}

	}

	/// <summary>
	/// Node of a row or column header tree. It holds layout values (X, Y, Width, Height), tree
	/// links (Parent, Children), sibling links (Next, Previous) set by the add methods, and the
	/// cells attached to it.
	/// </summary>
	public class HeaderInfo
    {
		private bool isCollapsed;
		private bool hasCollapsedChildren;
		private int _Index;
		private int _Level;
		private double _X;
		private double _Y;
		private double _width;
		private double _height;
		private double _minWidth;
		private double _minHeight;
		private bool _showRemoveControl;
		private DataDimension _dimension;
		private MatrixInfo _owner;
		private HeaderInfo _parent;
		private HeaderInfo _next;
		private HeaderInfo _previus;
		private List<HeaderInfo> _children;
		private bool _isCellCollapser;
		private List<CellInfo> _cells;
		private string _caption;
		private int _id;

		public int Index { get => _Index; set => _Index = value; }
        public int Level { get => _Level; set => _Level = value; }
        public double X { get => _X; set => _X = value; }
        public double Y { get => _Y; set => _Y = value; }
        public double Width { get => _width; set => _width = value; }
        public double Height { get => _height; set => _height = value; }
        public double MinWidth { get => _minWidth; set => _minWidth = value; }
        public double MinHeight { get => _minHeight; set => _minHeight = value; }
        public bool ShowRemoveControl { get => _showRemoveControl; set => _showRemoveControl = value; }
        public DataDimension Dimension { get => _dimension; set => _dimension = value; }
        public MatrixInfo Owner { get => _owner; set => _owner = value; }
        public HeaderInfo Parent { get => _parent; set => _parent = value; }
        public HeaderInfo Next { get => _next; set => _next = value; }
        public HeaderInfo Previous { get => _previus; set => _previus = value; }
        public List<HeaderInfo> Children { get => _children; protected set => _children = value; }
        public HeaderInfo()
        {
			Children = new List<HeaderInfo>();
            Cells = new List<CellInfo>();
            Level = 0;
        }

        public bool IsCellCollapser { get => _isCellCollapser; set => _isCellCollapser = value; }

        public bool HasChildren
        {
            get { return Children.Count > 0; }
        }

        /// <summary>
        /// A header needs at least two children to count as collapsable; one child is not enough.
        /// </summary>
        public bool IsCollapsable
        {
            get
            {
                return Children.Count > 1;
            }
        }

        public bool IsCollapsed
        {
            get => isCollapsed;
            protected set
            {
                if (isCollapsed == value)
                {
                    return;
                }

                isCollapsed = value;
            }
        }

        public bool HasCollapsedChildern
        {
            get => hasCollapsedChildren;
            protected set
            {
                if (hasCollapsedChildren == value)
                {
                    return;
                }

                hasCollapsedChildren = value;
            }
        }

        public List<CellInfo> Cells { get => _cells; protected set => _cells = value; }

        public string Caption { get => _caption; set => _caption = value; }
        public int Id { get => _id; set => _id = value; }

        /// <summary>
        /// Shifts every later sibling along the Next chain, together with its subtree, by the
        /// offset. This header itself does not move.
        /// </summary>
        internal void UpdateNext(double offsetX, double offsetY)
        {
            for (var next = Next; next != null; next = next.Next)
            {
                next.UpdatePosition(offsetX, offsetY);
            }
        }

        /// <summary>
        /// Moves this header and, recursively, all its descendants by the same offset.
        /// </summary>
        internal void UpdatePosition(double offsetX, double offsetY)
        {
            X += offsetX;
            Y += offsetY;
            foreach (var child in Children)
                child.UpdatePosition(offsetX, offsetY);
        }

        /// <summary>
        /// For each ancestor up to the root, grows its Width and Height by the offset and shifts
        /// the siblings after that ancestor. For example, if a child widens by 20, its parent and
        /// grandparent each gain 20 Width, and their later siblings move 20 in X. This header's own
        /// later siblings are not moved here; UpdateNext does that.
        /// </summary>
        internal void UpdateParent(double offsetX, double offsetY)
        {
            for (var parent = Parent; parent != null; parent = parent.Parent)
            {
                parent.Width += offsetX;
                parent.Height += offsetY;
                parent.UpdateNext(offsetX, offsetY);
            }
        }
    }

	/// <summary>
	/// One matrix cell. Value, DataRowCount and DisplayData are read from IntersectionData, while
	/// size and Caption are stored on the cell.
	/// </summary>
	public class CellInfo
	{
		private bool isCollapsed;
		/// <summary>
		/// Invoked on every IsCollapsed assignment, even when the value does not change.
		/// </summary>
		public Action CellToggleAction;
		private HeaderInfo _owningColumn;
		private HeaderInfo _owningRow;
		private MatrixCellSizeMode _itemSizeMode;
		private IntersectionData _intersectionData;
		private double _width;
		private double _height;
		private double _itemWidth;
		private double _itemHeight;
		private string _valueFormat;
		private Brush _borderBrush;
		private DataDimensionType _dimensionType;
		private string _caption;

		public CellInfo()
		{
		}

		/// <summary>
		/// Caption is computed once here, so later changes to IntersectionData or ValueFormat do
		/// not refresh it.
		/// </summary>
		public CellInfo(IntersectionData intersection, string valueFormat)
			: this()
		{
			IntersectionData = intersection;

			ValueFormat = valueFormat;
			UpdateCaption();
		}

		public HeaderInfo OwningColumn { get => _owningColumn; set => _owningColumn = value; }
        public HeaderInfo OwningRow { get => _owningRow; set => _owningRow = value; }
        public MatrixCellSizeMode ItemSizeMode { get => _itemSizeMode; set => _itemSizeMode = value; }
        public IntersectionData IntersectionData { get => _intersectionData; set => _intersectionData = value; }
        /// <summary>
        /// Null when there is no IntersectionData or it has no computed value.
        /// </summary>
        public decimal? Value
        {
            get
            {
                return IntersectionData?.ComputedValue;
            }
        }
        public double Width { get => _width; set => _width = value; }
        public double Height { get => _height; set => _height = value; }
        public double ItemWidth { get => _itemWidth; set => _itemWidth = value; }
        public double ItemHeight { get => _itemHeight; set => _itemHeight = value; }
        public string ValueFormat { get => _valueFormat; set => _valueFormat = value; }

        public long DataRowCount
        {
            get { return IntersectionData?.DataRowCount ?? 0; }
        }

        public Brush BorderBrush { get => _borderBrush; set => _borderBrush = value; }

        public DataDimensionType DimensionType { get => _dimensionType; set => _dimensionType = value; }

        /// <summary>
        /// Returns -1 when there is no owning column. Otherwise it returns the column's position
        /// among its siblings, in its parent's Children or in the top-level list, not an absolute
        /// column number.
        /// </summary>
        public int ColumnIndex
        {
            get
            {
                if (OwningColumn == null)
                    return -1;

                return OwningColumn.Index;
            }
        }

        public int RowIndex
        {
            get
            {
                if (OwningRow == null)
                    return -1;

                return OwningRow.Index;
            }
        }

        public string Caption { get => _caption; set => _caption = value; }
        public bool IsCollapsed
        {
            get => isCollapsed;
            set
            {
                isCollapsed = value;

                if (CellToggleAction != null)
                    CellToggleAction();
            }
        }

        /// <summary>
        /// Never returns null; a missing intersection or missing display data gives an empty array.
        /// </summary>
        public IEnumerable<IntersectionDisplayData> DisplayData
        {
            get
            {
                if (IntersectionData != null && IntersectionData.DisplayData != null)
                    return IntersectionData.DisplayData;
                else
                    return new IntersectionDisplayData[0];

            }
        }

		/// <summary>
		/// Does nothing when there is no value, leaving Caption null. A blank format becomes "{0}".
		/// ValueFormat is used as a composite format string, so "{0:N2}" with 1234.5 gives 1,234.50
		/// in a culture that groups thousands with commas.
		/// </summary>
		private void UpdateCaption()
		{
			if (Value.HasValue)
			{
				if (string.IsNullOrWhiteSpace(ValueFormat))
					ValueFormat = "{0}";

				if (Value.HasValue)
					Caption = string.Format(ValueFormat, Value);
			}
		}

	}
	/// <summary>
	/// Nests the row under this header: it sets Parent, sets Level to this Level plus 1, sets Index
	/// to the position among this header's children, and links the row to the previous child. It
	/// returns that index. Owner is not set here.
	/// </summary>
	public class RowHeaderInfo : HeaderInfo
	{
		public int AddRow(RowHeaderInfo row)
		{
			row.Parent = this;
			row.Level = Level + 1;
			var index = row.Index = Children.Count;
			Children.Add(row);

			if (index > 0)
			{
				row.Previous = Children[index - 1];
				Children[index - 1].Next = row;
			}

			return index;
		}
	}
	/// <summary>
	/// Column counterpart of RowHeaderInfo, nesting children with the same Parent, Level, Index and
	/// sibling-link rules.
	/// </summary>
	public class ColumnHeaderInfo : HeaderInfo
	{
		public ColumnHeaderInfo()
		{
		}
		public int AddColumn(ColumnHeaderInfo column)
		{
			column.Parent = this;
			column.Level = Level + 1;
			var index = column.Index = Children.Count;
			Children.Add(column);

			if (index > 0)
			{
				column.Previous = Children[index - 1];
				Children[index - 1].Next = column;
			}

			return index;
		}
	}
    /// <summary>
    /// Measure leaves the size unchanged, so DesiredSize reports whatever was last assigned. It is
    /// reachable only through the IMeasureCell interface because it is implemented explicitly.
    /// </summary>
    public class CellView : IMeasureCell
    {
        private string textBlock = null;
        private DSize _DesiredSize;
        
        void IMeasureCell.Measure(DSize availableSize)
        {
            
        }
        System.Drawing.Size IMeasureCell.DesiredSize { get => _DesiredSize; set => _DesiredSize = value; }

        public void SetCellData(CellInfo cellInfo)
        {
            if (textBlock == null)
                return;

            textBlock = cellInfo.Caption;
        }
        
    }
	class HeaderUIElement
	{
		private DSize _DesiredSize;

		public DSize DesiredSize { get => _DesiredSize; set => _DesiredSize = value; }
	}

	/// <summary>
	/// Plain data holder whose public fields carry an intersection's type, value pairs, table
	/// template and actions.
	/// </summary>
	public class IntersectionTemplate
	{
		public IntersectionType IntersectionType;

		public TorveNor.ServiceLayer.Services.ContextData.DataPair[] Values;

        /// <summary>
        /// global:: is needed because this namespace has its own IntersectionTemplate class, which
        /// would otherwise hide the one whose nested TableTemplate type is meant.
        /// </summary>
        public global::TorveNor.Design.Report.Matrix.IntersectionTemplate.TableTemplate TableTemplate;

		public EntityReportAction[] Actions;
	}
}
