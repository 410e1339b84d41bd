/*
 * Empty page part deriving from SilverPart with only a parameterless constructor.
 */
namespace Welnotec.Components.Page
{
    public class ContactInfoSilverPart : Decisions.Silverlight.UI.Controls.SilverPart
    {
        public ContactInfoSilverPart() { }
    }
}
