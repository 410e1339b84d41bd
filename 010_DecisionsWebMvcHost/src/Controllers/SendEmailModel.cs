using System.ComponentModel.DataAnnotations;

namespace Decisions.Web.Mvc.Host.Controllers
{

    /// <summary>
    /// this model will hold the information about the email that need to be sent
    /// </summary>
    public class SendEmailModel
    {
        /// <summary>
        /// Required fails on null, empty and whitespace-only values during model validation;
        /// Message and the attachment fields may be left unset.
        /// </summary>
        [Required(ErrorMessage = "To not specified")]
        public string To { get; set; }

        [Required(ErrorMessage = "Subject not specified")]
        public string Subject { get; set; }
        public string Message { get; set; }

        public byte[] Attachment { get; set; }
        public string AttachedFileName { get; set; }
        public long AttchedFileSize { get; set; }


        public string InstanceId { get; set; }
        public string ExportedFolderId { get; set; }
    }
}
