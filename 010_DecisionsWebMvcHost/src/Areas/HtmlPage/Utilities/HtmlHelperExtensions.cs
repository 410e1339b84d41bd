/*
 * HtmlHelper extensions and static helpers that lay out grid children as a row-by-row cell table,
 * turn an image description into an image source or a fitted display size, convert #AARRGGBB
 * colors into six-digit hex, rgba() text or an SVG gradient, reduce translated help messages to
 * text, and fetch assignment actions. GetImage and GetImageDimension switch over the same four
 * image sources, and every size path ends in GetImageSize. Missing input mostly gives an empty
 * string or the requested size rather than null.
 */
using TorveNor;
using TorveNor.ComponentModel;
using TorveNor.Data.Messaging;
using TorveNor.Data.ORMapper;
using TorveNor.DesignerInfo;
using TorveNor.Design.Has.Results;
using TorveNor.Design.Properties;
using TorveNor.Design.Properties.Attributes;
using TorveNor.ServiceLayer;
using TorveNor.ServiceLayer.Actions;
using TorveNor.ServiceLayer.Actions.Forms;
using TorveNor.ServiceLayer.Actions.Forms.Impl;
using TorveNor.ServiceLayer.Actions.Grids;
using TorveNor.ServiceLayer.Actions.Grids.Impl;
using TorveNor.ServiceLayer.Actions.Individual;
using TorveNor.ServiceLayer.Actions.Individual.Impl;
using TorveNor.ServiceLayer.Actions.Lists;
using TorveNor.ServiceLayer.Actions.Lists.Impl;
using TorveNor.ServiceLayer.Assignment;
using TorveNor.ServiceLayer.Data;
using TorveNor.ServiceLayer.DataProperties;
using TorveNor.ServiceLayer.DataProperties.Common;
using TorveNor.ServiceLayer.DataProperties.InputValueObjects;
using TorveNor.ServiceLayer.Services.Assignments;
using TorveNor.ServiceLayer.Services.ContentRepository;
using TorveNor.ServiceLayer.Services.ContentRepository.Page;
using TorveNor.ServiceLayer.Services.ContentRepository.Toolbox;
using TorveNor.ServiceLayer.Services.Document;
using TorveNor.ServiceLayer.Services.Document.Impl;
using TorveNor.ServiceLayer.Services.Entity.Impl;
using TorveNor.ServiceLayer.Services.Image;
using TorveNor.ServiceLayer.Services.Translation;
using TorveNor.ServiceLayer.Services.Type;
using TorveNor.ServiceLayer.Utilities;
using TorveNor.Utilities.Strings;
using Decisions.Web.Mvc.Host.Areas.HtmlPage.Controllers;
using Welnotec.Designers.Forms.Containers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Web;
using System.Web.Mvc;
using Decisions.Web.Security;
using System.IO;
using System.Drawing;

namespace Decisions.Web.Mvc.Host.Areas.HtmlPage.Utilities
{
    public static class HtmlHelperExtensions
    {
        /// <summary>
        /// Builds a list of rows, each holding one entry per column: the child anchored in that
        /// cell, the string "taken" for a cell covered by another child's span, or "empty". Spans
        /// below 1 count as 1. For example, in a 2x2 grid a child at column 0, row 0 with
        /// ColumnSpan 2 gives [child, "taken"] and ["empty", "empty"].
        /// </summary>
        public static List<List<Object>> SortGridChildren(this HtmlHelper html, IEnumerable<SilverGridChildInfo> children, int columns, int rows)
        {
            Object[,] cellArray = new Object[columns, rows];

            for (var row = 0; row < rows; row++)
            {
                for (var column = 0; column < columns; column++)
                {
                    cellArray[column, row] = null;
                }
            }

            // Each child marks its whole span as taken and then overwrites its own anchor cell.
            // Children are handled in order, so a later child whose span covers an earlier child's
            // anchor turns that cell into "taken".
            foreach (SilverGridChildInfo child in children)
            {
                for (var row = 0; row < Math.Max(1, child.RowSpan); row++)
                {
                    for (var column = 0; column < Math.Max(1, child.ColumnSpan); column++)
                    {
                        // GetUpperBound is the last valid index, so span cells at or past the
                        // column or row count are skipped instead of throwing.
                        if (column + child.Column > cellArray.GetUpperBound(0) || row + child.Row > cellArray.GetUpperBound(1)) continue;

                        cellArray[column + child.Column, row + child.Row] = "taken";
                    }
                }
                // A child anchored outside the grid does not appear in the result.
                if (cellArray.GetUpperBound(0) < child.Column || cellArray.GetUpperBound(1) < child.Row) continue;
                cellArray[child.Column, child.Row] = child;
            }

            var resultRows = new List<List<object>>();
            for (var row = 0; row < rows; row++)
            {
                var resultCells = new List<object>();
                for (var column = 0; column < columns; column++)
                {
                    if (cellArray[column, row] as String == "taken")
                    {
                        resultCells.Add("taken");
                        continue;
                    }
                    if (cellArray[column, row] == null)
                        resultCells.Add("empty");
                    else
                        resultCells.Add(cellArray[column, row]);
                }

                resultRows.Add(resultCells);
            }

            return resultRows;
        }

