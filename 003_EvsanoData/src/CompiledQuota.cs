/*
 * Holds a quota's id, criterion text and variable names, fixed at construction, plus a parsed
 * expression that callers may set or replace later.
 */
using Torrira.SurveyEngine.Parser;

namespace Evsano.Data
{
	public class CompiledQuota
    {
        public int QuotaId { get; private set; }
        public string Criterion { get; private set; }
        public string[] Variables { get; private set; }
        public ParserExpression Expression { get; set; }

        public CompiledQuota(int quotaId, string criterion, string[] variables)
        {
            QuotaId = quotaId;
            Criterion = criterion;
            Variables = variables;
        }
    }
}
