<%@ Page Language="C#" AutoEventWireup="false" Inherits="EvroTra.passwordchange.zalvitroChangePassword" %>
<!DOCTYPE html>
<html>
<head>
<title>Exchange Administration - Change password</title>
<script type="text/javascript">
function chklength() {
	if (document.getElementById("txtOldPassword").value.length == 0) { alert('Please enter the old password.'); return false; }
	if (document.getElementById("txtNewPassword").value.length == 0) { alert('Please enter the new password.'); return false; }
	if (document.getElementById("txtNewPasswordRetype").value != document.getElementById("txtNewPassword").value) { alert('The new passwords do not match.'); return false; }
	return true;
}
</script>
</head>
<body>
<form id="Form1" method="post" runat="server">
<h2><asp:Label id="lblchgpass" runat="server" Text="Change password" /></h2>
<table>
<tr><td><asp:Label id="lbloldpass" runat="server" Text="Old password" /></td>
<td><asp:TextBox id="txtOldPassword" runat="server" TextMode="Password" />
<asp:RequiredFieldValidator id="rfvOldPassword" runat="server" ControlToValidate="txtOldPassword" ErrorMessage="Enter the old password" EnableClientScript="false" /></td></tr>
<tr><td><asp:Label id="lblNewpass" runat="server" Text="New password" /></td>
<td><asp:TextBox id="txtNewPassword" runat="server" TextMode="Password" />
<asp:RequiredFieldValidator id="rfvNewPassword" runat="server" ControlToValidate="txtNewPassword" ErrorMessage="Enter the new password" EnableClientScript="false" /></td></tr>
<tr><td><asp:Label id="lblpassretype" runat="server" Text="Retype new password" /></td>
<td><asp:TextBox id="txtNewPasswordRetype" runat="server" TextMode="Password" />
<asp:RequiredFieldValidator id="rfvNewPasswordRetype" runat="server" ControlToValidate="txtNewPasswordRetype" ErrorMessage="Retype the new password" EnableClientScript="false" />
<asp:CompareValidator id="cvNewPassword" runat="server" ControlToValidate="txtNewPasswordRetype" ControlToCompare="txtNewPassword" ErrorMessage="The new passwords do not match" EnableClientScript="false" /></td></tr>
<tr><td></td><td><asp:Button id="cmdChangePassword" runat="server" Text="Change password" /></td></tr>
</table>
<asp:Label id="lblpass" runat="server" ForeColor="Red" />
<p><a href="../home/index.aspx">Menu</a></p>
</form>
</body>
</html>
