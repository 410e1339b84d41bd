/*
 * Renders the partial views for report parts: charts, a calendar, a report header matrix and a
 * matrix intersection cell. The chart action asks the report view service for the report's charts
 * and looks for one matching the requested title and type. If none matches, it builds a chart on
 * the fly that averages one field. It then picks a view from the chart type. The other actions
 * only repackage request values into ViewData, an ExpandoObject or an IntersectionTemplate for
 * their views.
 */
using Decisions.Web.Mvc.Host.AjaxModels;
using Decisions.Web.Mvc.Host.Areas.HtmlPage.Models;
using TorveNor.Data.ORMapper;
using TorveNor.Design.Report;
using TorveNor.Design.Report.Service.Comunication;
using TorveNor.Design.Report.Service;
using TorveNor.ServiceLayer;
using TorveNor.ServiceLayer.Services.ContextData;
using TorveNor.ServiceLayer.Utilities;
using Decisions.Web.Security;
using System;
using System.Collections.Generic;
using System.Linq;
using Decisions.Web.Mvc;
using System.Web;
using System.Web.Mvc;
using Welnotec.Components.Page.Matrix;
using System.Web.Script.Serialization;
using TorveNor.Design.Report.SubcalcFields;
using Decisions.Web.Mvc.Host.Controllers;
using Decisions.Web.Mvc.MvcCommon;
using TorveNor.Design.Report.Matrix.IntersectionTemplate;
using TorveNor;
using Decisions.Web.Mvc.Host.Areas.HtmlPage.Controllers;
using Decisions.Web.Mvc.Host.Classes;
using TorveNor.Design.Form;

