namespace Welnotec.Components
{
    /// <summary>
    /// Values start at 1; 0 is None.
    /// </summary>
    public enum AutoExitDisplayMode
    {
        None = 0,
        Abortable = 1,
        Visible = 2,
        Invisible = 3
    }
}
