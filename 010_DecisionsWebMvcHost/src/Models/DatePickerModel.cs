/*
 * Holds the values a date picker view needs: eight attribute dictionaries named after parts of the
 * widget, plus an instance id, a date format, three forms of the date value and a data name. It
 * has no logic of its own. Every property reads or writes its backing field unchanged, so nothing
 * is validated, converted, copied or defaulted. Any member left unset reads back as null.
 */
namespace Decisions.Web.Mvc.Host.Models
{
    using System.Collections.Generic;
    using TorveNor.Design.Properties;
    using TorveNor.Design.UI;

    using TorveNor.ServiceLayer;

    public class DatePickerModel
    {
        /// <summary>
        /// Each dictionary maps an attribute name to its value. The setter keeps the caller's
        /// reference, so later edits to that dictionary show through this model.
        /// </summary>
        private IDictionary<string,object> mainDivAttrbs;
        private IDictionary<string, object> fieldValueDivAttrbs;
        private IDictionary<string, object> calenderLoaderDivAttribs;
        private IDictionary<string, object> datePickerDivAttribs;
        private IDictionary<string, object> datePickerActionDivAttribs;
        private IDictionary<string, object> datePickerImageDivAttribs;
        private IDictionary<string, object> datePickerInputParentDivAttribs;
        private IDictionary<string, object> datePickerInputAttribs;
        /// <summary>
        /// The caller supplies this id. The class neither generates nor checks it, so two models
        /// can carry the same id unless whoever builds them keeps them apart.
        /// </summary>
        private string instanceId;
        /// <summary>
        /// The format string is stored as given. None of the date strings below is parsed or
        /// formatted against it here.
        /// </summary>
        private string dateFormat;
        /// <summary>
        /// This and the next two fields are three separate date strings. None is derived from
        /// another inside this class, so setting one does not update the others, and the caller
        /// must keep them consistent.
        /// </summary>
        private string dateValueForMobile;
        private string dateValue;
        private string dateValueForPicker;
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

        public IDictionary<string,object> FieldValueDivAttrbs
        {
            get
            {
                // This reads the same backing field as the setter writes. The missing this
                // qualifier makes no difference.
                return fieldValueDivAttrbs;
            }
            set
            {
                this.fieldValueDivAttrbs = value;
            }
        }

        public IDictionary<string,object> CalenderLoaderDivAttribs
        {
            get
            {
                return this.calenderLoaderDivAttribs;
            }
            set
            {
                this.calenderLoaderDivAttribs = value;
            }
        }

        public IDictionary<string,object> DatePickerDivAttribs
        {
            get
            {
                return this.datePickerDivAttribs;
            }
            set
            {
                this.datePickerDivAttribs = value;
            }
        }

        public IDictionary<string,object> DatePickerActionDivAttribs
        {
            get
            {
                return this.datePickerActionDivAttribs;
            }
            set
            {
                this.datePickerActionDivAttribs = value;
            }
        }

        public IDictionary<string,object> DatePickerImageDivAttribs
        {
            get
            {
                return this.datePickerImageDivAttribs;
            }
            set
            {
                this.datePickerImageDivAttribs = value;
            }
        }

        public IDictionary<string,object> DatePickerInputParentDivAttribs
        {
            get
            {
                return this.datePickerInputParentDivAttribs;
            }
            set
            {
                this.datePickerInputParentDivAttribs = value;
            }
        }

        public IDictionary<string,object> DatePickerInputAttribs
        {
            get
            {
                return this.datePickerInputAttribs;
            }
            set
            {
                this.datePickerInputAttribs = value;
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

        public string DateFormat
        {
            get
            {
                return this.dateFormat;
            }
            set
            {
                this.dateFormat = value;
            }
        }

        /// <summary>
        /// Returned exactly as stored. Setting DateValue or DateValueForPicker does not change it.
        /// </summary>
        public string DateValueForMobile
        {
            get
            {
                return this.dateValueForMobile;
            }
            set
            {
                this.dateValueForMobile = value;
            }
        }

        /// <summary>
        /// Independent of DateFormat: a value that does not match the format is stored without
        /// complaint.
        /// </summary>
        public string DateValue
        {
            get
            {
                return this.dateValue;
            }
            set
            {
                this.dateValue = value;
            }
        }

        /// <summary>
        /// Kept apart from DateValue, so the picker form and the plain form can differ if the
        /// caller sets them differently.
        /// </summary>
        public string DateValueForPicker
        {
            get
            {
                return this.dateValueForPicker;
            }
            set
            {
                this.dateValueForPicker = value;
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
