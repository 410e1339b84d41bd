namespace Decisions.CLI.UI
{
    /// <summary>
    /// One answer offered by UIHelper.AskForOption: the key the user types and the text shown for it.
    /// </summary>
    public class Option
    {
        public Option(char key, string text)
        {
            Key = key;
            Text = text;
        }

        public char Key { get; private set; }

        public string Text { get; private set; }
    }
}
