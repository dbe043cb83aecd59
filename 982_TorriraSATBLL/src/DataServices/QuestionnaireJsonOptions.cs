/*
 * Options holder with one settable flag, ExportExecQuestionActions, defaulting to false.
 */
namespace Torrira.SAT.BLL.DataServices
{
    public class QuestionnaireJsonOptions
    {
        public bool ExportExecQuestionActions { get; set; }
    }
}
