<%@ Page Language="C#" Inherits="ASP.exitsurvey_aspx" ClassName="SurveyEngine.ExitSurveyPage" %>
