<%@ Page Language="C#" AutoEventWireup="false" Inherits="EvroTra.zalvitroAddCompany.editsector" %>
<!DOCTYPE html>
<html>
<head>
<title>Exchange Administration - Sectors</title>
<script type="text/javascript">
function ValidateForm() {
	if (document.getElementById("txt_SectorName").value.replace(/\s/g, "") == "") { alert('Please enter the sector name.'); return false; }
	return true;
}
</script>
</head>
<body>
<form id="Form1" method="post" runat="server">
<h2>Sectors</h2>
<p><a href="../home/index.aspx">Menu</a></p>
<asp:DataGrid id="dgSectorGrid" runat="server" AutoGenerateColumns="False" DataKeyField="CompanyCatID" AllowPaging="True" PageSize="10" CellPadding="3">
<PagerStyle Mode="NumericPages" />
<Columns>
<asp:BoundColumn DataField="CompanyCatID" HeaderText="Sr No" />
<asp:BoundColumn DataField="CompanyCatName" HeaderText="Sector" />
<asp:EditCommandColumn EditText="Edit" ButtonType="LinkButton" />
</Columns>
</asp:DataGrid>
<table>
<tr><td><asp:Label id="lblsrno" runat="server" Text="Sr No" Visible="False" /></td><td><asp:TextBox id="txt_Srno" runat="server" Visible="False" ReadOnly="True" /></td></tr>
<tr><td><asp:Label id="lbl_sectorname" runat="server" Text="Sector Name" /></td><td><asp:TextBox id="txt_SectorName" runat="server" MaxLength="100" /></td></tr>
<tr><td></td><td><asp:Button id="btnAddNew" runat="server" Text="Add New" /></td></tr>
</table>
<asp:Label id="lblDisplay" runat="server" ForeColor="Red" />
</form>
</body>
</html>
