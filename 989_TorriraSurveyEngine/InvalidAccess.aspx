<%@ Page Language="C#" Inherits="ASP.invalidaccess_aspx" ClassName="SurveyEngine.InvalidAccessPage" EnableSessionState="false" %>
