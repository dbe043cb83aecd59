/*
 * Turns a JSON object read by JavaScriptSerializer into an IQuestionsRandomization. Each known key
 * is read with a default if it is missing, the object is built through the context's Blocks
 * factory, and the start and end question entities are then looked up by id and attached.
 */
using System;
using System.Collections.Generic;
using System.Web.Script.Serialization;
using Evsano.API.Entities;
using Evsano.API.SAT;
using Evsano.API.Enums;

namespace MelviVio.Web.Controls.Converters
{
    public class QuestionsRandomizationConverter : JavaScriptConverter
    {
        /// <summary>
        /// Supplies the randomization factory and the question lookup that Deserialize relies on.
        /// </summary>
        private IQuestionnaireContext _context;
        public QuestionsRandomizationConverter(IQuestionnaireContext _context)
        {
            this._context = _context;
        }

        public override object  Deserialize(IDictionary<string, object> dictionary, Type type, JavaScriptSerializer serializer)
        {            
            // Defaults for absent keys are ids of 0, the Permutation pattern, no synchronization
            // and no group count.
            int id = 0;            
            int startQuestId = 0;            
            int endQuestId = 0;            
            RandomizationPattern rp = RandomizationPattern.Permutation;            
            int? synchronizeWith = null;            
            int? groupOrRotationCount = null;

            if (dictionary.ContainsKey("Id"))
            {
                id = Convert.ToInt32(dictionary["Id"]);
            }

            if (dictionary.ContainsKey("StartQuestionId"))
            {
                startQuestId = Convert.ToInt32(dictionary["StartQuestionId"]);
            }

            if (dictionary.ContainsKey("EndQuestionId"))
            {
                endQuestId = Convert.ToInt32(dictionary["EndQuestionId"]);
            }

            if (dictionary.ContainsKey("RandomizationPatternType"))
            {
                // The incoming number is cast directly to the enum, so any integer is accepted,
                // even one that matches no named pattern.
                rp = (RandomizationPattern)Convert.ToInt32(dictionary["RandomizationPatternType"]);
            }

            // A blank value is skipped, so an empty string from the client leaves synchronizeWith
            // null instead of reaching Convert.ToInt32.
            if (dictionary.ContainsKey("SynchronizeWithId") && !String.IsNullOrWhiteSpace(dictionary["SynchronizeWithId"].ToString()))
            {
                synchronizeWith = Convert.ToInt32(dictionary["SynchronizeWithId"]);
            }

            if (dictionary.ContainsKey("GroupCount"))
            {
                int val;
                // Parsing is lenient: "3" gives 3, while "0", "-2" or "abc" all give null rather
                // than throwing.
                if (int.TryParse(dictionary["GroupCount"].ToString(), out val) && val > 0)
                {
                    groupOrRotationCount = val;
                }
                else
                {
                    groupOrRotationCount = null;
                }
            }

            IQuestionsRandomization qr = _context.Blocks.QuestionsRandomizationAsSerializable(id, startQuestId, endQuestId, rp, synchronizeWith, groupOrRotationCount);

            // Only positive ids are looked up, so a missing or zero id leaves the question unset.
            if (startQuestId > 0)
            {
                qr.StartQuestion = _context.Questions.GetById(startQuestId);
            }

            if (endQuestId > 0)
            {
                qr.EndQuestion = _context.Questions.GetById(endQuestId);
            }

            return qr;
        }

        public override IDictionary<string, object> Serialize(object obj, JavaScriptSerializer serializer)
        {
            throw new NotImplementedException();
        }

        public override IEnumerable<Type> SupportedTypes
        {
            // Listing IQuestionsRandomization here is what makes the serializer send that type to
            // Deserialize.
            get { return new System.Collections.ObjectModel.ReadOnlyCollection<Type>(new Type[] { typeof(IQuestionsRandomization) }); }
        }
    }
}
