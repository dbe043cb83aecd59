/*
 * Exception thrown when a recall asks a recalled value for a property it does not handle. It keeps
 * the object name and property name alongside the formatted message.
 */
using System;

namespace Torrira.SurveyEngine.BLL.Recalls
{
    [Serializable]
    internal class InvalidRecallProperty : InvalidOperationException
    {
        public InvalidRecallProperty(string _sourceObjectName, string _property)
            : base(String.Format("The property {0} does not exists on object {1}.", _property, _sourceObjectName))
        {
            this.SourceObject = _sourceObjectName;
            this.Property = _property;
        }

        public string SourceObject { get; private set; }

        public string Property { get; private set; }
    }
}
