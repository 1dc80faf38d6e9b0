<%@ Page Language="C#" AutoEventWireup="false" Inherits="EvroTra.ApproveList.ApproveList" %>
<!DOCTYPE html>
<html>
<head><title>Exchange Administration - Filings Awaiting Approval</title></head>
<body>
<form id="Form1" method="post" runat="server">
<h2>Filings Awaiting Approval</h2>
<h3>Financial results</h3>
<asp:DataGrid id="dGridApproveList" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="5" CellPadding="3" BorderWidth="1">
<HeaderStyle Font-Bold="True" />
<PagerStyle Mode="NumericPages" />
<Columns>
<asp:HyperLinkColumn HeaderText="Filing" DataTextField="FILING_ID" DataNavigateUrlField="FILING_ID" DataNavigateUrlFormatString="dummyFiling.aspx?Filingid={0}" />
<asp:BoundColumn DataField="SCRIP_NAME" HeaderText="Company" />
<asp:BoundColumn DataField="DATE_OF_FILING" HeaderText="Date of filing" />
<asp:BoundColumn DataField="FILING_FOR" HeaderText="Filed for" />
</Columns>
</asp:DataGrid>
<h3>Corporate announcements</h3>
<asp:DataGrid id="dgcorpannouncement" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="5" CellPadding="3" BorderWidth="1">
<HeaderStyle Font-Bold="True" />
<PagerStyle Mode="NumericPages" />
<Columns>
<asp:TemplateColumn HeaderText="Announcement">
<ItemTemplate><a href="../checkerModule/CorporateAnnouncement.aspx?aid=<%# DataBinder.Eval(Container.DataItem, "Announcement_ID") %>&amp;cName=<%# HttpUtility.UrlEncode(DataBinder.Eval(Container.DataItem, "SCRIP_NAME").ToString()) %>&amp;cCode=<%# DataBinder.Eval(Container.DataItem, "SCRIP_ID") %>"><%# DataBinder.Eval(Container.DataItem, "Announcement_ID") %></a></ItemTemplate>
</asp:TemplateColumn>
<asp:BoundColumn DataField="SCRIP_NAME" HeaderText="Company" />
<asp:BoundColumn DataField="Description" HeaderText="Type" />
<asp:BoundColumn DataField="Date_Of_Announcements" HeaderText="Date of announcement" DataFormatString="{0:dd-MMM-yyyy}" />
</Columns>
</asp:DataGrid>
<h3>Company factsheets</h3>
<asp:DataGrid id="dgcompfactsheet" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="5" CellPadding="3" BorderWidth="1">
<HeaderStyle Font-Bold="True" />
<PagerStyle Mode="NumericPages" />
<Columns>
<asp:HyperLinkColumn HeaderText="Factsheet" DataTextField="FILING_ID" DataNavigateUrlField="FILING_ID" DataNavigateUrlFormatString="CompanyFactsheet.aspx?Filingid={0}" />
<asp:BoundColumn DataField="SCRIP_NAME" HeaderText="Company" />
<asp:BoundColumn DataField="Date_Added" HeaderText="Filed on" DataFormatString="{0:dd-MMM-yyyy}" />
</Columns>
</asp:DataGrid>
<h3>Compliance reports</h3>
<asp:DataGrid id="dgComplReport" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="5" CellPadding="3" BorderWidth="1">
<HeaderStyle Font-Bold="True" />
<PagerStyle Mode="NumericPages" />
<Columns>
<asp:HyperLinkColumn HeaderText="Report" DataTextField="COMPLIANCE_ID" DataNavigateUrlField="COMPLIANCE_ID" DataNavigateUrlFormatString="../approveFilings/ComplianceReport.aspx?Compliance_ID={0}" />
<asp:BoundColumn DataField="SCRIP_NAME" HeaderText="Company" />
<asp:BoundColumn DataField="quarter_filing_for" HeaderText="Quarter" DataFormatString="{0:dd-MMM-yyyy}" />
<asp:BoundColumn DataField="Date_Stamp" HeaderText="Uploaded" DataFormatString="{0:dd-MMM-yyyy}" />
</Columns>
</asp:DataGrid>
<h3>Shareholding patterns</h3>
<asp:DataGrid id="dgShareholdingPattern" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="5" CellPadding="3" BorderWidth="1">
<HeaderStyle Font-Bold="True" />
<PagerStyle Mode="NumericPages" />
<Columns>
<asp:HyperLinkColumn HeaderText="Pattern" DataTextField="FILLING_ID" DataNavigateUrlField="FILLING_ID" DataNavigateUrlFormatString="../approveFilings/ShareholdingPattern.aspx?Filling_ID={0}" />
<asp:BoundColumn DataField="SCRIP_NAME" HeaderText="Company" />
<asp:BoundColumn DataField="Quarter_Ended" HeaderText="Quarter ended" DataFormatString="{0:dd-MMM-yyyy}" />
</Columns>
</asp:DataGrid>
<h3>SAST filings</h3>
<asp:DataGrid id="dgSAST" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="5" CellPadding="3" BorderWidth="1">
<HeaderStyle Font-Bold="True" />
<PagerStyle Mode="NumericPages" />
<Columns>
<asp:BoundColumn DataField="FILING_ID" HeaderText="Filing" />
<asp:BoundColumn DataField="SCRIP_NAME" HeaderText="Company" />
<asp:BoundColumn DataField="Uploaded_Date" HeaderText="Uploaded" DataFormatString="{0:dd-MMM-yyyy}" />
</Columns>
</asp:DataGrid>
<h3>Insider trading</h3>
<asp:DataGrid id="dgInsiderTrading" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="5" CellPadding="3" BorderWidth="1">
<HeaderStyle Font-Bold="True" />
<PagerStyle Mode="NumericPages" />
<Columns>
<asp:HyperLinkColumn HeaderText="Filing" DataTextField="FILING_ID" DataNavigateUrlField="FILING_ID" DataNavigateUrlFormatString="../approveFilings/InsiderTrading.aspx?FILING_ID={0}" />
<asp:BoundColumn DataField="SCRIP_NAME" HeaderText="Company" />
<asp:BoundColumn DataField="Uploaded_Date" HeaderText="Uploaded" DataFormatString="{0:dd-MMM-yyyy}" />
</Columns>
</asp:DataGrid>
<p><a href="../home/index.aspx">Back to the menu</a></p>
</form>
</body>
</html>
