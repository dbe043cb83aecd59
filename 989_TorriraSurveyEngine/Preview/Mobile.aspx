<%@ Page Language="C#" Inherits="ASP.preview_mobile_aspx" ClassName="SurveyEngine.PreviewMobilePage" %>
