/*
 * Backs an HTML report grid with one JSON and three view actions: DisplayGridPage fetches a page
 * of report rows from the report view service, turns each row into a dictionary keyed by field
 * name and returns grid paging data with per-cell and per-row colors. ShowReportForCell finds one
 * matrix cell by row and column id and returns the report rows behind that intersection in the
 * same row shape. RunReport, CallReportForCell and ChartReport only fill a model or ViewData for
 * their views, and ShowMatrixIntersectionDataActions loads the Navigate and Run actions of one
 * entity with a placeholder when there are none. Every row dictionary gets "id", "_actions"
 * (entity actions as JSON with ISO dates) and "_preview" entries, and sorting by sidx/sord covers
 * only the rows of the returned page.
 */
using Decisions.Web.Mvc.Host.Areas.Report.Models;
using Decisions.Web.Mvc.Host.Areas.HtmlPage.Models;
using Decisions.Web.Mvc.Host.Controllers;
using Decisions.Web.Mvc.Host.Helpers;
using Decisions.Web.Security;
using TorveNor.Design.Report;
using TorveNor.Design.Report.Matrix;
using TorveNor.Design.Report.Service;
using TorveNor.Design.Report.Service.Comunication;
using TorveNor.ServiceLayer;
using TorveNor.ServiceLayer.Actions;
using TorveNor.ServiceLayer.Actions.Common;
using TorveNor.ServiceLayer.Services.ContextData;
using TorveNor.ServiceLayer.Services.Folder;
using TorveNor.ServiceLayer.Utilities;
using TorveNor.Utilities.Data;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Welnotec.Components.Page.ReportViewer;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;

