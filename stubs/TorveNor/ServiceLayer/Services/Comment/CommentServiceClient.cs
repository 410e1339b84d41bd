// Stand-in for the platform's comment service client: not the maker's code. Comments are rows of
// the "comments" table of TorveNor.StandIn.PlatformStore; a comment's file becomes a document of
// the folder.
using System;
using TorveNor.Data.DataTypes;
using TorveNor.ServiceLayer.Utilities;
using TorveNor.StandIn;

namespace TorveNor.ServiceLayer.Services.Comment
{
    public partial class CommentServiceClient
    {
        public void AddComment(AbstractUserContext userContext, string folderId, Comment comment)
        {
            lock (PlatformStore.Sync)
            {
                comment.EntityFolderID = folderId;
                PlatformStore.Table<Comment>("comments").Add(comment);
                PlatformStore.Save("comments");
            }
        }

        public void AddQuickComment(AbstractUserContext userContext, string folderId, string text)
        {
            AddComment(userContext, folderId, new Comment { CommentDescription = text });
        }

        public void AddDocumentComment(AbstractUserContext userContext, string folderId, Comment comment, FileData file)
        {
            var document = new Document.Document { DocumentID = Guid.NewGuid().ToString(), DocumentName = file.FileName, EntityFolderID = folderId, Description = comment.CommentDescription };
            new Document.DocumentServiceClient().AddDocumentInFolder(userContext, document, file);
            comment.DocumentID = document.DocumentID;
            AddComment(userContext, folderId, comment);
        }
    }
}
