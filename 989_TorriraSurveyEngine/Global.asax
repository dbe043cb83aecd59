<%@ Application Inherits="Torrira.SurveyEngine.Global" Language="C#" %>