namespace Decisions.Web.Mvc.Host.Areas.HtmlPage.Controllers
{
	public partial class PageController : Controller
	{
		/// <summary>
		/// Returns one page of a report as grid JSON; currentPage is one-based, and reportContextId
		/// chooses between building a new report context and refreshing an existing one.
		/// </summary>
		public JsonResult DisplayGridPage(string reportId, string folderId, string reportContextId,
			int numberOfRowsPerPage = 500, int currentPage = 1, string instanceId = "", string sidx = "",
			string sord = "", string searchString = "", string filterByData = "")
		{
			AbstractUserContext abstractUserContext = ((DecisionsIdentity)User.Identity).UserContext;

			ReportViewServiceClient viewServiceClient = new ReportViewServiceClient();

			// Kept apart from currentPage so the zero-based index below is derived from one value;
			// currentPage 1 becomes index 0, and 0 or a negative value is clamped to 0.
			int pageForStats = currentPage;

			ReportViewConfiguration configuration = new ReportViewConfiguration();
			configuration.RowsPerPage = numberOfRowsPerPage;
			List<DataPair> filterData = new List<DataPair>();

			// filterByData holds comma-separated "name:value" pairs, e.g. "status:open,owner:ann"
			// gives two DataPairs, status=open and owner=ann.
			if (!string.IsNullOrWhiteSpace(filterByData))
			{
				string[] datapairs = filterByData.Split(',');
				foreach (var dp in datapairs)
				{
					var split = dp.Split(':');
					DataPair filterDataPair = new DataPair();
					filterDataPair.Name = split[0];
					filterDataPair.OutputValue = split[1];
					filterData.Add(filterDataPair);
				}
			}

			if (!string.IsNullOrWhiteSpace(searchString))
			{
				// The search text goes both to the service as a TextFilter and into the row loop
				// below, where rows are matched again on their output values.
				configuration.TextFilter = searchString;
			}

			ReportViewContext viewInfo = null;
			if (string.IsNullOrWhiteSpace(reportContextId))
			{
				// No context id yet, so a new report view is built for the clamped page index with
				// no extra inputs.
				viewInfo = viewServiceClient.BuildReportViewInfo(abstractUserContext, reportId, folderId, null, null,
					configuration, Math.Max(0, pageForStats - 1), ReportTextOutputType.Default);
			}
			else
			{
				// When a context id is given, the existing report context is refreshed for the
				// zero-based index of currentPage.
				viewInfo = viewServiceClient.RefreshReportData(abstractUserContext, reportContextId, configuration, Math.Max(0, pageForStats - 1),
				ReportTextOutputType.Default);
			}

			List<Dictionary<string, object>> rowCollection = new List<Dictionary<string, object>>();

			List<ReportViewerCellColoring> cellColorList = new List<ReportViewerCellColoring>();
			List<ReportViewerCellColoring> rowColorList = new List<ReportViewerCellColoring>();

			// Each service row becomes a dictionary; whether it joins the response depends on the
			// search and filter checks, while its colors are gathered separately.
			foreach (var row in viewInfo.ReportViewResult.Rows)
			{
				bool hasSearchString = false;
				bool doesNOTMatchDataFilters = false;
				Dictionary<string, object> rd = new Dictionary<string, object>();
				foreach (DataPair data in row.Data)
				{
					// A row matches the search if any single cell's text contains the search
					// string, ignoring case.
					if (!string.IsNullOrWhiteSpace(searchString))
					{
						if (data.OutputValue != null && data.OutputValue.ToString().IndexOf(searchString, StringComparison.OrdinalIgnoreCase) >= 0)
						{
							hasSearchString = true;
						}
					}
					// Dates are formatted with the DateTimeFormat of the column whose FieldName
					// equals the data name; if no column matches, the field gets no entry in the
					// row.
					if (data.OutputValue != null && data.OutputValue is DateTime)
					{
						foreach (ReportColumnInfo ci in viewInfo.Configuration.Columns)
						{
							if (ci.FieldName == data.Name)
							{
								rd[data.Name] = DateTimeFormatting(Convert.ToDateTime(data.OutputValue), ci.DateTimeFormat);
								break;
							}

						}

					}
					else
					{
						// Null values become empty strings so the grid never receives null cells.
						rd[data.Name] = ((data.OutputValue == null) ? string.Empty : data.OutputValue);
					}

				}
				// True only when none of the filter pairs equals a cell of this row (same name,
				// values compared lowercased), so a row passes if any one filter matches; with
				// "status:open,owner:ann" a row whose owner is "Ann" passes even if status is
				// closed.
				doesNOTMatchDataFilters = filterData.ToArray().Where(x => row.Data.FirstOrDefault(z => z.Name == x.Name && z.OutputValue != null && z.OutputValue.ToString().ToLower() == x.OutputValue.ToString().ToLower()) != null).ToArray().Length == 0;

				// With filters present, a row that matches no filter gets no id, actions or
				// preview, which also keeps it out of the color lists below.
				if (filterData.Count > 0)
				{
					if (!doesNOTMatchDataFilters)
					{
						if (!rd.Keys.Contains("id"))
						{
							// The id joins instanceId and the first entity action's EntityID, then
							// strips spaces, slashes, braces, dots, brackets and colons;
							// instanceId "abc" with EntityID "{1.2}" gives "abc12", and a row
							// without actions gets just "abc".
							rd.Add("id", string.Format("{0}{1}", instanceId, (row.EntityActions != null && row.EntityActions.Count() != 0) ? row.EntityActions[0].EntityID : "").Replace(" ", "").Replace("/", "").Replace("\\", "").Replace("{", "").Replace("}", "").Replace(".", "")
					.Replace("[", "")
					.Replace("]", "")
					.Replace(":", ""));
						}
						string serializedActions = JsonConvert.SerializeObject(row.EntityActions, new IsoDateTimeConverter());

						rd.Add("_actions", serializedActions);
						rd.Add("_preview", row.PreviewText);
					}
				}
				else
				{
					if (!rd.Keys.Contains("id"))
					{
						// Same stripping as in the filtered branch, with an underscore between the
						// parts: "abc" and "{1.2}" give "abc_12".
						rd.Add("id", string.Format("{0}_{1}", instanceId, (row.EntityActions != null && row.EntityActions.Count() != 0) ? row.EntityActions[0].EntityID : "").Replace(" ", "").Replace("/", "").Replace("\\", "").Replace("{", "").Replace("}", "").Replace(".", "")
					.Replace("[", "")
					.Replace("]", "")
					.Replace(":", ""));
					}
					string serializedActions = JsonConvert.SerializeObject(row.EntityActions, new IsoDateTimeConverter());

					rd.Add("_actions", serializedActions);
					rd.Add("_preview", row.PreviewText);
				}

				// A row is returned only if it passes the search (or no search was given) and,
				// when filters exist, at least one filter.
				if (string.IsNullOrWhiteSpace(searchString) || hasSearchString)
				{
					if (filterData.Count > 0)
					{
						if (!doesNOTMatchDataFilters)
							rowCollection.Add(rd);
					}
					else
					{
						rowCollection.Add(rd);
					}
				}

				// Cell colors are collected for every row that has an id, including rows removed
				// by the search; each entry names the row id and column, and null OutputValue
				// leaves the colors unset.
				foreach (var cellCol in row.CellColors)
				{
					if (!rd.ContainsKey("id")) { break; }
					ReportViewerCellColoring rvcc = new ReportViewerCellColoring();
					rvcc.RowID = rd["id"].ToString();
					rvcc.ColumnName = cellCol.Name;

					if (cellCol.OutputValue != null)
					{
						// OutputValue is cast to ReportColors; each of the four colors is copied
						// only when present and converted to a six-digit hex code.
						if (((ReportColors)cellCol.OutputValue).Background != null)
							rvcc.BackGroundColor = getSixDigitHexColorCode((((ReportColors)cellCol.OutputValue).Background.ColorName));
						if (((ReportColors)cellCol.OutputValue).SelectedBackground != null)
							rvcc.BackGroundSelectedColor = getSixDigitHexColorCode((((ReportColors)cellCol.OutputValue).SelectedBackground.ColorName));
						if (((ReportColors)cellCol.OutputValue).Foreground != null)
							rvcc.ForeGroundColor = getSixDigitHexColorCode((((ReportColors)cellCol.OutputValue).Foreground.ColorName));
						if (((ReportColors)cellCol.OutputValue).SelectedForeground != null)
							rvcc.ForeGroundSelectedColor = getSixDigitHexColorCode((((ReportColors)cellCol.OutputValue).SelectedForeground.ColorName));
					}
					cellColorList.Add(rvcc);

				}

				// Row colors produce one entry per row, again only when the row has an id.
				if (row.RowColors != null)
				{
					if (rd.ContainsKey("id"))
					{
						ReportViewerCellColoring rvcc = new ReportViewerCellColoring();
						rvcc.RowID = rd["id"].ToString();

						if (row.RowColors.Background != null)
							rvcc.BackGroundColor = getSixDigitHexColorCode((row.RowColors.Background.ColorName));
						if (row.RowColors.SelectedBackground != null)
							rvcc.BackGroundSelectedColor = getSixDigitHexColorCode((row.RowColors.SelectedBackground.ColorName));
						if (row.RowColors.Foreground != null)
							rvcc.ForeGroundColor = getSixDigitHexColorCode((row.RowColors.Foreground.ColorName));
						if (row.RowColors.SelectedForeground != null)
							rvcc.ForeGroundSelectedColor = getSixDigitHexColorCode((row.RowColors.SelectedForeground.ColorName));

						rowColorList.Add(rvcc);
					}
				}
			}

			int pageCount = viewInfo.ReportViewResult.PageCount;

			// Sorting works on the already filtered rows of this page only, using sord as the
			// direction and sidx as the column.
			var sortedArray = rowCollection.ToArray();
			if (!string.IsNullOrWhiteSpace(sidx))
				Array.Sort(sortedArray, new RowCollectionComparer(sord, sidx));

			// total, page and records come from the service result, page converted back to
			// one-based; the context id is returned so the next request can refresh this context
			// instead of rebuilding it.
			var jsonData = new
			{
				total = viewInfo.ReportViewResult.PageCount,
				page = viewInfo.ReportViewResult.PageIndex + 1,
				records = viewInfo.ReportViewResult.RowCount,
				rows = sortedArray,
				stats = new
				{
					hitCount = pageCount,
				},
				colorStats = new
				{
					cellColors = cellColorList,
					rowColors = rowColorList,
				},
				context = viewInfo.ContextId
			};
			// AllowGet lets the grid request this JSON by HTTP GET.
			return new DecisionsJsonResult { Data = jsonData, JsonRequestBehavior = JsonRequestBehavior.AllowGet };
		}

