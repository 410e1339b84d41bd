/*
 * One shared registry, built on first use, mapping each supported target type to the parser that
 * turns argument text into that type.
 */
using System;
using TorveNor;
using TorveNor.Data.ORMapper;

namespace Decisions.CLI.Host.Utilities.Parsers
{
    internal class ParserRegistration : RegistrationBase<ITypeParser>
    {
        private static ParserRegistration instance = new ParserRegistration();

        public static ParserRegistration Instance
        {
            get
            {
                return instance;
            }
        }

        /// <summary>
        /// Only these seven types are registered here, and the private constructor makes the static
        /// instance the only registry of this class.
        /// </summary>
        private ParserRegistration()
        {
            RegisterObjectForType(typeof(string), new StringParser());
            RegisterObjectForType(typeof(int), new IntParser());
            RegisterObjectForType(typeof(bool), new BoolParser());
            RegisterObjectForType(typeof(decimal), new DecimalParser());
            RegisterObjectForType(typeof(DateTime), new DateTimeParser());
            RegisterObjectForType(typeof(TimeSpan), new TimeSpanParser());

            // Register Decisions Type Handlers
            RegisterObjectForType(typeof(TorveNor.Data.DataTypes.FileData), new FileDataParser());
        }
    }
}
