<%@ Application Inherits="Torrira.S2.MvcApplication" Language="C#" %>
