/*
 * Reduces a question to its id and name, and treats a missing question as id 0 with an empty name.
 */
using Evsano.API.Entities;

namespace A4Survey.Areas.Survey.Models
{
    public class QuestionModel
    {
        public QuestionModel() { }
        public QuestionModel(IQuestion question)
        {
            if (question != null)
            {
                Id = question.Id;
                Name = question.Name;
            }
            else
            {
                Id = 0;
                Name = string.Empty;
            }
        }

        public int? Id { get; set; }
        public string Name { get; set; }

        public bool IsValid
        {
            get
            {
                // Null and non-positive ids are invalid, so the id 0 set for a null question
                // reports false.
                return Id != null && Id.Value > 0;
            }
        }
    }
}
