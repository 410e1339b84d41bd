/*
 * View model with two username fields, a password and an AutoLockReloginAppearance setting. Only
 * Password is validated, as required, and its DataType marks it for a password input.
 */
using Decisions.Web.Mvc.Host.Resources;
using TorveNor.ServiceLayer.Services.Portal;
using System.ComponentModel.DataAnnotations;
using System.Web;

namespace Decisions.Web.MVC.Host.Models.Account
{
    public class LockPortalModel
    {
        public string Username { get; set; }
        public string UsernameToEnter { get; set; }

        [DataType(DataType.Password)]
        [Display(Name = "Password")]
        [Required(ErrorMessage = "Password required")]
        public string Password { get; set; }

        public AutoLockReloginAppearance AutoLockReloginAppearance { get; set; }
    }
}
