<%@ Page Language="C#" AutoEventWireup="false" Inherits="EvroTra.ZalvitroViewFilings.zalvitroViewFilings" %>
<%@ Register TagPrefix="uc" TagName="DateControl" Src="../menu/DateControl.ascx" %>
<!DOCTYPE html>
<html>
<head>
<title>Exchange Administration - Search Filings</title>
<script type="text/javascript">
function ValidateForm3() {
	if (document.getElementById("txtCompanyCode").value.replace(/\s/g, "") == "") { alert("Please enter the company code."); return false; }
	return true;
}
</script>
</head>
<body>
<form id="Form1" method="post" runat="server">
<h2>Search Filings</h2>
<table>
<tr><td>Filings of the date</td><td><uc:DateControl id="DateControl1" runat="server" /></td>
<td><asp:Button id="btnAllFilings" runat="server" Text="Go" /></td><td><asp:Label id="lblDisplay1" runat="server" ForeColor="Red" /></td></tr>
<tr><td>Filings from</td><td><uc:DateControl id="DateControl2" runat="server" /><asp:Label id="lbldisplay2" runat="server" ForeColor="Red" /></td>
<td>to</td><td><uc:DateControl id="DateControl3" runat="server" /><asp:Label id="lbldisplay3" runat="server" ForeColor="Red" /></td>
<td><asp:Button id="btnFrmToDt" runat="server" Text="Go" /></td></tr>
<tr><td>Rejections from</td><td><uc:DateControl id="DateControl4" runat="server" /><asp:Label id="lbldisplay5" runat="server" ForeColor="Red" /></td>
<td>to</td><td><uc:DateControl id="DateControl5" runat="server" /><asp:Label id="lbldisplay6" runat="server" ForeColor="Red" /></td>
<td><asp:Button id="btnRej" runat="server" Text="Go" /></td></tr>
<tr><td>Company code</td><td><asp:TextBox id="txtCompanyCode" runat="server" /></td>
<td><asp:Button id="btnCompanyFilings" runat="server" Text="Go" /></td></tr>
<tr><td>Company name</td><td><asp:TextBox id="txtCompanyName" runat="server" /></td>
<td><asp:Button id="btnCompanyName" runat="server" Text="Go" /></td></tr>
</table>
<h3>Financial Results</h3>
<asp:Label id="lbldisplay4" runat="server" ForeColor="Red" />
<asp:DataGrid id="dgFilings" runat="server" AllowPaging="True" PageSize="5" PagerStyle-Mode="NumericPages" />
<h3>Corporate Announcements</h3>
<asp:Label id="lbldisplay7" runat="server" ForeColor="Red" />
<asp:DataGrid id="dgannouncement" runat="server" AllowPaging="True" PageSize="5" PagerStyle-Mode="NumericPages" />
<h3>Corporate Governance Reports</h3>
<asp:Label id="Label4" runat="server" ForeColor="Red" />
<asp:DataGrid id="dgcompliance" runat="server" AllowPaging="True" PageSize="5" PagerStyle-Mode="NumericPages" />
<h3>Company Factsheets</h3>
<asp:Label id="Label1" runat="server" ForeColor="Red" />
<asp:DataGrid id="dgfactsheet" runat="server" AllowPaging="True" PageSize="5" PagerStyle-Mode="NumericPages" />
<h3>Shareholding Patterns</h3>
<asp:Label id="Label3" runat="server" ForeColor="Red" />
<asp:DataGrid id="dgshareholding" runat="server" AllowPaging="True" PageSize="5" PagerStyle-Mode="NumericPages" />
<h3>SAST</h3>
<asp:Label id="Label2" runat="server" ForeColor="Red" />
<asp:DataGrid id="dgsast" runat="server" AllowPaging="True" PageSize="5" PagerStyle-Mode="NumericPages" />
<h3>Insider Trading</h3>
<asp:Label id="Label5" runat="server" ForeColor="Red" />
<asp:DataGrid id="dginsidertrading" runat="server" AllowPaging="True" PageSize="5" PagerStyle-Mode="NumericPages" />
</form>
</body>
</html>
