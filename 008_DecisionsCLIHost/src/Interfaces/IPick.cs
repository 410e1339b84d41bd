/*
 * Declares a generic contract for picking on a DisplayItem<T> through caller-supplied text input
 * and output.
 */
using Decisions.CLI.Host.Utilities;
using System.IO;

namespace Decisions.CLI.Host.Interfaces
{
    interface IPick<T>
    {
        void Pick(DisplayItem<T> item, TextReader input, TextWriter output);
    }
}
