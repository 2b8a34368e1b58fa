#!/usr/bin/env bash
# Build and test: restores and builds, starts the score server stand-in (HTTPS, its certificate in
# score-server.crt), runs the tests with CONNECT_TO and SSL_CERT_FILE pointing at it, and stops it.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build tests/Tests.csproj -v q -nologo
dotnet build stubs/ScoreServer/ScoreServer.csproj -v q -nologo
export SCORE_SERVER_CERT="$PWD/score-server.crt"
dotnet stubs/ScoreServer/bin/Debug/net10.0/ScoreServer.dll --urls https://127.0.0.1:5080 > /dev/null 2>&1 &
server=$!
trap 'kill $server 2>/dev/null || true' EXIT
for i in $(seq 1 50); do
  (echo > /dev/tcp/127.0.0.1/5080) 2>/dev/null && break
  sleep 0.2
done
CONNECT_TO=games.example:443:127.0.0.1:5080 SSL_CERT_FILE="$SCORE_SERVER_CERT" dotnet test tests/Tests.csproj --no-build
