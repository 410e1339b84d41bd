/*
 * Uploads each file in a posted '#'-separated list to the file reference service and returns the
 * resulting FileReference array in input order. Each segment is a name, a comma, then Base64
 * contents. For each one the code starts an upload with the name, decoded length and current time,
 * sends the bytes in chunks of at most 50000, and finishes the upload after the last chunk, all
 * under the current user context.
 */
using System;
using System.Web;
using TorveNor.Design.Flow.Mapping;
using TorveNor.Utilities;
using TorveNor.ServiceLayer.Services.FileReference;
using Decisions.Web.Security;

namespace Decisions.Web.Mvc.Host.Areas.HtmlPage.Utilities
{
    public sealed class FileReferenceArrayValueConverter : IFormValueConverter
    {
        public object Convert(string value, DecisionsType targetType)
        {
            if (!(targetType is DecisionsNativeType) || ((DecisionsNativeType)targetType).ToNativeType() != typeof(FileReference))
                throw new InvalidOperationException("You can only use this converter to get a FileReference value.");

            // The client is created before the empty check, so it is built even when null is
            // returned.
            FileReferenceServiceClient fileReferenceService = new FileReferenceServiceClient();
            if (string.IsNullOrEmpty(value) == true)
                return null;

            string[] file_definitions = value.Split('#');
            FileReference[] files = new FileReference[file_definitions.Length];
            for (int i = 0; i < file_definitions.Length; i++)
            {
                string[] file_definition = file_definitions[i].Split(',');

                FileReference fileReference = fileReferenceService.StartUpload(Security.UserContextHolder.GetCurrentUserContext(), file_definition[0], System.Convert.FromBase64String(file_definition[1]).Length, DateUtilities.Now());
                byte[] fileData = System.Convert.FromBase64String(file_definition[1]);
                // chunkSize and the buffer are declared inside the per-file loop, so each file
                // starts again at 50000 after the previous file shrank them for its final chunk.
                int chunkSize = 50000;
                byte[] fileChunk = new byte[chunkSize];
                int currentIndex = 0;
                int remainingBytes = fileReference.Size;
                bool isLastChunk = false;
                double inProgress = 0;
                double totalBytes = System.Convert.FromBase64String(file_definition[1]).Length;
                // For example, a 120000-byte file sends 50000 bytes from offset 0, then 50000 from
                // 50000, then 20000 from 100000; that last chunk triggers FinishUpload.
                for (int j = currentIndex; j < fileReference.Size; j += chunkSize) {
                    if (remainingBytes <= chunkSize) {
                        chunkSize = remainingBytes;
                        fileChunk = new byte[chunkSize];
                        isLastChunk = true;
                    }
                    Array.ConstrainedCopy(fileData, j, fileChunk, 0, chunkSize);
                    fileReferenceService.UploadChunk(UserContextHolder.GetCurrentUserContext(), fileReference.Id, fileChunk);
                    if (isLastChunk) {
                        fileReferenceService.FinishUpload(UserContextHolder.GetCurrentUserContext(), fileReference.Id);
                    }
                    inProgress += chunkSize;
                    remainingBytes = remainingBytes - chunkSize;
                }
                // Each element is the reference returned by StartUpload for that segment.
                files[i] = fileReference;
                files[i].FileName = fileReference.FileName;
                files[i].Id = fileReference.Id;
            }               
            return files;
        }
    }
}
