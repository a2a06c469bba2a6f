#!/usr/bin/env bash
# Stands in for the workflow engine's database server (SQL Server): starts a PostgreSQL server on
# 127.0.0.1 with the engine's schema and SQL Server's dialect as the given SQL uses it
# (compat.sql, and shim.c in front of psqlODBC), and writes an ODBC DSN for it.
# Safe to run twice: a running server is kept, the database is dropped and made again.
# Settings: FREEFLOW_DB_DIR (run folder, default /tmp/freeflow-db), FREEFLOW_DB_PORT (default 55432).
# Afterwards: export ODBCSYSINI=$FREEFLOW_DB_DIR ODBCINI=$FREEFLOW_DB_DIR/odbc.ini
# DSN FreeFlow, user freeflow, password freeflow, database freeflow.
set -euo pipefail
here="$(cd "$(dirname "$0")" && pwd)"
dir="${FREEFLOW_DB_DIR:-/tmp/freeflow-db}"
port="${FREEFLOW_DB_PORT:-55432}"
bin=/usr/lib/postgresql/15/bin

# PostgreSQL refuses to run as root, so the server runs as the postgres user.
as_pg() {
	if [ "$(id -un)" = postgres ]; then "$@"; else runuser -u postgres -- "$@"; fi
}

mkdir -p "$dir"
if [ ! -s "$dir/data/PG_VERSION" ]; then
	[ "$(id -un)" = postgres ] || chown postgres: "$dir"
	as_pg "$bin/initdb" -D "$dir/data" -U postgres -A trust --auth-host=scram-sha-256 -E UTF8 --locale=C.UTF-8 >"$dir/initdb.log"
fi
if ! as_pg "$bin/pg_ctl" -D "$dir/data" status >/dev/null 2>&1; then
	as_pg "$bin/pg_ctl" -D "$dir/data" -l "$dir/server.log" -w start \
		-o "-c listen_addresses=127.0.0.1 -c port=$port -c unix_socket_directories=$dir" >/dev/null
fi

psql() { as_pg "$bin/psql" -X -q -v ON_ERROR_STOP=1 -h "$dir" -p "$port" -U postgres "$@"; }
psql -d postgres <<SQL
SET client_min_messages = warning;
DROP DATABASE IF EXISTS freeflow WITH (FORCE);
DO \$\$ BEGIN
	IF NOT EXISTS (SELECT FROM pg_roles WHERE rolname = 'freeflow') THEN
		CREATE ROLE freeflow LOGIN PASSWORD 'freeflow';
	END IF;
END \$\$;
CREATE DATABASE freeflow OWNER freeflow;
SQL
psql -d freeflow -c "CREATE EXTENSION citext"
{ echo "SET ROLE freeflow;"; cat "$here/compat.sql" "$here/schema.sql"; } | psql -d freeflow

# The driver: shim.c in front of psqlODBC.
driver="$(ls /usr/lib/*/odbc/psqlodbcw.so | head -n 1)"
gcc -shared -fPIC -O2 -o "$dir/freeflow-odbc.so" "$here/shim.c" -Wl,--no-as-needed "$driver" -Wl,-rpath,"$(dirname "$driver")" -ldl
cat >"$dir/odbcinst.ini" <<INI
[FreeFlowDriver]
Description=psqlODBC with SQL Server dialect rewrites
Driver=$dir/freeflow-odbc.so
INI
cat >"$dir/odbc.ini" <<INI
[FreeFlow]
Driver=FreeFlowDriver
Servername=127.0.0.1
Port=$port
Database=freeflow
BI=4
ByteaAsLongVarBinary=1
INI
echo "database stand-in: DSN FreeFlow on 127.0.0.1:$port; ODBCSYSINI=$dir ODBCINI=$dir/odbc.ini"
