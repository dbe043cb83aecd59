/*
 * Serializable record of one action applied to a range of cases in a project, including its filter
 * and the user and time of the action.
 */
using System;
using System.Runtime.Serialization;

namespace Evsano.API.Projects.DTO
{
  [DataContract]
  public class CaseActionDTO
  {
    [DataMember]
    public int ProjectId { get; set; }
    [DataMember]
    public int Id { get; set; }
    /// <summary>
    /// Count is a long, so case counts beyond the int range fit.
    /// </summary>
    [DataMember]
    public long Count { get; set; }
    [DataMember]
    public string DataSourceName { get; set; }
    [DataMember]
    public string FirstCase { get; set; }
    [DataMember]
    public string LastCase { get; set; }
    /// <summary>
    /// CaseFilter holds the structured filter, and CaseFilterDetails holds a separate text field
    /// beside it.
    /// </summary>
    [DataMember]
    public CaseFilterDTO CaseFilter { get; set; }
    [DataMember]
    public string CaseFilterDetails { get; set; }
    [DataMember]
    public string Description { get; set; }
    [DataMember]
    public DateTime DateTime { get; set; }
    [DataMember]
    public string User { get; set; }
  }
}
