<%@ Page Language="C#" AutoEventWireup="false" Inherits="EvroTra.zalvitroMisReport.zalvitroMisReports" EnableEventValidation="false" %>
<!DOCTYPE html>
<html>
<head><title>Exchange Administration - MIS Report</title></head>
<body>
<form id="Form1" method="post" runat="server">
<h2>Company Users</h2>
<p><a href="../home/index.aspx">Menu</a></p>
<asp:DataGrid id="dgCompany" runat="server" AllowPaging="True" PageSize="10" CellPadding="3">
<PagerStyle Mode="NumericPages" />
</asp:DataGrid>
<p><asp:Button id="btnExport" runat="server" Text="Export" /></p>
<asp:Label id="lbldisplay4" runat="server" ForeColor="Red" />
</form>
</body>
</html>
