/*
 * Library rights as [Flags] values where each Modify member adds its own bit to the matching View
 * bit, so ModifyQuestionLibrary is 1 + 2 = 3; holding it implies view, and testing (rights &
 * ModifyQuestionLibrary) == ModifyQuestionLibrary needs both bits.
 */
using System;

namespace Evsano.API.Enums.Security
{
    [Flags]
    public enum Libraries
    {
        ViewQuestionLibrary = 0x00000001,
        ModifyQuestionLibrary = ViewQuestionLibrary + 0x00000002,

        ViewImageLibrary = 0x00000004,
        ModifyImageLibrary = ViewImageLibrary + 0x00000008,

        ViewThemeLibrary = 0x00000010,
        ModifyThemeLibrary = ViewThemeLibrary + 0x00000020,

        ViewEmailTemplateLibrary = 0x00000040,
        ModifyEmailTemplateLibrary = ViewEmailTemplateLibrary + 0x00000080,

        ViewSurveyTemplateLibrary = 0x00000100,
        ModifySurveyTemplateLibrary = ViewSurveyTemplateLibrary + 0x00000200
    }
}
