<%@ Page Language="C#" AutoEventWireup="false" Inherits="EvroTra.index" %>
