<%@ Page Language="C#" AutoEventWireup="false" Inherits="EvroTra.approveFilings.InsiderTrading" %>
<!DOCTYPE html>
<html>
<head><title>Exchange Administration - Insider Trading</title></head>
<body>
<form id="Form1" method="post" runat="server">
<h2>Insider Trading</h2>
<table>
<tr><td>Form</td><td><asp:Label id="lbl_formName" runat="server" Font-Bold="True" /></td></tr>
<tr><td>Headline</td><td><asp:Label id="lbl_formHeadline" runat="server" /></td></tr>
<tr><td>Regulations</td><td><asp:Label id="lbl_formRegulations" runat="server" /></td></tr>
<tr><td>Act</td><td><asp:Label id="lbl_SEBIAct" runat="server" /></td></tr>
</table>
<asp:DataGrid id="dgIT" runat="server" AutoGenerateColumns="True" CellPadding="3" BorderWidth="1" />
<p>Comments<br /><asp:TextBox id="txtComment" runat="server" TextMode="MultiLine" Rows="4" Columns="60" /></p>
<p><asp:Button id="cmdApprove" runat="server" Text="Approve" /> <asp:Button id="cmdReject" runat="server" Text="Reject" /></p>
<asp:Label id="lblmessage" runat="server" ForeColor="Red" />
<p><a href="../ApproveList/ApproveList.aspx">Back to the approve list</a></p>
</form>
</body>
</html>
