/*
 * Holds the values a question settings panel needs. The empty constructor sets nothing, so every
 * property keeps its default until the caller assigns it.
 */
using Evsano.API;
using Evsano.API.Entities;
using Evsano.API.SAT;
using System.Web;

namespace A4Survey.Areas.Survey.Models
{
    public class QuestionSettingsPanelModel
    {
        #region properties
        public IQuestion Question { get; set; }

        public int QuestionnaireId { get; set; }

        public int BlockItemId { get; set; }

        public string Language { get; set; }

        public bool DisplayS1Settings { get; set; }

        public bool IsAdvancedSettings { get; set; }
        #endregion

        #region constructor

        public QuestionSettingsPanelModel()
        {

        }

        #endregion
    }
}
