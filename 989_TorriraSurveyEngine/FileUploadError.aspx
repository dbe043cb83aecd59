<%@ Page Language="C#" Inherits="ASP.fileuploaderror_aspx" ClassName="SurveyEngine.FileUploadErrorPage" EnableSessionState="false" %>
