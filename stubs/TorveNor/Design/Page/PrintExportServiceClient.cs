// Stand-in for the platform's print/export service client: not the maker's code. An export job
// runs at once: an exported report view is built from the report's rows (an HTML table for "html",
// tab-separated lines for "excel" and "pdf"), any other exported element tree is written as JSON,
// into a file of the "exports" table of
// TorveNor.StandIn.PlatformStore ({Id, Kind, FolderId, Contents}); mail sent with an export is a row
// of "outbox" ({To, Subject, TextBody, HtmlBody, ExportId}).
using System;
using System.Linq;
using System.Text;
using Newtonsoft.Json;
using TorveNor.Design.Page.Layouts;
using TorveNor.ServiceLayer.Actions.Common;
using TorveNor.ServiceLayer.Utilities;
using TorveNor.StandIn;

namespace TorveNor.Design.Page
{
    public partial class ExportedFile
    {
        public string Id { get; set; }
        public string Kind { get; set; }
        public string FolderId { get; set; }
        public byte[] Contents { get; set; }
    }

    public partial class SentEmail
    {
        public string To { get; set; }
        public string Subject { get; set; }
        public string TextBody { get; set; }
        public string HtmlBody { get; set; }
        public string ExportId { get; set; }
    }

    public partial class PrintExportServiceClient
    {
        public string StartPDFExportJob(AbstractUserContext userContext, ExportElement element, PrintContext context, PDFSettings settings)
        {
            return Export("pdf", element, context);
        }

        public string StartHtmlExportJob(AbstractUserContext userContext, ExportElement element, PrintContext context)
        {
            return Export("html", element, context);
        }

        public string StartExcelExportJob(AbstractUserContext userContext, ExportElement element, PrintContext context)
        {
            return Export("excel", element, context);
        }

        public bool IsJobCompleted(AbstractUserContext userContext, string jobId)
        {
            lock (PlatformStore.Sync)
                return PlatformStore.Table<ExportedFile>("exports").Any(e => e.Id == jobId);
        }

        /// <summary>The ID of the exported file the job made.</summary>
        public string GetJobResult(AbstractUserContext userContext, string jobId)
        {
            return IsJobCompleted(userContext, jobId) ? jobId : null;
        }

        public long GetExportedFileSize(AbstractUserContext userContext, string exportId)
        {
            lock (PlatformStore.Sync)
            {
                ExportedFile file = PlatformStore.Table<ExportedFile>("exports").FirstOrDefault(e => e.Id == exportId);
                return file == null ? 0 : file.Contents.Length;
            }
        }

        public void SendExportedFileInEmail(AbstractUserContext userContext, string exportId, SimpleEmail email)
        {
            lock (PlatformStore.Sync)
            {
                if (!PlatformStore.Table<ExportedFile>("exports").Any(e => e.Id == exportId))
                    throw new ArgumentException("No exported file " + exportId);
                PlatformStore.Table<SentEmail>("outbox").Add(new SentEmail { To = email.To, Subject = email.Subject, TextBody = email.TextBody, HtmlBody = email.HtmlBody, ExportId = exportId });
                PlatformStore.Save("outbox");
            }
        }

        private static string ReportText(string kind, ExportReportView view)
        {
            var report = PlatformStore.Table<TorveNor.Design.Report.Service.ReportDefinition>("reports").FirstOrDefault(r => r.ReportId == view.ReportId);
            if (report == null)
                throw new ArgumentException("No report " + view.ReportId);
            string[] fields = report.Columns.Select(c => c.FieldName).ToArray();
            var lines = new[] { report.Columns.Select(c => c.Title ?? c.FieldName).ToArray() }
                .Concat(report.Rows.Select(r => fields.Select(f => Convert.ToString(r.Data.Where(d => d.Name == f).Select(d => d.OutputValue).FirstOrDefault())).ToArray()));
            if (kind != "html")
                return string.Join("\n", lines.Select(l => string.Join("\t", l)));
            return "<table>" + string.Concat(lines.Select(l => "<tr>" + string.Concat(l.Select(c => "<td>" + System.Net.WebUtility.HtmlEncode(c) + "</td>")) + "</tr>")) + "</table>";
        }

        private static string Export(string kind, ExportElement element, PrintContext context)
        {
            lock (PlatformStore.Sync)
            {
                var file = new ExportedFile
                {
                    Id = Guid.NewGuid().ToString(),
                    Kind = kind,
                    FolderId = context == null ? null : context.FolderId,
                    Contents = Encoding.UTF8.GetBytes(element is ExportReportView
                        ? ReportText(kind, (ExportReportView)element)
                        : JsonConvert.SerializeObject(element, new JsonSerializerSettings { TypeNameHandling = TypeNameHandling.Auto }))
                };
                PlatformStore.Table<ExportedFile>("exports").Add(file);
                PlatformStore.Save("exports");
                return file.Id;
            }
        }
    }
}
