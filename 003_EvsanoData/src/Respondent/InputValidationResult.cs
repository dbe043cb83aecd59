/*
 * Internal enum of eleven input validation outcomes: success, invalid number, date-time, email or
 * custom-mask input, missing or excess input, and three choice errors.
 */
using Evsano.API.Exceptions;
using Evsano.Data.Exceptions;
using Evsano.Data.SurveyDataModel;
using System.Transactions;
using A40Diagnostics = Evsano.Framework.Diagnostic;

namespace Evsano.Data.Respondent {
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
