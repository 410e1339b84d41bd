/*
 * Wraps one PageViewModel so a folder view receives its page data as a single object.
 */
namespace Decisions.Web.Mvc.Host.Models.Folder
{
    public class FolderViewModel
    {
        public PageViewModel Page { get; set; }
    }
}
