/*
 * Declares settable call state for a phone survey respondent: several flags, a nullable seed and a
 * nullable callback date.
 */
using Evsano.API.Enums.CallBacks;
using System;

namespace Evsano.API.Interfaces.Facades
{
    public interface IPhoneSurveyRespondent
    {
        double? Seed { get; set; }
        bool Blocked { get; set; }
        bool CallBack { get; set; }
        DateTime? CallbackDate { get; set; }
        bool DoNotCall { get; set; }
        bool Completed { get; set; }
    }
}
