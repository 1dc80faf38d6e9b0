<%@ Page Language="C#" AutoEventWireup="false" Inherits="EvroTra.unlockAccounts.zalvitroUnLockAccount" %>
<!DOCTYPE html>
<html>
<head>
<title>Exchange Administration - Unlock company users</title>
<script type="text/javascript">
function checknumeric() {
	if (document.getElementById("txtScripCode").value.replace(/\s/g, "") == "") { alert('Please enter the scrip code or NSE symbol.'); return false; }
	return true;
}
function check() {
	if (document.getElementById("userNameDblist").value == "0" || document.getElementById("userNameDblist").value == "") { alert('Please select user.'); return false; }
	return true;
}
</script>
</head>
<body>
<form id="Form1" method="post" runat="server">
<h2><asp:Label id="Label6" runat="server" Text="Unlock company users" /></h2>
<table>
<tr><td><asp:Label id="Label1" runat="server" Text="Scrip code or NSE symbol" /></td>
<td><asp:TextBox id="txtScripCode" runat="server" /> <asp:Button id="submitButton" runat="server" Text="Submit" /></td></tr>
<tr><td><asp:Label id="Label2" runat="server" Text="Locked user" /></td>
<td><asp:DropDownList id="userNameDblist" runat="server" AutoPostBack="true" /></td></tr>
<tr><td><asp:Label id="Label3" runat="server" Text="Name" /></td><td><asp:Label id="UserNamelbl" runat="server" /></td></tr>
<tr><td><asp:Label id="Label4" runat="server" Text="E-mail" /></td><td><asp:Label id="UserEmaillbl" runat="server" /></td></tr>
<tr><td><asp:Label id="Label5" runat="server" /></td>
<td><asp:Button id="unlockUserButton" runat="server" Text="Unlock" /> <asp:Button id="cancelButton" runat="server" Text="Cancel" /></td></tr>
</table>
<asp:Label id="LblMail" runat="server" ForeColor="Red" />
<asp:Label id="lblDisplay" runat="server" ForeColor="Red" />
</form>
</body>
</html>
