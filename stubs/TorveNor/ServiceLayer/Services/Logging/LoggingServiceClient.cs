// Stand-in for the platform's logging service client: not the maker's code. The server's log is
// the file that TorveNor.Log writes: each line is a row (time, level, logger, message).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using TorveNor.Design.Report.Service.Comunication;
using TorveNor.ServiceLayer.Services.ContextData;
using TorveNor.ServiceLayer.Services.Contract.Data;
using TorveNor.ServiceLayer.Utilities;

namespace TorveNor.ServiceLayer.Services.Logging
{
    public partial class LoggingServiceClient
    {
        private static readonly Regex line = new Regex(@"^(\S+ \S+) (\w+) \[([^\]]*)\] (.*)$");

        public ResultData GetLogOutput(AbstractUserContext userContext)
        {
            string path = Log.LogFilePath ?? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "logfile.log");
            var rows = new List<ReportRow>();
            if (File.Exists(path))
                foreach (string text in File.ReadAllLines(path))
                {
                    Match m = line.Match(text);
                    if (!m.Success)
                        continue;
                    DateTime time;
                    DateTime.TryParse(m.Groups[1].Value, out time);
                    rows.Add(new ReportRow { Data = new[] { new DataPair("Time", time), new DataPair("Level", m.Groups[2].Value), new DataPair("Logger", m.Groups[3].Value), new DataPair("Message", m.Groups[4].Value) } });
                }
            return new ResultData
            {
                Columns = new[] { "Time", "Level", "Logger", "Message" }.Select(c => new ReportColumnInfo { Title = c, FieldName = c }).ToArray(),
                Rows = rows.ToArray()
            };
        }
    }
}
