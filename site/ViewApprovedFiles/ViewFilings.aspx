<%@ Page Language="C#" AutoEventWireup="false" Inherits="EvroTra.ViewApprovedFiles.ViewFilings" %>
<!DOCTYPE html>
<html>
<head><title>Exchange Administration - Approved Financial Result</title></head>
<body>
<form id="Form1" method="post" runat="server">
<h2>Approved Financial Result</h2>
<asp:Label id="lbldispaly" runat="server" /> <asp:Label id="lblmsg" runat="server" /> <asp:Label id="lblmsg2" runat="server" />
<p>Company: <asp:Label id="errLabel" runat="server" /></p>
<p>Uploaded on: <asp:Label id="lbluploaded" runat="server" /></p>
<asp:DataGrid id="DataGrid1" runat="server" AutoGenerateColumns="True" CellPadding="3" BorderWidth="1">
<HeaderStyle Font-Bold="True" />
</asp:DataGrid>
<p><asp:Label id="Label1" runat="server" Text="Notes" /><br /><asp:TextBox id="notesRes" runat="server" TextMode="MultiLine" Rows="4" Columns="80" ReadOnly="True" /></p>
<p><asp:Label id="Label2" runat="server" Text="Segment notes" /><br /><asp:TextBox id="notesSeg" runat="server" TextMode="MultiLine" Rows="4" Columns="80" ReadOnly="True" /></p>
<table>
<tr><td><asp:Label id="Label3" runat="server" Text="Place" /></td><td><asp:Label id="filingPlace" runat="server" /></td></tr>
<tr><td><asp:Label id="Label4" runat="server" Text="Filed for" /></td><td><asp:Label id="filingFor" runat="server" /></td></tr>
<tr><td><asp:Label id="Label6" runat="server" Text="Designation" /></td><td><asp:Label id="designation" runat="server" /></td></tr>
<tr><td><asp:Label id="Label9" runat="server" Text="Date of filing" /></td><td><asp:Label id="filingDate" runat="server" /></td></tr>
</table>
<p><a href="ApprovedFiles.aspx">Back to the approved files</a></p>
</form>
</body>
</html>
