<%@ Page Language="C#" %>
<%-- The error comes from Server.GetLastError() when the server is down (no Session then), else
     from the Session where Global.ErrorRedirector stored it. --%>
<% Exception error = Server.GetLastError() ?? (Context.Session == null ? null : Context.Session["LastServerError"] as Exception); %>
<!DOCTYPE html>
<html>
<head>
    <title>Decisions - Error</title>
</head>
<body>
    <h1>An error occurred</h1>
    <% for (Exception e = error; e != null; e = e.InnerException) { %>
    <p><%: e.Message %></p>
    <% } %>
</body>
</html>
