<%@ Page Language="C#" AutoEventWireup="false" Inherits="EvroTra.zalvitroLogin.logout" %>
