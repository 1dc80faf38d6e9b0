<%@ Page Language="C#" AutoEventWireup="false" Inherits="EvroTra.ViewApprovedFiles.CorporateAnnouncement" %>
<!DOCTYPE html>
<html>
<head><title>Exchange Administration - Approved Corporate Announcement</title></head>
<body>
<form id="Form1" method="post" runat="server">
<h2>Approved Corporate Announcement</h2>
<asp:Label id="lbldispaly" runat="server" /> <asp:Label id="lblmsg2" runat="server" />
<table>
<tr><td><asp:Label id="Label1" runat="server" Text="Company" /></td><td><asp:Label id="lblcompname" runat="server" /></td></tr>
<tr><td><asp:Label id="Label2" runat="server" Text="Type of announcement" /></td><td><asp:Label id="lblannouncemettype" runat="server" /></td></tr>
<tr><td><asp:Label id="Label3" runat="server" Text="Date of announcement" /></td><td><asp:Label id="lbldateofannouncement" runat="server" /></td></tr>
<tr><td><asp:Label id="Label4" runat="server" Text="Type of meeting" /></td><td><asp:Label id="lblmeetingtype" runat="server" /></td></tr>
<tr><td><asp:Label id="Label5" runat="server" Text="Date of meeting" /></td><td><asp:Label id="lbldateofmeeting" runat="server" /></td></tr>
<tr><td>Uploaded on</td><td><asp:Label id="lbluploaded" runat="server" /></td></tr>
</table>
<asp:DataGrid id="dgriddetailsdis" runat="server" AutoGenerateColumns="False" CellPadding="3" BorderWidth="1">
<HeaderStyle Font-Bold="True" />
<Columns>
<asp:BoundColumn DataField="Agenda_ID" HeaderText="Agenda ID" />
<asp:BoundColumn DataField="Description" HeaderText="Agenda" />
<asp:BoundColumn DataField="Agenda_Rank" HeaderText="Rank" />
<asp:BoundColumn DataField="Agenda_Description" HeaderText="Details" />
<asp:BoundColumn DataField="Agenda_Headline" HeaderText="Headline" />
</Columns>
</asp:DataGrid>
<asp:Label id="lblmsg" runat="server" ForeColor="Red" />
<p><a href="ApprovedFiles.aspx">Back to the approved files</a></p>
</form>
</body>
</html>
