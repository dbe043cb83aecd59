/*
 * A per-user case restriction, with a display label for its on/off state.
 */
namespace Evsano.API.Projects.DTO
{
    public class CaseRestrictionDTO
    {
public int Id { get; set; }
public int UserId {get;set;}
public string UserName {get;set;}
public string Criterion {get;set;}
public string Comment {get;set;}
public bool Enabled {get;set;}
/// <summary>
/// Derived from Enabled. It returns the Active resource label when true and Inactive when false.
/// </summary>
public string EnabledLabel
{
get
{
    if (!Enabled)
    {
        return Resources.Labels.Inactive;
    }
    else
    {
        return Resources.Labels.Active;
    }
}
}
    }
}
