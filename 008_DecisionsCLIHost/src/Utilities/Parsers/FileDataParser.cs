/*
 * Turns a file path into a FileData holding the file's name and all its bytes, or null for an
 * empty path.
 */
using System;
using System.Linq;
using TorveNor.Data.DataTypes;
using System.IO;

namespace Decisions.CLI.Host.Utilities.Parsers
{
    class FileDataParser : ITypeParser
    {
        public object Parse(string s)
        {
            // Checked before the try, so null throws ArgumentNullException unwrapped, while read
            // errors come back wrapped with the path.
            if (s == null) throw new ArgumentNullException("s");

            try
            {
                if (s != string.Empty)
                {
                    return new FileData { FileName = Path.GetFileName(s), Contents = File.ReadAllBytes(s) };
                }
                else
                {
                    return null;
                }
            }
            catch(Exception ex)
            {
                throw new Exception("Error reading file from path " + s, ex);
            }
        }
    }
}
