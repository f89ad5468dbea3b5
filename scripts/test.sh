#!/usr/bin/env bash
# Builds everything and runs the tests against the stand-in servers.
set -euo pipefail
source "$(dirname "$0")/stand-ins.sh"
start_mongod
start_ftp
cd "$ROOT"
dotnet test Common.slnx
