// Stand-in for the platform's report view service client: not the maker's code. Reports are rows
// of the "reports" table of TorveNor.StandIn.PlatformStore (ReportDefinition: the report's columns,
// rows, matrix, tiles, charts, calendar entries, fields and favourites); a running view of a report
// is a row of "reportcontexts" (ReportViewContext). A view shows the report's rows that hold the
// text filter, sorted by the configured sorts and cut into pages of RowsPerPage rows; a view asked
// for with no groups keeps the report's own; its aggregation counts the rows (or sums MatrixSumField)
// by its groups against the matrix's columns. A Blurb view has only the rows' preview texts. A matrix
// stored without intersections gets them from the rows: where a row and a column dimension meet,
// the rows holding both names are counted and, with MatrixSumField, that field is summed.
using System;
using System.Collections.Generic;
using System.Linq;
using TorveNor.Design.Report.Calendar;
using TorveNor.Design.Report.Matrix;
using TorveNor.Design.Report.Service.Comunication;
using TorveNor.Design.Report.Tiles;
using TorveNor.ServiceLayer.Services.ContextData;
using TorveNor.ServiceLayer.Utilities;
using TorveNor.StandIn;

namespace TorveNor.Design.Report.Service
{
    public partial class ReportDefinition
    {
        public string ReportId { get; set; }
        public string Name { get; set; }
        public string FolderId { get; set; }
        public bool IsDefault { get; set; }
        public string DefaultTextViewGroupName { get; set; }
        public ReportColumnInfo[] Columns { get; set; } = new ReportColumnInfo[0];
        public ReportRow[] Rows { get; set; } = new ReportRow[0];
        public ReportMatrixOutput Matrix { get; set; }
        /// <summary>The field a matrix computed from the rows sums (else it counts the rows).</summary>
        public string MatrixSumField { get; set; }
        public Tile[] Tiles { get; set; } = new Tile[0];
        public ChartInfo[] Charts { get; set; } = new ChartInfo[0];
        public CalendarItem[] CalendarItems { get; set; } = new CalendarItem[0];
        public ReportFieldInfo[] Fields { get; set; } = new ReportFieldInfo[0];
        public AbstractDimension[] Dimensions { get; set; } = new AbstractDimension[0];
        public ReportViewConfiguration Configuration { get; set; } = new ReportViewConfiguration();
        /// <summary>The accounts that marked the report as a favourite.</summary>
        public List<string> FavoriteOf { get; set; } = new List<string>();
        /// <summary>The matrix dimensions hidden in a view ("row:" or "column:" and the dimension name).</summary>
        public List<string> HiddenDimensions { get; set; } = new List<string>();
    }

    public partial class ReportViewServiceClient : TorveNor.StandIn.StandInServiceClient
    {
        private static List<ReportDefinition> Reports { get { return PlatformStore.Table<ReportDefinition>("reports"); } }
        private static List<ReportViewContext> Contexts { get { return PlatformStore.Table<ReportViewContext>("reportcontexts"); } }

        public ReportViewContext BuildReportViewInfo(AbstractUserContext userContext, string reportId, string folderId, string oldContextId, string viewName,
            ReportViewConfiguration configuration, int pageIndex, ReportTextOutputType outputType)
        {
            lock (PlatformStore.Sync)
            {
                ReportDefinition report = Report(reportId);
                Contexts.RemoveAll(c => oldContextId != null && c.ContextId == oldContextId);
                var context = new ReportViewContext
                {
                    ContextId = Guid.NewGuid().ToString(),
                    ReportId = report.ReportId,
                    ReportName = report.Name,
                    FolderId = folderId ?? report.FolderId,
                    Configuration = configuration ?? report.Configuration ?? new ReportViewConfiguration(),
                    Charts = report.Charts,
                    HasCharts = report.Charts.Length > 0,
                    HasTiles = report.Tiles.Length > 0,
                    HasMatrix = report.Matrix != null,
                    HasCalendar = report.CalendarItems.Length > 0,
                    HasTextSummary = true,
                    HasBlurbSummary = report.Rows.Any(r => r.PreviewText != null),
                    HasPaging = true,
                    IsFavorite = report.FavoriteOf.Contains(AccountOf(userContext))
                };
                if (context.Configuration.Groups.Length == 0 && report.Configuration != null)
                    context.Configuration.Groups = report.Configuration.Groups;
                context.ReportAggregationData = Grouped(report, context.Configuration.Groups);
                Contexts.Add(context);
                Fill(context, report, pageIndex, outputType, report.Rows);
                PlatformStore.Save("reportcontexts");
                return context;
            }
        }

