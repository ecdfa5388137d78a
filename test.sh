#!/usr/bin/env bash
# Builds the solution and runs all the tests under mono.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build WELBEZO.slnx -c Release -nologo -v q
runner=${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe
out=$(mktemp)
status=0
mono "$runner" tests/bin/Release/net48/WELBEZO.Tests.dll -parallel none 2>&1 | tee "$out" || status=$?
sed -nE 's/.*Total: ([0-9]+), Errors: ([0-9]+), Failed: ([0-9]+), Skipped: ([0-9]+).*/\1 \2 \3 \4/p' "$out" |
  { read -r total errors failed skipped; echo "$((total - errors - failed - skipped)) passed, $((errors + failed)) failed, $skipped skipped"; }
rm -f "$out"
exit $status
