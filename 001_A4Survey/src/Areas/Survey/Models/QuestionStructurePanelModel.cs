/*
 * Lists the questions a question refers to, merging repeats. The constructor walks the question's
 * indexed references and keeps one QuestionReferenceModel per pair of referent question id and
 * reference object type. It counts how often each pair occurs and flags whether any pair occurred
 * more than once.
 */
using A4Survey.StateManagement;
using Evsano.API;
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.SAT;
using Evsano.Model.SAT.Enums;
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace A4Survey.Areas.Survey.Models
{
    public class QuestionStructurePanelModel
    {
        #region properties
        public List<QuestionReferenceModel> References { get; set; }

        public bool AsReferenceDuplicates { get; set; }
        #endregion

        #region constructor

        public QuestionStructurePanelModel(IQuestion question)
        {
            References = new List<QuestionReferenceModel>();

            // Build references (removing duplicates)
            foreach (var reference in question.IndexedQuestionReferences)
            {
                // The stored enum is cast back to int to compare with the raw value. Example:
                // three references to the same question with the same object type give one entry
                // with Count 3 and set AsReferenceDuplicates.
                if (References.Where(r => r.ReferentQuestionId == reference.ReferentQuestionId && (int)r.ReferenceObjectType == reference.ReferenceObjectType).FirstOrDefault() is QuestionReferenceModel qrm)
                {
                    qrm.Count++;
                    AsReferenceDuplicates = true;
                }
                else
                {
                    References.Add(new QuestionReferenceModel(reference));
                }
            }
        }

        #endregion
    }

    public class QuestionReferenceModel
    {
        #region properties
        public int ReferentQuestionId { get; set; }

        public string ReferentQuestionName { get; set; }

        public ReferenceObjectType ReferenceObjectType { get; set; }

        public int Count { get; set; }
        #endregion

        #region constructor

        public QuestionReferenceModel(IIndexedQuestionReference reference)
        {
            // Each new entry fetches the context for the reference's own questionnaire in order to
            // resolve the referent's name.
            IQuestionnaireContext questionnaireContext = Torrira.SAT.BLL.ContextProvider.GetQuestionnaireContext(Context.Current.Session.ClientId, reference.QuestionnaireId, Context.Current.Session.User.Id, false);
            this.ReferentQuestionId = reference.ReferentQuestionId;
            this.ReferentQuestionName = questionnaireContext.Questions.GetName(reference.ReferentQuestionId);
            this.ReferenceObjectType = (ReferenceObjectType)reference.ReferenceObjectType;
            this.Count = 1;
        }

        #endregion
    }
}
