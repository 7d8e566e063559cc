-- Stands in for SQL Server: PostgreSQL functions with the names and behaviour of the SQL Server
-- functions that the project's given SQL calls (ISNULL, GETDATE, DATEADD, ...), and a
-- sys.databases view, so that SQL written for SQL Server runs unchanged on PostgreSQL.
-- Load it into the database before the schema: psql -d prireza -f stubs/sqlserver/compat.sql
-- Names follow the schema's rule: unquoted, so they fold to lower case.

-- ISNULL(value, replacement): replacement when value is NULL.
CREATE OR REPLACE FUNCTION isnull(anyelement, anyelement) RETURNS anyelement
    LANGUAGE sql IMMUTABLE AS 'SELECT COALESCE($1, $2)';
CREATE OR REPLACE FUNCTION isnull(smallint, smallint) RETURNS smallint
    LANGUAGE sql IMMUTABLE AS 'SELECT COALESCE($1, $2)';
CREATE OR REPLACE FUNCTION isnull(integer, integer) RETURNS integer
    LANGUAGE sql IMMUTABLE AS 'SELECT COALESCE($1, $2)';
CREATE OR REPLACE FUNCTION isnull(bigint, bigint) RETURNS bigint
    LANGUAGE sql IMMUTABLE AS 'SELECT COALESCE($1, $2)';
CREATE OR REPLACE FUNCTION isnull(numeric, numeric) RETURNS numeric
    LANGUAGE sql IMMUTABLE AS 'SELECT COALESCE($1, $2)';
CREATE OR REPLACE FUNCTION isnull(real, real) RETURNS real
    LANGUAGE sql IMMUTABLE AS 'SELECT COALESCE($1, $2)';
CREATE OR REPLACE FUNCTION isnull(double precision, double precision) RETURNS double precision
    LANGUAGE sql IMMUTABLE AS 'SELECT COALESCE($1, $2)';
CREATE OR REPLACE FUNCTION isnull(text, text) RETURNS text
    LANGUAGE sql IMMUTABLE AS 'SELECT COALESCE($1, $2)';
CREATE OR REPLACE FUNCTION isnull(timestamp, timestamp) RETURNS timestamp
    LANGUAGE sql IMMUTABLE AS 'SELECT COALESCE($1, $2)';
CREATE OR REPLACE FUNCTION isnull(date, date) RETURNS date
    LANGUAGE sql IMMUTABLE AS 'SELECT COALESCE($1, $2)';
CREATE OR REPLACE FUNCTION isnull(boolean, boolean) RETURNS boolean
    LANGUAGE sql IMMUTABLE AS 'SELECT COALESCE($1, $2)';
CREATE OR REPLACE FUNCTION isnull(bytea, bytea) RETURNS bytea
    LANGUAGE sql IMMUTABLE AS 'SELECT COALESCE($1, $2)';

-- GETDATE() / GETUTCDATE() / SYSDATETIME(): the current local (UTC) time, without time zone.
CREATE OR REPLACE FUNCTION getdate() RETURNS timestamp
    LANGUAGE sql STABLE AS 'SELECT LOCALTIMESTAMP::timestamp';
CREATE OR REPLACE FUNCTION getutcdate() RETURNS timestamp
    LANGUAGE sql STABLE AS $$SELECT (now() AT TIME ZONE 'UTC')::timestamp$$;
CREATE OR REPLACE FUNCTION sysdatetime() RETURNS timestamp
    LANGUAGE sql STABLE AS 'SELECT LOCALTIMESTAMP::timestamp';

-- The date part names of DATEADD / DATEDIFF / DATEPART, as a PostgreSQL field name.
CREATE OR REPLACE FUNCTION sqlserver_datepart_name(text) RETURNS text
    LANGUAGE sql IMMUTABLE AS $$
    SELECT CASE lower($1)
        WHEN 'yy' THEN 'year' WHEN 'yyyy' THEN 'year' WHEN 'year' THEN 'year'
        WHEN 'qq' THEN 'quarter' WHEN 'q' THEN 'quarter' WHEN 'quarter' THEN 'quarter'
        WHEN 'mm' THEN 'month' WHEN 'm' THEN 'month' WHEN 'month' THEN 'month'
        WHEN 'dy' THEN 'doy' WHEN 'y' THEN 'doy' WHEN 'dayofyear' THEN 'doy'
        WHEN 'dd' THEN 'day' WHEN 'd' THEN 'day' WHEN 'day' THEN 'day'
        WHEN 'wk' THEN 'week' WHEN 'ww' THEN 'week' WHEN 'week' THEN 'week'
        WHEN 'dw' THEN 'dow' WHEN 'weekday' THEN 'dow'
        WHEN 'hh' THEN 'hour' WHEN 'hour' THEN 'hour'
        WHEN 'mi' THEN 'minute' WHEN 'n' THEN 'minute' WHEN 'minute' THEN 'minute'
        WHEN 'ss' THEN 'second' WHEN 's' THEN 'second' WHEN 'second' THEN 'second'
        WHEN 'ms' THEN 'millisecond' WHEN 'millisecond' THEN 'millisecond'
        ELSE lower($1) END $$;

