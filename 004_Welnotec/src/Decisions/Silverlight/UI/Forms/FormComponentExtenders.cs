/*
 * Extension methods that enumerate the form components of a given type under a root, either with
 * the root itself or only its descendants, by walking nested containers level by level with a
 * queue.
 */
using System.Collections.Generic;
using Decisions.Silverlight.UI.Forms;

namespace Decisions.Silverlight.UI.Forms
{
    public static class FormComponentExtenders
    {
        public static IEnumerable<T> GetChildrenAndSelf<T>( this IFormComponent root )
        {
            if( root is T )
                yield return (T)root;

            // The root is yielded first when it matches, and its descendants follow in the
            // breadth-first order GetChildren produces.
            foreach( var child in root.GetChildren<T>() )
                yield return child;
        }
        public static IEnumerable<T> GetChildren<T>( this IFormComponent root )
        {
            // Being an iterator, none of this runs until enumeration starts; a root that is not a
            // container yields an empty sequence, and the root itself is never yielded here.
            if (!(root is IFormContainer))
                yield break;

            var container = (IFormContainer)root;
            var stack = new Queue<IFormContainer>( );
            stack.Enqueue( container );

            while(stack.Count > 0)
            {
                container = stack.Dequeue();
                // A container whose Children is null is treated as having no children.
                var childArray = container.Children ?? new IFormComponent[0];

                for( int i = 0; i < childArray.Length; i++ )
                {
                    IFormComponent child = childArray[ i ];
                    if (child is T)
                        yield return (T)child;

                    // A matching container is both yielded and queued, so its own descendants are
                    // still visited.
                    if (child is IFormContainer )
                        stack.Enqueue( (IFormContainer)child );
                }
            }
        }
    }
}
