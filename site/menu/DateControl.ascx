<%@ Control Language="C#" AutoEventWireup="false" Inherits="EvroTra.menu.DateControl" %>
<%@ Register TagPrefix="itp" Namespace="ChatServer.CustomControls" Assembly="ExchangeAdmin" %>
<itp:ITPCalendar id="ITPCalendar1" runat="server" />
