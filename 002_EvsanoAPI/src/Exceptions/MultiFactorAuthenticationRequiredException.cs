/*
 * Marker exception with no members; the type alone signals the condition.
 */
using System;

namespace Evsano.API.Exceptions
{
    public class MultiFactorAuthenticationRequiredException : Exception
    {
    }
}
