<%@ Application Inherits="Evsano.WebAPI.WebApiApplication" Language="C#" %>
