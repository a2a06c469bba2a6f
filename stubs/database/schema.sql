-- Stands in for the workflow engine's database schema (SQL Server) on the PostgreSQL database
-- stand-in (stubs/database): the engine's tables with the columns the code reads. Names are
-- unquoted (PostgreSQL folds them to lower case; ODBC name lookups ignore case).
-- Flags are smallint 0/1, as SQL Server's bit columns read back as numbers here.

CREATE TABLE eAction (
	eMapName varchar(64) NOT NULL,
	eActionName varchar(64) NOT NULL,
	eActionID int NOT NULL DEFAULT 0,
	eStageName varchar(64),
	eToStage varchar(64),
	eUserPage varchar(64),
	eActionType smallint NOT NULL DEFAULT 0,
	eDoCopy smallint,
	eAlertMessage varchar(255),
	eChainedAction varchar(64),
	eChain smallint,
	eFlag varchar(64),
	eRaiseFlag varchar(64),
	eUserAccess text,
	eAfterTime text,
	eRemoveFromToDoList smallint NOT NULL DEFAULT 0,
	eFieldUsage text,
	eOnInvoke text,
	eOnCommit text
);

-- Alerts: eAlertType ' ' to-do, '!' watch, '~' deletion.
CREATE TABLE eAlert (
	eAlertType char(1) NOT NULL DEFAULT ' ',
	eAlertTime timestamp NOT NULL DEFAULT localtimestamp,
	eUserName varchar(64) NOT NULL,
	eFolderID varchar(32) NOT NULL,
	eFolderName varchar(255),
	eAlertMessage varchar(255),
	eSubject varchar(255),
	ePriority int NOT NULL DEFAULT 0,
	eMapName varchar(64),
	eStageName varchar(64),
	eEngineName varchar(64),
	eDeadline timestamp NOT NULL DEFAULT '1900-01-01',
	eUpdated timestamp,
	eCategory varchar(64),
	eAlertNr int
);

CREATE TABLE eAssignment (
	eRoleName varchar(64) NOT NULL,
	eUserName varchar(64) NOT NULL,
	eFolderID varchar(32) NOT NULL DEFAULT ' '
);

-- eKey is "type<TAB>owner<TAB>file" (type: the number of AttachmentType). Published procedure
-- and library versions are attachments of type 3 (Procedure) whose owner is the procedure or
-- library and whose file is "<version>.<file type>"; the version columns describe them.
CREATE TABLE eAttachment (
	eKey varchar(400) NOT NULL PRIMARY KEY,
	eContents bytea,
	eSize int,
	eVersion int,
	eLoadedTime timestamp,
	eOwner varchar(64),
	eDescription varchar(255),
	eEngineVersion varchar(32)
);

CREATE TABLE eAttribute (
	eUserName varchar(64) NOT NULL,
	eAttribute varchar(64) NOT NULL,
	eValue varchar(255)
);

-- Events waiting for the engine (timers and raised flags acted on by a folder).
CREATE TABLE eEvent (
	eFolderID varchar(32) NOT NULL,
	eMapName varchar(64),
	eActionName varchar(64),
	eEventTime timestamp NOT NULL DEFAULT localtimestamp,
	eFlagName varchar(64),
	eFlagFolderID varchar(32)
);

CREATE TABLE eField (
	eProcedureName varchar(64) NOT NULL,
	eFormName varchar(64) NOT NULL,
	eFieldName varchar(64) NOT NULL,
	eFieldID int NOT NULL DEFAULT 0,
	eOptions text,
	eOnUpdate text,
	eDataValue text,
	eDependent smallint NOT NULL DEFAULT 0,
	eHasDependants smallint NOT NULL DEFAULT 0,
	eColumnList text,
	eDataSet text
);

CREATE TABLE eFolder (
	eFolderID varchar(32) NOT NULL PRIMARY KEY,
	eFolderName varchar(255),
	eMapName varchar(64),
	eStageName varchar(64),
	eSubject varchar(255),
	ePriority int NOT NULL DEFAULT 0,
	eCategory varchar(64),
	eAlertMessage varchar(255),
	eOriginator varchar(64),
	eParentFolderID varchar(32),
	eDeadline timestamp,
	eUpdated timestamp,
	eCreated timestamp,
	eEntryTime timestamp,
	eArchived smallint NOT NULL DEFAULT 0,
	eLockedBy varchar(64),
	eLockedAction varchar(64),
	eLockedSince timestamp
);

CREATE TABLE eForm (
	eProcedureName varchar(64) NOT NULL,
	eFormName varchar(64) NOT NULL,
	eOnLoad text,
	eOnSave text
);

-- A folder's history: one row per action taken on it.
CREATE TABLE eHistory (
	eFolderID varchar(32) NOT NULL,
	eEventTime timestamp NOT NULL,
	eEntryTime timestamp,
	eFromStage varchar(64),
	eToStage varchar(64),
	eActionName varchar(64),
	eUserName varchar(64),
	eAlertMessage varchar(255),
	eNotes text,
	eVersion int
);

CREATE TABLE eLibrary (
	eLibraryName varchar(64) NOT NULL PRIMARY KEY,
	eLoadedTime timestamp NOT NULL
);

