<%@ Page Language="C#" Inherits="ASP.debug_debug_aspx" ClassName="SurveyEngine.DebugPage" %>
