/*
 * Image button for a grid that also stores a parent row id in view state; that id must be set
 * before it is read.
 */
using System.ComponentModel;

namespace Torrira.Agent.Controls
{
    public class TorriraGridDeleteButton : TorriraGridImageButton
    {
        [Bindable(true), DefaultValue("")]
        public int ParentRowId
        {
            get { return (int)ViewState[this.ClientID + "_ParentRowId"]; }
            set { ViewState[this.ClientID + "_ParentRowId"] = value; }
        }


    }
}
