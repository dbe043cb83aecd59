using Evsano.API.Entities;
using System.Collections.Generic;

namespace Evsano.API.SAT
{
    /// <summary>
    /// Interface of the QuestionTypeFacade
    /// </summary>
    public interface IQuestionTypeFacade : IEntityFacade<IQuestionType>
    {
        /// <summary>
        /// Creates new question type
        /// </summary>
        /// <param name="_name"></param>
        /// <param name="_group"></param>
        /// <param name="_managerClassName"></param>
        /// <param name="_managerAssemblyName"></param>
        IQuestionType CreateQuestionType(string _name, IQuestionTypeGroup _group, string _managerClassName, string _managerAssemblyName);

        /// <summary>
        /// Gets a question type by using its name.
        /// </summary>
        /// <param name="_name">The name of the question type</param>
        /// <returns>A question type with the same name, null if none</returns>
        IQuestionType GetByName(string _name);

        /// <summary>
        /// Creates new group
        /// </summary>
        IQuestionTypeGroup CreateGroup();

        /// <summary>
        /// Groups share this facade with question types but have their own getter and delete.
        /// </summary>
        IQuestionTypeGroup GetGroupById(int _id);

        /// <summary>
        /// Deletes a group
        /// </summary>
        /// <param name="_group"></param>
        void Delete(IQuestionTypeGroup _group);

        /// <summary>
        /// Returns the quick editor name for a question type, looked up by id.
        /// </summary>
        string GetQuickEditorName(int _questionTypeId);

        /// <summary>
        /// Returns the groups for display, each holding its question types.
        /// </summary>
        IEnumerable<IQuestionTypeGroup> GetAllQuestionTypesForDisplay();
        /// <summary>
        /// GetQuestionTypes returns types without grouping.
        /// </summary>
        IEnumerable<IQuestionType> GetQuestionTypes();
    }
}
