/*
 * Login page model. Username and Password are required and report their own messages when blank,
 * and Password is marked for a password input. The remaining flags and strings carry page options
 * and links.
 */
using Decisions.Web.Mvc.Host.Resources;
using System.ComponentModel.DataAnnotations;
using System.Web;


namespace Decisions.Web.MVC.Host.Models.Account
{
    public class LoginViewModel
    {
        [Required(ErrorMessage = "Username required")]
        [Display(Name = "Username")]
        public string Username { get; set; }

        [Required(ErrorMessage = "Password required")]
        [DataType(DataType.Password)]
        [Display(Name = "Password")]
        public string Password { get; set; }

        public bool ShowRememberMe { get; set; }

        [Display(Name = "Remember me:")]
        public bool RememberMe { get; set; }

        public string ContactUsUrl { get; set; }

        public string HelpUrl { get; set; }

        public bool CanRegister { get; set; }

        public bool IsUsingDefaultCredentials { get; set; }

        public string NewsFeed { get; set; }

        /// <summary>
        /// These three have no attributes, so they bind without validation.
        /// </summary>
        public string AssignmentId { get; set; }
        public string FlowId { get; set; }
        public string ReturnUrl { get; set; }
    }
}
