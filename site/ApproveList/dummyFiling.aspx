<%@ Page Language="C#" AutoEventWireup="false" Inherits="EvroTra.ApproveList.dummyFiling" %>
<!DOCTYPE html>
<html>
<head><title>Exchange Administration - Financial Result</title></head>
<body>
<form id="Form1" method="post" runat="server">
<h2>Financial Result</h2>
<p><asp:Label id="errLabel" runat="server" Font-Bold="True" /></p>
<asp:DataGrid id="DataGrid1" runat="server" AutoGenerateColumns="True" CellPadding="3" BorderWidth="1">
<HeaderStyle Font-Bold="True" />
</asp:DataGrid>
<table>
<tr><td><asp:Label id="Label1" runat="server" Text="Notes" /></td><td><asp:TextBox id="notesRes" runat="server" TextMode="MultiLine" Rows="4" Columns="60" ReadOnly="True" /></td></tr>
<tr><td><asp:Label id="Label2" runat="server" Text="Segment notes" /></td><td><asp:TextBox id="notesSeg" runat="server" TextMode="MultiLine" Rows="4" Columns="60" ReadOnly="True" /></td></tr>
<tr><td><asp:Label id="Label9" runat="server" Text="Date of filing" /></td><td><asp:Label id="filingDate" runat="server" /></td></tr>
<tr><td><asp:Label id="Label4" runat="server" Text="Filed for" /></td><td><asp:Label id="filingFor" runat="server" /></td></tr>
<tr><td><asp:Label id="Label3" runat="server" Text="Place of filing" /></td><td><asp:Label id="filingPlace" runat="server" /></td></tr>
<tr><td><asp:Label id="Label6" runat="server" Text="Designation" /></td><td><asp:Label id="designation" runat="server" /></td></tr>
<tr><td>Comment</td><td><asp:TextBox id="txtComment" runat="server" TextMode="MultiLine" Rows="3" Columns="60" /></td></tr>
<tr><td></td><td><asp:Button id="cmdApprove" runat="server" Text="Approve" /> <asp:Button id="cmdReject" runat="server" Text="Reject" /></td></tr>
</table>
<asp:Label id="lblmsg" runat="server" ForeColor="Red" />
<p><a href="ApproveList.aspx">Back to the list</a></p>
</form>
</body>
</html>
