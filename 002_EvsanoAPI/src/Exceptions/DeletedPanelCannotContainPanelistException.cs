/*
 * Message is the fixed PanelWithPanelists resource text. The panel id passed to the constructor is
 * kept only as a property and is never formatted in.
 */
using System;

namespace Evsano.API.Exceptions
{
    public class DeletedPanelCannotContainPanelistException : ApplicationException
    {
        public DeletedPanelCannotContainPanelistException(int panelId)
        {
            this.PanelId = panelId;
        }
        public override string Message
        {
            get
            {
                return Resources.Exceptions.PanelWithPanelists;
            }
        }

        public int PanelId { get; set; }
    }
}
