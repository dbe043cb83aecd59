<%@ Page Language="C#" Inherits="Torrira.SurveyEngine.Error" ClassName="SurveyEngine.ErrorPage" %>
