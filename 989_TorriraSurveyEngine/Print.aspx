<%@ Page Language="C#" Inherits="Torrira.SurveyEngine.Print" ClassName="SurveyEngine.PrintPage" MasterPageFile="~/PrintTemplate.Master" %>
