// Stand-in for the platform framework's print context handed to each component's export (the folder and the runtime data by component id): not the maker's code.
using System.Collections.Generic;
using TorveNor.ServiceLayer.Services.ContextData;

namespace TorveNor.Design.Page
{
    public partial class PrintExportContext
    {
        public string FolderId { get; set; }
        public Dictionary<string, DataPair[]> RuntimeData { get; set; }
    }
}
