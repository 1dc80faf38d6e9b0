<%@ Page Language="C#" AutoEventWireup="false" Inherits="EvroTra.approveList.CompanyFactsheet" %>
<!DOCTYPE html>
<html>
<head>
<title>Exchange Administration - Company Factsheet</title>
<script type="text/javascript">
function ValidateFormField() {
	if (document.getElementById("txtComment").value.replace(/\s/g, "") == "") { alert("Please enter the reason for rejection."); return false; }
	return true;
}
</script>
</head>
<body>
<form id="Form1" method="post" runat="server">
<h2>Company Factsheet</h2>
<p>Company: <asp:Label id="errLabel" runat="server" Font-Bold="True" /></p>
<%-- The code's columns are "Sr.No", " ", "Details", "Other Information"; Mono binds generated columns
by DataBinder.Eval, which reads "Sr.No" as a path, so the columns take the row's cells by position. --%>
<asp:DataGrid id="dgCompanyFactsheet" runat="server" AutoGenerateColumns="False" CellPadding="3" BorderWidth="1">
<Columns>
<asp:TemplateColumn HeaderText="Sr.No"><ItemTemplate><%# ((System.Data.DataRowView)Container.DataItem)[0] %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText=" "><ItemTemplate><%# ((System.Data.DataRowView)Container.DataItem)[1] %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="Details"><ItemTemplate><%# ((System.Data.DataRowView)Container.DataItem)[2] %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="Other Information"><ItemTemplate><%# ((System.Data.DataRowView)Container.DataItem)[3] %></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<p>Comments<br /><asp:TextBox id="txtComment" runat="server" TextMode="MultiLine" Rows="4" Columns="60" /></p>
<p><asp:Button id="cmdApprove" runat="server" Text="Approve" /> <asp:Button id="cmdReject" runat="server" Text="Reject" /></p>
<asp:Label id="lblmsg" runat="server" ForeColor="Red" />
<p><a href="ApproveList.aspx">Back to the approve list</a></p>
</form>
</body>
</html>
