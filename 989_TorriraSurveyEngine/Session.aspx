<%@ Page Language="C#" Inherits="ASP.session_aspx" ClassName="SurveyEngine.SessionPage" %>
