/*
 * Converts between non-negative numbers and short lowercase labels, reading a label as a base-26
 * number whose digits run from 'a' for 0 to 'z' for 25.
 */
using System;

namespace Decisions.CLI.Host.Utilities
{
    internal static class LabelMaker
    {
        static int alphabetSize = 26;
        static int firstLetter = 'a';

        /// <summary>
        /// Accepts up to three letters, so the largest result is 17575 for "zzz"; leading 'a'
        /// digits are zeros, so "b" and "ab" both give 1.
        /// </summary>
        public static int GetIndex(string label)
        {
            if (label.Length > 3) throw new Exception("label is too large");

            int value = 0;
            for (int i = 0; i < label.Length; i++)
            {
                int pow = label.Length - 1 - i;
                value += GetNumber(label[i]) * (int)(Math.Pow(alphabetSize, pow));
            }
            return value;
        }

        /// <summary>
        /// Example: 27 gives remainder 1, 'b', then quotient 1, 'b', so "bb"; GetIndex("bb") gives
        /// 1*26+1 = 27.
        /// </summary>
        public static string GetLabel(int index)
        {
            string label = string.Empty;
            while (alphabetSize <= index)
            {
                label = GetChar(index % alphabetSize) + label;
                index /= alphabetSize;
            }
            label = GetChar(index) + label;
            return label;
        }

        private static char GetChar(int index)
        {
            if (!(index < alphabetSize)) throw new ArgumentOutOfRangeException("index");
            return (char)(firstLetter + index);
        }

        private static int GetNumber(char letter)
        {
            // Only the lowercase letters 'a' to 'z' are accepted, giving values 0
            // to 25.
            if (letter < firstLetter || letter >= firstLetter + alphabetSize) throw new ArgumentException("'letter' argument must represent a letter", "letter");
            return letter - firstLetter;
        }
    }
}
