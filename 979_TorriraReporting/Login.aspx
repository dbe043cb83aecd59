<%@ Page Language="C#" Inherits="Torrira.Reporting.Login" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Torrira Reporting</title></head>
<body>
  <div id="neutral" runat="server">
    <form id="LoginForm" runat="server">
      <asp:Literal ID="LoginHeader" runat="server" />
      <asp:Label ID="errMsg" runat="server" CssClass="error" />
      <p><asp:Label ID="lblUser" runat="server" AssociatedControlID="TxtUser" Text="User" />
         <asp:TextBox ID="TxtUser" runat="server" /></p>
      <p><asp:Label ID="lblPassword" runat="server" AssociatedControlID="TxtPassword" Text="Password" />
         <asp:TextBox ID="TxtPassword" runat="server" TextMode="Password" /></p>
      <p><asp:Label ID="lblContext" runat="server" Text="Context" />
         <asp:DropDownList ID="CboContext" runat="server" />
         <asp:TextBox ID="TxtContext" runat="server" /></p>
      <p><asp:LinkButton ID="btnLogin" runat="server" OnClick="btnLogin_Click"><asp:Literal ID="LoginBtnText" runat="server" /></asp:LinkButton>
         <asp:ImageButton ID="imgBtnLogin" runat="server" Visible="false" OnClick="btnLogin_Click" /></p>
    </form>
  </div>
</body>
</html>
