<%@ Application Inherits="Decisions.Redirector.Global" Language="C#" %>
