<%@ Page Language="C#" Inherits="ASP.debug_default_aspx" ClassName="SurveyEngine.DebugDefaultPage" %>
