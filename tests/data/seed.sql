-- Sample data for the database stand-in (stubs/database): two procedures with their maps,
-- stages, actions, forms, fields, roles, versions and scripts, a library, users, folders,
-- alerts, events, history, log entries, raised flags, sessions and workflows.
-- Loading it again puts every table back to this state.
TRUNCATE eAction, eAlert, eAssignment, eAttachment, eAttribute, eEvent, eField, eFolder, eForm,
	eHistory, eLibrary, eLog, eMap, eMSWorkflow, eMSWorkflowDefinition, eMSWorkflowInstance,
	eProcedure, eProcedureLibrary, eRaisedFlag, eRole, eServer, eSession, eStage, eStart, eUser;

INSERT INTO eServer VALUES ('FreeFlow', 'Microsoft SQL Server', 30, 60, 'guest', 5, '', 0, 1, '');

INSERT INTO eProcedure VALUES
	('Leave Request', localtimestamp - interval '10 days'),
	('Expense Claim', localtimestamp - interval '3 days');
INSERT INTO eLibrary VALUES
	('Common Functions', localtimestamp - interval '12 days'),
	('Mail Helpers', localtimestamp - interval '20 days');

-- Versions (type 3: procedure attachments), file types xep (procedure) and xel (library);
-- scripts (4 Script, 5 Jscript), file attachments (6), a folder attachment (0) and a map attachment (2).
INSERT INTO eAttachment (eKey, eContents, eSize, eVersion, eLoadedTime, eOwner, eDescription, eEngineVersion) VALUES
	(E'3\tLeave Request\t1.xep', convert_to('<procedure name="Leave Request" version="1"/>', 'UTF8'), 45, 1, localtimestamp - interval '30 days', 'alice', 'First issue', '7.6'),
	(E'3\tLeave Request\t2.xep', convert_to('<procedure name="Leave Request" version="2"/>', 'UTF8'), 45, 2, localtimestamp - interval '10 days', 'alice', 'Manager approval', '7.6'),
	(E'3\tExpense Claim\t1.xep', convert_to('<procedure name="Expense Claim" version="1"/>', 'UTF8'), 45, 1, localtimestamp - interval '3 days', 'bob', 'First issue', '7.6'),
	(E'3\tCommon Functions\t1.xel', convert_to('<library name="Common Functions" version="1"/>', 'UTF8'), 46, 1, localtimestamp - interval '40 days', 'carol', 'Dates', '7.6'),
	(E'3\tCommon Functions\t2.xel', convert_to('<library name="Common Functions" version="2"/>', 'UTF8'), 46, 2, localtimestamp - interval '12 days', 'carol', 'Dates and mail', '7.6'),
	(E'3\tMail Helpers\t1.xel', convert_to('<library name="Mail Helpers" version="1"/>', 'UTF8'), 42, 1, localtimestamp - interval '20 days', 'carol', 'Mail', '7.6');
INSERT INTO eAttachment (eKey, eContents, eSize) VALUES
	(E'4\tLeave Request\tHelpers', convert_to('Function DaysLeft(n)' || chr(10) || '  DaysLeft = 25 - n' || chr(10) || 'End Function', 'UTF8'), 53),
	(E'5\tLeave Request\tValidation', decode('7b00350030003100460032003300350046002d0037003500460030002d0034003900360034002d0039004100370039002d004100450036003300350030004200420039003100380043007d005a006e00560075005900330052007000620032003400670064006d004600730061005700520068006400470055006f004b00530042003700490048004a006c0064004800560079006200690041006c0052004700460035006300790041002b0049004400410037004900480030003d000000', 'hex'), 190),
	(E'4\toa\tLdapLogin', convert_to('return Ldap.Authenticate(user, password);', 'UTF8'), 41),
	(E'4\toa\tguest', convert_to('return user == "guest";', 'UTF8'), 23),
	(E'6\t\tpolicy.txt', convert_to('Leave policy: 25 days a year.', 'UTF8'), 29),
	(E'6\t\trates.csv', convert_to('currency,rate' || chr(10) || 'EUR,1.0' || chr(10) || 'GBP,1.17', 'UTF8'), 30),
	(E'0\tF0001\tdoctor.txt', convert_to('Note from the doctor.', 'UTF8'), 21),
	(E'2\tLeave\tcalendar.txt', convert_to('Public holidays: 1 Jan, 25 Dec.', 'UTF8'), 31);

