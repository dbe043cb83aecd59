/*
 * Holds only the CanModify permission flag; the constructor sets nothing.
 */
using Evsano.API.Survey;
using System.Web;

namespace A4Survey.Areas.Survey.Distribute.Models
{
    public class SampleImportationModel
    {
        public SampleImportationModel()
        {
        }

        public bool CanModify { get; set; }
    }
}
