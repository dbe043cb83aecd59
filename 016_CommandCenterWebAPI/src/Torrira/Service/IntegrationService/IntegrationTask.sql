-- The integration service's task queue in the system database (IntegrationServiceDataManager).
IF OBJECT_ID(N'[IntegrationTask]') IS NULL
CREATE TABLE [IntegrationTask] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Type] int NOT NULL,
    [ProxyType] int NOT NULL,
    [Status] int NOT NULL,
    [ProjectId] int NOT NULL,
    [Parameters] nvarchar(max) NULL,
    [ScheduleDateTime] datetime NULL,
    [CreatedBy] int NOT NULL,
    [CreationDate] datetime NOT NULL
);
