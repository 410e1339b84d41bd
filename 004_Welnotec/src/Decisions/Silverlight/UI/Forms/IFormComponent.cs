/*
 * Exposes a form component's name and requested height and width.
 */
namespace Decisions.Silverlight.UI.Forms
{
    public interface IFormComponent
    {
        string ComponentName { get; }

        double RequestedHeight { get; }

        double RequestedWidth { get; }
    }
}
