using System.CodeDom.Compiler;

namespace Evsano.Data.Services {
    [GeneratedCode("System.Web.Services", "4.8.3752.0")]
    public delegate void CopyQuestionnaireErrorMessagesCompletedEventHandler(object sender, CopyQuestionnaireErrorMessagesCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "4.8.3752.0")]
    public delegate void CreateQuestionnaireCompletedEventHandler(object sender, CreateQuestionnaireCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "4.8.3752.0")]
    public delegate void CreateQuestionnaireFromFileCompletedEventHandler(object sender, CreateQuestionnaireFromFileCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "4.8.3752.0")]
    public delegate void CreateQuestionnaireFromFileExCompletedEventHandler(object sender, CreateQuestionnaireFromFileExCompletedEventArgs e);
}
