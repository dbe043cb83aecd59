using System.Data.SqlClient;
using Evsano.Data.A4PControl;
using Evsano.Data.Configuration;
using Evsano.Data.Export;
using Evsano.Data.Facades.MetaData;
using Evsano.Data.SurveyDataModel;
using Evsano.API.DTO;
using Evsano.API.DTO.Questions;
using System.Transactions;
using System.Data.Entity;
using System.Web;
using A40Diagnostics = Evsano.Framework.Diagnostic;
using Evsano.Framework.Interfaces.DTO;
using Evsano.Data.Export.Objects;
using Evsano.Data.Export.Renderers;
using Evsano.API.Enums.Client;
using Evsano.Data.Export.Filters;

namespace Evsano.Data.Facades.Survey {
    /// <summary>
    /// Outcome of overwriting a stored response. Values other than Success explain why the value
    /// was left unchanged. The byte backing keeps it to one byte.
    /// </summary>
    public enum OverwriteResponseResult : byte {
        Success,
        SameValue,
        AnswerIsNewest,
        RespondentNoFound,
        RespondentIsAnonymized
    }
}
