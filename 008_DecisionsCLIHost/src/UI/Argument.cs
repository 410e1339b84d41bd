namespace Decisions.CLI.UI
{
    /// <summary>
    /// One "-name value" pair of a command line; Val is null for a flag given without a value.
    /// </summary>
    public class Argument
    {
        public Argument(string name, string value)
        {
            Name = name;
            Val = value;
        }

        public string Name { get; private set; }

        public string Val { get; private set; }
    }
}
