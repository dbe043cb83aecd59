<%@ Page Language="C#" Inherits="Torrira.SurveyEngine.Test.Print" ClassName="SurveyEngine.TestPrintPage" MasterPageFile="~/PrintTemplate.Master" %>
