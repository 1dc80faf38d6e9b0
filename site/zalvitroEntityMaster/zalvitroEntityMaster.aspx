<%@ Page Language="C#" AutoEventWireup="false" Inherits="EvroTra.zalvitroEntityMaster.zalvitroEntityMaster" %>
<!DOCTYPE html>
<html>
<head>
<title>Exchange Administration - Entities</title>
<script type="text/javascript">
function ValidateFormField() {
	if (document.getElementById("txtName").value.replace(/\s/g, "") == "") { alert('Please enter the entity name.'); return false; }
	if (!/^\d+$/.test(document.getElementById("txtRank").value)) { alert('Please enter a numeric rank.'); return false; }
	return true;
}
</script>
</head>
<body>
<form id="Form1" method="post" runat="server">
<h2>Entities</h2>
<p><a href="../home/index.aspx">Menu</a></p>
<asp:DataGrid id="dgHeadLine" runat="server" AutoGenerateColumns="False" DataKeyField="ENTITY_ID" AllowPaging="True" PageSize="10" CellPadding="3">
<PagerStyle Mode="NumericPages" />
<Columns>
<asp:BoundColumn DataField="ENTITY_ID" HeaderText="Code" />
<asp:BoundColumn DataField="ENTITY_NAME" HeaderText="Name" />
<asp:BoundColumn DataField="XBRL_TAG" HeaderText="XBRL Tag" />
<asp:BoundColumn DataField="ENTITY_RANK" HeaderText="Rank" />
<asp:BoundColumn DataField="IS_ACTIVE" HeaderText="Active" />
<asp:BoundColumn DataField="MANDATORY" HeaderText="Mandatory" />
<asp:EditCommandColumn EditText="Edit" ButtonType="LinkButton" />
<asp:ButtonColumn Text="Delete" CommandName="Delete" ButtonType="LinkButton" />
</Columns>
</asp:DataGrid>
<table>
<tr><td><asp:Label id="lblHeadLineCode" runat="server" Text="Code" /></td><td><asp:TextBox id="txtHeadLineCode" runat="server" ReadOnly="True" /></td></tr>
<tr><td><asp:Label id="lblName" runat="server" Text="Name" /></td><td><asp:TextBox id="txtName" runat="server" MaxLength="500" /></td></tr>
<tr><td><asp:Label id="Label1" runat="server" Text="XBRL Tag" /></td><td><asp:TextBox id="txtXBRL" runat="server" MaxLength="500" /></td></tr>
<tr><td><asp:Label id="Label2" runat="server" Text="Record Under" /></td><td><asp:DropDownList id="drpEntityunder" runat="server" /></td></tr>
<tr><td><asp:Label id="Label3" runat="server" Text="Industry" /></td><td><asp:DropDownList id="drpIndustry" runat="server" /></td></tr>
<tr><td><asp:Label id="lblHeadLineRank" runat="server" Text="Rank" /></td><td><asp:TextBox id="txtRank" runat="server" /></td></tr>
<tr><td><asp:Label id="lblComments" runat="server" Text="Comments" /></td><td><asp:TextBox id="txtComments" runat="server" TextMode="MultiLine" /></td></tr>
<tr><td><asp:Label id="lblSupress" runat="server" Text="Suppress" /></td><td><asp:RadioButtonList id="rSupr" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="1">Yes</asp:ListItem><asp:ListItem Value="0" Selected="True">No</asp:ListItem></asp:RadioButtonList></td></tr>
<tr><td><asp:Label id="lblIsHead" runat="server" Text="Heading" /></td><td><asp:RadioButtonList id="rHead" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="1">Yes</asp:ListItem><asp:ListItem Value="0" Selected="True">No</asp:ListItem></asp:RadioButtonList></td></tr>
<tr><td><asp:Label id="lbActive" runat="server" Text="Active" /></td><td><asp:RadioButtonList id="rbActive" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="1" Selected="True">Yes</asp:ListItem><asp:ListItem Value="0">No</asp:ListItem></asp:RadioButtonList></td></tr>
<tr><td><asp:Label id="lblHeadLineType" runat="server" Text="Mandatory" /></td><td><asp:RadioButtonList id="rMandatory" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="1">Yes</asp:ListItem><asp:ListItem Value="0" Selected="True">No</asp:ListItem></asp:RadioButtonList></td></tr>
<tr><td></td><td><asp:Button id="btnAddNew" runat="server" Text="Add New" /></td></tr>
</table>
<asp:Label id="lblDisplay" runat="server" ForeColor="Red" />
</form>
</body>
</html>
