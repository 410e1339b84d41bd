using System.Drawing.Design;
using Decisions.Silverlight.UI.Controls;
using TorveNor;
using TorveNor.Design.Flow;
using TorveNor.Design.ViewModel;
using TorveNor.Design.ViewModel.Validation;
using TorveNor.ServiceLayer;
using TorveNor.ServiceLayer.Utilities;
using TorveNor.Utilities.Data;
using TorveNor.Utilities.Reflection;
using TypeEditors = TorveNor.Design.Properties.TypeEditors;
namespace Welnotec.Components.Page
    {
    /// <summary>
    /// Create the User Time Zone part to create a sample part
    /// </summary>
    /// <featureType>
    /// Silverlight form part
    /// </featureType>
    /// <displayName>
    /// SAMPLE: User Time Zone part 
    /// </displayName>
    public class UserTimeZonePart : SilverPart
        {
        /// <summary>
        /// Passes straight to the base constructor and adds no behavior of its own.
        /// </summary>
        public UserTimeZonePart()
            : base()
            {
            }
        }
    }
