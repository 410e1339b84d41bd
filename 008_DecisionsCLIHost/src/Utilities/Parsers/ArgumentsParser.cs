/*
 * Splits one command line into arguments on spaces, joining the tokens from one that starts with a
 * double quote through the next that ends with one, and dropping those outer quotes.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Decisions.CLI.Host.Utilities.Parsers
{
    internal static class ArgumentsParser
    {
        public static string[] Parse(String args)
        {
            List<string> parsedArgs = new List<string>();
            string tempArg = null;
            bool emit = true; // if emit, push temporary arg to parsedArgs
            
            // Empty entries are removed, so runs of spaces, even inside quotes, collapse to one:
            // copy "my   file" x gives copy, my file and x. Only spaces split; tabs stay inside
            // tokens.
            string[] tokens = args.Split(new char[]{' '}, StringSplitOptions.RemoveEmptyEntries);

            foreach (string token in tokens)
            {
                if (emit)
                {
                    //start condition (found first " symbol). 
                    if (token.StartsWith("\""))
                    {
                        // A lone quote token has length 1, so it opens a quoted argument rather
                        // than closing one, while "" gives an empty argument.
                        if (token.Length > 1 && token.EndsWith("\""))
                        {
                            parsedArgs.Add(token.Substring(1, token.Length - 2));
                        }
                        else
                        {
                            tempArg = token;
                            emit = false;
                        }
                    }
                    else // no parsing necessary
                    {
                        parsedArgs.Add(token);
                    }
                }
                else
                {
                    tempArg = tempArg + " " + token;

                    //end condition (end " symbol is found).
                    if (token.EndsWith("\"")) // rebirth
                    {
                        parsedArgs.Add(tempArg.Substring(1, tempArg.Length - 2));
                        tempArg = null;
                        emit = true;
                    }
                }
            }

            //1 or several closing " symbols were not found
            if (!emit) throw new Exception("invalid args syntax. quotes were opened but no closed.");

            return parsedArgs.ToArray();
        }
    }
}
