namespace Decisions.CLI.Host.Utilities
{
    /// <summary>
    /// A value shown in a pick list under its text.
    /// </summary>
    public class DisplayItem<T>
    {
        public DisplayItem(T value, string text)
        {
            Value = value;
            Text = text;
        }

        public T Value { get; private set; }

        public string Text { get; private set; }
    }
}