        /// <summary>
        /// Returns an image source string: raw bytes, a stored image or a rendered document become
        /// a base64 data URI labeled image/jpeg, and a URL is passed through as is. Null info, an
        /// unknown type or a blank value gives an empty string.
        /// </summary>
        public static string GetImage(this HtmlHelper html, ImageInfo imageInfo)
        {
            string imageObj = String.Empty;
            if (imageInfo != null)
            {
                switch (imageInfo.ImageType)
                {
                    case ImageInfoType.ByteData:
                        if (imageInfo.RawData.Length > 0)
                        {
                            imageObj = string.Format("data:image/jpeg;base64,{0}", Convert.ToBase64String(imageInfo.RawData));
                        } 
                        break;
                    
                    case ImageInfoType.Url:
                        if (!String.IsNullOrWhiteSpace(imageInfo.ImageUrl))
                        {
                            imageObj = imageInfo.ImageUrl;
                        }
                        break;
                    case ImageInfoType.StoredImageId:
                        if (!String.IsNullOrWhiteSpace(imageInfo.ImageId))
                        {
                            ImageServiceClient client = new ImageServiceClient();
                            byte[] storedImage = client.GetStoredImageById(UserContextHolder.GetCurrentUserContext(), imageInfo.ImageId);
                            imageObj = string.Format("data:image/jpeg;base64,{0}", Convert.ToBase64String(storedImage));
                        }
                        break;
                    case ImageInfoType.DocumentId:
                        if (!String.IsNullOrWhiteSpace(imageInfo.DocumentId))
                        {
                            DocumentServiceClient client = new DocumentServiceClient();
                            byte[] image = client.GetDocumentDataAsPng(UserContextHolder.GetCurrentUserContext(), imageInfo.DocumentId).Contents;
                            imageObj = string.Format("data:image/jpeg;base64,{0}", Convert.ToBase64String(image));
                        }
                        break;
                }
            }
            return imageObj;
        }

        /// <summary>
        /// Drops the two alpha digits from a nine-character #AARRGGBB value whose eight characters
        /// after the first parse as hex, so "#FF112233" becomes "#112233". Any other non-empty
        /// value, such as "#112233" or "Red", comes back unchanged; null or empty gives an empty
        /// string.
        /// </summary>
        public static string GetSixDigitHexColor(this HtmlHelper html, string colorName) {
            if (!String.IsNullOrEmpty(colorName)) {
                
                // WPF RGB hex colors are stored in the format: #AARRGGBB
                // SVG RGB hex colors are stored in the format: #RRGGBB
                // Remove the AA
                if (colorName.Contains("#") && colorName.Length == 9) {
                    int hex;
                    bool isHex = Int32.TryParse(colorName.Remove(0, 1), System.Globalization.NumberStyles.HexNumber, System.Globalization.CultureInfo.InvariantCulture, out hex);
                    if (isHex) {
                        colorName = colorName.Remove(1, 2);
                    }
                }
                return colorName;
            } else {
                colorName = String.Empty;
            }
            return colorName;
        }

        /// <summary>
        /// Takes red, green and blue from the last six digits of a nine-character #AARRGGBB value
        /// and ignores its stored alpha, using opacity for the alpha instead. Other non-empty
        /// values come back unchanged; null or empty gives an empty string.
        /// </summary>
        public static string GetRGBAColor(this HtmlHelper html, string colorName, double opacity) {
            if (!String.IsNullOrEmpty(colorName)) {

                // WPF RGB hex colors are stored in the format: #AARRGGBB
                // RGBA colors are stored in the format: rgba(0,0,0,0)
                if (colorName.Contains("#") && colorName.Length == 9) {

                    // The factor is 1/255, so opacity is read on a 0 to 255 scale: 255 gives 1.00
                    // and 128 gives 0.50. For example "#80FF8000" with opacity 255 gives
                    // "rgba(255,128,0,1.00)".
                    double a = (0.00392156862745098 * opacity);

                    // These characters must be hex digits, or Convert.ToInt32 throws a
                    // FormatException.
                    int r = Convert.ToInt32(colorName.Substring(3, 2), 16);
                    int g = Convert.ToInt32(colorName.Substring(5, 2), 16);
                    int b = Convert.ToInt32(colorName.Substring(7, 2), 16);
                    return string.Format("rgba({0},{1},{2},{3})", r, g, b, a.ToString("0.00"));
                }
            } else {
                colorName = String.Empty;
            }
            return colorName;
        }

