/*
 * Reads a typed value from the first DataPair whose Name equals dataKey. A null or empty array, no
 * match, or a value of the wrong type all give default(T).
 */
using System.ServiceModel.Configuration;
using TorveNor.ServiceLayer.Services.Rules.Impl;
using TorveNor.ServiceLayer.Services.Rules;
using TorveNor.ServiceLayer.Services.ContextData;
using System.Linq;
using System.Web;

namespace Decisions.Web.Mvc.Host.Utilities
{
    public static class PropertyGridHelper
    {
        public static T GetEditorConfigurationValue<T>(DataPair[] dataPairs, string dataKey)
        {
            object result = null;
            if (dataPairs != null && dataPairs.Length > 0)
            {
                DataPair pair = dataPairs.FirstOrDefault((dp) => dp.Name == dataKey);
                if (pair != null)
                {
                    result = pair.OutputValue;
                }
            }
            // The is test turns a null OutputValue, or a mismatch such as a boxed long read as
            // int, into default(T) instead of throwing.
            return (result is T) ? (T)result : default(T); 
        }

    }
}
