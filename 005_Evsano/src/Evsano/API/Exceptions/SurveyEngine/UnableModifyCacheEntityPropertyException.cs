/*
 * A SurveyEngineCacheException subtype with no data, told apart only by its type.
 */
namespace Evsano.API.Exceptions.SurveyEngine
{
    public class UnableModifyCacheEntityPropertyException : SurveyEngineCacheException
    {
        public UnableModifyCacheEntityPropertyException()
        {
        }
    }
}
