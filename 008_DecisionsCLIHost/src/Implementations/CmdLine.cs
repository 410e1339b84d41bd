using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using TorveNor;
using Decisions.CLI.UI;

namespace Decisions.CLI.Host.Implementations
{
    /// <summary>
    ///  Parses a commandline of the form <br/>
    ///  command [-name [ value ]]*<br/>
    /// e.g : notepad.exe -name "c:\documents\mytext file.txt"<br/>
    /// (note quotes are required if value contains space)<br/>
    /// quotes inside a quoted value are escaped by doubling them
    /// <exception cref="ArgumentNullException">in case call Static input variable is null</exception>
    /// </summary>
    class CmdLine
    {
        #region Members

        static Log log = new Log(typeof(CmdLine));

        const string NAME_GROUP_NAME = "name";
        const string ARGUMENT_GROUP_NAME = "argument";
        const string VALUE_GROUP_NAME = "value";
        const string ARGS_GROUP_NAME = "args";
        const string COMMAND_GROUP_NAME = "command";

        #endregion Members

        #region Regular Expressions

        /// <summary>
        /// [:space:]*"Some value"[:space:]*
        /// </summary>
        const string VALUE_EXP = @"( )*(""(?<value>((""{2})|([^""]))*)""|(?<value>[^ ]*))";

        /// <summary>
        /// [:space:]*-[AlphaNumeric]+[VALUE_EXP]?[:space:]
        /// </summary>
        const string ARGUMENT_EXP = @"( )*-(?<argument>(?<name>\w+)(( +)( )*(""(?<value>((""{2})|([^""]))*)""|(?<value>[^ ]*)))?)";

        /// <summary>
        /// [:space:]*CommandName[ARGUMENT_EXP]*
        /// </summary>
        const string CMD_LINE_EXP = @"( )*(?<command>\w+)(?<args>.*)";

        /// <summary>
        /// Lines whose trimmed text starts with "#" or "//" are treated as comments.
        /// </summary>
        static string[] COMMENT = new string[] { "#", "//"};

        #endregion Regular Expressions

        #region Constructors

        string command = null;
        Argument[] args = null;
        /// <summary>
        /// One shared instance with an empty command and no arguments, returned for every commented
        /// line.
        /// </summary>
        public static CmdLine CommentedLine = new CmdLine()
        {
            args = new Argument[] { },
            command = ""
        };
        private CmdLine()
        {

        }

        #endregion Constructors

        #region Public Methods

        public string Command
        {
            get { return command; }
        }

        public Argument[] Args
        {
            get { return args; }
        }

        public static CmdLine Parse(string line)
        {
            if (line == null)
                throw new ArgumentNullException("line");

            log.LogDebug("parsing line '{0}'", line);

            if (IsCommented(line))
            {
                log.LogDebug("line is commented");
                return CommentedLine;
            }

            // The whole line must begin with a word-character command; everything after it becomes
            // the argument text.
            Regex regex = new Regex(CMD_LINE_EXP, RegexOptions.IgnoreCase);
            Match m = regex.Match(line);

            if (m == null || !m.Success || !m.Groups[COMMAND_GROUP_NAME].Success)
            {
                log.LogError("invalid command line syntax");
                throw new InvalidSyntaxException();
            }

            CmdLine cmdLine = new CmdLine();

            cmdLine.command = m.Groups[COMMAND_GROUP_NAME].Value;
            log.LogDebug("command = '{0}'", cmdLine.command ?? "<NULL>");

            List<Argument> args = new List<Argument>();
            if (m.Groups[ARGS_GROUP_NAME].Success && m.Groups[ARGS_GROUP_NAME].Value.Trim().Length > 0)
            {
                string argsText = m.Groups[ARGS_GROUP_NAME].Value;

                log.LogDebug("parsing arguments '{0}'", argsText ?? "<NULL>");

                regex = new Regex(ARGUMENT_EXP, RegexOptions.IgnoreCase);
                m = regex.Match(argsText);
                // Each match yields one argument. Repeated names all stay in the array, and text
                // that no match covers is skipped.
                while (m != null && m.Groups[ARGUMENT_GROUP_NAME].Success)
                {
                    string name = m.Groups[NAME_GROUP_NAME].Value;

                    string value = m.Groups[VALUE_GROUP_NAME].Success ? m.Groups[VALUE_GROUP_NAME].Value : null;

                    // An empty value, as in -x "", is stored as null, the same as a flag given
                    // with no value.
                    if (value != null && value.Length == 0)
                        value = null;
                    if (value != null)
                        value = value.Replace(@"""""", @"""");

                    Argument newArg = new Argument(name, value);

                    args.Add(newArg);
                    log.LogDebug("argument parsed, name = '{0}', value = '{1}'", name ?? "<NULL>", value ?? "<NULL>");

                    m = m.NextMatch();
                }
            }

            cmdLine.args = args.ToArray();

            return cmdLine;
        }

        /// <summary>
        /// Throws NullReferenceException when line is null.
        /// </summary>
        public static bool IsCommented(string line)
        {
            line = line.Trim();
            foreach (string testParam in COMMENT)
            {
                if (line.StartsWith(testParam))
                    return true;
            }
            return false;
        }
        #endregion Public Methods
    }
}
