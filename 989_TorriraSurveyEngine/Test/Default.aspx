<%@ Page Language="C#" Inherits="Torrira.SurveyEngine.Test.Default" ClassName="SurveyEngine.TestDefaultPage" MasterPageFile="~/StandardTemplate.Master" %>
<%@ Register TagPrefix="se" Namespace="ASP" Assembly="Torrira.SurveyEngine.Web" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder_BeforeMainPanel" runat="server">
    <div class="preview-mode-banner">
        <asp:Label ID="Label_PreviewModeBannerMessage" runat="server" CssClass="preview-mode-banner__message" />
    </div>
    <div class="se-debug-header">
        <asp:Label ID="Label_TestMode" runat="server" CssClass="title" />
        <asp:Label ID="Label_RenderTime" runat="server" CssClass="renderTime" Visible="false" />
        <se:debuggers_debugtestmode_ascx ID="DebugTestMode1" runat="server" />
    </div>
</asp:Content>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder_AfterMainPanel" runat="server">
    <asp:HiddenField ID="TimeZoneId" runat="server" />
</asp:Content>
