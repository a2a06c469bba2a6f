#!/usr/bin/env bash
# Builds everything and runs every test (under Xvfb, with Mono).
set -euo pipefail
cd "$(dirname "$0")"
dotnet build FreeFlow.sln
xvfb-run -a dotnet test FreeFlow.sln
