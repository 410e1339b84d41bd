// Stand-in for the platform framework's logger: not the maker's code. Writes one line an entry
// to the file at LogFilePath (default: logfile.log beside the program) for the levels that
// LoggingLevel lets through.
using System;
using System.IO;
using System.Linq;

namespace TorveNor
{
    [Flags]
    public enum LogSeverity
    {
        None = 0,
        Debug = 1,
        Info = 2,
        Warn = 4,
        Error = 8,
        Fatal = 16,
        All = Debug | Info | Warn | Error | Fatal
    }

    public partial class Log
    {
        private static readonly object fileLock = new object();
        private readonly string name;

        public static string LogFilePath { get; set; }
        public static LogSeverity LoggingLevel { get; set; } = LogSeverity.All;

        public Log(Type type) : this(type == null ? "" : type.FullName) { }

        public Log(string name)
        {
            this.name = name;
        }

        public bool IsErrorEnabled { get { return (LoggingLevel & LogSeverity.Error) != 0; } }
        public bool IsDebugEnabled { get { return (LoggingLevel & LogSeverity.Debug) != 0; } }

        public void LogError(string message) { Write(LogSeverity.Error, message, null); }
        public void LogError(string message, Exception ex) { Write(LogSeverity.Error, message, ex); }
        public void LogError(Exception ex, string message) { Write(LogSeverity.Error, message, ex); }
        public void LogError(object source, string message) { Write(LogSeverity.Error, message, null); }
        public void LogError(object source, Exception ex) { Write(LogSeverity.Error, null, ex); }
        public void LogError(object source, Exception ex, string message) { Write(LogSeverity.Error, message, ex); }
        public void LogWarn(object source, string format, params object[] args) { Write(LogSeverity.Warn, string.Format(format, args), null); }

        public void LogException(object source, Exception ex) { Write(LogSeverity.Error, null, ex); }

        public bool IsWarnEnabled { get { return (LoggingLevel & LogSeverity.Warn) != 0; } }
        public void LogWarn(object source, string message) { Write(LogSeverity.Warn, message, null); }
        public void LogDebug(string message) { Write(LogSeverity.Debug, message, null); }

        /// <summary>
        /// One member for the two call shapes (format, args...) and (source, format, args...), which
        /// would be ambiguous as separate overloads for a string or null first argument.
        /// </summary>
        public void LogDebug(object formatOrSource, params object[] args)
        {
            if ((LoggingLevel & LogSeverity.Debug) == 0)
                return;
            string format = formatOrSource as string;
            if (format == null && args.Length > 0)
            {
                format = args[0] as string;
                args = args.Skip(1).ToArray();
            }
            Write(LogSeverity.Debug, args.Length == 0 ? format : string.Format(format, args), null);
        }

        protected void Write(LogSeverity level, string message, Exception ex)
        {
            if ((LoggingLevel & level) == 0)
                return;
            string path = LogFilePath ?? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "logfile.log");
            string line = string.Format("{0:yyyy-MM-dd HH:mm:ss} {1} [{2}] {3}{4}{5}", DateTime.Now, level.ToString().ToUpperInvariant(),
                name, message, message != null && ex != null ? ": " : "", ex);
            lock (fileLock)
            {
                try { File.AppendAllText(path, line + Environment.NewLine); }
                catch (IOException) { }
                catch (UnauthorizedAccessException) { }
            }
        }
    }
}
