/*
 * Holds the one advanced setting a description item has: whether its back button is hidden.
 */
namespace A4Survey.Areas.Survey.Models
{
    using Evsano.API.Entities;

    public class DescriptionAdvanceModel
    {
        public DescriptionAdvanceModel(IQuestion question)
        {
            this.HideBackButton = question.GetSetting<bool>("HideBackButton");
        }

        public bool HideBackButton { get; set; }
    }
}
