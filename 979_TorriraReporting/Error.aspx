<%@ Page Language="C#" Inherits="Torrira.Reporting._Error" %>
<%@ Register TagPrefix="telerik" Namespace="Telerik.Web.UI" Assembly="Telerik.Web.UI" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Torrira Reporting - Error</title></head>
<body>
  <form id="ErrorForm" runat="server">
    <asp:Label ID="Label1" runat="server" Text="An error occurred" />
    <p><asp:Label ID="LabelVersionInfo" runat="server" Text="Version" /> <asp:Label ID="LabelVersionInfoValue" runat="server" /></p>
    <p><asp:Label ID="LabelTimeStamp" runat="server" Text="Time" /> <asp:Label ID="LabelTimeStampValue" runat="server" /></p>
    <p><asp:Label ID="LabelErrorURL" runat="server" Text="Page" /> <asp:HyperLink ID="LabelErrorURLValue" runat="server" /></p>
    <p><asp:Label ID="LabelErrorMsg" runat="server" Text="Message" /> <asp:Label ID="LabelErrorMsgValue" runat="server" /></p>
    <telerik:RadTextBox ID="TextBoxError" runat="server" />
  </form>
</body>
</html>
