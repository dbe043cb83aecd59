/*
 * Mobile timer control that writes no markup at all.
 */
using System.Web.UI;

namespace MelviVio.Web.Controls.Mobile
{
    public class Timer : BaseSimpleControl
    {
        public override void RenderContent(HtmlTextWriter htmlWriter)
        {
        }
    }
}
