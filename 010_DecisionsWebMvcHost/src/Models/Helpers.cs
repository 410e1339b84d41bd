/*
 * Builds a tree of ContextProviderNode objects from a reflection context provider.
 * GetDynamicObjectNodes starts at a path and recurses into category nodes. It turns each property
 * node into a leaf that carries the validation issues for that property and, unless it is a list
 * property, the value read by reflection from the provider's target.
 */
using TorveNor.Design.Properties;
using System.Collections.Generic;
using TorveNor.ServiceLayer.Services.ContextData;
using TorveNor;
using System.Linq;

namespace Decisions.Web.Mvc.Host.Models
{
    public class Helpers
    {
        /// <summary>
        /// Always returns an empty string; the model argument is not read.
        /// </summary>
        public static string GetTypedComponentStyle (object model)
        {
            return string.Empty;
        }

        public static ContextProviderNode GetDynamicObjectNodes(TorveNor.Design.Properties.ReflectionContextProvider provider, string[] path)
        {
            // A null or empty path starts from the provider's root nodes; any other path fetches
            // the children of the node at that path.
            var nodes = path == null || path.Length == 0 ? provider.GetRootNodes() : provider.GetChildrenNodes(path);

            var ret = new ContextProviderNode();
            var retChildren = new List<ContextProviderNode>();
            if (nodes != null && nodes.Length > 0)
            {
                // Children are sorted by name, so the output comes out in alphabetical order.
                nodes = nodes.OrderBy(p => p.Name).ToArray();

                foreach ( ContextNode childNode in nodes)
                {
                    // Each child's path is the parent path plus its own name. For example, path
                    // ["General"] and child "Name" give ["General","Name"], which is passed down
                    // when recursing.
                    var childrenPath = (path ?? new string[] { }).Concat(new string[] { childNode.Name }).ToArray();
                    ContextProviderNode child;
                    //just build their tree
                    if (childNode is ContextCategoryNode)
                    {
                        child = GetDynamicObjectNodes(provider, childrenPath);
                    }

                    else if (childNode is ContextPropertyNode)
                    {
                        //Let's fetch all the values/Validations
                        var cNode = new ContextProviderNode();
                        // The validation rules run over the whole target once for each property
                        // node. The results are then filtered to the issues whose
                        // ReferenceProperty equals this node's name, and a null result becomes an
                        // empty array.
                        cNode.ValidationIssues = (TorveNor.ValidationEngine.RunRulesOnObject(provider.Target) ?? new ValidationIssue[] { }).Where(vi => vi != null && vi.ReferenceProperty == childNode.Name).ToArray();
                        child = cNode;

                        //Handling cases where ListProperty node does not have a value and the Add item clickable 
                        if (!(childNode is ContextListPropertyNode))
                        {
                            // GetProperty returns null when the target has no public property with
                            // the node's name, and GetValue would then throw.
                            var valueProperty = provider.Target.GetType().GetProperty(childNode.Name);
                            var value = valueProperty.GetValue(provider.Target, null);
                            child.Value = new DataPair("value", value);
                        }

                    }

                    else continue;

                    // Any other node kind was skipped by the continue, so only category and
                    // property children reach here. This also replaces the root node that a
                    // recursive call put on a category's result.
                    child.Node = childNode;
                    retChildren.Add(child);
                }
            }

            ret.Children = retChildren.ToArray();

            // Every call sets a fresh ContextRootNode. For nested categories the caller overwrites
            // it, so only the top-level result keeps the root node.
            ret.Node = new ContextRootNode();
            return ret;
        }
    }
}