-- DATEADD(part, number, date): date moved by number parts (part given as text: 'day', 'mm', ...).
CREATE OR REPLACE FUNCTION dateadd(text, numeric, timestamp) RETURNS timestamp
    LANGUAGE sql IMMUTABLE AS $$
    SELECT CASE sqlserver_datepart_name($1)
        WHEN 'year' THEN $3 + make_interval(years => $2::int)
        WHEN 'quarter' THEN $3 + make_interval(months => 3 * $2::int)
        WHEN 'month' THEN $3 + make_interval(months => $2::int)
        WHEN 'week' THEN $3 + make_interval(weeks => $2::int)
        WHEN 'doy' THEN $3 + make_interval(days => $2::int)
        WHEN 'dow' THEN $3 + make_interval(days => $2::int)
        WHEN 'day' THEN $3 + make_interval(days => $2::int)
        WHEN 'hour' THEN $3 + make_interval(hours => $2::int)
        WHEN 'minute' THEN $3 + make_interval(mins => $2::int)
        WHEN 'second' THEN $3 + make_interval(secs => $2::double precision)
        WHEN 'millisecond' THEN $3 + make_interval(secs => $2::double precision / 1000)
        END $$;

-- DATEDIFF(part, start, end): number of part boundaries crossed from start to end.
CREATE OR REPLACE FUNCTION datediff(text, timestamp, timestamp) RETURNS bigint
    LANGUAGE sql IMMUTABLE AS $$
    SELECT CASE sqlserver_datepart_name($1)
        WHEN 'year' THEN (date_part('year', $3) - date_part('year', $2))::bigint
        WHEN 'quarter' THEN ((date_part('year', $3) - date_part('year', $2)) * 4
                             + date_part('quarter', $3) - date_part('quarter', $2))::bigint
        WHEN 'month' THEN ((date_part('year', $3) - date_part('year', $2)) * 12
                           + date_part('month', $3) - date_part('month', $2))::bigint
        WHEN 'week' THEN ((date_trunc('day', $3)::date - date_part('dow', $3)::int)
                          - (date_trunc('day', $2)::date - date_part('dow', $2)::int))::bigint / 7
        WHEN 'hour' THEN floor(extract(epoch FROM date_trunc('hour', $3) - date_trunc('hour', $2)) / 3600)::bigint
        WHEN 'minute' THEN floor(extract(epoch FROM date_trunc('minute', $3) - date_trunc('minute', $2)) / 60)::bigint
        WHEN 'second' THEN floor(extract(epoch FROM date_trunc('second', $3) - date_trunc('second', $2)))::bigint
        WHEN 'millisecond' THEN floor(extract(epoch FROM $3 - $2) * 1000)::bigint
        ELSE ($3::date - $2::date)::bigint
        END $$;

-- DATEPART(part, date) and YEAR / MONTH / DAY(date); weekday counts 1 (Sunday) to 7.
CREATE OR REPLACE FUNCTION datepart(text, timestamp) RETURNS integer
    LANGUAGE sql IMMUTABLE AS $$
    SELECT CASE sqlserver_datepart_name($1)
        WHEN 'dow' THEN date_part('dow', $2)::int + 1
        ELSE date_part(sqlserver_datepart_name($1), $2)::int END $$;
CREATE OR REPLACE FUNCTION year(timestamp) RETURNS integer
    LANGUAGE sql IMMUTABLE AS $$SELECT date_part('year', $1)::int$$;
CREATE OR REPLACE FUNCTION month(timestamp) RETURNS integer
    LANGUAGE sql IMMUTABLE AS $$SELECT date_part('month', $1)::int$$;
CREATE OR REPLACE FUNCTION day(timestamp) RETURNS integer
    LANGUAGE sql IMMUTABLE AS $$SELECT date_part('day', $1)::int$$;

-- LEN(text): length without trailing blanks; DATALENGTH(text): bytes.
CREATE OR REPLACE FUNCTION len(text) RETURNS integer
    LANGUAGE sql IMMUTABLE AS $$SELECT length(rtrim($1, ' '))$$;
