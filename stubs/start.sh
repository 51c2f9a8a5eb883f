#!/usr/bin/env bash
# Starts Patcher on this machine: builds it and the game stand-in, starts the patch server stand-in
# (stubs/server.sh) on 127.0.0.1:PORT, points the built Patcher.exe.config at it and runs
# `mono Patcher.exe` on $DISPLAY, else under xvfb-run. The server stops when the patcher and any
# patcher it restarted have exited.
# Env: PORT (default 8480), and PATCHER_VERSION, APP_VERSION, IS_INSPECTION for the server.
set -e
root=$(cd "$(dirname "$0")/.." && pwd)
port=${PORT:-8480}
bin=$root/src/bin/Debug/net48
dotnet build "$root/src/Patcher.csproj" -v q -nologo
dotnet build "$root/stubs/LuvPlaceTW/LuvPlaceTW.csproj" -v q -nologo
"$root/stubs/register-dotnet.sh"
serve=$(mktemp -d)
"$root/stubs/server.sh" "$serve" "$port" &
server=$!
trap 'kill $server; rm -rf "$serve"' EXIT
sed -i "s#\"PatchServerUrl\" value=\"[^\"]*\"#\"PatchServerUrl\" value=\"http://127.0.0.1:$port/Taiwan/PATCHER/\"#" "$bin/Patcher.exe.config"
until curl -sf "http://127.0.0.1:$port/Taiwan/PATCHER/PatcherInfo.ini" > /dev/null; do kill -0 $server; sleep 0.2; done
# A self-update or reinstall exits and starts the new Patcher.exe: wait for that one too.
run='mono Patcher.exe; while pgrep -f "^[^ ]*mono[^ ]* .*Patcher\.exe" > /dev/null; do sleep 1; done'
cd "$bin"
if [ -n "$DISPLAY" ]; then
  bash -c "$run"
else
  xvfb-run -a -s "-screen 0 1920x1080x24" bash -c "$run"
fi
