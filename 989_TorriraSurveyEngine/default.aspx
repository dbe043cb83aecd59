<%@ Page Language="C#" Inherits="Torrira.SurveyEngine.Default" ClassName="SurveyEngine.DefaultPage" MasterPageFile="~/StandardTemplate.Master" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder_AfterMainPanel" runat="server">
    <asp:HiddenField ID="TimeZoneId" runat="server" />
    <asp:HiddenField ID="AntiForgeryTokenField" runat="server" />
</asp:Content>