		/// <summary>
		/// Builds the report viewer part for a report and folder and renders it as a partial view
		/// at the requested size, 790 by 1440 by default.
		/// </summary>
		[DecisionsAuthorize]
		public ActionResult RunReport(string reportID, string folderID, string navigationBehaviour, double height = 790, double width = 1440)
		{
			ReportViewerPartModel model = new ReportViewerPartModel();

			ReportViewerPart comp = new ReportViewerPart();
			comp.DefaultFolderID = folderID;
			comp.DefaultReportID = reportID;
			model.ReportViewModel = new ReportViewModel();

			var mReportModel = new TypedSilverlightComponentModel<ReportViewerPart>(comp);
			model.ReportViewerPart = mReportModel;
			model.ReportViewModel.ReportID = reportID;
			model.ReportViewModel.FolderId = folderID;
			model.IsDrill = false;

			ViewBag.IsDrill = false;

			ViewBag.ComponentID = Guid.NewGuid();

			// The same height is given as both the designer-requested and the requested height.
			mReportModel.TypedComponent.DesignerRequestedHeight = height;
			mReportModel.TypedComponent.RequestedHeight = height;
			mReportModel.TypedComponent.RequestedWidth = width;

			return PartialView("~/Areas/HtmlPage/Views/Page/_DisplayReport.cshtml", mReportModel);
		}

