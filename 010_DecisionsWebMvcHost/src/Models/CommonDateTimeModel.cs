using System;
using System.ComponentModel.DataAnnotations;

namespace Decisions.Web.Mvc.Host.Models
{
    /// <summary>
    /// Commond Date Time Model
    /// </summary>
    public class CommonDateTimeModel
    {
        /// <summary>
        /// Creates a Commond Date Time Model
        /// </summary>
        public CommonDateTimeModel(DateTime dateTimeValue)
        {
            // A dashless GUID gives each picker a unique id suffix made only of hex characters,
            // for example "3f2a9c...".
            this.InstanceId = Guid.NewGuid().ToString().Replace("-", ""); ;
            this.DateTimeValue = dateTimeValue;
        }

        public DateTime DateTimeValue { get; set; }
        public string InstanceId { get; set; }
    }
}