        /// <summary>
        /// Wraps the color in a top-to-bottom SVG linearGradient with id SvgBackColor and a single
        /// stop at 100% whose stop-opacity is opacity/255. A nine-character #AARRGGBB value is
        /// first turned into rgba() as in GetRGBAColor, so the same alpha appears in both the color
        /// and stop-opacity; other values go into stop-color unchanged.
        /// </summary>
        public static string GetColorForSVG(this HtmlHelper html, string colorName, double opacity) {
            if (!String.IsNullOrEmpty(colorName)) {

                string lineargradient = "<linearGradient y2=\"100%\" x2=\"0%\" y1=\"0%\" x1=\"0%\" id=\"SvgBackColor\">";

                double a = (0.00392156862745098 * opacity);

                // WPF RGB hex colors are stored in the format: #AARRGGBB
                // RGBA colors are stored in the format: rgba(0,0,0,0)
                if (colorName.Contains("#") && colorName.Length == 9) {
                    int r = Convert.ToInt32(colorName.Substring(3, 2), 16);
                    int g = Convert.ToInt32(colorName.Substring(5, 2), 16);
                    int b = Convert.ToInt32(colorName.Substring(7, 2), 16);

                    lineargradient = lineargradient + String.Format("<stop offset=\"100%\" style=\"stop-color:{0};stop-opacity:{1}\"/>", string.Format("rgba({0},{1},{2},{3})", r, g, b, a.ToString("0.00")), a.ToString("0.00"));
                } else {
                    lineargradient = lineargradient + String.Format("<stop offset=\"100%\" style=\"stop-color:{0};stop-opacity:{1}\"/>", colorName, a.ToString("0.00"));
                }
                lineargradient += "</linearGradient>";
                return lineargradient;
            } else {
                colorName = String.Empty;
            }
            return colorName;
        }

        /// <summary>
        /// Asks the translation service for the message, keeps the text from the first "&lt;p" up
        /// to the first "&lt;/p&gt;", cuts through the first '&gt;', removes the zero-width-space
        /// entity and turns &lt;br/&gt; into line breaks. For example "&lt;div&gt;&lt;p
        /// class=\"x\"&gt;Hi&lt;br/&gt;there&lt;/p&gt;&lt;/div&gt;" gives "Hi", a newline, "there".
        /// A blank key skips the service call and gives an empty string.
        /// </summary>
        public static string GetHelpMessage(this HtmlHelper html, string helpMessageKey) 
        {
            string helpMessage = String.Empty;
            if (!String.IsNullOrWhiteSpace(helpMessageKey))
            {
                TranslationServiceClient client = new TranslationServiceClient();
                helpMessage = client.GetHelpMessage(UserContextHolder.GetCurrentUserContext(), helpMessageKey);
                if (!string.IsNullOrEmpty(helpMessage))
                {
                    int pIndex = helpMessage.IndexOf("<p");
                    int pEnd = helpMessage.IndexOf("</p>");

                    // With either tag missing the whole message is kept, and the next step then
                    // strips up to its first '>', whatever tag that closes.
                    if (pIndex >= 0 && pEnd >= 0)
                    {
                        helpMessage = helpMessage.Substring(pIndex, pEnd - pIndex);
                    }

                    int index = helpMessage.IndexOf(">");
                    helpMessage = index >= 0 ? helpMessage.Remove(0, index + 1) : helpMessage;
                    helpMessage = helpMessage.Replace("&#x200b;", string.Empty);
                    helpMessage = helpMessage.Replace("<br/>", Environment.NewLine);
                }
            }
            
            return helpMessage;
        }

