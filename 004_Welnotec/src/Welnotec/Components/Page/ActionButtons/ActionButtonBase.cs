/*
 * An abstract button type that adds nothing to ConfigurableButton.
 */
using Welnotec.Components.Page.Components;

namespace Welnotec.Components.Page.ActionButtons
{
    public abstract class ActionButtonBase : ConfigurableButton
    {
    }
}
