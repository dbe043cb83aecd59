/*
 * Holds a web space's details, its folder, its web server, its connection limits and its
 * permissions. Status is kept as an integer and exposed as a SurveyStatus cast.
 */
using Evsano.API.DTO;
using Evsano.API.Enums;

namespace Evsano.API.MultiMode.DTO
{
  public class WebSpaceDTO
  {
    public int Id { get; set; }
    public string Name { get; set; }
    public string Description { get; set; }
    public string DefaultExitUrl { get; set; }
    public int FolderId { get; set; }
    public string FolderName { get; set; }
    public int WebServerId { get; set; }
    public string WebServerName { get; set; }
    public int Status { get; set; }
    /// <summary>
    /// The cast accepts any integer, including values SurveyStatus does not define.
    /// </summary>
    public SurveyStatus StatusEnum { get => (SurveyStatus)Status; }
    public string Language { get; set; }
    public int MaxCATIConnections { get; set; }
    public int MaxCAWIConnections { get; set; }
    /// <summary>
    /// InactivityLimit, like the two connection limits above it, is a plain integer with no range
    /// check here.
    /// </summary>
    public int InactivityLimit { get; set; }
    public int WebServerNo { get; set; }
    public MultiModeObjectPermissionsDTO Permissions { get; set; }
  }
}
