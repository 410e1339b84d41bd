using System.Web.Mvc;
using System.Text;
using System.IO;
using System;
using System.Web;
using Decisions.Web.Mvc.Host.Models;
using TorveNor;
using TorveNor.Utilities;


namespace Decisions.Web.Mvc.Host.Helpers
{
    /// <summary>
    /// Html Extenders Class
    /// </summary>
    public static class HtmlExtendersExtension
    {
        /// <summary>
        /// Decisions date picker
        /// </summary>
        /// <param name="htmlHelper">Html Helper</param>
        /// <param name="model">Decisions Date Picker Model</param>
        public static MvcHtmlString DecisionsDatePicker<TModel>(this HtmlHelper<TModel> htmlHelper, Models.DatePickerModel model)
        {
            if (model == null) throw new ArgumentNullException("model");

            // The icon URL is built as an absolute URL from the request's scheme and host plus the
            // application path. Path.Combine joins "/app" and "Content/Images/..." into
            // "/app/Content/Images/...".
            UriBuilder uriBuilder = new UriBuilder(HttpContext.Current.Request.Url.GetComponents(UriComponents.SchemeAndServer, UriFormat.Unescaped));
            uriBuilder.Path = Path.Combine((HttpContext.Current.Request.ApplicationPath != null)
                ? HttpContext.Current.Request.ApplicationPath
                : "", "Content/Images/Buttons/Datepicker-icon.png");

            StringBuilder formElement = new StringBuilder();

            var imgDiv = new TagBuilder("img");
            if (model.DatePickerImageDivAttribs != null)
                imgDiv.MergeAttributes(model.DatePickerImageDivAttribs);
            // Every element id carries InstanceId, so several pickers on one page get distinct
            // ids. GenerateId also replaces characters that are not valid in an id.
            imgDiv.GenerateId("divimg_" + model.InstanceId);
            // The src attribute is merged after the caller's attributes, and MergeAttribute does
            // not overwrite, so a src supplied in DatePickerImageDivAttribs takes precedence.
            imgDiv.MergeAttribute("src", uriBuilder.Uri.AbsoluteUri);

            var imgAndImgDiv = new TagBuilder("div");
            if (model.DatePickerActionDivAttribs != null) imgAndImgDiv.MergeAttributes(model.DatePickerActionDivAttribs);
            imgAndImgDiv.AddCssClass("datePickerActionButton");
            imgAndImgDiv.AddCssClass("silverdatePickerIcon");
            imgAndImgDiv.GenerateId("img_" + model.InstanceId);
            imgAndImgDiv.InnerHtml = imgDiv.ToString();

            var calendarDiv = new TagBuilder("div");
            if (model.CalenderLoaderDivAttribs != null) calendarDiv.MergeAttributes(model.CalenderLoaderDivAttribs);
            calendarDiv.GenerateId("calendar_" + model.InstanceId);

            var inputDate = new TagBuilder("input");
            if (model.DatePickerInputAttribs != null) inputDate.MergeAttributes(model.DatePickerInputAttribs);
            // The input is posted under DataName; with no DataName it has no name and is not
            // posted.
            if (model.DataName!=null) inputDate.MergeAttribute("name", model.DataName);
            inputDate.GenerateId("date_" + model.InstanceId);
            inputDate.MergeAttribute("type", "text");

            var dateParent = new TagBuilder("div");
            if (model.DatePickerInputParentDivAttribs != null)
                dateParent.MergeAttributes(model.DatePickerInputParentDivAttribs);
            dateParent.AddCssClass("silverdatepick");
            dateParent.InnerHtml = inputDate.ToString();


            // The icon div comes before the input wrapper, and both go inside the
            // silverdatepick-main div.
            formElement.Append(imgAndImgDiv);
            formElement.Append(dateParent);

            var internalDiv = new TagBuilder("div");
            if (model.DatePickerDivAttribs != null) internalDiv.MergeAttributes(model.DatePickerDivAttribs);
            internalDiv.AddCssClass("silverdatepick-main");
            internalDiv.InnerHtml = formElement.ToString();

            var overallDiv = new TagBuilder("div");
            if (model.FieldValueDivAttrbs != null) overallDiv.MergeAttributes(model.FieldValueDivAttrbs);
            overallDiv.AddCssClass("field-value");
            overallDiv.AddCssClass("fielddatePicker");
            overallDiv.GenerateId("SilverDatePicker_" + model.InstanceId);
            overallDiv.InnerHtml = internalDiv.ToString();


            // The builder is reused for the outer layer, so it must be cleared first or the inner
            // markup would appear twice.
            formElement.Clear();

            formElement.Append(overallDiv);
            // The calendar div is a sibling of the field-value div, not nested inside it.
            formElement.Append(calendarDiv);

            var mainDiv = new TagBuilder("div");
            if (model.MainDivAttrbs != null) mainDiv.MergeAttributes(model.MainDivAttrbs);
            mainDiv.InnerHtml = formElement.ToString();

            return MvcHtmlString.Create(mainDiv.ToString(TagRenderMode.Normal));
        }

