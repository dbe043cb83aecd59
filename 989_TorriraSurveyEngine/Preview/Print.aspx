<%@ Page Language="C#" Inherits="ASP.preview_print_aspx" ClassName="SurveyEngine.PreviewPrintPage" %>
