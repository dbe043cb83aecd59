/*
 * Publication details for a survey: who published it and when, plus the last modification times of
 * the questionnaire, theme, survey and quota. Every value is nullable.
 */
using System;

namespace Evsano.Data.DTO {
    public class DeployInfoDTO  {

        public DeployInfoDTO() {

        }

        public DateTime? PublishedDate { get; set; }

        public int? PublishedBy { get; set; }

        public string PublishedByName { get; set; }

        public DateTime? QuestionnaireLastModificationDate { get; set; }

        public DateTime? ThemeLastModificationDate { get; set; }

        public DateTime? SurveyLastModificationDate { get; set; }

        public DateTime? QuotaLastModificationDate { get; set; }

    }

}
