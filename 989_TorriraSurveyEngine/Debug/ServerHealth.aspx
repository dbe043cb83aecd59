<%@ Page Language="C#" Inherits="Torrira.SurveyEngine.Debug.ServerHealth" ClassName="SurveyEngine.ServerHealthPage" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>ServerHealth</title></head>
<body>
    <asp:Repeater ID="ProjectsRepeater" runat="server">
        <HeaderTemplate><table><tr><th>IsTestProject</th><th>ClientId</th><th>ID</th><th>Version</th><th>Name</th><th>SequenceElementCount</th><th>LastActiveConnectionCount</th><th>LastConnectionDate</th></tr></HeaderTemplate>
        <ItemTemplate><tr><td><%# Eval("IsTestProject") %></td><td><%# Eval("ClientId") %></td><td><%# Eval("ID") %></td><td><%# Eval("Version") %></td><td><%# HttpUtility.HtmlEncode(Eval("Name")) %></td><td><%# Eval("SequenceElementCount") %></td><td><%# Eval("LastActiveConnectionCount") %></td><td><%# Eval("LastConnectionDate") %></td></tr></ItemTemplate>
        <FooterTemplate></table></FooterTemplate>
    </asp:Repeater>
</body>
</html>
