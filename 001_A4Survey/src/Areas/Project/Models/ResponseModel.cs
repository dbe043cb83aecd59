/*
 * View-side copy of one stored response from a ResponseDTO. It holds the question, the matrix
 * value and its format, the mention number, content and open-end text, and the type and collection
 * mode. It also records who changed it and when, the source and call, and the ordering values. The
 * DTO constructor copies each field one to one. The empty constructor leaves everything at default
 * values for model binding to fill.
 */
using Evsano.API.Projects;
using Evsano.API.Projects.DTO;
using System;
using System.ComponentModel.DataAnnotations;
using System.Web;
using Evsano.API.Enums;

namespace A4Survey.Areas.Project.Models
{
    public class ResponseModel
    {
        public ResponseModel()
        {
        }

        public ResponseModel(ResponseDTO response)
        {
            this.Id = response.Id;
            this.Question = response.Question;
            this.Matrix = response.Matrix;
            this.MatrixFormat = response.MatrixFormat;
            this.Mention = response.Mention;
            this.Content = response.Content;
            this.OpenEnd = response.OpenEnd;
            this.Type = response.Type;
            this.ProjectId = response.ProjectId;
            this.CollectMode = response.CollectMode;
            this.ModifiedBy = response.ModifiedBy;
            this.Modified = response.Modified;
            this.Source = response.Source;
            this.CallId = response.CallId;
            this.QuestionOrder = response.QuestionOrder;
            this.ChoiceOrder = response.ChoiceOrder;
            this.QuestionPosition = response.QuestionPosition;
        }

        public string Id { get; set; }
        public string Question { get; set; }
        public long Matrix { get; set; }
        public string MatrixFormat { get; set; }
        public int Mention { get; set; }
        public string Content { get; set; }
        public string OpenEnd { get; set; }
        public int Type { get; set; }
        public int ProjectId { get; set; }
        public int CollectMode { get; set; }
        public int ModifiedBy { get; set; }
        public DateTime Modified { get; set; }
        public string Source { get; set; }
        public int CallId { get; set; }
        public int QuestionOrder { get; set; }
        public int ChoiceOrder { get; set; }
        public int QuestionPosition { get; set; }
    }
}
