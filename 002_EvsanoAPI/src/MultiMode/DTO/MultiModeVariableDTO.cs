/*
 * Describes a questionnaire variable: its labels, its matrix position, answer limits, numeric and
 * mask settings, and its list of choices. QuestionNumber, Name and LongLabel are marked
 * DataTableSearchable. Each choice records whether it can be deleted and whether it carries an
 * open end.
 */
using System.Collections.Generic;
using Evsano.API.DTO;

namespace Evsano.API.MultiMode.DTO
{
  public class MultiModeVariableDTO
  {
    [DataTableSearchable]
    public int QuestionNumber { get; set; }
    [DataTableSearchable]
    public string Name { get; set; }
    public string Alias { get; set; }
    public string Message { get; set; }
    public string ShortLabel { get; set; }
    [DataTableSearchable]
    public string LongLabel { get; set; }
    /// <summary>
    /// Joins the long and short labels with an HTML non-breaking space entity. "Age" and "Q3" give
    /// "Age&amp;nbsp;Q3". A null label becomes an empty string in the concatenation.
    /// </summary>
    public string CompleteLabel => LongLabel + "&nbsp;" + ShortLabel;
    public bool MultipleMention { get; set; }
    public int MatrixNo { get; set; }
    public int MatrixLength { get; set; }
    /// <summary>
    /// MinAnswer and MaxAnswer are plain integers; nothing in this class checks that the minimum
    /// does not exceed the maximum.
    /// </summary>
    public int MinAnswer { get; set; }
    public int MaxAnswer { get; set; }
    public bool IsNumeric { get; set; }
    public int CodeWidth { get; set; }
    public int ChoiceCount { get; set; }
    public IEnumerable<MultiModeChoiceDTO> Choices { get; set; }
    public bool IsSystem { get; set; }
    public bool IsPersonalInformation { get; set; }
    public string Mask { get; set; }
    public string MaskLowerBound { get; set; }
    public string MaskUpperBound { get; set; }
  }

  public class MultiModeChoiceDTO
  {
    public string Code { get; set; }
    public string Label { get; set; }
    public bool CanDelete { get; set; }
    public bool HasOpenEnd { get; set; }
  }
}