INSERT INTO eProcedureLibrary VALUES
	('Leave Request', 1, 'Common Functions', 1),
	('Leave Request', 2, 'Common Functions', 2),
	('Leave Request', 2, 'Mail Helpers', 1),
	('Expense Claim', 1, 'Common Functions', 2);

INSERT INTO eMap VALUES
	('Leave', 'Leave Request', 'Leave for %Originator', 'LV', 'everybody', 'LeaveData', 4, 3, 0, 0, 0),
	('Expense', 'Expense Claim', 'Expenses of %Originator', 'EX', 'everybody', 'ExpenseData', 4, 1, 1, 0, 0);

INSERT INTO eStage VALUES
	('Leave', 'Submitted', 0, 'Manager', 'Originator', 1, 'Summary,Details', 'Notify(%Manager)', ''),
	('Leave', 'Approved', 0, '', 'Originator', 0, 'Summary', 'Notify(%Originator)', 'Archive()'),
	('Leave', 'Rejected', 0, '', 'Originator', 0, '', '', ''),
	('Expense', 'Submitted', 0, 'Accounts', 'Originator', 2, 'Summary', 'CheckBudget(%Amount)', ''),
	('Expense', 'Paid', 0, '', 'Originator', 0, '', '', '');

-- eUserPage: a form name, '?' an initiation action, '!' a note action.
INSERT INTO eAction (eMapName, eActionName, eActionID, eStageName, eToStage, eUserPage, eActionType, eDoCopy, eAlertMessage, eChainedAction, eChain, eFlag, eRaiseFlag, eUserAccess, eAfterTime, eRemoveFromToDoList, eFieldUsage, eOnInvoke, eOnCommit) VALUES
	('Leave', 'New Leave', 1, '', 'Submitted', 'LeaveForm', 0, 0, 'New leave request', '', 0, '', '', 'everybody', '', 0, '', '', 'SetDays(%Days)'),
	('Leave', 'Approve', 2, 'Submitted', 'Approved', 'ApproveForm', 0, 0, 'Leave approved', '', 0, '', 'LeaveApproved', 'Manager', '', 0, '', '', 'Notify(%Originator)'),
	('Leave', 'Reject', 3, 'Submitted', 'Rejected', 'ApproveForm', 0, 0, 'Leave rejected', '', 0, '', '', 'Manager', '', 0, '', '', ''),
	('Leave', 'Add Note', 4, 'Submitted', '', '!', 0, 0, '', '', 0, '', '', 'everybody', '', 0, '', '', ''),
	('Leave', 'Escalate', 5, 'Submitted', 'Submitted', '', 0, 0, 'Escalated', '', 0, '', '', '', '3d', 0, '', '', ''),
	('Expense', 'New Claim', 1, '', 'Submitted', 'ClaimForm', 0, 0, 'New claim', '', 0, '', '', 'everybody', '', 0, '', 'LoadRates()', ''),
	('Expense', 'Pay', 2, 'Submitted', 'Paid', 'ClaimForm', 0, 0, 'Claim paid', '', 0, 'LeaveApproved', '', 'Accounts', '', 1, '', '', 'Pay(%Amount)');

INSERT INTO eStart VALUES
	('Leave Request', 'Leave', 'New Leave', 'Forms', 'Ask for days off'),
	('Expense Claim', 'Expense', 'New Claim', 'Forms', 'Claim back expenses');

INSERT INTO eForm VALUES
	('Leave Request', 'LeaveForm', 'LoadBalance()', ''),
	('Leave Request', 'ApproveForm', '', 'CheckBalance(%Days)'),
	('Expense Claim', 'ClaimForm', 'LoadRates()', '');

INSERT INTO eField VALUES
	('Leave Request', 'LeaveForm', 'Days', 1, 'Min=1;Max=25', 'Recalc(%Days)', '%Days', 0, 1, '', ''),
	('Leave Request', 'LeaveForm', 'Balance', 2, '', '', 'Balance(%Originator)', 1, 0, '', ''),
	('Leave Request', 'ApproveForm', 'Comment', 1, '', '', '', 0, 0, '', ''),
	('Expense Claim', 'ClaimForm', 'Amount', 1, 'Currency=EUR', '', '%Amount', 0, 0, '', ''),
	('Expense Claim', 'ClaimForm', 'Rates', 2, '', '', '', 0, 0, 'currency,rate', 'Rates');

INSERT INTO eRole VALUES
	('Leave Request', 'Manager'),
	('Leave Request', 'everybody'),
	('Expense Claim', 'Manager'),
	('Expense Claim', 'Accounts'),
	('Expense Claim', 'everybody');

