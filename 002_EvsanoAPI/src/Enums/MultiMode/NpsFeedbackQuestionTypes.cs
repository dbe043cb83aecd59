/*
 * NPS feedback question kinds numbered 0 to 4 in declaration order, with NpsQuestion pinned to 5
 * after them.
 */
namespace Evsano.API.Enums.MultiMode
{
    public enum NpsFeedbackQuestionTypes
    {
        DefaultFeedbackQuestion,
        PromotersFeedbackQuestion,
        PassivesFeedbackQuestion,
        DetractorsFeedbackQuestion,
        HasFeedbackQuestion,
        NpsQuestion = 5
    }
}
