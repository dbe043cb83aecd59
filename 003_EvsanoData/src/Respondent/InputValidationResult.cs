using Evsano.API.DTO.Questions;
using Evsano.API.Exceptions;
using Evsano.Commons.Questions;
using Evsano.Data.A4PControl;
using Evsano.Data.Capi.Interfaces;
using Evsano.Data.Exceptions;
using Evsano.Data.Language;
using Evsano.Data.SurveyDataModel;
using Evsano.Framework.Commons.Interfaces;
using Evsano.Framework.DataEncryption;
using Evsano.Framework.Services;
using System.Transactions;
using A40Diagnostics = Evsano.Framework.Diagnostic;
using IUnitOfWorkClient = Evsano.Data.DataContext.IUnitOfWorkClient;

namespace Evsano.Data.Respondent {
    /// <summary>
    /// Result of validating a respondent's input. The names are lowercase and are used exactly as
    /// written. Success comes first, so it is the default value.
    /// </summary>
    internal enum InputValidationResult {
        success,
        invalidinteger,
        invalidfloat,
        invalidatetime,
        invalidemail,
        invalidcustommask,
        missinginput,
        maximuminputreached,
        invalidchoice,
        invalidchoicecombination,
        choiceselectedmorethanonce
    }
}