        public ReportViewContext UpdateReportViewInfo(AbstractUserContext userContext, string contextId, ReportViewConfiguration configuration, int pageIndex, ReportTextOutputType outputType)
        {
            return RefreshReportData(userContext, contextId, configuration, pageIndex, outputType);
        }

        public ReportViewContext RefreshReportData(AbstractUserContext userContext, string contextId, ReportViewConfiguration configuration, int pageIndex, ReportTextOutputType outputType)
        {
            lock (PlatformStore.Sync)
            {
                ReportViewContext context = Context(contextId);
                if (configuration != null)
                    context.Configuration = configuration;
                ReportDefinition report = Report(context.ReportId);
                context.ReportAggregationData = Grouped(report, context.Configuration.Groups);
                Fill(context, report, pageIndex, outputType, report.Rows);
                PlatformStore.Save("reportcontexts");
                return context;
            }
        }

        /// <summary>The view's rows behind one matrix cell: the rows whose values hold the cell's row and column names.</summary>
        public ReportViewContext LoadReportIntersectionData(AbstractUserContext userContext, string contextId, int pageIndex, ReportTextOutputType outputType, IntersectionData intersection, bool showAll)
        {
            lock (PlatformStore.Sync)
            {
                ReportViewContext context = Context(contextId);
                ReportDefinition report = Report(context.ReportId);
                IEnumerable<ReportRow> rows = report.Rows;
                if (intersection != null && !showAll)
                    rows = rows.Where(r => Holds(r, intersection.Row) && Holds(r, intersection.Column));
                Fill(context, report, pageIndex, outputType, rows.ToArray());
                return context;
            }
        }

        /// <summary>The view's rows of one tile: the rows that hold the tile's name (or the search key).</summary>
        public ReportViewContext LoadReportTileData(AbstractUserContext userContext, string contextId, int pageIndex, ReportTextOutputType outputType, string tileId, string searchKey)
        {
            lock (PlatformStore.Sync)
            {
                ReportViewContext context = Context(contextId);
                ReportDefinition report = Report(context.ReportId);
                Tile tile = report.Tiles.FirstOrDefault(t => t.Id == tileId);
                string key = !string.IsNullOrEmpty(searchKey) ? searchKey : tile != null ? tile.Name : null;
                Fill(context, report, pageIndex, outputType, report.Rows.Where(r => key == null || Contains(r, key)).ToArray());
                return context;
            }
        }

        public ReportViewResult LoadReportRawData(AbstractUserContext userContext, string reportId, string folderId)
        {
            lock (PlatformStore.Sync)
            {
                ReportDefinition report = Report(reportId);
                return new ReportViewResult { Rows = report.Rows, Columns = report.Columns, PageCount = 1, RowCount = report.Rows.Length };
            }
        }

        public ReportMatrixOutput ComputeReportViewInfoMatrix(AbstractUserContext userContext, string contextId)
        {
            return ComputeFilteredReportViewInfoMatrix(userContext, contextId, null);
        }

        /// <summary>The report's matrix without the hidden dimensions, and with only the rows whose name holds the search text.</summary>
        public ReportMatrixOutput ComputeFilteredReportViewInfoMatrix(AbstractUserContext userContext, string contextId, string searchText)
        {
            lock (PlatformStore.Sync)
            {
                ReportDefinition report = Report(Context(contextId).ReportId);
                if (report.Matrix == null)
                    return null;
                Func<DataDimension, bool> rowShown = d => !report.HiddenDimensions.Contains("row:" + d.Name)
                    && (string.IsNullOrEmpty(searchText) || (d.Name ?? "").IndexOf(searchText, StringComparison.OrdinalIgnoreCase) >= 0);
                Func<DataDimension, bool> columnShown = d => !report.HiddenDimensions.Contains("column:" + d.Name);
                var matrix = new ReportMatrixOutput
                {
                    Rows = report.Matrix.Rows.Where(rowShown).ToArray(),
                    Columns = report.Matrix.Columns.Where(columnShown).ToArray(),
                    ShowIntersectionData = report.Matrix.ShowIntersectionData,
                };
                matrix.IntersectionData = Aggregated(report).IntersectionData.Where(i => (i.Row == null || matrix.Rows.Any(r => r.DimensionId == i.Row.DimensionId))
                    && (i.Column == null || matrix.Columns.Any(c => c.DimensionId == i.Column.DimensionId))).ToArray();
                foreach (DataDimension dimension in matrix.Rows.Concat(matrix.Columns))
                    LinkParents(dimension);
                return matrix;
            }
        }

