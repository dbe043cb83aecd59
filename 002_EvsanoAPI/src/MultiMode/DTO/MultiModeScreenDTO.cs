/*
 * Holds a screen's id, text and the variables that bound it, plus a message with its id and text.
 */
namespace Evsano.API.MultiMode.DTO
{
  public class MultiModeScreenDTO
  {
    public int Id { get; set; }
    /// <summary>
    /// The name is derived from the bounding variables and never stored: "Q1" and "Q5" give "Q1 -
    /// Q5". A null bound shows as nothing, so a null LastVariable gives "Q1 - ".
    /// </summary>
    public string Name => $"{FirstVariable} - {LastVariable}";
    public string FirstVariable { get; set; }
    public string LastVariable { get; set; }
    public string Text { get; set; }
  }

  public class MultiModeMessageDTO
  {
    public int Id { get; set; }
    public string Text { get; set; }
  }
}
