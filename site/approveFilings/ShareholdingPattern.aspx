<%@ Page Language="C#" AutoEventWireup="false" Inherits="EvroTra.approveFilings.ShareholdingPattern" %>
<!DOCTYPE html>
<html>
<head><title>Exchange Administration - Shareholding Pattern</title></head>
<body>
<form id="Form1" method="post" runat="server">
<h2>Shareholding Pattern <asp:Label id="Label1" runat="server" /></h2>
<table>
<tr><td>Company</td><td><asp:Label id="lblcompName" runat="server" Font-Bold="True" /></td></tr>
<tr><td><asp:Label id="Label2" runat="server" Text="Scrip code" /></td><td><asp:Label id="lblscripCode" runat="server" /></td></tr>
<tr><td><asp:Label id="Label3" runat="server" Text="Quarter ended" /></td><td><asp:Label id="lblquarterEnded" runat="server" /></td></tr>
</table>
<h4><asp:Label id="lblheadlinecode" runat="server" /> <asp:Label id="lblheadline" runat="server" /></h4>
<asp:DataGrid id="dgShareholding" runat="server" AutoGenerateColumns="True" EnableViewState="False" CellPadding="3" BorderWidth="1" />
<h4><asp:Label id="lblheadlinecode1" runat="server" /> <asp:Label id="lblheadline1" runat="server" /></h4>
<asp:DataGrid id="dgShareholding1" runat="server" AutoGenerateColumns="True" EnableViewState="False" CellPadding="3" BorderWidth="1" />
<h4><asp:Label id="lblheadlinecode2" runat="server" /> <asp:Label id="lblheadline2" runat="server" /></h4>
<asp:DataGrid id="dgshareholding2" runat="server" AutoGenerateColumns="True" EnableViewState="False" CellPadding="3" BorderWidth="1" />
<h4><asp:Label id="lblheadlinecode3" runat="server" /> <asp:Label id="lblheadline3" runat="server" /></h4>
<asp:DataGrid id="dgshareholding3" runat="server" AutoGenerateColumns="True" EnableViewState="False" CellPadding="3" BorderWidth="1" />
<h4><asp:Label id="lblheadlinecode4" runat="server" /> <asp:Label id="lblheadline4" runat="server" /></h4>
<asp:DataGrid id="dgshareholding4" runat="server" AutoGenerateColumns="True" EnableViewState="False" CellPadding="3" BorderWidth="1" />
<h4><asp:Label id="lblheadlinecode5" runat="server" /> <asp:Label id="lblheadline5" runat="server" /></h4>
<asp:DataGrid id="dgshareholding5" runat="server" AutoGenerateColumns="True" EnableViewState="False" CellPadding="3" BorderWidth="1" />
<h4><asp:Label id="lblheadlinecode6" runat="server" /> <asp:Label id="lblheadline6" runat="server" /></h4>
<asp:DataGrid id="dgshareholding6" runat="server" AutoGenerateColumns="True" EnableViewState="False" CellPadding="3" BorderWidth="1" />
<h4><asp:Label id="lblheadlinecode7" runat="server" /> <asp:Label id="lblheadline7" runat="server" /></h4>
<asp:DataGrid id="dgshareholding7" runat="server" AutoGenerateColumns="True" EnableViewState="False" CellPadding="3" BorderWidth="1" />
<h4><asp:Label id="lblheadlinecode8" runat="server" /> <asp:Label id="lblheadline8" runat="server" /></h4>
<asp:DataGrid id="dgshareholding8" runat="server" AutoGenerateColumns="True" EnableViewState="False" CellPadding="3" BorderWidth="1" />
<p>Comments<br /><asp:TextBox id="txtComment" runat="server" TextMode="MultiLine" Rows="4" Columns="60" /></p>
<p><asp:Button id="cmdApprove" runat="server" Text="Approve" /> <asp:Button id="cmdReject" runat="server" Text="Reject" /></p>
<asp:Label id="lblmsg" runat="server" ForeColor="Red" />
<p><a href="../ApproveList/ApproveList.aspx">Back to the approve list</a></p>
</form>
</body>
</html>
