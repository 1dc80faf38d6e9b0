<%@ Page Language="C#" AutoEventWireup="false" Inherits="EvroTra.bseshareHoldingCategoryMaster.bseshareHoldingCategoryMaster" %>
<!DOCTYPE html>
<html>
<head>
<title>Exchange Administration - Shareholding Categories</title>
<script type="text/javascript">
function ValidateFormField() {
	if (document.getElementById("txtCategory").value.replace(/\s/g, "") == "") { alert('Please enter the category name.'); return false; }
	if (!/^\d+$/.test(document.getElementById("txtHeadline").value)) { alert('Please enter a numeric headline id.'); return false; }
	if (!/^\d+$/.test(document.getElementById("txtRank").value)) { alert('Please enter a numeric rank.'); return false; }
	return true;
}
</script>
</head>
<body>
<form id="Form1" method="post" runat="server">
<h2>Shareholding Categories</h2>
<p><a href="../home/index.aspx">Menu</a></p>
<asp:DataGrid id="dgShareHolding" runat="server" AutoGenerateColumns="False" DataKeyField="Category_ID" AllowPaging="True" PageSize="10" CellPadding="3">
<PagerStyle Mode="NumericPages" />
<Columns>
<asp:BoundColumn DataField="Category_ID" HeaderText="Id" />
<asp:BoundColumn DataField="Category_Name" HeaderText="Category" />
<asp:BoundColumn DataField="Category_Under" HeaderText="Under" />
<asp:BoundColumn DataField="Code" HeaderText="Code" />
<asp:BoundColumn DataField="Rank" HeaderText="Rank" />
<asp:BoundColumn DataField="IsMandatory" HeaderText="Mandatory" />
<asp:BoundColumn DataField="IsHeading" HeaderText="Heading" />
<asp:BoundColumn DataField="Headline_Id" HeaderText="Headline" />
<asp:BoundColumn DataField="Comments" HeaderText="Comments" />
<asp:EditCommandColumn EditText="Edit" ButtonType="LinkButton" />
<asp:ButtonColumn Text="Delete" CommandName="Delete" ButtonType="LinkButton" />
</Columns>
</asp:DataGrid>
<table>
<tr><td><asp:Label id="lblCategory" runat="server" Text="Category" /></td><td><asp:TextBox id="txtCategory" runat="server" MaxLength="1000" /></td></tr>
<tr><td><asp:Label id="lblParentCat" runat="server" Text="Parent Category" /></td><td><asp:DropDownList id="drpParentCat" runat="server"><asp:ListItem Value="0">---Select Parent Category---</asp:ListItem></asp:DropDownList></td></tr>
<tr><td><asp:Label id="lblCode" runat="server" Text="Code" /></td><td><asp:TextBox id="txtCode" runat="server" MaxLength="50" /></td></tr>
<tr><td><asp:Label id="lblHeadLine" runat="server" Text="Headline Id" /></td><td><asp:TextBox id="txtHeadline" runat="server" /></td></tr>
<tr><td><asp:Label id="lblRank" runat="server" Text="Rank" /></td><td><asp:TextBox id="txtRank" runat="server" /></td></tr>
<tr><td><asp:Label id="lblMandatory" runat="server" Text="Mandatory" /></td><td><asp:RadioButtonList id="rbMandatory" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="1">Yes</asp:ListItem><asp:ListItem Value="0" Selected="True">No</asp:ListItem></asp:RadioButtonList></td></tr>
<tr><td><asp:Label id="lblHeading" runat="server" Text="Heading" /></td><td><asp:RadioButtonList id="rbHeading" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="1">Yes</asp:ListItem><asp:ListItem Value="0" Selected="True">No</asp:ListItem></asp:RadioButtonList></td></tr>
<tr><td><asp:Label id="lblisvariable" runat="server" Text="Variable" /></td><td><asp:CheckBox id="check" runat="server" /></td></tr>
<tr><td><asp:Label id="lblComments" runat="server" Text="Comments" /></td><td><asp:TextBox id="txtComments" runat="server" TextMode="MultiLine" /></td></tr>
<tr><td></td><td><asp:Button id="btnAddNew" runat="server" Text="Add New" /></td></tr>
</table>
<asp:Label id="lblDisplay" runat="server" ForeColor="Red" />
</form>
</body>
</html>
