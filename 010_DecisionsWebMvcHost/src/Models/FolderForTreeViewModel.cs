/*
 * Describes one node of a folder tree: the folder record, its path, a WellKnownFolder value, an
 * index, a label and a custom label, and child nodes of the same type, so the tree nests to any
 * depth.
 */
using TorveNor.ServiceLayer.Services.ContextData;
using TorveNor.ServiceLayer.Services.Folder;
using System.Collections.Generic;

namespace Decisions.Web.Mvc.Host.Models
{
    public class FolderForTreeViewModel
    {
        public FolderForTree FolderForTree { get; set; }

        public string Path { get; set; }

        public WellKnownFolder WellKnownFolder { get; set; }

        public IEnumerable<FolderForTreeViewModel> SubFolders { get; set; }

        public int Index { get; set; }

        public string Label { get; set; }

        public string CustomLabel { get; set; }
    }
}
