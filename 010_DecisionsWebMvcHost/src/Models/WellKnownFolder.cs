/*
 * Folder marker with explicit values, None 0, Favorites 1 and Recent 2, so reordering the members
 * keeps their numbers.
 */
using TorveNor.ComponentData;
using TorveNor.ServiceLayer.Services.LocalizationData;
using Decisions.Web.Mvc.Host.Utilities;

namespace Decisions.Web.Mvc.Host.Models
{
    public enum WellKnownFolder
    {
        None = 0,
        Favorites = 1,
        Recent = 2
    }

}
