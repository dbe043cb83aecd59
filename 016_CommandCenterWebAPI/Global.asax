<%@ Application Inherits="CommandCenter.WebAPI.WebApiApplication" Language="C#" %>
