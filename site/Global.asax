<%@ Application Inherits="ExchangeAdmin.Global" Language="C#" %>
