<%@ Application Inherits="Torrira.Agent.Global" Language="C#" %>
