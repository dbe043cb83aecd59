/*
 * Derives from SurveyEngineCacheException and records a property name, set once in the constructor
 * and read-only afterwards.
 */
namespace Evsano.API.Exceptions.SurveyEngine
{
    public class PropertyNotCachedException : SurveyEngineCacheException
    {
        public PropertyNotCachedException(string _propertyName)
        {
            this.PropertyName = _propertyName;
        }

        public string PropertyName
        {
            get;
            private set;
        }
    }
}
