using System.Collections.Generic;
using System.Linq;
using System.Web;
using Decisions.Silverlight.UI.Forms;

namespace Decisions.Web.Mvc.Host.Areas.HtmlPage
{
    /// <summary>
    ///     Contains custom form component specific extension methods.
    /// </summary>
    public static class CustomFormComponentExtenders
    {
        /// <summary>
        ///     Gets the children of <typeparamref name="T"/> type, one level from non-recursively.
        /// </summary>
        public static IEnumerable<T> GetChildrenOneLevel<T>(this IFormComponent root)
        {
            // A root that is not a container yields nothing.
            if (root is IFormContainer)
            {
                // Only the root is ever queued, so the loop runs once and yields direct children
                // only, never grandchildren.
                var queue = new Queue<IFormContainer>();
                queue.Enqueue((IFormContainer)root);

                while (queue.Count > 0)
                {
                    var current = queue.Dequeue();

                    // A null Children list is treated as empty instead of failing.
                    var children = current.Children ?? new IFormComponent[] { };
                    foreach (var child in children)
                    {
                        if (child is T)
                            yield return (T)child;
                    }
                }
            }
        }
    }
}
