/*
 * Exception that records the object name, the property and the argument rejected for that
 * property. It builds its message from all three, and since it derives from
 * InvalidOperationException, handlers for that type catch it too.
 */
using System;

namespace Torrira.SurveyEngine.BLL.Recalls
{
    [Serializable]
    internal class InvalidRecallPropertyArgument : InvalidOperationException
    {
        public InvalidRecallPropertyArgument(string _sourceObjectName, string _property, string _argument)
            : base(String.Format("The argument {0} is invalid for property {1} of object {2}.", _argument, _property, _sourceObjectName))
        {
            this.SourceObject = _sourceObjectName;
            this.Property = _property;
            this.Argument = _argument;
        }

        public string SourceObject { get; private set; }

        public string Property { get; private set; }

        public string Argument { get; private set; }
    }
}
