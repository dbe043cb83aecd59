/*
 * Holds one answer code with its label and a distribution value.
 */
namespace Evsano.API.MultiMode.DTO
{
  public class QuestionCodesDTO
  {
    public string Code { get; set; }
    public string Label { get; set; }
    public double Distribution { get; set; }
  }
}
