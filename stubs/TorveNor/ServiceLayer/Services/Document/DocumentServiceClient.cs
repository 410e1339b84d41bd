// Stand-in for the platform's document service client: not the maker's code. Documents are rows of
// the "documents" table of TorveNor.StandIn.PlatformStore ({Document, File}).
using System;
using System.Linq;
using TorveNor.Data.DataTypes;
using TorveNor.ServiceLayer.Actions.Common;
using TorveNor.ServiceLayer.Utilities;
using TorveNor.StandIn;

namespace TorveNor.ServiceLayer.Services.Document
{
    public partial class StoredDocument
    {
        public Document Document { get; set; }
        public FileData File { get; set; }
    }

    public partial class DocumentServiceClient
    {
        public Document[] GetDocumentsByFolderId(AbstractUserContext userContext, string folderId)
        {
            lock (PlatformStore.Sync)
                return PlatformStore.Table<StoredDocument>("documents").Select(d => d.Document).Where(d => d.EntityFolderID == folderId).ToArray();
        }

        public void AddDocument(AbstractUserContext userContext, string folderId, TitleDescriptionAndFile file)
        {
            string name = file.File == null ? file.Title : file.File.FileName;
            AddDocumentInFolder(userContext, new Document
            {
                DocumentID = Guid.NewGuid().ToString(), DocumentName = file.Title ?? name, Description = file.Description, EntityFolderID = folderId,
                DocumentType = name == null ? null : System.IO.Path.GetExtension(name)
            }, file.File);
        }

        /// <summary>Adds the document, or replaces the one with the same ID.</summary>
        public void AddDocumentInFolder(AbstractUserContext userContext, Document document, FileData file)
        {
            lock (PlatformStore.Sync)
            {
                var documents = PlatformStore.Table<StoredDocument>("documents");
                documents.RemoveAll(d => d.Document.DocumentID == document.DocumentID);
                documents.Add(new StoredDocument { Document = document, File = file });
                PlatformStore.Save("documents");
            }
        }

        public FileData GetDocumentData(AbstractUserContext userContext, string documentId)
        {
            lock (PlatformStore.Sync)
            {
                StoredDocument document = PlatformStore.Table<StoredDocument>("documents").FirstOrDefault(d => d.Document.DocumentID == documentId);
                if (document == null)
                    throw new ArgumentException("No document " + documentId);
                return document.File;
            }
        }

        /// <summary>The document as a PNG image.</summary>
        public FileData GetDocumentDataAsPng(AbstractUserContext userContext, string documentId)
        {
            FileData file = GetDocumentData(userContext, documentId);
            if (file == null || file.Contents == null)
                return file;
            using (var input = new System.IO.MemoryStream(file.Contents))
            using (var image = System.Drawing.Image.FromStream(input))
            using (var output = new System.IO.MemoryStream())
            {
                image.Save(output, System.Drawing.Imaging.ImageFormat.Png);
                return new FileData { FileName = System.IO.Path.ChangeExtension(file.FileName ?? documentId, ".png"), Contents = output.ToArray(), FileType = "image/png" };
            }
        }
    }
}
