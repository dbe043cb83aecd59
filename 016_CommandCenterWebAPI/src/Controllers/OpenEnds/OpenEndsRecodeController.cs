/*
 * Groups selected respondent mentions by case id into a Hashtable whose keys are CaseId values and
 * whose values are List<int> of mentions, in input order. Example: A/1, B/2, A/3 give A → [1, 3]
 * and B → [2]. Duplicate mentions for a case are kept.
 */
using Evsano.Framework.Security;
using CommandCenter.API.Definition.OpenEnd;
using CommandCenter.WebAPI.Filters;
using DirectoryServer;
using System.Collections;
using System.Collections.Generic;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Description;

namespace CommandCenter.WebAPI.Controllers.OpenEnds
{
    [ApiExplorerSettings(IgnoreApi = true)]
    public class OpenEndsRecodeController : BaseApiController
    {
        private Hashtable GetSelectedRespondentAndMentions(List<RespondentCaseDTO> RespondentAndMentions)
        {
            Dictionary<string, List<int>> dic = new Dictionary<string, List<int>>();
            foreach (RespondentCaseDTO item in RespondentAndMentions)
            {
                if (dic.ContainsKey(item.CaseId))
                    dic[item.CaseId].Add(item.Mention);
                else
                    dic.Add(item.CaseId, new List<int> { item.Mention });
            }

            return new Hashtable(dic);
        }
    }
}
