#!/usr/bin/env bash
# Builds the solution, starts the SQL Server stand-in (stubs/SqlServer) on 127.0.0.1:14330 with a
# fresh database made from WELBEZO.DAL/db/WELBEZO.sql, runs all the tests under mono, and stops
# the stand-in.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build WELBEZO.slnx -c Release -nologo -v q
port=14330
dotnet stubs/SqlServer/bin/Release/net10.0/SqlServer.dll $port WELBEZO.DAL/db/WELBEZO.sql &
stub=$!
trap 'kill $stub' EXIT
for i in $(seq 100); do (exec 3<>/dev/tcp/127.0.0.1/$port) 2>/dev/null && break; sleep 0.2; done
runner=${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe
out=$(mktemp)
status=0
mono "$runner" tests/bin/Release/net48/WELBEZO.Tests.dll -parallel none 2>&1 | tee "$out" || status=$?
sed -nE 's/.*Total: ([0-9]+), Errors: ([0-9]+), Failed: ([0-9]+), Skipped: ([0-9]+).*/\1 \2 \3 \4/p' "$out" |
  { read -r total errors failed skipped; echo "$((total - errors - failed - skipped)) passed, $((errors + failed)) failed, $skipped skipped"; }
rm -f "$out"
exit $status
