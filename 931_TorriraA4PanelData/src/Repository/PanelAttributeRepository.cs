/*
 * Reads and edits panel attribute definitions through one PanelContext per repository instance,
 * and hands them to callers as DTOs. Queries filter by panel id and can add fixed system
 * attributes, plus tracing attributes when a client feature setting is on; both sets are built in
 * memory and never saved. Creating, updating or deleting an attribute adds a change-log row to the
 * same context before saving. Create saves once before writing its log, so the log reads the
 * attribute's id after that save. Picklist items come from one delimited string: they overwrite
 * existing items in Position order, then extras are added or trailing items removed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evsano.API.DTO.Panel;
using Evsano.API.DTO;
using Evsano.Data.DataGrid;
using Evsano.API.Enums.Security;
using Evsano.API.Exceptions;
using Evsano.API.Panel;
using Evsano.Data;
using Evsano.Model.ClientDatabase;
using Torrira.A4Panel.Core.Entities;
using Torrira.A4Panel.Core.Interfaces;

namespace Torrira.A4Panel.Data.Repository
{
    public class PanelAttributeRepository : IPanelAttributeRepository
    {
        /// <summary>
        /// Stamped as CreatedBy and ModifiedBy on attributes this instance writes; the change log
        /// copies ModifiedBy from the attribute.
        /// </summary>
        private int userId;
        private string connectionString;
        /// <summary>
        /// Every method shares this context, so added or removed entities stay pending until a
        /// method calls SaveChanges.
        /// </summary>
        private PanelContext context;

        /// <summary>
        /// Ids come from the SystemPanelAttribute enum; these definitions have no PanelId and are
        /// only merged into results, never stored.
        /// </summary>
        private readonly IReadOnlyCollection<AttributeDefinition> systemPanelAttributes = new List<AttributeDefinition>
        {
            new AttributeDefinition {Id = (int) SystemPanelAttribute.Username, Name = "Username", Type = (byte) AttributeType.Text},
            new AttributeDefinition {Id = (int) SystemPanelAttribute.Firstname , Name = "FirstName" , Type = (byte) AttributeType.Text},
            new AttributeDefinition {Id = (int) SystemPanelAttribute.Lastname, Name = "Lastname", Type = (byte) AttributeType.Text},
            new AttributeDefinition {Id = (int) SystemPanelAttribute.Email, Name = "Email", Type = (byte) AttributeType.Text},
            new AttributeDefinition {Id = (int) SystemPanelAttribute.Phone, Name = "Phone", Type = (byte) AttributeType.Numeric},
            new AttributeDefinition {Id = (int) SystemPanelAttribute.Gender, Name = "Gender", Type = (byte) AttributeType.Boolean},
            new AttributeDefinition {Id = (int) SystemPanelAttribute.DateOfBirth, Name = "DateOfBirth", Type = (byte) AttributeType.Date},
            new AttributeDefinition {Id = (int) SystemPanelAttribute.Anonymized, Name = "Anonymized", Type = (byte) AttributeType.Boolean},
            new AttributeDefinition {Id = (int) SystemPanelAttribute.Active, Name = "Active", Type = (byte) AttributeType.Boolean},
            new AttributeDefinition {Id = (int) SystemPanelAttribute.Points, Name = "Points", Type = (byte) AttributeType.Numeric},
            new AttributeDefinition {Id = (int) SystemPanelAttribute.Language, Name = "Language", Type = (byte) AttributeType.Picklist},
            new AttributeDefinition {Id = (int) SystemPanelAttribute.TimeZone, Name = "TimeZone", Type = (byte) AttributeType.Picklist}
        };

        /// <summary>
        /// Merged in only when system attributes are requested and the traceability feature setting
        /// is on.
        /// </summary>
        private readonly IReadOnlyCollection<AttributeDefinition> tracingPanelAttributes = new List<AttributeDefinition>
        {
            new AttributeDefinition {Id = (int) TracingPanelAttribute.CreatedOn, Name = nameof(TracingPanelAttribute.CreatedOn), Type = (byte) AttributeType.Date},
            new AttributeDefinition {Id = (int) TracingPanelAttribute.ConfirmedOn, Name = nameof(TracingPanelAttribute.ConfirmedOn), Type = (byte) AttributeType.Date}
        };

        public PanelAttributeRepository(string connectionString, int userId)
        {
            context = new PanelContext(connectionString);
            this.connectionString = connectionString;
            this.userId = userId;
        }

        /// <summary>
        /// Returns null when no attribute has this id, because ToDTO maps null to null.
        /// </summary>
        public PanelAttributeDTO GetAttribute(int id)
        {
            var attribute = this.GetAttributeEntity(id);
            return ToDTO(attribute);
        }

        /// <summary>
        /// Matches on id alone, whatever panel the attribute belongs to.
        /// </summary>
        private AttributeDefinition GetAttributeEntity(int id) => context.AttributeDefinitions.Where(md => md.Id == id).FirstOrDefault();

        /// <summary>
        /// A null panelId returns attributes of every panel.
        /// </summary>
        public PanelAttributeDTO[] GetPanelAttributes(int? panelId = null, bool includeSystemAttributes = false)
        {
            // Loaded into an array first, so the Union calls below run in memory over the loaded
            // entities.
            var attributes = this.GetQuerybalePanelAttributes(panelId).ToArray();

            if (includeSystemAttributes)
            {
                attributes = attributes.Union(systemPanelAttributes).ToArray();

                // Reads the current client's setting, and treats it as off when it is absent.
                if (DataContext.Get(DataContext.Current.ClientId).Configuration.GetClientSetting(FeatureToggleKey.EnablePanelistTraceability.ToString(), false))
                {
                    attributes = attributes.Union(tracingPanelAttributes).ToArray();
                }              
            }                

            return attributes.Select(ToDTO).ToArray();
        }

        public DataTableResultDTO GetPanelAttributes(int panelId, DataTableParamsDTO tableParams, bool includeSystemAttributes = false)
        {
            // The page of the grid, searched and sorted in memory over the attributes listed above.
            var attributes = GetPanelAttributes(panelId, includeSystemAttributes).AsQueryable();
            return DataTableHelper.GetDataTableResult(tableParams, attributes, false, nameof(PanelAttributeDTO.Id), true);
        }

        /// <summary>
        /// Offsets by item count, not page number: pageStart 20 with pageLength 10 returns the 21st
        /// to 30th attributes in id order. The first ToArray loads the page so that ToDTO runs on
        /// loaded entities, not inside the query.
        /// </summary>
        public PanelAttributeDTO[] GetPanelAttributes(int pageStart, int pageLength, int? panelId = null)
        {
            return GetQuerybalePanelAttributes(panelId)
                .OrderBy((attribute) => attribute.Id)
                .Skip(pageStart)
                .Take(pageLength)
                .ToArray()
                .Select(x =>
                {
                    return ToDTO(x);
                })
                .ToArray();
        }

        /// <summary>
        /// Returns the first stored attribute whose name matches ignoring case, or null; system and
        /// tracing attributes are not searched.
        /// </summary>
        public PanelAttributeDTO GetAttributeByName(int panelId, string attributeName)
        {
            var attribute = GetQuerybalePanelAttributes(panelId).FirstOrDefault(x => x.Name.Equals(attributeName, StringComparison.OrdinalIgnoreCase));
            return ToDTO(attribute);
        }

        /// <summary>
        /// A currentAttributeId of 0 checks every attribute of the panel, as for a new name. Any
        /// other id is left out of the check, so renaming attribute 7 to its own current name
        /// passes.
        /// </summary>
        public void ValidateAttributeNameUnicity(int panelId, string name, int currentAttributeId = 0)
        {
            int count = context.AttributeDefinitions.Where(md =>
                md.PanelId == panelId &&
                (currentAttributeId == 0 || md.Id != currentAttributeId) &&
                md.Name.Equals(name)
            ).Count();

            if (count > 0)
            {
                // Thrown for any other attribute in the same panel that has this name; names in
                // other panels are not checked.
                throw new ItemAlreadyExistsException(typeof(AttributeDefinition), name);
            }
        }

        /// <summary>
        /// Does nothing when the attribute is missing or belongs to another panel, so callers get
        /// no signal that nothing changed.
        /// </summary>
        public void UpdateAttribute(int panelId, int attributeId, string name, AttributeType type, bool allowMerge,
            bool isAnonymizable, bool isRequired, bool enableAutoUpdate, string picklistItems)
        {
            var attribute = this.GetAttributeEntity(attributeId);
            if (attribute == null || attribute.PanelId != panelId)
            {
                return;
            }

            attribute.Name = name;
            attribute.Type = (byte)type;
            attribute.ImportMergeAllowed = allowMerge;
            attribute.IsRequired = isRequired;
            attribute.EnableAutoUpdate = enableAutoUpdate;
            attribute.ModifiedBy = this.userId;
            attribute.ModifiedOn = DateTime.UtcNow;
            attribute.IsAnonymizable = isAnonymizable;

            // Items are rewritten only when the new type is Picklist; changing to another type
            // leaves existing items as they are.
            if (type == AttributeType.Picklist)
            {
                SetAttributePickListItems(attribute, picklistItems);
            }

            // Runs after the assignments, so the log records the new values; the panel name comes
            // from the attribute's Panel navigation.
            AddAttributeChangeLog(attribute, ChangeLogEventType.Update, attribute.Panel.Name);

            // One save commits both the attribute changes and the change-log row.
            this.context.SaveChanges();
        }

        public int CreateAttribute(int panelId, string name, AttributeType type, bool allowMerge, bool isAnonymizable, bool isRequired, bool enableAutoUpdate, string picklistItems)
        {
            var newPanelAttribute = new AttributeDefinition
            {
                PanelId = panelId,
                Name = name,
                Type = (byte)type,
                ImportMergeAllowed = allowMerge,
                IsAnonymizable = isAnonymizable,
                IsRequired = isRequired,
                EnableAutoUpdate = enableAutoUpdate,
                CreatedBy = this.userId,
                CreatedOn = DateTime.UtcNow,
                ModifiedBy = this.userId,
                ModifiedOn = DateTime.UtcNow
            };

            this.context.AttributeDefinitions.Add(newPanelAttribute);

            if (type == AttributeType.Picklist)
            {
                SetAttributePickListItems(newPanelAttribute, picklistItems);
            }

            // This save runs before the log is built, so the log's AttributeId reads the id after
            // the save.
            this.context.SaveChanges();

            // If no panel has this id, the change log gets a null panel name.
            var panel = context.Panels.FirstOrDefault(x => x.Id == panelId);
            AddAttributeChangeLog(newPanelAttribute, ChangeLogEventType.Create, panel?.Name);

            this.context.SaveChanges();

            return newPanelAttribute.Id;
        }

        /// <summary>
        /// Ids that belong to another panel, or that do not exist, are skipped without error.
        /// </summary>
        public void DeleteAttributes(int panelId, int[] ids)
        {
            // ToList loads the matches first, so removing entities does not change the sequence
            // being enumerated.
            foreach (var attribute in context.AttributeDefinitions
                .Where(mdd => mdd.PanelId == panelId && ids.Contains(mdd.Id)).ToList())
            {
                // The log is built before Remove while the entity is still readable; it copies the
                // attribute's last ModifiedBy and ModifiedOn, not the time of the delete.
                AddAttributeChangeLog(attribute, ChangeLogEventType.Delete, attribute.Panel.Name);
                
                context.AttributeDefinitions.Remove(attribute);
            }

            this.context.SaveChanges();
        }

        /// <summary>
        /// Each entry is "value" or "value:label", split at the first colon with both parts
        /// trimmed. Example: three existing items and "a:A|b" give Value a with Label A, then Value
        /// b with an empty label, and the third item is removed.
        /// </summary>
        private void SetAttributePickListItems(AttributeDefinition attribute, string items)
        {
            ICollection<AttributeDefinitionItem> currentAttributeItems = attribute.AttributeDefinitionItems;
            // Splits on the platform newline or "|" and drops empty entries; a null items string
            // throws here.
            string[] parsedItems = items.Split(new[] { Environment.NewLine, "|" }, StringSplitOptions.RemoveEmptyEntries);

            int i = 0;
            // Existing items are overwritten in Position order; a value without a colon is kept
            // untrimmed and its label becomes empty.
            foreach (AttributeDefinitionItem item in currentAttributeItems.OrderBy(x => x.Position))
            {
                if (i < parsedItems.Length)
                {
                    item.Value = parsedItems[i++];
                    item.Label = string.Empty;

                    int index = item.Value.IndexOf(':');
                    if (index != -1)
                    {
                        item.Label = item.Value.Substring(index + 1).Trim();
                        item.Value = item.Value.Substring(0, index).Trim();
                    }
                }
            }
            // New items take positions after the overwritten ones. Example: two existing items and
            // "x|y|z:Zed" add Value z with Label Zed at Position 2.
            if (parsedItems.Length > currentAttributeItems.Count)
            {
                for (int j = i; j != parsedItems.Length; j++)
                {
                    if (!string.IsNullOrEmpty(parsedItems[j]))
                    {
                        string newValue = parsedItems[j];
                        // New items without a colon get a null label, while overwritten existing
                        // items get an empty string.
                        string newLabel = null;
                        int index = newValue.IndexOf(':');
                        if (index != -1)
                        {
                            newLabel = newValue.Substring(index + 1).Trim();
                            newValue = newValue.Substring(0, index).Trim();
                        }

                        attribute.AttributeDefinitionItems.Add(new AttributeDefinitionItem
                        {
                            AttributeDefinitionId = attribute.Id,
                            Value = newValue,
                            Label = newLabel,
                            Position = j
                        });
                    }
                }
            }
            else if (parsedItems.Length < currentAttributeItems.Count)
            {
                // Removes from the end back to the first unused slot, indexing the collection in
                // its own order rather than by Position.
                for (int j = currentAttributeItems.Count - 1; j >= i; j--)
                {
                    context.AttributeDefinitionItems.Remove(currentAttributeItems.ElementAt(j));
                }
            }
        }

        /// <summary>
        /// Copies the attribute's current values into a log row and only adds it to the context;
        /// the caller saves it.
        /// </summary>
        private void AddAttributeChangeLog(AttributeDefinition attribute, ChangeLogEventType eventType, string panelName)
        {
            var changeLog = new AttributeChangeLog
            {
                AttributeId = attribute.Id,
                AttributeName = attribute.Name,
                EnableAutoUpdate = attribute.EnableAutoUpdate,
                EventType = (byte)eventType,
                ImportMergeAllowed = attribute.ImportMergeAllowed,
                IsAnonymizable = attribute.IsAnonymizable,
                IsRequired = attribute.IsRequired,
                ModificationBy = attribute.ModifiedBy,
                ModificationDate = attribute.ModifiedOn,
                PanelId = attribute.PanelId,
                PanelName = panelName,
                Type = attribute.Type
            };
            context.AttributeChangeLogs.Add(changeLog);
        }

        /// <summary>
        /// A null panelId applies no filter; the query stays deferred until the caller enumerates
        /// it.
        /// </summary>
        private IQueryable<AttributeDefinition> GetQuerybalePanelAttributes(int? panelId = null) => context.AttributeDefinitions.Where(md => !panelId.HasValue || md.PanelId == panelId);

        /// <summary>
        /// Null maps to null; items are sorted by Position, and a null item collection becomes an
        /// empty list.
        /// </summary>
        private PanelAttributeDTO ToDTO(AttributeDefinition source)
        {
            if (source == null) 
            {
                return null;
            }

            return new PanelAttributeDTO
            {
                Id = source.Id,
                Name = source.Name,
                Type =  (AttributeType) source.Type,
                PanelId = source.PanelId,
                ImportMergeAllowed = source.ImportMergeAllowed,
                IsAnonymizable = source.IsAnonymizable,
                IsRequired = source.IsRequired,
                EnableAutoUpdate = source.EnableAutoUpdate,
                AttributeDefinitionItems = source.AttributeDefinitionItems != null
                    ? source.AttributeDefinitionItems
                        .OrderBy(x => x.Position)
                        .Select(x => ToDTO(x))
                        .ToList()
                    : new List<PanelAttributeItemDTO>()
            };
        }

        /// <summary>
        /// Copies the item fields one for one; null maps to null.
        /// </summary>
        private PanelAttributeItemDTO ToDTO(AttributeDefinitionItem source)
        {
            if (source == null) 
            {
                return null;
            }

            return new PanelAttributeItemDTO
            {
                Id = source.Id,
                AttributeDefinitionId = source.AttributeDefinitionId,
                Value = source.Value,
                Label = source.Label,
                Position = source.Position
            };
        }
    }
}
