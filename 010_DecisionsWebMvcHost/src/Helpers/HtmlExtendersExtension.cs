/*
 * Renders the HTML for date and time picker controls as an MvcHtmlString for Razor views. Each
 * helper builds the innermost TagBuilder elements first, then sets each one's string form as its
 * parent's InnerHtml. One StringBuilder joins sibling elements and is cleared before each new
 * level. Every id is a fixed prefix plus the model's InstanceId, so several pickers on one page
 * get distinct ids for client script to find. Optional attribute dictionaries from the model are
 * merged before the helper adds its own classes and ids.
 */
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

            // Needs a current HTTP request. The icon URL is absolute, built from the request's
            // scheme, host and port plus the application path. With an application path of "/",
            // the path becomes "/Content/Images/Buttons/Datepicker-icon.png".
            UriBuilder uriBuilder = new UriBuilder(HttpContext.Current.Request.Url.GetComponents(UriComponents.SchemeAndServer, UriFormat.Unescaped));
            uriBuilder.Path = Path.Combine((HttpContext.Current.Request.ApplicationPath != null)
                ? HttpContext.Current.Request.ApplicationPath
                : "", "Content/Images/Buttons/Datepicker-icon.png");

            // Used twice: first to join the icon wrapper and the input wrapper, then, after it is
            // cleared, to join the field-value div and the calendar div.
            StringBuilder formElement = new StringBuilder();

            var imgDiv = new TagBuilder("img");
            // Model dictionaries are merged first. TagBuilder's GenerateId and MergeAttribute
            // without replace keep an existing key, so an "id", "src", "name" or "type" supplied
            // here wins over the value the helper sets later.
            if (model.DatePickerImageDivAttribs != null)
                imgDiv.MergeAttributes(model.DatePickerImageDivAttribs);
            imgDiv.GenerateId("divimg_" + model.InstanceId);
            imgDiv.MergeAttribute("src", uriBuilder.Uri.AbsoluteUri);

            var imgAndImgDiv = new TagBuilder("div");
            if (model.DatePickerActionDivAttribs != null) imgAndImgDiv.MergeAttributes(model.DatePickerActionDivAttribs);
            // AddCssClass adds to any class already merged from the model, so model classes and
            // helper classes both appear.
            imgAndImgDiv.AddCssClass("datePickerActionButton");
            imgAndImgDiv.AddCssClass("silverdatePickerIcon");
            imgAndImgDiv.GenerateId("img_" + model.InstanceId);
            imgAndImgDiv.InnerHtml = imgDiv.ToString();

            var calendarDiv = new TagBuilder("div");
            if (model.CalenderLoaderDivAttribs != null) calendarDiv.MergeAttributes(model.CalenderLoaderDivAttribs);
            calendarDiv.GenerateId("calendar_" + model.InstanceId);

            // The input's name is the model's DataName, so its posted text arrives under that key.
            // When DataName is null, no name attribute is set from it.
            var inputDate = new TagBuilder("input");
            if (model.DatePickerInputAttribs != null) inputDate.MergeAttributes(model.DatePickerInputAttribs);
            if (model.DataName!=null) inputDate.MergeAttribute("name", model.DataName);
            inputDate.GenerateId("date_" + model.InstanceId);
            inputDate.MergeAttribute("type", "text");

            var dateParent = new TagBuilder("div");
            if (model.DatePickerInputParentDivAttribs != null)
                dateParent.MergeAttributes(model.DatePickerInputParentDivAttribs);
            dateParent.AddCssClass("silverdatepick");
            dateParent.InnerHtml = inputDate.ToString();


            // The icon wrapper comes before the input wrapper, so the icon renders ahead of the
            // text box inside the "silverdatepick-main" div.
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
            // Result so far: div#SilverDatePicker_ (field-value) holding div.silverdatepick-main,
            // which holds the icon div and the input div.
            overallDiv.GenerateId("SilverDatePicker_" + model.InstanceId);
            overallDiv.InnerHtml = internalDiv.ToString();


            // The builder's text has already been copied into internalDiv, so clearing it here
            // loses nothing. The calendar div then sits beside the field-value div rather than
            // inside it.
            formElement.Clear();

            formElement.Append(overallDiv);
            formElement.Append(calendarDiv);

            var mainDiv = new TagBuilder("div");
            if (model.MainDivAttrbs != null) mainDiv.MergeAttributes(model.MainDivAttrbs);
            mainDiv.InnerHtml = formElement.ToString();

            // The outermost div takes only the model's MainDivAttrbs and gets no id or class from
            // the helper.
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

            // Reused for each level of the time picker and cleared before each use.
            var formElement = new StringBuilder();

            var errorTextSpan = new TagBuilder("span");
            errorTextSpan.AddCssClass("ui-timepicker-errortext");
            errorTextSpan.GenerateId("timePickerError_" + model.InstanceId);

            var errorDiv = new TagBuilder("div");
            if (model.ErrorParentDivAttrbs != null) errorDiv.MergeAttributes(model.ErrorParentDivAttrbs);
            // The error container starts with the "ui-timepicker-error-disabled" class. Its span
            // id "timePickerError_" plus InstanceId lets script fill in the message.
            errorDiv.AddCssClass("ui-timepicker-error-disabled");
            errorDiv.GenerateId("tpErrorParentDiv_" + model.InstanceId);
            errorDiv.InnerHtml = errorTextSpan.ToString();

            var errorParentDiv = new TagBuilder("div");
            errorParentDiv.AddCssClass("time-picker-error-parent");
            errorParentDiv.InnerHtml = errorDiv.ToString();

            var clockSpan = new TagBuilder("span");
            clockSpan.AddCssClass("SilverTimePickerClock");
            clockSpan.GenerateId("clock_" + model.InstanceId);

            var clockParentDiv = new TagBuilder("div");
            clockParentDiv.AddCssClass("time-picker-image-parent");
            clockParentDiv.InnerHtml = clockSpan.ToString();

            // Unlike the date input, the time input takes no model attribute dictionary, only
            // type, an optional name from DataName, and its id.
            var timeInput = new TagBuilder("input");
            timeInput.MergeAttribute("type", "text");
            if (model.DataName!=null) timeInput.MergeAttribute("name", model.DataName);
            timeInput.GenerateId("time_" + model.InstanceId);

            var timeInputDiv = new TagBuilder("div");
            timeInputDiv.AddCssClass("FInp-D");
            timeInputDiv.InnerHtml = timeInput.ToString();

            var upArrowSpan = new TagBuilder("span");
            upArrowSpan.AddCssClass("arrowt-n");
            upArrowSpan.GenerateId("upArrow_" + model.InstanceId);

            var downArrowSpan = new TagBuilder("span");
            downArrowSpan.AddCssClass("arrowt-s");
            downArrowSpan.GenerateId("downArrow_" + model.InstanceId);



            var downArrowDiv = new TagBuilder("div");
            downArrowDiv.AddCssClass("CATB");
            downArrowDiv.AddCssClass("Display_In_Center_Of_Div");
            downArrowDiv.AddCssClass("SilverTimePicker");
            downArrowDiv.InnerHtml = downArrowSpan.ToString();

            var upArrowDiv = new TagBuilder("div");
            upArrowDiv.AddCssClass("CATB");
            upArrowDiv.AddCssClass("Display_In_Center_Of_Div");
            upArrowDiv.AddCssClass("SilverTimePicker");
            upArrowDiv.InnerHtml = upArrowSpan.ToString();

            var arrowsDiv = new TagBuilder("div");
            arrowsDiv.AddCssClass("SInp-D");
            formElement.Clear();
            // The up-arrow div (upArrowDiv) is appended before the down-arrow div, so the up arrow
            // renders first.
            formElement.Append(upArrowDiv);
            formElement.Append(downArrowDiv);
            arrowsDiv.InnerHtml = formElement.ToString();

            // The text box wrapper (FInp-D) comes before the arrow wrapper (SInp-D) inside the
            // "SilverTimePicker" div.
            var timePickerDiv = new TagBuilder("div");
            timePickerDiv.AddCssClass("SilverTimePicker");
            formElement.Clear();
            formElement.Append(timeInputDiv);
            formElement.Append(arrowsDiv);
            timePickerDiv.InnerHtml = formElement.ToString();

            var timePickerParentDiv = new TagBuilder("div");
            if (model.TimePickerParentDIvAttribs != null) timePickerParentDiv.MergeAttributes(model.TimePickerParentDIvAttribs);
            timePickerParentDiv.AddCssClass("parentForTimePicker");
            timePickerParentDiv.GenerateId("parentForTimePicker_" + model.InstanceId);
            formElement.Clear();
            // The clock icon wrapper comes before the input-and-arrows block in the
            // "parentForTimePicker" div.
            formElement.Append(clockParentDiv);
            formElement.Append(timePickerDiv);
            timePickerParentDiv.InnerHtml = formElement.ToString();

            var innerDiv = new TagBuilder("div");
            formElement.Clear();
            // The error area renders above the picker, and both sit in an unstyled div inside the
            // outer field-value div.
            formElement.Append(errorParentDiv);
            formElement.Append(timePickerParentDiv);
            innerDiv.InnerHtml = formElement.ToString();

            var mainDiv = new TagBuilder("div");
            if (model.MainDivAttrbs != null) mainDiv.MergeAttributes(model.MainDivAttrbs);
            mainDiv.AddCssClass("field-value");
            mainDiv.InnerHtml = innerDiv.ToString();

            return MvcHtmlString.Create(mainDiv.ToString(TagRenderMode.Normal));

        }
    }


}
