/*
 * Exposes a form container's children as an array of form components.
 */
namespace Decisions.Silverlight.UI.Forms
{
    public interface IFormContainer
    {
        IFormComponent[] Children { get; }
    }
}
