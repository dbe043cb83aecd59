/*
 * Reads and edits questionnaire questions and question categories through the unit of work, and
 * checks a client database for stored responses. Question reads filter by survey and sort by block
 * position, then by question position. Methods returning IQueryable run nothing until the caller
 * enumerates them. Each write saves at once, so the batch methods commit one item at a time, and
 * missing ids are skipped without error.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.Exceptions;
using Evsano.API.Library;
using Evsano.API.SAT;
using Torrira.Diagnostic;
using Torrira.SAT.DAL.Entities;

namespace Evsano.Data.Facades.Questionnaire
{
    public class QuestionFacade : DataContextFacade
    {
        private IUnitOfWork UnitOfWork { get; set; }
        public QuestionFacade(DataContext context, IUnitOfWork unitOfWork)
            : base(context)
        {
            UnitOfWork = unitOfWork;
        }

        public IEnumerable<IQuestion> GetQuestions(int surveyId)
        {
            var query = UnitOfWork.BlockItems.OfType<Question>()
                .Where(q => q.Block.QuestionnaireId == surveyId)
                .OrderBy(q => q.Block.Position)
                .ThenBy(q => q.Position);

            return query.ToArray();
        }
        public IEnumerable<QuestionDTO> GetOpenEndedQuestions(int surveyId)
        {
            // Keeps only questions with at least one variable flagged as open-ended, in the same
            // order as GetQuestions.
            var query = UnitOfWork.BlockItems.OfType<Question>()
                .Where(q => q.Block.QuestionnaireId == surveyId && q.Variables.Any(v => v.HasOpenEnd))
                .OrderBy(q => q.Block.Position)
                .ThenBy(q => q.Position);

            // Projects to DTOs inside the query, and ToArray runs it at once. A missing block id
            // becomes 0, and a missing category gives an empty name and id 0.
            return query
                .Select(q => new QuestionDTO
                {
                    Id = q.Id,
                    BlockId = q.BlockId ?? 0,
                    Block = q.Block.Name,
                    Name = q.Name,
                    Category = q.QuestionCategory != null ? q.QuestionCategory.Name : string.Empty,
                    CategoryId = q.QuestionCategory != null ? q.QuestionCategory.Id : 0,
                    Type = q.Type.Name,
                    TypeId = q.Type.Id // Since the type is defined with an instance and enum value can't be selected on it, we need to select only the ID of the type
                }).ToArray();
        }

        public IQuestion? GetQuestion(int id)
        {
            // SingleOrDefault returns null when no question has the id and throws if more than one
            // does.
            return UnitOfWork.BlockItems.OfType<Question>().SingleOrDefault(q => q.Id == id);
        }

        public IQueryable<QuestionDTO> GetLibraryQuestions(int? ownerId = null)
        {
            // A null ownerId returns library questions from every creator. Text takes the first
            // text row.
            return UnitOfWork.BlockItems.OfType<LibraryQuestion>().Where(q => ownerId == null || q.CreatedBy == ownerId).Select(q => new QuestionDTO
            {
                Id = q.Id,
                Name = q.Name,
                Category = q.QuestionCategory != null ? q.QuestionCategory.Name : string.Empty,
                CategoryId = q.QuestionCategory != null ? q.QuestionCategory.Id : 0,
                Type = q.Type.Name,
                TypeId = q.Type.Id, // Since the type is defined with an instance and enum value can't be selected on it, we need to select only the ID of the type
                Text = q.Texts.FirstOrDefault()!.Text,
            });
        }

        public void UpdateItemsCategory(int[] questionIds, int categoryId)
        {
            // Each id is saved separately, so a failure partway leaves the earlier updates
            // committed.
            foreach (var id in questionIds)
            {
                UpdateItemCategory(id, categoryId);
            }
        }

        public void UpdateItemCategory(int questionId, int categoryId)
        {
            var question = UnitOfWork.BlockItems.OfType<Question>().FirstOrDefault(q => q.Id == questionId);
            var catagory = GetCategoryById(categoryId);
            // If the question or the category is missing, nothing changes and no error is raised.
            // Both the foreign key and the navigation property are set, so they agree before
            // saving.
            if (question != null && catagory != null)
            {
                question.QuestionCategoryId = categoryId;
                question.QuestionCategory = (QuestionCategory)catagory;
                UnitOfWork.SaveChanges();
            }
        }

        public IQuestionCategory? GetCategoryById(int id)
        {
            return UnitOfWork.Categories.OfType<QuestionCategory>().FirstOrDefault(c => c.Id == id);
        }

        public IQueryable<CategoryDTO> GetCategories()
        {
            return UnitOfWork.Categories.OfType<QuestionCategory>().OrderBy(c => c.Name).Select(c => new CategoryDTO
            {
                Id = c.Id,
                Name = c.Name,
            });
        }

        public void CreateCategory(string name)
        {
            // Names must be unique among question categories, and a duplicate throws before
            // anything is added.
            if (UnitOfWork.Categories.OfType<QuestionCategory>().Any(c => c.Name == name))
            {
                throw new ItemAlreadyExistsException();
            }

            UnitOfWork.Categories.Add(new QuestionCategory
            {
                Name = name
            });
            UnitOfWork.SaveChanges();
        }

        public void UpdateCategoryName(int categoryId, string name)
        {
            // The lookup searches all categories, not only question categories, and an unknown id
            // is ignored.
            var item = UnitOfWork.Categories.GetQueryable().FirstOrDefault(f => f.Id == categoryId);
            if (item != null)
            {
                // The duplicate check skips the category itself, so saving it under its current
                // name succeeds.
                if (UnitOfWork.Categories.OfType<QuestionCategory>().Any(c => c.Id != categoryId && c.Name == name))
                {
                    throw new ItemAlreadyExistsException();
                }

                item.Name = name;
                UnitOfWork.SaveChanges();
            }
        }

        public void DeleteCategories(int[] categoryIds)
        {
            foreach (var categoryId in categoryIds)
            {
                DeleteCategory(categoryId);
            }
        }

        public void DeleteCategory(int categoryId)
        {
            // An unknown id is ignored. Each delete is saved at once, so DeleteCategories commits
            // category by category.
            var item = UnitOfWork.Categories.GetQueryable().FirstOrDefault(f => f.Id == categoryId);
            if (item != null)
            {
                UnitOfWork.Categories.Remove(item);
                UnitOfWork.SaveChanges();
            }
        }

        public IEnumerable<IBaseQuestionTypeStyle> GetQuestionTypeStyles()
        {
            return UnitOfWork.QuestionTypeStyles.FindAll();
        }

        public bool QuestionHasResponse(int surveyId, string variableName)
        {
            try
            {
                // Connects to the A4S database of this facade's client and runs the stored
                // procedure with the survey id and variable name.
                using var cn = new System.Data.SqlClient.SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S));
                using var cm = new System.Data.SqlClient.SqlCommand("A4S_sp_CheckIfAnyResponseExistForQuestion", cn);
                cm.CommandType = System.Data.CommandType.StoredProcedure;
                cm.Parameters.AddWithValue("surveyId", surveyId);
                cm.Parameters.AddWithValue("variableName", variableName);
                cn.Open();
                using System.Data.SqlClient.SqlDataReader reader = cm.ExecuteReader();
                // Only the first row is read, and its EXIST column gives the result. If there are
                // no rows, the method falls through to false.
                while (reader.Read())
                {
                    return Convert.ToBoolean(reader["EXIST"]);
                }
            }
            catch (Exception ex)
            {
                // Any failure, such as a connection or procedure error, is logged and reported as
                // false, so false does not always mean no responses exist.
                Logger.Error(ex);
            }

            return false;
        }
    }
}
