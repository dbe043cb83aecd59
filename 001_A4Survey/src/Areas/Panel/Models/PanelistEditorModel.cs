/*
 * Backs the panelist edit page, which shows either the live panelist or a stored version of it.
 * The editor keeps both models. Current returns the version when one is loaded, which also makes
 * IsReadOnly true, and the live model stays behind for comparison. The two ChangedClass methods
 * compare the models and return the class name "modified" for fields that differ, and LoadVersions
 * builds the version dropdown. PanelistVersionDatasModel turns a version snapshot into a
 * PanelistModel and normalizes its time zone, language label and attributes.
 */
using Evsano.API.Panel;
using Evsano.Data;
using Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Web.Mvc;
using TypesResources = Resources.Types;

namespace A4Survey.Areas.Panel.Models
{
    public class PanelistEditorModel
    {
        /// <summary>
        /// Live panelist data; the setter of Current writes here even while a version is loaded,
        /// and reads then still return the version.
        /// </summary>
        private PanelistModel panelistCurrent;
        /// <summary>
        /// Historical snapshot; when it is non-null, Current returns it and IsReadOnly is true.
        /// </summary>
        private PanelistModel panelistVersion;

        private IEnumerable<SelectListItem> selectItemVersions;

        public PanelRequiredFields RequiredFields { get; set; }

        public PanelistEditorModel()
        {
        }

        /// <summary>
        /// Editor for a new panelist: builds an empty panelist from the attribute definitions and
        /// required fields, marked active, with no version and no version list.
        /// </summary>
        public PanelistEditorModel(PanelPropertiesDTO panel, bool setObfuscationOnPersonalInformation, PanelAttributeDTO[] AttributeDefinitions)
        {
            RequiredFields = (PanelRequiredFields)panel.RequiredFields;
            panelistCurrent = new PanelistModel(AttributeDefinitions, RequiredFields);
            //Set the panelist as active by default
            panelistCurrent.IsActive = true;
            Current.SetObfuscationOnPersonalInformation(setObfuscationOnPersonalInformation);
        }

        public PanelistEditorModel(PanelistDTO panelist, PanelistVersionDatasDTO panelistVersionData, List<PanelistVersionDTO> panelistVersion, PanelAttributeDTO[] attributes, IEnumerable<PanelistAttributeDTO> panelistAttribute, TimeZoneInfo timeZone, bool setObfuscationOnPersonalInformation, int requiredFields, IEnumerable<PanelGroupDTO> panelGroup)
        {
            RequiredFields = (PanelRequiredFields)requiredFields;
            panelistCurrent = new PanelistModel(panelist, attributes, panelistAttribute, RequiredFields, panelGroup);

            if (panelistVersionData != null)
            {
                this.panelistVersion = new PanelistVersionDatasModel(panelist.Id, panelistVersionData, attributes);
            }

            LoadVersions(panelistVersion, timeZone);
            Current.SetObfuscationOnPersonalInformation(setObfuscationOnPersonalInformation);
        }

        public PanelistModel Current
        {
            get { return panelistVersion == null ? panelistCurrent : panelistVersion; }
            set { this.panelistCurrent = value; }
        }

        public bool IsReadOnly
        {
            get { return panelistVersion != null; }
        }

        public IEnumerable<SelectListItem> VersionsSelectItems
        {
            get
            {
                if (selectItemVersions == null)
                {
                    selectItemVersions = Enumerable.Empty<SelectListItem>();
                }

                return selectItemVersions;
            }
        }

        /// <summary>
        /// The first entry is "current version" with value "0", followed by the versions newest
        /// first; versions 5 (older) and 9 (newer) list as current, 9, 5, each valued by its id.
        /// </summary>
        public void LoadVersions(List<PanelistVersionDTO> panelistVersion, TimeZoneInfo timeZoneInfo)
        {
            List<SelectListItem> tmpVersionItems = new List<SelectListItem>();
            tmpVersionItems.Add(new SelectListItem { Text = Labels.CurrentVersion, Value = "0" });
            tmpVersionItems.AddRange(panelistVersion.OrderByDescending(v => v.CreatedOn).Select(v => new SelectListItem { Text = GetPanelistVersionText(v, timeZoneInfo), Value = v.Id.ToString() }));
            selectItemVersions = tmpVersionItems;
        }

        private string GetPanelistVersionText(PanelistVersionDTO version, TimeZoneInfo timeZone)
        {
            // The label is the translated status plus the creation time, converted from UTC to the
            // given zone and shown as a short date.
            return string.Format("{0} {1}", Resources.TypeTranslator.TranslateEnum(version.Status), TimeZoneInfo.ConvertTimeFromUtc(version.CreatedOn, timeZone).ToShortDateString());
        }

