#!/usr/bin/env bash
# Runs the example against the MongoDB stand-in: scripts/example.sh [movie name] [person name]
set -euo pipefail
source "$(dirname "$0")/stand-ins.sh"
start_mongod
dotnet run --project "$ROOT/examples/Common.Example" -- "$@"
