<%@ Page Language="C#" AutoEventWireup="false" Inherits="EvroTra.login.login" %>
<!DOCTYPE html>
<html>
<head>
<title>Exchange Administration - Login</title>
<script type="text/javascript">
function ValidateLogin() {
	if (document.getElementById("txtLoginID").value.replace(/\s/g, "") == "") { alert("Please enter the login id."); return false; }
	if (document.getElementById("txtPassword").value == "") { alert("Please enter the password."); return false; }
	return true;
}
function ResetLoginPass() {
	document.getElementById("txtLoginID").value = "";
	document.getElementById("txtPassword").value = "";
	return false;
}
</script>
</head>
<body>
<form id="Form1" method="post" runat="server">
<h2>Exchange Administration</h2>
<table>
<tr><td>Login ID</td><td><asp:TextBox id="txtLoginID" runat="server" /></td></tr>
<tr><td>Password</td><td><asp:TextBox id="txtPassword" runat="server" TextMode="Password" /></td></tr>
<tr><td></td><td><asp:Button id="cmdSubmit" runat="server" Text="Login" /> <asp:Button id="cmdReset" runat="server" Text="Reset" /></td></tr>
</table>
<asp:Label id="lblMessage" runat="server" ForeColor="Red" />
</form>
</body>
</html>