        /// <summary>
        /// propertyName must name a public PanelistModel property, or GetProperty returns null. A
        /// change can show only when a version is loaded and the live value is non-null: byte
        /// arrays compare element by element, strings compare against the version value with null
        /// read as empty, and other values compare by Equals, where a null version value counts as
        /// a change.
        /// </summary>
        public string GetPropertyChangedClass(string propertyName)
        {
            if (panelistVersion != null)
            {
                PropertyInfo propertyInfo = typeof(PanelistModel).GetProperty(propertyName);
                object controllerPropValue = propertyInfo.GetValue(panelistCurrent);
                object studyPropValue = propertyInfo.GetValue(panelistVersion);

                if (controllerPropValue != null)
                {
                    if (controllerPropValue is byte[] val1 && studyPropValue is byte[] val2)
                    {
                        if (!val1.SequenceEqual(val2))
                        {
                            return "modified";
                        }
                    }
                    else if (controllerPropValue is string val)
                    {
                        if (!string.Equals(val, studyPropValue ?? string.Empty))
                        {
                            return "modified";
                        }
                    }
                    else
                    {
                        if (studyPropValue == null || !controllerPropValue.Equals(studyPropValue))
                        {
                            return "modified";
                        }
                    }
                }
            }

            return string.Empty;
        }

        public string GetAttributeChangedClass(int attributeDefinitionId)
        {
            if (this.panelistVersion != null)
            {
                // Attributes are matched by definition id. A missing live attribute never marks a
                // change, a missing version attribute always does, and null values count as empty,
                // so null and "" compare equal.
                PanelistAttributeModel controllerAtt = panelistCurrent.Attributes.FirstOrDefault(attr => attr.AttributeDefinitionId == attributeDefinitionId);
                PanelistAttributeModel panelistAtt = panelistVersion.Attributes.FirstOrDefault(attr => attr.AttributeDefinitionId == attributeDefinitionId);
                if (controllerAtt != null)
                {
                    if (panelistAtt == null || !string.Equals(controllerAtt.Value ?? string.Empty, panelistAtt.Value ?? string.Empty))
                    {
                        return "modified";
                    }
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Current already resolves to the version when one is loaded, so in that case both calls
        /// reach the version model.
        /// </summary>
        public void SetObfuscationOnPersonalInformation(bool hidePersonalInformation)
        {
            if (this.Current != null)
            {
                this.Current.SetObfuscationOnPersonalInformation(hidePersonalInformation);
            }
            if (this.panelistVersion != null)
            {
                this.panelistVersion.SetObfuscationOnPersonalInformation(hidePersonalInformation);
            }
        }
    }

    /// <summary>
    /// Copies a version snapshot's fields into the base PanelistModel so it can be displayed in
    /// place of the live panelist.
    /// </summary>
    public class PanelistVersionDatasModel : PanelistModel
    {
        public PanelistVersionDatasModel(int panelistID, PanelistVersionDatasDTO panelistData, PanelAttributeDTO[] attributes) : base()
        {
            Id = panelistID;
            Version = panelistData.Version;
            IsAnonymized = panelistData.IsAnonymized;
            Username = panelistData.UserName;
            Password = panelistData.Password;
            PasswordHash = panelistData.PasswordHash;
            Gender = panelistData.Gender;
            IsActive = panelistData.IsActive;
            FirstName = panelistData.FirstName;
            LastName = panelistData.LastName;
            Email = panelistData.Email;
            Phone = panelistData.Phone;
            Language = panelistData.Language;
            TimeZone = panelistData.TimeZone;

            if (!string.IsNullOrEmpty(TimeZone))
            {
                string timeZoneId = string.Empty;
                // A numeric stored zone is a legacy index. A positive one is looked up in
                // TimeZoneMapping, so "12" becomes the mapped id when key 12 exists; non-numeric
                // ids, zero, negative and unmapped indexes are kept as stored.
                if (int.TryParse(TimeZone, out int timeZoneIndex)) // Legacy
                {
                    if (timeZoneIndex > 0)
                    {
                        TimeZoneInfoHelper.TimeZoneMapping.TryGetValue(timeZoneIndex, out timeZoneId);
                    }
                }

                if (!string.IsNullOrEmpty(timeZoneId))
                {
                    TimeZone = timeZoneId;
                }

                // The display text comes from the system zone with exactly this id, or is null
                // when none matches.
                TimeZoneDisplayText = TimeZoneInfo.GetSystemTimeZones().FirstOrDefault(x => x.Id == TimeZone)?.DisplayName;
            }
            else
            {
                TimeZone = null; 
            }

            if (!string.IsNullOrEmpty(Language))
            {
                LanguageDisplayText = A4Survey.Helpers.LanguageHelpers.GetLanguageLabel(Language);
            }

            DateOfBirth = panelistData.DateOfBirth;
            GroupsJson = panelistData.Groups;
            GroupsNames = panelistData.Groups;
            // Each panel attribute definition gets one entry. It is paired with the snapshot
            // attribute of the same name under a case-sensitive comparison, or with null when the
            // snapshot lacks that attribute.
            Attributes = attributes.Select(attr => new PanelistAttributeModel(attr, panelistData.Attributes.FirstOrDefault(att => att.Name.Equals(attr.Name, StringComparison.InvariantCulture)))).ToList();
        }

        public override string GroupsJson { get; set; }
    }
}