namespace Decisions.Web.Mvc.Host.Areas.HtmlPage.Controllers
{
    public partial class PageController : Controller
    {
        /// <summary>
        /// Every part of the view model, apart from the chart itself, comes straight from the
        /// request arguments. The chart is taken from the report when one matches and is built here
        /// otherwise.
        /// </summary>
        public ActionResult DisplayChartForReport(string chartName, string reportId, string folderId,string instanceId,string chartType,string oldContextId,double height,double width,string fieldName,string noDataMessege,string dataDrillmode)
        {
            ChartDisplayModel cdmModel = new ChartDisplayModel();
            ReportViewServiceClient reportViewClient = new ReportViewServiceClient();                                       
            ReportViewContext views = null;

            ReportViewConfiguration config = new ReportViewConfiguration();
            ReportTextOutputType text = ReportTextOutputType.HTML;
            // Assumes the current identity is a DecisionsIdentity; the cast throws an
            // InvalidCastException for any other identity type.
            AbstractUserContext userContext = ((Decisions.Web.Security.DecisionsIdentity)this.User.Identity).UserContext;
            // Builds the report's view info for the caller with a new default configuration and
            // HTML text output; only the Charts collection of the result is used below.
            views = reportViewClient.BuildReportViewInfo(userContext, reportId, folderId, oldContextId, "", config, 0, text);            
            // The model keeps the caller's context id as given rather than any id from the service
            // result.
            cdmModel.ReportContextId = oldContextId;
            cdmModel.DataDrillMode = dataDrillmode;
            foreach (ChartInfo myChart in views.Charts)
            {
                // This is an exact, case-sensitive match on both title and type name, with no
                // space stripping. So "Pie Chart" finds no chart here and falls through to the
                // parse below. The first match wins if several charts share a title and type.
                if (myChart.Title == chartName && myChart.ChartType.ToString()==chartType)
                {
                    cdmModel.ChartInformation = myChart;
                    break;
                }
            }
            // This section handles charts which don't exist in a Report, they are created on the fly.
            if (cdmModel.ChartInformation == null)
            {
                // The chart type is parsed without case and with spaces removed, so "pie chart"
                // becomes "piechart" and parses as PieChart. A name that matches no ChartType
                // makes Enum.Parse throw an ArgumentException.
                ChartType chartTypeEnum = (ChartType)Enum.Parse(typeof(ChartType), chartType.Trim().Replace(" ", ""), true);
                // Counter, counters, gauge and bullet charts get their own info classes. The bar,
                // pie and ring types get a plain ChartInfo that allows custom colors, and every
                // other type gets a plain ChartInfo without them.
                if (chartTypeEnum == ChartType.CounterChart)
                    cdmModel.ChartInformation = new CounterChartInfo();
                else if (chartTypeEnum == ChartType.CountersChart)
                    cdmModel.ChartInformation = new CountersChartInfo();
                else if (chartTypeEnum == ChartType.Gauges)
                    cdmModel.ChartInformation = new GaugeChartInfo();
                else if (chartTypeEnum == ChartType.BulletChart)
                    cdmModel.ChartInformation = new BulletsChartInfo();
                else if (chartTypeEnum == ChartType.SimpleBarChart)
                    cdmModel.ChartInformation = new ChartInfo() { ChartType = chartTypeEnum, CanUseCustomColors = true };
                else if (chartTypeEnum == ChartType.MixedBarChart)
                    cdmModel.ChartInformation = new ChartInfo() { ChartType = chartTypeEnum , CanUseCustomColors = true };
                else if (chartTypeEnum == ChartType.StackedBarChart)
                    cdmModel.ChartInformation = new ChartInfo() { ChartType = chartTypeEnum, CanUseCustomColors = true };
                else if (chartTypeEnum == ChartType.PieChart || chartTypeEnum == ChartType.RingChart)
                    cdmModel.ChartInformation = new ChartInfo() { ChartType = chartTypeEnum, CanUseCustomColors = true };
                else
                    cdmModel.ChartInformation = new ChartInfo() { ChartType = chartTypeEnum };
                // The chart built on the fly has one calculated field, the average of fieldName.
                SubCalcFieldDefinition sub = new SubCalcFieldDefinition() { FieldName = fieldName, TypeOfCalc = CalculationType.AVG };
                // The output name is the calculation name wrapped around the field; for fieldName
                // "Amount" this gives "AVG(Amount)".
                sub.OutputName = string.Format("{0}({1})", sub.TypeOfCalc, sub.FieldName);
                List<SubCalcFieldDefinition> subList = new List<SubCalcFieldDefinition>();
                subList.Add(sub);
                cdmModel.ChartInformation.FieldsDefinition = subList.ToArray();
                cdmModel.ChartInformation.Title = chartName;
            }
            cdmModel.RequestedHeight = height;
            cdmModel.RequestedWidth = width;
            // The designer height is set to the same requested height.
            cdmModel.DesignerRequestedHeight = height;
            cdmModel.InstanceId = instanceId;
            cdmModel.FolderId = folderId;
            cdmModel.ReportId = reportId;
            // The no-data message reaches the view through ViewBag, not through the model.
            this.ViewBag.noDataMessege = noDataMessege;
                   
            // The view follows the type of the chosen chart, which is either the matched chart's
            // type or the parsed one. Some view names break the "_XChartView" pattern, such as
            // "_SimpleBarChart" and "_StackedBarsChart".
            switch(cdmModel.ChartInformation.ChartType)
            {
                case ChartType.AreaChart:
                    return View("_AreaChartView", cdmModel);
                   
                case ChartType.BarChart:
                     return View("_BarChartView", cdmModel);
                    
                case ChartType.BubbleChart:
                     return View("_BubbleChartView", cdmModel);
                    
                case ChartType.BulletChart:
                     return View("_BulletChartView", cdmModel);
                    
                case ChartType.ColumnsChart:
                     return View("_ColumnsChartView", cdmModel);
                    
                case ChartType.CounterChart:
                     return View("_CounterChartView", cdmModel);
                    
                case ChartType.CountersChart:
                     return View("_CountersChartView", cdmModel);
                    
                case ChartType.DotsChart:
                     return View("_DotsChartView", cdmModel);
                    
                case ChartType.Gauges:
                     return View("_GaugesChartView", cdmModel);
                    
                case ChartType.LineChart:
                     return View("_LineChartView", cdmModel);
                    
                case ChartType.MixedBarChart:
                     return View("_MixedBarChartView", cdmModel);
                    
                case ChartType.PieChart:
                     return View("_PieChartView", cdmModel);
                    
                case ChartType.RingChart:
                     return View("_RingChartView", cdmModel);
                    
                case ChartType.SimpleBarChart:
                     return View("_SimpleBarChart", cdmModel);
                    
                case ChartType.StackedBarChart:
                     return View("_StackedBarsChart", cdmModel);
                    
                case ChartType.WinLossBarChart:
                     return View("_WinLossBarsChart", cdmModel);
                    
                default:
                     // A chart type with no case here produces a null action result instead of a
                     // view.
                     return null;
            }
                       
        }

