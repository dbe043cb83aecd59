-- Tables that Torrira.Data.QuestionnaireManager reads (plain SQL for SQL Server and SQLite).
-- Project: the questionnaire of each project; Questionnaire: its name. Question / QuestionCode / LabelContent: the questionnaire's
-- questions, their choices and their texts per language; the codes of question LANG are the languages,
-- the first one primary. InterruptionCode: the questionnaire's call result codes in order.
CREATE TABLE Project (ID INT NOT NULL PRIMARY KEY, Questionnaire INT NOT NULL);
CREATE TABLE Questionnaire (ID INT NOT NULL PRIMARY KEY, Name VARCHAR(100) NOT NULL);
CREATE TABLE Question (Questionnaire INT NOT NULL, Alias VARCHAR(50) NOT NULL, Position INT NOT NULL, Mask VARCHAR(50) NULL,
    MinAnswers INT NULL, MaxAnswers INT NULL, CodeWidth INT NULL, HasOpenEnd INT NULL, MatrixNo INT NULL, MatrixLength INT NULL,
    MatrixLengthL2 INT NULL, MatrixLengthL3 INT NULL, MatrixLengthL4 INT NULL, LongLabel INT NULL, ShortLabel INT NULL,
    PRIMARY KEY (Questionnaire, Alias));
CREATE TABLE QuestionCode (Questionnaire INT NOT NULL, Alias VARCHAR(50) NOT NULL, Code VARCHAR(80) NOT NULL, Position INT NOT NULL,
    Label INT NULL, HasOpenEnd INT NULL, PRIMARY KEY (Questionnaire, Alias, Code));
CREATE TABLE LabelContent (Questionnaire INT NOT NULL, ID INT NOT NULL, Language VARCHAR(10) NOT NULL, Text VARCHAR(4000) NULL,
    PRIMARY KEY (Questionnaire, ID, Language));
CREATE TABLE InterruptionCode (Questionnaire INT NOT NULL, Code VARCHAR(10) NOT NULL, Position INT NOT NULL, PRIMARY KEY (Questionnaire, Code));
