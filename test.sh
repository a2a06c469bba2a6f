#!/usr/bin/env bash
# Builds everything, starts the database stand-in (stubs/database) and the engine stand-in
# (stubs/engine), and runs every test (under Xvfb, with Mono).
set -euo pipefail
cd "$(dirname "$0")"
dotnet build FreeFlow.sln
stubs/database/start.sh
export ODBCSYSINI="${FREEFLOW_DB_DIR:-/tmp/freeflow-db}" ODBCINI="${FREEFLOW_DB_DIR:-/tmp/freeflow-db}/odbc.ini"
export FREEFLOW_ENGINE_URL="${FREEFLOW_ENGINE_URL:-http://127.0.0.1:18080/}"
mono stubs/engine/bin/Debug/net48/FreeFlowEngine.exe &
engine=$!
trap 'kill $engine' EXIT
hostport="${FREEFLOW_ENGINE_URL#*://}"; hostport="${hostport%%/*}"
for i in $(seq 50); do (exec 3<>"/dev/tcp/${hostport%:*}/${hostport##*:}") 2>/dev/null && break; sleep 0.2; done
xvfb-run -a dotnet test FreeFlow.sln
