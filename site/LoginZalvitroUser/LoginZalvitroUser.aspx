<%@ Page Language="C#" AutoEventWireup="false" Inherits="EvroTra.LoginZalvitroUser.LoginZalvitroUser" %>
<!DOCTYPE html>
<html>
<head>
<title>Exchange Administration - Company user login</title>
<script type="text/javascript">
function Validation() {
	if (document.getElementById("txtUserName").value.replace(/\s/g, "") == "") { alert('Please enter the user name.'); return false; }
	if (document.getElementById("txtPassword").value == "") { alert('Please enter the password.'); return false; }
	return true;
}
</script>
</head>
<body>
<form id="Form1" method="post" runat="server">
<h2>Company user login</h2>
<table>
<tr><td>User name</td><td><asp:TextBox id="txtUserName" runat="server" /></td></tr>
<tr><td>Password</td><td><asp:TextBox id="txtPassword" runat="server" TextMode="Password" /></td></tr>
<tr><td></td><td><asp:Button id="cmdsubmit" runat="server" Text="Login" /></td></tr>
</table>
<asp:Label id="lblmsg" runat="server" ForeColor="Red" />
</form>
</body>
</html>
