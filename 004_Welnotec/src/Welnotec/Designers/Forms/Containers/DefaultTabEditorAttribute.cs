/*
 * Supplies the choices for a default-tab picker from the headers of the tab container being
 * edited.
 */
using System.Linq;
using TorveNor.Design.Properties;

namespace Welnotec.Designers.Forms.Containers
{
    public sealed class DefaultTabEditorAttribute : SelectStringEditorAttribute
    {
        public DefaultTabEditorAttribute() : base(SelectStringEditorType.Default)
        {
        }

        /// <summary>
        /// A target that is not a SilverTabContainer, or one with no pages, yields no choices.
        /// Blank headers are dropped and duplicates are kept, so "General", "" and "Details" give
        /// "General" and "Details".
        /// </summary>
        protected override string[] GetValues(object target, MemberInformation member)
        {
            SilverTabContainer tabContainer = target as SilverTabContainer;

            if (tabContainer == null)
                return new string[0];

            return (tabContainer.Pages ?? new TabPageInformation[0])
                .Select(p => p.Header)
                .Where(h => !string.IsNullOrWhiteSpace(h))
                .ToArray();
        }
    }
}
