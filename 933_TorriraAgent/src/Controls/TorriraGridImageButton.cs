/*
 * Image button carrying a grid id and row id in view state and a button type from markup. The
 * TorriraGridHelper built in OnInit subscribes to nothing for it, and FilterName always returns an
 * empty string. The delete and send-email buttons derive from it and add a parent row id.
 */
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;
using ControlsButton = System.Web.UI.WebControls.ImageButton;

namespace Torrira.Agent.Controls
{
    /// <summary>
    /// Image button tagged with a grid id, a TorriraGridButtonType and a row id.
    /// </summary>
    public class TorriraGridImageButton : ControlsButton
    {
        private TorriraGridHelper torriraGridHelper;

        /// <summary>
        /// This is a plain field, not view state, so its value comes from the markup attribute or
        /// from code on each request.
        /// </summary>
        private TorriraGridButtonType buttonType;

        [PersistenceMode(PersistenceMode.Attribute)]
        public TorriraGridButtonType ButtonType
        {
            get { return buttonType; }
            set { buttonType = value; }
        }

        [Bindable(false), DefaultValue("")]
        public string TorriraGridId
        {
            get { return (string)ViewState[this.ClientID + "_TorriraGridId"]; }
            set { ViewState[this.ClientID + "_TorriraGridId"] = value; }
        }

        public string FilterName
        {
            get { return string.Empty; }
        }

        [Bindable(true), DefaultValue("")]
        public int RowId
        {
            get { return (int)ViewState[this.ClientID + "_RowId"]; }
            set { ViewState[this.ClientID + "_RowId"] = value; }
        }

        protected override void OnInit(System.EventArgs e)
        {
            torriraGridHelper = new TorriraGridHelper(this);
            base.OnInit(e);
        }

    }
}
