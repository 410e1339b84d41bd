/*
 * Builds a FileData array from a posted string in which '#' separates the files and each file is
 * written as a name, a comma, then Base64 contents. The array has one element per segment, in
 * input order.
 */
using System;
using TorveNor.Data.DataTypes;
using TorveNor.Design.Flow.Mapping;
using Decisions.Web.Security;
using TorveNor.ServiceLayer.Services.FileReference;

namespace Decisions.Web.Mvc.Host.Areas.HtmlPage.Utilities
{
    public sealed class FileDataArrayValueConverter : IFormValueConverter
    {
        public object Convert(string value, DecisionsType targetType)
        {
            if (!(targetType is DecisionsNativeType) || ((DecisionsNativeType)targetType).ToNativeType() != typeof(FileData))
                throw new InvalidOperationException("You can only use this converter to get a FileData value.");

            // Empty input gives null, not an empty array.
            if (string.IsNullOrEmpty(value) == true)
                return null;
            
            // For example, "a.txt,<base64>#b.txt,<base64>" yields two FileData items, named a.txt
            // and b.txt, in that order.
            string[] file_definitions = value.Split('#');
            FileData[] files = new FileData[file_definitions.Length];
            for (int i = 0; i < file_definitions.Length; i++)
            {
                string[] file_definition = file_definitions[i].Split(',');
                files[i] = new FileData();
                files[i].FileName = file_definition[0];
                files[i].Contents = System.Convert.FromBase64String(file_definition[1]);
            }
            return files;
        }
    }
}
