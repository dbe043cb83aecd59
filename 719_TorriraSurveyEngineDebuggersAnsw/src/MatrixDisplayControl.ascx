<%@ Control Language="C#" AutoEventWireup="true" EnableViewState="false" Inherits="Torrira.SurveyEngine.Debuggers.AnswerDebuggerControls.MatrixDisplayControl" %>
<asp:Repeater ID="MatrixRepeater" runat="server">
    <ItemTemplate>
        <div>
            <% if (((System.Collections.Generic.SortedList<int, Evsano.API.Answer>)Answer).Values.Count > 1) { %><div class="matrix-number"> <%# Eval("Key") %> : </div><% } %>
            <div class="answer-debugger-mentions">
                <%# GetMentionString(((System.Collections.Generic.KeyValuePair<int, Evsano.API.Answer>)Container.DataItem).Value) %>
    
            </div>
            <div class="clear"></div>
        </div>
    </ItemTemplate>
</asp:Repeater>
