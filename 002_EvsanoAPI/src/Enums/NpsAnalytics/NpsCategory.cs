/*
 * NPS categories with explicit values 0 to 3, Neutral last.
 */
namespace Evsano.API.Enums.NpsAnalytics
{
    public enum NpsCategory
    {
        Promoters = 0,
        Passives = 1,
        Detractors = 2,
        Neutral = 3,
    }
}
