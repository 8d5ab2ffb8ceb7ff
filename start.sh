#!/usr/bin/env bash
# Builds, starts the game server stand-in on 127.0.0.1 and runs the game against it until it quits;
# the server stops with it.   ./start.sh [http-port] [smartfox-port]   (8080 and 9933 by default)
set -euo pipefail
cd "$(dirname "$0")"
HTTP_PORT=${1:-8080}
SFS_PORT=${2:-9933}
dotnet build Mobile11x11.sln -nologo -v q
dotnet stubs/GameServer/bin/Debug/net10.0/GameServer.dll "$HTTP_PORT" "$SFS_PORT" &
SERVER=$!
trap 'kill $SERVER' EXIT
until (exec 3<>"/dev/tcp/127.0.0.1/$HTTP_PORT") 2>/dev/null; do sleep 0.2; done
dotnet Mobile11x11/bin/Debug/net10.0/Mobile11x11.dll "$HTTP_PORT"