        public void HideMatrixDimensionByName(AbstractUserContext userContext, string contextId, string dimensionId, string dimensionName, bool isRow)
        {
            SetDimensionShown(contextId, dimensionName, isRow, false);
        }

        public void ShowMatrixDimensionByName(AbstractUserContext userContext, string contextId, string dimensionId, string dimensionName, bool isRow)
        {
            SetDimensionShown(contextId, dimensionName, isRow, true);
        }

        public Tile[] GetTiles(AbstractUserContext userContext, string contextId)
        {
            lock (PlatformStore.Sync)
                return Report(Context(contextId).ReportId).Tiles;
        }

        public ReportFieldInfo[] GetFields(AbstractUserContext userContext, string contextId)
        {
            lock (PlatformStore.Sync)
                return Report(Context(contextId).ReportId).Fields;
        }

        public AbstractDimension[] GetDimensionsForType(AbstractUserContext userContext, string typeName)
        {
            lock (PlatformStore.Sync)
                return Reports.Where(r => r.Fields.Any(f => f.FullTypeName == typeName)).SelectMany(r => r.Dimensions).GroupBy(d => d.DimensionTypeName).Select(g => g.First()).ToArray();
        }

        public CalendarItem[] GetCalendarForCalendarSummary(AbstractUserContext userContext, string contextId, DateTime first, DateTime last, string searchText)
        {
            lock (PlatformStore.Sync)
                return Report(Context(contextId).ReportId).CalendarItems.Where(i => i.StartDate.Date >= first.Date && i.StartDate.Date <= last.Date
                    && (string.IsNullOrEmpty(searchText) || (i.Title ?? "").IndexOf(searchText, StringComparison.OrdinalIgnoreCase) >= 0)).ToArray();
        }

        public ReportViewInfo GetReportViewInfo(AbstractUserContext userContext, string reportId)
        {
            lock (PlatformStore.Sync)
            {
                ReportDefinition report = Report(reportId);
                return new ReportViewInfo { ReportId = report.ReportId, DefaultTextViewGroupName = report.DefaultTextViewGroupName };
            }
        }

        /// <summary>The reports of the current folder (or else of the default folder), each a leaf of the tree.</summary>
        public ReportForTree[] GetReportsForTree(AbstractUserContext userContext, string defaultReportId, string defaultFolderId, string currentFolderId,
            bool includeShared, bool includeFolders, bool includeEmpty, string searchText, string[] reportTypes, string[] excludedIds)
        {
            lock (PlatformStore.Sync)
            {
                string folderId = Reports.Any(r => r.FolderId == currentFolderId) ? currentFolderId : defaultFolderId;
                return Reports.Where(r => r.FolderId == folderId || r.ReportId == defaultReportId).Select(Node).ToArray();
            }
        }

        /// <summary>A node for each folder that has reports, holding them.</summary>
        public ReportForTree[] GetFolderReportsForTree(AbstractUserContext userContext, string folderId, bool includeShared, string searchText, string[] reportTypes)
        {
            lock (PlatformStore.Sync)
                return Reports.Where(r => folderId == null || r.FolderId == folderId).GroupBy(r => r.FolderId)
                    .Select(g => new ReportForTree { Id = g.Key, Name = g.Key, Children = g.Select(Node).ToArray() }).ToArray();
        }

        public void AddReportToFavorites(AbstractUserContext userContext, string reportId)
        {
            lock (PlatformStore.Sync)
            {
                ReportDefinition report = Report(reportId);
                string account = AccountOf(userContext);
                if (!report.FavoriteOf.Contains(account))
                    report.FavoriteOf.Add(account);
                PlatformStore.Save("reports");
            }
        }

