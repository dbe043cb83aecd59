<%@ Page Language="C#" Inherits="ASP.debug_debugflow_aspx" ClassName="SurveyEngine.DebugFlowPage" %>
