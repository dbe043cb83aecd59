<%@ Application Inherits="LongTablesEx.MvcApplication" Language="C#" %>
