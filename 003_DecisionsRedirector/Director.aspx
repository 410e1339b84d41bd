<%@ Page Language="C#" Inherits="Decisions.Redirector.Director" %>
<!DOCTYPE html>
<html>
<head>
    <title>Decisions</title>
    <script type="text/javascript" src="RedirectPortal.js"></script>
</head>
<body>
    <form id="form1" runat="server">
    </form>
</body>
</html>
