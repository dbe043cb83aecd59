/*
 * Caches per-client lookup tables of question type groups and question types.
 * QuestionnaireMetadataFacade.Get returns a client's QuestionnaireMetadata, creating and loading
 * it on the first request for that client. Load reads both tables through a unit of work and
 * records the id of the group named GridTypes. The getters then answer from these dictionaries
 * without further data access, so Load must run before any of them.
 */
using Evsano.API.SAT;
using System.Collections.Generic;
using Evsano.API.Entities;
using System.Linq;

namespace Evsano.Data.Facades
{
    public class QuestionnaireMetadataFacade
    {
        /// <summary>
        /// Static Method replaced because of access level to make it unit testable.
        /// </summary>
        internal static QuestionnaireMetadataFacade Create()
        {
            return new QuestionnaireMetadataFacade();
        }



        #region META DATA GETTER METHODS 
        private Dictionary<int, QuestionnaireMetadata> clientMetadatas;
        //for thread safe operations.
        private object sync = new object();
        public QuestionnaireMetadataFacade()
        {
            clientMetadatas = new Dictionary<int, QuestionnaireMetadata>();
        }


        public QuestionnaireMetadata Get(int clientId)
        {
            // Checks without the lock first; on a miss it takes the lock and repeats the lookup,
            // so two callers missing together do not both load and Add, which would throw on the
            // duplicate key.
            if (!clientMetadatas.TryGetValue(clientId, out QuestionnaireMetadata metadata))
            {
                lock (sync)
                {
                    if (!clientMetadatas.TryGetValue(clientId, out metadata))
                    {

                        metadata = new QuestionnaireMetadata();
                        metadata.Load(clientId);
                        clientMetadatas.Add(clientId, metadata);

                    }
                }
            }

            return metadata;
        }
        #endregion
    }

    public class QuestionnaireMetadata
    {
        private Dictionary<int, string> questionTypeGroups;
        private int gridTypeGroupId;
        private Dictionary<int, string> questionTypes;
        public QuestionnaireMetadata() { }
        public void Load(int clientId)
        {
			using (IUnitOfWork uow = EFDataManager.Current.GetQuestionnaireDataModel(clientId, 0))
			{
				questionTypeGroups = uow.QuestionTypeGroups.FindAll().ToDictionary<IQuestionTypeGroup, int, string>(key => key.Id
					, value => value.Name);
				// If no group is named GridTypes, FirstOrDefault yields a default pair, so the id
				// becomes 0.
				gridTypeGroupId = questionTypeGroups.FirstOrDefault(keyValPair => keyValPair.Value == "GridTypes").Key;

				questionTypes = uow.QuestionTypes.FindAll().ToDictionary<IQuestionType, int, string>(key => key.Id
				 , value => value.Name);
			}
        }

        public string GetQuestionTypeGroupName(int id)
        {
            // Throws KeyNotFoundException for an id that was not loaded.
            return questionTypeGroups[id];
        }

        public bool IsGridTypeGroup(int id)
        {
            return id == gridTypeGroupId;
        }

        public string GetQuestionTypeName(int id)
        {
            return questionTypes[id];
        }

    }
}