        public void RemoveReportFromFavorites(AbstractUserContext userContext, string reportId)
        {
            lock (PlatformStore.Sync)
            {
                Report(reportId).FavoriteOf.Remove(AccountOf(userContext));
                PlatformStore.Save("reports");
            }
        }

        public void SaveReport(AbstractUserContext userContext, string contextId, ReportViewConfiguration configuration)
        {
            lock (PlatformStore.Sync)
            {
                Report(Context(contextId).ReportId).Configuration = configuration;
                PlatformStore.Save("reports");
            }
        }

        /// <summary>Saves a copy of the view's report under a new name; the context then shows the copy.</summary>
        public ReportViewContext SaveReportAs(AbstractUserContext userContext, string contextId, string name, ReportViewConfiguration configuration, bool shared)
        {
            lock (PlatformStore.Sync)
            {
                ReportViewContext context = Context(contextId);
                ReportDefinition source = Report(context.ReportId);
                var copy = new ReportDefinition
                {
                    ReportId = Guid.NewGuid().ToString(), Name = name, FolderId = source.FolderId, DefaultTextViewGroupName = source.DefaultTextViewGroupName,
                    Columns = source.Columns, Rows = source.Rows, Matrix = source.Matrix, Tiles = source.Tiles, Charts = source.Charts,
                    CalendarItems = source.CalendarItems, Fields = source.Fields, Dimensions = source.Dimensions, Configuration = configuration
                };
                Reports.Add(copy);
                context.ReportId = copy.ReportId;
                context.ReportName = copy.Name;
                context.Configuration = configuration;
                PlatformStore.Save("reports");
                PlatformStore.Save("reportcontexts");
                return context;
            }
        }

        /// <summary>An editing context over the view's configuration (see ContextProviderServiceClient).</summary>
        public string BuildRuntimeEditContext(AbstractUserContext userContext, string contextId)
        {
            lock (PlatformStore.Sync)
                return new TorveNor.Design.Form.FormEditServiceClient().GetEditObjectContext(userContext, new DataPair { Name = "Configuration", OutputValue = Context(contextId).Configuration });
        }

        private static void Fill(ReportViewContext context, ReportDefinition report, int pageIndex, ReportTextOutputType outputType, ReportRow[] rows)
        {
            ReportViewConfiguration configuration = context.Configuration ?? new ReportViewConfiguration();
            IEnumerable<ReportRow> shown = rows.Where(r => string.IsNullOrEmpty(configuration.TextFilter) || Contains(r, configuration.TextFilter));
            foreach (string sort in (configuration.Sorts ?? new string[0]).Reverse())
                shown = shown.OrderBy(r => Convert.ToString(Value(r, sort)), StringComparer.OrdinalIgnoreCase);
            ReportRow[] all = shown.ToArray();
            int perPage = configuration.RowsPerPage > 0 ? configuration.RowsPerPage : Math.Max(all.Length, 1);
            ReportRow[] page = all.Skip(pageIndex * perPage).Take(perPage).ToArray();
            context.ReportViewResult = new ReportViewResult
            {
                Rows = page,
                Columns = report.Columns,
                PageIndex = pageIndex,
                PageCount = (all.Length + perPage - 1) / perPage,
                RowCount = all.Length,
                TextOutput = outputType == ReportTextOutputType.Blurb ? null : page.Select(r => new ReportTextOutput { ItemText = string.Join(" ", r.Data.Select(d => Convert.ToString(d.OutputValue))) }).ToArray(),
                BlurbOutput = page.Where(r => r.PreviewText != null).Select(r => new ReportTextOutput { ItemText = r.PreviewText }).ToArray()
            };
        }

        private static ReportMatrixOutput Aggregated(ReportDefinition report)
        {
            ReportMatrixOutput matrix = report.Matrix;
            if (matrix == null || matrix.IntersectionData.Length > 0)
                return matrix;
            Func<DataDimension, IEnumerable<DataDimension>> all = null;
            all = d => new[] { d }.Concat((d.Children ?? new List<DataDimension>()).SelectMany(all));
            var computed = new ReportMatrixOutput { Rows = matrix.Rows, Columns = matrix.Columns, ShowIntersectionData = matrix.ShowIntersectionData };
            computed.IntersectionData = matrix.Rows.SelectMany(all).SelectMany(row => matrix.Columns.SelectMany(all).Select(column =>
                Cell(report, row, column, report.Rows.Where(r => Holds(r, row))))).ToArray();
            return computed;
        }

