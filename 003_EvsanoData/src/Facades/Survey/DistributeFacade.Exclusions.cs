/*
 * Lists, adds, edits, imports and removes exclusion items, each holding an email and/or phone for
 * one survey plus ten custom text columns, and manages the custom-field definitions that name
 * those columns. Reads go through the GetExclusions projection, and writes go through UnitOfWork
 * followed by SaveChanges. AddExclusion and UpdateExclusion both run ValidateExclustionListItem
 * first, which strips the phone and rejects duplicates within a survey. ImportExclusions
 * normalizes, dedupes and saves in batches. ModifyExclusionList combines the email-or-phone
 * lookup, custom values read from a URL query and an add or update. Items without a survey are
 * stored with SurveyId 0, and GetExcludedPhones and GetExcludedEmails return them for every
 * survey.
 */
using Evsano.Model.ClientDatabase;
using Evsano.Data.DataGrid;
using Evsano.Utilities;
using System.Linq;
using Evsano.Model;
using Torrira.Diagnostic;
using System;
using Evsano.Framework.Utilities;
using System.Web;
using System.Reflection;
using Evsano.Model.Client;
using Evsano.API.Exceptions;
using System.Collections.Generic;
using Evsano.API.Survey;
using Evsano.API.DTO;

namespace Evsano.Data.Facades.Survey
{
    public partial class DistributeFacade
    {
        #region Exclusion List
        /// <summary>
        /// Builds the paged, sorted grid view of the exclusion list; the optional "active" quick
        /// filter narrows the query before DataTableHelper applies the table parameters, with "Id"
        /// and the flags passed as given.
        /// </summary>
        public DataTableResultDTO<ExclusionListItemDTO> GetExclusions(DataTableParamsDTO tableParams)
        {
            var filter_params_active = tableParams.GetQuickFilterParam<bool?>("active");

            var exclusions = GetExclusions(filter_params_active);
            return DataTableHelper.GetDataTableResult(tableParams, exclusions, false, "Id", true);
        }

        /// <summary>
        /// The exclusion list; a null active flag gives both active and inactive items.
        /// </summary>
        public IQueryable<ExclusionListItemDTO> GetExclusions(bool? active = null)
        {
            // A null active skips the filter, so both states are listed; the result stays an
            // IQueryable, so callers' later Where or FirstOrDefault calls compose into the same
            // query.
            return UnitOfWork.Exclusions.Where(e => active == null || e.Active == active.Value)
                .Select(e => new ExclusionListItemDTO
                {
                    Id = e.Id,
                    Active = e.Active,
                    Email = e.Email,
                    Phone = e.Phone,
                    SurveyId = e.SurveyId,
                    RespondentId = e.RespondentId,
                    Custom1 = e.Custom1,
                    Custom2 = e.Custom2,
                    Custom3 = e.Custom3,
                    Custom4 = e.Custom4,
                    Custom5 = e.Custom5,
                    Custom6 = e.Custom6,
                    Custom7 = e.Custom7,
                    Custom8 = e.Custom8,
                    Custom9 = e.Custom9,
                    Custom10 = e.Custom10,
                    CreatedById = e.CreatedBy,
                    CreatedOn = e.CreationDate,
                    ModifiedById = e.ModifiedBy,
                    ModifiedOn = e.ModificationDate
                });
        }

        /// <summary>
        /// The survey's item with this email, else with this phone (blank values match nothing);
        /// null when neither is listed. Both are compared in the form AddExclusion stores them
        /// (email trimmed and lower case, phone stripped to its digits), as its duplicate check
        /// does.
        /// </summary>
        private ExclusionListItemDTO GetExclusionListByEmailOrPhone(string email, string phone, int surveyId)
        {
            email = email?.Trim().ToLower();
            phone = Validator.StripPhone(phone);
            // Matches only items of exactly this survey; items with SurveyId 0 are not found here.
            var items = GetExclusions().Where(e => e.SurveyId == surveyId);
            return (string.IsNullOrEmpty(email) ? null : items.FirstOrDefault(e => e.Email == email))
                ?? (string.IsNullOrEmpty(phone) ? null : items.FirstOrDefault(e => e.Phone == phone));
        }

