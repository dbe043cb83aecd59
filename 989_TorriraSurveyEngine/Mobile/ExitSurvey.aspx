<%@ Page Language="C#" Inherits="Torrira.SurveyEngine.Mobile.ExitSurvey" ClassName="SurveyEngine.MobileExitSurveyPage" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title id="PageTitle" runat="server"></title>
    <meta name="viewport" content="width=device-width, initial-scale=1" />
    <link href="~/Styles/mobile.css" rel="stylesheet" type="text/css" runat="server" />
</head>
<body>
    <form id="form1" runat="server">
        <h1 id="MessageTitle" runat="server"></h1>
        <div id="MessageLabel" runat="server" class="pageSingleMessage"></div>
    </form>
</body>
</html>
