using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Decisions.CLI.Host.Implementations;
using Decisions.CLI.Host.Interfaces;
using Decisions.CLI.Host.Utilities.Parsers;
using Decisions.CLI.UI;
using TorveNor;
using TorveNor.Data.DataTypes;

namespace Decisions.CLI.Host.Utilities
{
    /// <summary>
    /// Console dialogs of the commands: questions, pick lists and the stack of command lines that a
    /// pick list or a sub prompt puts in front of the default one.
    /// </summary>
    internal static class UIHelper
    {
        private static Log log = new Log(typeof(UIHelper));

        private static ICommandLine defaultCommandLine;
        private static Stack<ICommandLine> previousCommandLines = new Stack<ICommandLine>();

        /// <summary>
        /// The last list shown, so that "pick -label" can choose from it where no select prompt
        /// reads the next line (one-shot commands and scripts).
        /// </summary>
        private static Action<int, TextReader, TextWriter> lastPick;

        #region Command lines

        public static void InitializeDefaultCommandLine(ICommandLine commandLine)
        {
            defaultCommandLine = commandLine;
            ResetCommandLine();
        }

        /// <summary>
        /// Puts a command line in front; RestorePreviousCommandLine goes back to the one it hides.
        /// </summary>
        public static void SetCurrentCommandLine(ICommandLine commandLine)
        {
            if (Global.CurrentCommandLine != null)
                previousCommandLines.Push(Global.CurrentCommandLine);
            Global.CurrentCommandLine = commandLine;
        }

        public static void RestorePreviousCommandLine()
        {
            Global.CurrentCommandLine = previousCommandLines.Count > 0 ? previousCommandLines.Pop() : defaultCommandLine;
        }

        public static void ResetCommandLine()
        {
            previousCommandLines.Clear();
            Global.CurrentCommandLine = defaultCommandLine;
        }

        #endregion

        #region Pick lists

        /// <summary>
        /// Lists the items under the value of one of their properties.
        /// </summary>
        public static void PickFromList<T>(T[] items, string displayProperty, IPick<T> pick, string message, string prompt, TextReader input, TextWriter output)
        {
            var displayItems = (items ?? new T[0]).Select(item =>
                new DisplayItem<T>(item, Convert.ToString(typeof(T).GetProperty(displayProperty).GetValue(item, null)))).ToArray();
            PickFromList(displayItems, pick, message, prompt, input, output);
        }

        public static void PickFromList<T>(DisplayItem<T>[] items, IPick<T> pick, string message, string prompt, TextReader input, TextWriter output)
        {
            PickFromList(items, pick, message, prompt, input, output, new DisplayItem<T>[0]);
        }

        /// <summary>
        /// The current item is marked in the list.
        /// </summary>
        public static void PickFromList<T>(DisplayItem<T>[] items, IPick<T> pick, string message, string prompt, TextReader input, TextWriter output, DisplayItem<T> currentItem)
        {
            PickFromList(items, pick, message, prompt, input, output, currentItem == null ? new DisplayItem<T>[0] : new[] { currentItem });
        }

        /// <summary>
        /// Shows the items under their labels (a, b, ...), marking the selected ones, and puts a
        /// select prompt in front: typing a label picks that item, an empty line picks nothing.
        /// </summary>
        public static void PickFromList<T>(DisplayItem<T>[] items, IPick<T> pick, string message, string prompt, TextReader input, TextWriter output, DisplayItem<T>[] selection)
        {
            if (message != null)
                output.WriteLine(message);
            for (int i = 0; i < items.Length; i++)
                output.WriteLine("{0} {1}) {2}", selection.Contains(items[i]) ? "*" : " ", LabelMaker.GetLabel(i), items[i].Text);
            if (items.Length == 0)
                output.WriteLine("  (no items)");

            lastPick = (index, pickInput, pickOutput) =>
            {
                if (index >= items.Length)
                    throw new Exception("the label is not in the list");
                pick.Pick(items[index], pickInput, pickOutput);
            };
            SetCurrentCommandLine(prompt == null ? new SelectCommandLine<T>(items, pick) : new SelectCommandLine<T>(items, pick, prompt));
        }

