/*
 * Behaves as ChoiceGrid and only adds ImageSelector's scripts to the base grid's script list,
 * keeping each path once.
 */
using Evsano.API;
using Evsano.API.Entities;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using MelviVio.Web.Controls.Grids;

namespace MelviVio.Web.Controls.Mobile
{
    internal class ImageChoiceGrid : ChoiceGrid
    {
        public override IEnumerable<string> GetJavascriptPrerequisites()
        {
            List<string> jsFiles = new List<string>(base.GetJavascriptPrerequisites());

            jsFiles.AddRange(new ImageSelector().GetJavascriptPrerequisites());

            return jsFiles.Distinct();
        }
    }
}
