/*
 * Lays out a two-axis matrix: row and column header trees, with cells where a leaf row meets a
 * leaf column. PrepareData turns the dimension trees of an Output into header trees. It creates a
 * cell for each leaf pair that has an intersection entry. PreRender then measures captions with
 * GDI+ text metrics and fills per-level band sizes in rowsWidth and colsHeight. It sizes the
 * cells, recursively sets X, Y, Width and Height on every header, and stretches leaf headers into
 * leftover fullWidth or fullHeight when the size mode is Stretch. PrepareData must run before
 * PreRender, and MeasureRow needs the band lists that PreRender fills first.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using TorveNor.Design.Report.Matrix;

// ReSharper disable InconsistentNaming
namespace Decisions.Web.Mvc.Host.Areas.HtmlPage.Models
{
	public class MatrixView
	{
		/// <summary>
		/// Fallback minimums in pixels. MeasureColumn and MeasureRow use these instead of
		/// MinimumColumnWidth or MinimumRowHeight unless the matching size mode is UseMinimum.
		/// </summary>
		private const int	MIN_COL_WIDTH 		= 42;
		private const int	MIN_ROW_HEIGHT 		= 20;

		//-------------------------------------------
		private MatrixInfo matrix;
		/// <summary>
		/// Set to true only at the end of PreRender and back to false by PrepareData, so it tells
		/// whether the current data has been laid out.
		/// </summary>
		public		bool					initialized;
		private		Size					rowsPanelExtent;
		private		Size					columnsPanelExtent;
		private		double					rowsPanelMinWidth;
		private		double					columnsPanelMinHeight;
		private		Size					contentPanelExtent;
		/// <summary>
		/// Width of the row header band for each nesting level, indexed by HeaderInfo.Level.
		/// MeasureRow reads it directly, so it must hold an entry for every row level before rows
		/// are measured.
		/// </summary>
		private		List<double>			rowsWidth		= new List<double>();
		/// <summary>
		/// Height of the column header band for each level, indexed by Level. MeasureColumn sums
		/// the entries below a leaf's level to stretch that leaf down to the cells.
		/// </summary>
		private		List<double>			colsHeight		= new List<double>();
		private		HeaderUIElement			headerElement;
		private		bool					showRemoveControl;
		private		MatrixCellSizeMode		itemSizeMode;
		private		double					itemWidth;
		private		double					itemHeight;
		private		Output					data;

		public MatrixView()
		{
			MinimumColumnWidth		= MIN_COL_WIDTH;
			MinimumRowHeight		= MIN_ROW_HEIGHT;
			// NaN marks these desired sizes as unset, which lets PreRender derive them from the
			// free space when a size mode is UseValue.
			ColumnDesiredWidth		= double.NaN;
			RowDesiredHeight		= double.NaN;

			// The matrix gets its back reference to this view before any header or cell is added.
			matrix		= new MatrixInfo {MatrixView = this};
			headerElement = new HeaderUIElement();
		}

		public bool ShowRemoveControl
		{
			get { return showRemoveControl; }
			set { showRemoveControl = value; }
		}

		public MatrixCellSizeMode ItemSizeMode
		{
			get { return itemSizeMode; }
			set { itemSizeMode = value; }
		}

		public double ItemWidth
		{
			get { return itemWidth; }
			set { itemWidth = value; }
		}

		public double ItemHeight
		{
			get { return itemHeight; }
			set { itemHeight = value; }
		}

		public Output Data
		{
			get { return data; }
			set { data = value; }
		}

		public MatrixInfo MatrixInfo
		{
			get
			{
				return matrix;
			}
		}

		public int fullHeight { get; set; }

		public int fullWidth { get; set; }

		public MatrixCellSizeMode ColumnSizeMode { get; set; }

		public MatrixCellSizeMode RowSizeMode { get; set; }

		public double MinimumColumnWidth { get; set; }

		public double MinimumRowHeight { get; set; }

		public double ColumnDesiredWidth { get; set; }

		public double RowDesiredHeight { get; set; }

		/// <summary>
		/// The 1x1 bitmap only supplies a Graphics context for text metrics. Cell captions are
		/// measured at 11 px regular, so results are in pixels.
		/// </summary>
		public SizeF getSizeOfCell(CellInfo cellInfo)
		{
			using (Graphics graphics = Graphics.FromImage(new Bitmap(1, 1)))
			{
			    return graphics.MeasureString(cellInfo.Caption, new Font("Trebuchet MS", 11F, FontStyle.Regular, GraphicsUnit.Pixel));
			}
		}

		/// <summary>
		/// Headers are measured at 12 px bold, so a header caption comes out larger than the same
		/// text in a cell.
		/// </summary>
		public SizeF getSizeOfHeader(HeaderInfo headerInfo)
		{
			using (Graphics graphics = Graphics.FromImage(new Bitmap(1, 1)))
			{
			    return graphics.MeasureString(headerInfo.Caption, new Font("Trebuchet MS", 12, FontStyle.Bold, GraphicsUnit.Pixel));
			}
		}

		/// <summary>
		/// Computes the per-level band sizes the same way as the first half of PreRender, except
		/// that column band heights are rounded up to whole pixels. It appends to the band lists
		/// and positions no header or cell.
		/// </summary>
		public void Render(out double rowAreaWidth, out double colAreaHeight)
		{
			rowAreaWidth = 0;
			colAreaHeight = 0;
			int maxLevel = 0;
			HeaderInfo	headerInfo;

			//build columns areas
			List<HeaderInfo> allColumns = matrix.GetAllColumns(out maxLevel);

			double colHeight;
			// Levels run from 0 to maxLevel inclusive, so headers with no children still give one
			// band. A level with no header keeps MinimumRowHeight.
			for (int i = 0; i <= maxLevel; i++)
			{
				colHeight = MinimumRowHeight;

				headerInfo = allColumns.Where(hi => hi.Level == i).OrderByDescending(hi => hi.Caption.Length).FirstOrDefault();
				//measure first caption for each end-level
				if (headerInfo != null)
				{
					colHeight = Math.Ceiling(Math.Max(colHeight, getSizeOfHeader(headerInfo).Height));
				}

				colsHeight.Add(colHeight);
				colAreaHeight += colHeight;
			}

			//build right area
			maxLevel = 0;
			List<HeaderInfo> allRows = matrix.GetAllRows(out maxLevel);

			double rowWidth;
			for (int index = 0; index <= maxLevel; index++)
			{
				rowWidth = MinimumColumnWidth;

				//measure first caption for each end-level
				headerInfo = allRows.Where(hi => hi.Level == index).OrderByDescending(hi => hi.Caption.Length).FirstOrDefault();
				if (headerInfo != null)
				{
					rowWidth = Math.Max(rowWidth, getSizeOfHeader(headerInfo).Width);
				}
				headerInfo = allRows.Where(hi => hi.Level == index && hi.Children.Count > 1).OrderByDescending(hi => hi.Caption.Length).FirstOrDefault();
				if (headerInfo != null)
				{
					rowWidth = Math.Max(rowWidth, getSizeOfHeader(headerInfo).Width);
				}

				rowsWidth.Add(rowWidth);
				rowAreaWidth += rowWidth;
			}
		}

		/// <summary>
		/// Main layout pass. It measures bands, derives desired sizes, gives all cells a common
		/// item size, recursively positions column and row headers from origin 0,0, optionally
		/// stretches leaves, and records the panel extents.
		/// </summary>
		public void PreRender(out double rowAreaWidth, out double colAreaHeight)
		{
			rowAreaWidth = 0;
			colAreaHeight = 0;
			int	maxLevel = 0;
			colsHeight.Clear();
			rowsWidth.Clear();
			HeaderInfo	headerInfo;

			//build columns areas
			List<HeaderInfo> allColumns = matrix.GetAllColumns(out maxLevel);

			double colHeight;
			for (int i = 0; i <= maxLevel; i++)
			{
				colHeight = MinimumRowHeight;

				headerInfo = allColumns.Where(hi=>hi.Level==i).OrderByDescending(hi => hi.Caption.Length).FirstOrDefault();
				//measure first caption for each end-level
				if (headerInfo != null)
				{
					colHeight = Math.Max(colHeight, getSizeOfHeader(headerInfo).Height);
				}
				
				// These lists are cleared at the start of PreRender, so lookups by level return
				// the entries from this pass.
				colsHeight.Add(colHeight);
				colAreaHeight += colHeight;
			}

			//build right area
			maxLevel = 0;
			List<HeaderInfo> allRows = matrix.GetAllRows(out maxLevel);

			double rowWidth;
			for (int index = 0; index <= maxLevel; index++)
			{
				// Example: MinimumColumnWidth 42 and a longest caption measuring 87.3 px give a
				// band of 87.3. Unlike Render, nothing is rounded here.
				rowWidth = MinimumColumnWidth;

				//measure first caption for each end-level
				headerInfo = allRows.Where(hi=>hi.Level==index).OrderByDescending(hi => hi.Caption.Length).FirstOrDefault();
				if (headerInfo != null)
				{
					rowWidth = Math.Max(rowWidth, getSizeOfHeader(headerInfo).Width);
				}
				headerInfo = allRows.Where(hi => hi.Level == index && hi.Children.Count > 1).OrderByDescending(hi => hi.Caption.Length).FirstOrDefault();
				if (headerInfo != null)
				{
					rowWidth = Math.Max(rowWidth, getSizeOfHeader(headerInfo).Width);
				}

				rowsWidth.Add(rowWidth);
				rowAreaWidth += rowWidth;
			}

			//update extent
			double diffWidth = fullWidth - rowAreaWidth;
			double diffHeight = fullHeight - colAreaHeight;

			//emulate desired size
			if (ColumnSizeMode == MatrixCellSizeMode.UseValue && double.IsNaN(ColumnDesiredWidth))
				ColumnDesiredWidth = Math.Round((diffWidth * 98) / 100);

			if (RowSizeMode == MatrixCellSizeMode.UseValue && double.IsNaN(RowDesiredHeight))
				RowDesiredHeight = Math.Round((diffHeight * 98) / 100);

			double availableWidth	= ColumnSizeMode == MatrixCellSizeMode.UseValue ? ColumnDesiredWidth : double.PositiveInfinity;
			double availableHeight	= RowSizeMode == MatrixCellSizeMode.UseValue ? RowDesiredHeight : double.PositiveInfinity;

			//find max cell width and height, to create the intersection area
			double actualMinCellWidth = ItemSizeMode == MatrixCellSizeMode.UseMinimum ? double.MaxValue : 0;
			double actualMinCellHeight = ItemSizeMode == MatrixCellSizeMode.UseMinimum ? double.MaxValue : 0;
			double minCellWidth = 0;
			double minCellHeight = 0;

			double minStretchCellWidth = double.MaxValue;
			double minStretchCellHeight = double.MaxValue;

			double minIntersectionWidth = ItemSizeMode == MatrixCellSizeMode.UseValue ? ItemWidth : 0;
			double minIntersectionHeight = ItemSizeMode == MatrixCellSizeMode.UseValue ? ItemHeight : 0;
			IMeasureCell		measureElement = new CellView();
			// First pass over cells. It copies the view's item sizing onto each cell and records
			// the largest and smallest explicit item sizes. It also sets each cell's Height to its
			// caption height, which MeasureRow later uses to grow row headers.
			foreach (CellInfo cellInfo in matrix.Cells)
			{
				cellInfo.ItemSizeMode = ItemSizeMode;
				if (cellInfo.ItemSizeMode == MatrixCellSizeMode.UseValue)
				{
					cellInfo.ItemWidth = ItemWidth;
					cellInfo.ItemHeight = ItemHeight;
				}
				measureElement.SetCellData(cellInfo);
				if (ItemSizeMode == MatrixCellSizeMode.UseMinimum)
				{
					actualMinCellWidth = Math.Min(actualMinCellWidth, getSizeOfCell(cellInfo).Width);
					actualMinCellHeight = Math.Min(actualMinCellHeight, getSizeOfCell(cellInfo).Height);
				}
				else
				{
					actualMinCellWidth = Math.Max(actualMinCellWidth, getSizeOfCell(cellInfo).Width);
					actualMinCellHeight = Math.Max(actualMinCellHeight, getSizeOfCell(cellInfo).Height);
				}

				// NaN item sizes are skipped, so a cell without an explicit size does not affect
				// the shared extremes.
				if (!double.IsNaN(cellInfo.ItemWidth))
				{
					minCellWidth = Math.Max(minCellWidth, cellInfo.ItemWidth);
					minStretchCellWidth = Math.Min(minStretchCellWidth, cellInfo.ItemWidth);
				}
				if (!double.IsNaN(cellInfo.ItemHeight))
				{
					minCellHeight = Math.Max(minCellHeight, cellInfo.ItemHeight);
					minStretchCellHeight = Math.Min(minStretchCellHeight, cellInfo.ItemHeight);
				}

				//adapt the intersection data
				cellInfo.Height = getSizeOfCell(cellInfo).Height;
			}

		    int cellsInOneRow;
			
			// Second pass over cells. UseMinimum gives every cell the smallest recorded item size
			// and Stretch gives the largest, so all cells share one size. UseValue keeps the
			// copied ItemWidth and ItemHeight.
			foreach (CellInfo cellInfo in matrix.Cells)
			{
				if (ItemSizeMode == MatrixCellSizeMode.UseMinimum)
				{
					cellInfo.ItemWidth = minStretchCellWidth;
					cellInfo.ItemHeight = minStretchCellHeight;
				}
				else if (ItemSizeMode == MatrixCellSizeMode.Stretch)
				{
					cellInfo.ItemWidth = minCellWidth;
					cellInfo.ItemHeight = minCellHeight;
				}

				cellsInOneRow = 0;
				if (cellInfo.IntersectionData != null)
					cellsInOneRow = (cellInfo.IntersectionData.DisplayData ?? new IntersectionDisplayData[0]).Length;

				// A cell shows one item per display-data entry, side by side, so its Width is item
				// width times count: 30 * 3 = 90. With no entries, Width is left unchanged.
				if (cellsInOneRow > 0)
				{
					cellInfo.Width = cellInfo.ItemWidth*cellsInOneRow;
				}
			}

			//column does not stretch horizontal?
			//calculate the columns again to get their measure
			//Stretch data if is needed or Stretch is set!			
			double measuredWidth = MeasureColumns(0, 0, matrix.Columns).Width;
			double measuredHeight = MeasureRows(0, 0, matrix.Rows).Height;
			// Width is checked against the space left beside the row headers. Height is checked
			// against the space left below the column headers.
			if (ColumnSizeMode == MatrixCellSizeMode.Stretch &&
				measuredWidth < diffWidth)
			{
				// Only the headers returned by GetFinalColumns or GetFinalRows are resized. The
				// shifts are handed on through UpdateNext and UpdateParent.
				StretchHeaders(this.MatrixInfo.GetFinalColumns(), diffWidth, true);
			}

			if (RowSizeMode == MatrixCellSizeMode.Stretch && measuredHeight < diffHeight)
			{
				StretchHeaders(this.MatrixInfo.GetFinalRows(), diffHeight, false);
			}

			// Convert.ToInt32 rounds halves to even, so an extent of 90.5 becomes 90.
			rowsPanelExtent = new Size(Convert.ToInt32(rowAreaWidth), Convert.ToInt32(measuredHeight));
			columnsPanelExtent = new Size(Convert.ToInt32(measuredWidth), Convert.ToInt32(colAreaHeight));
			rowsPanelMinWidth = rowAreaWidth;
			columnsPanelMinHeight = colAreaHeight;
			contentPanelExtent = new Size(Convert.ToInt32(measuredWidth), Convert.ToInt32(measuredHeight));

			initialized = true;
		}

		/// <summary>
		/// Lays sibling column headers left to right from offsetX, measuring each with its subtree.
		/// It returns their total width and tallest height. A sibling that measures zero width ends
		/// the loop, so later siblings are not positioned.
		/// </summary>
		private Size MeasureColumns(double offsetX, double offsetY, IEnumerable<HeaderInfo> columns)
		{
			double width = 0;
			double height = 0;

			foreach (HeaderInfo headerInfo in columns)
			{
				//the measured height does not account the cells below, but we need to get the width in advance
				if (0 == MeasureColumn(offsetX, offsetY, headerInfo).Width)
					break;

				offsetX += headerInfo.Width;
				width += headerInfo.Width;
				height = Math.Max(height, headerInfo.Height);
			}

			return new Size(Convert.ToInt32(width), Convert.ToInt32(height));
		}

		private Size MeasureColumn(double offsetX, double offsetY, HeaderInfo headerInfo)
		{
			//case when the children are the widest element
			double? maxChildrenWidth = null;
			// In UseValue every column gets ColumnDesiredWidth, so cell widths are not consulted.
			if (headerInfo.Cells.Count > 0 && ColumnSizeMode != MatrixCellSizeMode.UseValue)
			{
				maxChildrenWidth = headerInfo.Cells.Max(c => c.Width);
			}

			headerInfo.X = offsetX;
			headerInfo.Y = offsetY;
			if (ColumnSizeMode == MatrixCellSizeMode.UseValue)
			{
                headerInfo.Width = ColumnDesiredWidth; 
			}
			else
			{
				// Width is the larger of the minimum (MinimumColumnWidth under UseMinimum, else
				// 42) and the bold caption width, then widened to the widest cell under this
				// column.
				headerInfo.Width = Math.Max(ColumnSizeMode == MatrixCellSizeMode.UseMinimum ? MinimumColumnWidth : MIN_COL_WIDTH, getSizeOfHeader(headerInfo).Width);
				headerInfo.Width = Math.Max(headerInfo.Width, maxChildrenWidth ?? 0);
			}
			// Height is the larger of the caption height and the minimum, which is
			// MinimumRowHeight under UseMinimum and 20 otherwise.
			headerInfo.Height = Math.Max(RowSizeMode == MatrixCellSizeMode.UseMinimum ? MinimumRowHeight : MIN_ROW_HEIGHT, getSizeOfHeader(headerInfo).Height);
			offsetY += headerInfo.Height;

			//use real size to mesure children
			IEnumerable<HeaderInfo> children = headerInfo.Children;
			// Children are placed directly below this header, starting at the same X.
			Size childrenExtent = MeasureColumns(offsetX, offsetY, children);

            if (childrenExtent.Width > 0)
            {
                // MinWidth keeps the header's own width from before it grows to cover its
                // children.
                headerInfo.MinWidth = headerInfo.Width;
                headerInfo.Width = Math.Max(headerInfo.Width, childrenExtent.Width);
				
                //if the column size is less then the mesawerd size, we expet that all the columns, to have the same width
                if (childrenExtent.Width < headerInfo.Width)
                {
                    // Example: a header 100 wide over three children totalling 90 gives sameWidth
                    // = ceil(33.33) = 34. The header grows to 102 and each direct child is set to
                    // 34, edge to edge from the header's X.
                    int index = children.Count();
                    double sameWidth = Math.Ceiling(headerInfo.Width / index);
                    if (sameWidth < headerInfo.Width)
                        headerInfo.Width = sameWidth*index;

                    MakeSameWidth(headerInfo.X, sameWidth, children);
                }
            }

			// A leaf above the deepest level grows by the band heights of all deeper levels, so
			// its bottom lines up with the deepest headers. With bands 20, 24, 20, a level-0 leaf
			// gains 44.
			if (childrenExtent.Height == 0 && headerInfo.Level < colsHeight.Count-1)
			{
				double availableHeight = colsHeight.Skip(headerInfo.Level + 1).Sum();
				headerInfo.Height = headerInfo.MinHeight = headerInfo.Height + availableHeight;
			}
			// A parent's height becomes its own band plus its children's tallest height, so it
			// spans its whole subtree.
			if (headerInfo.Children.Count > 0)
			{
				headerInfo.Height = headerInfo.MinHeight = headerInfo.Height + childrenExtent.Height;
			}

			return new Size(Convert.ToInt32(headerInfo.Width), Convert.ToInt32(headerInfo.Height));
		}

		/// <summary>
		/// Stacks sibling rows top to bottom from offsetY, summing heights and keeping the widest.
		/// It stops at the first row that measures zero height.
		/// </summary>
		internal Size MeasureRows(double offsetX, double offsetY, IEnumerable<HeaderInfo> rows)
		{
			double height = 0d;
			double width = 0d;

			foreach (HeaderInfo headerInfo in rows)
			{
				if (0 == MeasureRow(offsetX, offsetY, headerInfo).Height)
				{
					break;
				}
                 
				offsetY += headerInfo.Height;
				height += headerInfo.Height;
			    width = Math.Max(width, headerInfo.Width);
			}

			return new Size(Convert.ToInt32(width), Convert.ToInt32(height));
		}

		/// <summary>
		/// Row headers take their width from the per-level band, not their caption, so rowsWidth
		/// must already cover this level. Height starts from the caption and minimum, then grows to
		/// the tallest cell in the row.
		/// </summary>
		internal Size MeasureRow(double offsetX, double offsetY, HeaderInfo headerInfo)
		{
			//case when the children are the widest element
			double? maxChildrenHeight = null;
			if (headerInfo.Cells.Count > 0)
				maxChildrenHeight = headerInfo.Cells.Max(c => c.Height);

			headerInfo.X = offsetX;
			headerInfo.Y = offsetY;
			headerInfo.Width = rowsWidth[headerInfo.Level];
			headerInfo.Height = Math.Max((RowSizeMode == MatrixCellSizeMode.UseMinimum ? MinimumRowHeight : MIN_ROW_HEIGHT), getSizeOfHeader(headerInfo).Height);
			headerInfo.Height = Math.Max(headerInfo.Height, maxChildrenHeight ?? 0);
			offsetX += headerInfo.Width;

			//use real size to mesure children
			IEnumerable<HeaderInfo> children = headerInfo.Children;
			// Children sit to the right of this header, at the same Y.
			Size childrenExtent = MeasureRows(offsetX, offsetY, children);
			if (childrenExtent.Height > 0)
			{
				headerInfo.MinHeight = headerInfo.Height;
				headerInfo.Height = Math.Max(headerInfo.Height, childrenExtent.Height);
				if (childrenExtent.Height < headerInfo.Height)
				{
					// Same even split as in MeasureColumn. A header 50 high over two children
					// totalling 40 gives ceil(25) = 25 each, and the header stays at 50.
					int index = children.Count();
					double sameHeight = Math.Ceiling(headerInfo.Height / index);
					if (sameHeight < headerInfo.Height)
						headerInfo.Height = sameHeight * index;

					MakeSameHeight(headerInfo.Y, sameHeight, children);
				}
			}
			// A leaf row above the deepest level grows by the widths of all deeper bands. With
			// bands 80, 60, 50, a level-0 leaf becomes 80 + 110 = 190 wide.
			if (childrenExtent.Height == 0 && headerInfo.Level < rowsWidth.Count - 1)
			{
				double availableWidth = rowsWidth.Skip(headerInfo.Level + 1).Sum();
				headerInfo.Width = headerInfo.MinWidth = headerInfo.Width + availableWidth;
			}
			// A parent's width adds its children's widest extent, so the returned width covers the
			// whole subtree.
			if (headerInfo.Children.Count > 0)
			{
				headerInfo.Width = headerInfo.MinWidth = headerInfo.Width + childrenExtent.Width;
			}

			return new Size(Convert.ToInt32(headerInfo.Width), Convert.ToInt32(headerInfo.Height));
		}

		/// <summary>
		/// Places headers edge to edge from offsetX, each exactly width wide. Only X and Width
		/// change, not their descendants.
		/// </summary>
		private void MakeSameWidth(double offsetX, double width, IEnumerable<HeaderInfo> headers)
		{
			foreach (HeaderInfo headerInfo in headers)
			{
				headerInfo.X = offsetX;
				headerInfo.Width = width;

				offsetX += width;
			}
		}

		private void MakeSameHeight(double offsetY, double height, IEnumerable<HeaderInfo> headers)
		{
			foreach (HeaderInfo headerInfo in headers)
			{
				headerInfo.Y = offsetY;
				headerInfo.Height = height;

				offsetY += height;
			}
		}

		/// <summary>
		/// Grows undersized headers so their sizes add up to space. horizontal selects whether
		/// Width or Height is used, and sameWidth holds the share on either axis.
		/// </summary>
		private void StretchHeaders(List<HeaderInfo> headers, double space, bool horizontal)
		{
			if (headers.Count == 0)
				return;

			List<int> stretchColIndexes = new List<int>();

			// The even share is space divided by header count. Headers at or above the share keep
			// their size, and those sizes are summed.
			double sameWidth = (space) / headers.Count;
		    double availableWidth = 0;

			for (int i = 0; i < headers.Count; i++)
			{
				if (horizontal)
				{
					if (headers[i].Width < sameWidth)
						stretchColIndexes.Add(i);
					else
						availableWidth += headers[i].Width;
				}
				else
				{
					if (headers[i].Height < sameWidth)
						stretchColIndexes.Add(i);
					else
						availableWidth += headers[i].Height;
				}
			}

			if (stretchColIndexes.Count > 0)
			{
				//calculate the new width of each column
				sameWidth = (space - availableWidth) / stretchColIndexes.Count;

				double shiftX = 0;
				double shiftY = 0;
				for (int i = 0; i < headers.Count; i++)
				{
					HeaderInfo header = headers[i];
					if (stretchColIndexes.Contains(i))
					{
						//calculate the shift to all the headers after this one
						double shift = horizontal ? sameWidth - header.Width : sameWidth - header.Height;
						if (horizontal)
						{
							shiftX += shift;

							header.Width = sameWidth;
							MakeSameWidth(header.X, header.Width, header.Children);
							header.UpdateNext(shift, shiftY);
							header.UpdateParent(shift, shiftY);
						}
						else
						{
							shiftY += shift;

							header.Height = sameWidth;
							MakeSameHeight(header.Y, header.Height, header.Children);
							header.UpdateNext(shiftX, shift);
							header.UpdateParent(shiftX, shift);
						}
					}
				}
			}
		}

		/// <summary>
		/// Rebuilds the matrix from scratch for new data and marks it as not laid out. PreRender
		/// has to run again afterwards.
		/// </summary>
		public void PrepareData(Output Data)
		{
			matrix.Clear();
			initialized = false;
			this.Data = Data;

			// Null data leaves an empty matrix with initialized false.
			if (Data == null)
				return;

			//rows
			foreach (DataDimension dimension in Data.Rows ?? new DataDimension[0])
			{
				RowHeaderInfo headerInfo = BuildRows(dimension);
				if(headerInfo!=null)
					matrix.AddRow(headerInfo);
			}

			//columns
			foreach (DataDimension dimension in Data.Columns ?? new DataDimension[0])
			{
				ColumnHeaderInfo headerInfo = BuildColumns(dimension);
			    if (headerInfo!=null)
					matrix.AddColumn(headerInfo);
			}

			//build cells
			foreach (HeaderInfo row in GetFinalHeaders(matrix.Rows))
			{
				if (Data.ShowIntersectionData && Data.IntersectionData.Length > 0)
				{
					// Leaf rows are flagged only when intersection data is shown and has at least
					// one entry.
					row.IsCellCollapser = true;
				}

				foreach (HeaderInfo column in GetFinalHeaders(matrix.Columns))
				{
					IntersectionData intesectionInfo = Data.IntersectionData.FirstOrDefault(i => i.Row == row.Dimension && i.Column == column.Dimension);

					if (intesectionInfo == null)
					{
						continue;
					}

					//if the cells are not rightly colapsed, otherwise the drawing will fail
					//the cell cannot be married to the column or/and row because otherwise will raise Exception!
					UnmarkDataDimension(column.Dimension, column);
					UnmarkDataDimension(row.Dimension, row);

					// The row dimension is passed as the first argument and the column dimension
					// as the second.
					string cellFormatString = GetCellFormatString(row.Dimension, column.Dimension);

					CellInfo cellInfo = new CellInfo(intesectionInfo, cellFormatString);

					//big numers keep their cell view as category, otherwise the big number cell view can be compromissed by row / column selection,
					//by the problem of the opposite view.
					if (column.Dimension.DimensionType == DataDimensionType.MeasureDimension || 
						row.Dimension.DimensionType == DataDimensionType.MeasureDimension) //if one cell is the measure, then the cell is of the measure type
						cellInfo.DimensionType = DataDimensionType.MeasureDimension;
					else //rendering the category
						cellInfo.DimensionType = DataDimensionType.Category;

					cellInfo.OwningColumn = column;
					cellInfo.OwningRow = row;
					matrix.AddCell(cellInfo);
				}
			}

			return;
		}

		/// <summary>
		/// Picks the nearest CellValueFormat by walking each argument's Parent chain and counting
		/// steps. The first chain is walked to the root. The second stops once its count passes the
		/// first's. Returns null when neither chain has a format.
		/// </summary>
		private static string GetCellFormatString(DataDimension colDimension, DataDimension rowDimension)
		{
			string retval;
			string colFormat = null;
			int colIndex = 0;

			//get the cell format from column
			for (DataDimension column = colDimension; column != null; column = column.Parent)
			{
				if (column.CellValueFormat != null)
				{
					colFormat = column.CellValueFormat;
					break;
				}

				colIndex++;
			}

			//get the cell format from row
			string rowFormat = null;
			int rowIndex = 0;
			for (DataDimension row = rowDimension; row != null; row = row.Parent)
			{
				if (row.CellValueFormat != null)
				{
					rowFormat = row.CellValueFormat;
					break;
				}

				rowIndex++;

				if (rowIndex > colIndex) //we went to far, not correct
				{
					break;
				}
			}

			// The closer format wins. On a tie, the second argument's format is used only when
			// that dimension is a MeasureDimension. Example: the first has a format one level up
			// (colIndex 1) and the second has one on itself (rowIndex 0), so the second wins.
			if (colFormat != null && rowFormat != null)
			{
				if (colIndex == rowIndex) //on the same layer, make a choise
				{
					if (rowDimension.DimensionType == DataDimensionType.MeasureDimension) //BigNumber
						retval = rowFormat;
					else
						retval = colFormat;
				}
				else if (colIndex < rowIndex) // closer to column
				{
					retval = colFormat;
				}
				else //closer to row 
				{
					retval = rowFormat;
				}
			}
			else if (colFormat != null)
			{
				retval = colFormat;
			}
			else
			{
				retval = rowFormat;
			}

			return retval;
			 
		}

		/// <summary>
		/// Builds the header for a top-level dimension, then its descendants in order, copying
		/// ShowRemoveControl onto each. A null Name gives an empty caption.
		/// </summary>
		private ColumnHeaderInfo BuildColumns(DataDimension dimension)
		{
			if (dimension == null)
				return null;

			ColumnHeaderInfo headerInfo = matrix.BuildColumn(dimension.Name ?? string.Empty, dimension);
			headerInfo.ShowRemoveControl = ShowRemoveControl;

			//If column has a measure, mark its name
			MarkDataDimension(dimension, headerInfo);
			if (dimension.Children != null && dimension.Children.Count > 0)
			{
				BuildChildren(dimension.Children, headerInfo);
			}
			return headerInfo;
		}

		/// <summary>
		/// Depth-first: each child is added to its parent before that child's own children are
		/// built.
		/// </summary>
		private void BuildChildren(IEnumerable<DataDimension> children, ColumnHeaderInfo parent)
		{
			foreach (DataDimension dimension in children)
			{
				ColumnHeaderInfo headerInfo = matrix.BuildColumn(dimension.Name ?? string.Empty, dimension);
				headerInfo.ShowRemoveControl = ShowRemoveControl;

				//If column has a measure, mark its name
				MarkDataDimension(dimension, headerInfo);
				parent.AddColumn(headerInfo);
				if (dimension.Children != null && dimension.Children.Count > 0)
					BuildChildren(dimension.Children, headerInfo);
				
			}
		}

		/// <summary>
		/// Row counterpart of BuildColumns, with the same null handling and recursion.
		/// </summary>
		private RowHeaderInfo BuildRows(DataDimension dimension)
		{
			if (dimension == null)
				return null;

			RowHeaderInfo headerInfo = matrix.BuildRow(dimension.Name ?? string.Empty, dimension);
			headerInfo.ShowRemoveControl = ShowRemoveControl;

			//If column has a measure, mark its name
			MarkDataDimension(dimension, headerInfo);
			if (dimension.Children != null && dimension.Children.Count > 0)
			{
				BuildChildren(dimension.Children, headerInfo);
			}
			return headerInfo;
		}

		private void BuildChildren(IEnumerable<DataDimension> children, RowHeaderInfo parent)
		{
			foreach (DataDimension dimension in children)
			{
				RowHeaderInfo headerInfo = matrix.BuildRow(dimension.Name ?? string.Empty, dimension);
				headerInfo.ShowRemoveControl = ShowRemoveControl;

				//If column has a measure, mark its name
				MarkDataDimension(dimension, headerInfo);
				parent.AddRow(headerInfo);
				if (dimension.Children != null && dimension.Children.Count > 0)
					BuildChildren(dimension.Children, headerInfo);
				
			}
		}

		/// <summary>
		/// Only measure dimensions are marked. The suffix is appended only when IsMarked says the
		/// name does not already end with it. This changes the name on the DataDimension itself.
		/// </summary>
		private static void MarkDataDimension(DataDimension dimension, HeaderInfo header)
		{
			if (dimension.DimensionType != DataDimensionType.MeasureDimension)
				return;

			if (!IsMarked(dimension, header))
				dimension.Name += string.Format("{{0}}", header.Id);
		}

		/// <summary>
		/// Replace removes every occurrence of the suffix from the name, not only the trailing one.
		/// </summary>
		private static void UnmarkDataDimension(DataDimension dimension, HeaderInfo header)
		{
			if (IsMarked(dimension, header))
				dimension.Name = dimension.Name.Replace(string.Format("{{0}}", header.Id), string.Empty);
		}

		/// <summary>
		/// Non-measure dimensions are never reported as marked, whatever their name ends with.
		/// </summary>
		private static bool IsMarked(DataDimension dimension, HeaderInfo header)
		{
			if (dimension.DimensionType != DataDimensionType.MeasureDimension)
				return false;

			return dimension.Name.EndsWith(string.Format("{{0}}", header.Id));
		}

		/// <summary>
		/// Collects leaf headers depth-first in order. For roots A (children B, C) and D, the
		/// result is B, C, D.
		/// </summary>
		private List<HeaderInfo> GetFinalHeaders(IEnumerable<HeaderInfo> headers)
		{
			List<HeaderInfo> result = new List<HeaderInfo>();
			foreach (HeaderInfo headerInfo in headers)
			{
				if (headerInfo.Children.Count > 0)
				{
					result.AddRange(GetFinalHeaders(headerInfo.Children));
				}
				else
				{
					result.Add(headerInfo);
				}
			}

			return result;
		}
	}
}
