/*
 * Carries the values a time picker view needs: seven attribute dictionaries named after parts of
 * the widget, including an error area, plus an instance id, a time format, a time value and a data
 * name. Every property plainly reads or writes its backing field, with no validation, conversion
 * or defaults. Anything left unset reads back as null.
 */
namespace Decisions.Web.Mvc.Host.Models
{
    using System.Collections.Generic;
    using TorveNor.Design.Properties;
    using TorveNor.Design.UI;

    using TorveNor.ServiceLayer;

    public class TimePickerModel
    {
        /// <summary>
        /// Each dictionary maps an attribute name to its value. The setter keeps the caller's
        /// reference, so changes made to it afterwards are seen through the model.
        /// </summary>
        private IDictionary<string,object> mainDivAttrbs;
        /// <summary>
        /// The error dictionaries are stored like the rest. Nothing here decides whether an error
        /// is shown.
        /// </summary>
        private IDictionary<string, object> errorParentDivAttrbs;
        private IDictionary<string, object> errorTextSpanAttribs;
        private IDictionary<string, object> timePickerParentDIvAttribs;
        private IDictionary<string, object> imageParentDivAttribs;
        private IDictionary<string, object> imageSpanAttribs;
        /// <summary>
        /// The input element gets its own dictionary, separate from ImageSpanAttribs and the parent
        /// dictionaries, so attributes set on one do not reach the others.
        /// </summary>
        private IDictionary<string, object> inputAttribs;
        private string instanceId;
        /// <summary>
        /// Kept as a plain string. This class neither parses TimeValue with it nor checks that the
        /// two agree.
        /// </summary>
        private string timeFormat;
        private string timeValue;
        private string dataName;

        public IDictionary<string,object> MainDivAttrbs
        {
            get
            {
                return this.mainDivAttrbs;
            }
            set
            {
                this.mainDivAttrbs = value;
            }
        }

        public IDictionary<string,object> ErrorParentDivAttrbs
        {
            get
            {
                return errorParentDivAttrbs;
            }
            set
            {
                this.errorParentDivAttrbs = value;
            }
        }

        public IDictionary<string,object> ErrorTextSpanAttribs
        {
            get
            {
                return this.errorTextSpanAttribs;
            }
            set
            {
                this.errorTextSpanAttribs = value;
            }
        }

        public IDictionary<string,object> TimePickerParentDIvAttribs
        {
            get
            {
                return this.timePickerParentDIvAttribs;
            }
            set
            {
                this.timePickerParentDIvAttribs = value;
            }
        }

        public IDictionary<string,object> ImageParentDivAttribs
        {
            get
            {
                return this.imageParentDivAttribs;
            }
            set
            {
                this.imageParentDivAttribs = value;
            }
        }

        public IDictionary<string,object> ImageSpanAttribs
        {
            get
            {
                return this.imageSpanAttribs;
            }
            set
            {
                this.imageSpanAttribs = value;
            }
        }

        public IDictionary<string,object> InputAttribs
        {
            get
            {
                return this.inputAttribs;
            }
            set
            {
                this.inputAttribs = value;
            }
        }

        public string InstanceId
        {
            get
            {
                return this.instanceId;
            }
            set
            {
                this.instanceId = value;
            }
        }

        public string TimeFormat
        {
            get
            {
                return this.timeFormat;
            }
            set
            {
                this.timeFormat = value;
            }
        }

        /// <summary>
        /// Stored and returned unchanged, with no check against TimeFormat.
        /// </summary>
        public string TimeValue
        {
            get
            {
                return this.timeValue;
            }
            set
            {
                this.timeValue = value;
            }
        }

        public string DataName
        {
            get
            {
                return this.dataName;
            }
            set
            {
                this.dataName = value;
            }
        }

    }
}
