<%@ Page Language="C#" AutoEventWireup="false" Inherits="EvroTra.ViewApprovedFiles.ComplianceReport" %>
<!DOCTYPE html>
<html>
<head><title>Exchange Administration - Approved Compliance Report</title></head>
<body>
<form id="Form1" method="post" runat="server">
<h2>Approved Compliance Report</h2>
<asp:Label id="lbldispaly" runat="server" /> <asp:Label id="lblmsg2" runat="server" />
<table>
<tr><td>Company</td><td><asp:Label id="errLabel" runat="server" /></td></tr>
<tr><td>Uploaded on</td><td><asp:Label id="lbluploaded" runat="server" /></td></tr>
</table>
<asp:DataGrid id="dgComplianceReport" runat="server" AutoGenerateColumns="False" CellPadding="3" BorderWidth="1">
<HeaderStyle Font-Bold="True" />
<Columns>
<asp:BoundColumn DataField="ITEM_ID" HeaderText="Item" />
<asp:BoundColumn DataField="DESCRIPTION" HeaderText="Description" />
<asp:BoundColumn DataField="IS_HEADING" HeaderText="Heading" />
<asp:BoundColumn DataField="MANDATORY" HeaderText="Mandatory" />
<asp:BoundColumn DataField="CLAUSE" HeaderText="Clause" />
<asp:BoundColumn DataField="COMPL_YES_NO" HeaderText="Complied" />
<asp:BoundColumn DataField="REMARKS" HeaderText="Remarks" />
</Columns>
</asp:DataGrid>
<p>
<input type="button" id="cmdNewReject" runat="server" value="Back" onclick="location.href='ApprovedFiles.aspx';" />
<input type="button" id="Button1" runat="server" value="Print" onclick="window.print();" />
<input type="button" id="Submit1" runat="server" value="Close" onclick="window.close();" />
</p>
</form>
</body>
</html>
