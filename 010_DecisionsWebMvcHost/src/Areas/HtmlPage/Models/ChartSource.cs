/*
 * Turns a report Output into chart series grouped along its dimension tree. A constructor walks
 * the output's IntersectionData cells in order and picks the DataDimension each cell belongs to.
 * It files an AggregatedDataItem under that dimension's path and a series name in the data map,
 * collecting the series names as it goes. GetItem returns the items at exactly one path, and
 * GetItems returns the items one level below a path, or at the top level; both keep only the
 * wanted series. Paths are PathInfo values, compared by their slash-joined fragments.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TorveNor.Design.Report.Matrix;

namespace Decisions.Web.Mvc.Host.Areas.HtmlPage.Models
{
    //A PathInfo structure ends up being a string of text separated by slashes, for example
    // """Root/Child1/Child2/Child3"""
    // Each element of this path represents a DataDimension
    // You can think of it as being index, for example:
    // Data["Root"]["Child1"]["Child2"]["Child4"]
    // It's a simple lite-weight means of storing this index information, which is mostly strings

	//ChartSource is the "mutable" verson of the table data

	public class ChartSource
    {
		/// <summary>
		/// Ordered list of dimension names from the root down, used as the key of the data map.
		/// </summary>
		public class PathInfo
        {
            public const Char PATH_SEPARATOR = '\\';		

			public PathInfo()
            {
                Fragments = new string[0];
            }

			/// <summary>
			/// Copies the sequence into a new array, so later changes to the caller's collection do
			/// not alter the key.
			/// </summary>
			public PathInfo(IEnumerable<String> fragments)
            {
				Fragments = new List<String>(fragments).ToArray();
            }

            public string[] Fragments { get; private set; }

            public bool IsEmpty
            {
                get
                {
                    return Fragments.Length == 0;
                }
            }

            public bool IsRoot
            {
                get
                {
                    return Fragments.Length == 1;
                }
            }

            /// <summary>
            /// True when this path is exactly one level deeper than the given one and starts with
            /// all of its fragments; for example A/B/C is a child of A/B but not of A or of A/B/C.
            /// An empty parent is matched only by an empty path.
            /// </summary>
            public bool IsChildOf(PathInfo pathInfo)
            {
                if (pathInfo.IsEmpty)
                    return this.IsEmpty;
                if (pathInfo.Fragments.Length != Fragments.Length - 1)
                    return false;
                for(int idx = 0; idx < pathInfo.Fragments.Length; idx++)
                {
                    if (Fragments[idx] != pathInfo.Fragments[idx])
                        return false;
                }
                return true;
            }

			/// <summary>
			/// XOR of the fragment hashes ignores order, so A/B and B/A hash alike and only Equals
			/// tells them apart.
			/// </summary>
			public override int GetHashCode()
			{
				int hash = 0;
				foreach (string item in Fragments ?? new string[0])
				{
					hash = hash ^ item.GetHashCode();
				}

				return hash;
			}

			/// <summary>
			/// Equal only for the same runtime type with the same slash-joined path, compared with
			/// the invariant culture.
			/// </summary>
			public override bool Equals(object obj)
			{
				if (obj == null || this.GetType() != obj.GetType())
					return false;

				return 0 == string.Compare(this.GetFullPath(), ((PathInfo)obj).GetFullPath(), StringComparison.InvariantCulture);
			}

			public override string ToString()
			{
				return GetFullPath();
			}

			/// <summary>
			/// Joins the fragments with a forward slash; ToString returns the same text.
			/// </summary>
			private string GetFullPath()
			{
				return string.Join("/", Fragments ?? new string[0]);
			}
		}

        /// <summary>
        /// Set by the three-argument constructor and read back through UseRow.
        /// </summary>
        public bool useRow;
        public Output source;
        /// <summary>
        /// Series names found while building; GetItem and the one-argument GetItems return only
        /// these.
        /// </summary>
        public List<string> series = new List<string>();
        /// <summary>
        /// Path of a dimension, then series name, then the items filed under both, kept in the
        /// order the cells were read.
        /// </summary>
        public Dictionary<PathInfo, Dictionary<string, List<AggregatedDataItem>>> data =
            new Dictionary<PathInfo, Dictionary<string, List<AggregatedDataItem>>>();

        public ChartSource(Output output)
        {
            source = output;
            SetupNavigation();
        }

        /// <summary>
        /// dimensionName is used as the single series name only when useRow is false.
        /// </summary>
        public ChartSource(Output output, string dimensionName, bool useRow)
        {
            source = output;
            this.useRow = useRow;
            if (this.useRow)
                SetupNavigationByRow(dimensionName);
            else
                SetupNavigationByColumn(dimensionName);
        }

        /// <summary>
        /// Looks up one exact path and copies each wanted series' list into a new dictionary; the
        /// items themselves are shared with data. An empty or unknown path gives an empty
        /// dictionary.
        /// </summary>
        public Dictionary<string, List<AggregatedDataItem>> GetItem(IEnumerable<string> path)
        {
            Dictionary<string, List<AggregatedDataItem>> result = new Dictionary<string, List<AggregatedDataItem>>();
            var pathInfo = new PathInfo(path);
            if (!pathInfo.IsEmpty)
            {
                if (data.ContainsKey(pathInfo))
                {
                    foreach (KeyValuePair<string, List<AggregatedDataItem>> item in data[pathInfo])
                    {
                        if (!series.Contains(item.Key))
                            continue;
                        if (!result.ContainsKey(item.Key))
                            result.Add(item.Key, new List<AggregatedDataItem>());

                        result[item.Key].AddRange(item.Value);
                    }
                }
            }

            return result;
        }

        public Dictionary<string, List<AggregatedDataItem>> GetItems(IEnumerable<string> path)
        {
            return GetItems(path, series);
        }

        /// <summary>
        /// The series parameter hides the field of the same name, so only the names passed here are
        /// kept. An empty path selects every one-fragment path; otherwise each path one level below
        /// the given one is read, and lists from different paths with the same series name are
        /// merged.
        /// </summary>
        public Dictionary<string, List<AggregatedDataItem>> GetItems(IEnumerable<string> path, IEnumerable<string> series)
        {
            Dictionary<string, List<AggregatedDataItem>> result = new Dictionary<string, List<AggregatedDataItem>>();
            List<PathInfo> paths = new List<PathInfo>();
            PathInfo testPath = new PathInfo(path);
            if (!testPath.IsEmpty)
            {
                paths.AddRange(data.Keys.Where(item => item.IsChildOf(testPath)));
            }
            else
            {
                paths.AddRange(data.Keys.Where(item => item.IsRoot));
            }

            foreach (var pathInfo in paths)
            {
                foreach (KeyValuePair<string, List<AggregatedDataItem>> item in data[pathInfo])
                {
                    if (!series.Contains(item.Key))
                        continue;

                    if (!result.ContainsKey(item.Key))
                        result.Add(item.Key, new List<AggregatedDataItem>());

                    result[item.Key].AddRange(item.Value);
                }
            }

            return result;
        }

        internal string GetDefaultSeries()
        {
            // Null without a source; otherwise the name of the output's first column.
            if (source == null)
                return null;

            return source.Columns[0].Name;
        }

        internal List<string> GetSeries()
        {
            return series;
        }

        internal bool UseRow {
            get {
                return useRow;
}
        }

        //This is working with DataDimensions sourced from report.Output
        //What this means furthermore is that we are actually using the Dimension tree itself, less "Total" Meta Dimensions
        // These are just control dimensions, that in the data are actually aggregated at the child level.

        //We ignore any indication from output.RowDimensions and output.ColumnDimensions.
        //This is because we are rather using a different heuristic.
        // We select ALL meta dimensions, then we use the parent of that element (IF and only if that parent is itself also a Meta Column)
        // This introduces element specific levels of aggregation
        private void SetupNavigation()
        {
            if (source == null)
                return;

            bool navigable = false;
            Dictionary<string, DataDimension> dimensionCache = new Dictionary<string, DataDimension>();
            // dimensionCache holds, per column, the dimension the current cell belongs to. A
            // data-selection row sets it to that row; any other row climbs one level to the
            // parent. For a selection row B under A followed by two other rows, the items go under
            // A/B, then A, then are skipped once the climb passes the root.
            foreach (IntersectionData id in source.IntersectionData)
            {
                string key = id.Column.Name;
                // A column starts with no dimension, so its cells are skipped until its first
                // data-selection row.
                if (!dimensionCache.ContainsKey(key))
                    dimensionCache.Add(key, null);

                if (id.Row.IsDataSelectionDimension)
                {
                    dimensionCache[key] = id.Row;
                }
                else if (dimensionCache[key] != null)
                {
                    // After the climb passes the root the entry is null and stays null until the
                    // next data-selection row for this column.
                    dimensionCache[key] = dimensionCache[key].Parent;
                }

                DataDimension dimension = dimensionCache[key];
                if (dimension != null)
                {
                    PathInfo pathInfo = BuildDataDimensionPath(dimension);
                    // Here an item is navigable when its dimension has children.
                    navigable = dimension.Children != null && dimension.Children.Count > 0;
                    // A missing computed value is stored as 0.0.
                    AggregatedDataItem item = new AggregatedDataItem(id, dimension.Name, id.ComputedValue ?? 0.0, id.Column.CellValueFormat, navigable);
                    if (!data.ContainsKey(pathInfo))
                        data.Add(pathInfo, new Dictionary<string, List<AggregatedDataItem>>());
                    if (!data[pathInfo].ContainsKey(key))
                        data[pathInfo].Add(key, new List<AggregatedDataItem>());
                    data[pathInfo][key].Add(item);
                }
            }

            // Adds every column name that had a cell, even if none of its cells produced an item.
            series.AddRange(dimensionCache.Keys);
        }

        private void SetupNavigationByColumn(string dimensionName)
        {
            if (source == null)
                return;

            bool navigable = false;
            Dictionary<string, DataDimension> dimensionCache = new Dictionary<string, DataDimension>();
            foreach (IntersectionData id in source.IntersectionData)
            {
                // Every cell uses the same key, so one climb state is shared across all columns
                // and every item lands in the single series named dimensionName.
                string key = dimensionName;
                if (!dimensionCache.ContainsKey(key))
                    dimensionCache.Add(key, null);

                if (id.Row.IsDataSelectionDimension)
                {
                    dimensionCache[key] = id.Row;
                }
                else if (dimensionCache[key] != null)
                {
                    dimensionCache[key] = dimensionCache[key].Parent;
                }

                DataDimension dimension = dimensionCache[key];
                if (dimension != null)
                {
                    PathInfo pathInfo = BuildDataDimensionPath(dimension);
                    navigable = dimension.Children != null && dimension.Children.Count > 0;
                    AggregatedDataItem item = new AggregatedDataItem(id, dimension.Name, id.ComputedValue ?? 0.0, id.Column.CellValueFormat, navigable);
                    if (!data.ContainsKey(pathInfo))
                        data.Add(pathInfo, new Dictionary<string, List<AggregatedDataItem>>());
                    if (!data[pathInfo].ContainsKey(key))
                        data[pathInfo].Add(key, new List<AggregatedDataItem>());
                    data[pathInfo][key].Add(item);
                }
            }

            series.AddRange(dimensionCache.Keys);
        }

        private void SetupNavigationByRow(string dimensionName)
        {
            if (source == null)
                return;

            bool navigable = false;
            Dictionary<string, DataDimension> dimensionCache = new Dictionary<string, DataDimension>();
            foreach (IntersectionData id in source.IntersectionData)
            {
                string key = id.Column.Name;
                if (!dimensionCache.ContainsKey(key))
                    dimensionCache.Add(key, null);

                if (id.Row.IsDataSelectionDimension)
                {
                    dimensionCache[key] = id.Row;
                }
                else if (dimensionCache[key] != null)
                {
                    dimensionCache[key] = dimensionCache[key].Parent;
                }

                DataDimension dimension = dimensionCache[key];
                if (dimension != null)
                {
                    PathInfo pathInfo = BuildDataDimensionPath(dimension);
                    // Unlike the other setups, an item is navigable whenever its path has more
                    // than one fragment.
                    navigable = pathInfo.Fragments.Length > 1;
                    AggregatedDataItem item = new AggregatedDataItem(id, dimension.Name, id.ComputedValue ?? 0.0, id.Column.CellValueFormat, navigable);
                    if (!data.ContainsKey(pathInfo))
                        data.Add(pathInfo, new Dictionary<string, List<AggregatedDataItem>>());
                    if (!data[pathInfo].ContainsKey(key))
                        data[pathInfo].Add(key, new List<AggregatedDataItem>());
                    data[pathInfo][key].Add(item);
                }
            }

            series.AddRange(dimensionCache.Keys);
        }

        /// <summary>
        /// Walks up through the parents, inserting each name at the front; for C under B under A
        /// this gives A/B/C. A null dimension gives an empty path.
        /// </summary>
        private static PathInfo BuildDataDimensionPath(DataDimension dimension)
        {
            if (dimension == null)
                return new PathInfo();
            List<string> pathFragments = new List<string>();
            pathFragments.Add(dimension.Name);
            while (dimension.Parent != null)
            {
                pathFragments.Insert(0, dimension.Parent.Name);
                dimension = dimension.Parent;
            }
            return new PathInfo(pathFragments);
        }
    }

	
}
