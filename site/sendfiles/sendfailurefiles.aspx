<%@ Page Language="C#" AutoEventWireup="false" Inherits="ExchangeAdmin.sendfiles.sendfailurefiles" %>
<!DOCTYPE html>
<html>
<head><title>Exchange Administration - Failed Distribution Files</title></head>
<body>
<form id="Form1" method="post" runat="server">
<h2>Failed Distribution Files</h2>
<asp:DataGrid id="dgfailfiles" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="10">
<Columns>
<asp:BoundColumn DataField="Company" HeaderText="Company" />
<asp:TemplateColumn HeaderText="File">
<ItemTemplate><asp:Label id="lblFname" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "xml_file_name") %>' /></ItemTemplate>
</asp:TemplateColumn>
<asp:BoundColumn DataField="FileType" HeaderText="File Type" />
<asp:BoundColumn DataField="Date" HeaderText="Date" />
<asp:TemplateColumn HeaderText="Resend">
<ItemTemplate> <asp:CheckBox id="chkSelect" runat="server" /></ItemTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="Exchange">
<ItemTemplate><asp:Label id="ID" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "Exchange_id") %>' /></ItemTemplate>
</asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<p><asp:Button id="btnSave" runat="server" Text="Save" /></p>
<asp:Label id="lblDisplay" runat="server" ForeColor="Red" />
</form>
</body>
</html>
