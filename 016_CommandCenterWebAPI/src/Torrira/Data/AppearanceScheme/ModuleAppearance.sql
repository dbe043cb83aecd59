-- The appearance properties of each module in the system database (AppearanceManager).
IF OBJECT_ID(N'[ModuleAppearance]') IS NULL
CREATE TABLE [ModuleAppearance] (
    [ProjectId] int NOT NULL,
    [ModuleId] int NOT NULL,
    [PropertyName] nvarchar(100) NOT NULL,
    [PropertyValue] nvarchar(max) NOT NULL,
    [ModifiedBy] int NOT NULL,
    [ModifiedDate] datetime NOT NULL,
    PRIMARY KEY ([ProjectId], [ModuleId], [PropertyName])
);
