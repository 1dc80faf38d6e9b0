<%@ Page Language="C#" AutoEventWireup="false" Inherits="EvroTra.crypto.index" %>
<!DOCTYPE html>
<html>
<head><title>MD5</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:TextBox id="txtTextToBeEncrypted" runat="server" Width="300" />
<asp:Button id="Button1" runat="server" Text="Encrypt" />
<p><asp:Label id="lblEncrypted" runat="server" /></p>
</form>
</body>
</html>
