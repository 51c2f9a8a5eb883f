#!/usr/bin/env bash
# Stand-in for the patch server. Lays out DIR/Taiwan/PATCHER/ with PatcherInfo.ini, LuvPlace.zip
# (the game stand-in and a data file in a folder) and _Patcher.exe (a copy of the built Patcher.exe),
# and serves DIR on 127.0.0.1:PORT with python3's http.server. When PATCHER_VERSION differs from the
# build's, _Patcher.exe is built with that version, as the server's newer patcher.
# Usage: stubs/server.sh DIR PORT
# PATCHER_VERSION (default: the built Patcher.exe's version), APP_VERSION (default 1.0.0) and
# IS_INSPECTION (default false) give the versions in PatcherInfo.ini.
set -e
here=$(cd "$(dirname "$0")" && pwd)
dir=${1:?usage: server.sh DIR PORT}
port=${2:?usage: server.sh DIR PORT}
out=$dir/Taiwan/PATCHER
stage=$dir/stage
mkdir -p "$out" "$stage/Data"
built=$(sed -n 's:.*<Version>\(.*\)</Version>.*:\1:p' "$here/../src/Patcher.csproj")
version=${PATCHER_VERSION:-$built}
printf '{"PatcherVersion":"%s","AppVersion":"%s","IsInspection":%s}\n' \
  "$version" "${APP_VERSION:-1.0.0}" "${IS_INSPECTION:-false}" > "$out/PatcherInfo.ini"
cp "$here/LuvPlaceTW/bin/Debug/net48/LuvPlaceTW.exe" "$stage/"
echo "game data" > "$stage/Data/LuvPlace.dat"
rm -f "$out/LuvPlace.zip"
(cd "$stage" && python3 -m zipfile -c "$out/LuvPlace.zip" LuvPlaceTW.exe Data)
patcher=$here/../src/bin/Debug/net48/Patcher.exe
if [ "$version" != "$built" ]; then
  mkdir -p "$dir/build"
  (cd "$here/.." && git ls-files src stubs | tar -cf - -T - | tar -xf - -C "$dir/build")
  dotnet build "$dir/build/src/Patcher.csproj" -nologo -v q -p:Version="$version" > /dev/null
  patcher=$dir/build/src/bin/Debug/net48/Patcher.exe
fi
cp "$patcher" "$out/_Patcher.exe"
exec python3 -m http.server --bind 127.0.0.1 "$port" --directory "$dir"
