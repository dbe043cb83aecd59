/*
 * Derives directly from System.Exception and adds only a parameterless constructor.
 */
using System;

namespace Evsano.API.Exceptions.SurveyEngine
{
    public class SurveyEngineCacheException:Exception
    {
        public SurveyEngineCacheException()
        {
        }
    }
}
