<%@ Page Language="C#" Inherits="ASP.loading_aspx" ClassName="SurveyEngine.LoadingPage" EnableSessionState="false" %>
