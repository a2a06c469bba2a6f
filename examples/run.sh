#!/usr/bin/env bash
# Starts the engine stand-in (stubs/engine) and the example OrderDesk against it (build first).
set -euo pipefail
cd "$(dirname "$0")/.."
export FREEFLOW_ENGINE_URL="${FREEFLOW_ENGINE_URL:-http://127.0.0.1:18080/}"
mono stubs/engine/bin/Debug/net48/FreeFlowEngine.exe &
engine=$!
trap 'kill $engine' EXIT
hostport="${FREEFLOW_ENGINE_URL#*://}"; hostport="${hostport%%/*}"
for i in $(seq 50); do (exec 3<>"/dev/tcp/${hostport%:*}/${hostport##*:}") 2>/dev/null && break; sleep 0.2; done
mono examples/OrderDesk/bin/Debug/net48/OrderDesk.exe "$@"
