/*
 * Byte-backed enum of five overwrite outcomes: success, same value, newer existing answer,
 * respondent not found, and respondent anonymized.
 */
using System.Data.SqlClient;
using Evsano.Data.SurveyDataModel;
using Evsano.API.DTO;
using System.Transactions;
using System.Data.Entity;
using System.Web;
using A40Diagnostics = Evsano.Framework.Diagnostic;
using Evsano.API.Enums.Client;

namespace Evsano.Data.Facades.Survey {
    public enum OverwriteResponseResult : byte {
        Success,
        SameValue,
        AnswerIsNewest,
        RespondentNoFound,
        RespondentIsAnonymized
    }
}
