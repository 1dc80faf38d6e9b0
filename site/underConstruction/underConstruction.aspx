<%@ Page Language="C#" AutoEventWireup="false" Inherits="EvroTra.underConstruction.underConstruction" %>
<!DOCTYPE html>
<html>
<head><title>Exchange Administration - Under construction</title></head>
<body>
<form id="Form1" method="post" runat="server">
<h2>Under construction</h2>
<p>This page is under construction.</p>
<p><a href="../home/index.aspx">Menu</a></p>
</form>
</body>
</html>
