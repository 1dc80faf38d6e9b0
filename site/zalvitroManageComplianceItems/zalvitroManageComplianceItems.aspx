<%@ Page Language="C#" AutoEventWireup="false" Inherits="EvroTra.zalvitroManageComplianceItems.zalvitroManageComplianceItems" %>
<!DOCTYPE html>
<html>
<head>
<title>Exchange Administration - Compliance Items</title>
<script type="text/javascript">
function ValidateFormField() {
	if (document.getElementById("txtItem").value.replace(/\s/g, "") == "") { alert('Please enter the item name.'); return false; }
	if (!/^\d+$/.test(document.getElementById("txtRank").value)) { alert('Please enter a numeric rank.'); return false; }
	return true;
}
</script>
</head>
<body>
<form id="Form1" method="post" runat="server">
<h2>Compliance Items</h2>
<p><a href="../home/index.aspx">Menu</a></p>
<asp:DataGrid id="dgCompliance" runat="server" AutoGenerateColumns="False" DataKeyField="ITEM_ID" AllowPaging="True" PageSize="10" CellPadding="3">
<PagerStyle Mode="NumericPages" />
<Columns>
<asp:BoundColumn DataField="ITEM_ID" HeaderText="Id" />
<asp:BoundColumn DataField="ITEM_NAME" HeaderText="Item" />
<asp:BoundColumn DataField="DESCRIPTION" HeaderText="Description" />
<asp:BoundColumn DataField="IS_HEADING" HeaderText="Heading" />
<asp:BoundColumn DataField="MANDATORY" HeaderText="Mandatory" />
<asp:BoundColumn DataField="CLAUSE" HeaderText="Clause" />
<asp:BoundColumn DataField="IS_ACTIVE" HeaderText="Active" />
<asp:BoundColumn DataField="ITEM_RANK" HeaderText="Rank" />
<asp:EditCommandColumn EditText="Edit" ButtonType="LinkButton" />
<asp:ButtonColumn Text="Delete" CommandName="Delete" ButtonType="LinkButton" />
</Columns>
</asp:DataGrid>
<table>
<tr><td><asp:Label id="lblName" runat="server" Text="Item" /></td><td><asp:TextBox id="txtItem" runat="server" MaxLength="500" /></td></tr>
<tr><td><asp:Label id="lblDescription" runat="server" Text="Description" /></td><td><asp:TextBox id="txtDescription" runat="server" TextMode="MultiLine" /></td></tr>
<tr><td><asp:Label id="lblClause" runat="server" Text="Clause" /></td><td><asp:TextBox id="txtClause" runat="server" MaxLength="50" /></td></tr>
<tr><td><asp:Label id="lblRank" runat="server" Text="Rank" /></td><td><asp:TextBox id="txtRank" runat="server" /></td></tr>
<tr><td><asp:Label id="lblHeading" runat="server" Text="Heading" /></td><td><asp:RadioButtonList id="rbHeading" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="1">Yes</asp:ListItem><asp:ListItem Value="0" Selected="True">No</asp:ListItem></asp:RadioButtonList></td></tr>
<tr><td><asp:Label id="lblMandatory" runat="server" Text="Mandatory" /></td><td><asp:RadioButtonList id="rbMandatory" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="1">Yes</asp:ListItem><asp:ListItem Value="0" Selected="True">No</asp:ListItem></asp:RadioButtonList></td></tr>
<tr><td><asp:Label id="lblActive" runat="server" Text="Active" /></td><td><asp:RadioButtonList id="rbActive" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="1" Selected="True">Yes</asp:ListItem><asp:ListItem Value="0">No</asp:ListItem></asp:RadioButtonList></td></tr>
<tr><td></td><td><asp:Button id="btnAddNew" runat="server" Text="Add New" /></td></tr>
</table>
<asp:Label id="lblDisplay" runat="server" ForeColor="Red" />
</form>
</body>
</html>