CREATE OR REPLACE FUNCTION datalength(text) RETURNS integer
    LANGUAGE sql IMMUTABLE AS 'SELECT octet_length($1)';

-- CHARINDEX(find, text[, start]): 1-based position of find in text (0 when absent).
CREATE OR REPLACE FUNCTION charindex(text, text) RETURNS integer
    LANGUAGE sql IMMUTABLE AS 'SELECT strpos($2, $1)';
CREATE OR REPLACE FUNCTION charindex(text, text, integer) RETURNS integer
    LANGUAGE sql IMMUTABLE AS $$
    SELECT CASE WHEN strpos(substr($2, greatest($3, 1)), $1) = 0 THEN 0
                ELSE strpos(substr($2, greatest($3, 1)), $1) + greatest($3, 1) - 1 END $$;

-- SPACE(n), REPLICATE(text, n).
CREATE OR REPLACE FUNCTION space(integer) RETURNS text
    LANGUAGE sql IMMUTABLE AS $$SELECT repeat(' ', $1)$$;
CREATE OR REPLACE FUNCTION replicate(text, integer) RETURNS text
    LANGUAGE sql IMMUTABLE AS 'SELECT repeat($1, $2)';

-- ISNUMERIC(text): 1 when the text is a number, else 0.
CREATE OR REPLACE FUNCTION isnumeric(text) RETURNS integer
    LANGUAGE sql IMMUTABLE AS $$
    SELECT CASE WHEN $1 ~ '^\s*[-+]?([0-9]+(\.[0-9]*)?|\.[0-9]+)([eE][-+]?[0-9]+)?\s*$' THEN 1 ELSE 0 END $$;

-- NEWID(): a random unique identifier (as text, 36 characters).
CREATE OR REPLACE FUNCTION newid() RETURNS text
    LANGUAGE sql VOLATILE AS $$
    SELECT lower(
        lpad(to_hex((random() * 4294967295)::bigint), 8, '0') || '-' ||
        lpad(to_hex((random() * 65535)::int), 4, '0') || '-4' ||
        lpad(to_hex((random() * 4095)::int), 3, '0') || '-' ||
        to_hex(8 + (random() * 3)::int) || lpad(to_hex((random() * 4095)::int), 3, '0') || '-' ||
        lpad(to_hex((random() * 281474976710655)::bigint), 12, '0')) $$;

-- bit = int: SQL Server compares a bit column with an integer ("LOGINDISABLED=0"); here the bit
-- columns are boolean, so boolean = integer compares the integer as a truth value.
CREATE OR REPLACE FUNCTION bool_eq_int(boolean, integer) RETURNS boolean
    LANGUAGE sql IMMUTABLE AS 'SELECT $1 = ($2 <> 0)';
DO $$ BEGIN
    IF NOT EXISTS (SELECT 1 FROM pg_operator WHERE oprname = '=' AND oprleft = 'boolean'::regtype AND oprright = 'integer'::regtype) THEN
        CREATE OPERATOR = (LEFTARG = boolean, RIGHTARG = integer, FUNCTION = bool_eq_int);
    END IF;
END $$;

-- DB_NAME(): the current database's name.
CREATE OR REPLACE FUNCTION db_name() RETURNS text
    LANGUAGE sql STABLE AS 'SELECT current_database()::text';

-- sys.databases: one row per database, with SQL Server's columns that the code reads
-- (compatibility_level 130 stands for a current server).
CREATE SCHEMA IF NOT EXISTS sys;
CREATE OR REPLACE VIEW sys.databases AS
    SELECT d.datname::text AS name,
           d.oid::integer AS database_id,
           130::smallint AS compatibility_level,
           d.datcollate::text AS collation_name,
           0::smallint AS state,
           'ONLINE'::text AS state_desc
    FROM pg_database d
    WHERE NOT d.datistemplate;

-- bit <> int: SQL Server compares a bit column with an integer ("UserInactive<>1"); here the
-- bit columns are boolean, so boolean <> integer compares the integer as a truth value.
CREATE OR REPLACE FUNCTION bool_ne_int(boolean, integer) RETURNS boolean
    LANGUAGE sql IMMUTABLE AS 'SELECT $1 <> ($2 <> 0)';
DO $$ BEGIN
    IF NOT EXISTS (SELECT 1 FROM pg_operator WHERE oprname = '<>' AND oprleft = 'boolean'::regtype AND oprright = 'integer'::regtype) THEN
        CREATE OPERATOR <> (LEFTARG = boolean, RIGHTARG = integer, FUNCTION = bool_ne_int);
    END IF;
END $$;
