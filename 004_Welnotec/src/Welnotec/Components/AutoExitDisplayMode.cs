namespace Welnotec.Components
{
    /// <summary>
    /// Values start at 1; 0 has no name.
    /// </summary>
    public enum AutoExitDisplayMode
    {
        Abortable = 1,
        Visible = 2,
        Invisible = 3
    }
}
