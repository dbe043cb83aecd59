<%@ Page Language="C#" Inherits="ASP.preview_default_aspx" ClassName="SurveyEngine.PreviewDefaultPage" %>
