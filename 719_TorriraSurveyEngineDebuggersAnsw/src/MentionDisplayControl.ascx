<%@ Control Language="C#" AutoEventWireup="true" EnableViewState="false" Inherits="Torrira.SurveyEngine.Debuggers.AnswerDebuggerControls.MentionDisplayControl" %>
<asp:Repeater ID="MentionRepeater" runat="server">
    <ItemTemplate>
        <div class="mention-value"><%# Eval("Value") %></div>
        <div class="mention-openEnd"><%#: Eval("OpenEnd") %></div>
    </ItemTemplate>
</asp:Repeater>
