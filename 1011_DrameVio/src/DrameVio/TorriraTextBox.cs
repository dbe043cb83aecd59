/*
 * Windows Forms text box with two extra public fields, a hide-for-scroll flag and a parent
 * row/column id; both constructors set the flag false.
 */
using System.Windows.Forms;

namespace DrameVio
{
    public class TorriraTextBox : System.Windows.Forms.TextBox
    {
        public bool hideForScroll;
        public string parentRowColId;
        public TorriraTextBox()
            : base()
        {
            hideForScroll = false;
        }

        public TorriraTextBox(string _name, string _text)
        {
            this.Name = _name;
            this.Text = _text;
            hideForScroll = false;
        }
    }
}
