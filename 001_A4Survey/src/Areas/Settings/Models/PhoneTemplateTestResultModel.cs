/*
 * Maps a phone template test result between this view model and PhoneTemplateTestResultDTO. The
 * DTO constructor copies values in, and Convert builds a new DTO from the current property values,
 * so edits made on the model travel back through Convert.
 */
using Evsano.API.MultiMode.DTO;

namespace A4Survey.Areas.Settings.Models
{
    /// <summary>
    /// PhoneTemplateTestResultModel
    /// </summary>
    public class PhoneTemplateTestResultModel
    {
        /// <summary>
        /// Id
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// PhoneNumber
        /// </summary>
        public string PhoneNumber { get; set; }

        /// <summary>
        /// SelectedExpression
        /// </summary>
        public string SelectedExpression { get; set; }

        /// <summary>
        /// SelectedAction
        /// </summary>
        public string SelectedAction { get; set; }

        /// <summary>
        /// SelectedCondition
        /// </summary>
        public string SelectedCondition { get; set; }

        /// <summary>
        /// DialNumber
        /// </summary>
        public string DialNumber { get; set; }

        /// <summary>
        /// LineGroup
        /// </summary>
        public string LineGroup { get; set; }

        /// <summary>
        /// Checksum
        /// </summary>
        public int Checksum { get; set; }

        /// <summary>
        /// Leaves every property at its default (null strings, zero Id and Checksum), so an
        /// instance can be created empty and then filled one property at a time.
        /// </summary>
        public PhoneTemplateTestResultModel()
        { }

        /// <summary>
        /// Reads dto directly, so a null dto throws a NullReferenceException on the first
        /// assignment.
        /// </summary>
        public PhoneTemplateTestResultModel(PhoneTemplateTestResultDTO dto)
        {
            Id = dto.Id;
            PhoneNumber = dto.PhoneNumber;
            SelectedExpression = dto.SelectedExpression;
            SelectedAction = dto.SelectedAction;
            SelectedCondition = dto.SelectedCondition;
            DialNumber = dto.DialNumber;
            LineGroup = dto.LineGroup;
            // The checksum is copied exactly as received; nothing here recomputes it.
            Checksum = dto.Checksum;
        }

        /// <summary>
        ///  Convert Model to DTO
        /// </summary>
        /// <returns></returns>
        public PhoneTemplateTestResultDTO Convert()
        {
            // Each call returns a fresh DTO, so changes made to it later do not affect this model.
            return new PhoneTemplateTestResultDTO
            {
                Id = Id,
                PhoneNumber = PhoneNumber,
                SelectedExpression = SelectedExpression,
                SelectedAction = SelectedAction,
                SelectedCondition = SelectedCondition,
                DialNumber = DialNumber,
                LineGroup = LineGroup,
                Checksum = Checksum
            };
        }
    }
}
