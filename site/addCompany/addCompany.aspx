<%@ Page Language="C#" AutoEventWireup="false" Inherits="EvroTra.addCompany.addCompany" %>
<!DOCTYPE html>
<html>
<head>
<title>Exchange Administration - Add Company</title>
<script type="text/javascript">
function ValidateFormField() {
	if (document.getElementById("txtCompanyName").value.replace(/\s/g, "") == "") { alert('Please enter the company name.'); return false; }
	if (document.getElementById("txtCompanyCode").value.replace(/\s/g, "") == "" && document.getElementById("txtNseCode").value.replace(/\s/g, "") == "") { alert('Please enter the scrip code or the NSE symbol.'); return false; }
	return true;
}
</script>
</head>
<body>
<form id="Form1" method="post" runat="server">
<h2>Add Company</h2>
<p><a href="../home/index.aspx">Menu</a></p>
<table>
<tr><td><asp:Label id="lblCompanyName" runat="server" Text="Company Name" /></td><td><asp:TextBox id="txtCompanyName" runat="server" MaxLength="255" /></td></tr>
<tr><td><asp:Label id="lblCompanyCode" runat="server" Text="Scrip Code" /></td><td><asp:TextBox id="txtCompanyCode" runat="server" MaxLength="200" /></td></tr>
<tr><td><asp:Label id="lblNseCode" runat="server" Text="NSE Symbol" /></td><td><asp:TextBox id="txtNseCode" runat="server" MaxLength="200" /></td></tr>
<tr><td><asp:Label id="lblCompanyType" runat="server" Text="Sector" /></td><td><asp:DropDownList id="cboCompantType" runat="server" /></td></tr>
<tr><td><asp:Label id="lblIndustry" runat="server" Text="Industry" /></td><td><asp:DropDownList id="cboIndustry" runat="server" /></td></tr>
<tr><td><asp:Label id="lblISINNo" runat="server" Text="ISIN No" /></td><td><asp:TextBox id="txtIsinNo" runat="server" MaxLength="50" /></td></tr>
<tr><td><asp:Label id="lblCompanyAddress" runat="server" Text="Registered Address" /></td><td><asp:TextBox id="txtCompanyAddress" runat="server" MaxLength="255" /></td></tr>
<tr><td><asp:Label id="lblCity" runat="server" Text="City" /></td><td><asp:TextBox id="txtCity" runat="server" MaxLength="50" /></td></tr>
<tr><td><asp:Label id="lblState" runat="server" Text="State" /></td><td><asp:TextBox id="txtState" runat="server" MaxLength="50" /></td></tr>
<tr><td><asp:Label id="lblPin" runat="server" Text="PIN" /></td><td><asp:TextBox id="txtPin" runat="server" MaxLength="10" /></td></tr>
<tr><td><asp:Label id="lblPhoneNumber" runat="server" Text="Phone" /></td><td><asp:TextBox id="txtPhoneNumber" runat="server" MaxLength="50" /></td></tr>
<tr><td><asp:Label id="lblFax" runat="server" Text="Fax" /></td><td><asp:TextBox id="txtFax" runat="server" MaxLength="50" /></td></tr>
<tr><td><asp:Label id="lblCompanyUrl" runat="server" Text="Web Site" /></td><td><asp:TextBox id="txtCompanyUrl" runat="server" MaxLength="500" /></td></tr>
<tr><td></td><td><asp:Button id="btnSave" runat="server" Text="Save" /></td></tr>
</table>
<asp:Label id="lblDispaly" runat="server" ForeColor="Red" />
</form>
</body>
</html>
