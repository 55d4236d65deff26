#!/usr/bin/env bash
# Builds, starts the game-server stand-in, then the console host; the stand-in stops with the host.
# Options go to the host: --prefs FILE --version X.Y.Z --server http://127.0.0.1:3355
set -e
cd "$(dirname "$0")"
dotnet build Game.sln -nologo -v q >/dev/null
mono stubs/GameServer/bin/Debug/net48/GameServer.exe --notice stubs/GameServer/notice.json >/dev/null &
SERVER=$!
trap 'kill $SERVER 2>/dev/null' EXIT
sleep 1
mono host/bin/Debug/net48/Host.exe "$@"
