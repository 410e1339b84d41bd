/*
 * Serializable data holder for a link-style action: its display text, target href, a category
 * string and a flag for opening in a new window. Each property reads and writes its backing field
 * directly with no checks, and unset strings stay null.
 */
using System;

namespace Decisions.Web.Mvc.Host.Areas.HtmlPage.Models
{
    /// <summary>
    /// The attribute lets serializers that require it include instances together with their private
    /// fields.
    /// </summary>
    [Serializable]
    public class CustomAction
    {
        private string linkText;
        private string linkHref;
        private string category;
        private bool openInNewWindow;

        public string LinkText
        {
            get
            {
                return this.linkText;
            }
            set
            {
                this.linkText = value;
            }
        }
        public string LinkHref
        {
            get
            {
                return this.linkHref;
            }
            set
            {
                this.linkHref = value;
            }
        }
        public string Category
        {
            get
            {
                return this.category;
            }
            set
            {
                this.category = value;
            }
        }
        public bool OpenInNewWindow
        {
            get
            {
                return this.openInNewWindow;
            }
            set
            {
                this.openInNewWindow = value;
            }
        }
    }
}
