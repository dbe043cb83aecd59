-- The appearance schemes of each company in the system database (SchemeManager).
IF OBJECT_ID(N'[AppearanceScheme]') IS NULL
CREATE TABLE [AppearanceScheme] (
    [id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [companyId] int NOT NULL,
    [UserId] int NOT NULL,
    [name] nvarchar(200) NOT NULL,
    [data] nvarchar(max) NOT NULL
);
