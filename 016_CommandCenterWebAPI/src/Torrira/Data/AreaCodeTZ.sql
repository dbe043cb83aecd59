-- The area codes that give a phone number's time zone, in the system database (TimeZones; the respondent import reads them).
IF OBJECT_ID(N'[AreaCodeTZ]') IS NULL
CREATE TABLE [AreaCodeTZ] (
    [id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Code] nvarchar(10) NOT NULL,
    [Exchange] nvarchar(10) NOT NULL,
    [TimeZone] int NOT NULL
);
