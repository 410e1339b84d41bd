/*
 * Builds the label and value arrays that a chart on an HTML page draws from a report view.
 * GetChartArray asks ReportViewServiceClient for a view context, takes intersection cells either
 * from the computed matrix or from the context's aggregation data, and sums cells that share a
 * group name and column. It then flattens them into parallel label and value lists. When grouping
 * or resorting is asked for, the values are dealt into column groups by position, the largest bars
 * in each group are kept and the rest are summed into "Other" entries. The result goes back as
 * JSON holding values, labels, column count, column names and a row count.
 */
using Decisions.Web.Mvc.Host.Areas.HtmlPage.Utilities;
using Decisions.Web.Security;
using TorveNor.Design.Report.Matrix;
using TorveNor.Design.Report.Service;
using TorveNor.Design.Report.Service.Comunication;
using TorveNor.ServiceLayer.Services.ContextData;
using TorveNor.ServiceLayer.Utilities;
using System;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Web;
using System.Web.Mvc;

/// <summary>
/// API for HTML Page.
/// </summary>
namespace Decisions.Web.Mvc.Host.Areas.HtmlPage.Controllers
{
    public partial class PageController : Controller
    {
        /// <summary>
        /// seriesName is a comma list of group names used to narrow the data for a drill-down, with
        /// currentDrillLevel setting how deep names are built. chartSeries is a comma list of
        /// column names to keep. putAnyGroupOverXIntoOtherCategory with groupsOverXCount, or
        /// shldResort, switches to the grouped-bar output.
        /// </summary>
        public JsonResult GetChartArray(string reportId, string folderId, string oldContextId, bool putAnyGroupOverXIntoOtherCategory, int groupsOverXCount, bool useMatrixAsSource, bool shldResort = false, string seriesName = "", int currentDrillLevel = -1, string chartSeries = null)
        {
            // Get Report View info
            ReportViewServiceClient client = new ReportViewServiceClient();
            ReportViewContext ctx = null;
            ReportViewConfiguration config = new ReportViewConfiguration();
            ReportTextOutputType output = ReportTextOutputType.Html;

            AbstractUserContext user = ((DecisionsIdentity)User.Identity).UserContext;

            ctx = client.BuildReportViewInfo(user, reportId, folderId, oldContextId, "", config, 0, output);
            // A missing context returns a JSON empty string instead of the usual object, so
            // callers get one of two shapes.
            if (ctx == null) return Json(string.Empty);

            List<string> columns = new List<string>();
            List<float> col = new List<float>();
            List<string> x = new List<string>();

            Output outputs = null;

            IntersectionData[] data;
            int colCount;
            // Get the column names
            int rowCnt;

            if (useMatrixAsSource)
            {
                // Matrix started as a Enumerable
                outputs = client.ComputeReportViewInfoMatrix(user, ctx.ContextId);

                data = outputs.IntersectionData;

                columns.AddRange(outputs.Columns.Select(column => column.Name));
                // Matrix output is treated as a single group level, which sets how GetName and
                // GetDuplicateRows are called below.
                rowCnt = 1;
                // Get column count
                colCount = outputs.Columns.Select(n => n.Name).ToList().Distinct().Count();
            }
            else
            {
                if (ctx.ReportAggregationData == null) return Json(string.Empty);

                // started as a chart
                if (chartSeries == null)
                {
                    columns.AddRange(ctx.ReportAggregationData.Columns.Select(column => column.Name));

                    data = ctx.ReportAggregationData.IntersectionData;

                    // Get column count
                    colCount = ctx.ReportAggregationData.Columns.Select(n => n.Name).ToList().Distinct().Count();
                }
                else
                {
                    // The listed names are used as given, and colCount counts every
                    // comma-separated part, including repeats.
                    columns.AddRange(chartSeries.Split(','));

                    data = ctx.ReportAggregationData.IntersectionData
                        .Where(column => chartSeries.Split(',').Contains(column.Column.Name)).ToArray();

                    // Get column count
                    colCount = chartSeries.Split(',').Count();
                }

                // Get row counts
                rowCnt = ctx.Configuration.Groups.Count();
            }

            // tmpRowCnt is the value reported as ctxRowCount. It is taken before later calls that
            // receive rowCnt by reference.
            int tmpRowCnt = rowCnt;
            if (seriesName != "")
            {
                int dataCnt = rowCnt;
                string[] arrSeriesName = seriesName.Split(',');
                IntersectionData[] newData = null;
                // Each series narrows the previous result, with a level that drops by one per
                // series. For example, with rowCnt 3, "East,Q1" filters on East at 3 and then Q1
                // at 2.
                foreach (string series in arrSeriesName)
                {
                    if (newData == null)
                        newData = data;
                    newData = GetDuplicateRows(newData, series, dataCnt--);
                }
                // For example, rowCnt 3 with currentDrillLevel 1 gives 2. The default of -1 gives
                // rowCnt + 1.
                tmpRowCnt = rowCnt - currentDrillLevel;
                List<string> keys = new List<string>();

                foreach (var newdata in newData)
                {
                    string columnName = newdata.Column.Name;

                    int i = 1;
                    var name = GetName(newdata.Row, ref i, "", tmpRowCnt);

                    // Each name is handled once, by the first intersection that produces it.
                    if (keys.Contains(name))
                        continue;

                    keys.Add(name);
                    IntersectionData[] newDuplicateRows = GetDuplicateRows(newData, name, rowCnt - currentDrillLevel);

                    List<IntersectionData> results = new List<IntersectionData>();
                    decimal? result = 0;

                    List<IntersectionData> newDupes = new List<IntersectionData>(newDuplicateRows);
                    foreach (var duplicateIntersection in newDuplicateRows.Select(a => a))
                    {
                        if (duplicateIntersection.Column.Name == columnName)
                            results.Add(duplicateIntersection);
                    }

                    // Unlike the non-drill branch, a single match is enough here. With one match
                    // the sum is just the intersection's own value added to 0.
                    if (results != null && results.Count() >= 1)
                    {
                        foreach (var intersection in results)
                        {
                            if (intersection != newdata)
                            {
                                result = result + intersection.ComputedValue;
                                newDupes.Remove(intersection);
                            }
                        }
                        // The merged sum is written into the current intersection, as in the
                        // branch below. This changes ComputedValue on the shared intersection
                        // object, so later passes see the summed value.
                        newdata.ComputedValue = result + newdata.ComputedValue;
                        // Entries not removed above become chart points labelled with the group
                        // name. These include entries from other columns.
                        foreach (var dup in newDupes)
                        {
                            // Values go through their text form into a float.
                            float dupValue = 0;
                            // A null ComputedValue gives an empty string, which fails to parse and
                            // leaves 0.
                            float.TryParse((dup.ComputedValue).ToString(), out dupValue);
                            col.Add(dupValue);
                            x.Add(name);
                        }
                    }
                }
            }
            else
            {
                var newDupes = new List<IntersectionData>(data);
                List<string> cols = new List<string>();
                foreach (var intersectionsData in data)
                {
                    // START EXTRA DATA REMOVAL
                    int i = 1;
                    // Totals rows leave only the output list. They still go through the merging
                    // steps below.
                    if (intersectionsData.Row != null && intersectionsData.Row.DimensionType == DataDimensionType.Totals)
                        newDupes.Remove(intersectionsData);

                    if (intersectionsData.Row == null)
                        continue;

                    var name = GetName(intersectionsData.Row, ref i, "", -1);

                    // GetName advances i by reference. Intersections whose count stays below
                    // rowCnt are skipped, so only rows that reach the deepest configured group are
                    // merged.
                    if (i < rowCnt)
                        continue;

                    var columnName = intersectionsData.Column.Name;
                    // The name_column key makes sure each group and column pair is merged only
                    // once.
                    if (cols.Contains($"{name}_{columnName}"))
                        continue;

                    cols.Add($"{name}_{columnName}");

                    decimal? result = 0;
                    IntersectionData[] newDuplicateRows = GetDuplicateRows(data, name, rowCnt);
                    List<IntersectionData> results = new List<IntersectionData>();
                    foreach (var duplicateIntersection in newDuplicateRows)
                    {
                        // Get columns of all groups
                        if (duplicateIntersection.Column.Name == columnName)
                            results.Add(duplicateIntersection);
                    }

                    // Merging needs at least two matching cells. The others are folded into this
                    // one and dropped from the output list.
                    if (results != null && results.Count() > 1)
                    {
                        foreach (var intersection in results)
                        {
                            if (intersection != intersectionsData)
                            {
                                result = result + intersection.ComputedValue;
                                newDupes.Remove(intersection);
                            }
                        }
                        if (intersectionsData != null)
                            intersectionsData.ComputedValue = result + intersectionsData.ComputedValue;
                    }
                }
                List<string> strArr = new List<string>();
                List<IntersectionData> groupName = new List<IntersectionData>();
                foreach (var newDupe in newDupes)
                {
                    var cnt = 0;
                    // Entries that agree on column, value and group name collapse to one. For
                    // example, column "Sales", value 12 and group "East" give the key
                    // "Sales12East".
                    var val = newDupe.Column.Name + newDupe.ComputedValue.ToString() + GetName(newDupe.Row, ref cnt, "", -1);
                    if (strArr.Contains(val))
                        continue;

                    strArr.Add(val);
                    groupName.Add(newDupe);
                }
                foreach (var grpName in groupName)
                {
                    // rowCnt is passed by reference here. When the built name is empty, the row's
                    // own name is used as the label.
                    if (GetName(grpName.Row, ref rowCnt, "", -1) != "")
                    {
                        x.Add(GetName(grpName.Row, ref rowCnt, "", -1));

                        float result = 0;
                        float.TryParse((grpName.ComputedValue).ToString(), out result);

                        col.Add(result);
                    }
                    else
                    {
                        x.Add(grpName.Row.Name);
                        float grpValue = 0;
                        float.TryParse((grpName.ComputedValue).ToString(), out grpValue);
                        col.Add(grpValue);
                    }
                }
            }

            int cntr = 0;
            // x and col are always filled together, so label i pairs with value i.
            var dataPairs = x.Select((p, i) => new DataPair() { Name = p, OutputValue = col.ToList()[i] }).ToList();

            // && binds tighter than ||, so shldResort alone takes this path. Otherwise it needs
            // more points than groupsOverXCount.
            if (putAnyGroupOverXIntoOtherCategory && groupsOverXCount < col.Count || shldResort)
            {
                List<int> groupValues = new List<int>();
                List<string> groupNames = new List<string>();
                var groupedBarsList = new List<GroupedBars>();

                for (int i = 0; i < x.Count; i++)
                {
                    // Points are dealt into groups by position. With colCount 3, positions 0, 1, 2
                    // and 3 get groups 0, 1, 2 and 0.
                    if (cntr == colCount)
                    {
                        cntr = 0;
                    }

                    GroupedBars newGroupedbar = new GroupedBars();
                    newGroupedbar.GroupNo = (cntr).ToString();
                    newGroupedbar.StackName = x[i];
                    // Convert.ToInt32 rounds to the nearest integer and sends ties to even, so 2.5
                    // becomes 2 and 3.5 becomes 4.
                    newGroupedbar.StackValue = Convert.ToInt32(col[i]);

                    groupedBarsList.Add(newGroupedbar);
                    cntr++;
                }

                var includedGroupedBars = new List<GroupedBars>();
                var otherGroupedBars = new List<GroupedBars>();
                otherGroupedBars.AddRange(groupedBarsList);

                int numberOfGroupedBarsThatNeedToBeSelected = groupedBarsList.Count / colCount;
                int tmpCnt = 0;
                for (int i = 0; i < colCount; i++)
                {
                    // Group numbers are strings, so they are matched against i.ToString().
                    var topBars = groupedBarsList.Where(p => p.GroupNo == i.ToString())
                        .OrderByDescending(p => p.StackValue).ToList();

                    // This takes the groupsOverXCount largest bars from each group. A group
                    // holding fewer bars contributes all of them.
                    for (int j = 0; j < groupsOverXCount && j < topBars.Count; j++)
                    {
                        includedGroupedBars.Add(topBars[j]);
                    }
                    tmpCnt += numberOfGroupedBarsThatNeedToBeSelected;
                }

                foreach (GroupedBars groupedbar in includedGroupedBars)
                {
                    otherGroupedBars.Remove(groupedbar);
                }

                // Bars not kept are summed per group. For example, with colCount 2,
                // groupsOverXCount 2, labels A,A,B,B,C,C and values 5,1,3,4,2,6, group 0 holds A5,
                // B3 and C2, and group 1 holds A1, B4 and C6. The kept bars are A5, B3, C6 and B4,
                // and the Other sums are 2 for group 0 and 1 for group 1.
                var grpByGroup = from d in otherGroupedBars
                                 group d by d.GroupNo into groupedPerResult
                                 select new
                                 {
                                     GroupNo = groupedPerResult.Key,
                                     Sum = groupedPerResult.Sum(s => s.StackValue)
                                 };

                List<DataPair> otherEntries = new List<DataPair>();
                foreach (var dp in grpByGroup)
                {
                    otherEntries.Add(new DataPair("Other", dp.Sum));
                }

                // The distinct stack names of kept bars, except "Total", are used to pad groups
                // that kept nothing.
                var distinctKeys = includedGroupedBars.GroupBy(a => a.StackName).Where(a => a.Key != "Total");

                List<GroupedBars> emptyGroupedBars = new List<GroupedBars>();
                var distinctGroupNo = groupedBarsList.Select(p => p.GroupNo).Distinct();
                foreach (var grp in distinctGroupNo)
                {
                    foreach (var distinctKey in distinctKeys)
                    {
                        // This check depends only on the group. A group with no kept bars gets one
                        // zero-valued bar for each distinct name.
                        bool check = includedGroupedBars.Where(p => p.GroupNo == grp).Any();
                        if (!check)
                        {
                            GroupedBars newgroup = new GroupedBars();
                            newgroup.GroupNo = grp;
                            newgroup.StackName = distinctKey.Key;
                            newgroup.StackValue = 0;
                            emptyGroupedBars.Add(newgroup);
                        }
                    }
                }

                includedGroupedBars.AddRange(emptyGroupedBars);

                // GroupNo is ordered as text, so "10" sorts before "2".
                var result = from p in includedGroupedBars
                             orderby p.StackName, p.GroupNo
                             select p;

                foreach (var f in result)
                {
                    groupValues.Add(f.StackValue);
                    groupNames.Add(f.StackName);
                }
                // Other entries follow the kept bars, one per group that had leftovers, and their
                // values are cast to int.
                foreach (DataPair keyValuePair in otherEntries)
                {
                    groupNames.Add(keyValuePair.Name);
                    groupValues.Add((int)keyValuePair.OutputValue);
                }



                if (shldResort)
                {

                    groupNames.Clear();
                    groupValues.Clear();

                    // Resorting discards the lists built above. It outputs every bar outside group
                    // "0", ordered by stack name in descending order, with no Other entries.
                    var forOtherNames = groupedBarsList.Where(p => p.GroupNo != "0").ToList().OrderByDescending(a => a.StackName).ToList();
                    foreach (var bar in forOtherNames)
                    {
                        groupNames.Add(bar.StackName);
                        groupValues.Add(bar.StackValue);
                    }
                }

                // dat and key are parallel arrays. cl is colCount, col holds the column names, and
                // ctxRowCount is tmpRowCnt.
                return Json(new
                {
                    dat = groupValues,
                    key = groupNames,
                    cl = colCount,
                    col = columns.ToArray(),
                    ctxRowCount = tmpRowCnt
                });
            }



            // Without grouping, every point is returned in its original order as float values.
            List<float> stackValues = new List<float>();
            List<string> stackNames = new List<string>();

            foreach (var dp in dataPairs)
            {
                stackValues.Add((float)dp.OutputValue);
                stackNames.Add(dp.Name);
            }

            return Json(new
            {
                dat = stackValues,
                key = stackNames,
                cl = colCount,
                col = columns.ToArray(),
                ctxRowCount = tmpRowCnt
            });
        }
    }
}
