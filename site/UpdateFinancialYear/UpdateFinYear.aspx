<%@ Page Language="C#" AutoEventWireup="false" Inherits="ExchangeAdmin.UpdateFinancialYear.UpdateFinYear" %>
<!DOCTYPE html>
<html>
<head>
<title>Exchange Administration - Financial Years</title>
<script type="text/javascript">
// Opens a date picker beside the image; the picked date goes into field in the given format.
function popUpCalendar(ctl, field, format, postback) {
	var picker = document.createElement("input");
	picker.type = "date";
	ctl.parentNode.insertBefore(picker, ctl.nextSibling);
	picker.onchange = function () {
		var p = picker.value.split("-");
		if (p.length == 3) field.value = format.replace("dd", p[2]).replace("mm", p[1]).replace("yyyy", p[0]);
		picker.parentNode.removeChild(picker);
	};
	picker.focus();
	return false;
}
</script>
</head>
<body>
<form id="Form1" method="post" runat="server">
<h2><asp:Label id="Label8" runat="server" Text="Financial Years" /></h2>
<p><asp:Label id="Label7" runat="server" Text="Company" />
<asp:DropDownList id="companyDet_ddl" runat="server" AutoPostBack="True" /></p>
<asp:Panel id="NA_pnl" runat="server" Visible="False">
<p>No financial year has been saved for this company.</p>
</asp:Panel>
<asp:Panel id="finPanel_pnl" runat="server" Visible="False">
<p>The financial years last saved for this company:</p>
</asp:Panel>
<asp:Panel id="currentFinYear_pnl" runat="server">
<table>
<tr><td>Previous Financial Year</td><td><asp:Label id="preFinYear_lbl" runat="server" /></td></tr>
<tr><td>Current Financial Year</td><td><asp:Label id="currFinYear_lbl" runat="server" /></td></tr>
</table>
</asp:Panel>
<asp:Panel id="input_pnl" runat="server">
<table>
<tr><td colspan="2"><asp:Label id="Label5" runat="server" Text="Previous Financial Year" /></td></tr>
<tr><td><asp:Label id="Label1" runat="server" Text="Start Date (dd/mm/yyyy)" /></td>
<td><asp:TextBox id="preFinStartDt_txt" runat="server" /> <asp:Image id="imgCalendar1" runat="server" AlternateText="Calendar" /></td></tr>
<tr><td><asp:Label id="Label2" runat="server" Text="End Date (dd/mm/yyyy)" /></td>
<td><asp:TextBox id="preFinEndDt_txt" runat="server" /> <asp:Image id="imgCalendar2" runat="server" AlternateText="Calendar" /></td></tr>
<tr><td colspan="2"><asp:Label id="Label6" runat="server" Text="Current Financial Year" /></td></tr>
<tr><td><asp:Label id="Label3" runat="server" Text="Start Date (dd/mm/yyyy)" /></td>
<td><asp:TextBox id="currFinStartDt_txt" runat="server" /> <asp:Image id="imgCalendar3" runat="server" AlternateText="Calendar" /></td></tr>
<tr><td><asp:Label id="Label4" runat="server" Text="End Date (dd/mm/yyyy)" /></td>
<td><asp:TextBox id="currFinEndDt_txt" runat="server" /> <asp:Image id="imgCalendar4" runat="server" AlternateText="Calendar" /></td></tr>
<tr><td></td><td><asp:Button id="submit_btn" runat="server" Text="Submit" /> <asp:Button id="reset_btn" runat="server" Text="Reset" /></td></tr>
</table>
</asp:Panel>
</form>
</body>
</html>
