using System.Collections.Generic;
using Evsano.API.Entities;

namespace MelviVio.Web.Controls.Standard
{
    /// <summary>
    /// One table row of a transposed grid: the HTML of its cells in order, its position, and the
    /// choice it stands for when the source column has one row per choice (its skip and display
    /// logic then apply to the whole row).
    /// </summary>
    internal class HtmlGridRow
    {
        public HtmlGridRow()
        {
            Rows = new List<string>();
        }

        public int Index { get; set; }

        public List<string> Rows { get; private set; }

        public IChoice ChoiceRef { get; set; }
    }
}