-- The designer log: publishing, engine errors and authentication failures (eSource).
CREATE TABLE eLog (
	eLogID serial PRIMARY KEY,
	eSource varchar(32) NOT NULL,
	eTime timestamp NOT NULL DEFAULT localtimestamp,
	eProcedureName varchar(64),
	eFolderID varchar(32),
	eUserName varchar(64),
	eDescription varchar(255),
	eDetails text,
	eDetectedByClass varchar(128),
	eDetectedByMethod varchar(128)
);

CREATE TABLE eMap (
	eMapName varchar(64) NOT NULL PRIMARY KEY,
	eProcedureName varchar(64) NOT NULL,
	eSubject varchar(255),
	ePrefix varchar(16),
	eLimitAccessTo text,
	eTableName varchar(64),
	eSuffixSize int NOT NULL DEFAULT 0,
	eCurrentSuffix int NOT NULL DEFAULT 0,
	eDelegateEvents smallint NOT NULL DEFAULT 0,
	eDelegateEventsBeforeLocal smallint NOT NULL DEFAULT 0,
	eIsAdministration smallint NOT NULL DEFAULT 0
);

-- Its presence marks schema 7.6 (workflows).
CREATE TABLE eMSWorkflow (
	eWorkflowGuid varchar(38) NOT NULL PRIMARY KEY,
	eWorkflowName varchar(128) NOT NULL
);

CREATE TABLE eMSWorkflowDefinition (
	eWorkflowGuid varchar(38) NOT NULL PRIMARY KEY,
	eWorkflowName varchar(128) NOT NULL,
	eLoadedTime timestamp NOT NULL,
	eFileVersion varchar(32),
	eFullyQualifiedTypeName varchar(255),
	eFullyQualifiedAssemblyName varchar(255)
);

CREATE TABLE eMSWorkflowInstance (
	eInstanceGuid varchar(38) NOT NULL PRIMARY KEY,
	eWorkflowGuid varchar(38) NOT NULL,
	eFolderID varchar(32),
	eStarted timestamp
);

CREATE TABLE eProcedure (
	eProcedureName varchar(64) NOT NULL PRIMARY KEY,
	eLoadedTime timestamp NOT NULL
);

-- Which procedure versions use which library versions.
CREATE TABLE eProcedureLibrary (
	eProcedureName varchar(64) NOT NULL,
	eProcedureVersion int NOT NULL,
	eLibraryName varchar(64) NOT NULL,
	eLibraryVersion int NOT NULL
);

CREATE TABLE eRaisedFlag (
	eFlagName varchar(64) NOT NULL,
	eFolderID varchar(32),
	eUserName varchar(64),
	eRaisedTime timestamp NOT NULL DEFAULT localtimestamp,
	eData text
);

CREATE TABLE eRole (
	eProcedureName varchar(64) NOT NULL,
	eRoleName varchar(64) NOT NULL
);

-- One row; the marker columns eKeepAliveInterval (6.6), eNotification (7.0),
-- eDeleteDeletionAlerts (7.0.1) and eEventHandlerFunction (7.5) give the schema version.
CREATE TABLE eServer (
	eServerName varchar(64) NOT NULL,
	eDatabaseType varchar(64) NOT NULL,
	eFolderLockTimeout int NOT NULL,
	eSessionTimeout int NOT NULL,
	eGuestUserName varchar(64),
	eKeepAliveInterval int NOT NULL,
	eNotification text,
	eDeleteDeletionAlerts smallint NOT NULL,
	eDoAlertGeneration smallint NOT NULL,
	eEventHandlerFunction varchar(255)
);
INSERT INTO eServer VALUES ('FreeFlow', 'Microsoft SQL Server', 30, 60, 'guest', 5, '', 0, 1, '');

CREATE TABLE eSession (
	eSessionID varchar(38) NOT NULL PRIMARY KEY,
	eUserName varchar(64) NOT NULL,
	eLogonTime timestamp NOT NULL,
	eLastAccess timestamp,
	eClientAddress varchar(64)
);

CREATE TABLE eStage (
	eMapName varchar(64) NOT NULL,
	eStageName varchar(64) NOT NULL,
	eStageType smallint NOT NULL DEFAULT 0,
	eToDoList text,
	eTrackList text,
	ePriority smallint NOT NULL DEFAULT 0,
	eFolderPages text,
	eOnEntry text,
	eOnExit text
);

-- Creation actions: how a map's blank form is offered (group and description).
CREATE TABLE eStart (
	eProcedureName varchar(64) NOT NULL,
	eMapName varchar(64) NOT NULL,
	eActionName varchar(64) NOT NULL,
	eGroupName varchar(64),
	eDescription varchar(255)
);

CREATE TABLE eUser (
	eUserName varchar(64) NOT NULL PRIMARY KEY,
	ePassword varchar(128),
	eEmailAddress varchar(255),
	eDistinguishedName varchar(255),
	eDirectoryTree varchar(255),
	eReportsTo varchar(64),
	eDeliverAlertsByEmail smallint NOT NULL DEFAULT 0
);
