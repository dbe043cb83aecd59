-- The call-back shifts of each project (CallBackShift; the shift controller and the PNT import read and write them),
-- in the system database. The start and end times are kept in UTC (dbo.VX_fn_FromUTC / VX_fn_ToUTC convert them).
IF OBJECT_ID(N'[CallBackShift]') IS NULL
CREATE TABLE [CallBackShift] (
    [ProjectId] int NOT NULL,
    [ShiShift] int NOT NULL,
    [ShiWeekDay] int NOT NULL,
    [ShiStartTime] datetime NULL,
    [ShiEndTime] datetime NULL,
    [ModifiedBy] int NULL,
    [Modified] datetime NULL,
    PRIMARY KEY ([ProjectId], [ShiShift])
);
