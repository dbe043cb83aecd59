/*
 * Names the quota fields, which are numbered implicitly 0 through 5 in order.
 */
namespace Torrira.SAT.BLL.DataServices {
    public enum QuotaDefinition {
        QtPosition,
        QtStratum,
        QtStatus,
        QtCriterion,
        QtLabel,
        QtQuota
    }
}
