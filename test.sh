#!/usr/bin/env bash
# Builds everything, starts the database stand-in and runs every test (under Xvfb, with Mono).
set -euo pipefail
cd "$(dirname "$0")"
dotnet build FreeFlow.sln
stubs/database/start.sh
export ODBCSYSINI="${FREEFLOW_DB_DIR:-/tmp/freeflow-db}" ODBCINI="${FREEFLOW_DB_DIR:-/tmp/freeflow-db}/odbc.ini"
xvfb-run -a dotnet test FreeFlow.sln
