<%@ Application Inherits="Torrira.Reporting.Web.Global" Language="C#" %>
