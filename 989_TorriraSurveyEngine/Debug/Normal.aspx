<%@ Page Language="C#" Inherits="ASP.debug_normal_aspx" ClassName="SurveyEngine.DebugNormalPage" %>