        /// <summary>The exclusion list item with this id (as GetExclusions lists it); null when none.</summary>
        public ExclusionListItemDTO GetExclusion(int id)
        {
            return GetExclusions().FirstOrDefault(e => e.Id == id);
        }

        public IEnumerable<ExclusionListItemDTO> GetExclusionsForExport(string search)
        {
            // Matches the search text as a substring of email or phone, and materializes the
            // result so the export works on a fixed array.
            return GetExclusions().Where(e => e.Email.Contains(search) || e.Phone.Contains(search)).ToArray();
        }

        /// <summary>
        /// With enabledOnly true, returns every stored field definition, each flagged Enabled; with
        /// false, returns exactly ten slots for columns 1 to 10, where a column with no stored
        /// definition gets a disabled placeholder.
        /// </summary>
        public IEnumerable<ExclusionListCustomFieldDTO> GetExclusionsCustomFields(bool enabledOnly = true)
        {
            IEnumerable<ExclusionListCustomFieldDTO> fields = UnitOfWork.CustomFields.Select(f => new ExclusionListCustomFieldDTO()
            {
                Enabled = true,
                Id = f.Id,
                Name = f.Name,
                Description = f.Description,
                ColumnNumber = f.ColumnNumber
            });
            if (!enabledOnly)
            {
                var result = new ExclusionListCustomFieldDTO[10];
                for (var i = 0; i < 10; i++)
                {
                    // Slot i holds column i+1, so result[2] describes column 3 and hence Custom3.
                    var columnNumber = i + 1;
                    result[i] = fields.FirstOrDefault(f => f.ColumnNumber == columnNumber);
                    if (result[i] == null)
                        result[i] = new ExclusionListCustomFieldDTO()
                        {
                            Enabled = false,
                            ColumnNumber = columnNumber
                        };
                }

                return result;
            }

            return fields.ToArray();
        }

        public string[] GetExcludedPhones(int surveyId)
        {
            return UnitOfWork.Exclusions.Where(e => e.Active && !string.IsNullOrEmpty(e.Phone) && (e.SurveyId == 0 || e.SurveyId == surveyId)).Select(e => e.Phone).ToArray();
        }
        public string[] GetExcludedEmails(int surveyId)
        {
            return UnitOfWork.Exclusions.Where(e => e.Active && !string.IsNullOrEmpty(e.Email) && (e.SurveyId == 0 || e.SurveyId == surveyId)).Select(e => e.Email).ToArray();
        }

        /// <summary>
        /// Applies each DTO in turn: an Id above zero loads the stored definition; enabled means
        /// create or update it, disabled means delete a stored one, and a disabled DTO with no
        /// stored match is ignored.
        /// </summary>
        public void SaveCustomFields(IEnumerable<ExclusionListCustomFieldDTO> customFields)
        {
            foreach (var customField in customFields)
            {
                CustomField field = null;
                if (customField.Id > 0)
                    field = UnitOfWork.CustomFields
                                .FirstOrDefault(f => f.Id == customField.Id);

                if (customField.Enabled)
                {
                    if (field == null)
                    {
                        field = new CustomField();
                        // The new definition is added here and filled in below; its values reach
                        // the store on the single SaveChanges after the loop.
                        UnitOfWork.CustomFields.Add(field);
                    }
                    field.ColumnNumber = customField.ColumnNumber;
                    field.Name = customField.Name;
                    field.Description = customField.Description;
                }
                else if (field != null)
                    UnitOfWork.CustomFields.Remove(field);
            }

            UnitOfWork.SaveChanges(); ;
        }