        /// <summary>Where a row and a column meet: the rows that hold the column counted, or MatrixSumField summed over them.</summary>
        private static IntersectionData Cell(ReportDefinition report, DataDimension row, DataDimension column, IEnumerable<ReportRow> rows)
        {
            ReportRow[] held = rows.Where(r => Holds(r, column)).ToArray();
            return new IntersectionData
            {
                Row = row, Column = column, DataRowCount = held.Length,
                ComputedValue = report.MatrixSumField == null ? held.Length : held.Sum(r => Convert.ToDecimal(Value(r, report.MatrixSumField) ?? 0))
            };
        }

        /// <summary>The rows aggregated by the groups, else by the report's own (the first group's values, each holding
        /// the next group's values among its rows), against the matrix's columns; with no groups, the matrix.</summary>
        private static ReportMatrixOutput Grouped(ReportDefinition report, string[] groups)
        {
            if (groups == null || groups.Length == 0)
                groups = report.Configuration?.Groups;
            if (report.Matrix == null || groups == null || groups.Length == 0)
                return Aggregated(report);
            var cells = new List<IntersectionData>();
            Func<IEnumerable<ReportRow>, int, DataDimension, List<DataDimension>> level = null;
            level = (rows, depth, parent) => depth == groups.Length ? new List<DataDimension>() : rows.GroupBy(r => Convert.ToString(Value(r, groups[depth]))).Select(g =>
            {
                var row = new DataDimension { DimensionId = (parent == null ? "" : parent.DimensionId + "/") + g.Key, Name = g.Key, IsDataSelectionDimension = true, Parent = parent };
                cells.AddRange(report.Matrix.Columns.Select(column => Cell(report, row, column, g)));
                row.Children = level(g, depth + 1, row);
                return row;
            }).ToList();
            DataDimension[] grouped = level(report.Rows, 0, null).ToArray();
            return new ReportMatrixOutput { Rows = grouped, Columns = report.Matrix.Columns, IntersectionData = cells.ToArray(), ShowIntersectionData = report.Matrix.ShowIntersectionData };
        }

        private static void SetDimensionShown(string contextId, string dimensionName, bool isRow, bool shown)
        {
            lock (PlatformStore.Sync)
            {
                ReportDefinition report = Report(Context(contextId).ReportId);
                string key = (isRow ? "row:" : "column:") + dimensionName;
                report.HiddenDimensions.Remove(key);
                if (!shown)
                    report.HiddenDimensions.Add(key);
                PlatformStore.Save("reports");
            }
        }

        private static void LinkParents(DataDimension dimension)
        {
            foreach (DataDimension child in dimension.Children ?? new List<DataDimension>())
            {
                child.Parent = dimension;
                LinkParents(child);
            }
        }

        private static ReportForTree Node(ReportDefinition report)
        {
            return new ReportForTree { Id = report.ReportId, Name = report.Name, IsReport = true, IsDefault = report.IsDefault };
        }

        private static object Value(ReportRow row, string name)
        {
            DataPair pair = row.Data.FirstOrDefault(d => d.Name == name);
            return pair == null ? null : pair.OutputValue;
        }

        private static bool Contains(ReportRow row, string text)
        {
            return row.Data.Any(d => Convert.ToString(d.OutputValue).IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0);
        }

        private static bool Holds(ReportRow row, DataDimension dimension)
        {
            return dimension == null || dimension.DimensionType == DataDimensionType.Totals || row.Data.Any(d => string.Equals(Convert.ToString(d.OutputValue), dimension.Name, StringComparison.OrdinalIgnoreCase));
        }

        private static string AccountOf(AbstractUserContext userContext)
        {
            try { return Authentication.AccountIDFor(userContext); }
            catch (UnauthorizedAccessException) { return null; }
        }

        private static ReportDefinition Report(string reportId)
        {
            ReportDefinition report = Reports.FirstOrDefault(r => r.ReportId == reportId);
            if (report == null)
                throw new ArgumentException("No report " + reportId);
            return report;
        }

        private static ReportViewContext Context(string contextId)
        {
            ReportViewContext context = Contexts.FirstOrDefault(c => c.ContextId == contextId);
            if (context == null)
                throw new ArgumentException("No report view " + contextId);
            return context;
        }
    }
}