		/// <summary>
		/// Passes the cell's identifiers through ViewData to the matrix grid view, which is
		/// expected to call back into ShowReportForCell.
		/// </summary>
		public ActionResult CallReportForCell(string id, string reportId, string folderId, string reportContextId, string dataDrillMode)
		{
			ViewData["id"] = id;
			ViewData["ReportId"] = reportId;
			ViewData["FolderId"] = folderId;
			ViewData["reportContextId"] = reportContextId;
			ViewData["DataDrillViewMode"] = dataDrillMode;

			ViewData["IsDrill"] = false;
			// A new Guid's default text has no braces, so removing hyphens leaves 32 hex digits to
			// use as a per-view instance id.
			ViewData["instanceId"] = Guid.NewGuid().ToString().Replace("{", "").Replace("}", "").Replace("-", "");

			bool canShowGridView = true;

			// IsDrill is first set false and then overwritten with true before the view renders.
			ViewData["IsDrill"] = canShowGridView;
			return View("_ReportGridViewForMatrix");
		}

		/// <summary>
		/// Loads an entity's Navigate and Run actions for the actions view, substituting a "no
		/// actions" entry when the service fails or returns no action headers.
		/// </summary>
		public ActionResult ShowMatrixIntersectionDataActions(string componentId, string entityId, string entityTypeName)
		{
			AbstractUserContext userContext = ((DecisionsIdentity)User.Identity).UserContext;
			FolderServiceClient folderServiceClient = new FolderServiceClient();

			EntityDescriptionAndActions e = new EntityDescriptionAndActions();
			EntityDescriptionAndActions val = new EntityDescriptionAndActions();
			bool canGetData = false;
			try
			{
				val = folderServiceClient.GetDescriptionAndActionsForAnyEntity(userContext, new EntityActionType[2] { EntityActionType.Navigate, EntityActionType.Run }, entityTypeName, entityId);
			}
			catch (Exception)
			{
				// canGetData is set true when the service call throws, which sends control to the
				// fallback branch below.
				canGetData = true;
			}

			if (canGetData == false)
			{
				// The service answered with no action headers, so a single NavigateActionHeader
				// named "no actions" is shown instead.
				if (val.ActionHeaders.Length < 1)
				{
					e.Description = "no actions";
					List<ActionHeader> headers = new List<ActionHeader>(val.ActionHeaders);
					headers.Add(new NavigateActionHeader() { Nm = "no actions" });
					e.ActionHeaders = headers.ToArray();
				}
				else
				{
					e = val;
				}

			}
			else
			{
				// On a failed call the placeholder goes into Actions, not ActionHeaders, as a
				// NavigateToFolderAction named "no actions".
				e.Description = "no actions";
				List<BaseActionType> _list = new List<BaseActionType>();
				_list.Add(new NavigateToFolderAction() { Name = "no actions" });
				e.Actions = _list.ToArray();

			}

			ViewData["ActionEntityID"] = entityId;
			ViewData["ReportInsatnceID"] = componentId;
			ViewData["ShowDescription"] = false;
			return View("_ActionsAndDescription", e);


		}

		/// <summary>
		/// Passes chart and report identifiers through ViewData to the chart grid view; the matrix
		/// flag is stored as its string form.
		/// </summary>
		public ActionResult ChartReport(string chartId, string reportId, string folderId, string reportContextId, string reportSearchKey, bool useMatrixAsSource = false, string dataDrillViewMode = "Text")
		{
			ViewData["chartId"] = chartId;
			ViewData["ReportId"] = reportId;
			ViewData["FolderId"] = folderId;
			ViewData["reportContextId"] = reportContextId;
			ViewData["reportSearchKey"] = reportSearchKey;
			ViewData["UseMatrixAsSource"] = useMatrixAsSource.ToString();
			ViewData["DataDrillViewMode"] = dataDrillViewMode;
			ViewData["instanceId"] = Guid.NewGuid().ToString().Replace("{", "").Replace("}", "").Replace("-", "");

			return View("_GridViewForChart");
		}

