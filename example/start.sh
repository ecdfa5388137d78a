#!/usr/bin/env bash
# Starts the example guestbook on http://127.0.0.1:8080/ with what it needs: the build, the SQL
# Server stand-in on 127.0.0.1:14331 (a fresh database), fastcgi-mono-server4 on 127.0.0.1:9000 and
# nginx. Stops all three when it is stopped (Ctrl-C).
set -euo pipefail
cd "$(dirname "$0")/.."
dotnet build WELBEZO.slnx -c Release -nologo -v q
trap 'kill $(jobs -p) 2>/dev/null' EXIT
dotnet stubs/SqlServer/bin/Release/net10.0/SqlServer.dll 14331 WELBEZO.DAL/db/WELBEZO.sql &
fastcgi-mono-server4 /applications=/:"$PWD/example" /socket=tcp:127.0.0.1:9000 &
nginx -p "$PWD/example" -c nginx.conf &
echo "open http://127.0.0.1:8080/"
wait
