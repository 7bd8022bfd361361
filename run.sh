#!/bin/bash
# Starts the servers stand-in and the game (the host) against it; Ctrl-C stops both.
# Settings: GAME_WEB_PORT (8080), GAME_P2P_PORT (9090); GAME_GATE follows them unless set.
set -e
cd "$(dirname "$0")"
dotnet build stubs/GameServer/GameServer.csproj -nologo -v q
dotnet build host/Host.csproj -nologo -v q
export GAME_GATE="${GAME_GATE:-127.0.0.1:${GAME_WEB_PORT:-8080};127.0.0.1:${GAME_P2P_PORT:-9090}}"
dotnet run --no-build --project stubs/GameServer/GameServer.csproj &
SERVER=$!
trap 'kill $SERVER 2>/dev/null' EXIT
sleep 2
dotnet run --no-build --project host/Host.csproj
