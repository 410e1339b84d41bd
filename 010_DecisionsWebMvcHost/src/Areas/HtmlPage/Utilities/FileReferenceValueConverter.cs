/*
 * Uploads one posted file to the file reference service and returns its FileReference. The value
 * is a name, a comma, then Base64 contents. StartUpload receives the name, the decoded length and
 * the current time. The bytes then go up through UploadChunk in chunks of at most 50000, and
 * FinishUpload is called once, after the final chunk.
 */
using System;
using TorveNor.Design.Flow.Mapping;
using TorveNor.ServiceLayer.Services.FileReference;
using Decisions.Web.Security;
using TorveNor.Utilities;

namespace Decisions.Web.Mvc.Host.Areas.HtmlPage.Utilities
{
    public sealed class FileReferenceValueConverter : IFormValueConverter
    {
        public object Convert(string value, DecisionsType targetType)
        {
            if (!(targetType is DecisionsNativeType) || ((DecisionsNativeType)targetType).ToNativeType() != typeof(FileReference))
                throw new InvalidOperationException("You can only use this converter to get a FileReference value.");

            if (string.IsNullOrEmpty(value))
                return null;

            string[] file_definition = value.Split(',');

            FileReferenceServiceClient fileReferenceService = new FileReferenceServiceClient();
            FileReference fileReference = fileReferenceService.StartUpload(UserContextHolder.GetCurrentUserContext(), file_definition[0], System.Convert.FromBase64String(file_definition[1]).Length, DateUtilities.Now());
            byte[] fileData = System.Convert.FromBase64String(file_definition[1]);
            int chunkSize = 50000;
            byte[] fileChunk = new byte[chunkSize];
            int currentIndex = 0;
            int remainingBytes = fileReference.Size;
            bool isLastChunk = false;
            double inProgress = 0;
            double totalBytes = System.Convert.FromBase64String(file_definition[1]).Length;
            // Offsets step by 50000, so a 100001-byte file sends chunks from offsets 0 and 50000
            // and then a one-byte chunk from 100000.
            for (int i = currentIndex; i < fileReference.Size; i += chunkSize) {
                // When the rest fits in one chunk, the buffer is reallocated to exactly the
                // remaining size, so the final UploadChunk sends only those bytes and not a full
                // 50000-byte buffer. A file of exactly 50000 bytes goes up as a single last chunk.
                if (remainingBytes <= chunkSize) {
                    chunkSize = remainingBytes;
                    fileChunk = new byte[chunkSize];
                    isLastChunk = true;
                }
                Array.ConstrainedCopy(fileData, i, fileChunk, 0, chunkSize);
                fileReferenceService.UploadChunk(UserContextHolder.GetCurrentUserContext(), fileReference.Id, fileChunk);
                if (isLastChunk) {
                    fileReferenceService.FinishUpload(UserContextHolder.GetCurrentUserContext(), fileReference.Id);
                }
                inProgress += chunkSize;
                remainingBytes = remainingBytes - chunkSize;
            }
            return fileReference;
        }

    }
}
