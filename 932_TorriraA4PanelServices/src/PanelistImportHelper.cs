/*
 * Reads panelist files whose lines are split by a caller-supplied regex, and either creates new
 * panelists in bulk or updates existing ones cell by cell. For a new import, ProcessPanelistImport
 * has ProcessImportationFile build two in-memory tables: one panelist row per non-blank line, and
 * one attribute row per attribute cell keyed by a zero-based row counter. It bulk-copies the
 * panelists, then CreateMappedAttributeTable swaps those counters for database ids counted from
 * the importation's first panelist id before the attributes are bulk-copied. For an update,
 * ProcessPanelistUpdate reads the panelist id from the first column of each line and writes every
 * other cell through the panelist and attribute services, recording bad lines and cells instead of
 * aborting. Both paths share the converter helpers, the email, phone, language and time zone
 * checks, and a per-header error array that GetSummary turns into the summary stored on the
 * importation record.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Torrira.A4Panel.Core.Interfaces;
using Evsano.API.Panel;
using System.Data;
using System.Globalization;
using System.ComponentModel;
using System.Collections;
using System.Reflection;
using Evsano.API.DTO.Panel;
using Evsano.API.Exceptions;
using Evsano.Framework.Utilities;
using Evsano.Framework.Security;
using Evsano.API.DTO;
using System.Text.RegularExpressions;
using Evsano.Data.Facades.Licensing;
using Evsano.API.Enums.Client;

namespace Torrira.A4Panel.Services
{
    /// <summary>
    /// The only fields are the injected services; each call builds its own tables, error arrays and
    /// attribute caches.
    /// </summary>
    public class PanelistImportHelper
    {
        /// <summary>
        /// The repository does bulk copies and importation records, and the license facade checks
        /// the creation path. The panel, panelist and attribute services supply required fields,
        /// attribute lookups and per-property writes for the update path.
        /// </summary>
        IPanelistImportRepository repository;
        IPanelService panelService;
        IPanelAttributeService panelAttributeService;
        IPanelistAttributeService panelistAttributeService;
        IPanelistService panelistService;
        ILicenseFacade licenseFacade;

        /// <summary>
        /// Stores the dependencies as given with no null checks, so a null service surfaces only
        /// when a method that uses it runs.
        /// </summary>
        public PanelistImportHelper(IPanelistImportRepository repository, IPanelistService panelistService, IPanelService panelService, IPanelAttributeService panelAttributeService, IPanelistAttributeService panelistAttributeService, ILicenseFacade licenseFacade)
        {
            this.repository = repository;
            this.panelService = panelService;
            this.panelAttributeService = panelAttributeService;
            this.panelistAttributeService = panelistAttributeService;
            this.panelistService = panelistService;
            this.licenseFacade = licenseFacade;
        }

        /// <summary>
        /// Returns true only when every entry of both arrays appears among the headers, compared
        /// without regard to case. Extra headers don't matter and empty arrays pass. Example:
        /// required {"Email"}, attributes {"Age"} and headers {"email","AGE","Phone"} give 1 == 1
        /// and 1 == 1, so the result is true.
        /// </summary>
        public bool ValidateImportRequiredFields(string[] requiredFields, string[] attributesRequired, string[] headerItems)
        {
            return Array.FindAll(requiredFields, s => headerItems.Contains(s, StringComparer.OrdinalIgnoreCase)).Length == requiredFields.Length &&
                Array.FindAll(attributesRequired, s => headerItems.Contains(s, StringComparer.OrdinalIgnoreCase)).Length == attributesRequired.Count();
        }

        /// <summary>
        /// The steps run in order: parse, license check, panelist bulk copy, first-id lookup,
        /// attribute remap and bulk copy, then the importation update. Attribute rows can be keyed
        /// to real panelist ids only after the panelists are in dbo.Panelists and this
        /// importation's first id is known.
        /// </summary>
        public PanelistImportResult ProcessPanelistImport(int panelId, int importationId, string[] headerItems, PanelAttributeDTO[] attributes, StreamReader stream, Regex splitLineRegex, int userId)
        {
            var result = new PanelistImportResult()
            {
                ImportationId = importationId
            };
            // One error counter per original header; ProcessImportationFile fills it and
            // GetSummary reads it back in the same header order.
            int[] columnErrors = new int[headerItems.Length];
            // Properties listed in ImportPrivate get no panelist column even when they appear as
            // headers.
            var dataSet = ProcessImportationFile(panelId, stream, result.ImportationId, headerItems, columnErrors, Evsano.API.Panel.PanelistProperties.ImportPrivate, attributes, splitLineRegex, userId);
            // An empty file, or one holding only blank lines, yields no rows and stops here,
            // before the license counter or the database is touched.
            if (dataSet == null || dataSet.Tables["Panelist"].Rows.Count == 0)
            {
                throw new PanelistNoImportedDataException();
            }

            // The number of new rows is checked against the MaxPanelSize counter before anything
            // is copied.
            licenseFacade.Assert(LicenseCounterType.MaxPanelSize, dataSet.Tables["Panelist"].Rows.Count, panelId);

            //Import panelist table
            repository.ImportationBulkCopy(dataSet.Tables["Panelist"], "dbo.Panelists");

            // The mapping below assumes this importation's panelists received consecutive ids in
            // file order, starting at the id returned here.
            int panelistId = repository.GetImportationFirstPanelist(panelId, result.ImportationId);
            var mappedAttributes = CreateMappedAttributeTable(dataSet.Tables["Attributes"], panelistId, userId);
            repository.ImportationBulkCopy(mappedAttributes, "dbo.PanelistAttributes");

            // Stores the count of created panelists and the per-header error counts on the
            // importation record; the returned result carries only the importation id.
            repository.UpdateImportation(panelId, result.ImportationId, dataSet.Tables["Panelist"].Rows.Count, GetSummary(headerItems, columnErrors));
            return result;
        }

        /// <summary>
        /// Builds rows for dbo.PanelistAttributes by replacing the zero-based row counter in column
        /// 0 with a panelist id. The id advances each time the counter changes, so attribute rows
        /// must arrive grouped by row in file order, as ProcessImportationFile adds them. Example:
        /// firstId 500 and counters 0,0,1,1 give ids 500,500,501,501.
        /// </summary>
        private DataTable CreateMappedAttributeTable(DataTable attribute, int firstId, int userId)
        {
            // Column order matches the positional values passed to Rows.Add below.
            var newTable = new DataTable();
            newTable.Columns.Add(new DataColumn()
            {
                ColumnName = "PanelistId",
                DataType = Type.GetType("System.Int32"),
            });
            newTable.Columns.Add(new DataColumn()
            {
                ColumnName = "AttributeDefinitionId",
                DataType = Type.GetType("System.Int32"),
            });
            newTable.Columns.Add(new DataColumn()
            {
                ColumnName = "Value",
                DataType = Type.GetType("System.String"),
            });
            newTable.Columns.Add(new DataColumn()
            {
                ColumnName = "ImportValue",
                DataType = Type.GetType("System.String"),
            });
            newTable.Columns.Add(new DataColumn()
            {
                ColumnName = "CreatedOn",
                DataType = Type.GetType("System.DateTime"),
            });
            newTable.Columns.Add(new DataColumn()
            {
                ColumnName = "CreatedBy",
                DataType = Type.GetType("System.Int32"),
            });
            // These defaults never apply, because Rows.Add below supplies all eight values.
            newTable.Columns.Add(new DataColumn()
            {
                ColumnName = "ModifiedOn",
                DataType = Type.GetType("System.DateTime"),
                DefaultValue = DateTime.UtcNow
            });
            newTable.Columns.Add(new DataColumn()
            {
                ColumnName = "ModifiedBy",
                DataType = Type.GetType("System.Int32"),
                DefaultValue = userId
            });

            // Starting at -1 means the first row always triggers an increment and receives
            // firstId.
            int lastRow = -1;
            int position = firstId - 1;
            foreach (DataRow row in attribute.Rows)
            {
                // Column 0 holds the boxed Int32 counter written by ProcessImportationFile.
                // Columns 1 to 3 are the attribute definition id, the converted value and the raw
                // cell text.
                if (lastRow != (Int32)row.ItemArray[0])
                {
                    position++;
                    lastRow = (Int32)row.ItemArray[0];
                }
                // CreatedOn and ModifiedOn both get the current UTC time, and both user columns
                // get userId.
                newTable.Rows.Add(position, row.ItemArray[1], row.ItemArray[2], row.ItemArray[3], DateTime.UtcNow, userId, DateTime.UtcNow, userId);
            }
            return newTable;
        }

        /// <summary>
        /// Parses the stream into a DataSet with a Panelist and an Attributes table. Headers
        /// matching a public Panelist property and not private or Password become typed columns in
        /// header order; other headers are looked up among the given panel attributes. Each row
        /// array only covers those columns plus the password pair, so later columns take their
        /// DefaultValue. Blank lines are skipped, and a line with the wrong cell count aborts the
        /// parse.
        /// </summary>
        private DataSet ProcessImportationFile(int panelId, StreamReader stream, int importationId, string[] headerItems, int[] columnErrors, string[] privateProperties, IEnumerable<PanelAttributeDTO> attributesProperties, Regex splitLineRegex, int userId)
        {
            Type type = typeof(Evsano.Model.Panel.Panelist);
            PropertyInfo property = null;
            List<int> importProperties = new List<int>();
            List<PanelAttributeItemDTO> attribItems = new List<PanelAttributeItemDTO>();
            PanelAttributeDTO masterProperty = null;

            string line = string.Empty;
            // IgnoreCase lets a header such as "email" find the Email property; the column then
            // takes the property's declared spelling.
            BindingFlags bindingFlags = BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Public;

            int index = 0;
            // Positions in the row array for the hash and salt, set only when a Password header is
            // present.
            int passIndex = -1;
            int saltIndex = -1;

            DataSet dataSet = new DataSet();

            //Create panelist table
            DataTable panelistTable = new DataTable("Panelist");
            var attributes = new DataTable("Attributes");

            #region DataTable generation

            index = 0;
            while (index < headerItems.Count())
            {
                // A header that is not a Panelist property may be a panel attribute; a header
                // matching neither is not imported at all.
                property = type.GetProperty(headerItems[index], bindingFlags);
                if (property == null)
                {
                    masterProperty = attributesProperties.FirstOrDefault(x => x.Name.Equals(headerItems[index], StringComparison.OrdinalIgnoreCase));
                    // Attributes whose type maps to no system type take their values from
                    // AttributeDefinitionItems, which are gathered here so each cell can be
                    // matched against them.
                    if (masterProperty != null && masterProperty.Type.GetSystemType() == null)
                    {
                        attribItems.AddRange(masterProperty.AttributeDefinitionItems.ToArray());
                    }
                }
                else if (privateProperties.Contains(property.Name, StringComparer.OrdinalIgnoreCase) == false && property.Name.Equals("Password") == false)
                {
                    // A generic property type such as Nullable<T> is reduced to its first type
                    // argument, since a DataColumn cannot hold Nullable<T>. importProperties
                    // records the header index so the row loop knows which cells feed this table.
                    panelistTable.Columns.Add(new DataColumn
                    {
                        ColumnName = property.Name,
                        DataType = (property.PropertyType.IsGenericType)
                            ? property.PropertyType.GetGenericArguments()[0]
                            : property.PropertyType
                    });
                    importProperties.Add(index);
                }

                index++;
            }

            // Only an exact, case-sensitive "Password" header adds the hash and salt columns, at
            // the next two positions after the imported columns. Adding both positions to
            // importProperties raises importColumnCount so each row array has room for them. The
            // plain password text never gets a column.
            if (headerItems.Contains("Password"))
            {
                int offset = importProperties.Count;
                panelistTable.Columns.Add(new DataColumn
                {
                    ColumnName = "PasswordHash",
                    DataType = Type.GetType("System.Byte[]"),
                    DefaultValue = null
                });
                panelistTable.Columns.Add(new DataColumn
                {
                    ColumnName = "Salt",
                    DataType = Type.GetType("System.Byte[]"),
                    DefaultValue = null
                });

                passIndex = offset++;
                saltIndex = offset++;
                importProperties.Add(passIndex);
                importProperties.Add(saltIndex);
            }

            // Columns the file did not supply get fixed defaults: gender 0, empty names and email,
            // and the current UTC time for both dates.
            if (!panelistTable.Columns.Contains("Gender"))
            {
                panelistTable.Columns.Add(new DataColumn
                {
                    ColumnName = "Gender",
                    DataType = Type.GetType("System.Byte"),
                    DefaultValue = (byte)0
                });
            }
            if (!panelistTable.Columns.Contains("FirstName"))
            {
                panelistTable.Columns.Add(new DataColumn
                {
                    ColumnName = "FirstName",
                    DataType = Type.GetType("System.String"),
                    DefaultValue = string.Empty
                });
            }
            if (!panelistTable.Columns.Contains("LastName"))
            {
                panelistTable.Columns.Add(new DataColumn
                {
                    ColumnName = "LastName",
                    DataType = Type.GetType("System.String"),
                    DefaultValue = string.Empty
                });
            }
            if (!panelistTable.Columns.Contains("Email"))
            {
                panelistTable.Columns.Add(new DataColumn
                {
                    ColumnName = "Email",
                    DataType = Type.GetType("System.String"),
                    DefaultValue = string.Empty
                });
            }
            // The default time is captured once, when the column is created, so every row that
            // relies on it shares the same timestamp.
            if (!panelistTable.Columns.Contains("CreatedOn"))
            {
                panelistTable.Columns.Add(new DataColumn
                {
                    ColumnName = "CreatedOn",
                    DataType = Type.GetType("System.DateTime"),
                    DefaultValue = DateTime.UtcNow
                });
            }
            if (!panelistTable.Columns.Contains("ConfirmedOn"))
            {
                panelistTable.Columns.Add(new DataColumn
                {
                    ColumnName = "ConfirmedOn",
                    DataType = Type.GetType("System.DateTime"),
                    DefaultValue = DateTime.UtcNow
                });
            }
            // These columns are always added: each new panelist starts as Invited, not anonymized
            // and not checked, and is tagged with this importation, this panel, no import error
            // and the calling user.
            panelistTable.Columns.Add(new DataColumn
            {
                ColumnName = "Status",
                DataType = Type.GetType("System.Byte"),
                DefaultValue = PanelistStatus.Invited
            });
            panelistTable.Columns.Add(new DataColumn
            {
                ColumnName = "IsAnonymized",
                DataType = Type.GetType("System.Boolean"),
                DefaultValue = false
            });
            panelistTable.Columns.Add(new DataColumn
            {
                ColumnName = "Resolution",
                DataType = Type.GetType("System.Byte"),
                DefaultValue = PanelistResolution.NotChecked
            });
            panelistTable.Columns.Add(new DataColumn
            {
                ColumnName = "PanelistImportId",
                DataType = Type.GetType("System.Int32"),
                DefaultValue = importationId
            });
            panelistTable.Columns.Add(new DataColumn
            {
                ColumnName = "Panel_Id",
                DataType = Type.GetType("System.Int32"),
                DefaultValue = panelId
            });
            panelistTable.Columns.Add(new DataColumn
            {
                ColumnName = "ImportError",
                DataType = Type.GetType("System.Int32"),
                DefaultValue = 0
            });
            panelistTable.Columns.Add(new DataColumn
            {
                ColumnName = "ModifiedOn",
                DataType = Type.GetType("System.DateTime"),
                DefaultValue = DateTime.UtcNow
            });
            panelistTable.Columns.Add(new DataColumn
            {
                ColumnName = "ModifiedBy",
                DataType = Type.GetType("System.Int32"),
                DefaultValue = userId
            });

            // RowId holds the zero-based index of the owning panelist row, which
            // CreateMappedAttributeTable later replaces with the real id. The row loop supplies
            // only the first four values, so the audit columns take these defaults.
            attributes.Columns.Add(new DataColumn
            {
                ColumnName = "RowId",
                DataType = Type.GetType("System.Int32")
            });
            attributes.Columns.Add(new DataColumn
            {
                ColumnName = "MasterDefinitionId",
                DataType = Type.GetType("System.Int32")
            });
            attributes.Columns.Add(new DataColumn
            {
                ColumnName = "Value",
                DataType = Type.GetType("System.String")
            });
            attributes.Columns.Add(new DataColumn
            {
                ColumnName = "ImportValue",
                DataType = Type.GetType("System.String")
            });
            attributes.Columns.Add(new DataColumn
            {
                ColumnName = "CreatedOn",
                DataType = Type.GetType("System.DateTime"),
                DefaultValue = DateTime.UtcNow
            });
            attributes.Columns.Add(new DataColumn
            {
                ColumnName = "CreatedBy",
                DataType = Type.GetType("System.Int32"),
                DefaultValue = userId
            });
            attributes.Columns.Add(new DataColumn
            {
                ColumnName = "ModifiedOn",
                DataType = Type.GetType("System.DateTime"),
                DefaultValue = DateTime.UtcNow
            });
            attributes.Columns.Add(new DataColumn
            {
                ColumnName = "ModifiedBy",
                DataType = Type.GetType("System.Int32"),
                DefaultValue = userId
            });
            #endregion
            #region Panelist Data

            object[] newRow = null;
            string[] columnItems = null;
            // headerColumnCount may grow by one below, so every line is checked against it rather
            // than the original header count.
            int headerColumnCount = headerItems.Count();
            int importColumnCount = importProperties.Count;
            // Counts values written to the current row. It is both the write position in newRow
            // and where the IndexOf search over importProperties starts.
            int importColumnCounter = 0;
            TypeConverter typeConverter = null;
            Type masterType = null;
            object masterValue = null;
            PanelAttributeItemDTO item = null;
            // Zero-based index of the next panelist row, used as RowId for that row's attribute
            // rows. It advances only when a row is actually added, so it stays aligned with the
            // Panelist table.
            int masterId = 0;
            // Each flag is true only when exactly one of the two date headers is present, compared
            // without regard to case; the row loop then fills in or overrides the other date.
            bool confirmedOnIsBlank = headerItems.Contains("createdon", StringComparer.OrdinalIgnoreCase) && !headerItems.Contains("confirmedon", StringComparer.OrdinalIgnoreCase);
            bool createdOnIsBlank = !headerItems.Contains("createdon", StringComparer.OrdinalIgnoreCase) && headerItems.Contains("confirmedon", StringComparer.OrdinalIgnoreCase);

            // Appends a synthetic ConfirmedOn header and registers its index as imported, so the
            // row loop handles one extra confirmedon cell per line. Array.Resize replaces only
            // this method's reference, so the caller's header array, and the summary built from
            // it, keep the original columns.
            if (confirmedOnIsBlank)
            {
                headerColumnCount++;
                importColumnCount++;
                Array.Resize(ref headerItems, headerColumnCount);
                headerItems[headerColumnCount - 1] = "ConfirmedOn";
                importProperties.Add(headerColumnCount - 1);
            }
            while (!stream.EndOfStream)
            {
                line = stream.ReadLine();
                // Cells are split by the caller's regex, then trimmed and unescaped; a blank or
                // whitespace-only line yields null and produces no row.
                columnItems = string.IsNullOrWhiteSpace(line) ? null : splitLineRegex.Split(line).Select(p => CsvHelper.UnescapeCSVField(p.Trim())).ToArray();
                if (columnItems != null && confirmedOnIsBlank) //If confirmedon is blank, make it match creation date
                {
                    Array.Resize(ref columnItems, headerColumnCount);
                    columnItems[headerColumnCount - 1] = "";
                }
                else if (columnItems != null && createdOnIsBlank) //If createdon is blank, set confirmedon to the current time
                {
                    // The time is written as invariant-culture text because GetValueByColumnType
                    // parses cells with the invariant culture.
                    int createdOnIndex = Array.FindIndex(headerItems, t => t.Equals("confirmedon", StringComparison.InvariantCultureIgnoreCase));
                    columnItems[createdOnIndex] = DateTime.UtcNow.ToString(CultureInfo.InvariantCulture);
                }
                // Sized for the header-driven columns plus the password pair, if any; slots that
                // nothing writes stay null.
                newRow = new object[importColumnCount];
                importColumnCounter = 0;

                if (columnItems != null)
                {
                    // Unlike the update path, a line with too few or too many cells fails the
                    // whole import here instead of being skipped.
                    if (columnItems.Length != headerColumnCount)
                    {
                        throw new PanelistMissingColumnsException();
                    }
                    for (index = 0; index < headerColumnCount; index++)
                    {
                        // When every header is imported the index test is skipped. Otherwise the
                        // header index must appear in importProperties at or after position
                        // importColumnCounter, and headers failing the test go to the attribute
                        // branch.
                        if (headerColumnCount == importColumnCount || importProperties.IndexOf(index, importColumnCounter) != -1)
                        {
                            property = type.GetProperty(headerItems[index], bindingFlags);

                            if (property != null)
                            {
                                typeConverter = GetTypeConverter(property.PropertyType);
                            }

                            if (property != null && typeConverter != null)
                            {
                                // Validate email, phone etc.
                                if (headerItems[index].Equals("email", StringComparison.InvariantCultureIgnoreCase) && !Evsano.Utilities.Validator.ValidateEmail(columnItems[index], false) ||
                                    headerItems[index].Equals("phone", StringComparison.InvariantCultureIgnoreCase) && !Evsano.Utilities.Validator.ValidatePhone(columnItems[index]) ||
                                    headerItems[index].Equals("language", StringComparison.InvariantCultureIgnoreCase) && !IsValidLanguage(columnItems[index]) ||
                                    headerItems[index].Equals("timezone", StringComparison.InvariantCultureIgnoreCase) && !IsValidTimeZone(columnItems[index])
                                )
                                {
                                    // A failed format check counts an error for the column and
                                    // stores an empty string in place of the cell.
                                    columnErrors[index]++;
                                    newRow[importColumnCounter++] = string.Empty;
                                }
                                else
                                {
                                    // An unparsable cell counts an error and falls back to
                                    // CreateInstance. Example: an Int32 column holding "abc"
                                    // stores 0 and adds one to that column's count.
                                    object coerceValue = GetValueByColumnType(typeConverter, columnItems[index], () =>
                                    {
                                        columnErrors[index]++;
                                        return CreateInstance(property.PropertyType);
                                    });
                                    // Every string value except the password goes through
                                    // InputSanitizer before it is stored.
                                    if (coerceValue != null && coerceValue is string && !headerItems[index].Equals("password", System.StringComparison.InvariantCultureIgnoreCase))
                                    {
                                        coerceValue = InputSanitizer.SanitizeRequestInput((string)coerceValue);
                                    }
                                    // When confirmedon converts to null, the row's createdon cell
                                    // is used instead, or the current UTC time if there is no
                                    // createdon header or its cell is empty. An unparsable
                                    // createdon counts an error on the confirmedon column.
                                    if(coerceValue == null && headerItems[index].Equals("confirmedon", StringComparison.InvariantCultureIgnoreCase))
                                    {
                                        int createdOnIndex = Array.FindIndex(headerItems, t => t.Equals("createdon", StringComparison.InvariantCultureIgnoreCase));
                                        if(createdOnIndex > -1 && !String.IsNullOrEmpty(columnItems[createdOnIndex].ToString()))
                                        {
                                            coerceValue = GetValueByColumnType(typeConverter, columnItems[createdOnIndex], () =>
                                            {
                                                columnErrors[index]++;
                                                return DateTime.UtcNow;
                                            });
                                        }else
                                        {
                                            coerceValue = DateTime.UtcNow;
                                        }
                                    }
                                    newRow[importColumnCounter++] =
                                        coerceValue;
                                }

                                // An empty cell for a string property counts as an error even
                                // though the empty value is stored, so the summary also shows
                                // missing text.
                                if (property.PropertyType == typeof(string) && string.IsNullOrEmpty(columnItems[index]))
                                {
                                    columnErrors[index] += 1;
                                }
                            }
                        }
                        else
                        {
                            // Attribute cells are looked up by header name on every line; a header
                            // with no matching attribute adds nothing.
                            masterProperty = attributesProperties.FirstOrDefault(x => x.Name.Equals(headerItems[index], StringComparison.OrdinalIgnoreCase));

                            if (masterProperty != null)
                            {
                                masterType = masterProperty.Type.GetSystemType();
                                masterValue = string.Empty;
                                // Empty cells keep an empty string. List attributes store the
                                // matching item's own Value, or null when none matches; for
                                // example, the cell "yes" against the item "Yes" stores "Yes".
                                // Typed attributes store the converted value, or null when the
                                // cell doesn't parse.
                                if (String.IsNullOrEmpty(columnItems[index]))
                                {
                                    //Keep the empty value for an empty cell
                                }
                                else if (masterType == null)
                                {
                                    item = attribItems.FirstOrDefault(x => x.AttributeDefinitionId == masterProperty.Id && x.Value.Equals(columnItems[index], StringComparison.OrdinalIgnoreCase));
                                    masterValue = item != null ? item.Value : null;
                                }
                                else
                                {
                                    typeConverter = GetTypeConverter(masterType);
                                    masterValue = GetValueByColumnType(typeConverter, columnItems[index], () => null);
                                }

                                //Count an import error if the attribute value is empty or doesn't meet format requirements
                                if (masterValue == null || masterValue.Equals(string.Empty))
                                {
                                    columnErrors[index] += 1;
                                }

                                if (masterValue != null && masterValue is string)
                                {
                                    masterValue = InputSanitizer.SanitizeRequestInput((string)masterValue);
                                }

                                // Each attribute row keeps both the converted value and the raw
                                // cell text, keyed by this row's masterId.
                                attributes.Rows.Add(masterId, masterProperty.Id, masterValue, columnItems[index]);
                            }
                        }

                        // Runs for any header named password, in any case and in either branch.
                        // The hash and a fresh 64-byte salt go into the slots at passIndex and
                        // saltIndex, which stay null when the cell is empty.
                        if (headerItems[index].Equals("password", System.StringComparison.InvariantCultureIgnoreCase) && !string.IsNullOrEmpty(columnItems[index]))
                        {
                            typeConverter = GetTypeConverter(Type.GetType("System.String"));
                            var coerceValue = GetValueByColumnType(typeConverter, columnItems[index], () =>
                            {
                                columnErrors[index]++;
                                return Activator.CreateInstance(property.PropertyType);
                            });

                            byte[] salt = SecureHashing.GenerateSalt(64);
                            byte[] passwordHash = SecureHashing.HashPasswordWithSalt(coerceValue.ToString(), salt);
                            // When the converted text is empty both values are cleared, so no hash
                            // of an empty password is stored.
                            if (string.IsNullOrEmpty(coerceValue.ToString()))
                            {
                                salt = null;
                                passwordHash = null;
                            }

                            newRow[passIndex] = passwordHash;
                            newRow[saltIndex] = salt;
                        }
                    }

                    // Rows.Add assigns newRow to the leading columns in order; the remaining
                    // columns take their defaults.
                    panelistTable.Rows.Add(newRow);
                    masterId++;
                }
            }

            #endregion

            // ProcessPanelistImport reads both tables back by these names.
            dataSet.Tables.Add(panelistTable);
            dataSet.Tables.Add(attributes);
            return dataSet;
        }

        /// <summary>
        /// Pairs each header with its error count by position, so both arrays must have the same
        /// length. The import path passes the caller's original header array, not the resized copy.
        /// </summary>
        private PanelImportSummaryDTO GetSummary(string[] headerColumns, int[] columnErrors)
        {
            //Summarize imported data
            PanelImportSummaryDTO result = new PanelImportSummaryDTO();

            for (int index = 0; index != headerColumns.Length; ++index)
            {
                result.ImportColumns.Add(new PanelImportSummaryItem()
                {
                    Name = headerColumns[index],
                    Count = columnErrors[index]
                });
            }

            return result;
        }

        /// <summary>
        /// Updates existing panelists from a file whose first column holds the panelist id. Headers
        /// are checked first: an unknown name or a private property throws before any line is read.
        /// Each line then records a panelist version and writes every other cell through the
        /// services. Bad lines and cells go to result.Errors and are skipped; nothing here undoes
        /// writes already made for the same line.
        /// </summary>
        public PanelistImportResult ProcessPanelistUpdate(int panelId, int importationId, StreamReader stream, string[] headerItems, Regex splitLineRegex, int userId)
        {
            PanelistImportResult result = new PanelistImportResult();
            List<PanelAttributeItemDTO> attribItems = new List<PanelAttributeItemDTO>();
            List<int> importProperties = new List<int>();
            BindingFlags bindingFlags = BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Public;
            Type type = typeof(Evsano.Model.Panel.Panelist);
            PanelAttributeDTO masterProperty = null;
            PropertyInfo property = null;
            int headerColumnCount = 0;
            int[] columnErrors = null;
            int importColumnCount = 0;
            // Incremented before each line is used, so the first line read is reported as 2 in
            // error text.
            int lineCount = 1;
            int id = 0;
            string[] requiredFields = null;
            // Caches attribute lookups by header so GetPanelAttributes runs at most once per
            // attribute header; a null result is cached too.
            var workerProperties = new Dictionary<string, PanelAttributeDTO>();
            TypeConverter typeConverter = null;

            #region Check Headers

            // Every header, including the first, is checked. Password is always accepted as
            // importable, other non-property names must resolve through panelAttributeService, and
            // property names must not be in UpdatePrivate.
            for (int index = 0; index < headerItems.Count(); index++)
            {
                string header = headerItems[index];

                property = type.GetProperty(header, bindingFlags);
                if (!string.IsNullOrEmpty(header) && header.Equals("password", StringComparison.OrdinalIgnoreCase))
                {
                    importProperties.Add(index);
                }
                else
                {
                    if (property == null)
                    {
                        masterProperty = panelAttributeService.GetAttributeByName(panelId, header);
                        // For attributes whose type maps to no system type, the allowed items are
                        // collected so cells can be matched later.
                        if (masterProperty != null && masterProperty.Type.GetSystemType() == null)
                        {
                            attribItems.AddRange(masterProperty.AttributeDefinitionItems.ToArray());
                        }
                        else if (masterProperty == null)
                        {
                            throw new PanelistUnknownPropertyException(header);
                        }
                    }
                    else
                    {
                        if (!PanelistProperties.UpdatePrivate.Contains(property.Name, StringComparer.OrdinalIgnoreCase))
                        {
                            importProperties.Add(index);
                        }
                        else
                        {
                            throw new PanelistPrivatePropertyException(header);
                        }
                    }
                }
            }

            #endregion

            // These counts hold for the whole file; each line must have exactly headerColumnCount
            // cells.
            headerColumnCount = headerItems.Count();
            columnErrors = new int[headerItems.Length];
            importColumnCount = importProperties.Count;

            lineCount = 1;
            // An empty cell under one of these required headers is reported as InvalidValue
            // instead of being written.
            requiredFields = panelService.GetRequiredFields(panelId);

            workerProperties = new Dictionary<string, PanelAttributeDTO>();
            typeConverter = null;
            while (!stream.EndOfStream)
            {
                var line = stream.ReadLine();
                lineCount++;
                var columnItems = string.IsNullOrWhiteSpace(line) ? null : splitLineRegex.Split(line).Select(p => CsvHelper.UnescapeCSVField(p.Trim())).ToArray();

                if (columnItems != null)
                {
                    if (columnItems.Length != headerColumnCount)
                    {
                        result.Errors.Add(new PanelistImportErrors(UpdatePanelistError.MissingColumn, line));
                        continue;
                    }

                    // The first cell must parse as an integer; the id is not looked up here before
                    // the version is created and cells are written.
                    if (!int.TryParse(columnItems[0], out id))
                    {
                        result.Errors.Add(new PanelistImportErrors(UpdatePanelistError.UnknownPanelist, line));
                        continue;
                    }

                    // A version is recorded once per accepted line, before any of its cells are
                    // written.
                    panelistService.CreatePanelistVersion(id, PanelistVersionChange.Imported, userId);
                    // Index 0 is the id column, so cell processing starts at 1.
                    for (int index = 1; index < headerColumnCount; index++)
                    {
                        var curColumn = columnItems[index];
                        var curHeader = headerItems[index];
                        // Headers marked importable go through property handling; the rest are
                        // attribute columns.
                        if (headerColumnCount == importColumnCount || importProperties.IndexOf(index) != -1)
                        {
                            property = type.GetProperty(headerItems[index], bindingFlags);
                            if (property != null)
                            {
                                typeConverter = GetTypeConverter(property.PropertyType);
                            }
                            // Password is handled before the property branch. A non-empty value
                            // gets a fresh 64-byte salt and a hash, written as Salt then
                            // PasswordHash; an empty cell leaves the stored password as it was.
                            if (curHeader.Equals("Password", StringComparison.OrdinalIgnoreCase))
                            {
                                typeConverter = GetTypeConverter(Type.GetType("System.String"));
                                var coerceValue = GetValueByColumnType(typeConverter, curColumn, () =>
                                {
                                    return Activator.CreateInstance(property.PropertyType);
                                });
                                if (!string.IsNullOrEmpty(coerceValue.ToString()))
                                {
                                    byte[] salt = SecureHashing.GenerateSalt(64);
                                    byte[] passwordHash = SecureHashing.HashPasswordWithSalt(coerceValue.ToString(), salt);
                                    panelistService.UpdatePanelistProperty(id, "Salt", salt);
                                    panelistService.UpdatePanelistProperty(id, "PasswordHash", passwordHash);
                                }
                            }
                            else if (property != null && typeConverter != null)
                            {
                                // Only the first failing check is reported for a cell. The format
                                // checks skip empty cells, so an empty cell fails only if the
                                // converter rejects it or its header is a required field.
                                UpdatePanelistError? panelistError = null;
                                if (!string.IsNullOrEmpty(curColumn) && curHeader.Equals("email", StringComparison.OrdinalIgnoreCase) && !Evsano.Utilities.Validator.ValidateEmail(curColumn, false))
                                {
                                    panelistError = UpdatePanelistError.InvalidEmail;
                                }
                                else if (!string.IsNullOrEmpty(curColumn) && curHeader.Equals("phone", StringComparison.OrdinalIgnoreCase) && !Evsano.Utilities.Validator.ValidatePhone(curColumn))
                                {
                                    panelistError = UpdatePanelistError.InvalidPhone;
                                }
                                else if (!string.IsNullOrEmpty(curColumn) && curHeader.Equals("language", StringComparison.OrdinalIgnoreCase) && !IsValidLanguage(curColumn))
                                {
                                    panelistError = UpdatePanelistError.InvalidLanguage;
                                }
                                else if (!string.IsNullOrEmpty(curColumn) && curHeader.Equals("timezone", StringComparison.OrdinalIgnoreCase) && !IsValidTimeZone(curColumn))
                                {
                                    panelistError = UpdatePanelistError.InvalidTimeZone;
                                }
                                else if (!typeConverter.IsValid(curColumn) || (string.IsNullOrEmpty(curColumn) && requiredFields.Contains(curHeader, StringComparer.OrdinalIgnoreCase)))
                                {
                                    panelistError = UpdatePanelistError.InvalidValue;
                                }

                                if (panelistError != null)
                                {
                                    result.Errors.Add(new PanelistImportErrors(panelistError.Value, string.Format("{0}={1}, ln# {2}={3}", curHeader, curColumn, lineCount, line)));
                                    // continue moves to the next cell, not the next line, so the
                                    // rest of the line is still applied and the line still counts
                                    // toward ImportedCount.
                                    continue;
                                }
                                else
                                {
                                    // Language codes are stored lower-cased; for example, "FR"
                                    // becomes "fr".
                                    if (curHeader.Equals("language", System.StringComparison.OrdinalIgnoreCase))
                                    {
                                        curColumn = curColumn.ToLower();
                                    }
                                    object coerceValue = GetValueByColumnType(typeConverter, curColumn, () =>
                                    {
                                        return Activator.CreateInstance(property.PropertyType);
                                    });
                                    // Enum values are passed as their numeric byte value in text;
                                    // the unboxing cast needs an enum whose underlying type is
                                    // byte.
                                    if (property.PropertyType.IsEnum)
                                    {
                                        coerceValue = ((byte)coerceValue).ToString();
                                    }
                                    else if (property.Name.Equals("Active", StringComparison.OrdinalIgnoreCase))
                                    {
                                        property = type.GetProperty("Status", bindingFlags);
                                        coerceValue = (Convert.ToBoolean(coerceValue) ? (byte)PanelistStatus.Active : (byte)PanelistStatus.Inactive).ToString();
                                    }
                                    // A null value becomes an empty string unless the property
                                    // type is Nullable, in which case null is passed on.
                                    if (coerceValue == null)
                                    {
                                        if (Nullable.GetUnderlyingType(property.PropertyType) == null)
                                        {
                                            coerceValue = String.Empty;
                                        }
                                    }
                                    else
                                    {
                                        // Strings are sanitized and other values are passed as
                                        // their ToString text, so the service always receives text
                                        // or null.
                                        if (coerceValue is string stringValue)
                                        {
                                            coerceValue = InputSanitizer.SanitizeRequestInput(stringValue);
                                        }
                                        else
                                        {
                                            coerceValue = coerceValue.ToString();
                                        }
                                    }
                                    panelistService.UpdatePanelistProperty(id, property.Name, coerceValue);
                                }
                            }
                        }
                        else
                        {
                            if (!workerProperties.TryGetValue(curHeader, out masterProperty))
                            {
                                masterProperty = panelAttributeService.GetPanelAttributes(panelId).FirstOrDefault(x => x.Name.Equals(curHeader, StringComparison.OrdinalIgnoreCase));
                                workerProperties.Add(curHeader, masterProperty);
                            }


                            if (masterProperty != null) //master property
                            {
                                var masterType = masterProperty.Type.GetSystemType();
                                object masterValue = string.Empty;

                                // List attributes take the matching item's Value or null; typed
                                // attributes take the converted value, or null when the cell
                                // doesn't parse.
                                if (masterType == null)
                                {
                                    var item = attribItems.FirstOrDefault(x => x.AttributeDefinitionId == masterProperty.Id && x.Value.Equals(curColumn, StringComparison.OrdinalIgnoreCase));
                                    masterValue = item != null ? item.Value : null;
                                }
                                else
                                {
                                    typeConverter = GetTypeConverter(masterType);
                                    masterValue = GetValueByColumnType(typeConverter, curColumn, () => null);
                                }

                                //Record an import error if the cell isn't empty and the attribute doesn't meet format requirements
                                if (masterValue == null && masterType != null && !string.IsNullOrEmpty(curColumn))
                                {
                                    result.Errors.Add(new PanelistImportErrors(UpdatePanelistError.InvalidValue, line));
                                    continue;
                                }

                                //Coerce type and update attribute if possible
                                if (masterValue != null && masterValue is string stringValue)
                                {
                                    masterValue = InputSanitizer.SanitizeRequestInput(stringValue);
                                }
                                // A failure from the attribute service is recorded as
                                // UnknownPanelist with the cell and line, and the remaining cells
                                // still run.
                                try
                                {
                                    panelistAttributeService.UpdatePanelistAttribute(id, masterProperty.Id, Convert.ToString(masterValue));
                                }
                                catch (Exception)
                                {
                                    result.Errors.Add(new PanelistImportErrors(UpdatePanelistError.UnknownPanelist, string.Format("{0}={1}, ln# {2}={3}", curHeader, curColumn, lineCount, line)));
                                }
                            }
                        }
                    }

                    // Counts each line that passed the column-count and id checks, whether or not
                    // all its cells were applied.
                    result.ImportedCount++;
                }
            }

            // columnErrors is never incremented in this method, so every summary count is zero;
            // the per-cell details travel in UpdateErrors.
            var summary = GetSummary(headerItems, columnErrors);
            summary.UpdateErrors = result.Errors ?? new List<PanelistImportErrors>();

            repository.UpdateImportation(panelId, importationId, result.ImportedCount, summary);

            return result;
        }

        /// <summary>
        /// DateTime and Boolean get the project's own converters. Type.GetTypeCode reports Object
        /// for Nullable types, so nullable dates and flags use TypeDescriptor's converter, as do
        /// all other types.
        /// </summary>
        private TypeConverter GetTypeConverter(Type type)
        {
            if (Type.GetTypeCode(type) == TypeCode.DateTime)
            {
                return new Evsano.Utilities.CustomDateConverter();
            }
            if (Type.GetTypeCode(type) == TypeCode.Boolean)
            {
                return new Evsano.Utilities.CustomBooleanConverter();
            }
            return System.ComponentModel.TypeDescriptor.GetConverter(type);
        }

        /// <summary>
        /// Fallback for unparsable cells: the current UTC time for DateTime rather than
        /// DateTime.MinValue, otherwise Activator's result, which is the default for value types.
        /// </summary>
        private object CreateInstance(Type type)
        {
            if (Type.GetTypeCode(type) == TypeCode.DateTime)
            {
                return DateTime.UtcNow;
            }
            return Activator.CreateInstance(type);
        }

        /// <summary>
        /// The fallback delegate runs only for input the converter rejects, which is how callers
        /// count errors; valid input is converted with the invariant culture and no descriptor
        /// context.
        /// </summary>
        private object GetValueByColumnType(TypeConverter typeConverter, string columnValue, Func<object> invalidFormatValue)
        {
            if (!typeConverter.IsValid(columnValue))
            {
                return invalidFormatValue();
            }

            return typeConverter.ConvertFromString(null, System.Globalization.CultureInfo.InvariantCulture, columnValue);
        }

        /// <summary>
        /// Matches the StandardName of the host's installed time zones without regard to case, not
        /// the zone id, so the accepted values depend on the machine.
        /// </summary>
        bool IsValidTimeZone(string timeZone)
        {
            return TimeZoneInfo.GetSystemTimeZones().ToArray().Any(l => l.StandardName.Equals(timeZone, StringComparison.InvariantCultureIgnoreCase));
        }

        /// <summary>
        /// Accepts neutral culture names only, compared without regard to case: "en" or "FR" pass,
        /// while "en-US" does not.
        /// </summary>
        bool IsValidLanguage(string language)
        {
            return CultureInfo.GetCultures(CultureTypes.NeutralCultures).Any(l => l.Name.Equals(language, StringComparison.InvariantCultureIgnoreCase));
        }
    }
}
