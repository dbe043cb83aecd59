<%@ WebHandler Language="C#" Class="Torrira.SurveyEngine.DownloadFile" %>
