using TorveNor.ServiceLayer.Services.ConfigurationStorage;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Decisions.Web.Mvc.Host.Controllers
{
    /// <summary>
    /// To sort the content inside designer 
    /// </summary>
    public class CaseInsensitiveComparer : IComparer<string>
    {
        /// <summary>
        /// it is the helper method that help the sorting to be in specific way.
        /// first the modules, then the orgchart then the flow then the subprocess then the form, then the document generator then the integerration configuration then another type
        /// </summary>
        public int Compare(string a, string b)
        {
            List<string> FilteringSequence = new List<string>(new[] {ElementType.Module,
                ElementType.OrgChart,
                ElementType.Flow,ElementType.SubProcess,ElementType.DataFormJSON,ElementType.DocumentGenerator,ElementType.IntegrationConfig
            }.Select(et => et.ToString()));
            bool Acontains = FilteringSequence.Contains(a);
            bool Bcontains = FilteringSequence.Contains(b);
            // Any listed type sorts before any unlisted one, and two listed types follow list
            // order, so Flow comes before SubProcess.
            if (Acontains && !Bcontains)
            {
                return -1;
            }
            else if (!Acontains && Bcontains)
            {
                return 1;
            }
            else if (Acontains && Bcontains)
            {
                return FilteringSequence.IndexOf(a).CompareTo(FilteringSequence.IndexOf(b));
            }
            else
            {
                // Names outside the list fall back to string.Compare, which is culture-sensitive
                // and places null before any string.
                return string.Compare(a, b);
            }
        }
    }
}
