<%@ Page Language="C#" AutoEventWireup="false" Inherits="EvroTra.zalvitroEditCompany.zalvitroEditCompany" %>
<!DOCTYPE html>
<html>
<head>
<title>Exchange Administration - Edit Company</title>
<script type="text/javascript">
function checkNum() {
	var code = document.getElementById("txtCompanyCode").value;
	if (code.replace(/\s/g, "") == "") { alert('Please enter the scrip code.'); return false; }
	if (!/^\d+$/.test(code)) { alert('The scrip code must be numeric.'); return false; }
	return true;
}
function checkscripcode() {
	if (document.getElementById("txtNseCode").value.replace(/\s/g, "") == "") { alert('Please enter the NSE symbol.'); return false; }
	return true;
}
function CharCheck() {
	if (document.getElementById("txtCompanyCode").value.replace(/\s/g, "") == "" && document.getElementById("txtNseCode").value.replace(/\s/g, "") == "") { alert('Please enter Either ZALVITRO SCRIP CODE or NSE SYMBOL'); return false; }
	return true;
}
</script>
</head>
<body>
<form id="Form1" method="post" runat="server">
<h2>Edit Company</h2>
<p><a href="../home/index.aspx">Menu</a></p>
<table>
<tr><td><asp:Label id="Label1" runat="server" Text="Scrip Code" /></td><td><asp:TextBox id="txtCompanyCode" runat="server" /> <asp:Button id="cmdLookup" runat="server" Text="Look up" /></td></tr>
<tr><td><asp:Label id="Label9" runat="server" Text="NSE Symbol" /></td><td><asp:TextBox id="txtNseCode" runat="server" /> <asp:Button id="cmdNseCode" runat="server" Text="Look up" /></td></tr>
<tr><td>Company Name</td><td><asp:Label id="lblCompanyname" runat="server" /></td></tr>
<tr><td><asp:Label id="lblCompanyType" runat="server" Text="Sector" /></td><td><asp:DropDownList id="cboCompantType" runat="server" /></td></tr>
<tr><td><asp:Label id="Label19" runat="server" Text="Industry" /></td><td><asp:DropDownList id="industriId" runat="server" /></td></tr>
<tr><td><asp:Label id="Label2" runat="server" Text="ISIN No" /></td><td><asp:TextBox id="txtIsnno" runat="server" /></td></tr>
<tr><td><asp:Label id="Label3" runat="server" Text="Registered Address" /></td><td><asp:TextBox id="txtAddress" runat="server" /></td></tr>
<tr><td><asp:Label id="Label4" runat="server" Text="City" /></td><td><asp:TextBox id="txtCity" runat="server" /></td></tr>
<tr><td><asp:Label id="Label5" runat="server" Text="State" /></td><td><asp:TextBox id="txtState" runat="server" /></td></tr>
<tr><td><asp:Label id="Label6" runat="server" Text="PIN" /></td><td><asp:TextBox id="txtPin" runat="server" /></td></tr>
<tr><td><asp:Label id="Label7" runat="server" Text="Phone" /></td><td><asp:TextBox id="txtPhoneNo" runat="server" /></td></tr>
<tr><td><asp:Label id="Label8" runat="server" Text="Fax" /></td><td><asp:TextBox id="txtFax" runat="server" /></td></tr>
<tr><td><asp:Label id="Label17" runat="server" Text="Web Site" /></td><td><asp:TextBox id="txtCompUrl" runat="server" /></td></tr>
<tr><td><asp:Label id="Label18" runat="server" /></td><td><asp:Button id="btnSubmit" runat="server" Text="Submit" /></td></tr>
</table>
<asp:Label id="lblDisplay" runat="server" ForeColor="Red" />
<asp:Label id="lblmail" runat="server" />
</form>
</body>
</html>
