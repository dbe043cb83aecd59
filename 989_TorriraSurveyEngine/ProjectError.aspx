<%@ Page Language="C#" Inherits="Torrira.SurveyEngine.ProjectError" ClassName="SurveyEngine.ProjectErrorPage" %>