        /// <summary>
        /// Changes the caller's DTO by stripping its phone to the stored form, then throws
        /// ItemAlreadyExistsException naming Email or Phone when another item (different Id) of the
        /// same survey already holds that value. A null SurveyId is checked as 0, and an empty
        /// email or phone skips its check.
        /// </summary>
        private void ValidateExclustionListItem(ExclusionListItemDTO exclusion)
        {
            if (!string.IsNullOrEmpty(exclusion.Phone))
            {
                exclusion.Phone = Validator.StripPhone(exclusion.Phone);
            }
            var surveyId = exclusion.SurveyId.GetValueOrDefault();
            if (!string.IsNullOrEmpty(exclusion.Email))
            {
                // The email is compared as it stands on the DTO, without trimming or lower-casing.
                if (UnitOfWork.Exclusions.Any(e => e.Id != exclusion.Id && e.Email == exclusion.Email && e.SurveyId == surveyId))
                    throw new ItemAlreadyExistsException((Type)null, nameof(exclusion.Email));
            }
            if (!string.IsNullOrEmpty(exclusion.Phone))
            {
                if (UnitOfWork.Exclusions.Any(e => e.Id != exclusion.Id && e.Phone == exclusion.Phone && e.SurveyId == surveyId))
                    throw new ItemAlreadyExistsException((Type)null, nameof(exclusion.Phone));
            }
        }

        /// <summary>
        /// Validation runs first, so a duplicate throws before anything is added, and the stored
        /// phone is the stripped one; the returned Id is read after SaveChanges.
        /// </summary>
        public int AddExclusion(ExclusionListItemDTO exclusion, int userId)
        {
            ValidateExclustionListItem(exclusion);

            var exclusionListItem = new Exclusion
            {
                Active = exclusion.Active,
                Email = exclusion.Email?.Trim().ToLower() ?? string.Empty,
                Phone = exclusion.Phone,
                SurveyId = exclusion.SurveyId.GetValueOrDefault(),
                RespondentId = exclusion.RespondentId,
                Custom1 = exclusion.Custom1,
                Custom2 = exclusion.Custom2,
                Custom3 = exclusion.Custom3,
                Custom4 = exclusion.Custom4,
                Custom5 = exclusion.Custom5,
                Custom6 = exclusion.Custom6,
                Custom7 = exclusion.Custom7,
                Custom8 = exclusion.Custom8,
                Custom9 = exclusion.Custom9,
                Custom10 = exclusion.Custom10,
                CreatedBy = userId,
                CreationDate = DateTime.UtcNow,
                ModifiedBy = userId,
                ModificationDate = DateTime.UtcNow
            };

            UnitOfWork.Exclusions.Add(exclusionListItem);
            UnitOfWork.SaveChanges();

            return exclusionListItem.Id;
        }

        /// <summary>
        /// Does nothing when no item has this Id, and validation runs only for a found item. Email
        /// and phone are copied as given (the phone stripped by validation), while RespondentId and
        /// the creation fields keep their stored values.
        /// </summary>
        public void UpdateExclusion(ExclusionListItemDTO exclusion, int userId)
        {
            var item = UnitOfWork.Exclusions.FirstOrDefault(e => e.Id == exclusion.Id);
            if (item != null)
            {
                ValidateExclustionListItem(exclusion);
                item.SurveyId = exclusion.SurveyId.GetValueOrDefault();
                item.Active = exclusion.Active;
                item.Email = exclusion.Email;
                item.Phone = exclusion.Phone;
                item.Custom1 = exclusion.Custom1;
                item.Custom2 = exclusion.Custom2;
                item.Custom3 = exclusion.Custom3;
                item.Custom4 = exclusion.Custom4;
                item.Custom5 = exclusion.Custom5;
                item.Custom6 = exclusion.Custom6;
                item.Custom7 = exclusion.Custom7;
                item.Custom8 = exclusion.Custom8;
                item.Custom9 = exclusion.Custom9;
                item.Custom10 = exclusion.Custom10;
                item.ModifiedBy = userId;
                item.ModificationDate = DateTime.UtcNow;
                UnitOfWork.SaveChanges();
            }
        }
        public void DeleteExclusionListNumberByPhone(string phone, int userId)
        {
            // Takes the first item with exactly this phone in any survey; the phone is compared
            // unchanged, so it must be passed in the stored stripped form to match.
            var item = UnitOfWork.Exclusions.FirstOrDefault(e => e.Phone == phone);
            if (item != null)
            {
                if (!string.IsNullOrEmpty(item.Email))
                {
                    //Set Phone to null if entity has Email and delete otherwise.
                    item.Phone = null;
                }
                else
                {
                    UnitOfWork.Exclusions.Remove(item);
                }
                UnitOfWork.SaveChanges();
            }
        }
        /// <summary>
        /// Removes the item outright; an unknown id is ignored.
        /// </summary>
        public void DeleteExclusion(int id)
        {
            var item = UnitOfWork.Exclusions.FirstOrDefault(e => e.Id == id);
            if (item != null)
            {
                UnitOfWork.Exclusions.Remove(item);
                UnitOfWork.SaveChanges();
            }
        }
        /// <summary>
        /// Flips only Active; the modification user and date keep their stored values.
        /// </summary>
        public void UpdateExclustionState(int id, bool active)
        {
            var item = UnitOfWork.Exclusions.FirstOrDefault(e => e.Id == id);
            if (item != null)
            {
                item.Active = active;
                UnitOfWork.SaveChanges();
            }
        }

