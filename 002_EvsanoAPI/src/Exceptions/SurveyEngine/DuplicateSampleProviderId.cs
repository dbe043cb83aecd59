/*
 * A survey engine exception that records the given provider id and always reports the
 * DuplicateSampleProviderId message code.
 */
using System;

namespace Evsano.API.Exceptions.SurveyEngine
{
    public class DuplicateSampleProviderId : SurveyEngineException
    {
        public string ProviderId { get; private set; }

        /// <summary>
        /// Chains to the two-argument constructor with a null inner exception, so ProviderId is set
        /// either way.
        /// </summary>
        public DuplicateSampleProviderId(string providerId) : this(providerId, null)
        {
        }

        public DuplicateSampleProviderId(string providerId, Exception innerException) : base(innerException)
        {
            this.ProviderId = providerId;
        }

        public override Enums.MessageCodeType ErrorMessageCode
        {
            get
            {
                return Enums.MessageCodeType.DuplicateSampleProviderId;
            }
        }
    }
}
