/*
 * The single required PanelistReward property, Points, is 0 in both enums.
 */
namespace Evsano.API.Enums.Actions
{
    public enum PanelistRewardRequiredProperties
    {
        Points
    }
}