        /// <summary>
        /// Normalizes every row and drops exact repeats. It then adds a row only if its valid email
        /// or valid phone is new to that survey in the store, and only if neither value was already
        /// added earlier in this import. Rows with neither a valid email nor a valid phone are
        /// skipped.
        /// </summary>
        public void ImportExclusions(IEnumerable<ExclusionListItemDTO> exclusionList, int userId)
        {
            // This projection is deferred: the normalization runs while the loop below enumerates,
            // and it alters the caller's DTO objects.
            exclusionList = exclusionList.Select(x =>
            {
                x.Phone = Validator.StripPhone(x.Phone);
                x.Email = string.IsNullOrWhiteSpace(x.Email) ? string.Empty : x.Email.Trim().ToLower();
                x.SurveyId = !x.SurveyId.HasValue ? 0 : x.SurveyId;

                return x;
            });

            // Rows equal in phone, email and survey keep only the first; rows that differ in any
            // of them stay and are judged by the checks below.
            exclusionList = exclusionList.GroupBy(x => new { Phone = x.Phone, Email = x.Email, SurveyId = x.SurveyId }).Select(y => y.First());

            List<ExclusionListItemDTO> entities = new List<ExclusionListItemDTO>();

            int index = 0;

            foreach (var exclusion in exclusionList)
            {
                var isValidEmail = Validator.ValidateEmail(exclusion.Email, false);
                var isValidPhone = Validator.ValidatePhone(exclusion.Phone);
                Exclusion existingEmail = null;
                Exclusion existingPhone = null;
                ExclusionListItemDTO emailEntity = null;
                ExclusionListItemDTO phoneEntity = null;

                if (isValidEmail)
                {
                    existingEmail = UnitOfWork.Exclusions.FirstOrDefault(e => e.Email == exclusion.Email && e.SurveyId == exclusion.SurveyId);
                    // entities holds rows added in this run, which may still be unsaved, so the
                    // store query alone would not see them.
                    emailEntity = entities.FirstOrDefault(x => x.Email == exclusion.Email && x.SurveyId == exclusion.SurveyId);
                }
                if (isValidPhone)
                {
                    existingPhone = UnitOfWork.Exclusions.FirstOrDefault(e => e.Phone == exclusion.Phone && e.SurveyId == exclusion.SurveyId);
                    phoneEntity = entities.FirstOrDefault(x => x.Phone == exclusion.Phone && x.SurveyId == exclusion.SurveyId);
                }

                // Example: with the email valid and already stored for the survey and the phone
                // valid and new, the row is added carrying both values; with the email stored and
                // the phone invalid, it is skipped.
                if ((isValidEmail && existingEmail == null) || (isValidPhone && existingPhone == null))
                {

                    if (emailEntity == null && phoneEntity == null)
                    {
                        var item = new Exclusion
                        {
                            Active = exclusion.Active,
                            Email = isValidEmail ? exclusion.Email.Trim().ToLower() : string.Empty,
                            Phone = isValidPhone ? exclusion.Phone : string.Empty,
                            SurveyId = exclusion.SurveyId.GetValueOrDefault(),
                            RespondentId = exclusion.RespondentId,
                            Custom1 = InputSanitizer.SanitizeHttpResponseInput(exclusion.Custom1),
                            Custom2 = InputSanitizer.SanitizeHttpResponseInput(exclusion.Custom2),
                            Custom3 = InputSanitizer.SanitizeHttpResponseInput(exclusion.Custom3),
                            Custom4 = InputSanitizer.SanitizeHttpResponseInput(exclusion.Custom4),
                            Custom5 = InputSanitizer.SanitizeHttpResponseInput(exclusion.Custom5),
                            Custom6 = InputSanitizer.SanitizeHttpResponseInput(exclusion.Custom6),
                            Custom7 = InputSanitizer.SanitizeHttpResponseInput(exclusion.Custom7),
                            Custom8 = InputSanitizer.SanitizeHttpResponseInput(exclusion.Custom8),
                            Custom9 = InputSanitizer.SanitizeHttpResponseInput(exclusion.Custom9),
                            Custom10 = InputSanitizer.SanitizeHttpResponseInput(exclusion.Custom10),
                            CreatedBy = userId,
                            CreationDate = DateTime.UtcNow,
                            ModifiedBy = userId,
                            ModificationDate = DateTime.UtcNow
                        };
                        entities.Add(exclusion);
                        UnitOfWork.Exclusions.Add(item);

                        // index++ tests the count before incrementing, so saves happen after the
                        // 1st, 1001st, 2001st and later added items; the final SaveChanges stores
                        // the remainder.
                        if (index++ % 1000 == 0)
                        {
                            UnitOfWork.SaveChanges();
                        }
                    }
                }
            }
            UnitOfWork.SaveChanges();
        }
        /// <summary>
        /// This method is used to update existing exclusion list 
        /// else create a new exclusion list entity.
        /// </summary>
        public bool ModifyExclusionList(string email, string phone, int surveyId, int respondentId, string url)
        {
            // Looks up this survey's item by email, else by phone. When none exists, it adds one
            // with user id 0; otherwise it reactivates the item, overwrites email and phone with
            // the given values and applies the URL custom values. Any exception, including a
            // duplicate from validation, is logged at Info level and turns into false.
            try
            {
                var exclusion = GetExclusionListByEmailOrPhone(email, phone, surveyId);
                if (exclusion == null)
                {
                    exclusion = new ExclusionListItemDTO()
                    {
                        Email = email,
                        Phone = phone,
                        RespondentId = respondentId,
                        SurveyId = surveyId
                    };
                    SetCustomValuesToExclusion(exclusion, url);
                    AddExclusion(exclusion, 0);
                }
                else
                {
                    // Custom values from the URL replace only the columns whose parameter is
                    // present and non-blank; the other columns keep their stored values.
                    SetCustomValuesToExclusion(exclusion, url);
                    exclusion.Active = true;
                    exclusion.Email = email;
                    exclusion.Phone = phone;
                    UpdateExclusion(exclusion, 0);
                }

                return true;
            }
            catch (Exception ex)
            {
                Torrira.Diagnostic.Logger.Info(ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// Parses url with HttpUtility.ParseQueryString and, for each enabled custom field, copies
        /// the parameter named like the field into Custom{ColumnNumber}, found by reflection
        /// ignoring case. Example: field "Region" in column 3 and url "Region=North" set Custom3 to
        /// "North". Blank values, and column numbers with no such property, are skipped.
        /// </summary>
        void SetCustomValuesToExclusion(ExclusionListItemDTO exclusion, string url)
        {
            var httpQueryStringParams = HttpUtility.ParseQueryString(url);

            var exclusionType = exclusion.GetType();
            foreach (var field in GetExclusionsCustomFields(true))
            {
                var val = httpQueryStringParams.Get(field.Name);
                if (!string.IsNullOrWhiteSpace(val))
                {
                    var prop = exclusionType.GetProperty($"Custom{field.ColumnNumber}", BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Public);
                    if (prop != null)
                        prop.SetValue(exclusion, val);
                }
            }
        }
        #endregion
    }
}
