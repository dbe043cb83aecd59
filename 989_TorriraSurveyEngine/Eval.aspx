<%@ Page Language="C#" Inherits="ASP.eval_aspx" ClassName="SurveyEngine.EvalPage" %>