INSERT INTO eUser VALUES
	('alice', 'secret', 'alice@example.org', 'cn=alice,o=freeflow', 'o=freeflow', '', 1),
	('bob', '', 'bob@example.org', 'cn=bob,o=freeflow', 'o=freeflow', 'alice', 0),
	('carol', 'pass', 'carol@example.org', '', '', 'alice', 0),
	('guest', '', '', '', '', '', 0);

INSERT INTO eAssignment VALUES
	('Manager', 'alice', ' '),
	('Accounts', 'bob', ' '),
	('Accounts', 'carol', ' ');

INSERT INTO eAttribute VALUES
	('alice', 'Department', 'HR'),
	('alice', 'Phone', '1234'),
	('bob', 'Department', 'Finance');

INSERT INTO eFolder VALUES
	('F0001', 'LV0001', 'Leave', 'Submitted', 'Leave for bob', 2, 'Holiday', 'New leave request', 'bob', NULL,
		localtimestamp + interval '5 days', localtimestamp - interval '1 day', localtimestamp - interval '2 days', localtimestamp - interval '2 days', 0, NULL, NULL, NULL),
	('F0002', 'LV0002', 'Leave', 'Approved', 'Leave for carol', 1, 'Sick', 'Leave approved', 'carol', NULL,
		localtimestamp - interval '1 day', localtimestamp - interval '5 days', localtimestamp - interval '9 days', localtimestamp - interval '5 days', 1, NULL, NULL, NULL),
	('F0003', 'EX0001', 'Expense', 'Submitted', 'Expenses of bob', 1, 'Travel', 'New claim', 'bob', 'F0001',
		localtimestamp + interval '9 days', NULL, localtimestamp - interval '1 day', localtimestamp - interval '1 day', 0, 'alice', 'Pay', localtimestamp - interval '1 hour');

-- The maps' own tables: one row of custom variables per folder.
DROP TABLE IF EXISTS LeaveData, ExpenseData;
CREATE TABLE LeaveData (eFolderID varchar(32) PRIMARY KEY, Days int CONSTRAINT eConstraintLeaveDataDays CHECK (Days >= 0), Reason varchar(255));
CREATE TABLE ExpenseData (eFolderID varchar(32) PRIMARY KEY, Amount numeric(10, 2), Currency varchar(3));
INSERT INTO LeaveData VALUES ('F0001', 5, 'Summer holiday'), ('F0002', 2, 'Flu');
INSERT INTO ExpenseData VALUES ('F0003', 120.50, 'EUR');

-- eAlertType: ' ' to-do, '!' watch, '~' deletion. F0099 has no folder.
INSERT INTO eAlert VALUES
	(' ', localtimestamp - interval '2 days', 'alice', 'F0001', 'LV0001', 'New leave request', 'Leave for bob', 2, 'Leave', 'Submitted', 'FreeFlow', localtimestamp + interval '5 days', localtimestamp - interval '1 day', 'Holiday', 1),
	('!', localtimestamp - interval '2 days', 'bob', 'F0001', 'LV0001', 'New leave request', 'Leave for bob', 2, 'Leave', 'Submitted', 'FreeFlow', localtimestamp + interval '5 days', NULL, 'Holiday', 1),
	(' ', localtimestamp - interval '1 day', 'bob', 'F0003', 'EX0001', 'New claim', 'Expenses of bob', 1, 'Expense', 'Submitted', 'FreeFlow', localtimestamp + interval '9 days', NULL, 'Travel', 1),
	('~', localtimestamp - interval '40 days', 'carol', 'F0002', 'LV0002', 'Leave approved', 'Leave for carol', 1, 'Leave', 'Approved', 'FreeFlow', localtimestamp - interval '1 day', NULL, 'Sick', 1),
	('~', localtimestamp - interval '2 days', 'alice', 'F0002', 'LV0002', 'Leave approved', 'Leave for carol', 1, 'Leave', 'Approved', 'FreeFlow', localtimestamp - interval '1 day', NULL, 'Sick', 1),
	(' ', localtimestamp - interval '60 days', 'carol', 'F0099', 'LV0099', 'Gone', 'Deleted folder', 0, 'Leave', 'Submitted', 'FreeFlow', localtimestamp - interval '50 days', NULL, '', NULL);

