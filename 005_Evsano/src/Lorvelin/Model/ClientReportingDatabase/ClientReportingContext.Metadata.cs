/*
 * Describes a positioned group of report variables with its question and text chosen by language.
 */
namespace Lorvelin.Model.ClientReportingDatabase
{
    public interface IVariableGroup
    {
        int Id { get; set; }
        int Position { get; set; }
        System.Collections.Generic.ICollection<ReportVariable> Variables { get; set; }
        ReportQuestion Question { get; set; }
        string GetText(string language);
    }
}
