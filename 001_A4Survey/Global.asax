<%@ Application Inherits="A4Survey.MvcApplication" Language="C#" %>