        /// <summary>
        /// Decisions Time Picker Extension
        /// </summary>
        /// <param name="htmlHelper">Html Helper</param>
        /// <param name="model">Decisions Timer Model</param>
        public static MvcHtmlString DecisionsTimePicker<TModel>(this HtmlHelper<TModel> htmlHelper, Models.TimePickerModel model)
        {
            if (model == null) throw new ArgumentNullException("model");

            var formElement = new StringBuilder();

            var commonSpan = new TagBuilder("span");
            commonSpan.AddCssClass("ui-timepicker-errortext");
            commonSpan.GenerateId("timePickerError_" + model.InstanceId);

            var commonDiv = new TagBuilder("div");
            if (model.ErrorParentDivAttrbs != null) commonDiv.MergeAttributes(model.ErrorParentDivAttrbs);
            // The error container starts with the disabled class, which the error state presumably
            // changes later.
            commonDiv.AddCssClass("ui-timepicker-error-disabled");
            commonDiv.GenerateId("tpErrorParentDiv_" + model.InstanceId);
            commonDiv.InnerHtml = commonSpan.ToString();

            var commonDiv1 = new TagBuilder("div");
            commonDiv1.AddCssClass("time-picker-error-parent");
            commonDiv1.InnerHtml = commonDiv.ToString();

            var commonSpan2 = new TagBuilder("span");
            commonSpan2.AddCssClass("SilverTimePickerClock");
            commonSpan2.GenerateId("clock_" + model.InstanceId);

            var commonDiv2 = new TagBuilder("div");
            commonDiv2.AddCssClass("time-picker-image-parent");
            commonDiv2.InnerHtml = commonSpan2.ToString();

            var commonTextBox = new TagBuilder("input");
            commonTextBox.MergeAttribute("type", "text");
            if (model.DataName!=null) commonTextBox.MergeAttribute("name", model.DataName);
            commonTextBox.GenerateId("time_" + model.InstanceId);

            var commonDiv3 = new TagBuilder("div");
            commonDiv3.AddCssClass("FInp-D");
            commonDiv3.InnerHtml = commonTextBox.ToString();

            var commonSpan3 = new TagBuilder("span");
            commonSpan3.AddCssClass("arrowt-n");
            commonSpan3.GenerateId("upArrow_" + model.InstanceId);

            var commonSpan4 = new TagBuilder("span");
            commonSpan4.AddCssClass("arrowt-s");
            commonSpan4.GenerateId("downArrow_" + model.InstanceId);



            var commonDiv4 = new TagBuilder("div");
            commonDiv4.AddCssClass("CATB");
            commonDiv4.AddCssClass("Display_In_Center_Of_Div");
            commonDiv4.AddCssClass("SilverTimePicker");
            commonDiv4.InnerHtml = commonSpan4.ToString();

            var commonDiv5 = new TagBuilder("div");
            commonDiv5.AddCssClass("CATB");
            commonDiv5.AddCssClass("Display_In_Center_Of_Div");
            commonDiv5.AddCssClass("SilverTimePicker");
            commonDiv5.InnerHtml = commonSpan3.ToString();

            var commonDiv6 = new TagBuilder("div");
            commonDiv6.AddCssClass("SInp-D");
            formElement.Clear();
            // The up-arrow div (commonDiv5) is appended before the down-arrow div, so the up arrow
            // renders first.
            formElement.Append(commonDiv5);
            formElement.Append(commonDiv4);
            commonDiv6.InnerHtml = formElement.ToString();

            var commonDiv7 = new TagBuilder("div");
            commonDiv7.AddCssClass("SilverTimePicker");
            formElement.Clear();
            formElement.Append(commonDiv3);
            formElement.Append(commonDiv6);
            commonDiv7.InnerHtml = formElement.ToString();

            var commonDiv8 = new TagBuilder("div");
            if (model.TimePickerParentDIvAttribs != null) commonDiv8.MergeAttributes(model.TimePickerParentDIvAttribs);
            commonDiv8.AddCssClass("parentForTimePicker");
            commonDiv8.GenerateId("parentForTimePicker_" + model.InstanceId);
            formElement.Clear();
            formElement.Append(commonDiv2);
            formElement.Append(commonDiv7);
            commonDiv8.InnerHtml = formElement.ToString();

            var commonDiv9 = new TagBuilder("div");
            formElement.Clear();
            formElement.Append(commonDiv1);
            formElement.Append(commonDiv8);
            commonDiv9.InnerHtml = formElement.ToString();

            var commonDiv10 = new TagBuilder("div");
            if (model.MainDivAttrbs != null) commonDiv10.MergeAttributes(model.MainDivAttrbs);
            commonDiv10.AddCssClass("field-value");
            commonDiv10.InnerHtml = commonDiv9.ToString();

            return MvcHtmlString.Create(commonDiv10.ToString(TagRenderMode.Normal));

        }
    }


}
