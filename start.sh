#!/usr/bin/env bash
# Builds and starts the game: the stand-in servers in the background, then the player, which reads typed
# commands from standard input or from the file named as the first argument. Progress stays in PlayerPrefs.txt here,
# the servers' accounts and stamps in ServerState.txt.
set -uo pipefail
if [ $# -gt 0 ]; then set -- "$(realpath "$1")"; fi
cd "$(dirname "$0")"

for project in stubs/Player/Player.csproj stubs/Servers/Servers.csproj; do
    out=$(dotnet build "$project" -nologo -v q 2>&1) || { echo "$out"; exit 1; }
done

# SERVER_OPTIONS passes more options to the servers (e.g. --gift UUID:ITEM:AMOUNT, --notice-title ID --notice-msg ID).
mono stubs/Servers/bin/Debug/net48/Servers.exe --ralratia-port 19300 --web-port 19380 --state ServerState.txt --until-killed ${SERVER_OPTIONS:-} &
pid=$!
trap 'kill "$pid" 2>/dev/null' EXIT
for i in $(seq 50); do
    (exec 3<>/dev/tcp/127.0.0.1/19380) 2>/dev/null && break
    sleep 0.2
done

mono stubs/Player/bin/Debug/net48/Player.exe "$@"
