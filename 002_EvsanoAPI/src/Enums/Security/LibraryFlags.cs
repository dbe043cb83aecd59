/*
 * Library rights as single [Flags] bits: view and modify pairs take 0x01 to 0x200 and
 * AccessLibraries sits apart at 0x10000000; unlike Libraries, a modify bit here carries no view
 * bit.
 */
using Evsano.Resources;
using System;

namespace Evsano.API.Enums.Security
{
    [Flags]
    public enum LibraryFlags
    {
        ViewQuestionLibrary = 0x01,
        ModifyQuestionLibrary = 0x02,
        ViewImageLibrary = 0x04,
        ModifyImageLibrary = 0x08,
        ViewThemeLibrary = 0x10,
        ModifyThemeLibrary = 0x20,
        ViewEmailTemplateLibrary = 0x40,
        ModifyEmailTemplateLibrary = 0x80,
        ViewSurveyTemplateLibrary = 0x100,
        ModifySurveyTemplateLibrary = 0x200,
        AccessLibraries = 0x10000000
    }
}
