// Stand-in for the platform's file-reference service client: not the maker's code. A file is
// uploaded in chunks into a row of the "filereferences" table of TorveNor.StandIn.PlatformStore
// ({Id, FileName, Size, Created, Contents, Finished}) and read back in portions.
using System;
using System.Linq;
using TorveNor.Data.DataTypes;
using TorveNor.ServiceLayer.Utilities;
using TorveNor.StandIn;

namespace TorveNor.ServiceLayer.Services.FileReference
{
    public partial class StoredFile
    {
        public string Id { get; set; }
        public string FileName { get; set; }
        public int Size { get; set; }
        public DateTime Created { get; set; }
        public byte[] Contents { get; set; } = new byte[0];
        public bool Finished { get; set; }
    }

    public partial class FileReferenceServiceClient
    {
        public FileReference StartUpload(AbstractUserContext userContext, string fileName, int size, DateTime created)
        {
            lock (PlatformStore.Sync)
            {
                var file = new StoredFile { Id = Guid.NewGuid().ToString(), FileName = fileName, Size = size, Created = created };
                PlatformStore.Table<StoredFile>("filereferences").Add(file);
                PlatformStore.Save("filereferences");
                return new FileReference { Id = file.Id, FileName = file.FileName, Size = file.Size };
            }
        }

        public void UploadChunk(AbstractUserContext userContext, string fileReferenceId, byte[] chunk)
        {
            lock (PlatformStore.Sync)
            {
                StoredFile file = Find(fileReferenceId);
                if (file.Finished)
                    throw new InvalidOperationException("The upload of " + file.FileName + " is finished");
                file.Contents = file.Contents.Concat(chunk ?? new byte[0]).ToArray();
                PlatformStore.Save("filereferences");
            }
        }

        /// <summary>Ends the upload; the file keeps the size given at its start.</summary>
        public void FinishUpload(AbstractUserContext userContext, string fileReferenceId)
        {
            lock (PlatformStore.Sync)
            {
                StoredFile file = Find(fileReferenceId);
                file.Contents = file.Contents.Take(file.Size).ToArray();
                file.Finished = true;
                PlatformStore.Save("filereferences");
            }
        }

        public FileData GetData(AbstractUserContext userContext, FileReference fileReference, int offset, int count)
        {
            lock (PlatformStore.Sync)
            {
                StoredFile file = Find(fileReference.Id);
                return new FileData { FileName = file.FileName, Contents = file.Contents.Skip(offset).Take(count).ToArray() };
            }
        }

        private static StoredFile Find(string id)
        {
            StoredFile file = PlatformStore.Table<StoredFile>("filereferences").FirstOrDefault(f => f.Id == id);
            if (file == null)
                throw new ArgumentException("No file reference " + id);
            return file;
        }
    }
}
