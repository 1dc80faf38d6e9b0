<%@ Page Language="C#" AutoEventWireup="false" Inherits="ExchangeAdmin.WebForm1" %>
<!DOCTYPE html>
<html>
<head><title>WebForm1</title></head>
<body>
<form id="Form1" method="post" runat="server">
</form>
</body>
</html>
