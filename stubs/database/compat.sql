-- Stands in for SQL Server's dialect as the engine's given SQL uses it, on the PostgreSQL
-- database stand-in (stubs/database): GETDATE(), + on strings, date minus whole days, and
-- the sysobjects catalogue view. (CONVERT and WITH (NOLOCK) are rewritten by shim.c.)

CREATE OR REPLACE FUNCTION getdate() RETURNS timestamp LANGUAGE sql STABLE
	AS 'SELECT localtimestamp';

-- 'a' + 'b' concatenates strings.
CREATE OPERATOR + (LEFTARG = text, RIGHTARG = text, FUNCTION = textcat);

-- GETDATE() - 7 is seven days earlier.
CREATE OR REPLACE FUNCTION timestamp_minus_days(timestamp, integer) RETURNS timestamp
	LANGUAGE sql IMMUTABLE AS 'SELECT $1 - $2 * interval ''1 day''';
CREATE OPERATOR - (LEFTARG = timestamp, RIGHTARG = integer, FUNCTION = timestamp_minus_days);

-- Tables and constraints by name; names compare without regard to case, as on SQL Server.
CREATE OR REPLACE VIEW sysobjects AS
	SELECT relname::citext AS name, 'U'::text AS xtype FROM pg_class
		WHERE relkind = 'r' AND relnamespace = 'public'::regnamespace
	UNION ALL
	SELECT conname::citext, 'C' FROM pg_constraint
		WHERE connamespace = 'public'::regnamespace;
