using Evsano.API.Entities;
using System;
using System.Collections.Generic;

namespace Evsano.API.SAT
{
    /// <summary>
    /// Interface of the QuestionTypeStyleFacade
    /// </summary>
    public interface IQuestionTypeStyleFacade : IEntityFacade<IQuestionTypeStyle>
    {
        /// <summary>
        /// Create new Question Type Style
        /// </summary>
        /// <param name="_questionType"></param>
        /// <param name="_name"></param>
        /// <returns></returns>
        IQuestionTypeStyle CreateQuestionTypeStyle(IQuestionType _questionType, string _name);

        /// <summary>
        /// Gets Question Type Style by the Style name
        /// </summary>
        /// <param name="_name"></param>
        /// <returns></returns>
        IQuestionTypeStyle GetByName(string _name);

        /// <summary>
        /// Returns base styles, which may span more than one style type.
        /// </summary>
        IEnumerable<IBaseQuestionTypeStyle> GetAllStyles();
    }
}
