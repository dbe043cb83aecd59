/*
 * Reads a respondent's id from its CaseId attribute: true only when Attributes exists, holds a
 * non-null CaseId and its value parses as an int; otherwise id is 0.
 */
using Torrira.Business.DataProcessing.Adaptor.DtsRespondentXmlReader;

namespace Torrira.Business.DataProcessing.Extensions
{
    public static class DTSXMLRespondentExtensions
    {
        public static bool TryGetId(this DTSXMLRespondent respondent, out int id)
        {
            id = 0;
            DTSXMLAttribute caseIdAttribute;
            return respondent.Attributes != null
                    && respondent.Attributes.TryGetValue("CaseId", out caseIdAttribute)
                    && caseIdAttribute != null
                    && int.TryParse(caseIdAttribute.Value, out id);
        }
    }
}
