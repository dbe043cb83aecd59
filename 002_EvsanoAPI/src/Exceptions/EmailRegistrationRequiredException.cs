/*
 * Marker type with no members; only its type conveys the condition.
 */
using System;

namespace Evsano.API.Exceptions
{
    public class EmailRegistrationRequiredException : ApplicationException
    {
    }
}
