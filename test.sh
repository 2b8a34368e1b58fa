#!/usr/bin/env bash
# Build and test: restores and builds without the proxy setting, starts the score server stand-in,
# runs the tests with http_proxy pointing at it, and stops the server.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build tests/Tests.csproj -v q -nologo
dotnet build stubs/ScoreServer/ScoreServer.csproj -v q -nologo
dotnet stubs/ScoreServer/bin/Debug/net10.0/ScoreServer.dll --urls http://127.0.0.1:5080 > /dev/null 2>&1 &
server=$!
trap 'kill $server 2>/dev/null || true' EXIT
for i in $(seq 1 50); do
  (echo > /dev/tcp/127.0.0.1/5080) 2>/dev/null && break
  sleep 0.2
done
http_proxy=http://127.0.0.1:5080 dotnet test tests/Tests.csproj --no-build
