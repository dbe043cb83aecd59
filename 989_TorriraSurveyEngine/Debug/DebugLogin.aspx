<%@ Page Language="C#" Inherits="ASP.debug_debuglogin_aspx" ClassName="SurveyEngine.DebugLoginPage" %>
