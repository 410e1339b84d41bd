/*
 * Empty sealed content class deriving from ContentBase<object>; it adds no members.
 */
using System.Windows;
using Decisions.Silverlight.UI.Controls;
using TorveNor.Design.ConfigurationStorage.Attributes;
using TorveNor.Design.Properties;

namespace Welnotec.Components
{
    public sealed class CurrentLogoSilverImage : ContentBase<object>
    {
    }
}
