/*
 * Signs users in and out through forms authentication, and locks or unlocks the portal for the
 * current session. Sign-in and unlock both check the password with the "Password" membership
 * provider, then go through AfterLogin. AfterLogin follows the return URL only when it is local;
 * otherwise it opens Home/Index with the assignment id. The lock service keys the lock by session
 * ID, so Logout abandons the session as well as the cookie.
 */
using System;
using System.Web.Mvc;
using System.Web.Security;
using Decisions.Web.Mvc.Host.Areas.HtmlPage;
using Decisions.Web.MVC.Host.Models.Account;
using Decisions.Web.Security;

namespace Decisions.Web.MVC.Host.Controllers
{
    /// <summary>
    /// Sign-in, sign-out and the portal lock. A signed-in user's forms name is
    /// "UPC\tuser\tpassword", which Application_AuthenticateRequest turns into the user context.
    /// </summary>
    public class AccountController : Controller
    {
        /// <summary>
        /// The forms login page. A signed-in user sent here by DecisionsAuthorize because the
        /// session is locked gets the unlock form instead.
        /// </summary>
        public ActionResult Login(string returnUrl, string assignmentId, string flowId)
        {
            // The lock is looked up by Session.SessionID, so it applies to this browser session
            // only. An anonymous visitor always gets the login form.
            if (User.Identity.IsAuthenticated && ServiceHolder.LockUtilsServiceClient.IsPortalLocked(UserContextHolder.GetCurrentUserContext(), Session.SessionID))
                return View("LockPortal", new LockPortalModel { Username = User.Identity.Name });
            return View(new LoginViewModel { ReturnUrl = returnUrl, AssignmentId = assignmentId, FlowId = flowId });
        }

        [HttpPost]
        public ActionResult Login(LoginViewModel model)
        {
            // The membership check runs only when the model binds and validates. An invalid model
            // is shown with its own errors and without the extra "incorrect" message.
            if (ModelState.IsValid && Membership.Providers["Password"].ValidateUser(model.Username, model.Password))
            {
                FormsAuthentication.SetAuthCookie(string.Format("UPC\t{0}\t{1}", model.Username, model.Password), model.RememberMe);
                return AfterLogin(model.ReturnUrl, model.AssignmentId);
            }
            if (ModelState.IsValid)
                ModelState.AddModelError("", "The user name or password is incorrect.");
            return View(model);
        }

        public ActionResult Logout()
        {
            FormsAuthentication.SignOut();
            Session.Abandon();
            return RedirectToAction("Login");
        }

        [Authorize]
        public ActionResult LockPortal()
        {
            ServiceHolder.LockUtilsServiceClient.LockPortal(UserContextHolder.GetCurrentUserContext(), Session.SessionID);
            return View(new LockPortalModel { Username = User.Identity.Name });
        }

        /// <summary>
        /// Unlocks the session when the password is the signed-in user's.
        /// </summary>
        [Authorize, HttpPost]
        public ActionResult UnlockPortal(LockPortalModel model, string returnUrl)
        {
            // The name is taken from the signed-in identity, not the posted form, so only the
            // current user's password can unlock the session.
            model.Username = User.Identity.Name;
            if (ModelState.IsValid && Membership.Providers["Password"].ValidateUser(model.Username, model.Password))
            {
                ServiceHolder.LockUtilsServiceClient.UnlockPortal(UserContextHolder.GetCurrentUserContext(), Session.SessionID);
                return AfterLogin(returnUrl, null);
            }
            if (ModelState.IsValid)
                ModelState.AddModelError("Password", "The password is incorrect.");
            return View("LockPortal", model);
        }

        private ActionResult AfterLogin(string returnUrl, string assignmentId)
        {
            // Url.IsLocalUrl is false for a null, empty or absolute URL to another host, so any of
            // these falls back to the home page.
            if (Url.IsLocalUrl(returnUrl))
                return Redirect(returnUrl);
            return RedirectToAction("Index", "Home", new { AssignmentID = assignmentId });
        }
    }
}
