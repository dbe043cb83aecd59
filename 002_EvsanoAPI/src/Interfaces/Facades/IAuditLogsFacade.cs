/*
 * Declares audit logging steps whose types chain: modified ObjectStateEntry items feed
 * GetAuditLogsByEntity, its entity-and-log pairs go to SetAuditLogValuesAfterCreation, and the
 * logs are then saved.
 */
using Evsano.API.Admin;
using System;
using System.Collections.Generic;
using System.Data.Objects;

namespace Evsano.API.Interfaces.Facades
{
    public interface IAuditLogsFacade
    {
        IEnumerable<ObjectStateEntry> GetModifiedEntries();

        IEnumerable<Tuple<IAuditable, AuditLogDTO>> GetAuditLogsByEntity(IEnumerable<ObjectStateEntry> entries);

        void SetAuditLogValuesAfterCreation(IEnumerable<Tuple<IAuditable, AuditLogDTO>> logsByEntity);

        void SaveAuditLogs(IEnumerable<AuditLogDTO> logs);
    }
}