		/// <summary>
		/// Returns the report rows behind one matrix cell; id is expected as "rowId_columnId".
		/// </summary>
		public JsonResult ShowReportForCell(string id, string reportId, string folderId, string reportContextId, string instanceId = "", string sidx = "", string sord = "", string searchString = "")
		{
			AbstractUserContext userContext = ((DecisionsIdentity)User.Identity).UserContext;
			ReportViewServiceClient viewServiceClient = new ReportViewServiceClient();


			ReportViewConfiguration configuration = new ReportViewConfiguration();
			// A fresh view of page 0 is built only to read column date formats and the paging
			// totals returned below.
			ReportViewContext viewInfo = viewServiceClient.BuildReportViewInfo(userContext, reportId, folderId, null,
				null, configuration, 0, ReportTextOutputType.ReportHTMLCells);

			string[] seperatedIds = id.Split('_');
			IntersectionData matrixIntersectionData = new IntersectionData();
			var matrixResult = viewServiceClient.ComputeReportViewInfoMatrix(userContext, reportContextId);

			MatrixView matrixView = new MatrixView();
			matrixView.PrepareData(matrixResult);

			// Scans all cells and keeps the last one whose row and column ids equal the two parts
			// of id; with no match an empty IntersectionData is loaded.
			foreach (CellInfo c in matrixView.MatrixInfo.Cells)
			{
				if (c.OwningRow.Id.ToString() == seperatedIds[0] && c.OwningColumn.Id.ToString() == seperatedIds[1])
				{
					matrixIntersectionData = c.IntersectionData;
				}
			}

			ReportViewContext viewInfoPost = viewServiceClient.LoadReportIntersectionData(userContext, reportContextId, 0, ReportTextOutputType.Default,
					matrixIntersectionData, false);


			ReportViewResult dataPostToSend = viewInfoPost.ReportViewResult;
			List<Dictionary<string, object>> rowCollectionPost = new List<Dictionary<string, object>>();
			int postIndex = 0;
			foreach (var row in dataPostToSend.Rows)
			{
				bool hasSearchString = false;
				Dictionary<string, object> rd = new Dictionary<string, object>();
				// postIndex counts positions within a row, so each row restarts at 0 and the i-th
				// data value takes the date format of the i-th configured column.
				postIndex = 0;
				foreach (DataPair data in row.Data)
				{
					if (!string.IsNullOrWhiteSpace(searchString))
					{
						if (data.OutputValue != null && data.OutputValue.ToString().IndexOf(searchString, StringComparison.OrdinalIgnoreCase) >= 0)
						{
							hasSearchString = true;
						}
					}
					if (data.OutputValue != null && data.OutputValue is DateTime)
					{
						rd[data.Name] = DateTimeFormatting(Convert.ToDateTime(data.OutputValue),
								viewInfo.Configuration.Columns[postIndex].DateTimeFormat);
					}
					else
					{
						rd[data.Name] = ((data.OutputValue == null) ? string.Empty : data.OutputValue);
					}
					postIndex++;
				}

				if (string.IsNullOrWhiteSpace(searchString) || hasSearchString)
				{
					// Here the id is instanceId followed by the entity id unchanged, or by a new
					// Guid when the row has no actions, so each row still gets an id.
					rd.Add("id", string.Format("{0}{1}", instanceId, (row.EntityActions != null && row.EntityActions.Count() != 0) ? row.EntityActions[0].EntityID : Guid.NewGuid().ToString()));
					string serializedActions = JsonConvert.SerializeObject(row.EntityActions, new IsoDateTimeConverter());

					rd.Add("_actions", serializedActions);
					rd.Add("_preview", row.PreviewText);
					rowCollectionPost.Add(rd);
				}
			}

			var sortedArrayPost = rowCollectionPost.ToArray();
			if (!string.IsNullOrEmpty(sidx))
				Array.Sort(sortedArrayPost, new RowCollectionComparer(sord, sidx));

			// Paging fields come from the fresh view built at the start, while the context id is
			// the one returned for the intersection data.
			var jsonData = new
			{
				total = viewInfo.ReportViewResult.PageCount,
				page = viewInfo.ReportViewResult.PageIndex + 1,
				records = viewInfo.ReportViewResult.RowCount,
				rows = sortedArrayPost,
				context = viewInfoPost.ContextId


			};
			return new DecisionsJsonResult { Data = jsonData, JsonRequestBehavior = JsonRequestBehavior.AllowGet };
		}
	}
}
