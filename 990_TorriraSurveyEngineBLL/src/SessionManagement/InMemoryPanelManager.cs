/*
 * Implements IPanelManager in memory around one panelist object and one panel. Only panelist id 1
 * and panel id 1 are recognized; other ids give null, 0, an empty sequence or no effect. Reads
 * return the same Panelist instance that the update, reward and version methods change, so a write
 * is visible to every later read. The attribute definitions Age (id 1, Int) and University (id 2,
 * Select with one item) are the same through GetPanelAttributeByName, GetAllAttributesForCache and
 * GetAttributeDefinitionItems.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evsano.API.Panel;
using Evsano.API.SurveyEngine;
using Evsano.Data;
using Evsano.Model.Panel;
using Torrira.SurveyEngine.DAL.Panel;

namespace Torrira.SurveyEngine.BLL.SessionManagement
{
    public class InMemoryPanelManager : IPanelManager
    {
        /// <summary>
        /// Shared mutable panelist; GetPanelist, UpdatePanelist, GivePanelistReward, the version
        /// methods and UpdatePanelistProperty all work on this one instance.
        /// </summary>
        Panelist inMemoryPanelist;
        public InMemoryPanelManager()
        {
            // Seeds panelist 1 as Pending with two attribute rows linked to definitions 1 and 2,
            // whose values are not assigned here, so the first merge for them always writes a
            // value.
            inMemoryPanelist = new Panelist
            {
                Id = 1,
                FirstName = "FirstName",
                LastName = "LastName",
                Status = PanelistStatus.Pending,
                Email = "Email",
                Gender = Gender.Female,
                PanelistAttributes = new List<PanelistAttribute>
                {
                    new PanelistAttribute { AttributeDefinitionId = 1 },
                    new PanelistAttribute { AttributeDefinitionId = 2 }

                }
            };
        }

        public Panelist InMemoryPanelist { get { return inMemoryPanelist; } }

        /// <summary>
        /// Builds a new PanelDTO on each call; the explicit IPanelManager.GetPanel below returns a
        /// PanelData with the same id and name.
        /// </summary>
        public PanelDTO GetPanel(int panelId)
        {
            if (panelId == 1)
            {
                return new PanelDTO() { Id = 1, Name = "TestPanel" };
            }
            return null;
        }

        public bool IsPanelistProperty(string name)
        {
            return name == "FirstName" ||
                name == "LastName" ||
                name == "Email" ||
                name == "UserName" ||
                name == "Password" ||
                name == "Gender" ||
                name == "DateOfBirth" ||
                name == "Language";
        }

        /// <summary>
        /// Only the language field is checked, case-insensitively: "FR" passes, "de" fails, and any
        /// other field name accepts any value.
        /// </summary>
        public bool IsPanelistValidTypedValue(string dataName, string value)
        {
            if (dataName.ToLowerInvariant() == "language")
            {
                if (value.ToLowerInvariant() != "en" && value.ToLowerInvariant() != "fr")
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Names match exactly and case-sensitively, so "age" returns null.
        /// </summary>
        public AttributeDefinition GetPanelAttributeByName(int panelId, string attributeName)
        {
            if (attributeName == "Age")
            {
                return new AttributeDefinition
                {
                    Id = 1,
                    PanelId = panelId,
                    Name = attributeName,
                    Type = AttributeType.Int,
                };
            }
            else if (attributeName == "University")
            {
                return new AttributeDefinition
                {
                    Id = 2,
                    PanelId = panelId,
                    Name = attributeName,
                    Type = AttributeType.Select,
                    AttributeDefinitionItems = new List<AttributeDefinitionItem>
                    {
                        new AttributeDefinitionItem{ Value="McGill" }
                    }
                };
            }

            return null;
        }

        public Panelist GetPanelist(int panelistId)
        {
            if (panelistId == 1)
            {
                return inMemoryPanelist;
            }
            return null;
        }

        /// <summary>
        /// Shared by IncrementPanelistVersion and CreatePanelistVersion; the post-increment tests
        /// the old value, so only the first call for panelist 1, through either method, adds a
        /// version and later calls just raise the counter.
        /// </summary>
        int versionCount = 1;
        public Panelist IncrementPanelistVersion(int panelId, int panelistId)
        {
            if (panelistId == 1)
            {
                if (versionCount++ == 1)
                {
                    inMemoryPanelist.Versions.Add(new PanelistVersion());
                }
            }

            // Returns the panelist even when no version was added, and null for any id other than
            // 1.
            return GetPanelist(panelistId);
        }

        /// <summary>
        /// Copies first and last name, email, phone, user name, gender and birth date onto the
        /// shared panelist, then merges attribute values keyed by definition id.
        /// </summary>
        public Panelist UpdatePanelist(int panelId, int panelistId, bool isActive, string firstName, string lastName, string userName,
            string password, string email, string phone, Gender gender, DateTime? dateOfBirth, string language, List<int> groups, Dictionary<int, string> newAttributeValues)
        {
            if (panelistId == 1)
            {
                inMemoryPanelist.FirstName = firstName;
                inMemoryPanelist.LastName = lastName;
                inMemoryPanelist.Email = email;
                inMemoryPanelist.Phone = phone;
                inMemoryPanelist.UserName = userName;
                inMemoryPanelist.Gender = gender;
                inMemoryPanelist.DateOfBirth = dateOfBirth;
                CreateOrUpdatePanelistAttribute(inMemoryPanelist, newAttributeValues);
            }

            return panelistId == 1 ? inMemoryPanelist : null;
        }

        /// <summary>
        /// A missing attribute row is created and linked to the panelist; an existing value is
        /// replaced only when null or different ignoring case. Example: stored "McGill" with new
        /// "mcgill" keeps "McGill", while new "Other" replaces it.
        /// </summary>
        private void CreateOrUpdatePanelistAttribute(Panelist panelist, Dictionary<int, string> newAttributeValues)
        {
            foreach (var attributeId in newAttributeValues.Keys)
            {
                var attribute = panelist.PanelistAttributes.FirstOrDefault(o => o.AttributeDefinitionId == attributeId);
                if (attribute == null)
                {
                    attribute = new PanelistAttribute
                    {
                        Panelist = panelist,
                        AttributeDefinitionId = attributeId
                    };
                    panelist.PanelistAttributes.Add(attribute);
                }

                if (attribute.Value == null || !attribute.Value.Equals(newAttributeValues[attributeId], StringComparison.InvariantCultureIgnoreCase))
                {
                    attribute.Value = newAttributeValues[attributeId];
                }
            }
        }

        public void GivePanelistReward(int panelistId, int userId, int points, PointsSource source, int sourceId, PointsOperation operation, string message)
        {
            if (panelistId == 1)
            {
                // Adds points as given, so a negative amount lowers the balance.
                inMemoryPanelist.Points += points;
            }
        }

        IPanel IPanelManager.GetPanel(int panelId)
        {
            if (panelId == 1)
            {
                return new PanelData() { Id = 1, Name = "TestPanel" };
            }
            return null;
        }

        public int GetPanelistPanelId(int panelistId)
        {
            // 0 is returned for any panelist other than 1.
            return panelistId == 1 ? 1 : 0;
        }

        /// <summary>
        /// An iterator: nothing is built until enumerated, and a panel other than 1 yields an empty
        /// sequence rather than null.
        /// </summary>
        public IEnumerable<PanelistAttributeDefinitionData> GetAllAttributesForCache(int panelId)
        {
            if (panelId == 1)
            {
                yield return new PanelistAttributeDefinitionData(1, "Age", (byte)AttributeType.Int, false, false);
                yield return new PanelistAttributeDefinitionData(2, "University", (byte)AttributeType.Select, false, false);
            }
        }

        public List<PanelistAttributeDefinitionItemData> GetAttributeDefinitionItems(int attributeDefinitionId)
        {
            if (attributeDefinitionId == 2)
            {
                return new List<PanelistAttributeDefinitionItemData> {
                    new PanelistAttributeDefinitionItemData(1, "McGill"),
                };
            }

            // Unknown definitions get an empty list, not null, so callers can enumerate directly.
            return new List<PanelistAttributeDefinitionItemData>();
        }

        public void CreatePanelistVersion(int panelistId, PanelistVersionChange change, int userId)
        {
            if (panelistId == 1)
            {
                if (versionCount++ == 1)
                {
                    inMemoryPanelist.Versions.Add(new PanelistVersion());
                }
            }
        }

        public void UpdatePanelistProperty(int panelistId, string propertyName, object value)
        {
            // Resolves a public property by exact, case-sensitive name through reflection;
            // SetValue then needs a value assignable to that property's type, otherwise it throws.
            var propertyInfo = typeof(Panelist).GetProperty(propertyName);
            if (panelistId == 1)
            {
                propertyInfo.SetValue(inMemoryPanelist, value);
            }
        }
    }
}