        /// <summary>
        /// Loads the bytes from whichever source imageInfo names and fits them into the requested
        /// box through GetImageSize. With null imageInfo the optional image bytes are used instead;
        /// when no bytes are found the requested size is returned.
        /// </summary>
        public static System.Drawing.Size GetImageDimension(this HtmlHelper html, ImageInfo imageInfo, int requestedWidth, int requestedHeight, byte[] image = null)
        {
            System.Drawing.Size imageSize = new System.Drawing.Size(requestedWidth, requestedHeight); 
            if (imageInfo != null)
            {
                switch (imageInfo.ImageType)
                {
                    case ImageInfoType.ByteData:
                        if (imageInfo.RawData.Length > 0)
                        {
                            imageSize = GetImageSize(imageInfo.RawData, requestedWidth, requestedHeight);
                        }
                        break;

                    case ImageInfoType.Url:
                        if (!String.IsNullOrWhiteSpace(imageInfo.ImageUrl))
                        {
                            // The image is downloaded only to read its dimensions; any download or
                            // decoding failure falls back to the requested size.
                            WebClient client = new WebClient();
                            try
                            {
                                client.Proxy = WebRequest.DefaultWebProxy;
                                byte[] data = client.DownloadData(imageInfo.ImageUrl);
                                imageSize = GetImageSize(data, requestedWidth, requestedHeight);
                            }
                            catch (Exception ex)
                            {
                                //we attempted to get the size of an image at a URL and failed for some reason, return the form values
                                imageSize = new System.Drawing.Size(requestedWidth, requestedHeight);
                            }
                            finally
                            {
                                client.Dispose();
                            }
                        }
                        break;
                    case ImageInfoType.StoredImageId:
                        if (!String.IsNullOrWhiteSpace(imageInfo.ImageId))
                        {
                            ImageServiceClient client = new ImageServiceClient();
                            // Here service and decoding errors are not caught and reach the
                            // caller.
                            byte[] storedImage = client.GetStoredImageById(UserContextHolder.GetCurrentUserContext(), imageInfo.ImageId);
                            imageSize = GetImageSize(storedImage, requestedWidth, requestedHeight);
                        }
                        break;
                    case ImageInfoType.DocumentId:
                        if (!String.IsNullOrWhiteSpace(imageInfo.DocumentId))
                        {
                            DocumentServiceClient client = new DocumentServiceClient();
                            byte[] document = client.GetDocumentDataAsPng(UserContextHolder.GetCurrentUserContext(), imageInfo.DocumentId).Contents;
                            imageSize = GetImageSize(document, requestedWidth, requestedHeight);
                        }
                        break;
                }
            }
            else
            {
                if (image != null)
                {
                    imageSize = GetImageSize(image, requestedWidth, requestedHeight);
                }
            }
            return imageSize; 
        }
        /// <summary>
        /// Scales the original width and height by the smaller of the two requested/original
        /// ratios, keeping the aspect ratio and fitting the box, which enlarges small images too.
        /// For example 400x200 into 100x100 gives ratios 0.25 and 0.5, so 100x50; a 50x50 image
        /// gives 100x100. Null or empty bytes return the requested size.
        /// </summary>
        public static System.Drawing.Size GetImageSize(byte[] rawImage, int requestedWidth, int requestedHeight)
        {
            if (rawImage != null && rawImage.Length > 0)
            { 
                using (var ms = new MemoryStream(rawImage))
                using (System.Drawing.Image rawImageAsImage = System.Drawing.Image.FromStream(ms))
                {
                    var orgWidth = rawImageAsImage.Width;
                    var orgHeight = rawImageAsImage.Height;
                    var widthRatio = (double)requestedWidth / (double)orgWidth;
                    var heightRatio = (double)requestedHeight / (double)orgHeight;
                    var ratio = widthRatio < heightRatio ? widthRatio : heightRatio;
                    var newHeight = Convert.ToInt32(orgHeight * ratio);
                    var newWidth = Convert.ToInt32(orgWidth * ratio);
                    return new System.Drawing.Size(newWidth, newHeight);
                }
            }
            return new System.Drawing.Size(requestedWidth, requestedHeight);
        }
        /// <summary>
        /// Returns the downloaded bytes as plain base64 with no data URI prefix. A blank URL and
        /// any failure both give an empty string.
        /// </summary>
        public static string GetBase64StringForImageFromURL(string imageURL)
        {
            string base64 = String.Empty;
            if (!String.IsNullOrWhiteSpace(imageURL))
            {
                WebClient client = new WebClient();
                try
                {
                    client.Proxy = WebRequest.DefaultWebProxy;
                    byte[] data = client.DownloadData(imageURL);
                    base64 = Convert.ToBase64String(data);
                }
                catch (Exception ex)
                {
                    //don't do anything with this exception
                }
                finally
                {
                    client.Dispose();
                }
            }            
            return base64; 
        }
         
        public static ActionHeader[] DoActionFiltering(this ActionHeader[] actions)
        {
            return PageController.DoActionFiltering(actions); 
        }
        /// <summary>
        /// Fetches the primary actions for the assignment under the current user's context, turning
        /// a null reply into an empty array so callers can enumerate it.
        /// </summary>
        public static Object GetPrimaryAssignmentActions(string assignmentId)
        {
            AssignmentServiceClient client = new AssignmentServiceClient();
            BaseActionType[] actions = client.GetPrimaryAssignmentActions(UserContextHolder.GetCurrentUserContext(), assignmentId);

            return actions ?? new BaseActionType[0];
        }
    }

}
