/*
 * Declares the SilverPartType values and a view registration interface. The second set of
 * SilverPartType names are aliases that share the numbers 0 to 3 of the first set, so either name
 * casts to the same int.
 */
using System;
using System.Collections.Generic;
using TorveNor.Design.Flow.Mapping;
using TorveNor.Design.Properties;
using TorveNor.Design.Properties.Attributes;
using TorveNor.ServiceLayer.Actions.Persistable;
using TorveNor.Design.Flow;
using TorveNor.Design.ConfigurationStorage.Attributes;
using TorveNor.Design.ConfigurationStorage;
using TorveNor.Design.ConfigurationStorage.Impl;
using TorveNor.Design.ViewModel;
using TorveNor;
namespace Decisions.Silverlight.UI.Controls
    {
    public enum SilverPartType
        {
        BaseContent = 0,
        Container = 1 ,
        Child = 2 ,
        Chromeless = 3 ,
        // The names the web portal uses.
        SilverPart = BaseContent,
        /// <summary>
        /// Because two names share each value, parsing either name yields the same value, and
        /// ToString of that value returns only one of the names.
        /// </summary>
        SilverPartContainer = Container,
        SilverPartChild = Child,
        SilverPartChromeless = Chromeless
        }
    }

namespace TorveNor.ComponentData.Overrides
    {
    public interface IViewRegistration
        {
        /// <summary>
        /// Each key Type maps to a single string, since dictionary keys are unique.
        /// </summary>
        Dictionary<Type, string> GetViewsAreaRegistration();
        }
    }
