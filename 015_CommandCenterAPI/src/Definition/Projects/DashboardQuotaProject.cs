/*
 * Serializable project summary for quota dashboards, holding the project's id and name and whether
 * it has strata.
 */
using System.Runtime.Serialization;

namespace CommandCenter.API.Definition.Projects
{
    [DataContract]
    public class DashboardQuotaProject
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public bool HasStrata { get; set; }
    }
}