        /// <summary>
        /// Render calender for calender view
        /// </summary>
        public ActionResult RenderCalenderView(string instanceId,string folderId, string reportId, string defaultReportId, string displayViewType, string outputOption,string allowReportSelection)
        {

            //Store meta data in ViewData to process calender data in parent containers
            ViewData["FolderId"] = folderId;
            ViewData["ReportId"] = reportId;
            ViewData["DefaultReportId"] = defaultReportId;
            ViewData["DisplayViewType"] = displayViewType;
            ViewData["OutputOption"] = outputOption;
            ViewData["AllowReportSelection"] = allowReportSelection;
            ViewData["InstanceId"] = instanceId;
            // The calendar view gets no model; it reads every value it needs from the ViewData
            // entries set above.
            return View("_CalenderPartView");
        }

        /// <summary>
        /// matrixPart arrives as a JSON string, and hasRuntimeFilter arrives as text rather than a
        /// bool.
        /// </summary>
        public ActionResult RenderReportHeaderMatrixPart(string folderId,string reportId,string instanceIdForReportHeader, string componentId, string matrixPart,string hasRuntimeFilter,int filterCount,string reportContextId)
        {
            JavaScriptSerializer jsonSerializer = new JavaScriptSerializer();
            // Deserializes the JSON into a MatrixPart, mapping properties by name.
            MatrixPart matrix = jsonSerializer.Deserialize<MatrixPart>(matrixPart);  
            // An ExpandoObject serves as the model, so the view reads these members dynamically
            // and a misspelled name only fails at render time.
            dynamic viewModel = new System.Dynamic.ExpandoObject();
            viewModel.reportId = reportId;
            viewModel.folderId = folderId;
            // Only the exact lowercase string "true" gives true; "True" or "1" give false.
            viewModel.hasRuntimeFilter = (hasRuntimeFilter == "true");
            viewModel.filterCount = filterCount;
            viewModel.matrix = matrix;
            viewModel.instanceIdForReportHeader = instanceIdForReportHeader;
            viewModel.componentId = componentId;
            viewModel.reportContextId = reportContextId;

            return View("_reportHeaderMatrix", viewModel);
        }

        public ActionResult RenderMatrixIntersectiondata(TableTemplate tableTemplate, DataPair[] values, IntersectionType intersectionType ,EntityReportAction[] entityReportActions)
        {
            // A first action whose EntityID is the literal string "null" marks the whole array as
            // empty, and the view then gets null for Actions. This reads element zero, so an empty
            // array throws an IndexOutOfRangeException, and a null array throws a
            // NullReferenceException.
            if (entityReportActions[0].EntityID == "null")
            {
                entityReportActions = null;
            }
            // The template simply bundles the bound table template, the values, the intersection
            // type and the actions for the view.
            IntersectionTemplate intersectionTemplate = new IntersectionTemplate() { TableTemplate = tableTemplate, Values = values, IntersectionType = intersectionType ,Actions= entityReportActions };
            return View("_MatrixIntersectionTemplateView", intersectionTemplate);
        }
    }
}