        /// <summary>
        /// Picks the item at the index from the last list shown.
        /// </summary>
        public static void PickFromLastList(int index, TextReader input, TextWriter output)
        {
            if (lastPick == null)
                throw new Exception("no list has been shown");
            lastPick(index, input, output);
        }

        public static void ShowItemsList(string[] items, bool showLabels, TextWriter output)
        {
            for (int i = 0; i < items.Length; i++)
            {
                if (showLabels)
                    output.WriteLine("  {0}) {1}", LabelMaker.GetLabel(i), items[i]);
                else
                    output.WriteLine("  {0}", items[i]);
            }
        }

        #endregion

        #region Questions

        /// <summary>
        /// The typed line; null at the end of the input.
        /// </summary>
        public static string AskForString(string label, TextReader input, TextWriter output)
        {
            output.Write("{0}: ", label);
            return input.ReadLine();
        }

        /// <summary>
        /// An empty line keeps the current value.
        /// </summary>
        public static string AskForString(string label, string currentValue, TextReader input, TextWriter output)
        {
            output.Write("{0} [{1}]: ", label, currentValue);
            string line = input.ReadLine();
            return line == string.Empty ? currentValue : line;
        }

        public static object AskForInput(Type type, string label, TextReader input, TextWriter output)
        {
            return AskForInput(type, label, null, input, output);
        }

        /// <summary>
        /// Reads a value of the type through its registered parser, asking again while the text
        /// does not parse. An empty line keeps the current value.
        /// </summary>
        public static object AskForInput(Type type, string label, object currentValue, TextReader input, TextWriter output)
        {
            ITypeParser parser = ParserRegistration.Instance.GetObjectForType(type);
            if (parser == null)
                throw new Exception(string.Format("no parser for type '{0}'", type));

            FileData currentFile = currentValue as FileData;
            string shown = currentFile != null ? currentFile.FileName : Convert.ToString(currentValue);
            while (true)
            {
                output.Write("{0} [{1}]: ", label, shown);
                string line = input.ReadLine();
                if (line == null)
                    throw new Exception(label + " was not specified");
                if (line == string.Empty)
                    return currentValue;
                try
                {
                    return parser.Parse(line);
                }
                catch (Exception ex)
                {
                    log.LogError(ex, "invalid value " + line);
                    ShowErrorMessage(ex, output);
                }
            }
        }

        /// <summary>
        /// The option whose key starts the typed line (any case); null for an empty line or the end
        /// of the input. Other answers are asked again.
        /// </summary>
        public static Option AskForOption(string label, Option[] options, TextReader input, TextWriter output)
        {
            while (true)
            {
                output.Write("{0} ({1}): ", label, string.Join(", ", options.Select(o => o.Key + "=" + o.Text)));
                string line = input.ReadLine();
                if (string.IsNullOrEmpty(line))
                    return null;
                Option option = options.FirstOrDefault(o => char.ToLower(o.Key) == char.ToLower(line[0]));
                if (option != null)
                    return option;
                output.WriteLine("option is not valid");
            }
        }

        public static bool YesNoQuestion(string question, TextReader input, TextWriter output)
        {
            output.Write("{0} (Y/N): ", question);
            string line = input.ReadLine();
            return line != null && line.Trim().ToLower().StartsWith("y");
        }

        #endregion

        #region Messages

        /// <summary>
        /// Shows the address to open; the browser is started only when the settings ask for it.
        /// </summary>
        public static void LaunchUrl(string url, TextReader input, TextWriter output)
        {
            output.WriteLine("url: {0}", url);
            if (Settings.LaunchBrowserAlways)
                Process.Start(url);
        }

        public static void ShowErrorMessage(string message, TextWriter output)
        {
            output.WriteLine("Error: {0}", message);
        }

        /// <summary>
        /// The commands wrap what failed, so every message down the inner exceptions is shown.
        /// </summary>
        public static void ShowErrorMessage(Exception exception, TextWriter output)
        {
            ShowErrorMessage(exception.Message, output);
            for (Exception inner = exception.InnerException; inner != null; inner = inner.InnerException)
                output.WriteLine("  {0}", inner.Message);
        }

        #endregion
    }
}
