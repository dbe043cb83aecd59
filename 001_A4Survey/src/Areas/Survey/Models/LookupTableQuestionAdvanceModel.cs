using Evsano.API.Entities;
using Evsano.API.SAT;

namespace A4Survey.Areas.Survey.Models
{
    /// <summary>
    /// Advanced options of a lookup table question, read from the settings the survey engine's lookup table
    /// control reads (ColumnFilters, PageSize, SortColumn, SortDirection) and the translated error message.
    /// Written from the questionnaire controller and the _LookupTableAdvanceEditor view.
    /// </summary>
    public class LookupTableQuestionAdvanceModel
    {
        public LookupTableQuestionAdvanceModel(IQuestionnaireContext context, IQuestion question, string language)
        {
            CustomErrorMessage = question.GetTranslatableSetting<string>(language, "CustomErrorMessage");
            EnableColumnFilters = question.GetSetting<bool?>("ColumnFilters") ?? false;
            PageSize = question.GetSetting<int>("PageSize");
            SortColumn = question.GetSetting<string>("SortColumn");
            SortDirection = question.GetSetting<string>("SortDirection");
        }

        public string CustomErrorMessage { get; set; }

        public bool EnableColumnFilters { get; set; }

        public int PageSize { get; set; }

        public string SortColumn { get; set; }

        public string SortDirection { get; set; }
    }
}
