using System.ComponentModel;

namespace System.Web.UI
{
    /// <summary>
    /// The data- attributes the survey controls write; the description is the attribute name after
    /// "data-" (and the prefix, if any); "data-question-variables" is the one the controls also write by hand.
    /// </summary>
    public enum HtmlTextWriterDataAttribute
    {
        [Description("qid")]
        Data_qid,
        [Description("requiredqids")]
        Data_requiredqids,
        [Description("condition")]
        Data_Condition,
        [Description("syntaxtype")]
        Data_SyntaxType,
        [Description("displayif")]
        Data_DisplayIf,
        [Description("displayifsyntaxtype")]
        Data_DisplayIfSyntaxType,
        [Description("hideif")]
        Data_HideIf,
        [Description("hideifsyntaxtype")]
        Data_HideIfSyntaxType,
        [Description("question-variables")]
        QuestionVariables
    }
}
