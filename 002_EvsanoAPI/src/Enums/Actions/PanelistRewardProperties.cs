/*
 * Names PanelistReward properties: Points is 0 and PointsToBeAwarded is 1.
 */
namespace Evsano.API.Enums.Actions
{
    public enum PanelistRewardProperties
    {
        Points,
        PointsToBeAwarded = 1
    }
}
