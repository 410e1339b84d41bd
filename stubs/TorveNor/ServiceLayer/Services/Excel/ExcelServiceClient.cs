// Stand-in for the platform's Excel service client: not the maker's code. Reads the first sheet of
// an .xlsx workbook (its XML parts) into CSV; the older binary .xls format is not read.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using TorveNor.ServiceLayer.Utilities;

namespace TorveNor.ServiceLayer.Services.Excel
{
    public partial class ExcelServiceClient
    {
        private static readonly XNamespace main = "http://schemas.openxmlformats.org/spreadsheetml/2006/main";

        public string ExcelToCsv(AbstractUserContext userContext, byte[] workbook, ExcelFileType fileType)
        {
            if (fileType != ExcelFileType.Xlsx)
                throw new NotSupportedException("Only .xlsx workbooks can be read");
            using (var archive = new ZipArchive(new MemoryStream(workbook), ZipArchiveMode.Read))
            {
                ZipArchiveEntry stringsEntry = archive.GetEntry("xl/sharedStrings.xml");
                List<string> strings = stringsEntry == null ? new List<string>()
                    : XDocument.Load(stringsEntry.Open()).Root.Elements(main + "si").Select(si => string.Concat(si.Descendants(main + "t").Select(t => t.Value))).ToList();
                ZipArchiveEntry sheet = archive.Entries.Where(e => e.FullName.StartsWith("xl/worksheets/sheet")).OrderBy(e => e.FullName).First();
                var csv = new StringBuilder();
                foreach (XElement row in XDocument.Load(sheet.Open()).Descendants(main + "row"))
                {
                    var cells = new List<string>();
                    foreach (XElement cell in row.Elements(main + "c"))
                    {
                        int column = ColumnIndex((string)cell.Attribute("r"));
                        while (cells.Count < column)
                            cells.Add("");
                        string value = (string)cell.Element(main + "v") ?? string.Concat(cell.Descendants(main + "t").Select(t => t.Value));
                        if ((string)cell.Attribute("t") == "s")
                            value = strings[int.Parse(value)];
                        cells.Add(value);
                    }
                    csv.AppendLine(string.Join(",", cells.Select(Quote)));
                }
                return csv.ToString();
            }
        }

        /// <summary>The zero-based column of a cell reference ("C7" gives 2).</summary>
        private static int ColumnIndex(string reference)
        {
            int index = 0;
            foreach (char c in (reference ?? "A").TakeWhile(char.IsLetter))
                index = index * 26 + (char.ToUpperInvariant(c) - 'A' + 1);
            return index - 1;
        }

        private static string Quote(string value)
        {
            return value.IndexOfAny(new[] { ',', '"', '\n', '\r' }) >= 0 ? "\"" + value.Replace("\"", "\"\"") + "\"" : value;
        }
    }
}
