/*
 * Carries a folder ID, the documents already in it, an add-document part and an instance ID to the
 * view that adds a document.
 */
using TorveNor.ServiceLayer.Services.Document;
using Welnotec.Components.Page;

namespace Decisions.Web.Mvc.Host.Areas.Report.Models
{
    public class AddDocumentModel
    {
        public string FolderID { get; set; }
        public Document[] AllExistingDocument { get; set; }

        public AddDocumentPart addDocumentpart { get; set; }

        public string InstanceID { get; set; }
    }
}
