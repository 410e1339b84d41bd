<%@ Application Inherits="Decisions.Web.MVC.Host.MvcApplication" Language="C#" %>
