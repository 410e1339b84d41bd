/*
 * Holds what a page needs to describe one rule or flow element: its element type and name, a
 * complexity flag, URLs for getting or posting the element in XML, JSON, Excel, raw and CSV forms,
 * a map of parameters to types, sample input and output strings, and two flags named for REST API
 * and service calls.
 */
using System.Collections.Generic;

using TorveNor.ServiceLayer.Services.ConfigurationStorage;
using Decisions.Web.Security;
using TorveNor.ServiceLayer.DynamicCalculation;
using TorveNor.ServiceLayer;
using TorveNor.ServiceLayer.Services.Http;
using TorveNor;
using TorveNor.Design.Reflection;
using TorveNor.Design.Flow;
using TorveNor.Utilities;

namespace Decisions.Web.Mvc.Host.Models
{
    public class DescribeRuleORFlowModel
    {
        public ElementType ElementType { get; set; }
        public string GetSessionIdUrl { get; set; }
        public string ElementName { get; set; }
        public bool IsComplex { get; set; }
        public string XmlGetUrl { get; set; }
        public string XmlAuthUrl { get; set; }
        public string JsonAuthUrl { get; set; }
        public string JsonGetUrl { get; set; }
        public string ExcelGetUrl { get; set; }
        public string RawGetUrl { get; set; }
        public string RawAuthUrl { get; set; }
        public string CsvGetUrl { get; set; }
        public string PostUrl { get; set; }
        /// <summary>
        /// Nothing initialises this map, so it stays null until a caller assigns it.
        /// </summary>
        public Dictionary<string, string> ParametersAndTypes { get; set; }
        public string XmlString { get; set; }
        public string JsonString { get; set; }
        public string Output { get; set; }
        public string OutputXml { get; set; }
        public string OutputJson { get; set; }
        public bool AllowRestAPICall { get; set; }
        public bool AllowServiceCall { get; set; }
        public string ReportRunServiceURL { get; set; }
        /// <summary>
        /// Leaves every property at its default: null for the strings and the dictionary, false for
        /// the flags, and the enum's zero value for ElementType.
        /// </summary>
        public DescribeRuleORFlowModel()
        {

        }
    }
}
