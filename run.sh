#!/usr/bin/env bash
# Starts the database stand-in with the sample data (tests/data/seed.sql) and the Administrator
# against it. Log in with data source name FreeFlow, user freeflow, password freeflow.
# Running it again resets the database. Settings: FREEFLOW_DB_DIR, FREEFLOW_DB_PORT (see README).
set -euo pipefail
cd "$(dirname "$0")"
exe=FreeFlowAdministrator/bin/Debug/net48/FreeFlowAdministrator.exe
[ -f "$exe" ] || dotnet build FreeFlow.sln
stubs/database/start.sh
dir="${FREEFLOW_DB_DIR:-/tmp/freeflow-db}"
PGPASSWORD=freeflow /usr/lib/postgresql/15/bin/psql -q -h 127.0.0.1 -p "${FREEFLOW_DB_PORT:-55432}" -U freeflow -f tests/data/seed.sql freeflow 2>&1 | grep -v NOTICE || true
export ODBCSYSINI="$dir" ODBCINI="$dir/odbc.ini"
# Mono keeps the Windows event log (the Event Log node) in this folder.
export MONO_EVENTLOG_TYPE="${MONO_EVENTLOG_TYPE:-local:/tmp/freeflow-eventlog}"
# Windows always has the Application log; Mono's local one has it once its folder is there.
case "$MONO_EVENTLOG_TYPE" in local:*) mkdir -p "${MONO_EVENTLOG_TYPE#local:}/Application" ;; esac
exec mono "$exe"