INSERT INTO eEvent VALUES
	('F0001', 'Leave', 'Escalate', localtimestamp + interval '3 days', NULL, NULL),
	('F0003', 'Expense', 'Pay', localtimestamp - interval '1 hour', 'LeaveApproved', 'F0001'),
	('F0098', 'Leave', 'Escalate', localtimestamp - interval '30 days', NULL, NULL);

INSERT INTO eRaisedFlag VALUES
	('LeaveApproved', 'F0002', 'alice', localtimestamp - interval '5 days', ''),
	('LeaveApproved', 'F0001', 'alice', localtimestamp - interval '1 hour', 'Days=5');

INSERT INTO eHistory VALUES
	('F0001', localtimestamp - interval '2 days', localtimestamp - interval '2 days', '', 'Submitted', 'New Leave', 'bob', 'New leave request', '', 1),
	('F0001', localtimestamp - interval '1 day', NULL, 'Submitted', 'Submitted', 'Add Note', 'alice', '', 'Please add the dates.', 1),
	('F0002', localtimestamp - interval '9 days', localtimestamp - interval '9 days', '', 'Submitted', 'New Leave', 'carol', 'New leave request', '', 1),
	('F0002', localtimestamp - interval '5 days', localtimestamp - interval '5 days', 'Submitted', 'Approved', 'Approve', 'alice', 'Leave approved', 'Get well soon.', 1),
	('F0003', localtimestamp - interval '1 day', localtimestamp - interval '1 day', '', 'Submitted', 'New Claim', 'bob', 'New claim', '', 1);

-- eSource: 'Designer' (publishing), 'Engine' (errors), 'Authentication' (failures).
INSERT INTO eLog (eSource, eTime, eProcedureName, eFolderID, eUserName, eDescription, eDetails, eDetectedByClass, eDetectedByMethod) VALUES
	('Designer', localtimestamp - interval '10 days', 'Leave Request', NULL, 'alice', 'Published version 2', 'Leave Request 2 published', 'Publisher', 'Publish'),
	('Designer', localtimestamp - interval '3 days', 'Expense Claim', NULL, 'bob', 'Published version 1', 'Expense Claim 1 published', 'Publisher', 'Publish'),
	('Engine', localtimestamp - interval '1 day', 'Leave Request', 'F0001', 'alice', 'Script error', '%User.Error: Balance undefined', 'ScriptHost', 'Run'),
	('Authentication', localtimestamp - interval '45 days', NULL, NULL, 'mallory', 'Logon failed', 'Wrong password', 'Authenticator', 'LogOn'),
	('Authentication', localtimestamp - interval '1 day', NULL, NULL, 'bob', 'Logon failed', 'Wrong password', 'Authenticator', 'LogOn');

INSERT INTO eSession VALUES
	('{7D7C1F3A-1111-4C2B-9E51-0A0000000001}', 'alice', localtimestamp - interval '2 hours', localtimestamp - interval '5 minutes', '127.0.0.1'),
	('{7D7C1F3A-1111-4C2B-9E51-0A0000000002}', 'bob', localtimestamp - interval '1 hour', localtimestamp - interval '1 minute', '127.0.0.1');

INSERT INTO eMSWorkflow VALUES
	('{3F2504E0-4F89-11D3-9A0C-0305E82C3301}', 'Order Fulfilment'),
	('{3F2504E0-4F89-11D3-9A0C-0305E82C3302}', 'Invoice Matching');
INSERT INTO eMSWorkflowDefinition VALUES
	('3f2504e0-4f89-11d3-9a0c-0305e82c3311', 'Order Fulfilment', localtimestamp - interval '30 days', '1.0.0.0', 'Orders.Fulfilment', 'Orders, Version=1.0.0.0'),
	('3f2504e0-4f89-11d3-9a0c-0305e82c3312', 'Order Fulfilment', localtimestamp - interval '5 days', '1.1.0.0', 'Orders.Fulfilment', 'Orders, Version=1.1.0.0'),
	('3f2504e0-4f89-11d3-9a0c-0305e82c3321', 'Invoice Matching', localtimestamp - interval '8 days', '2.0.0.0', 'Invoices.Matching', 'Invoices, Version=2.0.0.0');
INSERT INTO eMSWorkflowInstance VALUES
	('{3F2504E0-4F89-11D3-9A0C-0305E82C3331}', '3f2504e0-4f89-11d3-9a0c-0305e82c3311', 'F0001', localtimestamp - interval '2 days'),
	('{3F2504E0-4F89-11D3-9A0C-0305E82C3332}', '3f2504e0-4f89-11d3-9a0c-0305e82c3321', 'F0003', localtimestamp - interval '1 day');
