/*
 * Turns an array of display items into a prompt where each item is chosen by a generated label.
 * The chosen item is passed to an IPick handler.
 */
using System;
using System.Collections.Generic;

using Decisions.CLI.Host.Utilities;
using Decisions.CLI.Host.Interfaces;

namespace Decisions.CLI.Host.Implementations
{
    class SelectCommandLine<T> : ICommandLine
    {
        Dictionary<string, DisplayItem<T>> itemByKey;
        IPick<T> pick;
        string prompt;

        public SelectCommandLine(DisplayItem<T>[] list, IPick<T> pick)
            :this(list, pick, "select")
        {}

        public SelectCommandLine(DisplayItem<T>[] list, IPick<T> pick, string customPrompt)
        {
            itemByKey = new Dictionary<string, DisplayItem<T>>();
            // Labels come from LabelMaker by position. Dictionary.Add throws if two positions get
            // the same label, and later matching is exact and case-sensitive.
            for (int i = 0; i < list.Length; i++)
            {
                string label = LabelMaker.GetLabel(i);
                itemByKey.Add(label, list[i]);
            }
            this.pick = pick;
            prompt = customPrompt;
        }
        public string Prompt
        {
            get { return prompt; }
        }

        public void Execute(string line, System.IO.TextReader input, System.IO.TextWriter output)
        {
            if (line == null)
                throw new ArgumentNullException("line");

            if (itemByKey.ContainsKey(line))
                pick.Pick(itemByKey[line], input, output);
            else
            {
                // An empty line reaches the handler as a null pick. Any other unknown text only
                // prints a message and picks nothing.
                if (line != string.Empty)
                {
                    output.WriteLine("letter is not valid");
                }
                else
                    pick.Pick(null, input, output);
            }
        }
    }
}
