/*
 * Defines the two models for moving a survey in and out. ImportModel carries the chosen import
 * options and four upload slots, plus, once an import has run, one result per file kind and the
 * elapsed time. ExportModel carries the options for the questionnaire, translation and
 * look-and-feel parts to export. Both inherit the survey identity and languages from
 * BaseImportExportModel.
 */
using Resources;
using System;
using System.ComponentModel.DataAnnotations;
using System.Web;
using Torrira.SAT.BLL.DataServices;

namespace A4Survey.Areas.Survey.Models.ImportExport
{
    #region Import

    public class ImportModel : BaseImportExportModel
    {
        public ImportModel()
        {
        }

        #region Import options

        public ImportQuestionnaireOptions QuestionnaireOptions { get; set; }

        public HttpPostedFileBase QuestionnaireFile { get; set; }
        public HttpPostedFileBase TranslationFile { get; set; }
        public HttpPostedFileBase LookAndFeelFile { get; set; }
        public HttpPostedFileBase QuestionnaireJsonFile { get; set; }

        #endregion Import options

        #region Results
        /// <summary>
        /// The results pair with the uploads above: questionnaire, translation, look-and-feel theme
        /// and questionnaire JSON.
        /// </summary>
        public QuestionnaireResult QuestionnaireResult { get; set; }
        public TranslationResult TranslationResult { get; set; }
        public ThemeDataServiceResult LookAndFeelResult { get; set; }
        public QuestionnaireJsonResult QuestionnaireJsonResult { get; set; }
        public TimeSpan ElapsedTime { get; set; }
        #endregion
    }

    #endregion Import

    #region Export

    /// <summary>
    /// Unlike ImportModel, ExportModel has no file or result properties, only one options object
    /// per exportable part.
    /// </summary>
    public class ExportModel : BaseImportExportModel
    {
        public ExportModel()
        {
        }

        public ExportQuestionnaireOptions QuestionnaireOptions { get; set; }

        public ExportTranslationOptions TranslationOptions { get; set; }

        public ExportLookAndFeelOptions LookAndFeelOptions { get; set; }
    }

    #endregion Export
}
